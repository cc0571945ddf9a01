/*
 * Kinds of launcher entries. App through WinAppsLink take the values 0 to 10, and the later names
 * are aliases that reuse those values; for example, FileExplorer equals Shortcut (4), so the two
 * compare equal.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum AppType
    {
        App,
        Widget,
        Folder,
        File,
        Shortcut,
        SystemFolder,
        SystemFile,
        SystemFileShortcut,
        SystemFolderShortcut,
        RecycleBinFolder,
        WinAppsLink,
        YouTubeVideo = File,
        None = App,
        RootApp = App,
        DesktopApp = App,
        Normal = App,
        RootFolder = SystemFolder,
        RootFile = SystemFile,
        FileExplorer = Shortcut
    }
}
