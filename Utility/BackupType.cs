/*
 * Parts of launcher state that can be backed up separately, one value for each part.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum BackupType
    {
        LauncherSettings,
        TiledApps,
        PinnedApps,
        DesktopApps,
        HiddenApps,
        AppsMetadata
    }
}
