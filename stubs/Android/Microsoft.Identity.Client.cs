// Stand-in for the Android-only member of Microsoft.Identity.Client (the package's
// net8.0-android asset), which the lib/net8.0 asset built here lacks. The stand-in device never
// opens MSAL's embedded web view, so there is no pending sign-in to hand an activity result to.
namespace Microsoft.Identity.Client
{
    public static partial class AuthenticationContinuationHelper
    {
        public static void SetAuthenticationContinuationEventArgs(int requestCode, Android.App.Result resultCode, Android.Content.Intent data) { }
    }
}
