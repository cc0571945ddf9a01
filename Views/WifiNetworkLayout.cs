/*
 * Shows one Wi-Fi network as a selectable row and lets the user open the system Wi-Fi settings
 * from it. Initialize must run after the row's child views exist: it fills in the network name, a
 * status and security subtext, an open-network icon and a signal icon, then wires the connect
 * button. Setting Checked marks the row as selected and shows or hides that button, labelled
 * Connect or Disconnect from Connected. The code casts Context to MainActivity.
 */
using Android.Content;
using Android.Graphics;
using Android.Net.Wifi;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class WifiNetworkLayout : LinearLayout
    {
        /// <summary>
        /// Set in Dispose; after that, the Checked setter only stores the value and leaves the
        /// child views alone.
        /// </summary>
        private bool isDisposed = false;
        private bool checkedBool;
        private IconizedButton connectButton;
        private IconizedButton wifiConnectButton;
        /// <summary>
        /// Initialize sets this from the network's connected flag. The Checked setter reads it when
        /// choosing the button label.
        /// </summary>
        public bool Connected { get; set; }
        public bool Checked
        {
            get
            {
                return this.checkedBool;
            }
            set
            {
                this.checkedBool = value;
                if (this.isDisposed)
                {
                    return;
                }
                // For example, Checked = true with Connected true shows the button with the
                // disconnect text. Checked = false uses Gone, so the hidden button takes no space
                // in the row.
                this.Selected = value;
                this.wifiConnectButton = FindViewById<IconizedButton>(Resource.Id.wifiConnectButton);
                this.wifiConnectButton.ButtonText = Connected ? Context.GetString(Resource.String.wifiSettingsDisconnectButtonDescription) : Context.GetString(Resource.String.wifiSettingsConnectButtonDescription);
                this.wifiConnectButton.Visibility = this.checkedBool ? ViewStates.Visible : ViewStates.Gone;
            }
        }
        private static readonly string TAG = "TalmeRexWinX_" + (typeof(WifiNetworkLayout).Name);
        public Data.Wifi.WifiNetwork WifiConnection { get; internal set; }
        public WifiNetworkLayout(Context context) : base(context) { }
        public WifiNetworkLayout(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public WifiNetworkLayout(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr){ }
        protected WifiNetworkLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void ConnectButton_Click(object sender, EventArgs e)
        {
            // The Wi-Fi panel is hidden before the system Wi-Fi settings screen is launched with
            // request code 0.
            var layout = ((MainActivity)Context).FindViewById<WifiViewLayout>(Resource.Id.wifiViewLayout);
            layout.Visibility = ViewStates.Gone;
            ((MainActivity)Context).TryStartActivityForResult(new Intent(Android.Provider.Settings.ActionWifiSettings), 0, Resource.String.errorSettingsFailedLaunch, "ConnectButton_Click", true);
        }

        public void Initialize(Data.Wifi.WifiNetwork wifiConnection)
        {
            Log.Info(WifiNetworkLayout.TAG, "Inside Initialize");
            this.Checked = false;
            FindViewById<TextView>(Resource.Id.wifiConnectionNameText).Text = wifiConnection.Ssid;
            
            // For a connected, password-protected network the subtext is the connected text, a
            // comma and a space, then the password-protected text. A disconnected open network
            // gets only the open text.
            string connectionSubText = string.Empty;
            if (wifiConnection.WifiConnected)
                connectionSubText = $"{((MainActivity)Context).GetString(Resource.String.wifiSettingsOptionsMenuItemConnectedDescription)}, ";
            Connected = wifiConnection.WifiConnected;
            this.WifiConnection = wifiConnection;
            connectionSubText += wifiConnection.Security == WifiSecurity.Open ? ((MainActivity)Context).GetString(Resource.String.wifiSettingsOptionsMenuItemOpenText) : ((MainActivity)Context).GetString(Resource.String.wifiSettingsOptionsMenuItemPasswordProtected);
            // Only open networks get the icon-font notice; secured networks get an empty string.
            FindViewById<Controls.CustomFontTextView>(Resource.Id.wifiConnectionSecurityText).Text = wifiConnection.Security == WifiSecurity.Open ? ((MainActivity)Context).GetString(Resource.String.wifiOpenNoticeIconFontTextDescription) : string.Empty;
            FindViewById<TextView>(Resource.Id.wifiConnectionSubText).Text = connectionSubText;
            
            FindViewById<Controls.CustomFontTextView>(Resource.Id.wifiConnectionSignalText).Text = Utilities.GetIconTextForWifiSignal(wifiConnection.SignalStrength);

            this.connectButton = FindViewById<IconizedButton>(Resource.Id.wifiConnectButton);
            // The handler is also kept so that Dispose can detach the same delegate from
            // connectButton.
            BaseUtilities.ConfigureAsyncButtonHandlers(this.connectButton, this.ConnectButton_Click);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // This is set first, so a Checked write during teardown does not reach the child
                // views.
                this.isDisposed = true;
                Log.Debug(TAG, "Disposing");
                BaseUtilities.RemoveButtonHandlers(this.connectButton, this.ConnectButton_Click);

                this.wifiConnectButton?.Dispose();
                this.connectButton?.Dispose();
                
                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }
    }
}
