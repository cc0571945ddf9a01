/*
 * Pairs an identifier with a wallpaper drawable resource and its thumbnail resource.
 */
namespace Com.TalmeRex.Launcher.WinX.Data.Settings
{
    public class WallpaperThumbnail
    {
        public int Id { get; set; }

        public int WallpaperResource { get; set; }

        public int WallpaperThumbnailResource { get; set; }
    }
}
