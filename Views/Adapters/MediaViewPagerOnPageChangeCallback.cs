/*
 * Relays ViewPager2 page selection to the media viewer so it learns which index became current;
 * scrolling goes to the base unchanged.
 */
using AndroidX.ViewPager2.Widget;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.IO;
using Android.Util;
using Com.TalmeRex.Launcher.WinX.Data.MediaPlayback;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Utility;


namespace Com.TalmeRex.Launcher.WinX.Views.Adapters;

public class MediaViewPagerOnPageChangeCallback: ViewPager2.OnPageChangeCallback
{
    MediaViewer mediaViewer;

    static readonly string TAG = $"TalmeRexWinX_{nameof(MediaViewPagerOnPageChangeCallback)}";

    public MediaViewPagerOnPageChangeCallback(MediaViewer mediaViewer)
    {
        this.mediaViewer = mediaViewer;
    }

    public override void OnPageSelected(int position)
    {
        // The viewer is notified before the base call. This needs the reference, so the callback
        // must not fire after Dispose has cleared it.
        mediaViewer.OnPageSelected(position);
        base.OnPageSelected(position);
    }

    public override void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
    {
        base.OnPageScrolled(position, positionOffset, positionOffsetPixels);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Only the viewer reference is dropped here; the callback does not unregister itself
            // from the pager.
            mediaViewer = null;
        }
        base.Dispose(disposing);
    }
}
