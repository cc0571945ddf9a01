// Stand-in for AndroidX.AppCompat.Widget (Xamarin.AndroidX.AppCompat, not served): the compat
// widgets, each the matching Android.Widget class of the stand-in.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace AndroidX.AppCompat.Widget
{
    public partial class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context) { }

        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected AppCompatTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public partial class AppCompatSeekBar : SeekBar
    {
        public AppCompatSeekBar(Context context) : base(context) { }

        public AppCompatSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AppCompatSeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected AppCompatSeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public partial class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }

        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public SwitchCompat(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected SwitchCompat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
