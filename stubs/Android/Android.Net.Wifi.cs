// Stand-in for Android.Net.Wifi of Mono.Android: the Wi-Fi service, answering from the device's
// configuration (StandIn.Device.Config.Wifi): its state, the networks in range and the connected one.
using Android.Content;
using StandIn;

namespace Android.Net.Wifi
{
    public partial class WifiManager : Java.Lang.Object
    {
        public const string ScanResultsAvailableAction = "android.net.wifi.SCAN_RESULTS";
        public const string WifiStateChangedAction = "android.net.wifi.WIFI_STATE_CHANGED";

        private readonly Context context;

        internal WifiManager(Context context) => this.context = context;

        public bool IsWifiEnabled => Device.Config.Wifi.Enabled;

        public bool SetWifiEnabled(bool enabled)
        {
            if (Device.Config.Wifi.Enabled != enabled)
            {
                Device.Config.Wifi.Enabled = enabled;
                Device.SystemBroadcast(context, new Intent(WifiStateChangedAction).PutExtra("wifi_state", enabled ? 3 : 1));
            }
            return true;
        }

        /// <summary>Scans (at once, the networks in range are the configuration's) and broadcasts that results are available.</summary>
        public bool StartScan()
        {
            if (!IsWifiEnabled)
            {
                return false;
            }
            Device.SystemBroadcast(context, new Intent(ScanResultsAvailableAction).PutExtra("resultsUpdated", true));
            return true;
        }

        /// <summary>The networks in range; empty when Wi-Fi is off or the app may not read the location, as on Android 10.</summary>
        public IList<ScanResult> ScanResults => IsWifiEnabled && (Device.IsGranted("android.permission.ACCESS_FINE_LOCATION") || Device.IsGranted("android.permission.ACCESS_COARSE_LOCATION"))
            ? Device.Config.Wifi.Networks.Select(n => new ScanResult(n)).ToList()
            : new List<ScanResult>();

        public WifiInfo ConnectionInfo => new(IsWifiEnabled ? Device.Config.Wifi.Networks.FirstOrDefault(n => n.Ssid == Device.Config.Wifi.Connected) : null);

        /// <summary>Android's own mapping of a signal in dBm to a level of numLevels steps.</summary>
        public static int CalculateSignalLevel(int rssi, int numLevels)
        {
            const int min = -100, max = -55;
            return rssi <= min ? 0 : rssi >= max ? numLevels - 1 : (rssi - min) * (numLevels - 1) / (max - min);
        }
    }

    public partial class ScanResult : Java.Lang.Object
    {
        internal ScanResult(WifiNetworkConfig network)
        {
            Ssid = network.Ssid;
            Bssid = network.Bssid;
            Level = network.Level;
            Capabilities = network.Capabilities;
            Frequency = network.Frequency;
        }

        public string Ssid { get; }
        public string Bssid { get; }
        public int Level { get; }
        public string Capabilities { get; }
        public int Frequency { get; }
    }

    /// <summary>The connection: SSID in quotes, as Android gives it; "&lt;unknown ssid&gt;" and -127 dBm when not connected.</summary>
    public partial class WifiInfo : Java.Lang.Object
    {
        internal WifiInfo(WifiNetworkConfig network)
        {
            SSID = network == null ? "<unknown ssid>" : "\"" + network.Ssid + "\"";
            Rssi = network?.Level ?? -127;
            LinkSpeed = network == null ? -1 : Device.Config.Wifi.LinkSpeed;
        }

        public string SSID { get; }
        public int Rssi { get; }
        public int LinkSpeed { get; }
    }
}
