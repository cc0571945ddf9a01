/*
 * Feeds the media viewer's ViewPager2 with one fragment per entry of the input's FolderFiles list.
 * It also tracks the fragments it has created by page index, so the page at an index can be looked
 * up. CreateFragment picks the fragment type from the entry's label, registers the fragment and
 * hands it to the pager; OnDestroyFragment and Dispose remove entries again.
 */
using AndroidX.ViewPager2.Widget;
using AndroidX.ViewPager2.Adapter;
using AndroidX.Lifecycle;
using AndroidX.Fragment.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Java.IO;
using Java.Security;
using Android.Runtime;
using Android.OS;
using System.Collections.Generic;
using System.Linq;
using System;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Media;
using Com.TalmeRex.Launcher.WinX.Data.MediaPlayback;
using Com.TalmeRex.Launcher.WinX.FileExplorer;

namespace Com.TalmeRex.Launcher.WinX.Views.Adapters;

public class MediaViewPagerAdapter : FragmentStateAdapter
{
    MediaViewer mediaViewer;

    MediaViewerInput mediaViewerInput;

    /// <summary>
    /// Fixed at construction: 0 when FolderFiles is null, otherwise its count at that moment. Later
    /// changes to the list are not reflected.
    /// </summary>
    int itemCount;

    public override int ItemCount => itemCount;

    HashSet<MediaViewPageFragmentBase> mediaViewPageFragmentHash = new();

    static readonly string TAG = $"TalmeRexWinX_{nameof(MediaViewPagerAdapter)}";

    public MediaViewPagerAdapter(MediaViewer mediaViewer, MediaViewerInput mediaViewerInput, FragmentManager fragmentManager, Lifecycle lifecycle) : base(fragmentManager, lifecycle)
    {
        this.mediaViewer = mediaViewer;
        this.mediaViewerInput = mediaViewerInput;
        itemCount = mediaViewerInput.FolderFiles == null ? 0 : mediaViewerInput.FolderFiles.Count;
    }

    protected MediaViewPagerAdapter(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public override Fragment CreateFragment(int currentIndex)
    {
        // Each entry is read as an App whose PackageName serves as the file uri and whose Label
        // serves as the file name.
        var appX = (Data.App.App)mediaViewerInput.FolderFiles[currentIndex];
        string fileUri = appX.PackageName;
        string fileName = appX.Label;
        var mediaType = mediaViewerInput.StorageMediaType;
        MediaViewPageFragmentBase mediaViewPageFragment;
        // The checks run in the order image, text, video, audio, so a name accepted by more than
        // one check gets the first matching page type. Anything else gets the not-supported page.
        if (MimeHelper.IsImageFile(fileName))
        {
            mediaViewPageFragment = new MediaViewPageImageFragment(mediaViewer, fileName, fileUri, mediaType, currentIndex);
        }
        else if (MimeHelper.IsTextFile(fileName))
        {
            mediaViewPageFragment = new MediaViewPageNotepadFragment(mediaViewer, fileName, fileUri, mediaType, currentIndex);
        }
        else if (MimeHelper.IsVideoFile(fileName))
        {
            mediaViewPageFragment = new MediaViewPageVideoFragment(mediaViewer, fileName, fileUri, mediaType, currentIndex);
        }
        else if (MimeHelper.IsAudioFile(fileName))
        {
            mediaViewPageFragment = new MediaViewPageAudioFragment(mediaViewer, fileName, fileUri, mediaType, currentIndex);
        }
        else
        {
            mediaViewPageFragment = new MediaViewPageNotSupportedFragment(mediaViewer, fileName, fileUri, mediaType, currentIndex);
        }
        AddToMediaViewPageFragmentHash(mediaViewPageFragment);
        return mediaViewPageFragment;
    }

    void AddToMediaViewPageFragmentHash(MediaViewPageFragmentBase fragment)
    {
        if (fragment == null) { return; }
        // Removing any earlier fragment with the same index first keeps at most one entry per
        // index; the set would otherwise keep both, as they are distinct objects.
        OnDestroyFragment(fragment.IndexPosition);
        mediaViewPageFragmentHash.Add(fragment);
    }

    internal void OnDestroyFragment(int indexPosition)
    {
        mediaViewPageFragmentHash.RemoveWhere(t => t.IndexPosition == indexPosition);
    }

    internal Controls.MediaViewPageBase GetSelectedMediaViewPage(int indexPosition)
    {
        // Returns null when no fragment is registered for the index, or when its view has not been
        // created yet or has already been destroyed.
        return mediaViewPageFragmentHash.FirstOrDefault(t => t.IndexPosition == indexPosition)?.MediaViewPageBase;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Log.Debug(TAG, "Disposing");
            mediaViewer = null;
            mediaViewerInput = null;
            // Iterating a copy keeps the loop valid even if a fragment's teardown changes the set.
            mediaViewPageFragmentHash.ToList().ForEach(t => t.OnDestroyView());
            mediaViewPageFragmentHash.Clear();
            mediaViewPageFragmentHash = null;
            Log.Debug(TAG, "Disposed");
        }
        base.Dispose(disposing);
    }
}
