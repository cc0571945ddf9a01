/*
 * A pinned-app tile built on the desktop app control. SetCustomConfiguration sizes the tile from
 * launcher settings, sets its background, label and margins, and registers the tile as its own
 * click and long-click listener. A long click builds a tile menu and hides or disables items by
 * settings and app state, then starts drag and drop. Menu clicks for unpin and move-up are handled
 * here and others go to the base. Drops on the tile are passed to the app service.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Widgets;
using System;
using System.Collections.Generic;
using Android.Text;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class TiledAppControl: DesktopAppControlBase, ITiledAppControl
    {
        public TiledAppControl(Context context) : base(context)
        {
        }

        public TiledAppControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TiledAppControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected TiledAppControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Static and given the activity explicitly, so a tile size can be computed without a tile
        /// instance.
        /// </summary>
        public static Point GetSizeOfTile(MainActivityBase mainActivity)
        {
            var launcherSettings = mainActivity.LauncherSettings;
            var width = launcherSettings.GetTileWidth();
            // The tile is square when labels are hidden; otherwise it is at least the tile-height
            // constant tall. Example: width 80 and height constant 100 give 80×100, while width
            // 120 gives 120×120.
            var height = launcherSettings.HidePinnedAppsLabel ? width : Math.Max(width, mainActivity.DeviceConstants.TileControlTileHeight);

            return new Point(width, height);
        }

        protected override void SetCustomConfiguration()
        {
            bool hideLabel = MainActivity.LauncherSettings.HidePinnedAppsLabel;

            Orientation = Orientation.Vertical;
            SetBackgroundResource(Resource.Drawable.rounded_rectangle);

            // Determine tile color
            SetTileBackgroundColor();

            int margin = MainActivity.DeviceConstants.TinyMargin;

            // Set Label
            if (hideLabel)
            {
                // Gone rather than hidden, so the label takes no space in the vertical layout.
                labelTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                // Horizontal scrolling keeps the label on one line, and the end ellipsis truncates
                // long names.
                labelTextView.SetHorizontallyScrolling(true);
                labelTextView.SetPaddingRelative(margin, 0, margin, 0);
                labelTextView.Ellipsize = TextUtils.TruncateAt.End;
            }

            // Set layout
            var size = GetSizeOfTile(MainActivity);
            var layoutParams = new GridLayout.LayoutParams(new ViewGroup.LayoutParams(size.X, size.Y));
            // Windows 11 mode puts tiles edge to edge; other modes use the tiny margin on every
            // side.
            int w11Margin = MainActivity.LauncherSettings.IsWindows11Mode ? 0 : margin;
            layoutParams.SetMargins(w11Margin, w11Margin, w11Margin, w11Margin);

            LayoutParameters = layoutParams;
            SetGravity(GravityFlags.Center);
            RequestLayout();

            // The tile is its own long-click and click listener; OnLongClick below handles long
            // clicks.
            SetOnLongClickListener(this);

            SetOnClickListener(this);

            SetAppLabelSize(MainActivity.LauncherSettings.StartPanelAppLabelSize);
            SetAppSize(MainActivity.LauncherSettings.StartPanelAppSize);
        }

        public override bool ShowPressEffect => false;

        public void SetTileBackgroundColor(Color? tileColor = null)
        {
            // Falls back to the theme tile colour. In Windows 11 mode any colour, even one passed
            // in, is replaced by transparent.
            tileColor = tileColor ?? ThemeUtilities.TileColor;
            if (MainActivity.LauncherSettings.IsWindows11Mode)
            {
                // Ignore selected tile bg color
                tileColor = Color.Transparent;
            }

            // Legacy Windows 10 mode uses square corners; other modes use the narrow radius.
            int radius = MainActivity.LauncherSettings.IsLegacyWindows10Mode ? 0 : MainActivity.DeviceConstants.NarrowRadius;

            this.SetRoundedViewColorAndRadius(tileColor, radius);
        }

        protected override void OnMenuItemClick(object sender, EventArgs e)
        {
            // The sender must be a PopupMenuItemControl, or the cast throws.
            var itemId = ((PopupMenuItemControl)sender).ItemId;
            if (Resource.Id.menu_untile_app == itemId)
            {
                // Unpin
                MainActivity.AppService.UnpinApps(new List<IAppUniqueInfo> { this });
            }
            else if (Resource.Id.tile_menu_movePositionUp == itemId)
            {
                // Move up
                MainActivity.AppService.MovePinnedAppUp(this);
            }
            else
            {
                base.OnMenuItemClick(sender, e);
            }
        }

        public override bool OnLongClick(View v)
        {
            try
            {
                // Recently used apps get the base menu instead of the tile menu.
                if (IsRecentlyUsedApp)
                {
                    return base.OnLongClick(v);
                }

                // A new menu is built on every long click and stored in the inherited menu field.
                menu = new IconizedMenu(MainActivity, this);
                menu.SetMenuItemClickedEventHandler(new EventHandler(OnMenuItemClick));
                menu.Inflate(Resource.Menu.tile_menu, PackageName);

                // Locked tiles keep the unpin item visible but disabled.
                if (MainActivity.LauncherSettings.LockTiledApps)
                {
                    menu.DisableMenuItem(Resource.Id.menu_untile_app);
                }

                if (MainActivity.AppService.IsAppPinned(this))
                {
                    menu.HideMenuItem(Resource.Id.menu_pin_app);
                }

                // Exactly one of add-to-desktop and go-to-desktop-location stays visible,
                // depending on whether the app is already on the desktop.
                if (MainActivity.AppService.IsAppOnDesktop(this))
                {
                    menu.HideMenuItem(Resource.Id.menu_add_to_desktop);
                }
                else
                {
                    menu.HideMenuItem(Resource.Id.menu_go_to_desktop_location);
                }

                // Renaming is hidden when labels are hidden.
                if (MainActivity.LauncherSettings.HidePinnedAppsLabel)
                {
                    menu.HideMenuItem(Resource.Id.menu_rename);
                }

                // For all dependent apps within a folder, few of the menu options are not to be shown (ie.Folders and Shortcuts)
                if (AppType == AppType.Folder || FileExplorerService.IsShortcut(AppType))
                {
                    // Add-to-desktop may already be hidden above; it is hidden again here for
                    // folders and shortcuts.
                    menu.HideMenuItem(Resource.Id.menu_add_to_desktop);
                    menu.HideMenuItem(Resource.Id.menu_hideAway);
                    menu.HideMenuItem(Resource.Id.menu_uninstall);
                    menu.HideMenuItem(Resource.Id.menu_change_icon);
                    menu.HideMenuItem(Resource.Id.menu_appInfo);
                    menu.HideMenuItem(Resource.Id.menu_share);
                }

                menu.Show();

                // Start DnD for Win11
                SafelyStartDragAndDrop();
            }
            catch
            { }

            // Outside the recently-used branch the long click is always reported as handled, even
            // when building the menu threw.
            return true;
        }

        public override bool OnDragEvent(DragEvent e)
        {
            switch (e.Action)
            {
                case DragAction.Drop:
                    // Drops are delegated with the flag false; every other drag action goes to the
                    // base handler.
                    return MainActivity.AppService.HandleViewDropForPinnedAppControl(e, this, false);
                default:
                    return base.OnDragEvent(e);
            }
        }
    }
}
