/*
 * Customizes app-service start-up by overriding AppServiceBase hooks. Every hook calls its base
 * version first and then applies one-time fixes. Each fix runs only while the stored
 * LocalStorageService.FeatureVersion is below a threshold in Constants. The calendar icon fix is
 * applied in turn to the desktop, tiled and pinned collections. Each collection is saved back to
 * storage only when the calendar item is found in it. The video override fills the welcome and
 * release video collections before handing control to the base initializer.
 */
using Android.Content;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using System.Collections.Generic;
using static Android.Telecom.Call;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class AppService : AppServiceBase
    {
        #region PROCESSING

        protected override void AnyOtherProcessing()
        {
            // Base processing runs before the style check, so the migration works on settings the
            // base has already handled.
            base.AnyOtherProcessing();

            // Style migration applies only below FeatureVersionForWin10ModernDefault (7). For
            // example, a stored FeatureVersion of 6 with IsLegacyWindows10Mode true switches the
            // style to Windows10_Modern. A value of 7 or more leaves the style unchanged.
            if (base.mainActivity.LocalStorageService.FeatureVersion < Constants.FeatureVersionForWin10ModernDefault &&
                base.mainActivity.LauncherSettings.IsLegacyWindows10Mode)
            {
                // Users of the legacy Windows 10 style are moved to the new default, Windows 10 (Modern)...
                base.mainActivity.LauncherSettings.UpdateLauncherStyleSetting(Utility.LauncherStyle.Windows10_Modern);
            }
        }

        /// <summary>
        /// The lookup uses the inherited desktopApps collection, read after base processing, rather
        /// than the initialDesktopApps argument.
        /// </summary>
        protected override void DesktopAppsProcessing(List<DesktopApp> initialDesktopApps)
        {
            base.DesktopAppsProcessing(initialDesktopApps);

            // Taking care of the App Icon change for Official WinX 10.0 Calendar App...
            if (base.mainActivity.LocalStorageService.FeatureVersion < Constants.FeatureVersionForNewMyPCShortcut)
            {
                // The identifier string is matched as given, with null as the second AppUniqueInfo
                // argument. The same pair is built in the tiled and pinned overrides.
                var calendarAppUniqueInfo = new AppUniqueInfo("{F67CAE96-D637-4048-819C-34C51DED1E9F}", null);
                var calendarDesktopApp = FindUniqueItem(desktopApps, calendarAppUniqueInfo);
                if (calendarDesktopApp != null)
                {
                    // The icon is reset to the app_calendar mipmap. Saving follows at once so the
                    // change persists, and nothing is written when no match exists.
                    calendarDesktopApp.IconResource = Resource.Mipmap.app_calendar;
                    this.SaveDesktopAppsToStorage();
                }
            }
        }

        /// <summary>
        /// This has the same FeatureVersion &lt; 8 gate as the desktop fix, but it searches the
        /// list returned by base.GetTiledApps(). A stored version of 7 therefore triggers the
        /// reset, while 8 skips it.
        /// </summary>
        protected override void TiledAppsProcessing(List<App> tiledpApps)
        {
            base.TiledAppsProcessing(tiledpApps);

            // Taking care of the App Icon change for Official WinX 10.0 Calendar App...
            if (base.mainActivity.LocalStorageService.FeatureVersion < Constants.FeatureVersionForNewMyPCShortcut)
            {
                var calendarAppUniqueInfo = new AppUniqueInfo("{F67CAE96-D637-4048-819C-34C51DED1E9F}", null);
                var winXCalendarApp = FindUniqueItem(base.GetTiledApps(), calendarAppUniqueInfo);
                if (winXCalendarApp != null)
                {
                    winXCalendarApp.IconResource = Resource.Mipmap.app_calendar;
                    // Only the tiled collection is saved here; the desktop and pinned collections
                    // have their own saves.
                    this.SaveTiledAppsToStorage();
                }
            }
        }

        /// <summary>
        /// This mirrors the tiled fix for the pinned collection, reading from base.GetPinnedApps()
        /// and saving through SavePinnedAppsToStorage only on a match.
        /// </summary>
        protected override void PinnedAppsProcessing(List<App> pinnedApps)
        {
            base.PinnedAppsProcessing(pinnedApps);

            // Taking care of the App Icon change for Official WinX 10.0 Calendar App...
            if (base.mainActivity.LocalStorageService.FeatureVersion < Constants.FeatureVersionForNewMyPCShortcut)
            {
                var calendarAppUniqueInfo = new AppUniqueInfo("{F67CAE96-D637-4048-819C-34C51DED1E9F}", null);
                var winXCalendarApp = FindUniqueItem(base.GetPinnedApps(), calendarAppUniqueInfo);
                if (winXCalendarApp != null)
                {
                    winXCalendarApp.IconResource = Resource.Mipmap.app_calendar;
                    this.SavePinnedAppsToStorage();
                }
            }
        }

        /// <summary>
        /// Videos are stored as DesktopApp entries whose PackageName holds the video URL and whose
        /// AppType is YouTubeVideo. Labels come from string resources.
        /// </summary>
        protected override void InitializeYoutubeVideos()
        {
            // Initialize WELCOME videos...
            base.WelcomeVideoApps.Add(1, new DesktopApp
            {
                PackageName = "https://youtu.be/INTRODUCTION_VIDEO_ID",
                Label = base.mainActivity.GetString(Resource.String.helpPage_introduction_video),
                AppType = AppType.YouTubeVideo
            });

            base.WelcomeVideoApps.Add(2, new DesktopApp
            {
                PackageName = "https://youtu.be/PREMIUM_FEATURES_VIDEO_ID",
                Label = base.mainActivity.GetString(Resource.String.paymentControl_viewPremiumFeatures),
                AppType = AppType.YouTubeVideo
            });

            // Initialize VERSION RELEASE videos...
            var tileFormat = base.mainActivity.GetString(Resource.String.helpPage_releaseVersion_videoFormat);

            // Release videos are appended newest first (22.5, 22.2, 21.9, 21.2), and that order is
            // kept in the list.
            base.VersionReleaseVideoApps.Add(new DesktopApp
            {
                PackageName = "https://youtu.be/RELEASE_22_5_VIDEO_ID",
                Label = string.Format(tileFormat, "22.5"),
                AppType = AppType.YouTubeVideo
            });

            base.VersionReleaseVideoApps.Add(new DesktopApp
            {
                PackageName = "https://youtu.be/RELEASE_22_2_VIDEO_ID",
                Label = string.Format(tileFormat, "22.2"),
                AppType = AppType.YouTubeVideo
            });

            base.VersionReleaseVideoApps.Add(new DesktopApp
            {
                PackageName = "https://youtu.be/RELEASE_21_9_VIDEO_ID",
                Label = string.Format(tileFormat, "21.9"),
                AppType = AppType.YouTubeVideo
            });

            base.VersionReleaseVideoApps.Add(new DesktopApp
            {
                PackageName = "https://youtu.be/RELEASE_21_2_VIDEO_ID",
                Label = string.Format(tileFormat, "21.2"),
                AppType = AppType.YouTubeVideo
            });

            // The base initializer is called last, so it sees both collections already populated.
            base.InitializeYoutubeVideos();
        }

        #endregion
    }
}
