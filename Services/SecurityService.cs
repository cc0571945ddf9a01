/*
 * Runs a callback only after the user confirms the device's lock screen credential.
 * ShowSecurityDialog gets a confirm-credential intent from KeyguardManager, stores the callback,
 * and starts the intent through the main activity. The activity's ActivityResultCalled event,
 * subscribed in the constructor, brings the result back, and the callback runs only on Result.Ok.
 * One callback is held at a time, so a second request before the first result replaces the first
 * one. Dispose unsubscribes and drops both references.
 */
using System;
using Android.App;
using Android.Content;
using Android.Util;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    /// <summary>
    /// Guards the protected actions (hidden apps, secure folders) behind the device's own lock screen credential:
    /// the action runs only once the user has confirmed the PIN, pattern, password or fingerprint.
    /// </summary>
    public class SecurityService : IDisposable
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(SecurityService);

        private MainActivityBase mainActivity;
        /// <summary>
        /// The callback waiting for the credential result; null when no request is outstanding.
        /// </summary>
        private Action pendingCallback;

        public SecurityService(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
            // Results arrive only through this subscription, which Dispose removes.
            this.mainActivity.ActivityResultCalled += MainActivity_ActivityResultCalled;
        }

        /// <summary>Asks the user to confirm the device credential and runs the callback once it is confirmed.</summary>
        public void ShowSecurityDialog(Action callback)
        {
            Log.Info(TAG, "Inside ShowSecurityDialog");
            try
            {
                var keyguardManager = (KeyguardManager)mainActivity.GetSystemService(Context.KeyguardService);
                // With no secure lock screen there is nothing to confirm, so the callback is never
                // run.
                if (!keyguardManager.IsKeyguardSecure)
                {
                    // Without a lock screen credential nothing can be protected.
                    BaseUtilities.ShowToast(mainActivity, Resource.String.keyguard_disabled);
                    return;
                }

                Intent intent = keyguardManager.CreateConfirmDeviceCredentialIntent(mainActivity.GetString(Resource.String.app_name), mainActivity.GetString(Resource.String.fingerprint_description));
                // Stored before the activity is started, so the result handler finds it. It is
                // cleared again if the intent is null or the start reports failure, so no later
                // result can run it.
                pendingCallback = callback;
                if (intent == null
                    || !mainActivity.TryStartActivityForResult(intent, ActivityRequestCodes.CONFIRM_DEVICE_CREDENTIALS, Resource.String.fingerprintService_errorDuringAuthentication, nameof(ShowSecurityDialog)))
                {
                    pendingCallback = null;
                }
            }
            catch (Exception ex)
            {
                // Clears the callback on any failure, so a stray later result cannot run it.
                pendingCallback = null;
                Log.Error(TAG, $"ShowSecurityDialog. Exception: {ex}");
                BaseUtilities.ShowToast(mainActivity, Resource.String.fingerprintService_errorDuringAuthentication);
            }
        }

        private void MainActivity_ActivityResultCalled(object sender, ActivityResultEventArgs e)
        {
            // Results for other request codes are ignored and leave the pending callback in place.
            if (e.RequestCode != ActivityRequestCodes.CONFIRM_DEVICE_CREDENTIALS)
            {
                return;
            }

            // The callback is taken and cleared before it is invoked, so one confirmation runs it
            // at most once, even if it starts a new request.
            Action callback = pendingCallback;
            pendingCallback = null;
            if (e.ResultCode == Result.Ok)
            {
                callback?.Invoke();
            }
            else
            {
                // A cancelled or failed confirmation drops the callback and shows a message.
                BaseUtilities.ShowToast(mainActivity, Resource.String.authentication_failed_message);
            }
        }

        public void Dispose()
        {
            if (mainActivity != null)
            {
                // Unsubscribing stops the activity's event from keeping this service reachable and
                // from calling it after disposal.
                mainActivity.ActivityResultCalled -= MainActivity_ActivityResultCalled;
                mainActivity = null;
            }
            pendingCallback = null;
        }
    }
}
