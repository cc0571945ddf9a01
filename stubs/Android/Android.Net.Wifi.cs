// Stand-in for Android.Net.Wifi of Mono.Android: the Wi-Fi service, answering from the device.
namespace Android.Net.Wifi
{
    public partial class WifiManager : Java.Lang.Object
    {
    }
}
