// Stand-in for Android.Net of Mono.Android: URIs.
namespace Android.Net
{
    public partial class Uri : Java.Lang.Object
    {
    }
}
