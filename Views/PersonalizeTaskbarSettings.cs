/*
 * Builds a taskbar settings panel that ties each control in an inflated layout to a launcher
 * setting. It reads the current value when the panel is set up and writes changes back as they
 * happen. DrawViews inflates the layout, and InitializeView then finds the controls, seeds their
 * state and attaches handlers, so it relies on the layout already being in place. Several switches
 * show the inverse of a "Hide" setting. The collapse-tray setting and device feature checks decide
 * which tray switches are visible. Disposal detaches every handler the view attached, including
 * its subscription on the shared settings object, before disposing the controls.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;

using Com.TalmeRex.Launcher.WinX;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

using System;

using ViewPagerBase = Android.Views.View;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    /// <summary>
    /// The class implements the seek bar and item-selected listener interfaces itself, so it can
    /// register itself with those controls instead of creating separate listener objects.
    /// </summary>
    public class PersonalizeTaskbarSettings : PersonalizeSettingsBase, SeekBar.IOnSeekBarChangeListener, AdapterView.IOnItemSelectedListener
    {
        /// <summary>
        /// Log tag used by the Info and Debug messages below.
        /// </summary>
        private static readonly string TAG = "TalmeRexWinX_" + nameof(PersonalizeTaskbarSettings);
        private IconizedSwitch? hideTaskbarSwitch;
        private IconizedSwitch? showCellSignalButtonSwitch;
        private IconizedSwitch? showBluetoothButtonSwitch;
        private IconizedSwitch? showWifiButtonSwitch;
        private IconizedSwitch? showVolumeButtonSwitch;
        private IconizedSwitch? showBatteryButtonSwitch;
        private IconizedSwitch? showContactsButtonSwitch;
        private IconizedSwitch? leaveSpaceForRoundedCornersSwitch;
        private IconizedSwitch? collapseSystemTraySwitch;
        private IconizedSwitch? showDateTimeButtonSwitch;
        private IconizedSwitch? showCortanaButtonSwitch;
        private IconizedSwitch? showRecentAppsSwitch;
        private IconizedButton? resizeTaskBarButton;
        private TextView? transarencyScoreView;
        private AppCompatSeekBar? transparencyBar;
        private IconizedSwitch? alignAppTrayToCenterSwitch;
        private CustomSpinner? spinner;

        /// <summary>
        /// Seek bar progress counts steps of this size, so percentage = progress * 5. For example,
        /// progress 7 maps to 35 percent.
        /// </summary>
        private static readonly int TASKBAR_TRANSPARENCY_PERCENTAGE_STEP = 5;

        public PersonalizeTaskbarSettings(Context context) : base(context) { }
        public PersonalizeTaskbarSettings(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public PersonalizeTaskbarSettings(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected PersonalizeTaskbarSettings(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Calls the base first, then inflates the taskbar layout with this view as root, so the
        /// controls become its children. It then makes the panel fill its parent and stack its
        /// children vertically.
        /// </summary>
        protected override void DrawViews(Context context)
        {
            base.DrawViews(context);

            // The null-forgiving operator on the next line assumes the layout inflater service is
            // always returned.
            LayoutInflater? inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            inflater!.Inflate(Resource.Layout.personalize_taskbar_settings, this);

            LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            Orientation = Orientation.Vertical;
        }

        /// <summary>
        /// Fetches each control, sets its initial state from LauncherSettings, and only then
        /// attaches its change handler, so seeding values does not write them straight back into
        /// the settings.
        /// </summary>
        protected override void InitializeView()
        {
            Log.Info(TAG, "Inside InitializeView");

            transarencyScoreView = FindViewById<TextView>(Resource.Id.transparencyscoreview);
            transparencyBar = FindViewById<AppCompatSeekBar>(Resource.Id.transparencybar);
            // Progress is set before the listener is registered, so this initial assignment cannot
            // reach OnProgressChanged. Integer division means a stored 37 gives progress 7, while
            // the label still reads 37 until the bar moves.
            SetTransparency(LauncherSettings.TaskbarTransparencyPercentage);
            transparencyBar!.Progress = LauncherSettings.TaskbarTransparencyPercentage / TASKBAR_TRANSPARENCY_PERCENTAGE_STEP; // Transparency values are in steps of 5(percent)
            transparencyBar.SetOnSeekBarChangeListener(this);

            hideTaskbarSwitch = FindViewById<IconizedSwitch>(Resource.Id.hidetaskbarswitch);
            hideTaskbarSwitch.Checked = LauncherSettings.HideTaskBar;
            hideTaskbarSwitch.CheckedChange += HideTaskbarSwitch_CheckedChange;
            // Subscribes to the settings object so the switch follows HideTaskBar changes made
            // elsewhere. This subscription keeps a reference to this view until Dispose removes
            // it.
            LauncherSettings.HideTaskBarSettingChanged += LauncherSettings_HideTaskBarSettingChanged;

            showCellSignalButtonSwitch = FindViewById<IconizedSwitch>(Resource.Id.showcellsignalbuttonswitch);
            // Visibility depends on whether the device reports telephony support, and is set
            // before the checked state is applied.
            SetShowCellSignalButtonVisibility(showCellSignalButtonSwitch!);
            showCellSignalButtonSwitch.Checked = LauncherSettings.ShowCellSignalButton;
            showCellSignalButtonSwitch.CheckedChange += ShowCellSignalButtonSwitch_CheckedChange;

            showBluetoothButtonSwitch = FindViewById<IconizedSwitch>(Resource.Id.showbluetoothbuttonswitch);
            SetShowBluetoothButtonVisibility(showBluetoothButtonSwitch!);
            showBluetoothButtonSwitch.Checked = LauncherSettings.ShowBluetoothButton;
            showBluetoothButtonSwitch.CheckedChange += ShowBluetoothButtonSwitch_CheckedChange;

            alignAppTrayToCenterSwitch = FindViewById<IconizedSwitch>(Resource.Id.alignapptraytocenterswitch);
            SetAlignAppTrayToCenterSwitchVisibility();
            alignAppTrayToCenterSwitch.Checked = !LauncherSettings.AlignWin11AppTrayToStart; //This sense is reverse w.r.t LauncherSettings
            alignAppTrayToCenterSwitch.CheckedChange += AlignAppTrayToCenterSwitch_CheckedChange;

            showContactsButtonSwitch = FindViewById<IconizedSwitch>(Resource.Id.showcontactsbuttonswitch);
            // The switch shows the opposite of the stored Hide value, so a hidden button appears
            // as an unchecked switch. The same inversion applies to the Cortana, Wi-Fi, volume,
            // battery and date-time switches below.
            showContactsButtonSwitch.Checked = !LauncherSettings.HideContactsButton;
            showContactsButtonSwitch.CheckedChange += ShowContactsButtonSwitch_CheckedChange;

            leaveSpaceForRoundedCornersSwitch = FindViewById<IconizedSwitch>(Resource.Id.leavespaceforroundedcornersswitch);
            leaveSpaceForRoundedCornersSwitch.Checked = LauncherSettings.LeaveSpaceForRoundedCorners;
            leaveSpaceForRoundedCornersSwitch.CheckedChange += LeaveSpaceForRoundedCornersSwitch_CheckedChange;

            showCortanaButtonSwitch = FindViewById<IconizedSwitch>(Resource.Id.showcortanabuttonswitch);
            showCortanaButtonSwitch.Checked = !LauncherSettings.HideCortanaButton;
            showCortanaButtonSwitch.CheckedChange += ShowCortanaButtonSwitch_CheckedChange;

            showWifiButtonSwitch = FindViewById<IconizedSwitch>(Resource.Id.showwifibuttonswitch);
            showWifiButtonSwitch.Checked = !LauncherSettings.HideWifiButton;
            showWifiButtonSwitch.CheckedChange += ShowWifiButtonSwitch_CheckedChange;

            showRecentAppsSwitch = FindViewById<IconizedSwitch>(Resource.Id.showrecentappsswitch);
            showRecentAppsSwitch.Checked = LauncherSettings.ShowRecentAppsOnTaskbar;
            showRecentAppsSwitch.CheckedChange += ShowRecentAppsSwitch_CheckedChange;

            showVolumeButtonSwitch = FindViewById<IconizedSwitch>(Resource.Id.showvolumebuttonswitch);
            showVolumeButtonSwitch.Checked = !LauncherSettings.HideVolumeButton;
            showVolumeButtonSwitch.CheckedChange += ShowVolumeButtonSwitch_CheckedChange;

            showBatteryButtonSwitch = FindViewById<IconizedSwitch>(Resource.Id.showbatterybuttonswitch);
            showBatteryButtonSwitch.Checked = !LauncherSettings.HideBatteryButton;
            showBatteryButtonSwitch.CheckedChange += ShowBatteryButtonSwitch_CheckedChange;

            showDateTimeButtonSwitch = FindViewById<IconizedSwitch>(Resource.Id.showdatetimebuttonswitch);
            showDateTimeButtonSwitch.Checked = !LauncherSettings.HideDateTimeButton;
            showDateTimeButtonSwitch.CheckedChange += ShowDateTimeButtonSwitch_CheckedChange;

            collapseSystemTraySwitch = FindViewById<IconizedSwitch>(Resource.Id.collapsesystemtrayswitch);
            collapseSystemTraySwitch.Checked = LauncherSettings.CollapseSystemTray;
            // This must run after all six tray switches have been fetched above, because it
            // dereferences each of them. It reads the setting directly rather than the switch's
            // state.
            UpdateSwitchesVisibilityBasedOnCollapseSystemTraySetting();
            collapseSystemTraySwitch.CheckedChange += CollapseSystemTraySwitch_CheckedChange;

            
            // The spinner is set up after the switches. Its listener is attached before the
            // initial selection, so any selection callback that the initial selection triggers
            // writes back the same position.
            InitializeSpinner();


            resizeTaskBarButton = FindViewById<IconizedButton>(Resource.Id.resizetaskbarbuttonswitch);
            // This handler is paired with RemoveButtonHandlers in Dispose.
            resizeTaskBarButton.ConfigureAsyncButtonHandlers(ResizeTaskBarButton_Click);

        }

        /// <summary>
        /// The spinner index is the integer value of the TaskbarPosition enum, so the order of the
        /// taskbar_positions array must match the enum's order.
        /// </summary>
        private void InitializeSpinner()
        {

            spinner = FindViewById<CustomSpinner>(Resource.Id.taskbarposition_spinner);
            spinner!.OnItemSelectedListener = this;
            spinner!.Initialize(MainActivity, Resource.Array.taskbar_positions);
            spinner.SetSelection((int)MainActivity.LauncherSettings.CurrentTaskbarPosition);
        }
        
        /// <summary>
        /// Resizing is delegated to the start view layout. The code picks the Windows 11 view id or
        /// the classic start menu id, asks MainActivity to show that dynamic view, and passes this
        /// button to its resize handler.
        /// </summary>
        private void ResizeTaskBarButton_Click(object? sender, EventArgs e)
        {
            var viewId = MainActivity.LauncherSettings.IsWindows11Mode ? Resource.Id.authenticationButton : Resource.Id.windowsStartMenuViewLayout;
            // The out flag is discarded. The result is then cast to WindowsStartViewLayoutBase, so
            // whichever view id is chosen must resolve to that type.
            ViewPagerBase viewPager = MainActivity.UpdateDynamicViewsVisibility(viewId, out bool _, true)!;
            (viewPager as WindowsStartViewLayoutBase)!.OnResizeButtonClickAsync(resizeTaskBarButton!, null);
        }

        /// <summary>
        /// The setting is written first because the visibility update reads
        /// LauncherSettings.CollapseSystemTray, not the switch.
        /// </summary>
        private void CollapseSystemTraySwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateCollpaseSystemTraySetting(collapseSystemTraySwitch!.Checked);
            UpdateSwitchesVisibilityBasedOnCollapseSystemTraySetting();
        }

        private void ShowDateTimeButtonSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // The value is negated because the switch means "show" and the setting means "hide".
            LauncherSettings.UpdateHideDateTimeButtonSetting(!showDateTimeButtonSwitch!.Checked);
        }

        private void ShowBatteryButtonSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideBatteryButtonSetting(!showBatteryButtonSwitch!.Checked);
        }

        private void ShowVolumeButtonSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideVolumeButtonSetting(!showVolumeButtonSwitch!.Checked);
        }

        private void ShowRecentAppsSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // This one is not inverted, because the setting already has "show" sense.
            LauncherSettings.UpdateShowRecentAppsOnTaskbarSetting(showRecentAppsSwitch!.Checked);
        }

        private void ShowWifiButtonSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideWifiButtonSetting(!showWifiButtonSwitch!.Checked);
        }

        private void ShowCortanaButtonSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideCortanaButtonSetting(!showCortanaButtonSwitch!.Checked);
        }

        private void LeaveSpaceForRoundedCornersSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateLeaveSpaceForRoundedCornersSetting(leaveSpaceForRoundedCornersSwitch!.Checked);
        }

        private void ShowContactsButtonSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideContactsButtonSetting(!showContactsButtonSwitch!.Checked);
        }

        private void ShowBluetoothButtonSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Bluetooth and cell signal use "show" settings directly, unlike the Wi-Fi, volume and
            // battery switches.
            LauncherSettings.UpdateShowBluetoothButtonSetting(showBluetoothButtonSwitch!.Checked);
        }

        private void AlignAppTrayToCenterSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Checked means centered, and the setting stores the opposite, align to start.
            LauncherSettings.UpdateAlignWin11AppTrayToStartSetting(!alignAppTrayToCenterSwitch!.Checked);
        }

        /// <summary>
        /// Shown only in Windows 11 mode. The check runs once during initialization, so a later
        /// mode change does not update it while this panel is open.
        /// </summary>
        private void SetAlignAppTrayToCenterSwitchVisibility()
        {
            alignAppTrayToCenterSwitch!.Visibility = MainActivity.LauncherSettings.IsWindows11Mode
                ? ViewStates.Visible
                : ViewStates.Gone;
        }

        private void ShowCellSignalButtonSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateShowCellSignalButtonSetting(showCellSignalButtonSwitch!.Checked);
        }

        /// <summary>
        /// Mirrors the stored value into the switch. Changing Checked here can raise the switch's
        /// own CheckedChange, which writes the same value back.
        /// </summary>
        private void LauncherSettings_HideTaskBarSettingChanged(object? sender, EventArgs e)
        {
            hideTaskbarSwitch!.Checked = LauncherSettings.HideTaskBar;
        }

        /// <summary>
        /// Fills the percentage into the format string from resources to build the label text.
        /// </summary>
        private void SetTransparency(int transparencyPercentage)
        {
            transarencyScoreView!.Text = string.Format(Context.GetString(Resource.String.taskbartransarencycontentdesc), transparencyPercentage);
        }

        /// <summary>
        /// Collapsing hides all six tray-button switches. When the tray is expanded, four of them
        /// are always shown, while cell signal and Bluetooth are checked again against device
        /// features, so expanding never reveals a switch for missing hardware.
        /// </summary>
        private void UpdateSwitchesVisibilityBasedOnCollapseSystemTraySetting()
        {
            if (LauncherSettings.CollapseSystemTray)
            {
                showBatteryButtonSwitch!.Visibility = ViewStates.Gone;
                showVolumeButtonSwitch!.Visibility = ViewStates.Gone;
                showWifiButtonSwitch!.Visibility = ViewStates.Gone;
                showCellSignalButtonSwitch!.Visibility = ViewStates.Gone;
                showBluetoothButtonSwitch!.Visibility = ViewStates.Gone;
                showContactsButtonSwitch!.Visibility = ViewStates.Gone;
            }
            else
            {
                showContactsButtonSwitch!.Visibility = ViewStates.Visible;
                showBatteryButtonSwitch!.Visibility = ViewStates.Visible;
                showVolumeButtonSwitch!.Visibility = ViewStates.Visible;
                showWifiButtonSwitch!.Visibility = ViewStates.Visible;
                SetShowCellSignalButtonVisibility(showCellSignalButtonSwitch!);
                SetShowBluetoothButtonVisibility(showBluetoothButtonSwitch!);
            }
        }

        private void SetShowCellSignalButtonVisibility(IconizedSwitch showCellSignalButtonSwitch)
        {
            showCellSignalButtonSwitch.Visibility = MainActivity.PermissionsManager.IsTelephonyFeatureAvailable() ? ViewStates.Visible : ViewStates.Gone;
        }

        private void SetShowBluetoothButtonVisibility(IconizedSwitch showBluetoothButtonSwitch)
        {
            showBluetoothButtonSwitch.Visibility = MainActivity.PermissionsManager.IsBluetoothFeatureAvailable() ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// The new state is stored first, then read back from the settings. The toast appears only
        /// when the taskbar ends up hidden.
        /// </summary>
        private void HideTaskbarSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideTaskBarSetting(hideTaskbarSwitch!.Checked);
            if (MainActivity.LauncherSettings.HideTaskBar)
            {
                BaseUtilities.ShowToast(MainActivity, Resource.String.taskbarhiddentoastmessage);
            }
        }

        /// <summary>
        /// Runs for programmatic changes as well as touch, since fromUser is ignored. The label
        /// shows the value read back from the settings rather than the computed one, so it reflects
        /// what SetTaskbarTransparency kept. For example, progress 4 stores 20 and displays 20.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnProgressChanged(SeekBar? seekBar, int progress, bool fromUser)
        {
            int transparencyPercentage = (progress * TASKBAR_TRANSPARENCY_PERCENTAGE_STEP);
            LauncherSettings.SetTaskbarTransparency(transparencyPercentage);
            SetTransparency(LauncherSettings.TaskbarTransparencyPercentage);
        }

        /// <summary>
        /// Drag start and end need no handling, because every progress change is saved immediately.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnStartTrackingTouch(SeekBar? seekBar)
        {
        }

        void SeekBar.IOnSeekBarChangeListener.OnStopTrackingTouch(SeekBar? seekBar)
        {
        }

        void AdapterView.IOnItemSelectedListener.OnItemSelected(AdapterView? parent, View? view, int position, long id)
        {
            // Casts the list index straight to TaskbarPosition, relying on the array order
            // matching the enum.
            MainActivity.LauncherSettings.UpdateCurrentTaskbarPosition((TaskbarPosition)position);
        }

        /// <summary>
        /// No action is taken, so the stored position is left as it was.
        /// </summary>
        void AdapterView.IOnItemSelectedListener.OnNothingSelected(AdapterView? parent)
        {
           
        }

        /// <summary>
        /// Closing the panel disposes the whole view, so it cannot be shown again after this.
        /// </summary>
        public override void OnViewClosed()
        {
            Dispose();
        }

        /// <summary>
        /// Listeners and event handlers are detached before the controls are disposed. Removing the
        /// settings subscription matters most, since the settings object would otherwise keep a
        /// reference to this view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                transparencyBar!.SetOnSeekBarChangeListener(null);
                hideTaskbarSwitch!.CheckedChange -= HideTaskbarSwitch_CheckedChange;
                LauncherSettings.HideTaskBarSettingChanged -= LauncherSettings_HideTaskBarSettingChanged;
                showCellSignalButtonSwitch!.CheckedChange -= ShowCellSignalButtonSwitch_CheckedChange;
                showBluetoothButtonSwitch!.CheckedChange -= ShowBluetoothButtonSwitch_CheckedChange;
                showContactsButtonSwitch!.CheckedChange -= ShowContactsButtonSwitch_CheckedChange;
                leaveSpaceForRoundedCornersSwitch!.CheckedChange -= LeaveSpaceForRoundedCornersSwitch_CheckedChange;

                showCortanaButtonSwitch!.CheckedChange -= ShowCortanaButtonSwitch_CheckedChange;
                showWifiButtonSwitch!.CheckedChange -= ShowWifiButtonSwitch_CheckedChange;
                showRecentAppsSwitch!.CheckedChange -= ShowRecentAppsSwitch_CheckedChange;
                showVolumeButtonSwitch!.CheckedChange -= ShowVolumeButtonSwitch_CheckedChange;
                showBatteryButtonSwitch!.CheckedChange -= ShowBatteryButtonSwitch_CheckedChange;
                showDateTimeButtonSwitch!.CheckedChange -= ShowDateTimeButtonSwitch_CheckedChange;

                collapseSystemTraySwitch!.CheckedChange -= CollapseSystemTraySwitch_CheckedChange;
                alignAppTrayToCenterSwitch!.CheckedChange -= AlignAppTrayToCenterSwitch_CheckedChange;


                resizeTaskBarButton!.RemoveButtonHandlers(ResizeTaskBarButton_Click);

                // The spinner listener is cleared before its children are disposed, so no
                // selection callback reaches this view during teardown.
                spinner!.OnItemSelectedListener = null;

                spinner?.DisposeAndRemoveChildren(true);

                hideTaskbarSwitch?.Dispose();
                showCellSignalButtonSwitch?.Dispose();
                showBluetoothButtonSwitch?.Dispose();
                showWifiButtonSwitch?.Dispose();
                showVolumeButtonSwitch?.Dispose();
                showBatteryButtonSwitch?.Dispose();
                showContactsButtonSwitch?.Dispose();
                leaveSpaceForRoundedCornersSwitch?.Dispose();
                collapseSystemTraySwitch?.Dispose();
                showDateTimeButtonSwitch?.Dispose();
                showCortanaButtonSwitch?.Dispose();
                showRecentAppsSwitch?.Dispose();
                resizeTaskBarButton?.Dispose();
                alignAppTrayToCenterSwitch?.Dispose();
                transparencyBar?.Dispose();
                Log.Debug(TAG, "Disposed");
            }
            // The base disposal runs last, after this class has released its own controls.
            base.Dispose(disposing);
        }
    }
}
