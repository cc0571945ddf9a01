// Stand-in for Android.Content.Res of Mono.Android: the app's resources, read from its values XML.
namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
    }
}
