/*
 * Checks the launcher's services and receivers against the shared device: notification badges,
 * packages installed and removed at run time, system broadcasts, device locking, fold and call
 * state, keyboard shortcuts, the default-launcher prompt, the Play update and review checks, crash
 * reporting, billing, and the Start list's icon loading. Device changes go through the static
 * Device object or host commands, and launcher state is read on the UI thread. Many effects arrive
 * asynchronously, so the tests poll with Until. Tests that change device config or stored
 * preferences restore them in finally blocks.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using StandIn;
using Xunit;

namespace WinX.Tests
{
    /// <summary>Jobs 56-61: services and receivers, premium, the android-query binding.</summary>
    [Collection("device")]
    public class JobsServicesTests
    {
        private readonly DeviceFixture device;

        public JobsServicesTests(DeviceFixture device) => this.device = device;

        private MainActivity Main => device.Main;

        /// <summary>
        /// Evaluates the condition on the UI thread every 200 ms until it is true or 15 s have
        /// passed. It returns false on timeout instead of throwing, so callers wrap it in
        /// Assert.True.
        /// </summary>
        private bool Until(Func<bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(15); DateTime.Now < end; Thread.Sleep(200))
            {
                if (device.Host.OnUi(done))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Wraps the action so it can run through the host's function-based OnUi.
        /// </summary>
        private void Ui(Action action) => device.Host.OnUi(() => { action(); return 0; });

        [Fact]
        public void TheListenerCollectsOtherAppsNotificationsAsBadges()
        {
            device.Home();
            var data = device.Host.OnUi(() => Main.NotificationDataList);
            const string messages = "com.google.android.apps.messaging";
            Ui(() =>
            {
                // Both notifications are posted in one UI call, so the listener receives them
                // together.
                Device.PostNotification(new NotificationConfig { Package = messages, Id = 7, Title = "Anna Berg", Text = "On my way" });
                Device.PostNotification(new NotificationConfig { Package = "com.whatsapp", Id = 8, Text = "2 new messages" });
            });

            Assert.True(Until(() => data.NotificationDictionary.TryGetValue(messages, out var app) && app.Notifications.Any(n => n.Text == "On my way")));
            Assert.True(device.Host.OnUi(() => data.GetBadgeCount(messages)) > 0);
            Assert.NotNull(LauncherNotificationListenerService.Instance); // bound at boot, as the device's settings name it
            // com.whatsapp was posted too, but it must not get an entry in the launcher's
            // dictionary.
            Assert.False(device.Host.OnUi(() => data.NotificationDictionary.ContainsKey("com.whatsapp")));
            // Removing the launcher's data for the package also clears its notifications from the
            // device config, as the next assertion checks. The com.whatsapp one is cleared
            // directly.
            Ui(() => data.RemoveNotificationData(messages));
            Assert.DoesNotContain(device.Host.OnUi(() => Device.Config.Notifications.ToList()), n => n.Package == messages);
            Ui(() => Device.Config.Notifications.RemoveAll(n => n.Package == "com.whatsapp"));
        }

        [Fact]
        public void AnAppInstalledAtRunTimeIsNewAndItsRemovalCleansPinsAndTiles()
        {
            device.Home();
            const string notes = "com.example.notes";
            var apps = device.Host.OnUi(() => Main.AppService);
            // The install command adds the package at run time. The package receiver has to mark
            // it as freshly installed, which Until waits for.
            Assert.StartsWith("ok", device.Host.Execute("install " + notes + " Notes"));
            Assert.True(Until(() => apps.GetFreshlyInstalledApps().Any(a => a.PackageName == notes)));
            Ui(() =>
            {
                var app = apps.GetAllInstalledApps().Single(a => a.PackageName == notes);
                // The app is pinned with both values of the flag, so it ends up on the taskbar and
                // in Start.
                apps.PinApps(new[] { app }, true);
                apps.PinApps(new[] { app }, false);
            });
            Assert.Contains(device.Host.OnUi(() => apps.GetPinnedApps().ToList()), a => a.PackageName == notes);

            Assert.StartsWith("ok", device.Host.Execute("uninstall " + notes));
            // Uninstalling must clear the app from the fresh list and also from the installed,
            // pinned and tiled lists.
            Assert.True(Until(() => !apps.GetFreshlyInstalledApps().Any(a => a.PackageName == notes)));
            Assert.True(Until(() => !apps.GetAllInstalledApps().Concat(apps.GetPinnedApps()).Concat(apps.GetTiledApps()).Any(a => a.PackageName == notes)));
        }

        [Fact]
        public void SystemAlertsToastAndReachTheLauncher()
        {
            device.Home();
            var received = new List<string>();
            Ui(() => Main.SystemAlertsReceived += (_, e) => received.Add(e.Intent.Action));
            int toasts = device.Host.OnUi(() => Android.Widget.Toast.Shown.Count);
            // Two broadcasts are sent. Both reach SystemAlertsReceived in the order sent, but only
            // the power-connected one shows a toast ("Device charging").
            Ui(() => Device.Application.SendBroadcast(new Intent(Intent.ActionPowerConnected)));
            Ui(() => Device.Application.SendBroadcast(new Intent(Intent.ActionBatteryLow)));
            device.Host.WaitIdle(5000);

            Assert.Equal(new[] { Intent.ActionPowerConnected, Intent.ActionBatteryLow }, received);
            Assert.Equal(new[] { "Device charging" }, device.Host.OnUi(() => Android.Widget.Toast.Shown.Skip(toasts).ToList()));
        }

        [Fact]
        public void LockingTheDeviceNeedsTheDeviceAdmin()
        {
            device.Home();
            int toasts = device.Host.OnUi(() => Android.Widget.Toast.Shown.Count);
            // Without device admin, the lock does nothing, shows the warning toast and opens
            // PersonalizeView.
            Ui(() => Main.DeviceAdminService.LockDevice());
            Assert.False(Device.Locked);
            Assert.Equal(new[] { "Device lock no admin warning" }, device.Host.OnUi(() => Android.Widget.Toast.Shown.Skip(toasts).ToList()));
            Assert.Contains("PersonalizeView", device.Host.Dump());

            device.Home();
            // Adding the launcher's own package to the active admins lets the lock go through. The
            // finally block removes it and unlocks the device.
            Ui(() => Device.Config.ActiveAdmins.Add(Device.Config.PackageName));
            try
            {
                Ui(() => Main.DeviceAdminService.LockDevice());
                Assert.True(Device.Locked);
            }
            finally
            {
                Ui(() => { Device.Config.ActiveAdmins.Remove(Device.Config.PackageName); Device.Locked = false; });
            }
        }

        [Fact]
        public void FoldingTheDeviceUpdatesTheFoldStatus()
        {
            device.Home();
            var settings = device.Host.OnUi(() => Main.LauncherAgnosticSettings);
            var type = settings.DeviceFoldType;
            try
            {
                // "half_opened" must give HalfOpen and mark the device as foldable, "flat" must
                // give FullOpen, and clearing the state must give Closed. The saved fold type is
                // written back at the end.
                Device.SetFoldState("half_opened");
                Assert.True(Until(() => settings.DeviceFoldStatusSetting == DeviceFoldStatus.HalfOpen && settings.DeviceFoldType == DeviceType.FoldType));
                Device.SetFoldState("flat");
                Assert.True(Until(() => settings.DeviceFoldStatusSetting == DeviceFoldStatus.FullOpen));
            }
            finally
            {
                Device.SetFoldState(null);
                Assert.True(Until(() => settings.DeviceFoldStatusSetting == DeviceFoldStatus.Closed));
                Ui(() => settings.UpdateDeviceFoldTypeSetting(type));
            }
        }

        [Fact]
        public void AnIncomingCallShowsOnTheTaskbarCellButton()
        {
            device.Home();
            var phone = device.Host.OnUi(() => Main.TelephoneService);
            try
            {
                // Call state 1 must be read by the telephone service as Ringing. The cell button
                // must then show the glyph the font service maps to the inbound-call icon.
                Device.SetCallState(1);
                Assert.True(Until(() => phone.CallState == Android.Telephony.CallState.Ringing));
                string glyph = null;
                Ui(() => Main.CustomFontService.GetFontInfo(Main.GetString(Resource.String.icon_callInbound), out glyph, out _));
                Assert.Equal(glyph, device.Host.OnUi(() => Main.WindowsTaskBar.FindViewById<Android.Widget.TextView>(Resource.Id.cellButton).Text));
            }
            finally
            {
                Device.SetCallState(0);
                Assert.True(Until(() => phone.CallState == Android.Telephony.CallState.Idle));
            }
        }

        [Fact]
        public void KeyboardShortcutsOpenPanels()
        {
            device.Home();
            // The Ctrl+F shortcut must open the search panel.
            Assert.StartsWith("ok", device.Host.Execute("key ctrl+f"));
            Assert.Contains("#searchViewLayout", device.Host.Dump());
        }

        [Fact]
        public void TheDefaultLauncherPromptOpensTheHomeSettingsOnce()
        {
            device.Home();
            // Removing the stored key makes the launcher ask again. Tapping OK launches the home
            // settings, and a second call, without clearing the key, opens no dialog.
            Ui(() => Main.GetPreferences(Android.Content.FileCreationMode.Private).Edit().Remove("LauncherChangeQuestionAsked").Commit());
            Ui(() => new DefaultLauncherManager(Main).MakeThisLauncherDefault());
            Assert.Contains("Change launcher", device.Host.Dump());
            int launches = device.Host.OnUi(() => Device.Launches.Count);
            device.Host.Execute("tap OK");
            Assert.Equal("android.settings.HOME_SETTINGS", device.Host.OnUi(() => Device.Launches.Skip(launches).Single().Action));

            device.Home();
            Ui(() => new DefaultLauncherManager(Main).MakeThisLauncherDefault());
            Assert.Equal(0, device.Host.OnUi(() => Device.OpenDialogs.Count));
        }

        [Fact]
        public void TheUpdateCheckFailsQuietlyAndTheReviewIsAskedForAfterTwoWeeks()
        {
            device.Home();
            var play = device.Host.OnUi(() => Main.GooglePlayCoreService);
            // Wait blocks until the check finishes. It fails quietly: the version is not marked
            // old and no dialog opens.
            play.CheckIfLauncherRequiresUpdateAsync().Wait();
            Assert.False(play.IsLauncherVersionOld);
            Assert.Equal(1.0m, device.Host.OnUi(() => Main.GetLauncherCodeVersion())); // the manifest's versionName, compared with the vendor's version
            Assert.Equal(0, device.Host.OnUi(() => Device.OpenDialogs.Count));

            var reviews = Com.Google.Android.Play.Core.Review.ReviewManagerFactory.LaunchedReviews;
            int asked = device.Host.OnUi(() => reviews.Count);
            var prefs = device.Host.OnUi(() => Main.GetPreferences(FileCreationMode.Private));
            string installed = device.Host.OnUi(() => Main.LocalStorageService.GetDateOfInstallInUtc().ToString(System.Globalization.CultureInfo.InvariantCulture));
            // The install date is recent, so this review request launches nothing.
            Ui(() => play.LaunchReview());
            device.Host.WaitIdle(5000);
            Assert.Equal(asked, device.Host.OnUi(() => reviews.Count));
            try
            {
                // Setting the install time 15 days and 30 minutes back puts it past two weeks, so
                // exactly one review is launched. The finally block restores the saved date, which
                // was written with the invariant culture.
                Ui(() => prefs.Edit().PutString("timeOfInstall", DateTime.UtcNow.AddDays(-15).AddMinutes(-30).ToString(System.Globalization.CultureInfo.InvariantCulture)).Commit());
                Ui(() => play.LaunchReview());
                Assert.True(Until(() => reviews.Count > asked));
                device.Host.WaitIdle(5000);
                Assert.Equal(asked + 1, device.Host.OnUi(() => reviews.Count));
            }
            finally
            {
                Ui(() => prefs.Edit().PutString("timeOfInstall", installed).Commit());
            }
        }

        [Fact]
        public void ACrashIsKeptAndReportedAtTheNextStartWithoutSendingAnything()
        {
            device.Home();
            // An exception thrown on the main looper must appear in the dump and be stored as the
            // crash message from the last run.
            new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() => throw new InvalidOperationException("boom on the UI thread"));
            Assert.Contains("exception: ", device.Host.Dump());
            Assert.Contains("boom on the UI thread", device.Host.OnUi(() => Main.LocalStorageService.AppCrashMessageFromLastRun));
            Ui(() =>
            {
                // The handler reads the stored crash message and clears it. No email endpoint is
                // configured, so nothing is sent.
                using var handler = new ExceptionHandler(Main);
                handler.CheckLastLoadCrashMessageAndAskEmailPermission();
            });
            Assert.True(string.IsNullOrEmpty(SendgridEmailService.Endpoint));
            Assert.True(string.IsNullOrEmpty(device.Host.OnUi(() => Main.LocalStorageService.AppCrashMessageFromLastRun)));
        }

        [Fact]
        public void BuyingPremiumListsTheProductsWithPricesAndEndsUnpaid()
        {
            device.Home();
            // With no subscription, the call with true brings up the WinX Premium dialog, and its
            // OK lists the products.
            Assert.False(device.Host.OnUi(() => Main.BillingService.DoesUserHaveActiveSubscription(true)));
            Assert.Contains("WinX Premium", device.Host.Dump());
            device.Host.Execute("tap OK");
            string dump = device.Host.Dump();
            Assert.Contains("WinX Professional (€9.99)", dump);
            // The second label has two spaces before the price, so the match is exact. No Donation
            // product may be listed.
            Assert.Contains("WinX Professional  (€4.99)", dump);
            Assert.DoesNotContain("Donation", dump);
            int toasts = device.Host.OnUi(() => Android.Widget.Toast.Shown.Count);
            device.Host.Execute("tap WinX Professional (€9.99)");
            // The flow count is taken after a product is chosen. okBtn must start exactly one
            // billing flow, and the result shows one toast, "Subscription no changes", with no
            // subscription and no dialog left open.
            int flows = device.Host.OnUi(() => Android.BillingClient.Api.BillingClient.LaunchedFlows.Count);
            device.Host.Execute("tap okBtn");
            Assert.Equal(flows + 1, device.Host.OnUi(() => Android.BillingClient.Api.BillingClient.LaunchedFlows.Count));
            Assert.Equal(new[] { "Subscription no changes" }, device.Host.OnUi(() => Android.Widget.Toast.Shown.Skip(toasts).ToList()));
            Assert.False(device.Host.OnUi(() => Main.BillingService.DoesUserHaveActiveSubscription(false)));
            Assert.Equal(0, device.Host.OnUi(() => Device.OpenDialogs.Count));
        }

        [Fact]
        public void ThePremiumPageOpensThePaymentDialogAndKeepsPremiumSettingsBehindThePurchaseCheck()
        {
            device.Home();
            Ui(() => Main.BillingService.ShowPaymentDialog());
            device.Host.Execute("tap Premium features");
            Assert.Contains("PersonalizePremiumSettings", device.Host.Dump());
            // Super dark mode is behind the purchase check. The tap shows the Premium dialog and
            // the setting stays off.
            device.Host.Execute("tap Super dark mode");
            Assert.Contains("WinX Premium", device.Host.Dump());
            Assert.False(device.Host.OnUi(() => Main.LauncherSettings.SuperDarkMode));
            device.Host.Execute("key back");
            device.Host.Execute("tap paymentButton");
            Assert.Contains("PaymentControl", device.Host.Dump());
            // Manage subscription must launch the store's subscriptions page as the last launch.
            device.Host.Execute("tap Manage subscription");
            Assert.Equal("https://play.google.com/store/account/subscriptions", device.Host.OnUi(() => Device.Launches.Last().Data?.ToString()));
        }

        [Fact]
        public void TheStartListRowsAreBuiltThroughTheAndroidQueryBinding()
        {
            device.Home();
            device.Host.Execute("tap windowsFontIconButton");
            // Visible rows are grouped by label, and each entry records whether the row's icon is
            // loaded.
            var rows = device.Host.OnUi(() => All(Main.Window.DecorView).OfType<StartViewAppControl>().Where(r => r.IsShown).ToLookup(r => r.Label, r => r.Icon != null));
            foreach (string label in new[] { "Calendar", "Gmail", "Outlook" })
            {
                Assert.NotEmpty(rows[label]);
                Assert.All(rows[label], Assert.True); // AQuery.ShouldDelay answered no delay: the row's icon is loaded right away
            }

            // Flung, the list puts off the icons of the rows that scroll into sight; at rest, it loads them.
            var list = device.Host.OnUi(() => Main.FindViewById(Resource.Id.windowsStartMenuViewLayout).FindViewById<ExpandableListView>(Resource.Id.start_view_apps_list_view));
            // Counts the list's current child rows that still have no icon.
            int Iconless() => device.Host.OnUi(() => Enumerable.Range(0, list.ChildCount).Select(list.GetChildAt).OfType<StartViewAppControl>().Count(r => r.Icon == null));
            // The fling runs on a pool task while this loop keeps sampling. delayed becomes true
            // if any row is ever seen without an icon during the scroll.
            var fling = Task.Run(() => device.Host.Execute("swipe start_view_apps_list_view up"));
            bool delayed = false;
            while (!fling.IsCompleted)
            {
                delayed |= Iconless() > 0;
            }
            Assert.StartsWith("ok", fling.Result);
            Assert.True(delayed);
            // The list must have scrolled, and once it is at rest every visible row must have its
            // icon.
            Assert.True(device.Host.OnUi(() => list.ScrollY) > 0);
            Assert.Equal(0, Iconless());
            int rest = device.Host.OnUi(() => list.ScrollY);
            Assert.Contains("launched", device.BackFromOtherApp(device.Host.Execute("swipe start_view_apps_list_view up short"))); // under the touch slop: a tap on a row
            Assert.Equal(rest, device.Host.OnUi(() => list.ScrollY)); // and the list stays
        }

        /// <summary>
        /// Eagerly builds the view and all its descendants, depth-first with parents first, through
        /// recursive Concat.
        /// </summary>
        private static IEnumerable<View> All(View view) =>
            new[] { view }.Concat(view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => All(group.GetChildAt(i))) : Enumerable.Empty<View>());
    }
}
