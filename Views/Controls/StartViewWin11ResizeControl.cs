/*
 * Windows 11 style variant of the resize dialog. The same arrow ids adjust separate Win11 settings
 * for start view height, start view width and tile width, so the Windows 10 sizes are left
 * untouched. Taskbar ids go to the base class, and reset restores the Win11 defaults.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    /// <summary>
    /// Description:
    /// Constains implementation for resizing Windows Services/Apps in Windows 11 style.
    /// </summary>
    public class StartViewWin11ResizeControl : StartViewResizeControlBase
    {
        public StartViewWin11ResizeControl(Context context) : base(context)
        {
        }

        public StartViewWin11ResizeControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public StartViewWin11ResizeControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected StartViewWin11ResizeControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Follows the same clamping pattern as the Windows 10 control but on the Win11 settings.
        /// Height stays between four button sizes and DesktopHeight plus ButtonSize, and width
        /// stays between AppDefaultSize and DesktopWidth. Here the tile width floor is
        /// AppDefaultSize, and growing tiles has no upper clamp.
        /// </summary>
        protected override void OnButtonClicked(MainActivityBase mainActivity, int buttonId)
        {
            var launcherSettings = MainActivity.LauncherSettings;

            int resizeStep = MainActivity.DeviceConstants.ResizeStep;

            switch (buttonId)
            {
                case UpButtonId:
                    // Example: DesktopHeight 1000, ButtonSize 50, height 1045 and step 10 give
                    // Math.Min(1055, 1050) = 1050.
                    launcherSettings.SetStartViewWin11Height(Math.Min(launcherSettings.StartViewWin11Height + resizeStep, MainActivity.WindowsManagerBase.DesktopHeight + MainActivity.DeviceConstants.ButtonSize));
                    break;

                case DownButtonId:
                    int minHeight = MainActivity.DeviceConstants.ButtonSize * 4;
                    launcherSettings.SetStartViewWin11Height(Math.Max(launcherSettings.StartViewWin11Height - resizeStep, minHeight));
                    break;

                case LeftButtonId:
                    launcherSettings.SetStartViewWin11Width(Math.Max(launcherSettings.StartViewWin11Width - resizeStep, MainActivity.DeviceConstants.AppDefaultSize));
                    break;

                case RightButtonId:
                    launcherSettings.SetStartViewWin11Width(Math.Min(launcherSettings.StartViewWin11Width + resizeStep, MainActivity.WindowsManagerBase.DesktopWidth));
                    break;

                case TileLeftButtonId:
                    launcherSettings.SetTileWin11Width(Math.Max(launcherSettings.TileWin11Width - resizeStep, MainActivity.DeviceConstants.AppDefaultSize));
                    break;

                case TileRightButtonId:
                    launcherSettings.SetTileWin11Width(launcherSettings.TileWin11Width + resizeStep);
                    break;

                // Ids not handled here, including taskbar ids and NoButton, go to the base class.
                default:
                    base.OnButtonClicked(mainActivity, buttonId);
                    break;
            }
        }

        /// <summary>
        /// Resets taskbar thickness through the base, then the Win11 height, width and tile width.
        /// The tile default is the same TileControlTileWidth constant the Windows 10 control uses,
        /// and taskbar thickness is set to ButtonSize a second time.
        /// </summary>
        protected override void ResetToDefaultButton_Click(object sender, EventArgs e)
        {
            base.ResetToDefaultButton_Click(sender, e);

            var launcherSettings = MainActivity.LauncherSettings;

            launcherSettings.SetStartViewWin11Height(MainActivity.DeviceConstants.StartViewWin11DefaultHeight);
            launcherSettings.SetStartViewWin11Width(MainActivity.DeviceConstants.StartViewWin11DefaultWidth);
            launcherSettings.SetTileWin11Width(MainActivity.DeviceConstants.TileControlTileWidth);
            launcherSettings.SetTaskBarThickness(MainActivity.DeviceConstants.ButtonSize);
        }
    }
}
