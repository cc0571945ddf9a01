/*
 * Listens for phone service, call, data-connection and signal-strength changes through an Android
 * PhoneStateListener that the public constructor registers with the system TelephonyManager. It
 * caches the latest call state, signal level and roaming flag, and maps them to icon glyph strings
 * and labels from the app's string resources. Only call-state changes raise
 * OnPhoneCallStateChanged; the other callbacks just update properties that callers read later.
 * Dispose unregisters the listener and drops event subscribers.
 */
using Android.Content;
using Android.Runtime;
using Android.Telephony;
using Android.Util;
using Com.TalmeRex.Launcher.WinX.Api;
using Java.Util;
using System;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class TelephoneService : PhoneStateListener
    {   
        private static readonly string TAG = "TalmeRexWinX_" + typeof(TelephoneService).Name;

        /// <summary>
        /// Set by TelephoneServicePrivate and stays null if that setup failed, which is why Dispose
        /// uses a null-conditional call.
        /// </summary>
        private TelephonyManager telephonyManager;

        public event EventHandler OnPhoneCallStateChanged;

        /// <summary>
        /// Returns the current main activity instance
        /// </summary>
        private MainActivityBase MainActivity
        {
            get { return MainActivityBase.MainActivityInstance; }
        }

        public string CarrierName
        {
            get
            {
                return telephonyManager.NetworkOperatorName;
            }
        }

        /// <summary>
        /// JNI constructor the Xamarin runtime uses to wrap an existing Java object; it does not
        /// register for callbacks.
        /// </summary>
        protected TelephoneService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Needs MainActivityBase.MainActivityInstance to be set first. Otherwise setup throws, the
        /// error is logged and no callbacks are registered.
        /// </summary>
        public TelephoneService()
        {
            TelephoneServicePrivate();   
        }

        private void TelephoneServicePrivate()
        {
            try
            {  
                Log.Info(TAG, "Inside TelephoneServicePrivate");

                telephonyManager = (TelephonyManager)MainActivity.GetSystemService(Context.TelephonyService);

                PhoneStateListenerFlags listenerFlags = (PhoneStateListenerFlags.ServiceState |
                                                 PhoneStateListenerFlags.CallState |
                                                 PhoneStateListenerFlags.DataConnectionState |
                                                 PhoneStateListenerFlags.SignalStrengths);

                // After this registration Android calls the On* overrides below with the requested
                // events.
                telephonyManager.Listen(this, listenerFlags);
            }
            catch (Exception e)
            {
                Log.Error(TAG, $"TelephoneServicePrivate. Exception: {e}");
            }
        }

        /// <summary>
        /// Stays 0 until the first signal callback, and 0 maps to the "off" icon and the 0-bar
        /// label.
        /// </summary>
        public int SignalLevel { get; private set; }

        public bool Roaming { get; private set; }

        public CallState CallState { get; private set; }

        [Obsolete("deprecated")]
        public override void OnCallStateChanged([GeneratedEnum] CallState state, string phoneNumber)
        {
            this.CallState = state;
            this.OnPhoneCallStateChanged?.Invoke(this, new EventArgs());
        }

        [Obsolete("deprecated")]
        public override void OnSignalStrengthsChanged(SignalStrength signalStrength)
        {
            try
            {
                SignalLevel = signalStrength.Level;
            }
            catch (Exception)
            {
                // If reading the level throws, a middle value of 3 is used instead.
                SignalLevel = 3;
            }
        }

        [Obsolete("deprecated")]
        public override void OnServiceStateChanged(ServiceState serviceState)
        {
            Roaming = serviceState.Roaming;
        }

        /// <summary>
        /// Airplane mode wins, then any non-idle call state, then signal level. The level mapping
        /// is reversed: 1 gives icon_cellData_5 and 5 gives icon_cellData_1. For example, level 2
        /// gives icon_cellData_4, and any level outside 0–5 gives icon_cellData_1.
        /// </summary>
        public string GetIconTextForCellSignal()
        {
            if (MainActivity.LauncherWifiService.IsAirplaneModeOn())
            {
                return MainActivity.GetString(Resource.String.icon_airplaneMode);
            }

            int icon;
            if (CallState != CallState.Idle)
            {
                switch (CallState)
                {
                    case CallState.Offhook:
                        icon = Resource.String.icon_callOffHook;
                        break;  
                    case CallState.Ringing:
                        icon = Resource.String.icon_callInbound;
                        break;
                    default:
                        icon = Resource.String.icon_callInbound;
                        break;
                }
            }
            else
            {
                switch (SignalLevel)
                {
                    case 0:
                        icon = Resource.String.icon_cellData_off;
                        break;
                    case 1:
                        icon = Resource.String.icon_cellData_5;
                        break;
                    case 2:
                        icon = Resource.String.icon_cellData_4;
                        break;
                    case 3:
                        icon = Resource.String.icon_cellData_3;
                        break;
                    case 4:
                        icon = Resource.String.icon_cellData_2;
                        break;
                    case 5:
                        icon = Resource.String.icon_cellData_1;
                        break;
                    default:
                        icon = Resource.String.icon_cellData_1;
                        break;
                }
            }

            return MainActivity.GetString(icon);
        }

        /// <summary>
        /// Ignores call state. Levels 4 and 5 share the 4-bar label, and any level outside 0–5
        /// falls back to the 2-bar label.
        /// </summary>
        public string GetCellSignalLabel()
        {          
            if (MainActivity.LauncherWifiService.IsAirplaneModeOn())
            {
                return MainActivity.GetString(Resource.String.wifi_airplanemode);
            }

            int label;
            switch (SignalLevel)
            {
                case 0:
                    label = Resource.String.cellInfo_cell0barLabel;
                    break;
                case 1:
                    label = Resource.String.cellInfo_cell1barLabel;
                    break;
                case 2:
                    label = Resource.String.cellInfo_cell2barLabel;
                    break;
                case 3:
                    label = Resource.String.cellInfo_cell3barLabel;
                    break;
                case 4:
                    label = Resource.String.cellInfo_cell4barLabel;
                    break;
                case 5:
                    label = Resource.String.cellInfo_cell4barLabel;
                    break;
                default:
                    label = Resource.String.cellInfo_cell2barLabel;
                    break;
            }

            return MainActivity.GetString(label);
        }

        /// <summary>
        /// Unknown states fall back to the idle label; airplane mode is not checked here.
        /// </summary>
        public string GetCallStateLabel()
        {
            int label;
            switch (CallState)
            {
                case CallState.Idle:
                    label = Resource.String.cellInfo_phoneIdle;
                    break;
                case CallState.Offhook:
                    label = Resource.String.cellInfo_phoneOffhook;
                    break;
                case CallState.Ringing:
                    label = Resource.String.cellInfo_phoneRinging;
                    break;
                default:
                    label = Resource.String.cellInfo_phoneIdle;
                    break;
            }
            return MainActivity.GetString(label);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                try
                {
                    // Registering with None stops callbacks. Errors are swallowed so teardown
                    // still clears the event and reaches base.Dispose.
                    telephonyManager?.Listen(this, PhoneStateListenerFlags.None);
                }
                catch
                {   // Ignore

                }
                OnPhoneCallStateChanged = null;

                Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }
    }
}
