/*
 * Wallpaper thumbnail. Initialize records the wallpaper and thumbnail resource ids in a
 * WallpaperThumbnail object for callers to read, sizes the control from device constants and shows
 * the thumbnail image. This control stores the full wallpaper resource but does not draw it.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data.Settings;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    /// <summary>
    /// Description:
    /// Handles Wallpaper Thumbnail selecion
    /// </summary>
    public class ThumbnailImageControl : ThumbnailControl
    {
        private static readonly string TAG = "TalmeRexWinX_" + typeof(ThumbnailImageControl).Name;

        private ImageView imageView;

        public WallpaperThumbnail WallpaperThumbnail { get; private set; }

        public ThumbnailImageControl(Context context) : base(context)
        {
        }

        public ThumbnailImageControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ThumbnailImageControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ThumbnailImageControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void Initialize(int id, int wallpaperResource, int wallpaperThumbnailResource)
        {
            Log.Info(TAG, "Inside Initialize");

            // The base setup runs first, so the selector exists and is hidden before the image is
            // loaded.
            Initialize();

            WallpaperThumbnail = new WallpaperThumbnail
            {
                Id = id,
                WallpaperResource = wallpaperResource,
                WallpaperThumbnailResource = wallpaperThumbnailResource
            };

            int width = mainActivity.DeviceConstants.ThumbnailImageWidth;
            int height = mainActivity.DeviceConstants.ThumbnailImageHeight;

            // Width and height come from separate constants, so unlike the color thumbnail this
            // one need not be square.
            LayoutParameters = new LinearLayout.LayoutParams(width, height);

            imageView = FindViewById<ImageView>(Resource.Id.imageView);
            // Only the small thumbnail resource is displayed.
            imageView.SetImageResource(wallpaperThumbnailResource);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                // Only the image view is released here; the base Dispose then releases the
                // selector.
                imageView?.Dispose();

                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }
    }
}
