/*
 * Shows a pinned app as a square, label-less icon whose size follows the taskbar thickness, built
 * on DesktopAppControlBase. The base calls SetCustomConfiguration, which hides the label, sizes
 * the control and registers it as its own click and long-click listener. A long press builds an
 * IconizedMenu from pinnedApp_menu. The control handles unpin and move-left itself and sends other
 * items to the base handler. It hides items based on app type, recent use and tile state, then
 * shows the menu and starts dragging. Drops go to AppService.HandleViewDropForPinnedAppControl,
 * and other drag events go to the base.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using System.Collections.Generic;
using Resource = Com.TalmeRex.Launcher.WinX.Resource;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    /// <summary>
    /// Represents pinned app control in start menu.
    /// </summary>
    public class PinnedAppControl : DesktopAppControlBase, IPinnedAppControl
    {
        public PinnedAppControl(Context context) : base(context)
        {
        }

        public PinnedAppControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PinnedAppControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
            defStyleAttr)
        {
        }

        protected PinnedAppControl(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        protected override void SetCustomConfiguration()
        {
            labelTextView.Visibility = ViewStates.Gone;
            SetPinnedAppSize();
            // Asks for a new layout pass so the new sizes and hidden label take effect.
            RequestLayout();

            SetOnLongClickListener(this);
            SetOnClickListener(this);
        }

        /// <summary>
        /// Both the control's own LayoutParameters and AppControlLayout's are cast to
        /// LinearLayout.LayoutParams, so both must sit in a LinearLayout or the cast throws.
        /// </summary>
        public void SetPinnedAppSize()
        {
            var size = MainActivity.LauncherSettings.TaskbarThickness;
            // The float cast keeps the ratio from becoming integer division. For example,
            // thickness 48, ButtonSize 40 and PinnedAppSize 30 give 48/40 = 1.2, times 30 = 36.
            // The final int cast truncates.
            var appSize = (int)((float)size / MainActivity.DeviceConstants.ButtonSize * MainActivity.DeviceConstants.PinnedAppSize);

            //adjust the main app size
            var layoutParams = (LinearLayout.LayoutParams)LayoutParameters;
            // The outer control becomes a square whose side equals the taskbar thickness.
            layoutParams.Width = size;
            layoutParams.Height = size;
            var marginPixels = 0;

            layoutParams.SetMargins(marginPixels, marginPixels, marginPixels, marginPixels);
            // The changed params are assigned back, which lets the view pick them up.
            LayoutParameters = layoutParams;

            SetAppSize(appSize);

            layoutParams = (LinearLayout.LayoutParams)AppControlLayout.LayoutParameters;
            layoutParams.SetMargins(marginPixels, marginPixels, marginPixels, marginPixels);
            AppControlLayout.LayoutParameters = layoutParams;
        }

        public override bool OnLongClick(View v)
        {
            // Each long press builds a new menu and stores it in the inherited menu field.
            menu = new IconizedMenu(MainActivity, this);

            menu.SetMenuItemClickedEventHandler(new EventHandler((sender, e) =>
            {
                // The sender is the clicked PopupMenuItemControl, and its ItemId identifies the
                // item.
                var itemId = ((PopupMenuItemControl)sender).ItemId;
                if (itemId == Resource.Id.menu_unpin_app)
                {
                    // UnpinApps takes a list, so this control is wrapped in a one-item list.
                    MainActivity.AppService.UnpinApps(new List<IAppUniqueInfo> { this }, true);
                    return;
                }
                else if (itemId == Resource.Id.menu_movePositionLeft)
                {
                    // The "move position left" item maps to MovePinnedAppUp.
                    MainActivity.AppService.MovePinnedAppUp(this, true);
                    return;
                }
                else
                {
                    // Any item not handled here, such as uninstall or tile, goes to the inherited
                    // handler.
                    base.OnMenuItemClick(sender, e);
                }
            }));

            try
            {
                menu.Inflate(Resource.Menu.pinnedApp_menu, PackageName);

                // Folders and shortcuts are not installed packages and have no custom icon, so
                // uninstall and icon change are hidden.
                if (AppType == Utility.AppType.Folder || FileExplorerService.IsShortcut(AppType))
                {
                    menu.HideMenuItem(Resource.Id.menu_uninstall);
                    menu.HideMenuItem(Resource.Id.menu_change_icon);
                }

                //remove menu item "Remove recent apps" as it is NOT needed in pinned apps
                menu.HideMenuItem(Resource.Id.menu_removeRecentApp);

                // This must run after the unconditional hide above. A recently used entry gets
                // "remove recent" back and loses move and unpin.
                if (IsRecentlyUsedApp)
                {
                    menu.UnhideMenuItem(Resource.Id.menu_removeRecentApp);
                    menu.HideMenuItem(Resource.Id.menu_movePositionLeft);
                    menu.HideMenuItem(Resource.Id.menu_unpin_app);
                }
                //hide tile app menu
                if (MainActivity.AppService.IsAppTiled(this))
                {
                    menu.HideMenuItem(Resource.Id.menu_tile_app);
                }

                if (MainActivity.LauncherSettings.LockTiledApps)
                {
                    // Locking disables the tile item rather than hiding it, so the item stays in
                    // the menu.
                    menu.DisableMenuItem(Resource.Id.menu_tile_app);
                }

                //Hide actions for non-desktop folder
                menu.HideMenuItem(Resource.Id.menu_add_to_desktop);
                menu.HideMenuItem(Resource.Id.menu_go_to_desktop_location);

                menu.Show();
                // Drag starts only after the menu is shown. Any exception from inflating or
                // showing skips it and is swallowed.
                SafelyStartDragAndDrop();
            }
            catch (Exception)
            {
            }

            // Returns true even on failure, which consumes the long click.
            return true;
        }

        public override bool OnDragEvent(DragEvent e)
        {
            if (e.Action == DragAction.Drop)
            {
                // The service's result tells Android whether the drop was accepted.
                return MainActivity.AppService.HandleViewDropForPinnedAppControl(e, this, true);
            }
            else
            {
                return base.OnDragEvent(e);
            }
        }
    }
}
