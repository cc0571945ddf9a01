// Stand-in for Google.Android.Material (Xamarin.Google.Android.Material, not served). The app only
// imports Material.BottomSheet and Material.Tabs; each holds its library's basic type.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Google.Android.Material.BottomSheet
{
    public partial class BottomSheetDialogFragment : AndroidX.AppCompat.App.AppCompatDialogFragment
    {
        public BottomSheetDialogFragment() { }

        protected BottomSheetDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Google.Android.Material.Tabs
{
    /// <summary>A tab declared in a layout, for the TabLayout that holds it.</summary>
    public partial class TabItem : global::Android.Views.View
    {
        public TabItem(Context context) : base(context) { }

        public TabItem(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
