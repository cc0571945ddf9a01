// Stand-in for MSAL's Android-only AuthenticationContinuationHelper. The stand-in's interactive
// sign-in is a dialog in the app's own activity, not a browser activity, so no sign-in waits for
// an activity result to be handed back.
namespace Microsoft.Identity.Client
{
    public static partial class AuthenticationContinuationHelper
    {
        public static void SetAuthenticationContinuationEventArgs(int requestCode, Android.App.Result resultCode, Android.Content.Intent data) { }
    }
}
