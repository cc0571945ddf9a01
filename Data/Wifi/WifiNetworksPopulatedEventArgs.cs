/*
 * Event payload wrapping a list of WifiNetwork entries. The constructor stores the given list
 * reference as is.
 */
using System;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data.Wifi
{
    public class WifiNetworksPopulatedEventArgs : EventArgs
    {
        public List<WifiNetwork> WifiConnections { get; private set; }
        public WifiNetworksPopulatedEventArgs(List<WifiNetwork> connections)
        {
            WifiConnections = connections;
        }
    }
}
