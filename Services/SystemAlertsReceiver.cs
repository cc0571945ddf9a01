/*
 * Listens for system broadcasts about battery and power state and volume changes. It shows a toast
 * for power connect and disconnect events. It then raises SystemAlertsReceived for every intent it
 * receives. The IntentFilter built in the managed constructor lists the actions and should be
 * passed when the receiver is registered.
 */
using System;
using System.Reflection;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;

using Com.TalmeRex.Launcher.WinX.Api;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class SystemAlertsReceiver : BroadcastReceiver
    {
        /// <summary>
        /// The log tag is a fixed prefix joined with this type's name.
        /// </summary>
        private static readonly string TAG = String.Concat("TalmeRexWinX_", ((MemberInfo)typeof(SystemAlertsReceiver)).Name);

        public delegate void SystemAlertsEventHandler(object sender, SystemAlertsEventArgs e);

        public event SystemAlertsEventHandler SystemAlertsReceived;
        public IntentFilter IntentFilter
        {
            get;
            private set;
        }

        public SystemAlertsReceiver()
        {
            Initialize();
        }

        /// <summary>
        /// Used by the Android runtime to wrap an existing Java object. It skips Initialize, so
        /// IntentFilter stays null on instances created this way.
        /// </summary>
        protected SystemAlertsReceiver(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Four actions: battery low, power connected, power disconnected, and the volume-changed
        /// action, written as a raw string.
        /// </summary>
        private void Initialize()
        {
            IntentFilter = new IntentFilter();
            IntentFilter.AddAction(Intent.ActionBatteryLow);
            IntentFilter.AddAction(Intent.ActionPowerConnected);
            IntentFilter.AddAction(Intent.ActionPowerDisconnected);
            IntentFilter.AddAction("android.media.VOLUME_CHANGED_ACTION");
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // Stays 0 for battery-low and volume intents, which suppresses the toast below.
            int strId = 0;
            switch (intent.Action)
            {
                case Intent.ActionPowerConnected:
                    strId = Resource.String.systemAlerts_deviceCharging;
                    break;
                case Intent.ActionPowerDisconnected:
                    strId = Resource.String.systemAlerts_powerDisconnected;
                    break;
            }

            // Generated resource ids are positive, so 0 reliably means there is no message to
            // show.
            if (strId > 0)
            {
                Utility.BaseUtilities.ShowToast(context, strId);
            }
            
            // Raised for every received intent, including those that showed a toast. Subscribers
            // read the action from e.Intent.
            SystemAlertsReceived?.Invoke(this, new SystemAlertsEventArgs(intent));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                // Clearing the event drops all subscribers so this receiver no longer keeps them
                // alive.
                SystemAlertsReceived = null;

                Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Carries the received Intent to SystemAlertsReceived handlers.
    /// </summary>
    public class SystemAlertsEventArgs
    {
        public Intent Intent
        {
            get;
        }

        public SystemAlertsEventArgs(Intent intent)
        {
            Intent = intent;
        }
    }
}
