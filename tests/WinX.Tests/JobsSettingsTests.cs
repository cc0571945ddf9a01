/*
 * Drives the launcher's Personalize settings pages and the notification-centre panels on the
 * emulated device through text commands. Each setting is checked twice: in the live settings
 * object, and in what local storage loads back. Most tests reach their page through Open, which
 * goes home and then taps Start, Personalize and the page's ribbon button in that order. Toggles
 * are read first, flipped and checked, then flipped back. Tests end with Close or Done, so the
 * next test sharing the device starts from the desktop with the settings it found.
 */
using Com.TalmeRex.Launcher.WinX;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.Utility;
using StandIn;
using Xunit;

namespace WinX.Tests
{
    /// <summary>Jobs 47-55: the Personalize window's settings pages and the other panels.</summary>
    [Collection("device")]
    public class JobsSettingsTests
    {
        /// <summary>
        /// Injected by xUnit for the "device" collection, whose tests run one after another on the
        /// same device, so each test must leave windows and settings as it found them.
        /// </summary>
        private readonly DeviceFixture device;

        public JobsSettingsTests(DeviceFixture device) => this.device = device;

        private string Tap(string key)
        {
            // The answer goes through BackFromOtherApp, which matters for taps that open an
            // Android screen: the returned text still carries that screen's intent, which the act=
            // checks below read.
            string answer = device.BackFromOtherApp(device.Host.Execute("tap " + key));
            // A plain substring check on the whole answer, so a handler that throws fails the test
            // at this tap rather than at a later assertion.
            Assert.DoesNotContain("exception", answer);
            return answer;
        }

        /// <summary>Start, Personalize, then the page's ribbon button.</summary>
        private void Open(string page)
        {
            // Home first, so the Start button is on screen whatever the previous step left open;
            // each tap must answer "ok" or later taps would land on the wrong page.
            device.Home();
            Assert.StartsWith("ok", Tap("windowsFontIconButton"));
            Assert.StartsWith("ok", Tap("personalize_start_panel_button"));
            Assert.StartsWith("ok", Tap(page));
        }

        private void Close() => Tap("WindowTitleClose");

        /// <summary>Back to the desktop with no panel left open for the tests that follow.</summary>
        private void Done()
        {
            // Home can leave a panel such as search, the calendar or the notification centre up,
            // and the back key after it dismisses that panel.
            device.Home();
            device.Host.Key("back");
        }

        /// <summary>
        /// Reads the in-memory settings on the UI thread; comparing it with Saved, which reloads
        /// from storage, shows that a change was persisted and not only applied.
        /// </summary>
        private T Now<T>(Func<LauncherSettings, T> value) => device.Host.OnUi(() => value(device.Main.LauncherSettings));

        /// <summary>The settings as kept on the device (what the launcher reads after a restart).</summary>
        private T Saved<T>(Func<LauncherSettings, T> value) => device.Host.OnUi(() => value(device.Main.LocalStorageService.LoadLauncherSettings()));

        [Fact]
        public void SearchSettingsKeepTheQueryHideSuggestionsAndClearTheHistory()
        {
            Open("Search");
            // The starting values are captured so the test holds whichever way the toggles begin,
            // and so it can restore them at the end.
            bool keep = Now(s => s.KeepQueryText), hide = Now(s => s.HideSuggestions);
            Tap("Keep search text");
            Tap("Show suggestions");
            // Checked against storage: with keep false at the start, one tap must store true.
            Assert.Equal(!keep, Saved(s => s.KeepQueryText));
            Assert.Equal(!hide, Saved(s => s.HideSuggestions));
            // Open search, type, close, open again: the text survives only when KeepQueryText is
            // now on, that is when keep was false at the start.
            Tap("cortanaButton");
            device.Host.Type("seachViewTextView", "hello");
            Tap("cortanaButton");
            Tap("cortanaButton");
            Assert.Equal(!keep, device.Host.Dump().Contains("EditText \"hello\"")); // the search opens again with the text kept
            Open("Search");
            // A history entry is added first so the first clear has something to remove; the
            // second clear then reports that the history is already empty.
            device.Host.OnUi(() => { device.Main.LauncherAgnosticSettings.AddToSearchHistory("weather"); return 0; });
            Assert.Contains("search history cleared", Tap("Clear search history"));
            Assert.Empty(device.Host.OnUi(() => device.Main.LauncherAgnosticSettings.SearchHistory));
            Assert.Contains("already cleared", Tap("Clear search history"));
            // The second taps put both toggles back to their starting values.
            Tap("Keep search text");
            Tap("Show suggestions");
            Assert.Equal(keep, Saved(s => s.KeepQueryText));
            // Resize opens the search panel in its resize layout; Done dismisses it.
            Assert.StartsWith("ok", Tap("Resize search"));
            Assert.Contains("#searchViewLayout", device.Host.Dump());
            Done();
        }

        [Fact]
        public void WindowsAndGesturesSettingsChangeWhatHomeAndASwipeDo()
        {
            // Assumes the option starts off, so one tap must store true.
            Open("Windows");
            Tap("Close windows on Home");
            Assert.True(Saved(s => s.CloseWindowsOnHomeButtonPress));
            // With the option on, the windows are closed rather than minimised, so no window pegs
            // remain on the taskbar.
            device.Host.Key("home");
            device.Host.Key("home"); // a double press shows the desktop
            Assert.DoesNotContain("WindowPegControl", device.Host.Dump());
            Open("Windows");
            Tap("Close windows on Home");
            Assert.False(Saved(s => s.CloseWindowsOnHomeButtonPress));
            // With the option off again, the open Personalize window plus This PC make two
            // windows.
            device.Host.Tap("This PC"); // a second window
            device.Host.Execute("key escape");
            device.Host.Execute("key escape"); // Esc, Esc shows the desktop: the windows go down to their pegs
            string desktop = device.Host.Dump();
            Assert.Contains("WindowPegControl", desktop);
            Assert.DoesNotContain("PersonalizeView", desktop);
            Assert.DoesNotContain("FolderView", desktop);
            device.Host.Execute("key escape");
            device.Host.Execute("key escape"); // and again: both windows come back
            desktop = device.Host.Dump();
            Assert.Contains("PersonalizeView", desktop);
            Assert.Contains("FolderView", desktop);

            Open("Gestures");
            // Enables gestures, then picks the Search entry in the left swipe-up spinner; the
            // stored list is indexed by the motion's enum value.
            Tap("Enable gestures");
            Tap("leftSwipeUpGestureSpinner");
            Assert.StartsWith("ok", Tap("Search"));
            Assert.Equal(GestureAction.ShowCortanaSearch, Saved(s => s.SelectedGestures[(int)GestureMotion.LeftSwipeUp]));
            device.Home();
            Assert.StartsWith("ok", device.Host.Execute("swipe desktopViewPager up left")); // up from the left side of the desktop
            Assert.Contains("#searchViewLayout", device.Host.Dump());
            Open("Taskbar"); // swipes set to Show taskbar: up shows the hidden taskbar, down does not
            // Auto-hide is turned on, and the finally block turns it off through the settings
            // object, so a failing assertion does not leave a hidden taskbar for later tests.
            Tap("Hide taskbar automatically");
            try
            {
                // Gestures is tapped as a ribbon button inside the Personalize window that is
                // already open.
                Tap("Gestures");
                Tap("leftSwipeUpGestureSpinner");
                Tap("Show taskbar");
                Tap("leftSwipeDownGestureSpinner");
                Tap("Show taskbar");
                Close();
                bool TaskbarShown() => device.Host.Dump().Contains("#windows_taskbar_horizontal");
                // Polls up to 50 times at 100 ms, about 5 s, for the taskbar to hide once the
                // window closes, then fails if it still shows.
                for (int i = 0; i < 50 && TaskbarShown(); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.False(TaskbarShown());
                Assert.StartsWith("ok", device.Host.Execute("swipe desktopViewPager down left"));
                Assert.False(TaskbarShown());
                Assert.StartsWith("ok", device.Host.Execute("swipe desktopViewPager up left"));
                Assert.True(TaskbarShown());
            }
            finally
            {
                // Only the hide setting is reset here; the gesture choices are put back by the
                // taps that follow.
                device.Host.OnUi(() => { device.Main.LauncherSettings.UpdateHideTaskBarSetting(false); return 0; });
            }
            Open("Gestures");
            // Restores the left swipe actions, then turns gestures off again; the false check
            // assumes they started off.
            Tap("leftSwipeUpGestureSpinner");
            Tap("Open Start");
            Tap("leftSwipeDownGestureSpinner");
            Tap("Toggle left and right taskbars");
            Tap("Enable gestures");
            Assert.False(Saved(s => s.EnableGestures));

            Tap("Keyboard");
            // With the option on, the power menu's popup, the last one shown, must be focusable.
            Tap("Context menu from the keyboard");
            Assert.True(Saved(s => s.MakeContextMenuAccessible));
            Tap("windowsFontIconButton");
            Tap("power_start_panel_button");
            Assert.True(device.Host.OnUi(() => Android.Widget.PopupWindow.Showing.Last().Focusable)); // keys reach the menu
            device.Home();
            Open("Keyboard");
            // Tapped again so the option is off for later tests.
            Tap("Context menu from the keyboard");
            Assert.False(Saved(s => s.MakeContextMenuAccessible));
            Close();
        }

        [Fact]
        public void FileExplorerSettingsChangeTheGridTheRibbonAndTheShortcuts()
        {
            device.Home();
            Tap("This PC"); // This PC's folders are listed once, then kept
            Close();
            Open("File Explorer");
            // Sign-in is tested first; the typed account must show as a shortcut and replace the
            // add button, and signing out must reverse both.
            Tap("Add OneDrive account"); // the sign-in dialog refuses an empty name, takes a typed one
            Tap("Next");
            Assert.Contains("Enter a valid email address", device.Host.Dump());
            device.Host.Type("Username", "ada@example.com");
            Tap("Next");
            string signedIn = device.Host.Dump();
            Assert.Contains("#shortcutDescription \"ada@example.com\"", signedIn);
            Assert.DoesNotContain("Add OneDrive account", signedIn);
            Tap("Sign out");
            string signedOut = device.Host.Dump();
            Assert.DoesNotContain("ada@example.com", signedOut);
            Assert.Contains("Add OneDrive account", signedOut);
            // The column count must rise by one in storage and in the page's label, for example 3
            // becomes "Grid columns: 4"; the decrease tap brings it back to 3, as the final tuple
            // check confirms.
            int columns = Now(s => s.FileExplorerGridViewColumnCount);
            Tap("increaseGridViewColumnCount");
            Assert.Equal(columns + 1, Saved(s => s.FileExplorerGridViewColumnCount));
            Assert.Contains($"Grid columns: {columns + 1}", device.Host.Dump());
            Tap("decreaseGridViewColumnCount");
            bool ribbon = Now(s => s.HideFileExplorerRibbon), music = Now(s => s.HideAudioShortcut);
            Tap("Show ribbon");
            Tap("Music");
            // Both toggles are read back together from storage as one tuple.
            Assert.Equal((!ribbon, !music), Saved(s => (s.HideFileExplorerRibbon, s.HideAudioShortcut)));
            Close();
            Tap("This PC"); // switched with no This PC window open, the list follows at once
            // The audio shortcut shows when HideAudioShortcut is now false, which is when music
            // was true at the start.
            Assert.Equal(music, device.Host.Dump().Contains("desc=\"Audio folder\""));
            Close();
            Open("File Explorer");
            Tap("Show ribbon");
            Tap("Music");
            // Columns, ribbon and audio shortcut must all be back at their starting values.
            Assert.Equal((columns, ribbon, music), Saved(s => (s.FileExplorerGridViewColumnCount, s.HideFileExplorerRibbon, s.HideAudioShortcut)));
            // Assumes the FTP shortcut starts shown: the first tap hides it and the second shows
            // it again.
            Tap("FTP drive");
            Assert.True(Saved(s => s.HideFtpShortcut));
            Tap("FTP drive");
            Assert.False(Saved(s => s.HideFtpShortcut));
            Close();
        }

        [Fact]
        public void TimeSettingsSetTheWeekOpenDateSettingsAndResizeTheCalendarButEventsNeedPremium()
        {
            Open("Time");
            // The events option is gated, so the premium offer must appear in the tap's answer or
            // on screen, and the stored value must stay false.
            Assert.Contains("WinX Premium", device.Host.Execute("tap Show events in calendar") + device.Host.Dump());
            Assert.False(Saved(s => s.ShowEventsInCalendar));
            device.Host.Key("back");
            // After back, the row must still be unchecked; Single also fails if the label is on
            // more or fewer than one line.
            Assert.Contains("unchecked", device.Host.Dump().Split('\n').Single(l => l.Contains("Show events in calendar")));
            bool monday = Now(s => s.MondayAsFirstCalendarDay);
            Tap("Week starts on Monday");
            Assert.Equal(!monday, Saved(s => s.MondayAsFirstCalendarDay));
            // Second tap restores the week start.
            Tap("Week starts on Monday");
            // Opens Android's date settings, seen in the answer's intent action.
            Assert.Contains("act=android.settings.DATE_SETTINGS", Tap("Date and time settings"));
            Assert.StartsWith("ok", Tap("Resize calendar"));
            Assert.Contains("#timeViewLayout", device.Host.Dump());
            Done();
        }

        [Fact]
        public void NotificationSettingsHideTheEmptyCentreAndOpenAndroidsSettings()
        {
            Open("Notifications");
            bool hide = Now(s => s.HideNotificationCenterWhenEmpty);
            // Flipped and then flipped back, with only the stored value checked in between.
            Tap("Hide when there are no notifications");
            Assert.Equal(!hide, Saved(s => s.HideNotificationCenterWhenEmpty));
            Tap("Hide when there are no notifications");
            Assert.Contains("act=android.settings.APPLICATION_SETTINGS", Tap("App notification settings"));
            // Reopened because the previous tap left the launcher for another screen.
            Open("Notifications");
            Assert.Contains("act=android.settings.ACTION_NOTIFICATION_LISTENER_SETTINGS", Tap("Show notifications"));
            Open("Notifications"); // the launcher, paused for the other app, went home
            // Resize opens the notification centre in its resize layout; Done dismisses it.
            Assert.StartsWith("ok", Tap("Resize notification centre"));
            Assert.Contains("#quickActionViewLayout", device.Host.Dump());
            Done();
        }

        [Fact]
        public void MaintenanceBacksUpRestoresAndResetsTheSettings()
        {
            Open("Launcher");
            // The backup is written as a .bk file under the public Documents folder; that
            // directory is deleted at the end of the test.
            Assert.Contains("Settings backed up to", Tap("Back up settings"));
            string backup = Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments).AbsolutePath, "WinXSettingsBackup");
            Assert.NotEmpty(Directory.GetFiles(backup, "*.bk"));
            bool frozen = Now(s => s.FreezeAppLayout), still = Now(s => s.DisableAnimations);
            Tap("Freeze layout");
            Tap("Disable animations");
            Assert.Equal((!frozen, !still), Saved(s => (s.FreezeAppLayout, s.DisableAnimations)));
            // Holds both ways: if still was false, animations are now disabled, the animation is
            // null and the comparison gives false, which equals still.
            Assert.Equal(still, device.Host.OnUi(() => device.Main.SlideUpBottomAnimation != null));
            // The OneDrive option is gated behind the premium offer, which back dismisses.
            Assert.Contains("WinX Premium", Tap("Use OneDrive for backup") + device.Host.Dump());
            device.Host.Key("back");
            // The first tap asks Android for device admin rights; the second tap's answer is not
            // checked.
            Assert.Contains("act=android.app.action.ADD_DEVICE_ADMIN", Tap("Device administrator"));
            Tap("Device administrator");

            // Restore recreates the main activity, so a new instance must appear, carrying the
            // values backed up before the toggles were flipped.
            var before = device.Main;
            Tap("Restore settings");
            Tap("OK");
            Assert.NotSame(before, device.Main);
            Assert.Equal((frozen, still), Now(s => (s.FreezeAppLayout, s.DisableAnimations)));

            Open("Launcher");
            // Freeze layout is turned on if it is off, so that the reset has something to undo and
            // the false check proves the reset worked.
            if (!frozen)
            {
                Tap("Freeze layout");
            }
            Tap("Reset settings");
            Tap("OK");
            Assert.False(Now(s => s.FreezeAppLayout));
            // Removes the backups so later runs start with none.
            Directory.Delete(backup, true);
            Done();
        }

        [Fact]
        public void AppsSettingsUnhideAnAppAndResetARenamedLabel()
        {
            device.Home();
            // an install or removal by another test reloads the app list in the background first
            Assert.True(SpinWait.SpinUntil(() => device.Host.OnUi(() => device.Main.AppService.GetAllInstalledApps().Any(a => a.PackageName == "com.microsoft.office.outlook")), 10000));
            device.Host.OnUi(() =>
            {
                var apps = device.Main.AppService;
                // Gives one app a custom label and hides another, both through AppService on the
                // UI thread; OnUi needs a return value, hence the 0.
                apps.UpdateLabelOfCustomMetadata(apps.GetAllInstalledApps().Single(a => a.PackageName == "com.microsoft.office.outlook"), "Mail");
                apps.HideApp("com.whatsapp"); // reloads the app list in the background
                return 0;
            });
            Open("Apps");
            // The page must list the hidden app; unhiding it by long tap leaves the page empty.
            Assert.Contains("HiddenAppControl desc=\"WhatsApp\"", device.Host.Dump());
            Assert.StartsWith("ok", device.Host.Execute("longtap WhatsApp"));
            Tap("Unhide");
            Assert.False(device.Host.OnUi(() => device.Main.AppService.IsCurrentAppHidden("com.whatsapp")));
            Assert.Contains("There are no hidden apps", device.Host.Dump());

            Tap("Renamed apps");
            // Selects the renamed entry and resets all labels after confirming.
            Tap("checkBox1");
            Tap("Reset all");
            Tap("OK");
            // The label must be back to the package's own label, and the custom one gone from the
            // screen.
            Assert.Equal("Outlook", device.Host.OnUi(() => device.Main.AppService.GetAllInstalledApps().Single(a => a.PackageName == "com.microsoft.office.outlook").Label));
            Assert.DoesNotContain("\"Mail\"", device.Host.Dump());
            Close();
        }

        /// <summary>The dump's line of the Chrome icon's image on the desktop (with its bitmap's size and centre colour, where it shows one).</summary>
        private string ChromeIcon() => device.Host.Dump().Split('\n').SkipWhile(l => !l.Contains("DesktopAppControl desc=\"Chrome\"")).First(l => l.Contains("#icon4"));

        [Fact]
        public void IconPacksListTheInstalledOnesAndApplyingOneChangesTheIconsAfterARestart()
        {
            Open("Icons");
            string page = device.Host.Dump();
            // Exactly two radio buttons, the default and the one installed pack, with the pack
            // unselected at first.
            Assert.Equal(2, page.Split('\n').Count(l => l.Contains("RadioButton")));
            Assert.Contains("RadioButton \"Flat Icons\" unchecked", page);
            // Choosing Default while it is already in use stores an empty package and opens no
            // dialog, so no restart prompt.
            Tap("Default");
            Assert.Equal("", Saved(s => s.IconAppPackage));
            Assert.Empty(device.Host.OnUi(() => Device.OpenDialogs.ToList()));

            // Choosing the pack stores its package and shows the restart prompt; after OK the
            // desktop icon comes from the pack.
            Tap("Flat Icons");
            Assert.Equal("com.example.flaticons", Saved(s => s.IconAppPackage));
            Assert.Contains("\"Icons changes restart\"", device.Host.Dump());
            Tap("ok_button");
            Assert.Contains("bitmap 192x192 centre #ff1e88e5", ChromeIcon()); // the pack's drawable for Chrome

            Open("Icons");
            // Switching back prompts again, and after the restart the pack's colour is gone from
            // the icon.
            Tap("Default");
            Tap("ok_button");
            Assert.Equal("", Saved(s => s.IconAppPackage));
            Assert.DoesNotContain("#ff1e88e5", ChromeIcon());
            Done();
        }

        [Fact]
        public void DrivesLanguagesAboutAndHelpPanelsShowTheDevice()
        {
            // The storage tile shows free and total space, and tapping the drive opens a folder
            // window.
            Assert.Contains("2.50 GB free of 6.00 GB", QuickAction("Memory"));
            Tap("Internal memory (C:)");
            Assert.Contains("FolderView", device.Host.Dump());
            Close();
            Assert.Contains("\"English\"", QuickAction("Languages"));
            Assert.Contains("act=android.settings.LOCALE_SETTINGS", Tap("Language settings"));
            // Adds the Location tile, then opens it and checks each row.
            QuickAction("addQuickActionsButton");
            Tap("Location"); // one more tile, not in the default set
            string location = QuickAction("Location");
            foreach (string row in new[] { "Latitude: 52.52", "Longitude: 13.405", "Altitude: 34.00 m (111.55 ft)" })
            {
                Assert.Contains($"#shortcutDescription \"{row}\"", location); // device.json's location
            }
            // Edit mode is entered, the Location tile tapped and edit mode left, so the added tile
            // does not stay for later tests.
            QuickAction("editQuickActionsButton");
            Tap("Location");
            Tap("editQuickActionsButton");
            QuickAction("quickActionOptions");
            // The About page must list each of its link rows, and its help link opens the help
            // text.
            Tap("About");
            string about = device.Host.Dump();
            Assert.Contains("Device id:", about);
            foreach (string row in new[] { "Review and rate", "Share", "Help", "Uninstall launcher", "Administrator", "All apps", "Reddit", "Facebook" })
            {
                Assert.Contains($"#shortcutDescription \"{row}\"", about);
            }
            Tap("aboutPageView_help");
            Assert.Contains("How do I open the Start menu?", device.Host.Dump());
            Close();
            Done();
        }

        /// <summary>A tile (or button) of the notification centre, opened from its taskbar button.</summary>
        private string QuickAction(string key)
        {
            // Done first, so the taskbar button is reachable with no panel over it.
            Done();
            Tap("quickActionOptionsButton");
            Tap(key);
            return device.Host.Dump();
        }
    }
}
