/*
 * Runs end-to-end tests of the launcher's desktop on the one booted device. Text commands to
 * Host.Execute act as the user would (tap, longtap, swipe, key, type, answer) and reply with what
 * followed: ok, error, toasts or launched intents. Host.Dump gives the screen's views as text, and
 * Host.OnUi runs a lambda on the device's UI thread to read or change launcher state directly. The
 * device and the launcher's state carry over from test to test, so each test begins with
 * device.Home() and undoes what it adds (icons, folders, settings, open windows).
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using AndroidX.ViewPager.Widget;
using System.Reflection;
using Com.TalmeRex.Launcher.WinX;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using StandIn;
using Xunit;

namespace WinX.Tests
{
    /// <summary>
    /// Joining the "device" collection makes xunit pass in the single DeviceFixture and run these
    /// tests one at a time with the other device tests.
    /// </summary>
    [Collection("device")]
    public class JobsDesktopTests
    {
        private readonly DeviceFixture device;

        public JobsDesktopTests(DeviceFixture device) => this.device = device;

        /// <summary>
        /// Views are fetched through OnUi on every access, because Android views belong to the UI
        /// thread.
        /// </summary>
        private DesktopView Desktop => device.Host.OnUi(() => device.Main.FindViewById<DesktopView>(Resource.Id.desktopView));

        private ViewPager Pager => device.Host.OnUi(() => device.Main.FindViewById<ViewPager>(Resource.Id.desktopViewPager));

        /// <summary>
        /// Searches the desktop's whole view tree for the first app control with this label. Tests
        /// use the null result to check that an icon is gone.
        /// </summary>
        private DesktopAppControl Icon(string label) => device.Host.OnUi(() => Views(Desktop).OfType<DesktopAppControl>().FirstOrDefault(a => a.Label == label));

        /// <summary>
        /// The loop body is empty: each Execute in the condition closes one window. The loop stops
        /// once the command answers with an error because no close button is left.
        /// </summary>
        private void CloseWindows()
        {
            while (!device.Host.Execute("tap WindowTitleClose").StartsWith("error"))
            {
            }
        }

        /// <summary>
        /// Yields the root, then each descendant depth-first in child order. A view that is not a
        /// ViewGroup contributes only itself.
        /// </summary>
        private static IEnumerable<View> Views(View root) =>
            new[] { root }.Concat(root is ViewGroup g ? Enumerable.Range(0, g.ChildCount).SelectMany(i => Views(g.GetChildAt(i))) : Enumerable.Empty<View>());

        [Fact]
        public void DesktopPagesSwipeInTheViewPager()
        {
            device.Home();
            var pager = Pager;
            var chrome = Icon("Chrome");
            // Moving the icon from desktop 0 to desktop 1 should create a second page and a second
            // indicator dot. WaitIdle lets the queued UI work finish before the counts are read.
            Assert.True(device.Host.OnUi(() => Desktop.TryUpdateAppDesktopId(chrome, 0, 1, false, true)));
            device.Host.WaitIdle(5000);
            Assert.Equal((2, 2), device.Host.OnUi(() => (pager.Adapter.Count, device.Main.FindViewById<ViewGroup>(Resource.Id.pagerDotIndicatorLayout).ChildCount)));
            // Jumps without animation to page 0, so the swipes below start from a known page. The
            // lambda returns 0 only because OnUi takes a value-returning lambda.
            device.Host.OnUi(() => { pager.SetCurrentItem(0, false); return 0; });

            // A left swipe turns to the next page, and DesktopView.ActiveDesktopId is expected to
            // follow the pager's current item.
            Assert.StartsWith("ok", device.Host.Execute("swipe desktopViewPager left"));
            Assert.Equal((1, 1), device.Host.OnUi(() => (pager.CurrentItem, DesktopView.ActiveDesktopId)));
            Assert.StartsWith("ok", device.Host.Execute("swipe desktopViewPager right short")); // below the paging slop: no page turn
            Assert.Equal(1, device.Host.OnUi(() => pager.CurrentItem));
            Assert.StartsWith("ok", device.Host.Execute("swipe desktopViewPager right"));
            Assert.Equal((0, 0), device.Host.OnUi(() => (pager.CurrentItem, DesktopView.ActiveDesktopId)));

            // Moving the icon back leaves page 1 empty.
            Assert.True(device.Host.OnUi(() => Desktop.TryUpdateAppDesktopId(chrome, 1, 0, false, true)));
            Assert.Equal(1, device.Host.OnUi(() => pager.Adapter.Count)); // the empty last page goes
        }

        [Fact]
        public void DesktopLongPressMenuOffersItsItemsAndTogglesTheTaskbar()
        {
            device.Home();
            device.Host.Execute("longtap desktopViewPager");
            string menu = device.Host.Dump();
            foreach (string item in new[] { "Personalize", "Widgets", "Add shortcut", "New folder", "Hide taskbar" })
            {
                Assert.Contains($"#menuLabel \"{item}\"", menu);
            }
            Assert.DoesNotContain("\"Show taskbar\"", menu);
            // Paste appears exactly when the launcher clipboard holds something that can go into a
            // desktop folder. The check reads that state instead of assuming earlier tests left
            // the clipboard empty.
            Assert.Equal(device.Host.OnUi(() => device.Main.LauncherClipboardService.IsDataWorthyOfPastingInsideDesktopFolder()), menu.Contains("\"Paste\""));

            // Hiding the taskbar answers with a toast and removes its view from the dump. The menu
            // item then reads Show taskbar, which restores the taskbar for later tests.
            Assert.Contains("toast: \"Esc\"", device.Host.Execute("tap Hide taskbar"));
            Assert.DoesNotContain("#windows_taskbar_horizontal", device.Host.Dump());
            device.Host.Execute("longtap desktopViewPager");
            device.Host.Execute("tap Show taskbar");
            Assert.Contains("#windows_taskbar_horizontal", device.Host.Dump());

            device.Host.Execute("longtap desktopViewPager");
            device.Host.Execute("tap Personalize");
            Assert.Contains("#WindowLogo \"\\uf2f6 Personalize\"", device.Host.Dump());
            device.Home();
            device.Host.Execute("longtap desktopViewPager");
            device.Host.Execute("tap Widgets");
            Assert.Contains("#widgetsViewLayout", device.Host.Dump());
            CloseWindows();
        }

        [Fact]
        public void IconsLaunchAppsWebLinksAndFiles()
        {
            device.Home();
            // Tapping an app icon launches its MAIN activity. BackFromOtherApp presses back but
            // returns the launch answer, and the app should then be listed as recently used.
            Assert.Contains("launched: Intent { act=android.intent.action.MAIN dat= typ= cmp=com.android.chrome/com.google.android.apps.chrome.Main", device.BackFromOtherApp(device.Host.Execute("tap Chrome")));
            Assert.Contains(device.Host.OnUi(() => device.Main.AppService.GetRecentlyUsedApps()), a => a.PackageName == "com.android.chrome");

            device.Host.Execute("tap Microsoft Office");
            // Inside the folder window, the install entry opens a store page and the welcome
            // window's entry opens a web link, both as VIEW intents.
            Assert.Contains("launched: Intent { act=android.intent.action.VIEW dat=https://play.google.com/store/apps/details?id=com.microsoft.office.powerpoint", device.BackFromOtherApp(device.Host.Execute("tap Install PowerPoint")));
            device.Host.Execute("tap Welcome");
            Assert.Contains("launched: Intent { act=android.intent.action.VIEW dat=https://youtu.be/", device.BackFromOtherApp(device.Host.Execute("tap Introduction")));
            CloseWindows();

            string file = Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments).AbsolutePath, "desktop-job.pdf");
            File.WriteAllText(file, "%PDF-1.4");
            device.Host.Execute("tap This PC");
            device.Host.Execute("tap Documents folder");
            device.Host.Execute("longtap desktop-job.pdf");
            device.Host.Execute("tap Create desktop shortcut");
            CloseWindows();
            Assert.Contains("launched: Intent { act=android.intent.action.VIEW dat=file://" + file + " typ=application/pdf", device.BackFromOtherApp(device.Host.Execute("tap desktop-job.pdf")));
            device.Host.Execute("longtap desktop-job.pdf");
            device.Host.Execute("tap Remove from desktop");
            File.Delete(file);
            Assert.Null(Icon("desktop-job.pdf"));
        }

        [Fact]
        public void DesktopFoldersAreCreatedOpenedRenamedFilledAndDeletedUnlessTheLayoutIsFrozen()
        {
            device.Home();
            // The same list object is read again after later commands, and the assertions expect
            // it to show the folder being added and later deleted.
            var apps = device.Host.OnUi(() => device.Main.AppService.GetDesktopApps());
            device.Host.Execute("longtap desktopViewPager");
            device.Host.Execute("tap New folder");
            // The last folder entry labeled Folder is taken to be the one just created.
            var folder = device.Host.OnUi(() => apps.Last(a => a.AppType == AppType.Folder && a.Label == "Folder"));
            device.Host.Execute("longtap Folder");
            device.Host.Execute("tap Rename");
            // editText1 is the rename field's id, and the enter key confirms the new name.
            device.Host.Execute("type editText1 Work");
            device.Host.Execute("key enter");
            Assert.Equal("Work", device.Host.OnUi(() => folder.Label));

            device.Host.Execute("tap Work");
            Assert.Contains("#WindowLogo \"\\uf42f Work\"", device.Host.Dump());
            device.Host.Execute("tap Microsoft Office");
            device.Host.Execute("longtap Install Word");
            device.Host.Execute("tap Cut");
            device.Host.Execute("longtap Work");
            // Pasting onto a folder icon moves the cut entry into that folder. The stored desktop
            // list must also carry the folder's id as the entry's parent.
            device.Host.Execute("tap Paste");
            Assert.Equal(new[] { "Install Word" }, device.Host.OnUi(() => device.Main.AppService.GetAppsInsideFolder(folder.PackageName).Select(a => a.Label).ToArray()));
            Assert.Equal(folder.PackageName, device.Host.OnUi(() => device.Main.LocalStorageService.LoadDesktopAppsFromStorage().Single(a => a.Label == "Install Word").ParentId)); // folder to folder: kept for the next start

            // While the layout is frozen, creating or deleting a folder answers with a toast and
            // changes nothing. The finally block turns the setting off even when an assertion
            // fails, because later tests share it.
            device.Host.OnUi(() => { device.Main.LauncherSettings.UpdateFreezeLayoutSetting(true); return 0; });
            try
            {
                device.Host.Execute("longtap desktopViewPager");
                Assert.Contains("toast: \"The layout is frozen\"", device.Host.Execute("tap New folder"));
                device.Host.Execute("longtap Work");
                device.Host.Execute("tap Delete");
                Assert.Contains("toast: \"The layout is frozen\"", device.Host.Execute("tap OK"));
                // The pattern reads as Label is ("Work" or "Folder"), so exactly one folder must
                // remain, the renamed one.
                Assert.Equal(1, device.Host.OnUi(() => apps.Count(a => a.AppType == AppType.Folder && a.Label is "Work" or "Folder")));
            }
            finally
            {
                device.Host.OnUi(() => { device.Main.LauncherSettings.UpdateFreezeLayoutSetting(false); return 0; });
            }

            device.Host.Execute("longtap Chrome"); // a Cut replaces the one before it
            device.Host.Execute("tap Cut");
            device.Host.Execute("longtap Install Word"); // in the Work window: to the desktop, then back to its own folder
            device.Host.Execute("tap Cut");
            device.Host.Execute("longtap desktopViewPager");
            device.Host.Execute("tap Paste");
            // An entry pasted onto the desktop has no parent id, and both null and empty count as
            // none.
            Assert.Equal("", Icon("Install Word").ParentId ?? "");
            device.Host.Execute("longtap Install Word");
            device.Host.Execute("tap Cut");
            device.Host.Execute("longtap Microsoft Office");
            device.Host.Execute("tap Paste");
            device.Host.Execute("longtap Work");
            // Deleting the folder after its item moved out removes the folder from the desktop
            // list and the screen, closes its window, and leaves the item in the other folder.
            device.Host.Execute("tap Delete");
            device.Host.Execute("tap OK");
            Assert.DoesNotContain(device.Host.OnUi(() => apps.ToList()), a => a.PackageName == folder.PackageName);
            Assert.Contains(device.Host.OnUi(() => device.Main.AppService.GetAppsInsideFolder(Icon("Microsoft Office").PackageName)), a => a.Label == "Install Word");
            Assert.DoesNotContain("desc=\"Work\"", device.Host.Dump());
            Assert.DoesNotContain("#WindowLogo \"\\uf42f Work\"", device.Host.Dump()); // its open window closes
            CloseWindows();
        }

        /// <summary>Answers the device credential screen the app launched last: confirmed or cancelled.</summary>
        private string ConfirmCredential(bool confirmed)
        {
            Intent launch;
            // Last() throws on an empty list, so this is only called right after an action that
            // must have launched the credential screen.
            lock (Device.Launches)
            {
                launch = Device.Launches.Last();
            }
            Assert.Equal("android.app.action.CONFIRM_DEVICE_CREDENTIAL", launch.Action);
            // The answer text includes any toast the launcher shows in reply, which callers check.
            string answer = device.Host.Execute(confirmed ? "answer ok" : "answer cancel");
            Assert.StartsWith("ok", answer);
            return answer;
        }

        [Fact]
        public void LockedFoldersAskForTheCredentialAndHideTheirApps()
        {
            device.Home();
            // Opens the start menu from its logo button and looks for the folder's app in the app
            // list. It then goes home, so every call starts from the same screen.
            Func<bool> outlookListed = () =>
            {
                device.Host.Execute("tap windowsFontIconButton");
                bool listed = device.Host.Dump().Contains("StartViewAppControl desc=\"Outlook\"");
                device.Home();
                return listed;
            };
            Assert.True(outlookListed());
            device.Host.Execute("longtap Microsoft Office");
            // Locking the folder needs the device credential. Once confirmed, the icon is marked
            // secure and the folder's apps leave the start list.
            device.Host.Execute("tap Lock folder");
            ConfirmCredential(true);
            Assert.True(device.Host.OnUi(() => Icon("Microsoft Office").IsSecure));
            Assert.False(outlookListed());

            device.Host.Execute("tap Microsoft Office");
            // A cancelled credential shows an authentication-failed toast and keeps the folder
            // window closed. Only a confirmed credential opens the window.
            Assert.Contains("toast: \"Authentication failed\"", ConfirmCredential(false));
            Assert.DoesNotContain("WindowLogo \"\\uf42f Microsoft Office\"", device.Host.Dump());
            device.Host.Execute("tap Microsoft Office");
            ConfirmCredential(true);
            Assert.Contains("WindowLogo \"\\uf42f Microsoft Office\"", device.Host.Dump());

            device.Host.Execute("longtap Microsoft Office");
            // Unlocking also asks for the credential, and after confirming it the folder's app is
            // listed again.
            device.Host.Execute("tap Unlock folder");
            ConfirmCredential(true);
            Assert.True(outlookListed());
            CloseWindows();
        }

        private static Intent LastLaunch()
        {
            lock (Device.Launches)
            {
                return Device.Launches.Last();
            }
        }

        [Fact]
        public void AndroidShortcutsArePickedOntoTheDesktopAndLaunch()
        {
            device.Home();
            device.Host.Execute("longtap desktopViewPager");
            // Add shortcut opens the system's activity picker. Choosing an app sends that app a
            // CREATE_SHORTCUT intent, and answering ok lets it return a shortcut, which appears on
            // the desktop as a Shortcut icon that opens a web link.
            Assert.Contains("launched: Intent { act=android.intent.action.PICK_ACTIVITY", device.Host.Execute("tap Add shortcut"));
            Assert.Contains("launched: Intent { act=android.intent.action.CREATE_SHORTCUT dat= typ= cmp=com.android.chrome/", device.Host.Execute("tap Chrome")); // in the system's chooser
            Assert.StartsWith("ok", device.Host.Execute("answer ok")); // Chrome's create-shortcut activity makes its shortcut
            Assert.Contains("launched: Intent { act=android.intent.action.VIEW dat=https://example.com/", device.BackFromOtherApp(device.Host.Execute("tap Example")));
            Assert.Equal(AppType.Shortcut, Icon("Example").AppType);

            device.Host.Execute("longtap Example");
            device.Host.Execute("tap Remove from desktop");
            Assert.Null(Icon("Example"));
        }

        [Fact]
        public void PinnedShortcutsAreAcceptedAndLaunch()
        {
            device.Home();
            var launcherApps = device.Host.OnUi(() => (LauncherApps)device.Main.GetSystemService(Context.LauncherAppsService));
            // Builds the pin request from the single shortcut the device reports for the calendar
            // package. Single throws if there are none or several.
            var request = new LauncherApps.PinItemRequest(launcherApps.GetShortcuts(new LauncherApps.ShortcutQuery().SetPackage("com.google.android.calendar"), null).Single());
            var pin = new Intent("android.content.pm.action.CONFIRM_PIN_SHORTCUT").PutExtra("android.content.pm.extra.PIN_ITEM_REQUEST", request);
            // The system starts the launcher with the request; MainActivity's OnCreate hands its intent on to ProcessShortcutPinning.
            var process = typeof(AppServiceBase).GetMethod("ProcessShortcutPinning", BindingFlags.NonPublic | BindingFlags.Instance);
            // GetMethod returns null if the non-public method is renamed or its binding changes,
            // and the Invoke call then fails.
            device.Host.OnUi(() => process.Invoke(device.Main.AppService, new object[] { pin }));
            Assert.True(request.Accepted);
            // The pinned entry's key joins the package name and the shortcut id. The request must
            // be accepted for the entry to be kept.
            var pinned = device.Host.OnUi(() => device.Main.AppService.GetDesktopApps().Single(a => a.PackageName == "com.google.android.calendar||||new_event"));
            Assert.Equal(("New event", AppType.Shortcut), (pinned.Label, pinned.AppType));

            device.Host.OnUi(() => { device.Main.AppService.AddAppsToDesktopView(new List<IAppUniqueInfo> { pinned }); return 0; }); // as the desktop shows it when it starts
            device.Host.Execute("tap New event");
            // Launching a pinned shortcut carries its id in the shortcut_id extra.
            Assert.Equal("new_event", LastLaunch().GetStringExtra("shortcut_id"));
            device.Host.Execute("longtap New event");
            device.Host.Execute("tap Remove from desktop");
            Assert.DoesNotContain(device.Host.OnUi(() => device.Main.AppService.GetDesktopApps().ToList()), a => a.Label == "New event");
        }
    }
}
