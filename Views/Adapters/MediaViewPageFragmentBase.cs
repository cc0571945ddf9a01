/*
 * Supplies the pager fragments of the media viewer, each showing one file. The abstract base keeps
 * the file name, uri, media type and page index given at construction. When Android asks for the
 * view, a subclass inflates its page layout, the base initializes that page with the viewer and
 * file data, and the viewer is told which index now has a page. On view teardown the page is
 * destroyed and disposed, the index is reported back to the viewer and the viewer reference is
 * dropped. The five subclasses differ only in the layout they inflate and the page type they cast
 * it to.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Com.TalmeRex.Launcher.WinX.Data.MediaPlayback;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX.Views.Adapters;

public abstract class MediaViewPageFragmentBase : Fragment
{
    /// <summary>
    /// Set only by the full constructor and cleared in OnDestroyView. Instances built by the other
    /// two constructors, and any fragment after teardown, reach the viewer only through
    /// null-conditional calls that then do nothing.
    /// </summary>
    MediaViewer mediaViewer;

    /// <summary>
    /// Guards OnDestroyView so the page teardown, the viewer callback and the Dispose call run
    /// once, even if the method is entered again.
    /// </summary>
    bool disposed = false;

    public MediaViewPageBase MediaViewPageBase { get; private set; }

    protected readonly string fileName;

    protected readonly string fileUri;

    protected readonly StorageMediaType mediaType;

    /// <summary>
    /// Must return the inflated view already cast to its page type; a failed cast throws inside
    /// OnCreateView, which then yields no view.
    /// </summary>
    protected abstract MediaViewPageBase InflateMediaViewPageBase(LayoutInflater inflater, ViewGroup container);

    public int IndexPosition { get; }

    /// <summary>
    /// Android recreates fragments through a public parameterless constructor. Such an instance has
    /// no viewer, a null name and uri, index 0 and an Unknown media type.
    /// </summary>
    public MediaViewPageFragmentBase()
    {
        mediaType = StorageMediaType.Unknown;
    }

    public MediaViewPageFragmentBase(MediaViewer mediaViewer, string fileName, string fileUri, StorageMediaType mediaType, int indexPosition)
    {
        this.mediaViewer = mediaViewer;
        this.fileName = fileName;
        this.fileUri = fileUri;
        this.mediaType = mediaType;
        IndexPosition = indexPosition;
    }

    /// <summary>
    /// Used by the .NET Android runtime to wrap an existing Java object; like the parameterless
    /// constructor, it leaves the file data empty and the type Unknown.
    /// </summary>
    protected MediaViewPageFragmentBase(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {
        mediaType = StorageMediaType.Unknown;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        try
        {
            MediaViewPageBase = InflateMediaViewPageBase(inflater, container);
            MediaViewPageBase.Initialize(mediaViewer, fileName, fileUri, mediaType);            
            // The viewer is told this index each time a view is created, including when Android
            // rebuilds the view of an existing fragment.
            mediaViewer?.OnMediaPageSelected(IndexPosition);
            return MediaViewPageBase;
        }
        catch
        {
            // Any failure in inflation, the cast or page initialization is swallowed and leaves
            // the fragment with no view instead of ending the pager.
            return null;
        }                
    }

    public override void OnDestroyView()
    {
        if (!disposed)
        {
            // Each step is wrapped on its own, so a failing page teardown still lets the viewer be
            // told the index is gone. Clearing the property makes MediaViewPageBase report no page
            // afterwards.
            try { MediaViewPageBase?.OnDestroyPage(); MediaViewPageBase?.Dispose(); MediaViewPageBase = null; } catch { }
            try { mediaViewer?.OnDestroyFragment(IndexPosition); } catch { }
            mediaViewer = null;
            try { base.OnDestroyView(); } catch { }
            // The fragment's own managed peer is disposed after base.OnDestroyView, so the
            // disposed flag is what keeps a later call from touching it again.
            base.Dispose();
            disposed = true;
        }        
    }
}

public class MediaViewPageImageFragment : MediaViewPageFragmentBase
{
    public MediaViewPageImageFragment() : base() { }

    public MediaViewPageImageFragment(MediaViewer mediaViewer, string fileName, string fileUri, StorageMediaType mediaType, int indexPosition) :
        base(mediaViewer, fileName, fileUri, mediaType, indexPosition)
    { }

    protected MediaViewPageImageFragment(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    { }

    /// <summary>
    /// Inflating with attachToRoot false returns the page itself, not the container, which is what
    /// makes the cast to the page type valid.
    /// </summary>
    protected override MediaViewPageBase InflateMediaViewPageBase(LayoutInflater inflater, ViewGroup container) =>
        (MediaViewImagePage)inflater.Inflate(Resource.Layout.view_mediaviewer_imagepage, container, false);
}

public class MediaViewPageNotepadFragment : MediaViewPageFragmentBase
{
    public MediaViewPageNotepadFragment() : base() { }

    public MediaViewPageNotepadFragment(MediaViewer mediaViewer, string fileName, string fileUri, StorageMediaType mediaType, int indexPosition) :
        base(mediaViewer, fileName, fileUri, mediaType, indexPosition)
    { }

    protected MediaViewPageNotepadFragment(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    { }

    protected override MediaViewPageBase InflateMediaViewPageBase(LayoutInflater inflater, ViewGroup container) =>
        (MediaViewNotepadPage)inflater.Inflate(Resource.Layout.view_mediaviewer_notepadpage, container, false);
}

public class MediaViewPageVideoFragment : MediaViewPageFragmentBase
{
    public MediaViewPageVideoFragment() : base() { }

    public MediaViewPageVideoFragment(MediaViewer mediaViewer, string fileName, string fileUri, StorageMediaType mediaType, int indexPosition) :
        base(mediaViewer, fileName, fileUri, mediaType, indexPosition)
    { }

    protected MediaViewPageVideoFragment(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    { }

    protected override MediaViewPageBase InflateMediaViewPageBase(LayoutInflater inflater, ViewGroup container) =>
        (MediaViewVideoPage)inflater.Inflate(Resource.Layout.view_mediaviewer_videopage, container, false);
}

public class MediaViewPageAudioFragment : MediaViewPageFragmentBase
{
    public MediaViewPageAudioFragment() : base() { }

    public MediaViewPageAudioFragment(MediaViewer mediaViewer, string fileName, string fileUri, StorageMediaType mediaType, int indexPosition) :
        base(mediaViewer, fileName, fileUri, mediaType, indexPosition)
    { }

    protected MediaViewPageAudioFragment(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    { }

    protected override MediaViewPageBase InflateMediaViewPageBase(LayoutInflater inflater, ViewGroup container) =>
        (MediaViewAudioPage)inflater.Inflate(Resource.Layout.view_mediaviewer_audiopage, container, false);
}

public class MediaViewPageNotSupportedFragment : MediaViewPageFragmentBase
{
    public MediaViewPageNotSupportedFragment() : base() { }

    public MediaViewPageNotSupportedFragment(MediaViewer mediaViewer, string fileName, string fileUri, StorageMediaType mediaType, int indexPosition) :
        base(mediaViewer, fileName, fileUri, mediaType, indexPosition)
    { }

    protected MediaViewPageNotSupportedFragment(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    { }

    protected override MediaViewPageBase InflateMediaViewPageBase(LayoutInflater inflater, ViewGroup container) =>
        (MediaViewNotSupportedPage)inflater.Inflate(Resource.Layout.view_mediaviewer_notsupportedpage, container, false);
}
