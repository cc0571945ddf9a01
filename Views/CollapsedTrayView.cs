/*
 * Drives the compact taskbar tray of status buttons and keeps their icons current. Initialize
 * finds each button, attaches its click handler and hides the bluetooth or cell signal button when
 * the device lacks that feature. It also subscribes to the taskbar transparency event so the tray
 * can realign when the setting changes. OneTimePopulationWorkAsync sizes the tray and its text
 * from the taskbar thickness setting. RecurringPopulationWorkAsync redraws the wifi, cell, battery
 * and volume icons on the interval given by RecurringIntervalInMilliSeconds. Dispose detaches the
 * event and the click handlers using the same delegates that attached them.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class CollapsedTrayView : DynamicViewLayoutBase
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(CollapsedTrayView);
        private CustomFontTextView cellSignalButton;
        private CustomFontTextView volumeButton;
        private CustomFontTextView wifiButton;
        private CustomFontTextView contactsButton;
        private CustomFontTextView bluetoothButton;
        /// <summary>
        /// The battery entry is a container rather than a single text view; its two percentage text
        /// views are only looked up by id when the tray is disposed.
        /// </summary>
        private LinearLayout batteryButton;

        public CollapsedTrayView(Context context) : base(context) { }

        public CollapsedTrayView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public CollapsedTrayView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected CollapsedTrayView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void Initialize()
        {
            Log.Info(TAG, "Inside Initialize");
            base.Initialize();
            // Paired with the unsubscribe in Dispose; without it the settings object would keep a
            // reference to this view and keep calling WinXSettingsChanged after disposal.
            MainActivityBase.LauncherSettings.TaskbarTransparencyChanged += WinXSettingsChanged;

            batteryButton = FindViewById<LinearLayout>(Resource.Id.btnBattery);
            // Battery, contacts, cell signal, volume and wifi all share OnButtonClickAsync, so the
            // layout id stored in Tag is the only thing that tells them apart; bluetooth has its
            // own handler and no Tag.
            batteryButton.Tag = Resource.Id.batteryViewLayout;
            BaseUtilities.ConfigureAsyncButtonHandlers(batteryButton, WindowsTaskBarLayoutBase.OnButtonClickAsync);
            bluetoothButton = FindViewById<CustomFontTextView>(Resource.Id.btnBT);
            BaseUtilities.ConfigureAsyncButtonHandlers(bluetoothButton, WindowsTaskBarLayoutBase.OnBluetoothButtonClick);
            contactsButton = FindViewById<CustomFontTextView>(Resource.Id.btnContacts);
            contactsButton.Tag = Resource.Id.contactsViewLayout;
            BaseUtilities.ConfigureAsyncButtonHandlers(contactsButton, WindowsTaskBarLayoutBase.OnButtonClickAsync);
            cellSignalButton = FindViewById<CustomFontTextView>(Resource.Id.btnDataUsage);
            cellSignalButton.Tag = Resource.Id.cellSignalViewLayout;
            BaseUtilities.ConfigureAsyncButtonHandlers(cellSignalButton, WindowsTaskBarLayoutBase.OnButtonClickAsync);
            volumeButton = FindViewById<CustomFontTextView>(Resource.Id.btnSpeakers); 
            volumeButton.Tag = Resource.Id.volumeViewLayout;
            BaseUtilities.ConfigureAsyncButtonHandlers(volumeButton, WindowsTaskBarLayoutBase.OnButtonClickAsync);
            wifiButton = FindViewById<CustomFontTextView>(Resource.Id.btnWifi);
            wifiButton.Tag = Resource.Id.wifiViewLayout;
            BaseUtilities.ConfigureAsyncButtonHandlers(wifiButton, WindowsTaskBarLayoutBase.OnButtonClickAsync);

            // Feature availability is checked only here, once per Initialize, so a hidden button
            // stays Gone for the life of the view.
            bluetoothButton.Visibility = MainActivityBase.PermissionsManager.IsBluetoothFeatureAvailable() ? ViewStates.Visible : ViewStates.Gone;
            cellSignalButton.Visibility = MainActivityBase.PermissionsManager.IsTelephonyFeatureAvailable() ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// The icon refresh in RecurringPopulationWorkAsync is scheduled every 5000 ms, i.e. every
        /// five seconds.
        /// </summary>
        protected override int RecurringIntervalInMilliSeconds => 5000;

        protected async override Task OneTimePopulationWorkAsync()
        {
            Log.Info(TAG, "Inside OneTimePopulationWorkAsync");
            // Task.Delay(0) returns an already completed task, so this await continues
            // synchronously and only satisfies the async signature.
            await Task.Delay(0);
            ResizeButtons();

        }

        protected async override Task<bool> RecurringPopulationWorkAsync()
        {
            // Stops the refresh by returning false once the view is disposed, so no refresh call
            // touches released buttons.
            if (IsDisposed) return false;

            await Task.Delay(0);
            WindowsTaskBarLayoutBase.RefreshWifiButtonStatusIcon(wifiButton, MainActivityBase);
            WindowsTaskBarLayoutBase.RefreshCellButtonStatusIcon(cellSignalButton, MainActivityBase);
            // The battery refresh receives the whole tray rather than a button field, unlike the
            // other three; contacts and bluetooth have no recurring refresh.
            WindowsTaskBarLayoutBase.RefreshBatteryButtonIcon(this, MainActivityBase);
            WindowsTaskBarLayoutBase.RefreshVolumeButtonIcon(volumeButton, MainActivityBase);

            return true;
        }
        private void ResizeButtons()
        {
            var viewLayout = this.LayoutParameters;
            var deviceConstants = MainActivityBase.DeviceConstants;
            var height = MainActivityBase.LauncherSettings.TaskbarThickness;
            // Reassigning LayoutParameters after changing Height is what makes Android re-layout
            // the view with the new taskbar thickness.
            viewLayout.Height = height;
            this.LayoutParameters = viewLayout;

            var actionViewsContainer = FindViewById<LinearLayout>(Resource.Id.taskbarActionViews);
            // The float cast avoids integer division: with a thickness of 60 and a ButtonSize of
            // 48 the factor is 1.25 (integer division would give 1), so a SmallTextSize of 12
            // becomes 15 and a LargeTextSize of 20 becomes 25.
            var sizeExpansionFactor = height / (float)deviceConstants.ButtonSize;
            var smallSize = sizeExpansionFactor * deviceConstants.SmallTextSize;
            var largeSize = sizeExpansionFactor * deviceConstants.LargeTextSize;
            WindowsTaskBarLayoutBase.ResizeTextViewInsideLinearLayout(actionViewsContainer, height, largeSize, smallSize, false);

            // This local re-finds the battery container by id and hides the field of the same
            // name.
            var batteryButton = FindViewById<LinearLayout>(Resource.Id.btnBattery);

            WindowsTaskBarLayoutBase.ResizeTextViewInsideLinearLayout(batteryButton, height, largeSize, smallSize, true);
        }
        protected override Color GetThemeColorWithTransparency() => ThemeUtilities.TaskbarColorWithTransparency;

        protected override void WinXSettingsChanged(object sender = null, System.EventArgs e = null)
        {
            // Alignment is reset to bottom-left before the base handler runs, so the base applies
            // the new settings to a view that is already anchored.
            AdjustLayoutAlignmentRules(DynamicViewAlignment.BottomLeft);
            base.WinXSettingsChanged(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // Guards against a second Dispose, which would detach handlers and dispose views a
            // second time.
            if (IsDisposed) return;
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                // MainActivityBase or its settings may already be gone during teardown, so the
                // unsubscribe is skipped in that case instead of throwing.
                if (MainActivityBase != null && MainActivityBase.LauncherSettings != null)
                { MainActivityBase.LauncherSettings.TaskbarTransparencyChanged -= WinXSettingsChanged; }

                BaseUtilities.RemoveButtonHandlers(batteryButton, WindowsTaskBarLayoutBase.OnButtonClickAsync);
                BaseUtilities.RemoveButtonHandlers(bluetoothButton, WindowsTaskBarLayoutBase.OnBluetoothButtonClick);
                BaseUtilities.RemoveButtonHandlers(contactsButton, WindowsTaskBarLayoutBase.OnButtonClickAsync);
                BaseUtilities.RemoveButtonHandlers(cellSignalButton, WindowsTaskBarLayoutBase.OnButtonClickAsync);
                BaseUtilities.RemoveButtonHandlers(volumeButton, WindowsTaskBarLayoutBase.OnButtonClickAsync);
                BaseUtilities.RemoveButtonHandlers(wifiButton, WindowsTaskBarLayoutBase.OnButtonClickAsync);

                volumeButton?.Dispose();
                bluetoothButton?.Dispose();
                contactsButton?.Dispose();
                cellSignalButton?.Dispose();
                wifiButton?.Dispose();
                // The battery percentage text views have no fields, so they are found by id and
                // disposed here.
                FindViewById<CustomFontTextView>(Resource.Id.textBatteryPercentageCustomTextView)?.Dispose();
                FindViewById<CustomFontTextView>(Resource.Id.textBatteryPercentageFractionCustomTextView)?.Dispose();

                Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }
    }
}
