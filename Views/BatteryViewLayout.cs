/*
 * Shows a launcher panel with battery charge, charging state, power-saver state and screen
 * brightness, plus two buttons that open the system display and battery-saver settings. Initialize
 * finds the child views by resource id, wires the async click handlers and hides the brightness
 * button when the display settings intent cannot be resolved. The base class calls
 * RecurringPopulationWorkAsync, and this class reports a 10000 ms interval to it. Each call runs
 * the four update methods and returns false once the view is disposed. Dispose detaches the click
 * handlers before it disposes the buttons, then defers to the base.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

using Xamarin.Essentials;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class BatteryViewLayout : DynamicViewLayoutBase
    {
        /// <summary>
        /// The shared log prefix is joined with the class name, so this panel's log lines can be
        /// filtered.
        /// </summary>
        private static readonly string TAG = string.Concat(BaseUtilities.LogTagPrefix, nameof(BatteryViewLayout));

        /// <summary>
        /// These fields stay null until Initialize assigns them, and the update methods dereference
        /// them without null checks.
        /// </summary>
        private CustomFontTextView batteryPercentIcon;
        private CustomFontTextView powerSaverOverlay;
        private TextView batteryPercentView;
        private TextView chargingView;
        private CompoundButtonControl powerSaverToggleButton;
        private CompoundButtonControl brightnessButton;

        public BatteryViewLayout(Context context) : base(context)
        {
        }

        public BatteryViewLayout(Context context,
                                 IAttributeSet attrs) : base(context, attrs)
        {
        }

        public BatteryViewLayout(Context context,
                                 IAttributeSet attrs,
                                 int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java instance, and it adds no
        /// setup of its own.
        /// </summary>
        protected BatteryViewLayout(nint javaReference,
                                    JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Gets invoked when views are ready to be initialized
        protected override void Initialize()
        {
            Log.Info(TAG, "Inside Initialize");

            base.Initialize();

            batteryPercentIcon = FindViewById<CustomFontTextView>(Resource.Id.batteryPercentIcon);
            powerSaverOverlay = FindViewById<CustomFontTextView>(Resource.Id.powerSaverOverlay);

            batteryPercentView = FindViewById<TextView>(Resource.Id.batteryPercentView);
            chargingView = FindViewById<TextView>(Resource.Id.chargingView);

            powerSaverToggleButton = FindViewById<CompoundButtonControl>(Resource.Id.batterySaverToggle);
            // The RemoveButtonHandlers calls in Dispose must pass these same method groups to
            // detach them.
            BaseUtilities.ConfigureAsyncButtonHandlers(powerSaverToggleButton, OnPowerSaverButtonClicked);
            brightnessButton = FindViewById<CompoundButtonControl>(Resource.Id.brightnessButton);
            BaseUtilities.ConfigureAsyncButtonHandlers(brightnessButton, OnBrightnessButtonClicked);

            // Check if the display settings intent can be resolved on this device
            var SettingsResolvePackagename = MainActivityBase.PermissionsManager.DoesDisplaySettingsIntentExistOnDevice();
            // Some devices do not have brightness settings. So hide brightness button in such cases
            if (!SettingsResolvePackagename)
            {
                // Gone removes the button from layout entirely, so it leaves no empty slot.
                brightnessButton.Visibility = ViewStates.Gone;
            }
        }

        private async void OnBrightnessButtonClicked(object sender,
                                                     EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);

            Intent intent = new(Android.Provider.Settings.ActionDisplaySettings);
            // The bool result is discarded, so nothing further happens if the display settings
            // activity cannot be started.
            _ = MainActivityBase.TryStartActivityForResult(intent, 0, Resource.String.BrightnessSettingsActionName);
        }

        private async void OnPowerSaverButtonClicked(object sender,
                                                     EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);

            // The generic battery-saver action is tried first; the explicit component below is
            // used only when that attempt returns false.
            if (!MainActivityBase.TryStartActivityForResult(new Intent(Android.Provider.Settings.ActionBatterySaverSettings)))
            {
                // An explicit component targets the Settings app's battery-saver activity
                // directly, for devices where the action does not resolve.
                Intent intent = new();
                intent.SetComponent(new ComponentName(
                    "com.android.settings",
                    "com.android.settings.Settings$BatterySaverSettingsActivity"));
                MainActivityBase.TryStartActivityForResult(intent, 0, Resource.String.PowerSettingsActionName);
            }
        }

        public static bool IsPowerSaverOn()
        {
            // Only EnergySaverStatus.On yields true; Off and Unknown both count as not on.
            return Battery.EnergySaverStatus == EnergySaverStatus.On;
        }

        private void UpdateBatteryPercentIcon()
        {
            batteryPercentIcon.Text = MainActivityBase.GetString(Utilities.GetIconResourceForBatteryPercent());
            // The overlay glyph sits over the battery icon only while power saver is on.
            powerSaverOverlay.Visibility = IsPowerSaverOn() ? ViewStates.Visible : ViewStates.Gone;
        }

        private void UpdatePowerSaverStatus()
        {
            // Latched only mirrors the current mode; clicking the button opens settings and never
            // changes the mode itself.
            powerSaverToggleButton.Latched = IsPowerSaverOn();
        }

        private void UpdateBrightnessStatus()
        {
            // A brightness percentage of 42 would show as "42%".
            brightnessButton.ButtonText = string.Format("{0}%", Utilities.GetScreenBrightnessPercentage(MainActivityBase));
        }

        private void UpdateBatteryStatus()
        {
            batteryPercentView.Text = string.Format("{0}%", BaseUtilities.BatteryCharge);
            // Discharging and NotCharging share one string; any other state hits default and
            // leaves chargingView's previous text unchanged.
            switch (BaseUtilities.BatteryState)
            {
                case BatteryState.Charging:
                    chargingView.Text = MainActivityBase.GetString(Resource.String.BatteryStatus_Charging);
                    break;
                case BatteryState.Full:
                    chargingView.Text = MainActivityBase.GetString(Resource.String.BatteryStatus_Full);
                    break;
                case BatteryState.Discharging:
                case BatteryState.NotCharging:
                    chargingView.Text = MainActivityBase.GetString(Resource.String.BatteryStatus_NotCharging);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 10000 ms means the panel refreshes every ten seconds.
        /// </summary>
        protected override int RecurringIntervalInMilliSeconds => 10000;

        // One time operations that need to be done specific to this view
        protected override async Task OneTimePopulationWorkAsync()
        {
            Log.Info(TAG, "Inside OneTimePopulationWorkAsync");
            // Task.Delay(0) only satisfies the async signature; there is no one-time work here.
            await Task.Delay(0);
        }

        // Recurring operations that need to be done specific to this view. Return true to indicate successful operations
        protected override async Task<bool> RecurringPopulationWorkAsync()
        {
            // Once disposed, the method returns false without touching the child views.
            if (IsDisposed)
            {
                return false;
            }

            await Task.Delay(0);

            // Each pass refreshes icon, brightness, charge text and toggle state, in that order.
            UpdateBatteryPercentIcon();
            UpdateBrightnessStatus();
            UpdateBatteryStatus();
            UpdatePowerSaverStatus();

            return true;
        }

        protected override void WinXSettingsChanged(object sender = null,
                                                    EventArgs e = null)
        {
            // The panel is re-centred on every settings change before the base handler runs.
            AdjustLayoutAlignmentRules(DynamicViewAlignment.Center);
            base.WinXSettingsChanged(sender, e);
        }

        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            // A repeated Dispose call returns here and does nothing.
            if (IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Dispose of disposable objects that are local to this class
                Log.Debug(TAG, "Disposing");

                // Handlers are detached while the buttons are still alive, before the Dispose
                // calls below.
                BaseUtilities.RemoveButtonHandlers(powerSaverToggleButton, OnPowerSaverButtonClicked);
                BaseUtilities.RemoveButtonHandlers(brightnessButton, OnBrightnessButtonClicked);

                // The null-conditional calls tolerate Initialize never having assigned these
                // views.
                powerSaverToggleButton?.Dispose();
                powerSaverOverlay?.Dispose();
                brightnessButton?.Dispose();
                batteryPercentIcon?.Dispose();

                Log.Debug(TAG, "Disposed");

            }

            // base.Dispose runs whether or not disposing is true.
            base.Dispose(disposing);
        }

        #endregion

    }
}
