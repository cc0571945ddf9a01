/*
 * Activity that shows the live wallpaper preferences view from its layout, initializes it
 * asynchronously in OnCreate, and calls its OnActivityClose in OnDestroy before dropping the
 * reference.
 */
using System;
using Android.App;
using Android.OS;
using Android.Util;
using AndroidX.AppCompat.App;
using Com.TalmeRex.Launcher.WinX.Views;

namespace Com.TalmeRex.Launcher.WinX.Services.LiveWallpaper
{
    /// <summary>
    /// The live wallpaper's settings, opened from the system's live wallpaper chooser: the preview of the GIF
    /// and its keep-aspect-ratio switch (LiveWallPaperPreferences).
    /// </summary>
    [Activity(Label = "@string/app_name",
        Name = "com.talmerex.launcher.winx.services.livewallpaper.LiveWallpaperSettingsActivity",
        Theme = "@style/AppTheme.Wallpaper",
        Exported = true)]
    public class LiveWallpaperSettingsActivity : AppCompatActivity
    {
        private static readonly string TAG = $"TalmeRexWinX_{nameof(LiveWallpaperSettingsActivity)}";

        private LiveWallPaperPreferences liveWallPaperPreferences;

        /// <summary>
        /// The method is async void, so the activity continues its lifecycle while InitializeAsync
        /// is still running.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            Log.Info(TAG, "Inside OnCreate");
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LiveWallPaperPreferences);
            this.liveWallPaperPreferences = FindViewById<LiveWallPaperPreferences>(Resource.Id.liveWallPaperPreferences);
            try
            {
                // Failures are caught and logged here, because an exception escaping an async void
                // method is rethrown on the UI thread's synchronization context.
                await this.liveWallPaperPreferences.InitializeAsync();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(OnCreate)}. Exception: {ex}");
            }
        }

        protected override void OnDestroy()
        {
            Log.Info(TAG, "Inside OnDestroy");
            // The null-conditional covers a view that was never found or an OnCreate that ended
            // early.
            this.liveWallPaperPreferences?.OnActivityClose();
            this.liveWallPaperPreferences = null;
            base.OnDestroy();
        }
    }
}
