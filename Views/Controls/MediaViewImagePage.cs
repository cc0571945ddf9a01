/*
 * Image page of the media viewer. The InitializeChild override loads the page's file and shows it
 * in a ZoomableImageView that is created at that moment inside the layout's container. GIF files
 * are read as a stream and handed to the view. Other images are decoded to a Bitmap through
 * GetBitmapFromMediaAsync for Photos and GetBitmapFromFilesAsync otherwise. The image view's swipe
 * events turn the viewer's pager swiping on and off. Rotation and zoom calls are forwarded to the
 * image view.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls;

public class MediaViewImagePage : MediaViewPageBase
{
    private LinearLayout? imageViewLinearLayout;
    private ZoomableImageView? imageView;

    public MediaViewImagePage(Context context) : base(context)
    {
    }

    public MediaViewImagePage(Context context, IAttributeSet? attrs) : base(context, attrs)
    {
    }

    public MediaViewImagePage(Context context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
    }

    protected MediaViewImagePage(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// Relies on fileName, fileUri and mediaType already being set on the base class. Loading runs
    /// without being awaited, so its bool result is discarded.
    /// </summary>
    protected override void InitializeChild()
    {
        imageViewLinearLayout = FindViewById<LinearLayout>(Resource.Id.mediaViewImageViewLinearLayout)!;
        _ = TryPopulatingMediaViewAsync(fileName!, fileUri!, mediaType);
    }

    /// <summary>
    /// The progress bar stays visible for the whole load. The finally block hides it only if the
    /// page has not been disposed meanwhile, because Dispose releases that bar. Returns false for a
    /// missing or empty GIF stream, a null bitmap, or any exception.
    /// </summary>
    private async Task<bool> TryPopulatingMediaViewAsync(string fileName, string fileUri, StorageMediaType storageMediaType)
    {
        try
        {
            mediaViewerProgressBar!.Visibility = ViewStates.Visible;

            if (MimeHelper.IsGifImageFile(fileName))
            {
                _ = Android.Net.Uri.Parse(fileUri)!;

                using Stream? fileStream = await FileExplorerService.LoadStreamAsync(mainActivity!, fileUri, storageMediaType);

                // A zero-length stream counts as a failed load.
                if (fileStream != null && fileStream.Length > 0)
                {
                    await SetGifImageViewInsideContainerAsync(fileStream);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                Bitmap? bitmap;

                if (storageMediaType == StorageMediaType.Photos)
                {
                    bitmap = await FileExplorerService.GetBitmapFromMediaAsync(mainActivity!, storageMediaType, fileUri);
                }
                else
                {
                    bitmap = await FileExplorerService.GetBitmapFromFilesAsync(mainActivity!, fileUri, false);
                }

                // The managed bitmap wrapper is disposed in every case once
                // SetImageViewInsideContainer has returned.
                try
                {
                    if (bitmap != null)
                    {
                        SetImageViewInsideContainer(bitmap);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                finally
                {
                    bitmap?.Dispose();
                }
            }
        }
        catch
        {
            return false;
        }
        finally
        {
            if (!isDisposed)
            {
                mediaViewerProgressBar!.Visibility = ViewStates.Gone;
            }
        }
    }

    private void SetImageViewInsideContainer(Bitmap? bitmap)
    {
        CreateAndConfigureZoomableImageView();

        imageView?.SetImageBitmap(bitmap);
    }

    /// <summary>
    /// Each call builds a new image view and appends it to the container. Handlers are removed
    /// before being added, so each is attached only once to this view.
    /// </summary>
    private void CreateAndConfigureZoomableImageView()
    {
        imageView = new(mainActivity!);
        imageViewLinearLayout!.AddView(imageView);

        // Layout params are applied after the view is added to the container.
        mediaViewer?.SetLayoutParamsForDynamicView(imageView);

        imageView.OnEnableSwipe -= ImageView_OnEnableSwipe;
        imageView.OnDisableSwipe -= ImageView_OnDisableSwipe;
        imageView.OnEnableSwipe += ImageView_OnEnableSwipe;
        imageView.OnDisableSwipe += ImageView_OnDisableSwipe;
    }

    private void ImageView_OnDisableSwipe(object? sender, EventArgs e)
    {
        mediaViewer?.EnableViewPagerSwiping(false);
    }

    private void ImageView_OnEnableSwipe(object? sender, EventArgs e)
    {
        mediaViewer?.EnableViewPagerSwiping(true);
    }

    private async Task SetGifImageViewInsideContainerAsync(Stream stream)
    {
        CreateAndConfigureZoomableImageView();

        if (imageView != null)
        {
            await imageView.SetGIFImageStreamAsync(stream);
        }
    }

    public void RotateMedia()
    {
        try
        {
            imageView?.RotateView();
        }
        catch { }
    }

    internal void ResetZoom()
    {
        imageView?.ResetZoom();
    }

    internal bool IsZoomedIn()
    {
        return imageView != null && imageView.IsZoomedIn();
    }

    /// <summary>
    /// Turns SwipingEnabled back on for the image view when the page stops being the selected one.
    /// </summary>
    public override void OnUnselection()
    {
        if (imageView != null)
        {
            imageView.SwipingEnabled = true;
        }
    }

    /// <summary>
    /// The isDisposed guard makes a second call do nothing. On explicit disposal, the swipe
    /// handlers are detached before the views are removed and released, and the base class finishes
    /// the work.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (isDisposed)
        {
            return;
        }

        if (disposing)
        {
            if (imageView != null)
            {
                imageView.OnEnableSwipe -= ImageView_OnEnableSwipe;
                imageView.OnDisableSwipe -= ImageView_OnDisableSwipe;
            }

            imageViewLinearLayout?.RemoveAllViews();
            mediaViewerProgressBar?.Dispose();
            imageView?.Dispose();
            imageView = null;
        }

        base.Dispose(disposing);
    }
}
