/*
 * Event payload wrapping one WifiNetwork, which only the constructor assigns.
 */
using System;

namespace Com.TalmeRex.Launcher.WinX.Data.Wifi
{
    public class CurrentWifiNetworkRefreshedEventArgs : EventArgs
    {
        public WifiNetwork CurrentWifiNetwork { get; private set; }
        public CurrentWifiNetworkRefreshedEventArgs(WifiNetwork currentWifiNetwork)
        {
            CurrentWifiNetwork = currentWifiNetwork;
        }
    }
}
