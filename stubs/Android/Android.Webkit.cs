// Stand-in for Android.Webkit of Mono.Android: the web view and its client, as types the
// android-query binding names. The stand-in device has no web engine.
using Android.Runtime;

namespace Android.Webkit
{
    public partial class WebView : Android.Views.ViewGroup
    {
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }
    }

    public partial class WebViewClient : Java.Lang.Object
    {
        protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
