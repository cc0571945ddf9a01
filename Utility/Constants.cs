/*
 * Holds the feature-version thresholds that AppService migrations compare against the stored
 * FeatureVersion, plus link strings.
 */
using Android.App;
using Java.Lang;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public static class Constants
    {
        public const int FeatureVersionForNewMyPCShortcut = 8;
        public const int FeatureVersionForWin10ModernDefault = 7;
        /// <summary>
        /// The latest version equals the highest threshold (8), so a stored value of 8 skips every
        /// migration.
        /// </summary>
        public const int LatestFeatureVersion = FeatureVersionForNewMyPCShortcut;

        public const string ReviewLauncherLink = "https://play.google.com/store/apps/details?id=com.TalmeRex.Launcher.WinX";
        public const string LauncherVersionExternalUrl = "https://www.launcher-updates.example/launcherversion.json";
        public const string Exception = "Exception";
    }
}
