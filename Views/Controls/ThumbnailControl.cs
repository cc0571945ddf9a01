/*
 * Base for selectable thumbnails. The constructors inflate a shared vertical layout, Initialize
 * finds the selector view, and setting Selected shows or hides that selector. Subclasses call
 * Initialize from their own setup before they add content.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    /// <summary>
    /// Description:
    /// Base implementation for implementations that handle thumbnail selections (E.g. Wallpaper, Themes)
    /// Implements rendering a thumbnail selector control when the thumbnail is selected.
    /// </summary>
    public abstract class ThumbnailControl : LinearLayout
    {
        protected CustomFontTextView selectorLayout;

        /// <summary>
        /// Keeps the selector's visibility in step with the selected state. It relies on Initialize
        /// having run, because selectorLayout is assigned there.
        /// </summary>
        public override bool Selected
        {
            get { return base.Selected; }
            set
            {
                base.Selected = value;
                selectorLayout.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        protected MainActivityBase mainActivity { get; private set; }

        public ThumbnailControl(Context context) : base(context)
        {
            DrawViews(context);
        }

        public ThumbnailControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public ThumbnailControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        protected ThumbnailControl(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void DrawViews(Context context)
        {
            // The context must be a MainActivityBase, or the cast throws. The Java-reference
            // constructor skips this method and leaves mainActivity unset.
            mainActivity = (MainActivityBase)context;

            LayoutInflater inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            inflater.Inflate(Resource.Layout.ThumbnailControl, this);

            this.Orientation = Android.Widget.Orientation.Vertical;
        }

        protected void Initialize()
        {
            selectorLayout = FindViewById<CustomFontTextView>(Resource.Id.selector);

            // Starts unselected, which also hides the selector through the Selected override.
            this.Selected = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                selectorLayout?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
