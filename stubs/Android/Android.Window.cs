// Stand-in for Android.Window of Mono.Android (API 33's back-navigation callbacks); the app only
// imports the namespace.
namespace Android.Window
{
    public interface IOnBackInvokedCallback : Android.Runtime.IJavaObject
    {
        void OnBackInvoked();
    }
}
