/*
 * Colored-square thumbnail for picking a theme color. After the base layout is inflated,
 * Initialize fills the thumbnail area with the given color and sizes the control as a square.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    /// <summary>
    /// Description:
    /// Handles Theme Color thumbnail selection
    /// </summary>
    public class ThumbnailColorControl : ThumbnailControl
    {
        private LinearLayout themeColorLayout;

        public string ThemeColor { get; private set; }

        public ThumbnailColorControl(Context context) : base(context)
        {
        }

        public ThumbnailColorControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ThumbnailColorControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ThumbnailColorControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Method: Initialize
        /// Description: Initializes Theme color background and sets the size of thumbnail
        /// </summary>
        public void Initialize(string color)
        {
            // Runs the base setup, which finds the selector view and hides it.
            Initialize();

            this.ThemeColor = color;
            themeColorLayout = FindViewById<LinearLayout>(Resource.Id.thumbnail);
            // Color.ParseColor accepts forms such as #RRGGBB or #AARRGGBB and throws for text it
            // cannot parse. ThemeColor has already been stored before this call.
            themeColorLayout.SetBackgroundColor(Color.ParseColor(color));

            int thumbnailSize = mainActivity.DeviceConstants.ThumbnailPalatteSize;

            LayoutParameters = new LayoutParams(thumbnailSize, thumbnailSize);
        }
    }
}
