namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum DesktopBackgroundType
    {
        WinXWallpaper,
        SystemWallpaper,
        Color,
        BingWallPaper
    }
}
