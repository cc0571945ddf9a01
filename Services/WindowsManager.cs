/*
 * Supplies the desktop size and the window lifecycle for WindowsManagerBase, with the DesktopView
 * layout as the container. CreateNewWindowAsync either reuses an existing window when
 * ShouldCreateNewInstance returns false, or inflates a new WindowsViewLayout. A new window is
 * registered in windowsList under its type, placed at the stored location, attached to the desktop
 * and filled with its scenario view. RemoveView reverses the registration and attachment and
 * clears active-window references. Both methods log exceptions instead of throwing.
 */
using Android.App;
using Android.Util;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views;
using System;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    #region CLASS
    public class WindowsManager : WindowsManagerBase
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(WindowsManager);

        public WindowsManager(MainActivityBase mainActivity) : base(mainActivity)
        {
        }

        #region SIZE_AND_POSITION

        public override int DesktopWidth
        {
            get
            {
                var desktopView = this.MainActivity.FindViewById<DesktopView>(Resource.Id.desktopView);

                int width = desktopView.Width;

                return width;
            }
        }

        /// <summary>
        /// Height shrinks by the taskbar thickness only when the taskbar is shown and horizontal.
        /// For example, a view height of 1920 with a thickness of 120 gives 1800, and a hidden or
        /// vertical taskbar gives 1920.
        /// </summary>
        public override int DesktopHeight
        {
            get
            {
                var desktopView = this.MainActivity.FindViewById<DesktopView>(Resource.Id.desktopView);
                int taskBarHeight = this.MainActivity.LauncherSettings.HideTaskBar || this.MainActivity.LauncherSettings.IsTaskbarVertical ? 0 : this.MainActivity.LauncherSettings.TaskbarThickness;
                int height = desktopView.Height - taskBarHeight;

                return height;
            }
        }

        #endregion

        #region CREATE_NEW_WINDOW

        public override async Task CreateNewWindowAsync(
            string windowType,
            string windowId, 
            DesktopAffiliation desktopAffiliation, 
            object input = null)
        {
            try
            {
                BaseUtilities.UpdateDynamicViewsVisibility(
                    this.MainActivity,
                    null,
                    out _,
                    false);

                // On reuse, the existing window is made active, given the new input and brought to
                // the front.
                if (!this.ShouldCreateNewInstance(windowType, windowId, desktopAffiliation, out var windowView))
                {
                    this.InvokeWindowViewMadeActive(windowView);
                    await windowView.ChildWindow.UpdateWindowInputAsync(input);
                    this.BringWindowToFront(windowView);
                    return;
                }

                // The location comes from settings per window type, so every window of a type
                // opens at the same stored spot.
                var windowViewLocation = this.MainActivity.LauncherSettings.GetWindowViewLocation(windowType);
                var windowsView = (WindowsViewLayout)this.MainActivity.LayoutInflater.Inflate(Resource.Layout.windows_view_layout, null)!;
                // The window is registered in windowsList for its type before initialization, so
                // it is tracked even if a later step throws.
                this.windowsList[windowType].Add(windowsView);
                windowsView.Initialize(this.MainActivity, windowType, desktopAffiliation);
                windowsView.SetLocation(windowViewLocation, false);
                // The window is attached to the desktop before its scenario content is added. The
                // added event fires only after that content is in place.
                this.MainActivity.FindViewById<DesktopView>(Resource.Id.desktopView)!.AddView(windowsView);
                await windowsView.AddScenarioViewAsync(windowType, windowId, input);
                this.InvokeWindowViewAdded(windowsView);
                this.BringWindowToFront(windowsView);
            }
            catch (Exception e)
            {
                Log.Error(TAG, $"{nameof(CreateNewWindowAsync)}. Exception: {e}");
            }
        }
        #endregion

        #region REMOVE_WINDOWS

        /// <summary>
        /// A null argument is ignored. A non-WindowsViewLayout implementation fails the cast and is
        /// only logged.
        /// </summary>
        public override void RemoveView(IWindowView windowsView)
        {
            try
            {
                if (windowsView == null) return;

                var windowViewLayout = (WindowsViewLayout)windowsView;

                windowsList[windowViewLayout.WindowType].Remove(windowViewLayout);
                this.MainActivity.FindViewById<DesktopView>(Resource.Id.desktopView)?.RemoveView(windowViewLayout);
                this.InvokeWindowViewRemoved(windowsView);

                // Both references are cleared so neither keeps pointing at a window no longer on
                // the desktop.
                if (this.ActiveView == windowViewLayout)
                {
                    this.ActiveView = null;
                }

                if (this.ActiveWindowBeforeDoubleTap == windowViewLayout)
                {
                    this.ActiveWindowBeforeDoubleTap = null;
                }
            }
            catch (Exception e)
            {
                Log.Error(TAG, $"{nameof(RemoveView)}2. Exception: {e}");
            }
        }
        #endregion
    }
    #endregion
}
