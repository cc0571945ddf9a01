/*
 * Describes one Wi-Fi network: the SSID, a security type, a signal level and rank, a strength
 * category, and flags for Wi-Fi and internet connection.
 */
using Android.Net;
using Android.Net.Wifi;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Data.Wifi {
	public class WifiNetwork {
		public string Ssid { get; set; }
		public WifiSecurity Security { get; set; }
		public int SignalLevel { get; set; }
		public int Rank { get; set; }
		public WifiSignalStrength SignalStrength { get; set; }
		public bool WifiConnected { get; set; }
		public bool InternetConnected { get; set; }
	}
}
