// Stand-in for Android.Telecom of Mono.Android: only the Call type, which the app imports statically.
namespace Android.Telecom
{
    public sealed partial class Call : Java.Lang.Object
    {
        private Call() { }
    }
}
