/*
 * Windows 10 style resize dialog. It maps the arrow ids to the start view width, the start view
 * height and the tile width in launcher settings, clamping each step, and passes taskbar ids to
 * the base class. Reset restores the base taskbar thickness and then the Windows 10 default sizes.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    /// <summary>
    /// Constains implementation for resizing Windows Services/Apps
    /// in Windows 10 style.
    /// </summary>

    public class StartViewWin10ResizeControl : StartViewResizeControlBase
    {
        public StartViewWin10ResizeControl(Context context) : base(context)
        {
        }

        public StartViewWin10ResizeControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public StartViewWin10ResizeControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected StartViewWin10ResizeControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The base runs first to reset taskbar thickness; then the start view size and tile width
        /// go back to the device defaults.
        /// </summary>
        protected override void ResetToDefaultButton_Click(object sender, EventArgs e)
        {
            base.ResetToDefaultButton_Click(sender, e);

            var launcherSettings = MainActivity.LauncherSettings;

            launcherSettings.SetStartViewHeight(MainActivity.DeviceConstants.StartViewDefaultHeight);
            launcherSettings.SetStartViewWidth(MainActivity.DeviceConstants.StartViewDefaultWidth);
            launcherSettings.SetTileWidth(MainActivity.DeviceConstants.TileControlTileWidth);
        }

        /// <summary>
        /// Each case applies one ResizeStep and clamps the result. Width stays between
        /// AppDefaultSize and DesktopWidth, height stays between four button sizes and
        /// DesktopHeight plus ButtonSize, and tile width stays at or above AppMinSize. Growing
        /// tiles has no upper clamp here.
        /// </summary>
        protected override void OnButtonClicked(MainActivityBase mainActivity, int buttonId)
        {
            var launcherSettings = MainActivity.LauncherSettings;

            int resizeStep = MainActivity.DeviceConstants.ResizeStep;

            switch (buttonId)
            {
                case LeftButtonId:
                    launcherSettings.SetStartViewWidth(Math.Max(launcherSettings.StartViewWidth - resizeStep, MainActivity.DeviceConstants.AppDefaultSize));
                    break;

                case RightButtonId:
                    launcherSettings.SetStartViewWidth(Math.Min(launcherSettings.StartViewWidth + resizeStep, MainActivity.WindowsManagerBase.DesktopWidth));
                    break;

                case UpButtonId:
                    launcherSettings.SetStartViewHeight(Math.Min(launcherSettings.StartViewHeight + resizeStep, MainActivity.WindowsManagerBase.DesktopHeight + MainActivity.DeviceConstants.ButtonSize));
                    break;

                case DownButtonId:
                    // Example: a ButtonSize of 48 gives a floor of 192, so a height of 195 with
                    // step 10 becomes Math.Max(185, 192) = 192.
                    int minHeight = MainActivity.DeviceConstants.ButtonSize * 4;
                    launcherSettings.SetStartViewHeight(Math.Max(launcherSettings.StartViewHeight - resizeStep, minHeight));
                    break;

                case TileLeftButtonId:
                    launcherSettings.SetTileWidth(Math.Max(launcherSettings.TileWidth - resizeStep, MainActivity.DeviceConstants.AppMinSize));
                    break;

                case TileRightButtonId:
                    launcherSettings.SetTileWidth(launcherSettings.TileWidth + resizeStep);
                    break;

                // Taskbar ids and NoButton fall through to the base, which changes only taskbar
                // thickness.
                default:
                    base.OnButtonClicked(mainActivity, buttonId);
                    break;
            }
        }
    }
}
