namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum StorageMediaType
    {
        None,
        Unknown,
        All,
        Root,
        RootDirectory,
        Directory,
        Internal,
        Desktop,
        QuickAccess,
        Files,
        FolderAppControl,
        Apps,
        Images,
        Image,
        Photos,
        Videos,
        Audio,
        SoundToneFiles,
        RecycleBin,
        OneDrive,
        Onedrive,
        Ftp
    }
}
