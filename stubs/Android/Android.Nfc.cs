// Stand-in for Android.Nfc of Mono.Android: the NFC adapter, as the device's configuration has it
// (StandIn.Device.Config.Nfc: null where the device has no NFC).
using StandIn;

namespace Android.Nfc
{
    public sealed partial class NfcManager : Java.Lang.Object
    {
        internal NfcManager() { }

        public NfcAdapter DefaultAdapter => Device.Config.Nfc == null ? null : new NfcAdapter();
    }

    public sealed partial class NfcAdapter : Java.Lang.Object
    {
        internal NfcAdapter() { }

        public bool IsEnabled => Device.Config.Nfc == true;
    }
}
