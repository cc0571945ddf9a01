/*
 * Builds the window behaviour settings page: four switches loaded from and saved to the launcher
 * settings, with each handler writing its switch's state back at once. Two switches are shown as
 * the inverse of their stored setting, so the load and their handlers negate the value on the way
 * in and out. The switch for reopening minimized windows is enabled only while closing windows on
 * a home press is off, and that is rechecked at the end of initialization and whenever the close
 * switch changes. Closing the view disposes it, detaching handlers before disposing the switches.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;
using static Android.Widget.CompoundButton;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class PersonalizeWindowsSettings : PersonalizeSettingsBase
    {
        private static readonly string TAG = AppSpecific.Tag + "_" + nameof(PersonalizeWindowsSettings);

        private IconizedSwitch openMinimizedWindowsOnDoubleTapOnHomeButtonSwitch;
        private IconizedSwitch closeWindowsOnHomeButtonPressSwitch;
        private IconizedSwitch moveWindowsFreelySwitch;
        private IconizedSwitch enableDoubleClickSwitch;

        public PersonalizeWindowsSettings(Context context) : base(context)
        {
        }

        public PersonalizeWindowsSettings(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PersonalizeWindowsSettings(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected PersonalizeWindowsSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Inflates the windows layout into this view and makes it fill its parent vertically,
        /// ready for the lookups in InitializeView.
        /// </summary>
        protected override void DrawViews(Context context)
        {
            base.DrawViews(context);

            LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            layoutInflater.Inflate(Resource.Layout.PersonalizeWindows, this);

            LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            Orientation = Orientation.Vertical;
        }

        protected override void InitializeView()
        {
            Log.Info(TAG, "Inside InitializeView");

            enableDoubleClickSwitch = FindViewById<IconizedSwitch>(Resource.Id.enableDoubleClickSwitch);
            // Each switch is loaded from its setting before its handler is attached, so the
            // initial value is not written back.
            enableDoubleClickSwitch.Checked = LauncherSettings.EnableDoubleClick;
            enableDoubleClickSwitch.CheckedChange += EnableDoubleClickSwitch_CheckedChange;

            closeWindowsOnHomeButtonPressSwitch = FindViewById<IconizedSwitch>(Resource.Id.closeWindowsOnHomeButtonPressSwitch);
            closeWindowsOnHomeButtonPressSwitch.Checked = LauncherSettings.CloseWindowsOnHomeButtonPress;
            closeWindowsOnHomeButtonPressSwitch.CheckedChange += CloseWindowsOnHomeButtonPressSwitch_CheckedChange;

            moveWindowsFreelySwitch = FindViewById<IconizedSwitch>(Resource.Id.moveWindowsFreelySwitch);
            // Shown inverted: a stored DoNotMoveWindowsFreely of true leaves the switch off, and
            // turning it on stores false.
            moveWindowsFreelySwitch.Checked = !LauncherSettings.DoNotMoveWindowsFreely;
            moveWindowsFreelySwitch.CheckedChange += MoveWindowsFreelySwitch_CheckedChange;

            openMinimizedWindowsOnDoubleTapOnHomeButtonSwitch = FindViewById<IconizedSwitch>(Resource.Id.openMinimizedWindowsOnDoubleTapOnHomeButtonSwitch);
            // Also inverted: a stored LeaveWindowsMinimizedOnHomeButtonPress of true shows this
            // switch off.
            openMinimizedWindowsOnDoubleTapOnHomeButtonSwitch.Checked = !LauncherSettings.LeaveWindowsMinimizedOnHomeButtonPress;
            openMinimizedWindowsOnDoubleTapOnHomeButtonSwitch.CheckedChange += OpenMinimizedWindowsOnDoubleTapOnHomeButtonSwitch_CheckedChange;

            // Runs after both switches are found, since it reads the stored close setting and sets
            // the other switch's Enabled state.
            VerifyOpenMinimizedWindowsOnDoubleTapOnHomeButtonSwitchEnabledState();
        }

        private void EnableDoubleClickSwitch_CheckedChange(object sender, CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateEnableDoubleClickSetting(enableDoubleClickSwitch.Checked);
        }

        private void OpenMinimizedWindowsOnDoubleTapOnHomeButtonSwitch_CheckedChange(object sender, CheckedChangeEventArgs e)
        {
            // Negates back to the stored meaning: switching on saves
            // LeaveWindowsMinimizedOnHomeButtonPress as false.
            LauncherSettings.UpdateLeaveWindowsMinimizedOnHomeButtonPressSetting(!openMinimizedWindowsOnDoubleTapOnHomeButtonSwitch.Checked);
        }

        private void MoveWindowsFreelySwitch_CheckedChange(object sender, CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateDoNotMoveWindowsFreelySetting(!moveWindowsFreelySwitch.Checked);
        }

        private void CloseWindowsOnHomeButtonPressSwitch_CheckedChange(object sender, CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateCloseWindowsOnHomeButtonPressSetting(closeWindowsOnHomeButtonPressSwitch.Checked);
            // Called after the save because it reads the setting just written: turning close on
            // disables the reopen switch, and turning it off enables it again.
            VerifyOpenMinimizedWindowsOnDoubleTapOnHomeButtonSwitchEnabledState();
        }

        /// <summary>
        /// Only Enabled changes here; the reopen switch's checked state and its stored setting are
        /// left as they are.
        /// </summary>
        private void VerifyOpenMinimizedWindowsOnDoubleTapOnHomeButtonSwitchEnabledState()
        {
            openMinimizedWindowsOnDoubleTapOnHomeButtonSwitch.Enabled = !LauncherSettings.CloseWindowsOnHomeButtonPress;
        }

        #region IDisposable Support
        /// <summary>
        /// Detaches each CheckedChange handler before disposing the switches so none fires into
        /// this view during teardown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                enableDoubleClickSwitch.CheckedChange -= EnableDoubleClickSwitch_CheckedChange;
                closeWindowsOnHomeButtonPressSwitch.CheckedChange -= CloseWindowsOnHomeButtonPressSwitch_CheckedChange;
                moveWindowsFreelySwitch.CheckedChange -= MoveWindowsFreelySwitch_CheckedChange;
                openMinimizedWindowsOnDoubleTapOnHomeButtonSwitch.CheckedChange -= OpenMinimizedWindowsOnDoubleTapOnHomeButtonSwitch_CheckedChange;

                openMinimizedWindowsOnDoubleTapOnHomeButtonSwitch?.Dispose();
                closeWindowsOnHomeButtonPressSwitch?.Dispose();
                moveWindowsFreelySwitch?.Dispose();
                enableDoubleClickSwitch?.Dispose();

                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Closing the page disposes it and its switches.
        /// </summary>
        public override void OnViewClosed()
        {
            Dispose();
        }
    }
}
