namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum StorageMediaType
    {
        /// <summary>
        /// None is 0, so default(StorageMediaType) and QuickAccess both equal None.
        /// </summary>
        None,
        Unknown,
        All,
        RootDirectory,
        Directory,
        Internal,
        Files,
        FolderAppControl,
        Apps,
        Images,
        Videos,
        Audio,
        RecycleBin,
        OneDrive,
        Ftp,
        // FTPService opens the Personalize window with it as the page: the file explorer settings hold the FTP drive.
        SoundToneFiles = ButtonId.SETTINGS_FILE_EXPLORER,
        // FolderView, MediaViewImagePage and the start menu spell these differently from the file explorer services.
        Root = Files,
        Desktop = FolderAppControl,
        Image = Images,
        Photos = Images,
        Onedrive = OneDrive,
        // FolderView's Up and breadcrumb go to This PC under it: the file explorer services list This PC under None.
        QuickAccess = None
    }
}
