/*
 * Shows the premium settings page, where several options require an active subscription.
 * InitializeView and the two radio-button initializers look up controls in the inflated layout,
 * seed them from LauncherSettings and attach handlers. Each handler delegates to a static helper
 * that takes the activity and the controls as parameters. The switch helpers share one pattern:
 * compare the switch with the stored setting, flip the switch back when the subscription or
 * permission check fails, and otherwise save the new value. Each radio group runs its helper once
 * at setup with null arguments, which applies only the subscription gating, and again on each
 * click to save the choice.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class PersonalizePremiumSettings : PersonalizeSettingsBase
    {
        /// <summary>
        /// Log tag used by every log call here, built from a fixed prefix and the class name.
        /// </summary>
        private static readonly string TAG = "TalmeRexWinX_" + typeof(PersonalizePremiumSettings).Name;

        /// <summary>
        /// Launcher style radio group; this classic field is bound to the radioWin10LegacyStyle id.
        /// </summary>
        private RadioButton radioWin10ClssicStyle;
        private RadioButton radioWin10ModernStyle;
        private RadioButton radioWin11Style;
        private RadioButton colorSchemeRadioDarkMode;
        private RadioButton colorSchemeRadioLightMode;
        private RadioButton colorSchemeRadioSystemMode;
        private IconizedSwitch showEventsInCalendarSwitch;
        private IconizedSwitch useOneDriveForBackupAndRestoreSwitch;
        private IconizedSwitch superDarkModeSwitch;
        private IconizedButton paymentButton;
        private DemoAppControl premiumFeaturesLink;
        /// <summary>
        /// Checked means the button is shown, the inverse of the stored
        /// HideSubscriptionButtonOnStartPanel flag.
        /// </summary>
        private IconizedSwitch showSubscriptionButtonOnStartPanelSwitch;

        public PersonalizePremiumSettings(Context context) : base(context)
        {
        }

        public PersonalizePremiumSettings(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PersonalizePremiumSettings(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected PersonalizePremiumSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void DrawViews(Context context)
        {
            base.DrawViews(context);
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.view_personalize_premium_settings, this);
            LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            Orientation = Orientation.Vertical;
        }

        protected override void InitializeView()
        {
            global::Android.Util.Log.Info(TAG, "Inside InitializeView");
            showEventsInCalendarSwitch = FindViewById<IconizedSwitch>(Resource.Id.showEventsInCalendarSwitch);
            // Each switch is seeded before its handler is attached, so setup does not run the
            // update helpers.
            showEventsInCalendarSwitch.Checked = LauncherSettings.ShowEventsInCalendar;
            showEventsInCalendarSwitch.CheckedChange += ShowEventsInCalendarSwitch_CheckedChange;

            useOneDriveForBackupAndRestoreSwitch = FindViewById<IconizedSwitch>(Resource.Id.useOneDriveForBackupAndRestoreSwitch);
            useOneDriveForBackupAndRestoreSwitch.Checked = LauncherSettings.UseOneDriveForBackup;
            useOneDriveForBackupAndRestoreSwitch.CheckedChange += UseOneDriveForBackupAndRestoreSwitch_CheckedChange;

            premiumFeaturesLink = FindViewById<DemoAppControl>(Resource.Id.premiumFeaturesLink);
            // Configured from the third entry of the app service's welcome video list.
            premiumFeaturesLink.Initialize(MainActivity.AppService.WelcomeVideoApps[2], true);

            showSubscriptionButtonOnStartPanelSwitch = FindViewById<IconizedSwitch>(Resource.Id.showSubscriptionButtonOnStartPanelSwitch);
            showSubscriptionButtonOnStartPanelSwitch.Checked = !LauncherSettings.HideSubscriptionButtonOnStartPanel;
            showSubscriptionButtonOnStartPanelSwitch.CheckedChange += ShowSubscriptionButtonOnStartPanelSwitch_CheckedChange;

            paymentButton = FindViewById<IconizedButton>(Resource.Id.paymentButton);
            // Tinted with the theme gradient colour instead of the default button background.
            paymentButton.SetBackgroundColor(ThemeUtilities.WindowColorGradient2);
            paymentButton.ConfigureAsyncButtonHandlers(PaymentButton_Click);

            // Sets up both radio groups and the super dark mode switch, which are handled in
            // separate initializers.
            InitializeRadioButtons();
        }

        private void UseOneDriveForBackupAndRestoreSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            UpdateOneDriveForBackupAndRestore(MainActivity, useOneDriveForBackupAndRestoreSwitch);
        }

        private void ShowSubscriptionButtonOnStartPanelSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            UpdateHideSubscriptionButtonOnStartPanelSetting(MainActivity, showSubscriptionButtonOnStartPanelSwitch);
        }

        private void PaymentButton_Click(object sender, EventArgs e)
        {
            // Opens the billing payment dialog; no setting is changed here.
            MainActivity.BillingService.ShowPaymentDialog();
        }

        private void ShowEventsInCalendarSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ShowEventsInCalendarUpdate(MainActivity, showEventsInCalendarSwitch);
        }

        /// <summary>
        /// Acts only when the switch disagrees with the stored value. A change needs an active
        /// subscription and then write calendar permission; the permission check runs only once the
        /// subscription check has passed. If either fails, the switch is flipped back and nothing
        /// is saved. If that flip raises CheckedChange again, the re-entered call finds the switch
        /// equal to the stored value and returns without action.
        /// </summary>
        public static void ShowEventsInCalendarUpdate(MainActivity mainActivity, IconizedSwitch showEventsInCalendarSwitch)
        {
            bool settingValue = showEventsInCalendarSwitch.Checked;
            if (mainActivity.LauncherSettings.ShowEventsInCalendar != settingValue)
            {
                if (!mainActivity.BillingService.DoesUserHaveActiveSubscription(true) ||
                     !mainActivity.PermissionsManager.CheckWriteCalendarPermission(116))
                {
                    showEventsInCalendarSwitch.Checked = !settingValue;
                    return;
                }
                mainActivity.LauncherSettings.UpdateShowEventsInCalendarSetting(settingValue);
            }
        }

        /// <summary>
        /// Same compare, revert or save steps as the other switch helpers, but against the
        /// launcher-agnostic settings store and with no permission check.
        /// </summary>
        internal static void UpdateEnableFrontScreenIndependenceSetting(MainActivity mainActivity, IconizedSwitch enableFrontScreenIndependenceSwitch)
        {
            bool settingValue = enableFrontScreenIndependenceSwitch.Checked;
            if (mainActivity.LauncherAgnosticSettings.EnableFrontScreenIndependence != settingValue)
            {
                if (!mainActivity.BillingService.DoesUserHaveActiveSubscription(true))
                {
                    enableFrontScreenIndependenceSwitch.Checked = !settingValue;
                    return;
                }
                mainActivity.LauncherAgnosticSettings.UpdateEnableFrontScreenIndependenceSetting(settingValue);
            }
        }

        /// <summary>
        /// Subscription-gated toggle for OneDrive backup and restore; a failed check flips the
        /// switch back without saving.
        /// </summary>
        internal static void UpdateOneDriveForBackupAndRestore(MainActivity mainActivity, IconizedSwitch useOneDriveForBackupAndRestoreSwitch)
        {
            bool settingValue = useOneDriveForBackupAndRestoreSwitch.Checked;
            if (mainActivity.LauncherSettings.UseOneDriveForBackup != settingValue)
            {
                if (!mainActivity.BillingService.DoesUserHaveActiveSubscription(true))
                {
                    useOneDriveForBackupAndRestoreSwitch.Checked = !settingValue;
                    return;
                }
                mainActivity.LauncherSettings.UpdateOneDriveForBackupSetting(settingValue);
            }
        }

        /// <summary>
        /// The switch means show while the stored flag means hide, so equal values signal a change.
        /// Hiding needs a subscription, showing does not. Example: stored hide is false and the
        /// user turns the switch off, so both are false; without a subscription the switch is set
        /// back on and nothing is saved. With stored hide true and the switch turned on, both are
        /// true and hide is saved as false without any check.
        /// </summary>
        internal static void UpdateHideSubscriptionButtonOnStartPanelSetting(MainActivity mainActivity, IconizedSwitch showSubscriptionButtonOnTaskbarSwitch)
        {
            bool settingValue = showSubscriptionButtonOnTaskbarSwitch.Checked;
            if (mainActivity.LauncherSettings.HideSubscriptionButtonOnStartPanel == settingValue)
            {
                if (!settingValue && !mainActivity.BillingService.DoesUserHaveActiveSubscription(true))
                {
                    showSubscriptionButtonOnTaskbarSwitch.Checked = !settingValue;
                    return;
                }
                mainActivity.LauncherSettings.UpdateHideSubscriptionButtonOnStartPanelSetting(!settingValue);
            }
        }

        /// <summary>
        /// Subscription-gated super dark mode toggle using the same compare, revert or save steps.
        /// </summary>
        internal static void SuperDarkModeSettingUpdate(MainActivity mainActivity, IconizedSwitch superDarkModeSwitch)
        {
            bool settingValue = superDarkModeSwitch.Checked;
            if (mainActivity.LauncherSettings.SuperDarkMode != settingValue)
            {
                if (!mainActivity.BillingService.DoesUserHaveActiveSubscription(true))
                {
                    superDarkModeSwitch.Checked = !settingValue;
                    return;
                }
                mainActivity.LauncherSettings.UpdateSuperDarkModeSetting(settingValue);
            }
        }

        public void InitializeRadioButtons()
        {
            radioWin10ClssicStyle = FindViewById<RadioButton>(Resource.Id.radioWin10LegacyStyle);
            radioWin10ModernStyle = FindViewById<RadioButton>(Resource.Id.radioWin10ModernStyle);
            radioWin11Style = FindViewById<RadioButton>(Resource.Id.radioWin11Style);
            radioWin10ClssicStyle.SetTextColor(ThemeUtilities.MyTextColor);
            radioWin10ModernStyle.SetTextColor(ThemeUtilities.MyTextColor);
            radioWin11Style.SetTextColor(ThemeUtilities.MyTextColor);
            // Checks the radio that matches the stored style; any other value leaves all three
            // unchecked.
            switch (LauncherSettings.LauncherStyle)
            {
                case LauncherStyle.Windows10Classic:
                    radioWin10ClssicStyle.Checked = true;
                    break;
                case LauncherStyle.Windows10Modern:
                    radioWin10ModernStyle.Checked = true;
                    break;
                case LauncherStyle.Windows11:
                    radioWin11Style.Checked = true;
                    break;
                default:
                    break;
            }
            // Runs the style helper once with null arguments, so updateSettings is false and
            // nothing is saved. A checked Windows 11 radio without a subscription is still moved
            // back to a Windows 10 style. Click handlers are attached only after this call.
            OnWindowsStyleRadioButtonClicked(null, null);
            radioWin10ClssicStyle.ConfigureAsyncButtonHandlers(OnWindowsStyleRadioButtonClicked);
            radioWin10ModernStyle.ConfigureAsyncButtonHandlers(OnWindowsStyleRadioButtonClicked);
            radioWin11Style.ConfigureAsyncButtonHandlers(OnWindowsStyleRadioButtonClicked);

            InitializeDarknessModeRadioButtons();
        }

        private void InitializeDarknessModeRadioButtons()
        {
            colorSchemeRadioDarkMode = FindViewById<RadioButton>(Resource.Id.colorSchemeRadioDarkMode);
            colorSchemeRadioLightMode = FindViewById<RadioButton>(Resource.Id.colorSchemeRadioLightMode);
            colorSchemeRadioSystemMode = FindViewById<RadioButton>(Resource.Id.colorSchemeRadioSystemMode);
            colorSchemeRadioDarkMode.SetTextColor(ThemeUtilities.MyTextColor);
            colorSchemeRadioLightMode.SetTextColor(ThemeUtilities.MyTextColor);
            colorSchemeRadioSystemMode.SetTextColor(ThemeUtilities.MyTextColor);
            switch (LauncherSettings.ColorScheme)
            {
                case ColorScheme.Dark:
                    colorSchemeRadioDarkMode.Checked = true;
                    break;
                case ColorScheme.Light:
                    colorSchemeRadioLightMode.Checked = true;
                    break;
                case ColorScheme.System:
                    colorSchemeRadioSystemMode.Checked = true;
                    break;
                default:
                    break;
            }
            // The same setup call for the color scheme: without a subscription, a stored light or
            // system scheme is shown as dark, and nothing is saved.
            OnColorSchemeRadioButtonClicked(null, null);
            colorSchemeRadioDarkMode.ConfigureAsyncButtonHandlers(OnColorSchemeRadioButtonClicked);
            colorSchemeRadioLightMode.ConfigureAsyncButtonHandlers(OnColorSchemeRadioButtonClicked);
            colorSchemeRadioSystemMode.ConfigureAsyncButtonHandlers(OnColorSchemeRadioButtonClicked);

            superDarkModeSwitch = FindViewById<IconizedSwitch>(Resource.Id.superDarkModeSwitch);
            superDarkModeSwitch.Checked = LauncherSettings.SuperDarkMode;
            superDarkModeSwitch.CheckedChange += SuperDarkModeSwitch_CheckedChange;
        }

        private void SuperDarkModeSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            SuperDarkModeSettingUpdate(MainActivity, superDarkModeSwitch);
        }

        /// <summary>
        /// Re-checks the tapped radio before the group is read. updateSettings is true whenever e
        /// is non-null, which the setup call never passes.
        /// </summary>
        private void OnColorSchemeRadioButtonClicked(object sender, EventArgs e)
        {
            if (sender != null)
            {
                ((RadioButton)sender).Checked = true;
            }
            LauncheColorSchemeUpdate(MainActivity,
                colorSchemeRadioDarkMode, colorSchemeRadioLightMode, colorSchemeRadioSystemMode, e != null);
        }

        /// <summary>
        /// Same steps as the color scheme handler, for the launcher style group.
        /// </summary>
        private void OnWindowsStyleRadioButtonClicked(object sender, EventArgs e)
        {
            if (sender != null)
            {
                ((RadioButton)sender).Checked = true;
            }
            LauncherThemeStyleUpdate(MainActivity, radioWin10ClssicStyle, radioWin10ModernStyle, radioWin11Style, e != null);
        }

        /// <summary>
        /// Reads which radio is checked and, when updateSettings is true, saves the matching style;
        /// the subscription check receives updateSettings as its argument. Windows 11 needs a
        /// subscription. Without one, the radio falls back to classic if that is the stored style
        /// and to modern otherwise, and nothing is saved. Example: stored Windows10Modern and the
        /// user taps Windows 11. If subscribed, Windows11 is saved and the restart dialog appears
        /// if that save changed IsWindows11Mode; if not subscribed, modern is re-checked and no
        /// dialog appears.
        /// </summary>
        public static void LauncherThemeStyleUpdate(MainActivity mainActivity, RadioButton radioWin10LegacyStyle, RadioButton radioWin10ModernStyle, RadioButton radioWin11Style, bool updateSettings)
        {
            // Captured before any save so the restart check below can compare against it.
            bool currentIsWin11Settings = mainActivity.LauncherSettings.IsWindows11Mode;
            LauncherStyle currentlauncherStyle = mainActivity.LauncherSettings.LauncherStyle;
            if (radioWin10LegacyStyle.Checked)
            {
                if (updateSettings)
                {
                    mainActivity.LauncherSettings.UpdateLauncherStyleSetting(LauncherStyle.Windows10Classic);
                }
            }
            else if (radioWin10ModernStyle.Checked)
            {
                if (updateSettings)
                {
                    mainActivity.LauncherSettings.UpdateLauncherStyleSetting(LauncherStyle.Windows10Modern);
                }
            }
            else if (radioWin11Style.Checked)
            {

                if (!mainActivity.BillingService.DoesUserHaveActiveSubscription(updateSettings))
                {
                    if (currentlauncherStyle == LauncherStyle.Windows10Classic)
                    {
                        radioWin10LegacyStyle.Checked = true;
                    }
                    else
                    {
                        radioWin10ModernStyle.Checked = true;
                    }
                }
                else if (updateSettings)
                {
                    mainActivity.LauncherSettings.UpdateLauncherStyleSetting(LauncherStyle.Windows11);
                }
            }

            if (updateSettings && mainActivity.LauncherSettings.IsWindows11Mode != currentIsWin11Settings)
            {
                mainActivity.ShowConfirmationDialogForRestartingLauncher(Resource.String.restartToAddEffect);
            }
        }

        /// <summary>
        /// Without a subscription only dark is allowed: any other checked radio is replaced by
        /// dark, and the method returns without saving or prompting. With a subscription the
        /// checked scheme is saved, and when updateSettings is true the restart dialog is shown
        /// even if the scheme is unchanged or no radio is checked.
        /// </summary>
        internal static void LauncheColorSchemeUpdate(MainActivity mainActivity, RadioButton colorSchemeRadioDarkMode, RadioButton colorSchemeRadioLightMode, RadioButton colorSchemeRadioSystemMode, bool updateSettings)
        {
            if (!mainActivity.BillingService.DoesUserHaveActiveSubscription(updateSettings))
            {
                if (!colorSchemeRadioDarkMode.Checked)
                {
                    colorSchemeRadioDarkMode.Checked = true;
                    return;
                }
            }
            else
            {
                if (colorSchemeRadioDarkMode.Checked)
                {
                    if (updateSettings)
                    {
                        mainActivity.LauncherSettings.UpdateColorSchemeSetting(ColorScheme.Dark);
                    }
                }
                else if (colorSchemeRadioLightMode.Checked)
                {
                    if (updateSettings)
                    {
                        mainActivity.LauncherSettings.UpdateColorSchemeSetting(ColorScheme.Light);
                    }
                }
                else if (colorSchemeRadioSystemMode.Checked)
                {
                    if (updateSettings)
                    {
                        mainActivity.LauncherSettings.UpdateColorSchemeSetting(ColorScheme.System);
                    }
                }
                if (updateSettings)
                {
                    mainActivity.ShowConfirmationDialogForRestartingLauncher(Resource.String.restartToAddEffect);
                }
            }
        }

        public override void OnViewClosed()
        {
            Dispose();
        }

        /// <summary>
        /// Detaches each handler attached during setup before any control is disposed. The two
        /// keyboard setting controls are not held in fields, so they are found by id in the layout
        /// and disposed here. base.Dispose runs last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                global::Android.Util.Log.Debug(TAG, "Disposing");
                showEventsInCalendarSwitch.CheckedChange -= ShowEventsInCalendarSwitch_CheckedChange;
                paymentButton.RemoveButtonHandlers(PaymentButton_Click);
                useOneDriveForBackupAndRestoreSwitch.CheckedChange -= UseOneDriveForBackupAndRestoreSwitch_CheckedChange;
                showSubscriptionButtonOnStartPanelSwitch.CheckedChange -= ShowSubscriptionButtonOnStartPanelSwitch_CheckedChange;

                radioWin10ClssicStyle.RemoveButtonHandlers(OnWindowsStyleRadioButtonClicked);
                radioWin10ModernStyle.RemoveButtonHandlers(OnWindowsStyleRadioButtonClicked);
                radioWin11Style.RemoveButtonHandlers(OnWindowsStyleRadioButtonClicked);
                colorSchemeRadioDarkMode.RemoveButtonHandlers(OnColorSchemeRadioButtonClicked);
                colorSchemeRadioLightMode.RemoveButtonHandlers(OnColorSchemeRadioButtonClicked);
                colorSchemeRadioSystemMode.RemoveButtonHandlers(OnColorSchemeRadioButtonClicked);
                superDarkModeSwitch.CheckedChange -= SuperDarkModeSwitch_CheckedChange;

                FindViewById<KeyboardSettingControl>(Resource.Id.keyboardSettingControl1).Dispose();

                superDarkModeSwitch?.Dispose();
                showEventsInCalendarSwitch?.Dispose();
                paymentButton?.Dispose();
                useOneDriveForBackupAndRestoreSwitch?.Dispose();
                showSubscriptionButtonOnStartPanelSwitch?.Dispose();
                premiumFeaturesLink?.Dispose();

                FindViewById<KeyboardSettingControl>(Resource.Id.keyboardSettingControl2).Dispose();

                global::Android.Util.Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }
    }
}
