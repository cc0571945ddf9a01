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
        RecycleBinFolder
    }
}
