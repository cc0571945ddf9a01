/*
 * Drives the launcher's taskbar end to end on a shared device. Each test taps views by id, label
 * or content description through the fixture's host, then reads either the view dump or the string
 * a tap returns (the intents it started, or a toast). It checks both the launcher's views and the
 * device configuration that the taps change. Settings, permissions and device state a test alters
 * are put back in a finally block, because every test shares one launcher and device through the
 * "device" collection. Open is the usual entry point: it returns to the desktop and closes any
 * panel before tapping a taskbar button, and Until polls a UI-thread condition for effects that
 * arrive later.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using StandIn;
using Xunit;

namespace WinX.Tests
{
    /// <summary>Section D: the taskbar and the tray's panels, driven from MainActivity's taskbar.</summary>
    [Collection("device")]
    public class JobsTaskbarTests
    {
        /// <summary>
        /// Platform permission and feature names; WithGrant and the Bluetooth test add them to the
        /// device configuration and remove them again.
        /// </summary>
        private const string WriteContacts = "android.permission.WRITE_CONTACTS";
        private const string Bluetooth = "android.hardware.bluetooth";
        private const string PolicyAccess = "android.permission.ACCESS_NOTIFICATION_POLICY";
        private const string WriteSettings = "android.permission.WRITE_SETTINGS";
        /// <summary>
        /// Injected by xUnit for the "device" collection, so this class shares one fixture with the
        /// collection's other classes, and those tests do not run in parallel with these.
        /// </summary>
        private readonly DeviceFixture device;

        public JobsTaskbarTests(DeviceFixture device) => this.device = device;

        /// <summary>
        /// Pins two apps from the start menu, checks launch and reordering, then unpins both. Every
        /// check compares with the tray captured at the start, so the test holds whatever apps were
        /// already pinned.
        /// </summary>
        [Fact]
        public void AppsPinnedToTheTaskbarLaunchMoveAndUnpin()
        {
            Open("windowsFontIconButton");
            // The tray's labels in child order, captured before pinning; the final assert requires
            // the tray to be back to exactly this list.
            var before = TrayApps();
            foreach (string app in new[] { "Gmail", "Outlook" })
            {
                LongTap(app);
                device.Host.Tap("Pin to taskbar");
            }
            // Back closes the start menu, so TrayApps reads the desktop taskbar. Pins append in
            // tap order: Gmail, then Outlook.
            device.Host.Key("back");
            Assert.Equal(before.Append("Gmail").Append("Outlook"), TrayApps());
            // Taps by content description rather than label, since a badge count can be part of
            // it; the returned text must name Gmail's component as the launched activity.
            Assert.Contains("cmp=com.google.android.gm/", device.Host.Tap(TrayApp("Gmail")));
            device.Home();
            LongTap(TrayApp("Outlook"));
            // Outlook is last, so moving it left swaps it with Gmail; the expected list reverses
            // the two appended names.
            device.Host.Tap("Move left");
            Assert.Equal(before.Append("Outlook").Append("Gmail"), TrayApps());
            foreach (string app in new[] { "Gmail", "Outlook" })
            {
                LongTap(TrayApp(app));
                device.Host.Tap("Unpin from taskbar");
            }
            Assert.Equal(before, TrayApps());
        }

        /// <summary>
        /// Turns on recent apps on the taskbar, launches an app so it appears there unpinned, and
        /// removes it through its long-tap menu. The finally block turns the setting off even when
        /// an assert fails.
        /// </summary>
        [Fact]
        public void RecentAppsShowOnTheTaskbarWhenSetAndCanBeRemoved()
        {
            device.Home();
            var settings = device.Host.OnUi(() => device.Main.LauncherSettings);
            device.Host.OnUi(() => { settings.UpdateShowRecentAppsOnTaskbarSetting(true); return 0; });
            try
            {
                Open("windowsFontIconButton");
                device.Host.Tap("WhatsApp");
                device.Home();
                Assert.Contains("WhatsApp", TrayApps());
                LongTap(TrayApp("WhatsApp"));
                // The quotes make this match the menu item's exact text in the dump: a recent,
                // unpinned app must not offer unpinning.
                Assert.DoesNotContain("\"Unpin from taskbar\"", device.Host.Dump());
                device.Host.Tap("Remove from recent");
                Assert.DoesNotContain("WhatsApp", TrayApps());
            }
            finally
            {
                device.Host.OnUi(() => { settings.UpdateShowRecentAppsOnTaskbarSetting(false); return 0; });
            }
        }

        /// <summary>
        /// Checks the clock and Wi-Fi tray text first, then auto-hide and the swipe gesture that
        /// moves the taskbar between the bottom and the right side. The gesture list is copied
        /// beforehand so the finally block can restore it, together with auto-hide off and the
        /// bottom position.
        /// </summary>
        [Fact]
        public void TaskbarAutoHidesShowsOnHomeAndTogglesVerticalWithTheClockAndTrayRefreshed()
        {
            device.Home();
            device.Host.Key("back"); // no panel open: the taskbar stays while one is
            var settings = device.Host.OnUi(() => device.Main.LauncherSettings);
            var horizontal = device.Host.OnUi(() => device.Main.FindViewById(Resource.Id.windows_taskbar_horizontal));
            var vertical = device.Host.OnUi(() => device.Main.FindViewById(Resource.Id.windows_taskbar_vertical));
            string clock = device.Host.OnUi(() => device.Main.FindViewById<TextView>(Resource.Id.DateTimeArea).Text);
            var now = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, Device.Config.TimeZone); // the device's zone's time
            // The clock shows "HH:mm" over "MM/dd/yyyy", split by CRLF. The current minute and the
            // one before are both accepted, because the minute can turn between reading the view
            // and computing now. For example, a 09:59 reading taken just as the device reaches
            // 10:00 still passes.
            Assert.Contains(clock, new[] { now.AddMinutes(-1), now }.Select(t => t.ToString("HH:mm\r\nMM/dd/yyyy")));
            // The Wi-Fi tray text is filled in asynchronously, so this polls until it has any
            // text.
            Assert.True(Until(() => device.Main.FindViewById<TextView>(Resource.Id.wifiButton).Text.Length > 0));
            var gestures = settings.SelectedGestures.ToList();
            try
            {
                device.Host.OnUi(() => { settings.UpdateHideTaskBarSetting(true); return 0; });
                // Read right after the update without polling: turning auto-hide on hides the
                // horizontal taskbar in the same UI-thread call.
                Assert.Equal(ViewStates.Gone, horizontal.Visibility);
                device.Home();
                // Home shows the hidden taskbar again; Until then waits, for about 5 s at most,
                // for it to hide on its own.
                Assert.Equal(ViewStates.Visible, horizontal.Visibility);
                Assert.True(Until(() => horizontal.Visibility == ViewStates.Gone));
                Assert.StartsWith("ok", device.Host.Execute("key escape")); // Esc, the Windows key, shows it as home does
                Assert.Contains("#windows_taskbar_horizontal", device.Host.Dump());
                device.Host.OnUi(() => { settings.UpdateHideTaskBarSetting(false); return 0; });
                device.Host.OnUi(() =>
                {
                    // Maps the swipe up from the right edge to the vertical taskbar, then calls
                    // the keyboard service's handler directly instead of performing a real swipe.
                    settings.UpdateSelectedGestures(GestureMotion.SwipeUpFromRight, GestureAction.ExtendTaskBarVertical);
                    device.Main.KeyboardService.OnSwipeUpFromRight();
                    return 0;
                });
                // One tuple assert: the horizontal bar is gone, the vertical one is shown, and the
                // stored position is Right.
                Assert.Equal((ViewStates.Gone, ViewStates.Visible, TaskbarPosition.Right), (horizontal.Visibility, vertical.Visibility, settings.CurrentTaskbarPosition));
                device.Host.OnUi(() =>
                {
                    // Remapping the same gesture to the horizontal action and firing it again must
                    // undo the previous step and store Bottom.
                    settings.UpdateSelectedGestures(GestureMotion.SwipeUpFromRight, GestureAction.ExtendTaskBarHorizontal);
                    device.Main.KeyboardService.OnSwipeUpFromRight();
                    return 0;
                });
                Assert.Equal((ViewStates.Visible, ViewStates.Gone, TaskbarPosition.Bottom), (horizontal.Visibility, vertical.Visibility, settings.CurrentTaskbarPosition));
            }
            finally
            {
                device.Host.OnUi(() =>
                {
                    settings.UpdateHideTaskBarSetting(false);
                    settings.SetSelectedGestures(gestures);
                    settings.UpdateCurrentTaskbarPosition(TaskbarPosition.Bottom);
                    return 0;
                });
            }
        }

        /// <summary>
        /// A custom start icon swaps the font-glyph start button for an image button. The finally
        /// block clears the icon, and the assert after it checks that the glyph button returns.
        /// </summary>
        [Fact]
        public void CustomStartIconReplacesTheStartGlyphAndOpensStart()
        {
            device.Home();
            var settings = device.Host.OnUi(() => device.Main.LauncherSettings);
            try
            {
                // Any bitmap counts as a custom icon here; a blank 32 by 32 ARGB one is enough.
                device.Host.OnUi(() => { settings.SetWindowsStartButtonIcon(Bitmap.CreateBitmap(32, 32, Bitmap.Config.Argb8888)); return 0; });
                string dump = device.Host.Dump();
                Assert.Contains("#windowsIconButton", dump);
                Assert.DoesNotContain("#windowsFontIconButton", dump);
                // Back before tapping, so no open panel covers the start button.
                device.Host.Key("back");
                device.Host.Tap("windowsIconButton");
                Assert.Contains("#windowsStartMenuViewLayout", device.Host.Dump());
            }
            finally
            {
                device.Host.OnUi(() => { settings.SetWindowsStartButtonIcon(null); return 0; });
            }
            Assert.Contains("#windowsFontIconButton", device.Host.Dump());
        }

        /// <summary>
        /// Opens the clock panel from the taskbar's date and time area. It checks the time view,
        /// the long date and the calendar, then that tapping the date opens the device calendar and
        /// that the settings button shows the peg control.
        /// </summary>
        [Fact]
        public void ClockPanelShowsTimeDateAndMonth()
        {
            Open("DateTimeArea");
            string dump = device.Host.Dump();
            Assert.Contains("TimeViewLayout #timeViewLayout", dump);
            // The expected text uses the test host's local date in "dddd, MMMM d, yyyy" form, for
            // example "Friday, March 7, 2025".
            Assert.Contains($"#dateView \"{DateTime.Now:dddd, MMMM d, yyyy}\"", dump);
            Assert.Contains("SfCalendar", dump);
            Assert.Contains("act=android.intent.action.VIEW dat=content://com.android.calendar/time/", device.Host.Tap("dateView"));
            Open("DateTimeArea");
            device.Host.Tap("dateSettingsButton");
            Assert.Contains("WindowPegControl", device.Host.Dump());
        }

        /// <summary>
        /// The first open, without notification-policy access, only sends the user to the access
        /// settings. With the grant, the panel works: the Media bar mirrors the Music stream, the
        /// radios set the ringer mode, and the Do not disturb item toggles the interruption filter.
        /// </summary>
        [Fact]
        public void VolumePanelAsksForDndAccessThenSetsRingerModeDndAndStreamVolumes()
        {
            Assert.Contains("act=android.settings.NOTIFICATION_POLICY_ACCESS_SETTINGS", Open("volumeButton"));
            var audio = Device.Config.Audio;
            // The starting Ring and Music volumes; the normal-mode check and the final restore
            // compare against these.
            int ring = audio.Volumes["Ring"], music = audio.Volumes["Music"];
            WithGrant(PolicyAccess, () =>
            {
                Open("volumeButton");
                Assert.Equal((music, audio.MaxVolumes["Music"]), device.Host.OnUi(() => (Bar("Media").Progress, Bar("Media").Max)));
                device.Host.Tap("silentRadio");
                // Ringer mode 0 is the platform's silent mode; the Ringer bar has to drop to 0
                // with it.
                Assert.True(Until(() => audio.RingerMode == 0 && Bar("Ringer").Progress == 0));
                Thread.Sleep(1300); // the app sets silent 4 times, 300 ms apart
                device.Host.Tap("normalRadio");
                // Mode 2 is normal; the Ringer bar returns to the Ring volume saved before the
                // test.
                Assert.True(Until(() => audio.RingerMode == 2 && Bar("Ringer").Progress == ring));
                device.Host.Tap("Do not disturb");
                // Filter 1 is the platform's "all" filter. The first tap has to leave it, and the
                // second tap has to bring it back.
                Assert.NotEqual(1, Device.Config.InterruptionFilter);
                device.Host.Tap("Do not disturb");
                Assert.Equal(1, Device.Config.InterruptionFilter);
                // Setting the bar's progress is enough to change the Music stream volume, with no
                // tap; the next line restores the saved value.
                device.Host.OnUi(() => Bar("Media").Progress = 3);
                Assert.Equal(3, audio.Volumes["Music"]);
                device.Host.OnUi(() => Bar("Media").Progress = music);
            });
        }

        /// <summary>
        /// Every network in the device's Wi-Fi configuration must appear by SSID, with one secured
        /// connected entry and one open entry. Each settings action is checked on a freshly opened
        /// panel, because launching settings closes it.
        /// </summary>
        [Fact]
        public void WifiPanelListsScannedNetworksAndOpensWifiAndAirplaneSettings()
        {
            Open("wifiButton");
            string dump = device.Host.Dump();
            foreach (var network in Device.Config.Wifi.Networks)
            {
                Assert.Contains($"#wifiConnectionNameText \"{network.Ssid}\"", dump);
            }
            Assert.Contains("#wifiConnectionSubText \"Connected, Secured\"", dump);
            Assert.Contains("#wifiConnectionSubText \"Open\"", dump);
            // Tapping a network reveals its Connect action. Connect opens Wi-Fi settings and
            // closes the panel, as the dump check that follows shows.
            device.Host.Tap("Neighbour-5G");
            Assert.Contains("act=android.settings.WIFI_SETTINGS", device.Host.Tap("Connect"));
            Assert.DoesNotContain("#wifiViewLayout", device.Host.Dump());
            Open("wifiButton");
            Assert.Contains("act=android.settings.panel.action.WIFI", device.Host.Tap("wirelessButton"));
            Open("wifiButton");
            Assert.Contains("act=android.settings.AIRPLANE_MODE_SETTINGS", device.Host.Tap("AirplaneModeButton"));
        }

        /// <summary>
        /// Forces charging at a set level and checks the battery panel's texts and its
        /// display-settings action. The finally block restores the charging flag and the original
        /// level.
        /// </summary>
        [Fact]
        public void BatteryPanelShowsLevelStateAndBrightnessAndOpensTheirSettings()
        {
            device.Home();
            int level = Device.Config.BatteryLevel;
            device.Host.OnUi(() => Device.Config.Charging = true);
            device.Host.OnUi(() => Device.Config.BatteryLevel = 57); // 0.57 * 100 is 56.99...
            try
            {
                Open("batteryButton");
                string dump = device.Host.Dump();
                Assert.Contains("#batteryPercentView \"57%\"", dump);
                Assert.Contains("#chargingView \"Charging\"", dump);
                // The expected brightness percent uses integer division over 255, so it truncates:
                // a stored 160 gives 16000 / 255 = 62.
                int brightness = int.Parse(Device.Config.SystemSettings["screen_brightness"]) * 100 / 255;
                Assert.Contains($"#textViewId1 \"{brightness}%\"", dump);
                Assert.Contains("act=android.settings.DISPLAY_SETTINGS", device.Host.Tap("brightnessButton"));
            }
            finally
            {
                device.Host.OnUi(() => Device.Config.Charging = false);
                device.Host.OnUi(() => Device.Config.BatteryLevel = level);
            }
        }

        /// <summary>
        /// Works on the device's contacts with write access granted. It checks listing, the
        /// favourites filter, search, opening and adding, then stars and deletes one contact. The
        /// list copied first is what the finally block puts back.
        /// </summary>
        [Fact]
        public void ContactsPanelListsFiltersStarsViewsAndDeletesTheDevicesContacts()
        {
            var contacts = Device.Config.Contacts.ToList();
            WithGrant(WriteContacts, () =>
            {
                try
                {
                    Open("contactsButton");
                    string dump = device.Host.Dump();
                    Assert.All(contacts, c => Assert.Contains($"ContactAppControl desc=\"{c.Name}\"", dump));
                    device.Host.Tap("favoriteContactsButton");
                    dump = device.Host.Dump();
                    // With the favourites filter on, each contact must appear exactly when it is
                    // starred, so one assert covers both shown and hidden contacts.
                    Assert.All(contacts, c => Assert.Equal(c.Starred, dump.Contains($"desc=\"{c.Name}\"")));
                    // The second tap turns the filter off again before searching.
                    device.Host.Tap("favoriteContactsButton");
                    // The search "kim" must keep the matching contact and drop the others.
                    device.Host.Type("searchContacts", "kim");
                    Assert.DoesNotContain("desc=\"Anna Berg\"", device.Host.Dump());
                    Assert.Contains("desc=\"David Kim\"", device.Host.Dump());
                    Assert.Contains("act=android.intent.action.VIEW dat=content://com.android.contacts/contacts/lookup/0r4-david/4", device.Host.Tap("David Kim"));
                    Open("contactsButton");
                    Assert.Contains("act=android.intent.action.INSERT", device.Host.Tap("addNewContactButton"));
                    Open("contactsButton");
                    LongTap("Ben Okafor");
                    device.Host.Tap("Add to favourites");
                    Assert.True(Device.Config.Contacts.Single(c => c.Name == "Ben Okafor").Starred);
                    LongTap("Ben Okafor");
                    device.Host.Tap("Delete");
                    // Deletion asks for confirmation; only after ok must the contact be gone from
                    // both the device and the panel.
                    device.Host.Tap("ok_button");
                    Assert.DoesNotContain(Device.Config.Contacts, c => c.Name == "Ben Okafor");
                    Assert.DoesNotContain("desc=\"Ben Okafor\"", device.Host.Dump());
                }
                finally
                {
                    // Clears the star set during the test on the saved list's entry, then restores
                    // that list as the device's contacts, bringing back the deleted one.
                    device.Host.OnUi(() => (contacts.Single(c => c.Name == "Ben Okafor").Starred, Device.Config.Contacts) = (false, contacts));
                }
            });
        }

        /// <summary>
        /// The cell button is absent until its setting is on. Once shown, its panel shows the
        /// device's operator name, which arrives asynchronously, and its signal button opens
        /// airplane-mode settings.
        /// </summary>
        [Fact]
        public void CellPanelShowsTheOperatorWhenItsButtonIsOn()
        {
            device.Home();
            var settings = device.Host.OnUi(() => device.Main.LauncherSettings);
            Assert.DoesNotContain("#cellButton", device.Host.Dump());
            device.Host.OnUi(() => { settings.UpdateShowCellSignalButtonSetting(true); return 0; });
            try
            {
                Open("cellButton");
                Assert.True(Until(() => device.Main.FindViewById<TextView>(Resource.Id.networkOperatorNameTextView).Text == Device.Config.Phone.Operator));
                Assert.Contains("act=android.settings.AIRPLANE_MODE_SETTINGS", device.Host.Tap("signalStengthButton"));
            }
            finally
            {
                device.Host.OnUi(() => { settings.UpdateShowCellSignalButtonSetting(false); return 0; });
            }
        }

        /// <summary>
        /// Waits for the Gmail notification to reach the launcher's dictionary, then checks the
        /// action button, opening through the content intent, reposting and dismissing. The finally
        /// block reposts anything still missing and waits for it to be collected again.
        /// </summary>
        [Fact]
        public void NotificationCentreListsNotificationsOpensTheirAppAndDismissesThem()
        {
            device.Home();
            const string gmail = "com.google.android.gm";
            var data = device.Host.OnUi(() => device.Main.NotificationDataList);
            var posted = Device.Config.Notifications.Where(n => n.Package == gmail).ToList();
            Assert.True(Until(() => data.NotificationDictionary.ContainsKey(gmail))); // the listener collects 3 s after a post
            try
            {
                Open("quickActionOptionsButton");
                Assert.Contains("#contentLabel1 \"Ben Okafor : Lunch on Friday?\"", device.Host.Dump());
                // Opening the centre marks its notifications as read.
                Assert.False(data.UnreadNotifications);
                Assert.Contains("act=android.intent.action.SENDTO dat=mailto:ben@example.com", device.Host.Tap("Reply")); // its action button
                Open("quickActionOptionsButton");
                Assert.Contains("act=android.intent.action.VIEW dat=content://gmail-ls/conversations/1 typ= cmp=com.google.android.gm/", device.Host.Tap("appNameLabel1")); // its content intent
                Assert.True(Until(() => !data.NotificationDictionary.ContainsKey(gmail))); // opened, it leaves the list
                // Opening removed the notification, so the saved Gmail ones are posted again
                // before the dismiss check.
                device.Host.OnUi(() => { posted.ForEach(Device.PostNotification); return 0; });
                Assert.True(Until(() => data.NotificationDictionary.ContainsKey(gmail)));
                Open("quickActionOptionsButton");
                device.Host.Tap("closeButton1");
                // Read without polling: dismissing removes the entry from the launcher's
                // dictionary at once, and the notification from the device too.
                Assert.False(data.NotificationDictionary.ContainsKey(gmail));
                Assert.DoesNotContain(Device.Config.Notifications, n => n.Package == gmail);
                Assert.DoesNotContain("Lunch on Friday?", device.Host.Dump());
            }
            finally
            {
                device.Host.OnUi(() => { posted.Where(n => !Device.Config.Notifications.Contains(n)).ToList().ForEach(Device.PostNotification); return 0; });
                Assert.True(Until(() => data.NotificationDictionary.ContainsKey(gmail)));
            }
        }

        /// <summary>
        /// Checks the notification centre's quick action tiles: the default set, Memory, Brightness
        /// and Do not disturb, then editing, persistence across a launcher restart, the About page,
        /// and hiding an empty centre. The finally block restores the saved tile list, brightness,
        /// posted notifications and the hide setting.
        /// </summary>
        [Fact]
        public void QuickActionsRunAreEditedAndKeptAndTheEmptyCentreStaysClosedWhenSet()
        {
            device.Home();
            var selected = device.Host.OnUi(() => device.Main.LauncherSettings.SelectedQuickActions.ToList());
            var posted = Device.Config.Notifications.ToList();
            string brightness = Device.Config.SystemSettings["screen_brightness"];
            try
            {
                Open("quickActionOptionsButton");
                string dump = device.Host.Dump();
                // Each default tile must be present; NFC must be absent until it is added below.
                foreach (string tile in new[] { "Auto brightness", "Bluetooth", "Brightness", "Cellular", "Contacts", "Do not disturb", "Flashlight", "Languages", "Memory", "Mobile data", "Switch launcher" })
                {
                    Assert.Contains($"#textViewId1 \"{tile}\"", dump);
                }
                Assert.DoesNotContain("\"NFC\"", dump);
                device.Host.Tap("Memory");
                Assert.Contains("MemoryViewLayout #memoryView", device.Host.Dump());
                Assert.Contains("#memoryUsageInfo \"2.50 GB free of 6.00 GB\"", device.Host.Dump());

                WithGrant(WriteSettings, () =>
                {
                    var steps = new List<string>();
                    // Each tap moves brightness one step through a cycle. The panel is reopened
                    // every time, and the stored value is recorded after each tap.
                    for (int i = 0; i < 4; i++)
                    {
                        Open("quickActionOptionsButton");
                        device.Host.Tap("Brightness");
                        steps.Add(Device.Config.SystemSettings["screen_brightness"]);
                    }
                    // Each step is a percent of 255, truncated: 75 % is 191.25, so 191; 100 % is
                    // 255; 25 % is 63.75, so 63; 50 % is 127.5, so 127.
                    Assert.Equal(new[] { "191", "255", "63", "127" }, steps); // from 160 (62 %): 75, 100, 25, 50 % of 255
                });

                WithGrant(PolicyAccess, () =>
                {
                    Open("quickActionOptionsButton");
                    device.Host.Tap("Do not disturb");
                    // Filter 2 is the platform's priority-only filter; the second tap goes back to
                    // 1, "all".
                    Assert.Equal(2, Device.Config.InterruptionFilter);
                    device.Host.Tap("Do not disturb");
                    Assert.Equal(1, Device.Config.InterruptionFilter);
                });

                Open("quickActionOptionsButton");
                device.Host.Tap("editQuickActionsButton");
                // In edit mode the edit button reads "Done"; tapping a tile then removes it, and
                // tapping the button again leaves edit mode.
                Assert.Contains("#editQuickActionsButton \"Done\"", device.Host.Dump());
                device.Host.Tap("Flashlight");
                device.Host.Tap("editQuickActionsButton");
                device.Host.Tap("addQuickActionsButton");
                device.Host.Tap("NFC");
                // The saved tile list must be the original with one id removed and another
                // appended at the end. It is read back from local storage, so the edit has to have
                // been persisted and not only held in memory.
                var expected = selected.Where(a => a != 7).Append(12).ToList();
                Assert.Equal(expected, device.Host.OnUi(() => device.Main.LocalStorageService.LoadLauncherSettings().SelectedQuickActions));
                Assert.Contains("toast: \"The action could not be completed\"", device.Host.Tap("NFC")); // the device's settings have no NFC page

                var before = device.Main;
                device.Home();
                device.Host.Tap("windowsFontIconButton");
                device.Host.Tap("power_start_panel_button");
                // Restarts the launcher from the start menu's power panel. Main is captured first,
                // so NotSame proves a new activity replaced it.
                device.Host.Tap("Restart launcher");
                device.Host.WaitIdle(30000);
                Assert.NotSame(before, device.Main);
                // Concatenates the tap's output and the dump, so both asserts look at one text.
                dump = Open("quickActionOptionsButton") + device.Host.Dump();
                Assert.Contains("#textViewId1 \"NFC\"", dump);
                Assert.DoesNotContain("\"Flashlight\"", dump);

                device.Host.Tap("quickActionOptions");
                device.Host.Tap("About");
                Assert.Contains("AboutPageView #aboutPageView", device.Host.Dump());

                // With this setting on and the centre emptied by "Clear all", the taskbar button
                // must no longer open the centre.
                device.Host.OnUi(() => { device.Main.LauncherSettings.UpdateHideNotificationCenterWhenEmptySetting(true); return 0; });
                Assert.True(Until(() => !device.Main.NotificationDataList.IsNotificationListEmpty));
                Open("quickActionOptionsButton");
                device.Host.Tap("Clear all");
                Assert.True(device.Host.OnUi(() => device.Main.NotificationDataList.IsNotificationListEmpty));
                Assert.Empty(Device.Config.Notifications);
                Open("quickActionOptionsButton");
                Assert.DoesNotContain("#quickActionViewLayout", device.Host.Dump());
            }
            finally
            {
                device.Host.OnUi(() =>
                {
                    device.Main.LauncherSettings.UpdateHideNotificationCenterWhenEmptySetting(false);
                    device.Main.LauncherSettings.SetSelectedQuickActions(selected);
                    Device.Config.SystemSettings["screen_brightness"] = brightness;
                    posted.Where(n => !Device.Config.Notifications.Contains(n)).ToList().ForEach(Device.PostNotification);
                    return 0;
                });
                // Waits until every saved notification's package is back in the new launcher's
                // dictionary, so later tests find them collected.
                Assert.True(Until(() => posted.All(n => device.Main.NotificationDataList.NotificationDictionary.ContainsKey(n.Package))));
                device.Home();
            }
        }

        /// <summary>
        /// With the collapse setting on, the tray buttons move behind an expand button. Choosing
        /// Wi-Fi there opens the Wi-Fi panel and closes the collapsed tray. The setting's name is
        /// used as the settings class spells it.
        /// </summary>
        [Fact]
        public void CollapsedTrayOpensTheTrayPanels()
        {
            device.Home();
            var settings = device.Host.OnUi(() => device.Main.LauncherSettings);
            device.Host.OnUi(() => { settings.UpdateCollpaseSystemTraySetting(true); return 0; });
            try
            {
                Assert.DoesNotContain("#wifiButton", device.Host.Dump());
                Open("showHiddenTrayButtons");
                Assert.Contains("CollapsedTrayView #collapsedTrayViewLayout", device.Host.Dump());
                device.Host.Tap("btnWifi");
                string dump = device.Host.Dump();
                Assert.Contains("WifiViewLayout #wifiViewLayout", dump);
                Assert.DoesNotContain("#collapsedTrayViewLayout", dump);
            }
            finally
            {
                device.Host.OnUi(() => { settings.UpdateCollpaseSystemTraySetting(false); return 0; });
            }
        }

        /// <summary>
        /// Turning the setting on without the Bluetooth feature shows no button. The setting is
        /// switched off and on again after the feature is added, so it takes effect with the
        /// feature present. The finally block turns it off and removes the feature.
        /// </summary>
        [Fact]
        public void BluetoothButtonShowsOnlyOnADeviceWithBluetoothAndOpensItsSettings()
        {
            device.Home();
            var settings = device.Host.OnUi(() => device.Main.LauncherSettings);
            device.Host.OnUi(() => { settings.UpdateShowBluetoothButtonSetting(true); return 0; });
            Assert.DoesNotContain("#bluetoothButton", device.Host.Dump());
            device.Host.OnUi(() => { settings.UpdateShowBluetoothButtonSetting(false); Device.Config.Features.Add(Bluetooth); return 0; });
            try
            {
                device.Host.OnUi(() => { settings.UpdateShowBluetoothButtonSetting(true); return 0; });
                Assert.Contains("act=android.settings.BLUETOOTH_SETTINGS", Open("bluetoothButton"));
            }
            finally
            {
                // The lambda returns Remove's result, which gives OnUi its value.
                device.Host.OnUi(() => { settings.UpdateShowBluetoothButtonSetting(false); return Device.Config.Features.Remove(Bluetooth); });
            }
        }

        /// <summary>A panel's taskbar button tapped on the desktop, with no panel open (back closes the one open).</summary>
        private string Open(string button)
        {
            // Home, then back: whatever panel was open is closed, so the tap opens the requested
            // one instead of closing it. The tap's output is returned for intent or toast checks.
            device.Home();
            device.Host.Key("back");
            return device.Host.Tap(button);
        }

        /// <summary>A long tap: the finger's release ends the drag an app icon's long press starts.</summary>
        private void LongTap(string key) => device.Host.Tap(key, true);

        /// <summary>
        /// Casts every child of the apps tray to a pinned app control, so the tray must hold only
        /// such controls; the list keeps the tray's left-to-right order.
        /// </summary>
        private List<PinnedAppControl> TrayControls() => device.Host.OnUi(() =>
        {
            var tray = device.Main.FindViewById<LinearLayout>(Resource.Id.appsTray);
            return Enumerable.Range(0, tray.ChildCount).Select(i => (PinnedAppControl)tray.GetChildAt(i)).ToList();
        });

        /// <summary>
        /// The tray's labels, read on the UI thread, in tray order.
        /// </summary>
        private List<string> TrayApps() => device.Host.OnUi(() => TrayControls().Select(c => c.Label).ToList());

        /// <summary>What a tap finds a taskbar app by: its content description (its label, and its badge count if it has one).</summary>
        private string TrayApp(string label) => device.Host.OnUi(() => TrayControls().Single(c => c.Label == label).ContentDescription);

        /// <summary>
        /// Finds the volume row whose label matches and returns its seek bar. It returns null when
        /// no row of the volume panel has that label.
        /// </summary>
        private SeekBar Bar(string label) => device.Host.OnUi(() =>
        {
            var layout = device.Main.FindViewById<LinearLayout>(Resource.Id.innerVolumeLayout);
            for (int i = 0; i < layout.ChildCount; i++)
            {
                if (layout.GetChildAt(i).FindViewById<TextView>(Resource.Id.volumeLabel).Text == label)
                {
                    return layout.GetChildAt(i).FindViewById<SeekBar>(Resource.Id.volumeBar);
                }
            }
            return null;
        });

        /// <summary>
        /// Adds the permission to the device's granted set for the body only; finally removes it
        /// even when an assert in the body fails.
        /// </summary>
        private void WithGrant(string permission, Action body)
        {
            device.Host.OnUi(() => { Device.Config.GrantedPermissions.Add(permission); return 0; });
            try
            {
                body();
            }
            finally
            {
                device.Host.OnUi(() => Device.Config.GrantedPermissions.Remove(permission));
            }
        }

        /// <summary>
        /// Checks the condition on the UI thread up to 50 times, 100 ms apart, about 5 s in all. It
        /// returns one last evaluation, so a condition that comes true during the final sleep still
        /// passes.
        /// </summary>
        private bool Until(Func<bool> condition)
        {
            for (int i = 0; i < 50 && !device.Host.OnUi(condition); i++)
            {
                Thread.Sleep(100);
            }
            return device.Host.OnUi(condition);
        }
    }
}
