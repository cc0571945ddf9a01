/*
 * Shows the notification settings page of the personalization screen and connects its controls to
 * launcher settings and to system settings pages. DrawViews inflates the layout into this view.
 * InitializeView then looks up the inflated controls by id, seeds them from stored settings and
 * permission state, and attaches handlers. The hide-when-empty switch writes its value straight to
 * the launcher settings. The listen switch and the apps button only open system settings pages,
 * and the resize button hands its click to the quick action layout. OnViewClosed disposes the
 * view, which detaches the handlers attached in InitializeView and then disposes the controls.
 */
using Android.Content;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class PersonalizeNotificationsSettings : PersonalizeSettingsBase
    {
        /// <summary>
        /// Log tag used by every log call here, built from a fixed prefix and the class name.
        /// </summary>
        private static readonly string TAG = "TalmeRexWinX_" + typeof(PersonalizeNotificationsSettings).Name;

        private IconizedSwitch listenToNotificationsSwitch;
        private IconizedButton appsNotificationsSettings;
        private IconizedButton resizeNotificationCenterButton;
        private IconizedSwitch hideWhenNoNotificationSwitch;

        public PersonalizeNotificationsSettings(Context context) : base(context)
        {
        }

        public PersonalizeNotificationsSettings(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PersonalizeNotificationsSettings(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// Used by the Xamarin runtime when it wraps an existing Java peer; adds nothing to the
        /// base behaviour.
        /// </summary>
        protected PersonalizeNotificationsSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void DrawViews(Context context)
        {
            base.DrawViews(context);
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.view_personalize_notifications_settings, this);
            // Fills the parent in both directions and stacks the inflated children vertically.
            LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            Orientation = Orientation.Vertical;
        }

        protected override void InitializeView()
        {
            global::Android.Util.Log.Info(TAG, "Inside InitializeView");
            hideWhenNoNotificationSwitch = FindViewById<IconizedSwitch>(Resource.Id.hideWhenNoNotificationSwitch);
            // The checked state is set before the handler is attached, so seeding the switch does
            // not write the setting back.
            hideWhenNoNotificationSwitch.Checked = MainActivity.LauncherSettings.HideNotificationCenterWhenEmpty;
            hideWhenNoNotificationSwitch.CheckedChange += HideWhenNoNotificationSwitch_CheckedChange;

            listenToNotificationsSwitch = FindViewById<IconizedSwitch>(Resource.Id.listenToNotificationsSwitch);
            // Shows whether the notification service is on now; the switch is hidden when the
            // device has no notification listener settings page to open.
            listenToNotificationsSwitch.Checked = MainActivity.PermissionsManager.IsNotificationServiceTurnedOn();
            if (!MainActivity.PermissionsManager.DoesNotificationListenerIntentExistOnDevice())
            {
                listenToNotificationsSwitch.Visibility = ViewStates.Gone;
            }
            SetListenToNotificationsSwitchIcon();
            listenToNotificationsSwitch.CheckedChange += ListenToNotificationsSwitch_CheckedChange;


            appsNotificationsSettings = FindViewById<IconizedButton>(Resource.Id.appsNotificationsSettings);
            appsNotificationsSettings.ConfigureAsyncButtonHandlers(AppsNotificationsSettings_Click);

            resizeNotificationCenterButton = FindViewById<IconizedButton>(Resource.Id.resizeNotificationCenterButton);
            resizeNotificationCenterButton.ConfigureAsyncButtonHandlers(ResizeNotificationCenterButton_Click);
        }

        /// <summary>
        /// Toggling does not grant or revoke access itself. It opens the system notification
        /// listener settings page, where the user changes access, and then refreshes the icon from
        /// the switch's new checked state.
        /// </summary>
        private void ListenToNotificationsSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            MainActivity.TryStartActivity(new Intent(Settings.ActionNotificationListenerSettings),
                Resource.String.noSettingPage,
                nameof(ListenToNotificationsSwitch_CheckedChange), false);
            SetListenToNotificationsSwitchIcon();
        }

        private void HideWhenNoNotificationSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            MainActivity.LauncherSettings.UpdateHideNotificationCenterWhenEmptySetting(hideWhenNoNotificationSwitch.Checked);
        }

        /// <summary>
        /// Waits for the press effect, gets the quick action layout from
        /// UpdateDynamicViewsVisibility, casts it and forwards the click to its resize handler with
        /// the tapped button as sender. Any exception, including a failed cast, is swallowed, so
        /// the click then has no effect.
        /// </summary>
        private async void ResizeNotificationCenterButton_Click(object sender, EventArgs e)
        {
            try
            {
                var button = (View)sender;
                await button.ShowPressEffectAsync();

                ((QuickActionViewLayout)MainActivity.UpdateDynamicViewsVisibility(Resource.Id.quickActionViewLayout, out _, true)).OnResizeButtonClicked(button, EventArgs.Empty);
            }
            catch { }
        }

        /// <summary>
        /// The system application settings list opens only after the press effect completes.
        /// </summary>
        private async void AppsNotificationsSettings_Click(object sender, EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();
            MainActivity.TryStartActivity(new Intent(Settings.ActionApplicationSettings),
                Resource.String.noSettingPage,
                nameof(AppsNotificationsSettings_Click), false);
        }

        /// <summary>
        /// Picks one of two icon text resources by the switch's checked state; called at setup and
        /// after each toggle so the icon follows the switch.
        /// </summary>
        private void SetListenToNotificationsSwitchIcon()
        {
            listenToNotificationsSwitch.SwitchIconText = MainActivity.GetString(
                listenToNotificationsSwitch.Checked
                    ? Resource.String.fabric_react_native_launcher_circle_outline
                    : Resource.String.fabric_react_native_panorama_fish_eye);
        }

        public override void OnViewClosed()
        {
            Dispose();
        }

        /// <summary>
        /// Handlers are detached before the controls are disposed, and base.Dispose runs last,
        /// after the children are torn down.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                global::Android.Util.Log.Debug(TAG, "Disposing");
                hideWhenNoNotificationSwitch.CheckedChange -= HideWhenNoNotificationSwitch_CheckedChange;
                listenToNotificationsSwitch.CheckedChange -= ListenToNotificationsSwitch_CheckedChange;
                appsNotificationsSettings.RemoveButtonHandlers(AppsNotificationsSettings_Click);
                resizeNotificationCenterButton.RemoveButtonHandlers(ResizeNotificationCenterButton_Click);

                listenToNotificationsSwitch?.Dispose();
                appsNotificationsSettings?.Dispose();
                resizeNotificationCenterButton?.Dispose();
                hideWhenNoNotificationSwitch?.Dispose();
                global::Android.Util.Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }
    }
}
