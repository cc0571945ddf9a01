/*
 * Shows cellular network details in a dynamic view: the carrier name, a roaming icon, the signal
 * strength icon and label, and the call state. Initialize subscribes to the telephone service's
 * call-state event and wires the signal button to open airplane mode settings.
 * OneTimePopulationWorkAsync hides the whole view when location or phone-state permission is
 * missing. RecurringPopulationWorkAsync reads the telephone service and writes into the child
 * views; it runs on the base class's recurring schedule and also whenever the call state changes.
 * Dispose undoes the event subscription and the button wiring.
 */
namespace Com.TalmeRex.Launcher.WinX.Views
{
    using Android.Content;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using Com.TalmeRex.Launcher.WinX.Utility;
    using Com.TalmeRex.Launcher.WinX.Views.Controls;
    using System;
    using System.Threading.Tasks;

    public class CellInfoViewLayout : DynamicViewLayoutBase
    {
        #region Member Variables

        private static readonly string TAG = "TalmeRexWinX_" + typeof(CellInfoViewLayout).Name;

        private CompoundButtonControl signalStengthButton;

        #endregion

        #region Constructors

        public CellInfoViewLayout(Context context)
            : base(context)
        {
        }

        public CellInfoViewLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public CellInfoViewLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected CellInfoViewLayout(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        #endregion

        #region Overrides

        protected override void Initialize()
        {
            Log.Info(TAG, $"Inside {nameof(Initialize)}");
            base.Initialize();

            // A call-state change triggers an immediate refresh instead of waiting for the next
            // recurring pass; Dispose removes this handler again.
            MainActivityBase.TelephoneService.OnPhoneCallStateChanged += TelephoneService_OnPhoneCallStateChanged;

            // The button displays signal strength, but clicking it opens airplane mode settings
            // through OnAirplaneModeButtonClicked.
            signalStengthButton = FindViewById<CompoundButtonControl>(Resource.Id.signalStengthButton);
            BaseUtilities.ConfigureAsyncButtonHandlers(
                signalStengthButton,
                OnAirplaneModeButtonClicked);
        }

        /// <summary>
        /// The returned task is discarded so the event returns at once; the IsDisposed check inside
        /// the refresh covers events that arrive late.
        /// </summary>
        private void TelephoneService_OnPhoneCallStateChanged(object sender, EventArgs e)
        {
            // No need to await on this
            RecurringPopulationWorkAsync();
        }

        /// <summary>
        /// Reports 10000 ms, which is ten seconds, as this view's recurring interval to the base
        /// class.
        /// </summary>
        protected override int RecurringIntervalInMilliSeconds => 10000;

        protected override async Task OneTimePopulationWorkAsync()
        {
            Log.Info(TAG, $"Inside {nameof(OneTimePopulationWorkAsync)}");
            // Each missing permission sets the view to Gone and stops, so the recurring work never
            // shows partial data; the numeric arguments are passed as they stand.
            if (!MainActivityBase.PermissionsManager.CheckLocationPermission(103))
            {
                Visibility = ViewStates.Gone;
                return;
            }

            if (!MainActivityBase.PermissionsManager.CheckReadPhoneStatePermission(114))
            {
                Visibility = ViewStates.Gone;
                return;
            }

            // Allow the UI to draw itself
            await Task.Delay(0);
        }

        protected override async Task<bool> RecurringPopulationWorkAsync()
        {
            // Bails out before any view lookup when the view is disposed or the service is absent,
            // returning false to the base class.
            if (IsDisposed ||
                MainActivityBase.TelephoneService == null)
            {
                return false;
            }

            // Allow the UI to draw itself
            await Task.Delay(0);

            // Text views are looked up on every pass rather than cached; only the signal button is
            // kept in a field, because Dispose must detach its handler.
            TextView networkOperatorNameTextView = FindViewById<TextView>(Resource.Id.networkOperatorNameTextView);
            networkOperatorNameTextView.Text = MainActivityBase.TelephoneService.CarrierName;

            TextView dataRoamingIcon = FindViewById<TextView>(Resource.Id.dataRoamingIcon);
            // Gone rather than Invisible, so the icon takes no space when the device is not
            // roaming.
            dataRoamingIcon.Visibility = MainActivityBase.TelephoneService.Roaming ? ViewStates.Visible : ViewStates.Gone;

            signalStengthButton.ButtonIcon = MainActivityBase.TelephoneService.GetIconTextForCellSignal();
            signalStengthButton.ButtonText = MainActivityBase.TelephoneService.GetCellSignalLabel();

            TextView callStateTextView = FindViewById<TextView>(Resource.Id.callStateTextView);
            callStateTextView.Text = MainActivityBase.TelephoneService.GetCallStateLabel();

            return true;
        }

        private async void OnAirplaneModeButtonClicked(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            MainActivityBase.LauncherWifiService.LaunchAirplanModeSettings();
        }

        protected override void WinXSettingsChanged(
            object sender = null,
            EventArgs e = null)
        {
            // Left alignment is applied before the base class handles the settings change.
            AdjustLayoutAlignmentRules(
                DynamicViewAlignment.LeftAlign);

            base.WinXSettingsChanged(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // Makes a second Dispose call a no-op.
            if (IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                // Both are null-checked because the activity or its service may already be gone by
                // disposal time.
                if (MainActivityBase != null &&
                    MainActivityBase.TelephoneService != null)
                {
                    MainActivityBase.TelephoneService.OnPhoneCallStateChanged -= TelephoneService_OnPhoneCallStateChanged;
                }

                BaseUtilities.RemoveButtonHandlers(signalStengthButton, OnAirplaneModeButtonClicked);
                signalStengthButton?.Dispose();

                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
