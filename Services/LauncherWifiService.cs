/*
 * Exposes Wi-Fi, NFC and airplane-mode state to the launcher and collects nearby Wi-Fi networks.
 * GetWifiNetworks only starts a scan. The results come back later through WifiReceiver, which the
 * constructor registers for the scan-results broadcast. WifiReceiver builds a sorted WifiNetwork
 * list and passes it to SetWifiNetworks, which stores it and raises WifiConnectionsRefreshed.
 * WifiReceiver holds no reference to the service and looks it up through
 * MainActivityBase.MainActivityInstance on each broadcast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Android.Nfc;
using Android.OS;
using Android.Provider;
using Android.Util;
using Com.TalmeRex.Launcher.WinX.Data.Wifi;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Api;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class LauncherWifiService : IDisposable
    {
        private MainActivityBase mainActivity;
        private WifiReceiver wifiReceiver;
        private ConnectivityManager connectivityManager;
        private bool disposedValue; // To detect redundant calls
        private WifiManager wifiManager;
        private NfcManager nfcManager;
        public delegate void WifiConnectionsRefreshedEventHandler(object sender, WifiNetworksPopulatedEventArgs e);
        /// <summary>
        /// Raised once per processed scan result, carrying the newly built list.
        /// </summary>
        public event WifiConnectionsRefreshedEventHandler WifiConnectionsRefreshed;

        /// <summary>
        /// Replaced as a whole object on each scan result rather than updated in place.
        /// </summary>
        public List<WifiNetwork> WiFiNetworks { get; private set; }

        public LauncherWifiService(MainActivityBase mainActivity)
        {
            try
            {
                this.mainActivity = mainActivity;
                WiFiNetworks = new List<WifiNetwork>();
                // The Wi-Fi and NFC managers come from the application context and the
                // connectivity manager from the activity. A failure here is reported and leaves
                // the later fields null, which the NFC and Wi-Fi checks below allow for.
                this.wifiManager = (WifiManager)this.mainActivity.ApplicationContext.GetSystemService(Context.WifiService);
                this.nfcManager = (NfcManager)this.mainActivity.ApplicationContext.GetSystemService(Context.NfcService);
                this.connectivityManager = (ConnectivityManager)this.mainActivity.GetSystemService(Context.ConnectivityService);
                wifiReceiver = new WifiReceiver();
                // Only the scan-results action is registered, so the receiver runs once per
                // finished scan.
                this.mainActivity.RegisterReceiver(wifiReceiver, new IntentFilter(WifiManager.ScanResultsAvailableAction));
            }
            catch (Exception except)
            {
                BaseUtilities.SendEmailForBenignException(this.mainActivity, except, "LauncherWifiService construtor.");

            }
        }

        public void GetWifiNetworks()
        {
            try
            {
                // Only requests a scan; the list arrives asynchronously through WifiReceiver. A
                // failed request is ignored.
                wifiManager?.StartScan();
            }
            catch
            {
                
            }
        }

        public bool IsAirplaneModeOn()
        {
            // The global setting holds 1 when airplane mode is on. A missing value defaults to 0,
            // which reads as off.
            return Settings.Global.GetInt(mainActivity.ContentResolver, Settings.Global.AirplaneModeOn, 0) == 1;
        }

        public bool IsNFCAvailableOnDevice()
        {
            return this.nfcManager != null && this.nfcManager.DefaultAdapter != null;
        }

        public bool IsNFCModeOn()
        {
            var nfcAdapter = this.nfcManager?.DefaultAdapter;
            return nfcAdapter != null && nfcAdapter.IsEnabled;
        }

        public bool IsWifiOn()
        {
            return this.wifiManager != null && this.wifiManager.IsWifiEnabled;
        }

        public void LaunchAirplanModeSettings()
        {
            var intent = new Intent("android.settings.AIRPLANE_MODE_SETTINGS");
            intent.SetFlags(ActivityFlags.NewTask);

            // If no activity handles the airplane-mode screen, the general wireless settings
            // screen is tried. Only that second attempt passes the error message resource.
            if (!this.mainActivity.TryStartActivity(intent))
            {
                intent = new Intent("android.settings.WIRELESS_SETTINGS");
                intent.SetFlags(ActivityFlags.NewTask);
                this.mainActivity.TryStartActivity(intent, Resource.String.quick_action_errorMessage);
            }
        }

        public void WifiSettingsToggle()
        {
            try
            {
                // Below API level 29 the app switches Wi-Fi itself, and only when the
                // write-settings permission check passes. From 29 on, apps cannot toggle Wi-Fi, so
                // the system Wi-Fi panel is opened for the user instead.
                if ((int)Build.VERSION.SdkInt < 29)
                {
                    if (this.wifiManager != null && this.mainActivity.PermissionsManager.CheckSystemWritePermission())
                    {
                        if (this.wifiManager.IsWifiEnabled)
                        {
                            this.wifiManager.SetWifiEnabled(false);
                        }
                        else
                        {
                            this.wifiManager.SetWifiEnabled(true);
                        }
                    }
                }
                else
                {
                    var intent = new Intent(Android.Provider.Settings.Panel.ActionWifi);
                    this.mainActivity.TryStartActivity(intent);
                }
            }
            catch
            {
                
            }
        }

        public WifiNetwork GetCurrentNetWork()
        {
            // From API 23 the active network's capabilities must include the Wi-Fi transport;
            // older versions check the legacy network type. In both cases a missing or non-Wi-Fi
            // connection gives null.
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                var network = this.connectivityManager.ActiveNetwork;

                if (network == null)
                {
                    return null;
                }

                var capabilities = this.connectivityManager.GetNetworkCapabilities(network);

                if (capabilities == null)
                {
                    return null;
                }

                if (!capabilities.HasTransport(TransportType.Wifi))
                {
                    return null;
                }
            }
            else
            {
                var info = this.connectivityManager.ActiveNetworkInfo;

                if (info == null || info.Type != ConnectivityType.Wifi)
                {
                    return null;
                }
            }

            // Once on Wi-Fi, details come from the Wi-Fi manager's connection info. The result is
            // still null if that info is missing.
            var wInfo = this.wifiManager.ConnectionInfo;

            WifiNetwork wifiNetwork = null;

            if (wInfo != null)
            {
                var ssid = wInfo.SSID;

                if(!string.IsNullOrEmpty(ssid))
                {
                    // Removes the first and last character, which strips the double quotes Android
                    // wraps around a readable SSID, e.g. "HomeNet" becomes HomeNet. This lets it
                    // match the unquoted SSIDs in scan results within WifiReceiver.
                    ssid = ssid.Remove(0, 1);
                    ssid = ssid.Remove(ssid.Length - 1, 1);
                }

                // SignalLevel keeps the raw RSSI in dBm, and SignalStrength holds the bucketed
                // value from BaseUtilities.GetSignalStrength.
                wifiNetwork = new WifiNetwork
                {
                    Ssid = ssid,                    
                    SignalLevel = wInfo.Rssi,
                    SignalStrength = BaseUtilities.GetSignalStrength(wInfo.Rssi)
                };
            }

            return wifiNetwork;
        }

        public void Unregister()
        {
            try
            {
                // Unregistering a receiver that is not registered throws, so a repeat call is
                // absorbed here. Dispose does not do this step, so it must be called separately.
                mainActivity.UnregisterReceiver(this.wifiReceiver);
            }
            catch
            {
                
            }
        }

        public void SetWifiNetworks(List<WifiNetwork> wiFiNetworks)
        {
            // The old list is emptied in place before the reference is replaced. Anyone holding
            // the previous list, such as a handler of an earlier event, sees it empty.
            WiFiNetworks.Clear();
            WiFiNetworks = wiFiNetworks;
            OnWifiConnectionsRefreshed(WiFiNetworks);
        }

        private void OnWifiConnectionsRefreshed(List<WifiNetwork> WiFiNetworks)
        {
            WifiConnectionsRefreshed?.Invoke(this,new WifiNetworksPopulatedEventArgs(WiFiNetworks));
        }

        // This code added to correctly implement the disposable pattern.
        protected virtual void Dispose(bool disposing)
        {
            // Dispose only drops references and clears the stored list. It neither unregisters
            // WifiReceiver nor disposes the managers.
            if (!disposedValue)
            {
                if (disposing)
                {
                    WifiConnectionsRefreshed = null;
                    this.wifiReceiver = null;
                    this.wifiManager = null;
                    this.connectivityManager = null;
                    this.nfcManager = null;
                    WiFiNetworks?.Clear();
                    this.mainActivity = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal IList<ScanResult> GetWifiScanResults()
        {
            if (this.wifiManager == null)
            {
                // With no Wi-Fi manager an empty list is returned. An exception from reading the
                // results is left to WifiReceiver, which handles it as a missing location
                // permission.
                return new List<ScanResult>();
            }

            return this.wifiManager.ScanResults;
        }
    }

    /// <summary>
    /// Turns each scan-results broadcast into a deduplicated, ranked list of networks and hands it
    /// to the service.
    /// </summary>
    class WifiReceiver : BroadcastReceiver
    {
        private LauncherWifiService WifiService => MainActivityBase.MainActivityInstance.LauncherWifiService;
        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                var wifiNetworks = new List<WifiNetwork>();

                // Read once per broadcast and used to mark which scanned SSID is the connected
                // one.
                var currentWifiNetwork = WifiService.GetCurrentNetWork();
                IList<ScanResult> scanResults = new List<ScanResult>();

                try
                {
                    scanResults = WifiService.GetWifiScanResults();
                }
                catch (Exception)
                {
                    // If the results cannot be read, the user is told why location access is
                    // needed and the permission is requested with code 102. The loop then runs
                    // over the empty list, so an empty result is still published.
                    if (context is MainActivityBase mainActivity)
                    {
                        BaseUtilities.ShowToast(context, Resource.String.Permission_justification_location_from_wifiView);
                        mainActivity.PermissionsManager.CheckLocationPermission(102);
                    }
                }

                foreach (var scanResult in scanResults)
                {
                    // Hidden networks report an empty SSID and are skipped.
                    if (string.IsNullOrEmpty(scanResult.Ssid))
                    {
                        continue;
                    }

                    var wifiSignalStrength = BaseUtilities.GetSignalStrength(scanResult.Level);
                    bool connected = scanResult.Ssid.Equals(currentWifiNetwork?.Ssid);
                    var existingWifiNetwork = wifiNetworks.Find(t => t.Ssid == scanResult.Ssid);

                    // Several access points can share one SSID, and they are merged into one entry
                    // that keeps the strongest level, e.g. -70 then -55 leaves -55. Rank and
                    // Security keep the values from the first result seen.
                    if (existingWifiNetwork != null)
                    {
                        existingWifiNetwork.WifiConnected = connected;

                        if (existingWifiNetwork.SignalLevel < scanResult.Level)
                        {
                            existingWifiNetwork.SignalLevel = scanResult.Level;
                            existingWifiNetwork.SignalStrength = wifiSignalStrength;
                        }
                    }
                    else
                    {
                        // Rank is 0 for the connected network and the RSSI for the others. Since
                        // RSSI in dBm is negative, sorting by Rank descending puts the connected
                        // network first and the rest strongest first, e.g. ranks 0, -48, -72.
                        wifiNetworks.Add(new WifiNetwork
                        {
                            Ssid = scanResult.Ssid,
                            Rank = connected ? 0 :  scanResult.Level,                            
                            SignalLevel = scanResult.Level,
                            WifiConnected = connected,
                            SignalStrength = wifiSignalStrength,
                            Security = BaseUtilities.IsSecure(scanResult.Capabilities)
                        });
                    }

                }

                var wifiNetworksSorted = wifiNetworks.OrderByDescending(t => t.Rank).ToList();
                WifiService.SetWifiNetworks(wifiNetworksSorted);

            }
            catch
            {
                
            }
        }
    }
}
