/*
 * Drives the launcher through the media viewer and the Personalize window's pages as a user would,
 * and checks both what is shown and what is stored. Each test reaches its screen through the UI
 * (OpenViewer, OpenSettings). It acts through host commands such as Tap, Type and Dump, or through
 * clicks run on the UI thread with OnUi, and reads private fields by reflection through Field.
 * Settings are read two ways: Now reads the launcher's live settings object, and Saved reloads
 * them from storage. The settings tests put back the values they change, and Dispose closes the
 * open windows and deletes the Download files. The xUnit "device" collection shares one
 * DeviceFixture and runs these tests one at a time.
 */
using Android.Views;
using Com.TalmeRex.Launcher.WinX;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using StandIn;
using Xunit;

namespace WinX.Tests
{
    /// <summary>Jobs 36-40 (the media viewer) and 41-46 (the Personalize window's themes, background, desktop, Start, taskbar, foldable and Ultimate pages).</summary>
    [Collection("device")]
    public class JobsViewerSettingsTests : IDisposable
    {
        /// <summary>
        /// The shared fixture: Main is the launcher's activity, whose window holds every view
        /// searched here, and Host runs UI-thread code and screen commands (Tap, Type, Dump,
        /// Execute).
        /// </summary>
        private readonly DeviceFixture device;

        /// <summary>
        /// xUnit passes in the collection's single fixture, so state left on the device by one test
        /// is seen by the next.
        /// </summary>
        public JobsViewerSettingsTests(DeviceFixture device) => this.device = device;

        /// <summary>Closes the windows a test opened and removes its media files.</summary>
        public void Dispose()
        {
            device.Home();
            // The close buttons of all open windows are gathered into a list inside one UI call
            // before any is clicked, so the view tree is not walked while windows close; each
            // click then runs in its own UI call.
            device.Host.OnUi(() => All(device.Main.Window.DecorView).OfType<WindowsViewLayout>().Select(w => w.FindViewById(Resource.Id.WindowTitleClose)).ToList())
                .ForEach(close => device.Host.OnUi(() => close.PerformClick()));
            // Only the five names MakeMediaFiles writes are removed; File.Delete does nothing for
            // a missing file, so a test that never made them does not fail here.
            string folder = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath;
            foreach (string file in new[] { "a.jpg", "b.wav", "c.txt", "d.mp4", "e.bin" })
            {
                File.Delete(Path.Combine(folder, file));
            }
        }

        /// <summary>
        /// Ribbon button ids of the viewer, matched against RibbonButtonControl.TagId by Button; an
        /// id with no button makes Single throw.
        /// </summary>
        private const int Previous = 1, Next = 2, Save = 3, SearchText = 4, Rotate = 5, ResetZoom = 6, Share = 7, Delete = 8, FullScreen = 10;

        [Fact]
        public void AnImageIsShownAndRotates()
        {
            var viewer = OpenViewer("a.jpg");
            var image = device.Host.OnUi(() => All(Page(viewer)).OfType<ZoomableImageView>().Single());
            // The drawable is read from a private field; its bitmap keeps the JPEG's 400x300 size.
            var picture = ((Android.Graphics.Drawables.BitmapDrawable)Field(image, "touchDrivenWallpaperBitmapDrawable")).Bitmap;
            Assert.Equal((400, 300), (picture.Width, picture.Height));
            // (200, 150) is the centre of the 400x300 picture.
            int centre = picture.GetPixel(200, 150);
            // The pixel is a packed ARGB int: bits 16-23 are red, 8-15 green, 0-7 blue. Each
            // channel minus the colour MakeMediaFiles wrote must lie within ±8, which allows for
            // JPEG's lossy coding.
            Assert.All(new[] { (centre >> 16 & 0xFF) - 0xE0, (centre >> 8 & 0xFF) - 0x80, (centre & 0xFF) - 0x20 }, d => Assert.InRange(d, -8, 8));
            // Reset Zoom stays disabled until the picture is zoomed or turned.
            Assert.True(device.Host.OnUi(() => Button(viewer, ResetZoom).Disabled));
            // The host's pinch gesture on the image's layout spreads the fingers, which must zoom
            // the picture in.
            Assert.StartsWith("ok", device.Host.Execute("pinch mediaViewImageViewLinearLayout out"));
            Assert.True(device.Host.OnUi(() => image.IsZoomedIn()));
            // Two Rotate taps must leave the angle at 180, that is 90 degrees per tap.
            Ribbon(viewer, Rotate);
            Ribbon(viewer, Rotate);
            Assert.Equal(180, Field(image, "rotationAngle"));
            // Reset Zoom puts back both the rotation (0) and the zoom.
            Ribbon(viewer, ResetZoom);
            Assert.Equal(0, Field(image, "rotationAngle"));
            Assert.False(device.Host.OnUi(() => image.IsZoomedIn()));
        }

        [Fact]
        public void AVideoPlaysWhileItsPageIsShown()
        {
            var viewer = OpenViewer("d.mp4");
            var video = device.Host.OnUi(() => All(Page(viewer)).OfType<Android.Widget.VideoView>().Single());
            Assert.True(device.Host.OnUi(() => video.IsPlaying));
            // Paging away must stop the video; in the viewer's order the page after d.mp4 is
            // c.txt, which the window title then names.
            Ribbon(viewer, Next);
            Assert.False(device.Host.OnUi(() => video.IsPlaying));
            Assert.Contains("c.txt", Logo(viewer));
        }

        [Fact]
        public void AudioPlaysPausesAndShowsItsLength()
        {
            var viewer = OpenViewer("b.wav");
            var player = device.Host.OnUi(() => All(Page(viewer)).OfType<MediaPlaybackControl>().Single());
            Assert.True(device.Host.OnUi(() => player.Playing));
            Thread.Sleep(700); // the control refreshes its times every half second while playing
            // The WAV written by MakeMediaFiles lasts two seconds, hence 00:02.
            Assert.Contains("#mediaPlaybackTotalTime \"00:02\"", device.Host.Dump());
            // Tapping play/pause while playing must pause.
            device.Host.Tap("mediaPlaybackPlayPause");
            Assert.False(device.Host.OnUi(() => player.Playing));
        }

        [Fact]
        public void ATextFileIsEditedSearchedAndSaved()
        {
            // Called here only for the folder path; OpenViewer writes the files again, which
            // resets c.txt.
            string folder = MakeMediaFiles();
            var viewer = OpenViewer("c.txt");
            Assert.Contains("\"hello media viewer\"", device.Host.Dump());
            Ribbon(viewer, SearchText);
            // The search is expected to ignore case: "VIEWER" must select "viewer" in "hello media
            // viewer". "hello " and "media " are 6 characters each, so the match runs from 12 to
            // 18.
            device.Host.Type("mediaViewerSearchEditText", "VIEWER");
            device.Host.Tap("alertDialogOk");
            var text = device.Host.OnUi(() => All(Page(viewer)).OfType<Android.Widget.EditText>().Single());
            Assert.Equal((12, 18), device.Host.OnUi(() => (text.SelectionStart, text.SelectionEnd)));
            // A second search for the same word is answered with a toast.
            Ribbon(viewer, SearchText);
            Assert.Contains("toast", device.Host.Tap("alertDialogOk"));

            // Save is disabled until the text differs from the file.
            Assert.True(device.Host.OnUi(() => Button(viewer, Save).Disabled));
            device.Host.Type("mediavieweredittext", "hello again");
            Assert.False(device.Host.OnUi(() => Button(viewer, Save).Disabled));
            Ribbon(viewer, Save);
            Assert.Equal("hello again", File.ReadAllText(Path.Combine(folder, "c.txt")));

            // This edit is left unsaved so that leaving the page has something to discard.
            device.Host.Type("mediavieweredittext", "hello, not kept");
            Assert.Equal("ok", device.Host.Execute("tap \\uf182#2")); // Next, as the dump writes its glyph (#1 is the explorer's Forward): leaving the edited page asks
            Assert.Contains("#dialogMessage \"Discard the changes to this file?\"", device.Host.Dump());
            device.Host.Tap("Yes");
            // Yes discards the edit, so the file still holds the saved text.
            Assert.Equal("hello again", File.ReadAllText(Path.Combine(folder, "c.txt")));
        }

        [Fact]
        public void TheViewerPagesSharesDeletesAndGoesFullScreen()
        {
            string folder = MakeMediaFiles();
            var viewer = OpenViewer("d.mp4");
            // In the viewer's order the page before d.mp4 is e.bin, whose unknown type gets the
            // not-supported page.
            Ribbon(viewer, Previous);
            Assert.Contains("e.bin", Logo(viewer));
            Assert.Contains("MediaViewNotSupportedPage", device.Host.Dump());
            // Share hands the file to another app; Ribbon's BackFromOtherApp returns to the
            // launcher, and its answer reports the launch.
            Assert.Contains("launched", Ribbon(viewer, Share));
            Ribbon(viewer, Delete);
            // The confirmation must be accepted before the file is moved.
            device.Host.Tap("ok_button");
            Assert.False(File.Exists(Path.Combine(folder, "e.bin")));
            Assert.True(File.Exists(Path.Combine(device.Host.OnUi(() => device.Main.MemoryService.RecycleBinFolderPath), "e.bin"))); // to the Recycle Bin, as the explorer's Delete
            // Once e.bin is gone the viewer shows its neighbour d.mp4.
            Assert.Contains("d.mp4", Logo(viewer));

            Ribbon(viewer, FullScreen);
            // Full screen hides the window's title, which comes back once the exit button is
            // tapped.
            string dump = device.Host.Dump();
            Assert.DoesNotContain("#WindowLogo \"\\uf850 d.mp4\"", dump);
            Assert.Contains("#exitFullscreenButton", dump);
            device.Host.Tap("exitFullscreenButton");
            Assert.Contains("#WindowLogo \"\\uf850 d.mp4\"", device.Host.Dump());

            // A picture opened from This PC's Pictures is deleted for good, as the explorer's Delete does outside a drive
            string holiday = Directory.CreateDirectory(Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath, "Holiday")).FullName;
            // Two albums hold a file of the same name, so the delete must remove the file at the
            // opened path and not every file with that name.
            File.Copy(Path.Combine(folder, "a.jpg"), Path.Combine(holiday, "pic.jpg"), true);
            string work = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(holiday), "Work")).FullName;
            File.Copy(Path.Combine(folder, "a.jpg"), Path.Combine(work, "pic.jpg"), true);
            device.Home();
            device.Host.Tap("This PC");
            // Tap answers "denied" while the launcher lacks storage permission.
            if (device.Host.Tap("Pictures").Contains("denied"))
            {
                device.Host.Tap("Allow"); // Android's permission dialog, the first time
                Thread.Sleep(1200); // the window goes up a level a second after the toast
                device.Host.WaitIdle(5000);
                device.Host.Tap("Pictures");
            }
            device.Host.Tap("Holiday");
            Assert.Equal("ok", device.Host.Tap("pic.jpg"));
            // The viewer opened last is taken, since the earlier one was never closed.
            viewer = device.Host.OnUi(() => All(device.Main.Window.DecorView).OfType<MediaViewer>().Last());
            Ribbon(viewer, Delete);
            device.Host.Tap("ok_button");
            Assert.False(File.Exists(Path.Combine(holiday, "pic.jpg")));
            Assert.True(File.Exists(Path.Combine(work, "pic.jpg"))); // another album's picture of that name stays
            Assert.False(File.Exists(Path.Combine(device.Host.OnUi(() => device.Main.MemoryService.RecycleBinFolderPath), "pic.jpg")));
            // The explorer window, still on Holiday, now lists no files.
            Assert.Contains("#bottomBarStatusTextBox \"0 items\"", device.Host.Dump());
        }

        [Fact]
        public void ThemesSetColoursTransparencyAndIconsAndEndPremiumStylesAtThePurchaseCheck()
        {
            OpenSettings("Themes");
            // Each premium option must stop at the subscription dialog and leave the stored style
            // and dark modes as they were.
            foreach (string premium in new[] { "radioWin11Style", "colorSchemeRadioLightMode", "Super dark mode" })
            {
                var before = Saved(s => (s.LauncherStyle, s.IsDarkMode, s.SuperDarkMode));
                device.Host.Tap(premium);
                Assert.Contains("\"Subscription expired or missing\"", device.Host.Dump());
                device.Host.Tap("cancel_button");
                // The dialogs must be gone before the stored settings are compared.
                WaitFor(() => Device.OpenDialogs.Count == 0);
                Assert.Equal(before, Saved(s => (s.LauncherStyle, s.IsDarkMode, s.SuperDarkMode)));
            }

            // Kept so the colour, wallpaper-theme flag and transparency can be put back at the
            // end.
            var (color, fromWallpaper, transparency) = Now(s => (s.ThemeColor, s.TakeWallpaperTheme, s.TransparencyPercentage));
            device.Host.Tap("changeColorButton");
            // The first swatch in the dialog whose colour differs from the current one is picked,
            // so the change can be seen in the stored value.
            var pick = device.Host.OnUi(() => All(device.Host.OnUi(() => Device.OpenDialogs.Last().Window.DecorView)).OfType<ThumbnailColorControl>().First(c => c.ThemeColor != color));
            device.Host.OnUi(() => pick.PerformClick());
            device.Host.Tap("ok_button");
            WaitFor(() => Device.OpenDialogs.Count == 0); // the dialog's OK button shows its press effect first
            // A colour picked by hand must also turn off taking the theme from the wallpaper.
            Assert.Equal((pick.ThemeColor, false), Saved(s => (s.ThemeColor, s.TakeWallpaperTheme)));

            var bar = device.Host.OnUi(() => device.Main.FindViewById<Android.Widget.SeekBar>(Resource.Id.personalizeTransparencySeekBar));
            // Setting Progress on the UI thread fires the bar's listener as a drag would; the
            // label and the stored value must both follow.
            device.Host.OnUi(() => bar.Progress = 40);
            Assert.Contains("\"Transparency: 40%\"", device.Host.Dump());
            Assert.Equal(40, Saved(s => s.TransparencyPercentage));

            string jpeg = Path.Combine(MakeMediaFiles(), "a.jpg");
            // The icon button starts a picker in another app; the host's "answer ok <path>"
            // returns the JPEG as that app's result.
            Assert.Contains("launched", device.Host.Tap("changeIconButton"));
            Assert.StartsWith("ok", device.Host.Execute("answer ok " + jpeg));
            Assert.NotNull(Now(s => s.WindowsStartButtonIcon));
            device.Host.Tap("changeIconResetButton");
            // Reset clears the custom Start button icon back to null.
            Assert.Null(Now(s => s.WindowsStartButtonIcon));

            device.Host.OnUi(() => bar.Progress = transparency);
            // The colour and the wallpaper-theme flag are put back through the settings object, as
            // no UI step does both.
            device.Host.OnUi(() => { device.Main.LauncherSettings.SetThemeColorSetting(color, DateTime.UtcNow); device.Main.LauncherSettings.UpdateTakeWallpaperThemeSetting(fromWallpaper); return 0; });
        }

        [Fact]
        public void BackgroundIsAWinXWallpaperAColourTheSystemsOwnImageOrBing()
        {
            OpenSettings("Background", "PersonalizeBackgroundSettings");
            // BingHost is a static, so it is saved with the settings and outlives this test unless
            // put back.
            var (type, index, bingHost) = Now(s => (s.DesktopBackgroundType, s.WinXWallpaperIndex, WinXWallpaperService.BingHost));
            device.Host.Tap("Solid colour");
            // Each background type is chosen by tapping its label; the stored type and the page's
            // matching control must both change.
            Assert.Equal(DesktopBackgroundType.Color, Saved(s => s.DesktopBackgroundType));
            Assert.Contains("#desktop_colors_setting_control", device.Host.Dump());

            device.Host.Tap("System wallpaper");
            Assert.Equal(DesktopBackgroundType.SystemWallpaper, Saved(s => s.DesktopBackgroundType));
            string jpeg = Path.Combine(MakeMediaFiles(), "a.jpg");
            Assert.Contains("launched", device.Host.Tap("select_wallpaper_button"));
            Assert.StartsWith("ok", device.Host.Execute("answer ok " + jpeg));
            // Wallpaper polls until the wallpaper line reports the picked 400x300 picture.
            Assert.StartsWith("wallpaper still 400x300 ", Wallpaper("400x300"));

            WinXWallpaperService.BingHost = "http://127.0.0.1:9"; // never the real Bing: nothing answers here
            // try/finally puts BingHost back even when an assertion fails, since later tests would
            // otherwise see the changed host.
            try
            {
                device.Host.Tap("Bing wallpaper");
                Assert.Equal(DesktopBackgroundType.BingWallpaper, Saved(s => s.DesktopBackgroundType));
                Assert.Contains("#bingWallpaperThumbnailsWrapper", device.Host.Dump());
            }
            finally
            {
                WinXWallpaperService.BingHost = bingHost;
            }

            device.Host.Tap("WinX wallpaper");
            // The third thumbnail's control is read first so its Id can be compared with the
            // stored index.
            var other = device.Host.OnUi(() => All(device.Main.FindViewById(Resource.Id.wallpaperThumbnailsWrapper)).OfType<ThumbnailImageControl>().ElementAt(2));
            Assert.StartsWith("ok", device.Host.Execute("tap thumbnail#3")); // the third WinX wallpaper
            Assert.Equal((DesktopBackgroundType.WinXWallpaper, other.WallpaperThumbnail.Id), Saved(s => (s.DesktopBackgroundType, s.WinXWallpaperIndex)));
            // From the dump lines after the thumbnails' wrapper, each bitmap line gives its centre
            // colour as "centre #" plus eight hex digits, in thumbnail order.
            var thumbnails = device.Host.Dump().Split('\n').SkipWhile(l => !l.Contains("#wallpaperThumbnailsWrapper")).Where(l => l.Contains(" bitmap ")).Select(l => System.Text.RegularExpressions.Regex.Match(l, "centre #[0-9a-f]{8}").Value).ToList();
            Assert.Equal("wallpaper still 18x32 " + thumbnails[2], Wallpaper(thumbnails[2])); // the picked one is the wallpaper
            Assert.Equal("wallpaper still 18x32 " + thumbnails[0], device.FirstStartWallpaper); // the first start set WinX wallpaper 1
            // The wallpaper index and background type captured at the start are written back.
            device.Host.OnUi(() => { device.Main.LauncherSettings.SetDefaultWallpaperIndex(index, false); device.Main.LauncherSettings.SetBackgroundWallpaper(type, false); return 0; });
        }

        [Fact]
        public void DesktopSettingsChangeTheGridMarginsSizesAndBars()
        {
            OpenSettings("Desktop", "PersonalizeDesktopSettings");
            var (columns, margin, size, label, statusBar) = Now(s => (s.CellsCountX, s.ScreenInitialMargin, s.DesktopAppSize, s.DesktopAppLabelSize, s.HideAndroidStatusBar));
            var bar = device.Host.OnUi(() => device.Main.FindViewById<Android.Widget.SeekBar>(Resource.Id.gridXCellCountBar));
            // One step up on the bar must add one column to the label and to the stored count; the
            // next change undoes it.
            device.Host.OnUi(() => bar.Progress += 1);
            Assert.Contains($"\"Columns: {columns + 1}\"", device.Host.Dump());
            Assert.Equal(columns + 1, Saved(s => s.CellsCountX));
            device.Host.OnUi(() => bar.Progress -= 1);

            device.Host.Tap("increaseScreenInitialMarginButton");
            device.Host.Tap("increaseAppSizeButton");
            device.Host.Tap("increaseAppLabelSizeButton");
            var grown = Saved(s => (s.ScreenInitialMargin, s.DesktopAppSize, s.DesktopAppLabelSize));
            Assert.True(grown.ScreenInitialMargin > margin && grown.DesktopAppSize > size && grown.DesktopAppLabelSize > label);
            // The reset buttons must bring back the values read at the start, so this test expects
            // those values to be the defaults.
            device.Host.Tap("screenInitialMarginReset");
            device.Host.Tap("appSizeReset");
            device.Host.Tap("appLabelSizeReset");
            Assert.Equal((margin, size, label), Saved(s => (s.ScreenInitialMargin, s.DesktopAppSize, s.DesktopAppLabelSize)));

            // Each toggle is tapped twice: the first tap must flip the stored value and the second
            // must restore it.
            device.Host.Tap("Show Android status bar");
            Assert.Equal(!statusBar, Saved(s => s.HideAndroidStatusBar));
            device.Host.Tap("Show Android status bar");
            Assert.Equal(statusBar, Saved(s => s.HideAndroidStatusBar));
            Assert.DoesNotContain("#addThisPCShortCut", device.Host.Dump()); // This PC is on the desktop already
        }

        [Fact]
        public void StartSettingsSetTheUserTilesAndSizesAndEndHidingTheSubscriptionButtonAtThePurchaseCheck()
        {
            OpenSettings("Start", "PersonalizeStartPanelSettings");
            // The name is kept to be put back; it lives in the launcher-agnostic settings, not in
            // LauncherSettings.
            string name = device.Host.OnUi(() => device.Main.LauncherAgnosticSettings.UserProfileName);
            EditUserName("");
            Assert.Contains("toast", device.Host.Tap("editUserNameButton")); // an empty name is refused
            device.Host.Type("userNameEditText", "Ada");
            device.Host.Tap("editUserNameButton");
            // The name reaches the live settings after the button's handling, so the test waits
            // before reading storage.
            WaitFor(() => device.Main.LauncherAgnosticSettings.UserProfileName == "Ada");
            Assert.Equal("Ada", device.Host.OnUi(() => device.Main.LocalStorageService.LoadLauncherAgnosticSettings().UserProfileName));
            Assert.Contains("#userNameTextView \"Ada\"", device.Host.Dump());
            // The original name is typed back and confirmed.
            EditUserName(name);
            device.Host.Tap("editUserNameButton");

            var (columns, recent, size, locked, search) = Now(s => (s.TiledAppsColumnsCount, s.RecentViewAppsCount, s.StartPanelAppSize, s.LockTiledApps, s.HideAppSearchView));
            var columnsBar = device.Host.OnUi(() => device.Main.FindViewById<Android.Widget.SeekBar>(Resource.Id.pinnedAppsColumnCountBar));
            var recentBar = device.Host.OnUi(() => device.Main.FindViewById<Android.Widget.SeekBar>(Resource.Id.recentViewAppsCountBar));
            // Both bars are moved on the UI thread: one column fewer and two recent apps fewer
            // must be stored.
            device.Host.OnUi(() => { columnsBar.Progress -= 1; recentBar.Progress -= 2; return 0; });
            device.Host.Tap("startAppSizeIncrease");
            device.Host.Tap("Lock tiles");
            device.Host.Tap("Show search box");
            // The size button adds exactly the device's AppSizeIncrement, and both toggles flip.
            Assert.Equal((columns - 1, recent - 2, size + device.Main.DeviceConstants.AppSizeIncrement, !locked, !search),
                Saved(s => (s.TiledAppsColumnsCount, s.RecentViewAppsCount, s.StartPanelAppSize, s.LockTiledApps, s.HideAppSearchView)));
            // The bars are moved back, the size reset, and the toggles tapped again, so every
            // value must equal the start.
            device.Host.OnUi(() => { columnsBar.Progress += 1; recentBar.Progress += 2; return 0; });
            device.Host.Tap("startAppSizeReset");
            device.Host.Tap("Lock tiles");
            device.Host.Tap("Show search box");
            Assert.Equal((columns, recent, size, locked, search), Saved(s => (s.TiledAppsColumnsCount, s.RecentViewAppsCount, s.StartPanelAppSize, s.LockTiledApps, s.HideAppSearchView)));

            // Showing the subscription button is a premium change: after the dialog is cancelled
            // the stored value stays false.
            device.Host.Tap("Show subscription button");
            Assert.Contains("\"Subscription expired or missing\"", device.Host.Dump());
            device.Host.Tap("cancel_button");
            Assert.False(Saved(s => s.HideSubscriptionButtonOnStartPanel));
        }

        [Fact]
        public void TaskbarSettingsMoveHideAndFillTheTaskbar()
        {
            OpenSettings("Taskbar", "PersonalizeTaskbarSettings");
            var (transparency, hide, recent) = Now(s => (s.TaskbarTransparencyPercentage, s.HideTaskBar, s.ShowRecentAppsOnTaskbar));
            var bar = device.Host.OnUi(() => device.Main.FindViewById<Android.Widget.SeekBar>(Resource.Id.transparencybar));
            // A progress of 4 must read as 20% on the label and be stored as 20.
            device.Host.OnUi(() => bar.Progress = 4);
            Assert.Contains("\"Taskbar transparency: 20%\"", device.Host.Dump());
            Assert.Equal(20, Saved(s => s.TaskbarTransparencyPercentage));
            // The old transparency is written through the settings object, not the bar.
            device.Host.OnUi(() => { device.Main.LauncherSettings.SetTaskbarTransparency(transparency); return 0; });

            // The spinner is opened and its item tapped; Left must give the vertical taskbar, and
            // Bottom is then put back.
            device.Host.Tap("taskbarposition_spinner");
            device.Host.Tap("Left");
            Assert.Equal(TaskbarPosition.Left, Saved(s => s.CurrentTaskbarPosition));
            Assert.Contains("#windows_taskbar_vertical", device.Host.Dump());
            device.Host.Tap("taskbarposition_spinner");
            device.Host.Tap("Bottom");
            Assert.Equal(TaskbarPosition.Bottom, Saved(s => s.CurrentTaskbarPosition));

            // The first tap must remove the Wi-Fi button, so the test expects it shown at the
            // start; the second tap shows it again.
            device.Host.Tap("Show Wi-Fi button");
            Assert.DoesNotContain("#wifiButton", device.Host.Dump());
            device.Host.Tap("Show Wi-Fi button");
            Assert.Contains("#wifiButton", device.Host.Dump());

            // Both toggles flip on the first pair of taps and come back on the second.
            device.Host.Tap("Hide taskbar automatically");
            device.Host.Tap("Show recent apps");
            Assert.Equal((!hide, !recent), Saved(s => (s.HideTaskBar, s.ShowRecentAppsOnTaskbar)));
            device.Host.Tap("Hide taskbar automatically");
            device.Host.Tap("Show recent apps");
            Assert.Equal((hide, recent), Saved(s => (s.HideTaskBar, s.ShowRecentAppsOnTaskbar)));
            Assert.DoesNotContain("#alignapptraytocenterswitch", device.Host.Dump()); // centring is for the Windows 11 style only

            device.Host.Tap("resizetaskbarbuttonswitch"); // opens the Start panel with its resize dialog
            // The switch must leave exactly one dialog open.
            Assert.Single(device.Host.OnUi(() => Device.OpenDialogs.ToList()));
            device.Host.Tap("closeDialog1");
            device.Host.Tap("windowsFontIconButton");
        }

        [Fact]
        public void AFoldableShowsItsFoldAndTheUltimatePageSplitsTheDesktop()
        {
            var agnostic = device.Main.LauncherAgnosticSettings;
            // The fixture's fold state is kept so the finally block can put it back.
            string fold = Device.Config.FoldState;
            try
            {
                // A half-open fold must make the launcher treat the device as foldable before the
                // page is opened.
                Device.SetFoldState("half_opened");
                WaitFor(() => agnostic.IsFoldingDevice);
                OpenSettings("Foldable device", "PersonalizeFoldDeviceSettings");
                Assert.Contains("\"Fold device fold half open\"", device.Host.Dump());
                Device.SetFoldState("flat");
                // Turning the device flat must change the stored fold status to fully open and the
                // page's label with it.
                WaitFor(() => agnostic.DeviceFoldStatusSetting == DeviceFoldStatus.FullOpen);
                Assert.Contains("\"Fold device fold fully open\"", device.Host.Dump());

                bool both = Now(s => s.LaunchAppsInMultiScreen);
                // Toggled twice so the stored value ends as it began.
                device.Host.Tap("Launch apps on both screens");
                Assert.Equal(!both, Saved(s => s.LaunchAppsInMultiScreen));
                device.Host.Tap("Launch apps on both screens");
                // Front screen independence is premium: the dialog is cancelled and storage must
                // keep it off.
                device.Host.Tap("Front screen independence");
                Assert.Contains("\"Subscription expired or missing\"", device.Host.Dump());
                device.Host.Tap("cancel_button");
                Assert.False(device.Host.OnUi(() => device.Main.LocalStorageService.LoadLauncherAgnosticSettings().EnableFrontScreenIndependence));
            }
            finally
            {
                // Runs even if an assertion fails, so the fold state, device type and fold status
                // do not reach later tests.
                Device.SetFoldState(fold);
                device.Host.OnUi(() => { agnostic.UpdateDeviceFoldTypeSetting(DeviceType.None); agnostic.UpdateDeviceFoldStatusSetting(DeviceFoldStatus.Closed); return 0; });
            }

            OpenSettings("Ultimate", "PersonalizeUltimateSettings");
            // The affinity option starts unchecked and disabled, which means it depends on the
            // split view.
            Assert.Contains("\"Open windows on their desktop\" unchecked disabled", device.Host.Dump());
            device.Host.Tap("Split desktop view");
            Assert.Contains("\"Restart launcher to update this setting\"", device.Host.Dump());
            device.Host.Tap("cancel_button"); // restart later
            // The restart dialog must be gone before the next tap.
            WaitFor(() => Device.OpenDialogs.Count == 0);
            device.Host.Tap("Open windows on their desktop");
            // With the split view on, the affinity option can be checked, and both values are
            // stored.
            Assert.Equal((true, true), Saved(s => (s.SplitDesktopView, s.UseDesktopAffinityForNativeWindows)));
            // Undone in reverse order: the affinity option is unchecked while the split view is
            // still on, then the split view is turned off and its restart dialog cancelled.
            device.Host.Tap("Open windows on their desktop");
            device.Host.Tap("Split desktop view");
            device.Host.Tap("cancel_button");
            Assert.Equal((false, false), Saved(s => (s.SplitDesktopView, s.UseDesktopAffinityForNativeWindows)));
        }

        /// <summary>The edit button turns the user's name into a text field (after its press effect); the name is typed in.</summary>
        private void EditUserName(string name)
        {
            device.Host.Tap("editUserNameButton");
            // The text field shows only after the button's press effect, so typing waits for it.
            WaitFor(() => device.Main.FindViewById(Resource.Id.userNameEditText).Visibility == ViewStates.Visible);
            device.Host.Type("userNameEditText", name);
        }

        /// <summary>Start, Personalize, then the page's ribbon button (Themes is the page the window opens on); waits for the page's class to show.</summary>
        private void OpenSettings(string page, string pageClass = "PersonalizeThemeSettings")
        {
            device.Home();
            device.Host.Tap("windowsFontIconButton");
            device.Host.Tap("personalize_start_panel_button");
            // The window opens on Themes, so no ribbon button is tapped for it.
            if (page != "Themes")
            {
                Assert.Equal("ok", device.Host.Tap(page));
            }
            // the ribbon button's press effect runs before the page changes, and the window may lay out its page once more: wait until it stays
            PersonalizeSettingsBase shown = null, now = null;
            // Samples the shown page every 150 ms, at most 50 times (about 7.5 s), and stops only
            // once two samples in a row give the same page object and its class is pageClass. The
            // first sample is null, so there are always at least two; on timeout it returns
            // without asserting.
            for (int i = 0; i < 50 && (now == null || now != shown || now.GetType().Name != pageClass); i++)
            {
                shown = now;
                Thread.Sleep(150);
                now = device.Host.OnUi(() => All(device.Main.Window.DecorView).OfType<PersonalizeSettingsBase>().FirstOrDefault(p => p.IsShown));
            }
        }

        /// <summary>The dump's wallpaper line, once it holds <paramref name="text"/> (or after 5 s).</summary>
        private string Wallpaper(string text)
        {
            string line = null;
            // The line is read before each check, so after 50 tries it returns the last line even
            // if text never appeared.
            for (int i = 0; i < 50 && !(line = device.Wallpaper()).Contains(text); i++)
            {
                Thread.Sleep(100);
            }
            return line;
        }

        private void WaitFor(Func<bool> condition)
        {
            // The condition runs on the UI thread each time; after 50 tries (about 5 s) it returns
            // without failing, and the caller's next assertion decides.
            for (int i = 0; i < 50 && !device.Host.OnUi(condition); i++)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Reads the launcher's live settings object on the UI thread, unlike Saved, which reloads
        /// from storage.
        /// </summary>
        private T Now<T>(Func<LauncherSettings, T> value) => device.Host.OnUi(() => value(device.Main.LauncherSettings));

        /// <summary>The settings as kept on the device (what the launcher reads when it starts again).</summary>
        private T Saved<T>(Func<LauncherSettings, T> value) => device.Host.OnUi(() => value(device.Main.LocalStorageService.LoadLauncherSettings()));

        /// <summary>
        /// The viewer's current page comes from a private field.
        /// </summary>
        private static View Page(MediaViewer viewer) => (View)Field(viewer, "currentMediaPage");

        /// <summary>
        /// The window title text, read from the viewer's shell.
        /// </summary>
        private string Logo(MediaViewer viewer) => device.Host.OnUi(() => ((Android.Widget.TextView)((View)viewer.Shell).FindViewById(Resource.Id.WindowLogo)).Text);

        /// <summary>
        /// Looks up a non-public instance field declared on the object's runtime type; a private
        /// field of a base class is not found, and a missing name makes GetValue be called on null.
        /// </summary>
        private static object Field(object target, string name) => target.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(target);

        /// <summary>Opens the media viewer as a user does: This PC, the Download folder, a tap on the file.</summary>
        private MediaViewer OpenViewer(string file)
        {
            device.Home();
            // The files are rewritten first, so every viewer test starts from the same contents.
            MakeMediaFiles();
            device.Host.Tap("This PC");
            device.Host.Tap("Download folder");
            Assert.Equal("ok", device.Host.Tap(file));
            // Single: exactly one viewer must be open, which Dispose ensures between tests.
            return device.Host.OnUi(() => All(device.Main.Window.DecorView).OfType<MediaViewer>().Single());
        }

        /// <summary>
        /// Walks the view tree, so it must run on the UI thread; each caller wraps it in OnUi.
        /// </summary>
        private static RibbonButtonControl Button(MediaViewer viewer, int id) => All(viewer).OfType<RibbonButtonControl>().Single(b => b.TagId == id);

        /// <summary>A tap on a ribbon button of the viewer; the host's answer (toasts, launches...).</summary>
        private string Ribbon(MediaViewer viewer, int id)
        {
            var button = device.Host.OnUi(() => Button(viewer, id));
            // PerformClick runs on the UI thread, then the dump is taken.
            device.Host.OnUi(() => button.PerformClick());
            // BackFromOtherApp takes the dump and returns the text used here. Only its unindented
            // lines are kept, minus those starting with "activity" or "dialog", so callers can
            // look for words such as "launched" or "toast".
            return device.BackFromOtherApp(device.Host.Dump()).Split("\n").Where(l => !l.StartsWith(" ") && !l.StartsWith("activity") && !l.StartsWith("dialog")).Aggregate("", (a, l) => a + l + "\n");
        }

        /// <summary>
        /// Lazy pre-order walk of a view and all its descendants; it reads child lists as it goes,
        /// so it must be enumerated on the UI thread.
        /// </summary>
        private static IEnumerable<View> All(View view) =>
            new[] { view }.Concat(view is ViewGroup g ? Enumerable.Range(0, g.ChildCount).SelectMany(i => All(g.GetChildAt(i))) : Enumerable.Empty<View>());

        /// <summary>Small media files in the device's Download folder: a JPEG photo (400x300, orange), a WAV, a text file, a video and an unknown file.</summary>
        private static string MakeMediaFiles()
        {
            string folder = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath;
            using (var jpeg = File.Create(Path.Combine(folder, "a.jpg")))
            {
                // One RGB triple repeated for each of the 400 × 300 pixels, flattened into a
                // single byte array.
                byte[] rgb = Enumerable.Repeat(new byte[] { 0xE0, 0x80, 0x20 }, 400 * 300).SelectMany(p => p).ToArray();
                // Written as a JPEG at quality 90, so pixel values come back only close to those
                // written.
                new StbImageWriteSharp.ImageWriter().WriteJpg(rgb, 400, 300, StbImageWriteSharp.ColorComponents.RedGreenBlue, jpeg, 90);
            }
            using (var wav = new BinaryWriter(File.Create(Path.Combine(folder, "b.wav"))))
            {
                // A standard RIFF WAV header: the RIFF size is 36 plus the data size, and a
                // 16-byte fmt chunk follows with format 1 (PCM) and one channel.
                wav.Write("RIFF"u8); wav.Write(36 + 16000); wav.Write("WAVEfmt "u8); wav.Write(16); wav.Write((short)1); wav.Write((short)1);
                // 8000 samples a second, 8000 bytes a second, 1-byte blocks and 8 bits a sample,
                // so the 16000 data bytes last 2 seconds.
                wav.Write(8000); wav.Write(8000); wav.Write((short)1); wav.Write((short)8); wav.Write("data"u8); wav.Write(16000); wav.Write(new byte[16000]);
            }
            // Rewritten on each call, so an edit saved by an earlier test is undone.
            File.WriteAllText(Path.Combine(folder, "c.txt"), "hello media viewer");
            // The video and the unknown file are plain byte arrays of 64 and 4 bytes.
            File.WriteAllBytes(Path.Combine(folder, "d.mp4"), new byte[64]);
            File.WriteAllBytes(Path.Combine(folder, "e.bin"), new byte[4]);
            return folder;
        }
    }
}
