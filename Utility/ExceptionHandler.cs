/*
 * Saves a report of any unhandled Android runtime exception to local storage and, when checked
 * later, emails a stored report and clears it. The constructor subscribes to the static
 * AndroidEnvironment.UnhandledExceptionRaiser event, and the handler writes into
 * LocalStorageService.AppCrashMessageFromLastRun. The check reads that value back, and Dispose
 * unsubscribes from the event.
 */
using Android.Runtime;
using Android.Util;
using Java.Lang;
using System;
using AndroidEnvironment = Android.Runtime.AndroidEnvironment;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public class ExceptionHandler : Java.Lang.Object
    {
        private static readonly string TAG = "TalmeRexWinX_" + typeof(ExceptionHandler).Name;

        private MainActivityBase mainActivity;

        public ExceptionHandler(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
            AndroidEnvironment.UnhandledExceptionRaiser += OnAndroidEnvironmentUnhandledExceptionRaiser;
        }
        /// <summary>
        /// The Java bridge uses this constructor to wrap an existing instance, and it does not
        /// subscribe to the event.
        /// </summary>
        protected ExceptionHandler(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void OnAndroidEnvironmentUnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs unhandledExceptionEventArgs)
        {
            // The original exception becomes the inner exception, so the stored text keeps its
            // stack trace.
            var ex = new System.Exception("OnAndroidEnvironmentUnhandledExceptionRaiser", unhandledExceptionEventArgs.Exception);
            LogUnhandledException(ex);
        }

        private void LogUnhandledException(System.Exception exception)
        {
            try
            {
                var message = $"Time: {DateTime.Now}\r\nError: Unhandled Exception\r\n{exception.ToString()}";
                mainActivity.LocalStorageService.AppCrashMessageFromLastRun = message;
            }
            catch (System.Exception ex)
            {
                return;
            }
        }

        public void CheckLastLoadCrashMessageAndAskEmailPermission()
        {
            try
            {
                // Null and empty both mean there is no stored crash.
                if (!string.IsNullOrEmpty(mainActivity.LocalStorageService.AppCrashMessageFromLastRun))
                {
                    SendEmailForCrash();

                    // The send call is not awaited and already holds the message, so clearing the
                    // value right away keeps the next check from sending the same report again.
                    mainActivity.LocalStorageService.AppCrashMessageFromLastRun = string.Empty;
                }
            }
            catch (System.Exception ex)
            {
                return;
            }
        }

        private void SendEmailForCrash()
        {
            var message = mainActivity.LocalStorageService.AppCrashMessageFromLastRun;
            Services.SendgridEmailService.SendCrashReportEmailAsync(mainActivity, message);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                // Unsubscribing drops the static event's reference to this instance and, through
                // it, to the activity.
                AndroidEnvironment.UnhandledExceptionRaiser -= OnAndroidEnvironmentUnhandledExceptionRaiser;
                mainActivity = null;
                Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }
    }
}
