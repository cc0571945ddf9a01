// Stand-in for Android.Telephony of Mono.Android: the phone service, answering from the device's
// configuration (StandIn.Device.Config.Phone). A listener gets the current state when it starts
// listening, on the UI thread, as Android does.
using Android.OS;
using Android.Runtime;
using StandIn;

namespace Android.Telephony
{
    public enum CallState
    {
        Idle = 0,
        Ringing = 1,
        Offhook = 2,
    }

    [Flags]
    public enum PhoneStateListenerFlags
    {
        None = 0,
        ServiceState = 1,
        CallState = 32,
        /// <summary>
        /// This flag is kept with the listener but no callback ever follows for it, whereas Android
        /// calls onDataConnectionStateChanged for it.
        /// </summary>
        DataConnectionState = 64,
        SignalStrengths = 256,
    }

    public partial class TelephonyManager : Java.Lang.Object
    {
        internal TelephonyManager() { }

        public string NetworkOperatorName => Device.Config.Phone.Operator;

        internal static readonly List<(PhoneStateListener listener, PhoneStateListenerFlags events)> Listeners = new();

        public void Listen(PhoneStateListener listener, PhoneStateListenerFlags events)
        {
            lock (Listeners)
            {
                Listeners.RemoveAll(l => l.listener == listener);
                if (events != PhoneStateListenerFlags.None)
                {
                    Listeners.Add((listener, events));
                }
            }
            PhoneConfig phone = Device.Config.Phone;
            Looper.MainLooper.Enqueue(null, () =>
            {
                if (events.HasFlag(PhoneStateListenerFlags.ServiceState))
                {
                    // The service state here carries only the roaming flag; Android's ServiceState
                    // also reports the service state, the operator and more.
                    listener.OnServiceStateChanged(new ServiceState(phone.Roaming));
                }
                if (events.HasFlag(PhoneStateListenerFlags.CallState))
                {
                    listener.OnCallStateChanged((CallState)phone.CallState, "");
                }
                if (events.HasFlag(PhoneStateListenerFlags.SignalStrengths))
                {
                    listener.OnSignalStrengthsChanged(new SignalStrength(phone.SignalLevel));
                }
            }, 0);
        }
    }

    public partial class PhoneStateListener : Java.Lang.Object
    {
        public PhoneStateListener() { }

        protected PhoneStateListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual void OnCallStateChanged([GeneratedEnum] CallState state, string phoneNumber) { }

        public virtual void OnSignalStrengthsChanged(SignalStrength signalStrength) { }

        public virtual void OnServiceStateChanged(ServiceState serviceState) { }
    }

    public partial class SignalStrength : Java.Lang.Object
    {
        internal SignalStrength(int level) => Level = level;

        public int Level { get; }
    }

    public partial class ServiceState : Java.Lang.Object
    {
        internal ServiceState(bool roaming) => Roaming = roaming;

        public bool Roaming { get; }
    }
}

namespace StandIn
{
    public static partial class Device
    {
        /// <summary>The phone's call state changes (0 idle, 1 ringing, 2 off-hook): the listeners of CallState hear of it on the UI thread.</summary>
        public static void SetCallState(int state) => Looper.MainLooper.Enqueue(null, () =>
        {
            Config.Phone.CallState = state;
            lock (Android.Telephony.TelephonyManager.Listeners)
            {
                Android.Telephony.TelephonyManager.Listeners.Where(l => l.events.HasFlag(Android.Telephony.PhoneStateListenerFlags.CallState)).ToList().ForEach(l => l.listener.OnCallStateChanged((Android.Telephony.CallState)state, ""));
            }
        }, 0);
    }
}
