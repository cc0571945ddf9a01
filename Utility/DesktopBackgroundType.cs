/*
 * Desktop background sources with values 0 to 3. The later names alias them, so SolidColor equals
 * Color (2).
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum DesktopBackgroundType
    {
        WinXWallpaper,
        SystemWallpaper,
        Color,
        BingWallPaper,
        Wallpaper = WinXWallpaper,
        WinXPhotos = WinXWallpaper,
        AcatsukiPhotos = SystemWallpaper,
        SolidColor = Color,
        BingWallpaper = BingWallPaper
    }
}
