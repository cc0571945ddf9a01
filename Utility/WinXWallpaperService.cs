/*
 * Changes the Android system wallpaper through WallpaperManager from four sources: a bundled
 * drawable chosen by index, the Bing image archive fetched over a shared static HttpClient, a
 * local or OneDrive file, or an image the user picks in a chooser. The picker's result arrives
 * later through the activity's ActivityResultCalled event, which the constructor subscribes to and
 * Dispose unsubscribes from. The bundled and Bing paths record the choice in LauncherSettings and
 * then recompute the theme colour from the wallpaper just set. The file and picker paths instead
 * mark the desktop background as the system wallpaper. The async methods catch and log exceptions
 * instead of throwing, and report failure as false or a toast.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Newtonsoft.Json;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    /// <summary>
    /// Sets the desktop background: the WinX wallpapers, the Bing image of the day, a picked image or file,
    /// a plain colour; and takes the theme colour from the wallpaper.
    /// </summary>
    public class WinXWallpaperService : IDisposable
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(WinXWallpaperService);
        // The request code the launcher asks for storage access with (LocalStorageServiceBase, PersonalizeLauncherSettings).
        private const int StoragePermissionRequestCode = 113;
        /// <summary>
        /// One static client serves every instance and the static GetBitmapFromExternalUrlAsync, so
        /// connections are reused. The 60-second timeout covers both the archive JSON request and
        /// the image download. A timeout surfaces as an exception that the callers' catch blocks
        /// turn into false or null.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        /// <summary>Host of the Bing image archive (HPImageArchive.aspx) and of its images.</summary>
        public static string BingHost { get; set; } = "https://www.bing.com";

        /// <summary>
        /// Set in the constructor and cleared by Dispose, and every settings and WallpaperManager
        /// access goes through it, so no method may be called after Dispose.
        /// </summary>
        private MainActivityBase mainActivity;

        public WinXWallpaperService(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
            // This subscription is the only way picked-image results reach the service. Dispose
            // removes it so that the activity stops holding a reference to this service.
            this.mainActivity.ActivityResultCalled += MainActivity_ActivityResultCalled;
        }

        private LauncherSettings LauncherSettings => mainActivity.LauncherSettings;

        private WallpaperManager WallpaperManager => WallpaperManager.GetInstance(mainActivity);

        #region Wallpapers
        /// <summary>
        /// Looks up the drawable in PersonalizeSettingsData.WallPaperDrawables, so an index outside
        /// that array throws and returns false with the settings unchanged. The index and refresh
        /// time are stored only after SetResource succeeds. The theme colour is refreshed last
        /// because it reads the wallpaper that was just set.
        /// </summary>
        public async Task<bool> SetWinXWallpaperAsync(int wallpaperIndex)
        {
            Log.Info(TAG, $"Inside {nameof(SetWinXWallpaperAsync)}. Index: {wallpaperIndex}");
            try
            {
                int drawableId = PersonalizeSettingsData.WallPaperDrawables[wallpaperIndex];
                // SetResource blocks while it writes the wallpaper, so it runs on a pool thread.
                await Task.Run(() => WallpaperManager.SetResource(drawableId));
                LauncherSettings.SetDefaultWallpaperIndex(wallpaperIndex, false);
                LauncherSettings.UpdateWinXWallpaperLastRefreshDateTimeInUtcSetting(DateTime.UtcNow);
                await SetThemeColorAsPrimaryColorOfWallpaperAsync();
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(SetWinXWallpaperAsync)}. Exception: {ex}");
                return false;
            }
        }

        /// <summary>Sets the Bing image of the day and records its title, copyright and the time the next one is due.</summary>
        public async Task<bool> SetWallpaperFromBingAsync()
        {
            Log.Info(TAG, $"Inside {nameof(SetWallpaperFromBingAsync)}");
            try
            {
                // The culture name, for example en-US, is sent as the market so that the archive
                // answers for the device's locale.
                string market = CultureInfo.CurrentCulture.Name;
                // The query asks for JSON (format=js) with a single entry (n=1) at offset 0.
                string json = await httpClient.GetStringAsync($"{BingHost}/HPImageArchive.aspx?format=js&idx=0&n=1&mkt={market}");
                // The null-conditional steps turn a null result, a missing Images list or an empty
                // one into a null image, which the next check handles without throwing.
                BingArchiveUrlData image = JsonConvert.DeserializeObject<BingArchiveUrlDataList>(json)?.Images?.FirstOrDefault();
                if (image == null)
                {
                    return false;
                }

                // The resolution suffix is appended to UrlBase, and the combined path is joined to
                // BingHost below, so UrlBase must be a path on that host.
                string imagePath = image.UrlBase + (LauncherSettings.UseHighResolutoinBingImage ? "_UHD.jpg" : "_1920x1080.jpg");
                Bitmap bitmap = await GetBitmapFromExternalUrlAsync(BingHost + imagePath);
                if (bitmap == null)
                {
                    return false;
                }

                // SetBitmap runs on a pool thread. The settings below are written only after it
                // succeeds.
                await Task.Run(() => WallpaperManager.SetBitmap(bitmap));
                // Each image stands for a day from its start.
                if (!DateTime.TryParseExact(image.FullstartDateUtc, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out DateTime started))
                {
                    // If FullstartDateUtc is missing or not in yyyyMMddHHmm form, the current time
                    // is used, so the next image is due one day from now. For example, a start of
                    // 08:00 UTC makes the next image due at 08:00 UTC a day later.
                    started = DateTime.UtcNow;
                }
                LauncherSettings.UpdateBingWallpaperSettings(started.AddDays(1), image.Title, image.Copyright);
                await SetThemeColorAsPrimaryColorOfWallpaperAsync();
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(SetWallpaperFromBingAsync)}. Exception: {ex}");
                return false;
            }
        }

        /// <summary>
        /// Sets an image file of the file explorer (local or on OneDrive) as the wallpaper. An animated GIF becomes
        /// the live wallpaper: it is recorded in the live wallpaper settings and the live wallpaper chooser is opened.
        /// </summary>
        public async Task<bool> SetWallpaperFromFileAsync(string path, string label, StorageMediaType mediaType)
        {
            Log.Info(TAG, $"Inside {nameof(SetWallpaperFromFileAsync)}. Path: {path}");
            try
            {
                // The GIF test looks only at the label's extension, ignoring case, and a null
                // label always takes the still-image path. The GIF branch never decodes the file.
                // It returns whether the chooser activity could be started.
                if (label != null && label.EndsWith(".gif", StringComparison.OrdinalIgnoreCase))
                {
                    LauncherSettings.UpdateLiveWallperSettings(path, label, mediaType);
                    return mainActivity.TryStartActivity(new Intent(WallpaperManager.ActionLiveWallpaperChooser), Resource.String.desktopView_showWallpaperError);
                }

                // OneDrive paths load through the activity's OneDriveService. Any other media type
                // is treated as a local path for BitmapFactory.DecodeFile, which yields null for a
                // missing or undecodable file.
                Bitmap bitmap = mediaType == StorageMediaType.OneDrive
                    ? await mainActivity.OneDriveService.LoadImageFileAsBitmapAsync(path)
                    : await Task.Run(() => BitmapFactory.DecodeFile(path));
                if (bitmap == null)
                {
                    BaseUtilities.ShowToast(mainActivity, Resource.String.desktopView_showWallpaperError);
                    return false;
                }

                await Task.Run(() => WallpaperManager.SetBitmap(bitmap));
                // No theme colour is computed on this path, unlike the bundled and Bing paths.
                // Only the background type is updated.
                OnSystemWallpaperChanged();
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(SetWallpaperFromFileAsync)}. Exception: {ex}");
                BaseUtilities.ShowToast(mainActivity, Resource.String.desktopView_showWallpaperError);
                return false;
            }
        }

        /// <summary>Shows the desktop colour, or a transparent desktop when a wallpaper is shown instead.</summary>
        public void SetBackgroundAsColor(View desktopView, bool resetColorToTransparent)
        {
            // Transparent lets a wallpaper behind the view show through. The stored colour is
            // parsed only when the call is not a reset.
            Color color = Color.Transparent;
            if (!resetColorToTransparent)
            {
                try
                {
                    color = Color.ParseColor(LauncherSettings.DesktopColor);
                }
                catch (Exception ex)
                {
                    Log.Error(TAG, $"{nameof(SetBackgroundAsColor)}. Desktop colour '{LauncherSettings.DesktopColor}'. Exception: {ex}");
                    // An unparseable stored colour falls back to the first entry of DesktopColors.
                    // The bad value stays in settings, so the fallback is repeated on every call.
                    color = Color.ParseColor(PersonalizeSettingsData.DesktopColors[0]);
                }
            }
            desktopView.SetBackgroundColor(color);
        }
        #endregion

        #region Picked images
        /// <summary>Lets the user pick an image; the result comes back with the request code (1000 sets the wallpaper here).</summary>
        public void SelectImage(int requestCode)
        {
            var intent = new Intent(Intent.ActionGetContent);
            intent.SetType("image/*");
            // The request code is passed through unchanged. Only PICK_IMAGE_FOR_WALLPAPER is acted
            // on by this service's result handler.
            mainActivity.TryStartActivityForResult(intent, requestCode, Resource.String.doesNotHaveAppToDisplayIntent, nameof(SelectImage));
        }

        /// <summary>
        /// async void because it is an event handler. Every activity result passes through it, and
        /// only a successful wallpaper pick that carries a content URI gets past the first check.
        /// </summary>
        private async void MainActivity_ActivityResultCalled(object sender, ActivityResultEventArgs e)
        {
            if (e.RequestCode != ActivityRequestCodes.PICK_IMAGE_FOR_WALLPAPER || e.ResultCode != Result.Ok || e.Data?.Data == null)
            {
                return;
            }

            try
            {
                // The content stream is disposed as soon as SetStream has read it. SetStream runs
                // on the thread that raised the event.
                using (Stream stream = mainActivity.ContentResolver.OpenInputStream(e.Data.Data))
                {
                    WallpaperManager.SetStream(stream);
                }
                OnSystemWallpaperChanged();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(MainActivity_ActivityResultCalled)}. Exception: {ex}");
                BaseUtilities.ShowToast(mainActivity, Resource.String.desktopView_showWallpaperError);
            }
        }

        /// <summary>The desktop shows the system wallpaper now; DesktopView takes the theme colour from it.</summary>
        private void OnSystemWallpaperChanged()
        {
            LauncherSettings.SetBackgroundWallpaper(DesktopBackgroundType.SystemWallpaper);
        }
        #endregion

        #region Theme colour
        /// <summary>
        /// When the theme is to follow the wallpaper, makes the average colour of the current wallpaper the theme colour
        /// (reading the wallpaper needs the storage permission).
        /// </summary>
        public async Task SetThemeColorAsPrimaryColorOfWallpaperAsync()
        {
            try
            {
                // Checked first so that no permission check or toast happens when the theme does
                // not follow the wallpaper.
                if (!LauncherSettings.TakeWallpaperTheme)
                {
                    return;
                }

                // Uses the launcher's shared storage request code. When the check returns false, a
                // justification toast is shown and the theme colour is left as it was.
                if (!mainActivity.PermissionsManager.CheckWriteStoragePermission(StoragePermissionRequestCode))
                {
                    BaseUtilities.ShowToast(mainActivity, Resource.String.permission_manager_storagePermission_wallpaperThemeColorRead_justification);
                    return;
                }

                string themeColor = await Task.Run(() =>
                {
                    // WallpaperManager.Drawable is the current system wallpaper. It is converted
                    // to a bitmap on a pool thread, together with the scaling below.
                    Bitmap wallpaper = BaseUtilities.ConvertDrawableToBitmap(mainActivity, WallpaperManager.Drawable);
                    if (wallpaper == null)
                    {
                        return null;
                    }
                    using Bitmap pixel = Bitmap.CreateScaledBitmap(wallpaper, 1, 1, true);
                    var color = new Color(pixel.GetPixel(0, 0));
                    // Formats the colour as #RRGGBB with two uppercase hex digits per channel and
                    // drops alpha. For example, R=255, G=128, B=0 gives #FF8000.
                    return $"#{color.R:X2}{color.G:X2}{color.B:X2}";
                });

                // Null means no wallpaper bitmap was obtained, so the previous theme colour and
                // its timestamp stay.
                if (themeColor != null)
                {
                    LauncherSettings.SetThemeColorSetting(themeColor, DateTime.UtcNow);
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(SetThemeColorAsPrimaryColorOfWallpaperAsync)}. Exception: {ex}");
            }
        }
        #endregion

        /// <summary>
        /// Reads the whole body into memory, then decodes it on a pool thread. A network failure, a
        /// non-success status or a timeout is logged and yields null. DecodeByteArray also returns
        /// null for bytes that are not an image.
        /// </summary>
        public static async Task<Bitmap> GetBitmapFromExternalUrlAsync(string url)
        {
            try
            {
                byte[] bytes = await httpClient.GetByteArrayAsync(url);
                return await Task.Run(() => BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length));
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(GetBitmapFromExternalUrlAsync)}. Exception: {ex}");
                return null;
            }
        }

        public void Dispose()
        {
            // The null check makes a second Dispose do nothing.
            if (mainActivity != null)
            {
                mainActivity.ActivityResultCalled -= MainActivity_ActivityResultCalled;
                mainActivity = null;
            }
        }
    }
}
