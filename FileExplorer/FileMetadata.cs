/*
 * Property bag for one explorer item's display data: an icon as drawable, bitmap or resource id,
 * plus folder flag, child count and details flag.
 */
using Android.Graphics.Drawables;

namespace Com.TalmeRex.Launcher.WinX.FileExplorer
{
    public class FileMetadata
    {
        public Drawable BitmapDrawable { get; set; }
        public Android.Graphics.Bitmap Bitmap { get; set; }
        public int IconResource { get; set; }
        public int ChildCount { get; set; }
        public bool IsFolder { get; set; }
        public bool HideDetails { get; set; }
    }
}
