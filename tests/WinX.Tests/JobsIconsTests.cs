/*
 * Drives the launcher on a shared device through the host's text commands (tap, long tap, type,
 * drag, key, dump) and checks results two ways: in the screen dump, and by reading launcher views
 * and services on the UI thread. Every read goes through OnUi. Icons are found by walking the
 * whole decor-view tree and matching labels. Each test undoes what it changed, such as pins,
 * desktop icons, hidden apps, settings and the wallpaper host, because every test in the "device"
 * collection runs against the same device and launcher.
 */
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using StandIn;
using Xunit;

namespace WinX.Tests
{
    /// <summary>Jobs 7-11: icon context menu, arranging and dragging, widgets, wallpaper refresh, notification badges.</summary>
    [Collection("device")]
    public class JobsIconsTests
    {
        /// <summary>
        /// The same fixture instance is injected into every test of the collection, so state one
        /// test leaves behind is what the next one starts from.
        /// </summary>
        private readonly DeviceFixture device;

        public JobsIconsTests(DeviceFixture device) => this.device = device;

        /// <summary>
        /// Runs the function on the UI thread through the host and returns its result; view and
        /// service state is only read this way.
        /// </summary>
        private T OnUi<T>(Func<T> function) => device.Host.OnUi(function);

        /// <summary>
        /// Walks the tree with Views and builds the list inside one UI call, so the tree cannot
        /// change partway through the walk; the order is depth-first, parents before children.
        /// </summary>
        private List<T> All<T>() where T : View => OnUi(() => Views(device.Main.Window.DecorView).OfType<T>().ToList());

        /// <summary>
        /// Returns the first desktop icon whose label matches exactly, or null when there is none.
        /// Each label is read in its own UI call.
        /// </summary>
        private DesktopAppControl DesktopIcon(string label) => All<DesktopAppControl>().FirstOrDefault(a => OnUi(() => a.Label) == label);

        /// <summary>A long tap on a desktop icon (by its label): its menu opens.</summary>
        private void LongPress(DesktopAppControl icon) => Assert.StartsWith("ok", device.Host.Execute("longtap " + OnUi(() => icon.Label)));

        /// <summary>A long tap on an app of the Start list: its menu opens (the drag it starts ends where it began).</summary>
        private StartViewAppControl LongPressInStart(string label)
        {
            // The long tap names the app by its label, so the Start list has to be open for the
            // row to be found.
            OpenStart();
            Assert.StartsWith("ok", device.Host.Execute("longtap " + label));
            // First throws when no Start row has this label, so a missing app fails here rather
            // than later with a null.
            return All<StartViewAppControl>().First(a => OnUi(() => a.Label) == label);
        }

        private void OpenStart()
        {
            // The Start button is tapped only when no Start row shows in the dump.
            if (!device.Host.Dump().Contains("StartViewAppControl"))
            {
                device.Host.Tap("windowsFontIconButton");
            }
        }

        [Fact]
        public void DesktopIconMenuPinsRenamesOpensAppInfoAndUninstallAndEndsChangeIconAtThePurchaseCheck()
        {
            device.Home();
            DesktopAppControl chrome = DesktopIcon("Chrome");
            LongPress(chrome);
            string menu = device.Host.Dump();
            Assert.Contains("#menuLabel \"Remove from desktop\"", menu);
            Assert.Contains("#menuLabel \"Align or resize\"", menu);
            // Pinning is exercised only when Chrome starts unpinned, so a pin that already existed
            // is never removed. The test's own pin is undone through the service, and the menu is
            // long-pressed open again for Rename.
            bool wasPinned = OnUi(() => device.Main.AppService.IsAppPinned(chrome));
            if (!wasPinned)
            {
                Assert.Equal("ok", device.Host.Tap("Pin to taskbar"));
                Assert.True(OnUi(() => device.Main.AppService.IsAppPinned(chrome)));
                Assert.Contains(All<PinnedAppControl>(), p => OnUi(() => p.PackageName) == "com.android.chrome");
                OnUi(() => { device.Main.AppService.UnpinApps(new[] { chrome }, fromTaskBar: true); return 0; });
                LongPress(chrome);
            }

            // The label goes to "Browser" and back, so later tests still find the icon as
            // "Chrome". Both asserts read the same chrome object, which shows that the rename
            // updates the existing view.
            device.Host.Tap("Rename");
            device.Host.Type("editText1", "Browser");
            device.Host.Key("enter");
            Assert.Equal("Browser", OnUi(() => chrome.Label));
            LongPress(chrome);
            device.Host.Tap("Rename");
            device.Host.Type("editText1", "Chrome");
            device.Host.Key("enter");
            Assert.Equal("Chrome", OnUi(() => chrome.Label));

            LongPress(chrome);
            // The host's reply to the tap logs the launched intent. The test checks its action and
            // package, and BackFromOtherApp returns to the launcher. The menu is reopened before
            // each item because a tap closes it.
            Assert.Contains("launched: Intent { act=android.settings.APPLICATION_DETAILS_SETTINGS dat=package:com.android.chrome", device.BackFromOtherApp(device.Host.Tap("App info")));
            LongPress(chrome);
            Assert.Contains("launched: Intent { act=android.intent.action.UNINSTALL_PACKAGE dat=package:com.android.chrome", device.BackFromOtherApp(device.Host.Tap("Uninstall")));
            LongPress(chrome);
            device.Host.Tap("Change icon");
            // With no subscription, Change icon ends at the subscription message instead of
            // changing anything.
            Assert.Contains("Subscription expired or missing", device.Host.Dump());
        }

        [Fact]
        public void StartListMenuAddsToDesktopHidesAndTheDesktopMenuRemoves()
        {
            device.Home();
            LongPressInStart("Clock");
            Assert.Equal("ok", device.Host.Tap("Add to desktop"));
            DesktopAppControl clock = DesktopIcon("Clock");
            Assert.NotNull(clock);

            device.Home();
            // This long tap uses the view found just after adding, which is the icon the Remove
            // item acts on; afterwards the label lookup must return null.
            LongPress(clock);
            device.Host.Tap("Remove from desktop");
            Assert.Null(DesktopIcon("Clock"));

            LongPressInStart("Clock");
            device.Host.Tap("Hide");
            // Hidden state is checked by package name. The app is unhidden straight away through
            // the service so Clock remains available to the other tests.
            Assert.True(OnUi(() => device.Main.AppService.IsCurrentAppHidden("com.google.android.deskclock")));
            OnUi(() => { device.Main.AppService.UnhideApp("com.google.android.deskclock"); return 0; });
        }

        [Fact]
        public void DraggingFromStartAddsToTheDesktopAndPinsToTheTaskbar()
        {
            device.Home();
            OpenStart();
            // The drag command takes a source label and a target view id. The icon appears on the
            // desktop, and the service removes it again using the Start row of the same app.
            Assert.StartsWith("ok", device.Host.Execute("drag Phone desktopViewPager"));
            Assert.NotNull(DesktopIcon("Phone"));
            StartViewAppControl phone = All<StartViewAppControl>().First(a => OnUi(() => a.Label) == "Phone");
            OnUi(() => { device.Main.AppService.RemoveAppsFromDesktopView(new[] { phone }); return 0; });

            OpenStart();
            Assert.StartsWith("ok", device.Host.Execute("drag \"Flat Icons\" windows_taskbar_horizontal")); // a name with a space, quoted
            StartViewAppControl icons = All<StartViewAppControl>().First(a => OnUi(() => a.Label) == "Flat Icons");
            // The pin is checked through the Start row of the dragged app, so the drop onto the
            // taskbar view is what pinned it.
            Assert.True(OnUi(() => device.Main.AppService.IsAppPinned(icons)));

            OnUi(() =>
            {
                device.Main.AppService.UnpinApps(new[] { icons }, fromTaskBar: true);
                device.Main.AppService.RemoveAppsFromDesktopView(new[] { phone });
                return 0;
            });
        }

        [Fact]
        public void AlignOrResizeDialogGrowsAndShrinksADesktopIconAndTheMenuMovesItBetweenDesktops()
        {
            device.Home();
            DesktopAppControl chrome = DesktopIcon("Chrome");
            LongPress(chrome);
            device.Host.Tap("Align or resize");
            // ResizeControl in the dump shows the dialog is open. One tap on upButton2 takes both
            // spans from 1x1 to 2x2, and GetDesktopApps shows the new height was stored as well as
            // drawn. downButton2 takes it back to 1x1.
            Assert.Contains("ResizeControl", device.Host.Dump());
            device.Host.Tap("upButton2");
            Assert.Equal((2, 2), OnUi(() => (chrome.SpanX, chrome.SpanY)));
            Assert.Contains(OnUi(() => device.Main.AppService.GetDesktopApps()), a => a.PackageName == "com.android.chrome" && a.SpanY == 2);
            device.Host.Tap("downButton2");
            Assert.Equal((1, 1), OnUi(() => (chrome.SpanX, chrome.SpanY)));
            device.Host.Tap("closeDialog2");
            Assert.DoesNotContain("ResizeControl", device.Host.Dump());

            // The grid cell is recorded before the move. Coming back to desktop 0 must put the
            // icon on the same cell, so the round trip keeps its position.
            var cell = OnUi(() => (chrome.GridX, chrome.GridY));
            LongPress(chrome);
            device.Host.Tap("Move to next desktop");
            Assert.Equal(1, OnUi(() => chrome.DesktopId));
            LongPress(chrome);
            device.Host.Tap("Move to previous desktop");
            Assert.Equal((0, cell), OnUi(() => (chrome.DesktopId, (chrome.GridX, chrome.GridY))));
        }

        [Fact]
        public void WidgetsPickerAddsAWidgetToTheDesktop()
        {
            device.Home();
            // A long tap on the empty pager opens the desktop menu, which holds Widgets.
            device.Host.Tap("desktopViewPager", longTap: true);
            device.Host.Tap("Widgets");
            Assert.Contains("#label \"Chrome search\"", device.Host.Dump());
            // The host's answer to tapping Clock logs the bind intent. The following "answer ok"
            // gives the permission the bind dialog asks for.
            Assert.Contains("launched: Intent { act=android.appwidget.action.APPWIDGET_BIND", device.Host.Tap("Clock"));
            Assert.StartsWith("ok", device.Host.Execute("answer ok")); // the user allows the launcher to bind it
            // The last widget-type control in tree order is taken as the one just added. Its host
            // view's provider class confirms the clock provider was bound, and the widget is
            // removed afterwards.
            DesktopAppControl widget = All<DesktopAppControl>().LastOrDefault(a => OnUi(() => a.AppType) == AppType.Widget);
            Assert.NotNull(widget);
            Assert.Equal("com.android.alarmclock.DigitalAppWidgetProvider", OnUi(() => ((Android.Appwidget.AppWidgetHostView)widget.WidgetHostView).AppWidgetInfo.Provider.ClassName));
            OnUi(() => { device.Main.AppService.RemoveAppsFromDesktopView(new[] { widget }); return 0; });
        }

        [Fact]
        public void AnotherAppsNotificationBadgesItsIconOnTheDesktopTheTaskbarAndItsTile()
        {
            device.Home();
            const string messages = "com.google.android.apps.messaging";
            StartViewAppControl start = null;
            // Messages is placed on the desktop, the taskbar and the Start tiles. Every menu item
            // needs a new long tap, and start ends up as the Messages Start row, which the cleanup
            // uses.
            foreach (string item in new[] { "Add to desktop", "Pin to taskbar", "Pin to Start" })
            {
                start = LongPressInStart("Messages");
                device.Host.Tap(item);
            }
            // The count is taken first because notifications left over from earlier tests may
            // already count, so only an increase of one is expected.
            int before = OnUi(() => device.Main.NotificationDataList.GetBadgeCount(messages));

            var notification = new NotificationConfig { Package = messages, Id = 42, Title = "Anna Berg", Text = "See you at 8" };
            Device.PostNotification(notification);
            int badges = before + 1;
            Until(() => OnUi(() => device.Main.NotificationDataList.GetBadgeCount(messages)) == badges); // the listener gathers what is posted for 3 s
            // The same count must show on all three controls: the desktop icon, the taskbar pin
            // and the tile.
            Assert.Equal((badges, badges, badges), OnUi(() => (All<DesktopAppControl>().First(a => a.PackageName == messages).BadgeCount,
                All<PinnedAppControl>().First(p => p.PackageName == messages).BadgeCount, All<TiledAppControl>().First(a => a.PackageName == messages).BadgeCount)));

            OnUi(() =>
            {
                // The notification is cancelled through the listener service running on the
                // device, using a key built from the package and the id 42 posted above.
                Device.RunningServices.OfType<Android.Service.Notification.NotificationListenerService>().First()
                    .CancelNotifications(new[] { $"0|{messages}|42|null|10000" });
                device.Main.AppService.UnpinApps(new[] { start }, fromTaskBar: true);
                device.Main.AppService.RemoveAppsFromDesktopView(new[] { start });
                return 0;
            });
            // After the cancel, the count returns to its starting value. The tile, still pinned to
            // Start, shows that value before it is unpinned last.
            Until(() => OnUi(() => device.Main.NotificationDataList.GetBadgeCount(messages)) == before);
            Assert.Equal(before, OnUi(() => All<TiledAppControl>().First(a => a.PackageName == messages).BadgeCount));
            OnUi(() => { device.Main.AppService.UnpinApps(new[] { start }, fromTaskBar: false); return 0; });
        }

        [Fact]
        public void DailyBingWallpaperIsRefreshedFromItsHostOnReturnAndGivesTheThemeColourAndAnUnreachableHostEndsInAToast()
        {
            device.Home();
            var settings = device.Main.LauncherSettings;
            // Everything this test changes is saved here and put back in the finally block,
            // including the static host address.
            var (type, takeTheme, themeColor, daily, bingHost) = OnUi(() => (settings.DesktopBackgroundType, settings.TakeWallpaperTheme, settings.ThemeColor, settings.ChangeBingWallpaperDaily, WinXWallpaperService.BingHost));
            var bing = new System.Net.HttpListener();
            // A free loopback port is used so the local listener never clashes with a port already
            // in use.
            int port = FreePort();
            bing.Prefixes.Add($"http://127.0.0.1:{port}/");
            bing.Start();
            new Thread(() => Serve(bing)) { IsBackground = true }.Start(); // not on the pool, whose work the device waits for
            // Pointing the service at the local listener makes every archive query and picture
            // download come from Serve.
            WinXWallpaperService.BingHost = $"http://127.0.0.1:{port}";
            try
            {
                OnUi(() =>
                {
                    settings.UpdateTakeWallpaperThemeSetting(true);
                    settings.SetBackgroundWallpaper(DesktopBackgroundType.BingWallpaper, false);
                    settings.UpdateChangeBingWallpaperDailySetting(true);
                    settings.UpdateBingWallpaperSettings(DateTime.UtcNow.AddDays(-1), "Yesterday", null); // the next one is due
                    // Opening another activity sends the launcher to the background, so the Home
                    // key then brings it back, and that return is when the due refresh runs.
                    device.Main.StartActivity(new Android.Content.Intent(device.Main, typeof(FullScreenVideoViewActivity)));
                    return 0;
                });
                device.Host.Key("home"); // back on the launcher, it refreshes what is due
                Until(() => OnUi(() => settings.BingWallpaperTitle) == "Tiny");
                // The next change time is the served start date plus one day, e.g. today at 08:00
                // UTC leads to tomorrow at 08:00. The archive is asked for with the device locale
                // as the market.
                Assert.Equal(("Tiny", BingStart.AddDays(1)), OnUi(() => (settings.BingWallpaperTitle, settings.BingWallpaperToChangeAtDateTimeUtc)));
                Assert.Equal(Device.Config.Locale, bingMarket);
                // Taking the theme from the wallpaper is switched on, so the theme colour becomes
                // the served picture's single colour.
                Assert.Equal("#3366CC", OnUi(() => settings.ThemeColor));
                Assert.Contains("\nwallpaper still 2x2 centre #ff3366cc", device.Host.Dump()); // the picture is the wallpaper

                // Once the listener is stopped, the next load cannot reach the host. Counting
                // existing copies of the error text first makes the check depend only on the toast
                // this load shows.
                bing.Stop();
                string error = OnUi(() => device.Main.GetString(Resource.String.err_can_not_change_wallpaper_from_bing));
                int errors = Toast.Shown.Count(t => t == error);
                OnUi(() => { settings.SetBackgroundWallpaper(DesktopBackgroundType.BingWallpaper); return 0; });
                Until(() => Toast.Shown.Count(t => t == error) > errors);
                // Exactly one new error toast is expected, so a retry that toasts twice also
                // fails.
                Assert.Equal(errors + 1, Toast.Shown.Count(t => t == error));
            }
            finally
            {
                // The finally block always runs, so the host and settings are restored even when
                // an assertion above fails. The theme colour is written back with the current
                // time.
                bing.Close();
                WinXWallpaperService.BingHost = bingHost;
                OnUi(() =>
                {
                    settings.SetBackgroundWallpaper(type, false);
                    settings.UpdateChangeBingWallpaperDailySetting(daily);
                    settings.UpdateTakeWallpaperThemeSetting(takeTheme);
                    settings.SetThemeColorSetting(themeColor, DateTime.UtcNow);
                    return 0;
                });
            }
        }

        /// <summary>
        /// Checks the condition up to 100 times, 100 ms apart, for about 10 s. It does not report a
        /// timeout, so the assertion that follows is what fails. It then waits for the device to go
        /// idle, with 10000 as the limit.
        /// </summary>
        private void Until(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            device.Host.WaitIdle(10000);
        }

        /// <summary>
        /// Binding to port 0 makes the system choose a free loopback port. The port is read and
        /// released so the HttpListener can take it.
        /// </summary>
        private static int FreePort()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>The start of the served image's day, and the market the archive was last asked for.</summary>
        private static readonly DateTime BingStart = DateTime.UtcNow.Date.AddHours(8);
        /// <summary>
        /// Set on the server thread each time an archive query arrives, and read by the test after
        /// the refresh.
        /// </summary>
        private static string bingMarket;

        /// <summary>Answers as Bing's image archive does, with a picture of one colour.</summary>
        private static void Serve(System.Net.HttpListener bing)
        {
            // GetContext throws HttpListenerException once the listener is stopped or closed, and
            // that ends the loop and the thread.
            while (bing.IsListening)
            {
                System.Net.HttpListenerContext context;
                try
                {
                    context = bing.GetContext();
                }
                catch (System.Net.HttpListenerException)
                {
                    return;
                }
                byte[] body;
                // An archive query receives JSON with one image that starts at BingStart, has the
                // title "Tiny" and a relative url on this host. Any other path is taken as the
                // picture download.
                if (context.Request.Url.AbsolutePath.Contains("HPImageArchive"))
                {
                    bingMarket = context.Request.QueryString["mkt"];
                    body = System.Text.Encoding.UTF8.GetBytes("{\"images\":[{\"startdate\":\"" + BingStart.ToString("yyyyMMdd") + "\",\"fullstartdate\":\"" + BingStart.ToString("yyyyMMddHHmm")
                        + "\",\"url\":\"/th?id=tiny_1920x1080.jpg&pid=hp\",\"urlbase\":\"/th?id=tiny\",\"copyright\":\"(c) test\",\"title\":\"Tiny\"}]}");
                }
                else
                {
                    // A 2x2 PNG filled with one colour. The dump check for "2x2 centre" and the
                    // theme colour both come from this picture.
                    var picture = Android.Graphics.Bitmap.CreateBitmap(2, 2, Android.Graphics.Bitmap.Config.Argb8888);
                    picture.EraseColor(unchecked((int)0xFF3366CC));
                    var png = new MemoryStream();
                    picture.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, png);
                    body = png.ToArray();
                }
                context.Response.OutputStream.Write(body);
                // Closing the response sends it, so each request is answered fully before the next
                // GetContext.
                context.Response.Close();
            }
        }

        /// <summary>
        /// Lazily yields the root and then each child's subtree in order, which gives a depth-first
        /// walk with parents first.
        /// </summary>
        private static IEnumerable<View> Views(View root)
        {
            yield return root;
            if (root is ViewGroup group)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    foreach (View view in Views(group.GetChildAt(i)))
                    {
                        yield return view;
                    }
                }
            }
        }
    }
}
