/*
 * Horizontal variant of the taskbar. Each override reacts to a launcher setting by adjusting this
 * view's height, visibility, button margins or app-tray gravity, and it reads current values from
 * MainActivity.LauncherSettings rather than from the event arguments. Visibility follows
 * orientation: the view is gone whenever the taskbar is set to vertical, so this layout and the
 * vertical one never show at the same time. Position changes and temporary reveals both end by
 * starting the hide timer, and ToogleTaskbars does nothing here.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class WindowsTaskBarLayoutHorizontal : WindowsTaskBarLayoutBase
    {
        static readonly string TAG = "TalmeRexWinX_" + typeof(WindowsTaskBarLayoutHorizontal).Name;

        public WindowsTaskBarLayoutHorizontal(Context context) : base(context) { }
        public WindowsTaskBarLayoutHorizontal(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WindowsTaskBarLayoutHorizontal(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected WindowsTaskBarLayoutHorizontal(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Only the height follows the thickness setting, because this bar runs across the screen.
        /// The params are reassigned so the new height takes effect, and then the buttons are
        /// resized to match.
        /// </summary>
        protected override void LauncherSettings_TaskbarThicknessChanged(object sender, EventArgs e)
        {
            ViewGroup.LayoutParams layoutParameters = LayoutParameters;
            layoutParameters.Height = MainActivity.LauncherSettings.TaskbarThickness;

            LayoutParameters = layoutParameters;

            ResizeButtonsOnTaskbarResize();
        }

        protected override void LauncherSettings_CurrentTaskbarPositionChanged(object sender, EventArgs e)
        {
            // A vertical position hides this bar entirely, and WindowsTaskBarLayoutVertical shows
            // itself in that case.
            if (MainActivity.LauncherSettings.IsTaskbarVertical)
            {
                Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                Visibility = Android.Views.ViewStates.Visible;
                Utility.BaseUtilities.SetLayoutPositionBasedOnTaskbarPosition(MainActivity, this);
                // The reveal button's label depends on the edge: Bottom gets the ShowTaskbar
                // string and every other horizontal position gets HideTaskbar.
                int newStringResourceId = MainActivity.LauncherSettings.CurrentTaskbarPosition == Utility.TaskbarPosition.Bottom ? Resource.String.ShowTaskbar : Resource.String.HideTaskbar;
                showHiddenTrayButtons.Text = MainActivity.GetString(newStringResourceId);
                StartHideTaskBarCallbackTimer();
            }
        }

        protected override void OnHideTaskBarSettingChanged(object sender, EventArgs e)
        {
            Data.Settings.LauncherSettings settings = MainActivity.LauncherSettings;

            // The bar is gone if the user hides the taskbar or the taskbar is vertical, and
            // visible only when neither holds. Unlike the position handler, no hide timer is
            // started here.
            Visibility = settings.HideTaskBar || MainActivity.LauncherSettings.IsTaskbarVertical ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
        }

        protected override void LauncherSettings_LeaveSpaceForRoundedCornersSettingChanged(object sender, EventArgs e)
        {
            // With the setting on, the two leading buttons get MediumMargin as their start margin
            // and the trailing options button gets it as its end margin, keeping them clear of the
            // screen's curved corners. With it off, all three reset to 0.
            int newMargins = MainActivity.LauncherSettings.LeaveSpaceForRoundedCorners ? MainActivity.DeviceConstants.MediumMargin : 0;

            LinearLayout.LayoutParams layoutParameters = (LinearLayout.LayoutParams)windowsFontIconButton.LayoutParameters;
            layoutParameters.MarginStart = newMargins;
            windowsFontIconButton.LayoutParameters = layoutParameters;

            layoutParameters = (LinearLayout.LayoutParams)windowsIconButton.LayoutParameters;
            layoutParameters.MarginStart = newMargins;
            windowsIconButton.LayoutParameters = layoutParameters;

            layoutParameters = (LinearLayout.LayoutParams)quickActionOptionsButton.LayoutParameters;
            layoutParameters.MarginEnd = newMargins;
            quickActionOptionsButton.LayoutParameters = layoutParameters;
        }

        protected override void ShowTaskbarTemporarily()
        {
            // This acts only while the bar is hidden and horizontal, so calling it on a bar that
            // is already visible does not restart the timer.
            if (Visibility != Android.Views.ViewStates.Visible && !MainActivity.LauncherSettings.IsTaskbarVertical)
            {
                Visibility = Android.Views.ViewStates.Visible;
                StartHideTaskBarCallbackTimer();
            }
        }

        protected override void LauncherSettings_AlignWin11AppTrayToStartSettingChanged(object sender, EventArgs e)
        {
            // The tray is centred only in Windows 11 mode with start alignment off. For example,
            // Win11 mode on and AlignWin11AppTrayToStart false gives CenterHorizontal, and every
            // other combination gives Start.
            bool shouldAlignCenter = (MainActivity.LauncherSettings.IsWindows11Mode && !MainActivity.LauncherSettings.AlignWin11AppTrayToStart);
            LeftsideContainer.SetGravity(shouldAlignCenter ? Android.Views.GravityFlags.CenterHorizontal : Android.Views.GravityFlags.Start);
        }

        protected override bool ValidityCheckForTaskbarPassed()
        {
            // The check passes only while the taskbar position is horizontal.
            return !MainActivity.LauncherSettings.IsTaskbarVertical;
        }

        protected override void ToogleTaskbars(bool vertical)
        {
            // do nothing
        }
    }
}
