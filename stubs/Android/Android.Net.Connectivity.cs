// Stand-in for the connectivity part of Android.Net of Mono.Android: the active network is the
// device's Wi-Fi connection where it has one, else its mobile data, else none (airplane mode).
using StandIn;

namespace Android.Net
{
    public enum TransportType
    {
        Cellular = 0,
        Wifi = 1,
    }

    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1,
    }

    public partial class ConnectivityManager : Java.Lang.Object
    {
        internal ConnectivityManager() { }

        private static TransportType? Active
        {
            get
            {
                WifiConfig wifi = Device.Config.Wifi;
                if (wifi.Enabled && wifi.Networks.Any(n => n.Ssid == wifi.Connected))
                {
                    return TransportType.Wifi;
                }
                bool airplane = Device.Config.GlobalSettings.TryGetValue("airplane_mode_on", out string on) && on == "1";
                return !airplane && Device.Config.Phone.DataConnected ? TransportType.Cellular : null;
            }
        }

        public Network ActiveNetwork => Active is { } t ? new Network(t) : null;

        public NetworkInfo ActiveNetworkInfo => Active is { } t ? new NetworkInfo((ConnectivityType)(int)t) : null;

        /// <summary>
        /// Only the active network gets capabilities in this stub, unlike Android, which answers
        /// for any network still connected, such as mobile data while Wi-Fi is active.
        /// </summary>
        public NetworkCapabilities GetNetworkCapabilities(Network network) => network == null || network.Transport != Active ? null : new NetworkCapabilities(network.Transport);
    }

    public partial class Network : Java.Lang.Object
    {
        internal Network(TransportType transport) => Transport = transport;

        internal TransportType Transport { get; }
    }

    public partial class NetworkCapabilities : Java.Lang.Object
    {
        private readonly TransportType transport;

        internal NetworkCapabilities(TransportType transport) => this.transport = transport;

        public bool HasTransport(TransportType transportType) => transport == transportType;
    }

    public partial class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(ConnectivityType type) => Type = type;

        public ConnectivityType Type { get; }
    }
}
