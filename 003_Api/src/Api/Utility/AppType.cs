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
        None,
        YouTubeVideo,
        WinAppsLink,
        RootApp = App,
        DesktopApp = App,
        Normal = App,
        RootFolder = SystemFolder,
        RootFile = SystemFile,
        FileExplorer = Shortcut
    }
}
