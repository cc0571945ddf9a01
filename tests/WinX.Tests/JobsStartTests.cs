/*
 * Exercises the Start menu and the window manager on the emulated device: the A-to-Z app list,
 * pinned tiles, the power menu, the side buttons, and moving and switching windows. Taps and drags
 * go through the host's text commands, while helpers read views straight from the main activity on
 * the UI thread through Host.OnUi. OpenStart and CloseStart check visibility first because the
 * same button both opens and closes Start. Permissions and the interruption filter in
 * Device.Config are changed for single checks and then put back, so later tests find the device as
 * it was.
 */
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX;
using Com.TalmeRex.Launcher.WinX.Views;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Com.TalmeRex.Launcher.WinX.Utility;
using StandIn;
using Xunit;

namespace WinX.Tests
{
    /// <summary>Jobs 12-16: windows; the Start menu: app list, tiles, power menu, side buttons.</summary>
    [Collection("device")]
    public class JobsStartTests
    {
        /// <summary>
        /// Injected by xUnit for the "device" collection, shared in turn with the other test
        /// classes, so each test closes the windows it opened.
        /// </summary>
        private readonly DeviceFixture device;

        public JobsStartTests(DeviceFixture device) => this.device = device;

        /// <summary>A view of the Win10 Start panel (the Win11 one, not in use, has the same ids inside).</summary>
        private T View<T>(int id) where T : View => device.Host.OnUi(() => device.Main.FindViewById(Resource.Id.windowsStartMenuViewLayout).FindViewById<T>(id));

        /// <summary>
        /// A view that is missing counts as not shown.
        /// </summary>
        private bool Shown(int id) => device.Host.OnUi(() => View<View>(id)?.Visibility == ViewStates.Visible);

        private WindowsStartViewLayoutBase OpenStart()
        {
            // Taps only when Start is closed, since a tap would otherwise close it; on failure the
            // whole screen dump is the assertion message.
            if (!Shown(Resource.Id.windowsStartMenuViewLayout))
            {
                device.Host.Tap("windowsFontIconButton");
            }
            Assert.True(Shown(Resource.Id.windowsStartMenuViewLayout), device.Host.Dump());
            return View<WindowsStartViewLayoutBase>(Resource.Id.windowsStartMenuViewLayout);
        }

        /// <summary>Start closed again, for the tests that follow.</summary>
        private void CloseStart()
        {
            if (Shown(Resource.Id.windowsStartMenuViewLayout))
            {
                device.Host.Tap("windowsFontIconButton");
            }
        }

        /// <summary>
        /// Content descriptions of the pinned grid's children in child order, which the tests
        /// compare to spot moves, unpins and pins.
        /// </summary>
        private string[] Tiles(View start) => device.Host.OnUi(() =>
        {
            var grid = start.FindViewById<GridLayout>(Resource.Id.pinned_apps_grid);
            return Enumerable.Range(0, grid.ChildCount).Select(i => grid.GetChildAt(i).ContentDescription).ToArray();
        });

        /// <summary>A long tap on the Start panel's own control (tile or list entry) for the app.</summary>
        private void LongPress<T>(string label) where T : View =>
            Assert.StartsWith("ok", device.Host.Execute($"longtap {label} in {(typeof(T) == typeof(TiledAppControl) ? "pinned_apps_grid" : "app_list_view_layout")}"));

        /// <summary>
        /// Pre-order walk: the view itself, then each child's subtree in child order.
        /// </summary>
        private static IEnumerable<View> Descendants(View view) =>
            new[] { view }.Concat(view is ViewGroup g ? Enumerable.Range(0, g.ChildCount).SelectMany(i => Descendants(g.GetChildAt(i))) : Enumerable.Empty<View>());

        private string Power(string item)
        {
            OpenStart();
            device.Host.Tap("power_start_panel_button");
            // The item tap's answer goes through BackFromOtherApp, so items that open Android
            // settings still return their intent text.
            return device.BackFromOtherApp(device.Host.Tap(item));
        }

        /// <summary>
        /// Every window layout of the given type anywhere under the desktop view, in tree order.
        /// </summary>
        private WindowsViewLayout[] Windows(string type) => device.Host.OnUi(() =>
            Descendants(device.Main.FindViewById(Resource.Id.desktopView)).OfType<WindowsViewLayout>().Where(w => w.WindowType == type).ToArray());

        /// <summary>
        /// The last match in tree order, or null when there is none.
        /// </summary>
        private WindowsViewLayout Window(string type) => Windows(type).LastOrDefault();

        /// <summary>
        /// The lambda always returns true, so All visits every window and closes each; with none
        /// open it does nothing.
        /// </summary>
        private void Close(string type) => device.Host.OnUi(() => Windows(type).All(w => { w.CloseView(); return true; }));

        private void Grant(string permission, bool granted)
        {
            // Removed first, then added only when granted, so the list never holds the permission
            // twice.
            Device.Config.GrantedPermissions.Remove(permission);
            if (granted)
            {
                Device.Config.GrantedPermissions.Add(permission);
            }
        }

        [Fact]
        public void StartListsTheAppsAToZJumpsToALetterFiltersAndLaunches()
        {
            device.Home();
            OpenStart();
            var list = View<ExpandableListView>(Resource.Id.start_view_apps_list_view);
            string Header(int row) => device.Host.OnUi(() => (list.GetChildAt(row) as AppListHeader)?.FindViewById<TextView>(Resource.Id.labelId).Text);
            // The list must show an entry for the mail app, and every visible app control must
            // already have its icon.
            Assert.Contains("StartViewAppControl desc=\"Gmail", device.Host.Dump());
            Assert.True(device.Host.OnUi(() => Descendants(list).OfType<StartViewAppControl>().All(a => a.Icon != null))); // AQuery.ShouldDelay: not now, load

            // A section letter opens the letter grid; picking W closes it and selects the W
            // header.
            device.Host.Tap("G");
            Assert.True(Shown(Resource.Id.alphabet_grid_scrollview));
            device.Host.Tap("W");
            Assert.False(Shown(Resource.Id.alphabet_grid_scrollview));
            Assert.Equal("W", Header(device.Host.OnUi(() => list.SelectedItemPosition)));

            // Typing "ph" leaves one app row among the visible children; clearing the box brings
            // the full list back.
            device.Host.Type("start_view_apps_search_box", "ph");
            Assert.Equal(new[] { "Phone" }, device.Host.OnUi(() => Enumerable.Range(0, list.ChildCount).Select(list.GetChildAt).OfType<StartViewAppControl>().Select(a => a.ContentDescription).ToArray()));
            device.Host.Type("start_view_apps_search_box", "");

            // Launching the app puts a Recently used section at the top of the list.
            Assert.Contains("cmp=com.google.android.gm/", device.Host.Tap("Gmail"));
            device.Home();
            OpenStart();
            Assert.Equal("Recently used", Header(0));
            Assert.Contains("CustomFontTextView2 \"Recent\"", device.Host.Dump());

            // A new package adds a New apps section, and the dismiss button removes it again.
            Assert.StartsWith("ok", device.Host.Execute("install com.example.notes Notes"));
            Thread.Sleep(3500); // AppChangeReceiver gathers the broadcasts for 3 s
            device.Host.WaitIdle(10000);
            Assert.Equal("New apps", Header(0));
            Assert.Contains("CustomFontTextView2 \"New\"", device.Host.Dump());
            device.Host.Tap("dismissButton");
            Assert.Equal("Recently used", Header(0));
            // Uninstalled, with the same wait, so later tests see the original app set.
            Assert.StartsWith("ok", device.Host.Execute("uninstall com.example.notes"));
            Thread.Sleep(3500);
            device.Host.WaitIdle(10000);
            CloseStart();
        }

        [Fact]
        public void TilesMoveUpUnpinAndLockAndStartResizes()
        {
            device.Home();
            var start = OpenStart();
            var tiles = Tiles(start);
            string second = tiles[1];
            // Move up swaps the first two tiles.
            LongPress<TiledAppControl>(second);
            device.Host.Tap("Move up");
            Assert.Equal(new[] { second, tiles[0] }, Tiles(start).Take(2));

            // Unpin removes the tile, and pinning it again from the app list appends it at the
            // end.
            LongPress<TiledAppControl>(second);
            device.Host.Tap("Unpin from Start");
            Assert.DoesNotContain(second, Tiles(start));
            LongPress<StartViewAppControl>(second);
            device.Host.Tap("Pin to Start");
            Assert.Equal(second, Tiles(start).Last());

            // The user picture opens Personalize, whose Lock tiles option hides Start, hence the
            // reopen.
            device.Host.Tap("edit_userInfo");
            device.Host.Tap("Lock tiles");
            Assert.True(device.Host.OnUi(() => device.Main.LauncherSettings.LockTiledApps));
            start = OpenStart();
            // While locked, unpinning leaves the tile in place; the second Lock tiles tap unlocks
            // again.
            LongPress<TiledAppControl>(second);
            device.Host.Tap("Unpin from Start");
            Assert.Contains(second, Tiles(start));
            device.Host.Tap("Lock tiles");
            Assert.False(device.Host.OnUi(() => device.Main.LauncherSettings.LockTiledApps));

            // resize, from the Start panel and from Personalize > Start
            var settings = device.Host.OnUi(() => device.Main.LauncherSettings);
            // The width is captured so the resize dialog's right button can be shown to widen
            // Start.
            int width = device.Host.OnUi(() => settings.StartViewWidth);
            device.Host.Tap("resetStartPanelConfig");
            Assert.True(Shown(Resource.Id.windowsStartMenuViewLayout));
            device.Host.Tap("rightButton1");
            Assert.True(device.Host.OnUi(() => settings.StartViewWidth) > width);
            // Reset to default, then closing the dialog must leave no dialog open.
            device.Host.Tap("resetToDefaultButton2");
            device.Host.Tap("closeDialog1");
            Assert.Equal(0, device.Host.OnUi(() => Device.OpenDialogs.Count));
            OpenStart();
            device.Host.Tap("resize_start_panel_button");
            device.Host.Tap("downButton1");
            // Start's own resize button: down makes the height smaller than the default, and the
            // app list's layout height follows the stored value.
            Assert.True(device.Host.OnUi(() => settings.StartViewHeight < device.Main.DeviceConstants.StartViewDefaultHeight
                && start.FindViewById(Resource.Id.start_view_apps_list_view).LayoutParameters.Height == settings.StartViewHeight));
            device.Host.Tap("resetToDefaultButton2");
            device.Host.Tap("closeDialog1");
            Close("Personalize");
            CloseStart();
        }

        [Fact]
        public void PowerMenuLocksOpensSettingsTogglesDoNotDisturbHidesAndRestarts()
        {
            device.Home();
            // Without device admin, Lock shows a warning toast and opens the Personalize window.
            string answer = Power("Lock");
            Assert.Contains("toast: \"Device lock no admin warning\"", answer);
            Assert.NotNull(Window("Personalize"));
            Close("Personalize");
            Assert.Contains("act=android.settings.AIRPLANE_MODE_SETTINGS", Power("Airplane mode"));
            Assert.Contains("act=android.settings.HOME_SETTINGS", Power("Change default launcher"));

            const string policy = "android.permission.ACCESS_NOTIFICATION_POLICY";
            // The grant and the filter are saved so both can be restored after the checks.
            bool granted = device.Host.OnUi(() => Device.IsGranted(policy));
            int filter = Device.Config.InterruptionFilter;
            Grant(policy, false);
            // Without the permission, the item only opens the access settings and leaves the
            // filter unchanged; with it, the item sets the filter to 2.
            Assert.Contains("act=android.settings.NOTIFICATION_POLICY_ACCESS_SETTINGS", Power("Do not disturb"));
            Assert.Equal(filter, Device.Config.InterruptionFilter);
            Grant(policy, true);
            Power("Do not disturb");
            Assert.Equal(2, Device.Config.InterruptionFilter);
            Device.Config.InterruptionFilter = filter;
            Grant(policy, granted);

            // Hiding the desktop grid also closes Start.
            Power("Hide desktop grid");
            Assert.False(Shown(Resource.Id.windowsStartMenuViewLayout));

            var before = device.Main;
            // Restart recreates the main activity; WaitIdle allows up to 30 s before the new
            // instance is checked.
            Power("Restart launcher");
            device.Host.WaitIdle(30000);
            Assert.NotSame(before, device.Main);
            OpenStart();
            CloseStart();
        }

        [Fact]
        public void StartSideButtonsOpenPicturesPersonalizeSettingsUserAndTheSubscriptionDialog()
        {
            device.Home();
            const string media = "android.permission.ACCESS_MEDIA_LOCATION";
            bool granted = device.Host.OnUi(() => Device.IsGranted(media));
            // The permission is withheld so the first tap reports denial and raises Android's
            // permission dialog.
            Grant(media, false);
            OpenStart();
            Assert.Contains("Access to Recent images is denied", device.Host.Tap("images_start_panel_button"));
            Assert.Contains("the permission ACCESS_MEDIA_LOCATION?\"", device.Host.Dump()); // Android's permission dialog
            // Allow grants the permission in the device config.
            Assert.Equal("ok", device.Host.Tap("Allow"));
            Assert.True(device.Host.OnUi(() => Device.IsGranted(media)));
            Thread.Sleep(1200); // the window goes up a level a second after the toast
            device.Host.WaitIdle(5000);
            // Closes the folder window the first tap opened.
            Close("FolderView");
            OpenStart();
            // With the permission granted, the tap opens the Recent images folder with its
            // breadcrumb bar.
            Assert.DoesNotContain("denied", device.Host.Tap("images_start_panel_button"));
            Assert.Contains("BreadCrumbSegment", device.Host.Dump());
            Assert.Contains("\"Recent images\"", device.Host.Dump());
            Close("FolderView");
            Grant(media, granted);

            OpenStart();
            device.Host.Tap("hamburgerButton"); // the side buttons' labels unfold over the app list
            Assert.False(Shown(Resource.Id.app_list_view_layout));
            device.Host.Tap("hamburgerButton");
            Assert.True(Shown(Resource.Id.app_list_view_layout));
            // Personalize opens as a window and closes Start.
            device.Host.Tap("personalize_start_panel_button");
            Assert.NotNull(Window("Personalize"));
            Assert.False(Shown(Resource.Id.windowsStartMenuViewLayout));
            Close("Personalize");
            OpenStart();
            // The user picture opens Personalize on its Start settings page.
            device.Host.Tap("edit_userInfo");
            Assert.Contains("PersonalizeStartPanelSettings", device.Host.Dump());
            Close("Personalize");

            OpenStart();
            Assert.Contains("act=android.settings.SETTINGS", device.BackFromOtherApp(device.Host.Tap("settings_start_panel_button")));

            OpenStart();
            // The subscription button shows the payment control; Home dismisses it.
            device.Host.Tap("pay_star_panel_button");
            Assert.Contains("PaymentControl #paymentControl", device.Host.Dump());
            device.Home();
            CloseStart();
        }

        [Fact]
        public void WindowsOpenMaximizeSnapMoveResizeMinimizeSwitchAndClose()
        {
            device.Home();
            // Any leftover windows are closed so Personalize becomes the only window and the only
            // peg.
            Close("Personalize");
            Close("FolderView");
            OpenStart();
            device.Host.Tap("personalize_start_panel_button");
            var window = Window("Personalize");
            var manager = device.Host.OnUi(() => device.Main.WindowsManagerBase);
            var pegs = device.Host.OnUi(() => device.Main.FindViewById<ViewGroup>(Resource.Id.windows_taskbar_horizontal).FindViewById<ViewGroup>(Resource.Id.iconTray));
            // The Personalize window's stored location, read back after each move.
            WindowLocation Where() => device.Host.OnUi(() => device.Main.LauncherSettings.GetWindowViewLocation("Personalize").WindowLocation);
            (int X, int Y) Centre(View view) => device.Host.OnUi(() =>
            {
                int[] at = new int[2];
                view.GetLocationOnScreen(at);
                return ((int)(at[0] + view.Width / 2f), (int)(at[1] + view.Height / 2f)); // where the host's finger goes (RawX, RawY)
            });
            View Marker(int id) => device.Host.OnUi(() => Descendants(device.Main.FindViewById(Resource.Id.desktopView))
                .OfType<RoundedIcon>().First(m => (m.Parent == window || m.Parent is DesktopView) && (int)m.Tag == id)); // WindowsViewLayout's marker ids
            // The new window must be active and own the single taskbar peg.
            Assert.True(device.Host.OnUi(() => manager.IsActiveView(window) && pegs.ChildCount == 1));
            Assert.All(new[] { Resource.Id.WindowTitleOptions, Resource.Id.WindowTitleMinimize, Resource.Id.WindowTitleRevert, Resource.Id.WindowTitleClose },
                id => Assert.True(device.Host.OnUi(() => window.FindViewById(id).Width > 0))); // each shows its glyph

            // Revert toggles between maximised and the previous place.
            device.Host.Tap("WindowTitleRevert");
            Assert.Equal(WindowLocation.MaximizeToActiveDesktop, Where());
            device.Host.Tap("WindowTitleRevert");
            Assert.NotEqual(WindowLocation.MaximizeToActiveDesktop, Where());

            device.Host.Tap("WindowTitleOptions");
            device.Host.Tap("Snap");
            device.Host.Tap(device.Host.OnUi(() => Marker(3).FindViewById<TextView>(Resource.Id.iconTextViewId4).Text)); // the left-half snap marker
            Assert.Equal(WindowLocation.AlignedLeftFull, Where());

            // Dragging the header moves the window by the finger's offset: for example, a start of
            // (0, 0) with the finger going from (100, 50) to (400, 300) ends at (300, 250); it
            // also unsnaps the window to Default.
            var header = device.Host.OnUi(() => window.FindViewById(Resource.Id.leftSideView));
            var start = window.StartPosition;
            var (from, to) = (Centre(header), Centre(device.Host.OnUi(() => Descendants(device.Main.FindViewById(Resource.Id.desktopView)).OfType<DesktopAppControl>().First(a => a.ContentDescription == "Settings"))));
            Assert.StartsWith("ok", device.Host.Execute("drag leftSideView Settings")); // the header follows the finger to the icon
            Assert.Equal(WindowLocation.Default, Where());
            Assert.Equal((start.X + to.X - from.X, start.Y + to.Y - from.Y), (window.StartPosition.X, window.StartPosition.Y));

            device.Host.Tap("WindowTitleOptions");
            device.Host.Tap("Snap");
            // The resize marker's label names the drag source; the window's end corner must land
            // on the system tray's centre.
            string resize = device.Host.OnUi(() => Marker(0).FindViewById<TextView>(Resource.Id.iconTextViewId4).Text);
            var corner = Centre(device.Host.OnUi(() => device.Main.FindViewById(Resource.Id.systemTray)));
            Assert.StartsWith("ok", device.Host.Execute($"drag {resize} systemTray")); // the resize marker to the taskbar's system tray
            Assert.Equal(corner, (window.EndPosition.X, window.EndPosition.Y));

            // Minimise, then a tap on the peg must restore the window and make it active.
            device.Host.Tap("WindowTitleMinimize");
            Assert.True(device.Host.OnUi(() => manager.IsViewMinimized(window)));
            device.Host.Tap("windowPegIcon");
            device.Host.WaitIdle(5000);
            Assert.True(device.Host.OnUi(() => !manager.IsViewMinimized(window) && manager.IsActiveView(window)));

            OpenStart();
            const string media = "android.permission.ACCESS_MEDIA_LOCATION";
            bool granted = Device.IsGranted(media);
            // The permission is granted only for this tap, and the folder window it opens takes
            // focus and a second peg.
            Grant(media, true);
            device.Host.Tap("images_start_panel_button");
            Grant(media, granted);
            Assert.False(device.Host.OnUi(() => manager.IsActiveView(window)));
            Assert.Equal(2, device.Host.OnUi(() => pegs.ChildCount));
            Assert.StartsWith("ok", device.Host.Execute("tap windowPegIcon#1")); // the first of the two pegs: the Personalize window's
            device.Host.WaitIdle(5000);
            Assert.True(device.Host.OnUi(() => manager.IsActiveView(window)));

            // Ctrl+H opens the help window, which becomes active with a third peg.
            Assert.StartsWith("ok", device.Host.Execute("key ctrl+h"));
            Assert.True(device.Host.OnUi(() => manager.IsActiveView(Window("HelpPage")) && pegs.ChildCount == 3));
            device.Host.Tap("WindowTitleClose"); // Help's, over the picture folder's at the same place
            device.Host.WaitIdle(5000);
            Assert.Null(Window("HelpPage"));
            Assert.NotNull(Window("FolderView"));

            // Passing the window makes the tap hit the Personalize window's own close button.
            device.Host.Tap("WindowTitleClose", false, window);
            device.Host.WaitIdle(5000);
            Assert.Null(Window("Personalize"));
            // Only the folder window's peg remains, and the folder window is then closed for later
            // tests.
            Assert.Equal(1, device.Host.OnUi(() => pegs.ChildCount));
            Close("FolderView");
            CloseStart();
        }
    }
}
