/*
 * Lists nearby Wi‑Fi networks next to airplane-mode and Wi‑Fi toggle buttons, refreshed on a
 * 10-second recurring interval. Initialize hooks the list's item clicks and the
 * LauncherWifiService's WifiConnectionsRefreshed event. Each recurring pass updates both buttons'
 * latched state and asks the service for networks. The refreshed handler replaces the list adapter
 * with one built from the reported connections. Item clicks keep a single checked row, and without
 * location permission the first pass shows a toast and hides the view. Dispose unsubscribes from
 * the service and list and disposes the buttons, list, adapter and selected row.
 */
using System;
using System.Threading.Tasks;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Com.TalmeRex.Launcher.WinX.Data.Wifi;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Adapters;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public partial class WifiViewLayout : DynamicViewLayoutBase
    {
        /// <summary>
        /// Log tag for the Info, Debug and Error calls in this class.
        /// </summary>
        private static readonly string TAG = "TalmeRexWinX_" + typeof(WifiViewLayout).Name;

        private ListView wifiListControl;
        private CompoundButtonControl airplaneModeButton;
        private CompoundButtonControl wifiToggleButton;
        /// <summary>
        /// The one row shown as checked; replaced on every item click.
        /// </summary>
        private WifiNetworkLayout currentSelectedNetwork;
        private WifiConnectionListAdapter adapter;

        public WifiViewLayout(Context context) : base(context)
        {
        }

        public WifiViewLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WifiViewLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected WifiViewLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void Initialize()
        {
            Log.Info(TAG, "Inside Initialize");
            base.Initialize();
            this.wifiListControl = FindViewById<ListView>(Resource.Id.wifiListView);
            // The service keeps a reference to this handler until Dispose unsubscribes it, so the
            // subscription must be removed there.
            this.wifiListControl.ItemClick += WifiListView_ItemClick;
            this.MainActivityBase.LauncherWifiService.WifiConnectionsRefreshed += WifiService_WifiConnectionsRefreshed;
            // Clears any leftover selection; on a newly built view the field is already null.
            if (currentSelectedNetwork is not null)
            {
                currentSelectedNetwork.Checked = false;
                currentSelectedNetwork = null;
            }

            this.airplaneModeButton = FindViewById<CompoundButtonControl>(Resource.Id.AirplaneModeButton);
            this.airplaneModeButton.ConfigureAsyncButtonHandlers(this.OnAirplaneModeButtonClicked);
            // The airplane-mode button is hidden when the wireless settings intent is missing,
            // though its handler is still attached.
            if (!this.MainActivityBase.PermissionsManager.DoesWirelessIntentExistOnDevice())
            {
                this.airplaneModeButton.Visibility = ViewStates.Gone;
            }

            this.wifiToggleButton = FindViewById<CompoundButtonControl>(Resource.Id.wirelessButton);
            this.wifiToggleButton.ConfigureAsyncButtonHandlers(this.OnWifiToggleButtonClicked);
        }

        /// <summary>
        /// The press effect finishes before the airplane-mode settings screen is launched.
        /// </summary>
        private async void OnAirplaneModeButtonClicked(object sender, EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();
            this.MainActivityBase.LauncherWifiService.LaunchAirplanModeSettings();
        }

        private async void OnWifiToggleButtonClicked(object sender, EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();

            // Latched is set to the opposite of the current Wi‑Fi state before toggling, so the
            // button flips at once; the next recurring pass resets it from the real state.
            this.wifiToggleButton.Latched = !this.MainActivityBase.LauncherWifiService.IsWifiOn();
            this.MainActivityBase.LauncherWifiService.WifiSettingsToggle();
        }

        /// <summary>
        /// Keeps a single checked row: the previous one is unchecked, then the clicked view, which
        /// must be a WifiNetworkLayout or the cast throws, is checked.
        /// </summary>
        private void WifiListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (currentSelectedNetwork is not null)
            {
                currentSelectedNetwork.Checked = false;
            }

            currentSelectedNetwork = (WifiNetworkLayout)e.View;
            currentSelectedNetwork.Checked = true;
        }

        /// <summary>
        /// Each refresh builds a new adapter; the old one is cleared and disposed only after the
        /// list points at the new one, so the list never holds a disposed adapter.
        /// </summary>
        private void WifiService_WifiConnectionsRefreshed(object sender, WifiNetworksPopulatedEventArgs e)
        {
            var existingAdapter = this.adapter;

            this.adapter = new WifiConnectionListAdapter(
                this.MainActivityBase,
                Resource.Layout.wifiListItem,
                e.WifiConnections);

            this.wifiListControl.Adapter = this.adapter;

            existingAdapter?.Clear();
            existingAdapter?.Dispose();
        }

        /// <summary>
        /// 10000 ms while alive; after disposal the interval reports 0.
        /// </summary>
        protected override int RecurringIntervalInMilliSeconds => !this.IsDisposed ? 10000 : 0;

        /// <summary>
        /// Without location permission it shows a formatted toast and hides the view; otherwise it
        /// runs a recurring pass at once instead of waiting for the first interval.
        /// </summary>
        protected override async Task OneTimePopulationWorkAsync()
        {
            Log.Info(TAG, "Inside OneTimePopulationWorkAsync");
            if (!this.MainActivityBase.PermissionsManager.CheckLocationPermission(102))
            {
                var toastString = string.Format(this.MainActivityBase.GetString(Resource.String.requestPermissions), "'Access Location'");
                BaseUtilities.ShowToast(this.MainActivityBase, toastString);
                this.Visibility = ViewStates.Gone;
                return;
            }

            await this.RecurringPopulationWorkAsync();
        }

        /// <summary>
        /// Airplane mode on latches the button, hides the network list and shows the notWireless
        /// text; off reverses all three. Errors are only logged.
        /// </summary>
        private void SetAirplaneModeButtonToggleStatus()
        {
            try
            {
                var notWirelessTextView = this.FindViewById<TextView>(Resource.Id.notWireless);

                if (this.MainActivityBase.LauncherWifiService.IsAirplaneModeOn())
                {
                    this.airplaneModeButton.Latched = true;
                    this.wifiListControl.Visibility = ViewStates.Gone;
                    notWirelessTextView.Visibility = ViewStates.Visible;

                    return;
                }

                this.airplaneModeButton.Latched = false;
                this.wifiListControl.Visibility = ViewStates.Visible;
                notWirelessTextView.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"SetAirplaneModeButtonToggleStatus. Exception: {ex}");
            }
        }

        /// <summary>
        /// The Wi‑Fi button's latched state mirrors whether Wi‑Fi is currently on.
        /// </summary>
        private void SetWifiButtonToggleStatus() => this.wifiToggleButton.Latched =
            this.MainActivityBase.LauncherWifiService.IsWifiOn();

        /// <summary>
        /// Returns false only when disposed; button states are refreshed before the network scan
        /// request, whose results arrive through WifiConnectionsRefreshed.
        /// </summary>
        protected override async Task<bool> RecurringPopulationWorkAsync()
        {
            if (this.IsDisposed)
            {
                return false;
            }

            await Task.Delay(0);

            this.SetAirplaneModeButtonToggleStatus();
            this.SetWifiButtonToggleStatus();
            this.MainActivityBase.LauncherWifiService.GetWifiNetworks();

            return true;
        }

        protected override void WinXSettingsChanged(object sender, EventArgs e)
        {
            this.AdjustLayoutAlignmentRules(DynamicViewAlignment.Bottom);
            base.WinXSettingsChanged(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                // Unsubscribes from the service when the activity and service are still reachable.
                if (this.MainActivityBase?.LauncherWifiService is not null)
                {
                    this.MainActivityBase.LauncherWifiService.WifiConnectionsRefreshed -=
                        this.WifiService_WifiConnectionsRefreshed;
                }

                // Removes the list, service and button handlers before the controls are disposed.
                this.wifiListControl.ItemClick -= this.WifiListView_ItemClick;
                this.MainActivityBase.LauncherWifiService.WifiConnectionsRefreshed -=
                    this.WifiService_WifiConnectionsRefreshed;

                this.airplaneModeButton.RemoveButtonHandlers(this.OnAirplaneModeButtonClicked);
                this.wifiToggleButton.RemoveButtonHandlers(this.OnWifiToggleButtonClicked);

                this.airplaneModeButton?.Dispose();
                this.wifiToggleButton?.Dispose();

                this.DisposeWifiListControl();

                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Disposes the list's child views first, detaches the adapter, then clears and disposes
        /// the adapter and drops the selected row.
        /// </summary>
        private void DisposeWifiListControl()
        {
            this.wifiListControl.DisposeAndRemoveChildren(false);
            this.wifiListControl.Adapter = null;
            this.wifiListControl?.Dispose();
            this.adapter?.Clear();
            this.adapter?.Dispose();
            this.currentSelectedNetwork?.Dispose();
            this.currentSelectedNetwork = null;
        }
    }
}
