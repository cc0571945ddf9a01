// Stand-in for AndroidX.Core (Xamarin.AndroidX.Core, not served): compat helpers over the
// stand-in platform, FileProvider and the Consumer interface.
using Android.Content;
using Android.Runtime;

namespace AndroidX.Core.App
{
    public partial class ComponentActivity : Android.App.Activity
    {
        public ComponentActivity() { }

        public ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace AndroidX.Core.Content
{
    public partial class ContextCompat : Java.Lang.Object
    {
        public static int GetColor(Context context, int id) => context.GetColor(id);

        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) => context.GetDrawable(id);
    }

    /// <summary>Content URIs for files: content://AUTHORITY/root/ABSOLUTE-PATH (a root-path entry).</summary>
    public partial class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// This stub reads no provider path configuration: each file maps under "root" with its
        /// whole absolute path, while AndroidX matches the provider's configured roots and throws
        /// for a file outside them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + "/root" + string.Join("/", file.AbsolutePath.Split('/').Select(System.Uri.EscapeDataString)));
    }
}

namespace AndroidX.Core.Content.Resources
{
    public partial class ResourcesCompat : Java.Lang.Object
    {
        public static Android.Graphics.Typeface GetFont(Context context, int id) => context.Resources.GetFont(id);
    }
}

namespace AndroidX.Core.Util
{
    public partial interface IConsumer : IJavaObject
    {
        void Accept(Java.Lang.Object t);
    }
}

namespace AndroidX.Core.View
{
    public static partial class ViewCompat
    {
    }
}
