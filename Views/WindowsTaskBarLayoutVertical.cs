/*
 * Vertical counterpart of the horizontal taskbar. Its setting handlers change width instead of
 * height, top and bottom margins instead of start and end, and vertical gravity for the app tray.
 * It is visible only while the taskbar position is vertical, mirroring the horizontal layout's
 * checks so the two never show together. Unlike the horizontal layout, it implements
 * ToogleTaskbars: that method rewrites the stored taskbar position, then calls
 * ShowTaskbarTemporarily, which may show this bar and start the hide timer.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class WindowsTaskBarLayoutVertical : WindowsTaskBarLayoutBase
    {
        static readonly string TAG = "TalmeRexWinX_" + typeof(WindowsTaskBarLayoutVertical).Name;

        public WindowsTaskBarLayoutVertical(Context context) : base(context) { }
        public WindowsTaskBarLayoutVertical(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WindowsTaskBarLayoutVertical(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected WindowsTaskBarLayoutVertical(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Thickness maps to width here because the bar spans the screen's height.
        /// </summary>
        protected override void LauncherSettings_TaskbarThicknessChanged(object sender, EventArgs e)
        {
            ViewGroup.LayoutParams layoutParameters = LayoutParameters;
            layoutParameters.Width = MainActivity.LauncherSettings.TaskbarThickness;
            LayoutParameters = layoutParameters;

            ResizeButtonsOnTaskbarResize();
        }

        protected override void LauncherSettings_CurrentTaskbarPositionChanged(object sender, EventArgs e)
        {
            // A horizontal position hides this bar, and the horizontal layout shows itself
            // instead.
            if (!MainActivity.LauncherSettings.IsTaskbarVertical)
            {
                Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                Visibility = Android.Views.ViewStates.Visible;
                Utility.BaseUtilities.SetLayoutPositionBasedOnTaskbarPosition(MainActivity, this);
                // At Right the reveal button reads ShowTaskbarVertical, and at any other vertical
                // position it reads HideTaskbarVertical.
                int newStringResourceId = MainActivity.LauncherSettings.CurrentTaskbarPosition == Utility.TaskbarPosition.Right ? Resource.String.ShowTaskbarVertical : Resource.String.HideTaskbarVertical;
                showHiddenTrayButtons.Text = MainActivity.GetString(newStringResourceId);
                StartHideTaskBarCallbackTimer();
            }

        }

        protected override void OnHideTaskBarSettingChanged(object sender, EventArgs e)
        {
            Data.Settings.LauncherSettings settings = MainActivity.LauncherSettings;

            // The bar is gone when the user hides it or when the taskbar is horizontal.
            Visibility = settings.HideTaskBar || !settings.IsTaskbarVertical ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
        }

        protected override void LauncherSettings_LeaveSpaceForRoundedCornersSettingChanged(object sender, EventArgs e)
        {
            // Rounded-corner space goes above the two leading buttons and below the trailing
            // options button. It is MediumMargin when the setting is enabled and 0 otherwise.
            int newMargins = MainActivity.LauncherSettings.LeaveSpaceForRoundedCorners ? MainActivity.DeviceConstants.MediumMargin : 0;

            LinearLayout.LayoutParams layoutParameters = (LinearLayout.LayoutParams)windowsFontIconButton.LayoutParameters;
            layoutParameters.TopMargin = newMargins;
            windowsFontIconButton.LayoutParameters = layoutParameters;

            layoutParameters = (LinearLayout.LayoutParams)windowsIconButton.LayoutParameters;
            layoutParameters.TopMargin = newMargins;
            windowsIconButton.LayoutParameters = layoutParameters;

            layoutParameters = (LinearLayout.LayoutParams)quickActionOptionsButton.LayoutParameters;
            layoutParameters.BottomMargin = newMargins;
            quickActionOptionsButton.LayoutParameters = layoutParameters;
        }

        protected override void ShowTaskbarTemporarily()
        {
            // This acts only while the bar is hidden and vertical, so a bar that is already
            // visible keeps its running timer untouched.
            if (Visibility != Android.Views.ViewStates.Visible && MainActivity.LauncherSettings.IsTaskbarVertical)
            {
                Visibility = Android.Views.ViewStates.Visible;
                StartHideTaskBarCallbackTimer();
            }
        }

        protected override void LauncherSettings_AlignWin11AppTrayToStartSettingChanged(object sender, EventArgs e)
        {
            bool shouldAlignCenter = (MainActivity.LauncherSettings.IsWindows11Mode && !MainActivity.LauncherSettings.AlignWin11AppTrayToStart);
            // The tray is centred vertically in Windows 11 mode without start alignment, and sits
            // at Top in every other case.
            LeftsideContainer.SetGravity(shouldAlignCenter ? Android.Views.GravityFlags.CenterVertical : Android.Views.GravityFlags.Top);
        }

        protected override bool ValidityCheckForTaskbarPassed()
        {
            // The check passes only while the taskbar position is vertical.
            return MainActivity.LauncherSettings.IsTaskbarVertical;
        }

        protected override void ToogleTaskbars(bool vertical)
        {
            // Both branches below overwrite this value, so Right here is only an initial default.
            var newTaskbarPosistion = Utility.TaskbarPosition.Right;
            if (vertical)
            {
                // A vertical request toggles: if the bar is currently at Right it goes to
                // RightTemporary, and from any other position, RightTemporary included, it goes
                // back to Right.
                newTaskbarPosistion = MainActivity.LauncherSettings.CurrentTaskbarPosition == Utility.TaskbarPosition.Right ? Utility.TaskbarPosition.RightTemporary : Utility.TaskbarPosition.Right;
            }
            else
            {
                // A horizontal request toggles the same way between Bottom and BottomTemporary,
                // and any other current position becomes Bottom.
                newTaskbarPosistion = MainActivity.LauncherSettings.CurrentTaskbarPosition == Utility.TaskbarPosition.Bottom ? Utility.TaskbarPosition.BottomTemporary : Utility.TaskbarPosition.Bottom;
            }

            // The new position is stored through the settings object. ShowTaskbarTemporarily then
            // shows this bar and starts the hide timer, but only if the bar is hidden and the
            // stored position counts as vertical.
            MainActivity.LauncherSettings.UpdateCurrentTaskbarPosition(newTaskbarPosistion);
            ShowTaskbarTemporarily();
        }
    }
}
