/*
 * Drives the launcher through a shared device fixture, which sends text commands, reads answers
 * and dumps, and runs code on the UI thread, to check the search panel, File Explorer windows, the
 * recycle bin, an FTP drive, the OneDrive check and an animated GIF wallpaper. Most tests build
 * real files under Documents or Pictures, open a window by tapping labels, then compare what the
 * front folder window lists, what the command answers say and what lands on disk. Views walks the
 * visible view tree, Front takes the last folder window it finds, and Items waits for idle before
 * reading that window's labels. Most tests put back the settings and files they change and close
 * their windows, so the next test starts from the home screen.
 */
using Com.TalmeRex.Launcher.WinX;
using Com.TalmeRex.Launcher.WinX.Views;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Com.TalmeRex.Launcher.WinX.Utility;
using Android.Widget;
using Xunit;

namespace WinX.Tests
{
    /// <summary>Jobs 27-35: search apps and the web; the File Explorer.</summary>
    [Collection("device")]
    public class JobsFilesTests
    {
        /// <summary>
        /// The fixture shared by every test of the "device" collection; all commands, dumps and
        /// UI-thread calls go through it.
        /// </summary>
        private readonly DeviceFixture device;

        /// <summary>
        /// xUnit hands in the collection's single fixture, so state left by one test is seen by the
        /// next.
        /// </summary>
        public JobsFilesTests(DeviceFixture device) => this.device = device;

        private MainActivityBase Main => device.Main;

        /// <summary>
        /// Read once, when the class is first used; OpenTestFolder builds every test folder below
        /// it.
        /// </summary>
        private static readonly string Documents = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments).AbsolutePath;

        /// <summary>
        /// OnUi takes a function with a result, so the action is wrapped with a dummy 0 to run work
        /// that returns nothing on the UI thread.
        /// </summary>
        private void Ui(Action action) => device.Host.OnUi(() =>
        {
            action();
            return 0;
        });

        /// <summary>
        /// The command's answer goes through BackFromOtherApp and its result is returned; callers
        /// look in it for "ok", "launched:" or "toast:" text.
        /// </summary>
        private string Tap(string key) => device.BackFromOtherApp(device.Host.Execute("tap " + key));

        /// <summary>A long tap on an item of the folder window in front, the finger lifted where it was: the drag it starts ends there, its menu stays.</summary>
        private void LongTap(string label)
        {
            // The test fails here unless the command's answer starts with "ok".
            Assert.StartsWith("ok", device.Host.Execute("longtap " + label));
        }

        /// <summary>The folder window in front.</summary>
        private FolderView Front() => Views<FolderView>().Last();

        /// <summary>The views of a type on the screen (or below <paramref name="root"/>), in drawing order.</summary>
        private List<T> Views<T>(Android.Views.View root = null) => device.Host.OnUi(() =>
        {
            // Filled in pre-order, a parent before its children and children by index, so later
            // entries are drawn above earlier ones; Front relies on this when it takes the last
            // folder window.
            var found = new List<T>();
            void Walk(Android.Views.View v)
            {
                // A view counts only when its own flag is Visible.
                if (v is T t && v.Visibility == Android.Views.ViewStates.Visible)
                {
                    found.Add(t);
                }
                // A group that isn't Visible is not entered, so views below a hidden parent are
                // left out even when their own flag is Visible.
                if (v is Android.Views.ViewGroup g && v.Visibility == Android.Views.ViewStates.Visible)
                {
                    for (int i = 0; i < g.ChildCount; i++)
                    {
                        Walk(g.GetChildAt(i));
                    }
                }
            }
            // With no root given, the walk covers the activity window's whole tree.
            Walk(root ?? Main.Window.DecorView);
            return found;
        });

        /// <summary>The items the folder window shows.</summary>
        private List<string> Items()
        {
            // Waits up to 5000 ms for idle, so a listing still being filled after a refresh or a
            // tap is read complete.
            device.Host.WaitIdle(5000);
            // The search stays below the front window, so items of windows behind it are not
            // counted; the labels come in drawing order, which the tests compare as the window's
            // sort order.
            return Views<FileExplorerAppControl>(Front()).Select(c => device.Host.OnUi(() => c.Label)).ToList();
        }

        /// <summary>Taps the folder window's ribbon button (FolderView.RibbonButtonId_*) or navigation button (back 0, forward 1, up 2).</summary>
        private string Press(int ribbonId = 0, int navigation = -1)
        {
            // A navigation index wins over the ribbon id, which is then ignored; the default -1
            // selects the ribbon path.
            if (navigation >= 0)
            {
                // An index above 2 throws an out-of-range error instead of tapping.
                Assert.StartsWith("ok", Tap(new[] { "\uf15c", "\uf182", "\uf19c" }[navigation])); // by the glyph the dump shows, in the window in front
            }
            else
            {
                // First throws when the front window has no visible ribbon button with that tag,
                // which fails the test.
                device.Host.OnUi(() => Views<RibbonButtonControl>(Front()).First(b => b.TagId == ribbonId).PerformClick());
            }
            // The dump is returned for callers that want the screen after the press; most ignore
            // it.
            return device.Host.Dump();
        }

        /// <summary>A folder of Documents made for the test, opened in File Explorer from This PC.</summary>
        private string OpenTestFolder(string name)
        {
            string folder = Path.Combine(Documents, name);
            // A folder left by an earlier run is removed with its contents, so the window opens on
            // an empty folder.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(folder);
            // Starting from home with no windows open, the three taps open This PC, then
            // Documents, then the new folder, in a fresh window; their answers are not checked.
            device.Home();
            CloseWindows();
            Tap("This PC");
            Tap("Documents folder");
            Tap(name);
            return folder;
        }

        private void CloseWindows()
        {
            // The check runs again after each tap, so the loop goes on while any visible window
            // still shows a close button.
            while (Views<Android.Views.View>().Any(v => v.Id == Resource.Id.WindowTitleClose))
            {
                Tap("WindowTitleClose");
            }
        }

        [Fact]
        public void SearchFiltersAppsLaunchesThemAndSearchesTheWebKeepingHistory()
        {
            // The test starts from the home screen so the search button is reachable.
            device.Home();
            // the suggestion fetch must fail here without reaching the outside host: its proxy is a closed local port
            var proxy = new ClosedProxy();
            // The default proxy is process-wide, so every HttpClient made without its own proxy,
            // the suggestion fetch included, asks this one.
            System.Net.Http.HttpClient.DefaultProxy = proxy;
            // Both references are taken once on the UI thread; their members are read later inside
            // OnUi calls.
            var settings = device.Host.OnUi(() => Main.LauncherAgnosticSettings);
            var search = device.Host.OnUi(() => Main.FindViewById<SearchViewLayout>(Resource.Id.searchViewLayout));
            void Open()
            {
                // An open panel is closed first, so the search button's tap that follows starts
                // from a closed panel.
                if (device.Host.OnUi(() => search.Visibility) == Android.Views.ViewStates.Visible)
                {
                    device.Host.Execute("tap closeButton");
                }
                device.Host.Execute("tap cortanaButton");
            }
            Open();
            // Typing a prefix filters the app list: an app whose name matches is shown and one
            // that doesn't is left out.
            Assert.StartsWith("ok", device.Host.Execute("type seachViewTextView chr"));
            string dump = device.Host.Dump();
            Assert.Contains("SearchViewAppControl desc=\"Chrome\"", dump);
            Assert.DoesNotContain("desc=\"Gmail\"", dump);
            // The pause gives the suggestion fetch for the typed text time to fail through the
            // closed proxy; the dump after it must carry no exception text.
            Thread.Sleep(700);
            Assert.DoesNotContain("exception", device.Host.Dump());
            device.Host.Execute("type seachViewTextView new york");
            // The query is checked as it reaches the proxy: the space appears as "%20", not as
            // "%2520", which escaping twice would give.
            Assert.True(SpinWait.SpinUntil(() => proxy.Asked.Contains("?output=toolbar&q=new%20york"), 5000)); // escaped once
            device.Host.Execute("type seachViewTextView chr");

            // The glyph tap launches a VIEW intent with the typed text as its search query, and
            // the same text must then be in the stored history.
            string answer = device.BackFromOtherApp(device.Host.Execute("tap \uf189"));
            Assert.Contains("launched: Intent { act=android.intent.action.VIEW dat=https://www.bing.com/search?q=chr", answer);
            Assert.Contains("chr", device.Host.OnUi(() => settings.SearchHistory.ToList()));
            // Tapping the listed app launches that app's component.
            Assert.Contains("cmp=com.android.chrome/", device.BackFromOtherApp(device.Host.Execute("tap Chrome")));

            Open();
            // The suggestion rows are read as KeyboardSettingControl; a row of any other type
            // makes the cast throw.
            var history = device.Host.OnUi(() =>
            {
                var container = Main.FindViewById<LinearLayout>(Resource.Id.query_suggestions_container);
                return Enumerable.Range(0, container.ChildCount).Select(i => ((KeyboardSettingControl)container.GetChildAt(i)).Description).ToList();
            });
            // The entry is removed before the assertion, so stored history is cleaned up even if
            // the check fails.
            Ui(() => settings.SearchHistory.Remove("chr"));
            Assert.Contains("chr", history);

            // Widening and then narrowing must bring the stored width back to its first value, and
            // the panel's layout width must follow the stored one.
            int width = device.Host.OnUi(() => Main.LauncherSettings.SearchViewWidth);
            device.Host.Execute("tap resizeButton");
            device.Host.Execute("tap rightButton2");
            Assert.True(device.Host.OnUi(() => Main.LauncherSettings.SearchViewWidth) > width);
            Assert.Equal(device.Host.OnUi(() => Main.LauncherSettings.SearchViewWidth), device.Host.OnUi(() => search.LayoutParameters.Width));
            device.Host.Execute("tap leftButton2");
            Assert.Equal(width, device.Host.OnUi(() => Main.LauncherSettings.SearchViewWidth));
            // Home first, then the close button, leaves the search panel shut for later tests.
            device.Home();
            device.Host.Execute("tap closeButton");
        }

        /// <summary>A proxy that keeps the queries of the addresses asked for and points at a closed local port.</summary>
        private sealed class ClosedProxy : System.Net.IWebProxy
        {
            /// <summary>
            /// A concurrent bag, since GetProxy may be called on the HTTP stack's own thread while
            /// the test reads the queries.
            /// </summary>
            public System.Collections.Concurrent.ConcurrentBag<string> Asked { get; } = new();

            public System.Net.ICredentials Credentials { get; set; }

            public Uri GetProxy(Uri destination)
            {
                // Only the query part is kept, which is all the test matches on.
                Asked.Add(destination.Query);
                return new Uri("http://127.0.0.1:9");
            }

            /// <summary>
            /// No host is bypassed, so every request goes to the proxy address.
            /// </summary>
            public bool IsBypassed(Uri host) => false;
        }

        [Fact]
        public void FileExplorerBrowsesThisPcNavigatesSortsAndSwitchesTheView()
        {
            string folder = OpenTestFolder("Browse");
            // The entries are made after the window opened, so the refresh that follows is needed
            // to list them.
            Directory.CreateDirectory(Path.Combine(folder, "Alpha"));
            File.WriteAllText(Path.Combine(folder, "b.txt"), "bb");
            File.WriteAllText(Path.Combine(folder, "c.txt"), "c");
            Press(2); // refresh
            // Folders come before files; by name descending, "c.txt" precedes "b.txt".
            Assert.Equal(new[] { "Alpha", "c.txt", "b.txt" }, Items()); // the window starts sorted by name, descending
            // A tap on the name header flips the order to ascending.
            Tap("nameHeaderLayout");
            Assert.Equal(new[] { "Alpha", "b.txt", "c.txt" }, Items());
            Tap("Alpha");
            Assert.Empty(Items());
            // Back returns to the test folder, and forward goes into the empty Alpha again.
            Press(navigation: 0);
            Assert.Contains("b.txt", Items());
            Press(navigation: 1);
            Assert.Empty(Items());
            // Two steps up: from Alpha to the test folder, then to Documents, which lists the test
            // folder.
            Press(navigation: 2);
            Press(navigation: 2);
            Assert.Contains("Browse", Items());
            Tap("Internal memory (C:)");
            Assert.Contains("Documents", Items());
            Press(navigation: 2); // up from the drive's root: This PC
            Assert.Contains("Documents folder", Items());

            // Of the two view options, the one unlike the current style is chosen, so the setting
            // must change; the first style is then written back directly.
            var style = device.Host.OnUi(() => Main.LauncherSettings.SelectedFolderAppsViewStyle);
            Press(12);
            Tap(style == FolderAppsViewStyle.ListWithDetails ? "Small icons" : "Details");
            Assert.NotEqual(style, device.Host.OnUi(() => Main.LauncherSettings.SelectedFolderAppsViewStyle));
            Ui(() => Main.LauncherSettings.UpdateFolderAppsViewStyleSetting(style));
            CloseWindows();
        }

        [Fact]
        public void FileExplorerCreatesANewFolderFileTextDocumentSpreadsheetAndPresentation()
        {
            string folder = OpenTestFolder("Create");
            // Each kind takes a fresh press of the ribbon's new-item button; the names come out as
            // "Folder", "File", "File.txt", "File.xlsx" and "File.pptx".
            foreach (string kind in new[] { "Folder", "File", "Text document", "Excel spreadsheet", "PowerPoint presentation" })
            {
                Press(3);
                Tap(kind);
            }
            Assert.True(Directory.Exists(Path.Combine(folder, "Folder")));
            Assert.True(File.Exists(Path.Combine(folder, "File")));
            Assert.Equal("New Text File", File.ReadAllText(Path.Combine(folder, "File.txt")));
            // The spreadsheet and presentation are zip packages: the first checks the first
            // entry's name, the second checks that an entry exists.
            Assert.Equal("[Content_Types].xml", new System.IO.Compression.ZipArchive(File.OpenRead(Path.Combine(folder, "File.xlsx"))).Entries[0].FullName);
            Assert.Contains("ppt/presentation.xml", new System.IO.Compression.ZipArchive(File.OpenRead(Path.Combine(folder, "File.pptx"))).Entries.Select(e => e.FullName));
            // Folder first, then files by name descending: "File.xlsx" above "File.txt" ('x' after
            // 't'), above "File.pptx" ('t' after 'p'), with "File" last as the shortest.
            Assert.Equal(new[] { "Folder", "File.xlsx", "File.txt", "File.pptx", "File" }, Items());
            Press(3);
            Tap("Folder");
            // A new name that sorts above "Folder" in descending order takes first place and
            // pushes "Folder" down, which the check after skipping one item shows.
            Assert.Contains("Folder", Items().Skip(1)); // a second one gets a name of its own
            CloseWindows();
        }

        [Fact]
        public void FileExplorerCopiesCutsPastesRenamesDeletesZipsAndUnzips()
        {
            string folder = OpenTestFolder("Edit");
            Directory.CreateDirectory(Path.Combine(folder, "Target"));
            File.WriteAllText(Path.Combine(folder, "note.txt"), "hello");
            // Each file is made after the window opened, so each is followed by a refresh.
            Press(2);
            File.WriteAllText(Path.Combine(folder, "move.txt"), "moved");
            Press(2);
            // Copy from the item's menu, then paste through the ribbon inside Target.
            LongTap("note.txt");
            Tap("Copy");
            Tap("Target");
            Press(8); // paste
            // Target holds only the copied file.
            Assert.Equal(new[] { "note.txt" }, Items());
            Press(navigation: 0);
            // Cut, then paste through Target's own menu rather than the ribbon; the file moves and
            // the copied original stays put.
            LongTap("move.txt");
            Tap("Cut");
            LongTap("Target");
            Tap("Paste");
            Assert.Equal("moved", File.ReadAllText(Path.Combine(folder, "Target", "move.txt")));
            Assert.False(File.Exists(Path.Combine(folder, "move.txt")));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(folder, "note.txt")));

            LongTap("note.txt");
            Tap("Rename");
            // The rename field is taken as the last visible EditText on screen.
            var edit = Views<EditText>().Last();
            Ui(() =>
            {
                edit.Text = "renamed.txt";
                // Sending Done from the code ends the edit the way the keyboard key would.
                edit.OnEditorAction(Android.Views.InputMethods.ImeAction.Done);
            });
            Assert.True(File.Exists(Path.Combine(folder, "renamed.txt")));
            Assert.Contains("renamed.txt", Items());

            LongTap("Target");
            // Compressing the folder writes "Target.zip" beside it.
            Tap("Compress");
            Assert.True(File.Exists(Path.Combine(folder, "Target.zip")));
            // The folder is deleted before extracting, so the file found after extraction can only
            // come from the archive.
            Directory.Delete(Path.Combine(folder, "Target"), true);
            Press(2);
            LongTap("Target.zip");
            Tap("Extract");
            Assert.Equal("moved", File.ReadAllText(Path.Combine(folder, "Target", "move.txt")));
            CloseWindows();
        }

        [Fact]
        public void RecycleBinTakesDeletedFilesShowsWhereTheyWereRestoresAndEmpties()
        {
            string folder = OpenTestFolder("Recycle");
            File.WriteAllText(Path.Combine(folder, "old.txt"), "old");
            Press(2);
            LongTap("old.txt");
            Tap("Delete");
            // The deletion waits for the dialog's confirmation.
            Tap("ok_button");
            Assert.False(File.Exists(Path.Combine(folder, "old.txt")));
            Assert.Empty(Items());
            CloseWindows();
            // The bin is opened from the desktop once the windows are closed.
            Tap("Recycle Bin");
            Assert.Contains("old.txt", Items());
            LongTap("old.txt");
            Tap("Show original location");
            // The original location is shown under the drive's label, not as the absolute path.
            Assert.Contains("#dialogMessage \"Internal memory (C:)/Documents/Recycle/old.txt\"", device.Host.Dump());
            Tap("ok_button");
            LongTap("old.txt");
            Tap("Restore");
            // Restoring asks for confirmation too; the file returns with its content and leaves
            // the bin's listing.
            Tap("ok_button");
            Assert.Equal("old", File.ReadAllText(Path.Combine(folder, "old.txt")));
            Assert.DoesNotContain("old.txt", Items());

            // The bin's folder on disk is read here so it can be checked after emptying.
            string bin = device.Host.OnUi(() => Main.MemoryService.RecycleBinFolderPath);
            CloseWindows();
            // A second deletion gives the bin something to empty.
            Tap("This PC");
            Tap("Documents folder");
            Tap("Recycle");
            LongTap("old.txt");
            Tap("Delete");
            Tap("ok_button");
            CloseWindows();
            Tap("Recycle Bin");
            Press(18); // empty the bin
            Tap("ok_button");
            Assert.Empty(Items());
            // Emptying must clear the folder on disk as well as the listing.
            Assert.Empty(Directory.EnumerateFileSystemEntries(bin));
            CloseWindows();
        }

        [Fact]
        public void AFileIsSharedPutOnTheDesktopAndSetAsWallpaper()
        {
            string folder = OpenTestFolder("Share");
            // A PNG image, written from a fixed literal, to share and to use as wallpaper.
            File.WriteAllBytes(Path.Combine(folder, "pic.png"), Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg=="));
            Press(2);
            LongTap("pic.png");
            // Sharing launches the system chooser intent.
            Assert.Contains("launched: Intent { act=android.intent.action.CHOOSER", Tap("Share"));
            string wallpaper = Path.Combine(StandIn.Device.Folder("system"), "wallpaper.png");
            // The wallpaper file before the change is kept, so the test can put it back or remove
            // it.
            byte[] before = File.Exists(wallpaper) ? File.ReadAllBytes(wallpaper) : null;
            LongTap("pic.png");
            // An answer with no toast means setting the wallpaper raised no message.
            Assert.DoesNotContain("toast", Tap("Set as wallpaper"));
            Assert.StartsWith("wallpaper still 1x1 centre #", device.Wallpaper());
            // With no wallpaper file before the test, the one written is deleted.
            if (before == null)
            {
                File.Delete(wallpaper);
            }
            else
            {
                File.WriteAllBytes(wallpaper, before);
            }
            LongTap("pic.png");
            Tap("Create desktop shortcut");
            // Exactly one desktop item carries the file's label.
            Assert.Single(Views<DesktopAppControl>(), c => c.Label == "pic.png");
            CloseWindows();
            var shortcut = Views<DesktopAppControl>().Single(c => c.Label == "pic.png");
            // The shortcut is removed through the app service, which leaves the desktop as the
            // test found it.
            Ui(() => Main.AppService.RemoveAppsFromDesktopView(new[] { shortcut }));
            Assert.DoesNotContain(Views<DesktopAppControl>(), c => c.Label == "pic.png");
        }

        [Fact]
        public void OpeningAFileShowsTheMediaViewerOrSendsAViewIntentWithItsMimeType()
        {
            string folder = OpenTestFolder("Open");
            // The file holds only a PDF header line; the type in the intent comes from the name.
            File.WriteAllText(Path.Combine(folder, "doc.pdf"), "%PDF-1.4");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "some notes");
            Press(2);
            // Opening launches a VIEW intent with a file URI ending in the folder's path and the
            // type application/pdf.
            Assert.Matches("launched: Intent { act=android.intent.action.VIEW dat=file://.*/Documents/Open/doc.pdf typ=application/pdf ", Tap("doc.pdf"));
            // The item stays listed, as no refresh follows; tapping the deleted file must show a
            // toast and launch nothing.
            File.Delete(Path.Combine(folder, "doc.pdf"));
            string missing = Tap("doc.pdf");
            Assert.Contains("toast:", missing);
            Assert.DoesNotContain("launched:", missing);
            // A text file opens inside the launcher's media viewer, whose edit box shows the
            // file's text.
            Tap("notes.txt");
            Assert.Contains("SwipableEditText #mediavieweredittext \"some notes\"", device.Host.Dump());
            CloseWindows();
        }

        /// <summary>An item dragged onto the window <paramref name="to"/> (its status bar, which names its item count); then
        /// the wait for the window's progress bar to go (the transfer to or from the FTP server ends).</summary>
        private void Drag(string label, FolderView to)
        {
            // The status bar's text is used as the drop target's label for the drag command.
            string status = device.Host.OnUi(() => to.FindViewById<Android.Widget.TextView>(Resource.Id.bottomBarStatusTextBox).Text);
            Assert.Equal("ok", device.Host.Execute($"drag {label} {status}"));
            // Polls up to 100 times, 100 ms apart, about 10 s in all, while the progress bar
            // shows; past that the helper returns without failing.
            for (int i = 0; i < 100 && device.Host.OnUi(() => to.FindViewById(Resource.Id.progressBar).Visibility) == Android.Views.ViewStates.Visible; i++)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>Start, Personalize, then the File Explorer page.</summary>
        private void OpenFileExplorerSettings()
        {
            // Going home and closing windows first makes the Start button reachable and the page a
            // fresh one each time.
            device.Home();
            CloseWindows();
            Tap("windowsFontIconButton");
            Tap("personalize_start_panel_button");
            Tap("File Explorer");
        }

        [Fact]
        public void FtpDriveSignsInListsAndCopiesBothWaysWithARealServer()
        {
            // The served tree: a folder "Shared" with an empty subfolder, a text file and four
            // bytes that include 0 and 255.
            string served = Directory.CreateTempSubdirectory("winx-ftp").FullName;
            Directory.CreateDirectory(Path.Combine(served, "Shared", "Inner"));
            File.WriteAllText(Path.Combine(served, "Shared", "a.txt"), "alpha");
            File.WriteAllBytes(Path.Combine(served, "Shared", "b.bin"), new byte[] { 0, 1, 2, 255 });
            // Debian's python3-pyftpdlib (.ci/run installs it) on the port FTPService connects to, with a user and a password
            var server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p 21 -u winx -P ftp-secret -w -d {served}") { RedirectStandardError = true, RedirectStandardOutput = true });
            // Both redirected streams are read asynchronously so their buffers never fill and
            // block the server.
            server.BeginErrorReadLine();
            server.BeginOutputReadLine();
            try
            {
                // Waits up to 100 times 100 ms until a TCP connection succeeds, stopping early if
                // the process exits.
                for (int i = 0; !server.HasExited && !CanConnect() && i < 100; i++)
                {
                    Thread.Sleep(100);
                }
                Assert.False(server.HasExited, "the FTP server did not start");

                OpenFileExplorerSettings();
                // Signing in with no host name gives a toast at once.
                Assert.Contains("toast: \"Ftp host name empty error\"", Tap("ftpSignIn"));
                device.Host.Type("ftpHostName", "127.0.0.1");
                device.Host.Type("ftpUserName", "winx");
                device.Host.Type("ftpPassword", "wrong");
                // The wrong password returns "ok" at once, as the refusal comes later.
                Assert.StartsWith("ok", Tap("ftpSignIn")); // the server refuses it after a delay
                device.Host.Type("ftpPassword", "ftp-secret");
                // While that first sign-in waits, both buttons answer as disabled.
                Assert.Contains("'ftpSignIn' is disabled", Tap("ftpSignIn")); // no second run while one waits (it froze the UI thread)
                Assert.Contains("'ftpSignOut' is disabled", Tap("ftpSignOut"));
                OpenFileExplorerSettings(); // the page built again has its own buttons: its sign-in waits for the first, then signs in
                device.Host.Type("ftpPassword", "ftp-secret");
                // Dumps are gathered until the answers hold the 530 refusal and the latest dump no
                // longer shows the sign-in button disabled, for at most about 10 s.
                string answers = Tap("ftpSignIn"), dump = "";
                for (int i = 0; i < 100 && !(answers.Contains("Code: 530") && !System.Text.RegularExpressions.Regex.IsMatch(dump, @"#ftpSignIn\b[^\n]* disabled")); i++)
                {
                    Thread.Sleep(100);
                    answers += dump = device.Host.Execute("dump");
                }
                Assert.Contains("toast: \"Code: 530 Message: Authentication failed.\"", answers);
                // The only toast is the refusal of the wrong password; the sign-in with the right
                // one raised none.
                Assert.DoesNotContain(answers.Split('\n'), line => line.Contains("toast:") && !line.Contains("Code: 530"));
                Assert.DoesNotContain("toast", Tap("ftpSignIn"));
                // The host name entered is kept in the settings after the sign-in.
                Assert.Equal("127.0.0.1", device.Host.OnUi(() => Main.LauncherAgnosticSettings.FtpHostName));

                string folder = OpenTestFolder("Ftp");
                File.WriteAllBytes(Path.Combine(folder, "up.bin"), new byte[] { 9, 8, 7 });
                Press(2);
                // The local window is saved before This PC opens a second window, which becomes
                // the front one.
                FolderView local = Front();
                Tap("This PC");
                Tap("Devices and drives");
                Tap("FTP drive");
                Tap("Shared");
                // The FTP listing follows the same order: the folder first, then files by name
                // descending.
                Assert.Equal(new[] { "Inner", "b.bin", "a.txt" }, Items());
                // Opening a file on the FTP drive only shows a toast.
                Assert.Contains("toast: \"Ftp file cant open\"", Tap("a.txt"));
                FolderView ftp = Front();

                // From the FTP window into the local one; the four bytes, 0 and 255 included,
                // arrive unchanged.
                Drag("b.bin", local);
                Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(Path.Combine(folder, "b.bin")));
                // With the FTP window at the drive's root, the local file dragged onto it lands at
                // the top of the served folder.
                Press(navigation: 2); // up to the drive's root
                Drag("up.bin", ftp);
                Assert.Equal(new byte[] { 9, 8, 7 }, File.ReadAllBytes(Path.Combine(served, "up.bin")));

                OpenFileExplorerSettings();
                Tap("ftpSignOut");
                // Signing out clears host, user and password; concatenating them gives "" only
                // when each is empty or null.
                Assert.Equal("", device.Host.OnUi(() => Main.LauncherAgnosticSettings.FtpHostName + Main.LauncherAgnosticSettings.FtpUsername + Main.LauncherAgnosticSettings.FtpPassword));
            }
            finally
            {
                // The server is stopped and the windows closed even when an assertion failed.
                server.Kill();
                server.WaitForExit();
                CloseWindows();
            }

            static bool CanConnect()
            {
                try
                {
                    // A successful connection means the server is listening; a refused one throws
                    // SocketException, and other exceptions propagate.
                    using var probe = new System.Net.Sockets.TcpClient("127.0.0.1", 21);
                    return true;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    return false;
                }
            }
        }

        [Fact]
        public void OneDriveEndsAtThePurchaseCheck()
        {
            device.Home();
            CloseWindows();
            Tap("This PC");
            Tap("Devices and drives");
            Tap("OneDrive");
            // Opening OneDrive ends in the subscription dialog, with nothing listed.
            Assert.Contains("#dialogMessage \"Subscription expired or missing\"", device.Host.Dump());
            Assert.Empty(Items());
            Tap("cancel_button");
            CloseWindows();
        }

        /// <summary>A 4x4 GIF of two frames, each of one colour (0xRRGGBB) shown for its delay (in hundredths of a second).</summary>
        private static byte[] TwoFrameGif(int first, int firstDelay, int second, int secondDelay)
        {
            var gif = new List<byte>();
            // GIF89a header, needed for the graphic control blocks that carry the delays.
            gif.AddRange("GIF89a"u8.ToArray());
            // Width 4 and height 4, each little-endian; 0x80 sets the global table with size bits
            // 0, which means two entries; background index 0, no aspect ratio.
            gif.AddRange(new byte[] { 4, 0, 4, 0, 0x80, 0, 0 }); // 4x4, a global table of two colours
            foreach (int color in new[] { first, second })
            {
                // RGB bytes from the int: 0xFF0000 gives FF, 00, 00; any bits above the low 24 are
                // dropped.
                gif.AddRange(new[] { (byte)(color >> 16), (byte)(color >> 8), (byte)color });
            }
            foreach (var (index, delay) in new[] { (0, firstDelay), (1, secondDelay) })
            {
                // Graphic control block: size 4, no flags, delay little-endian (80 gives 0x50,
                // 0x00), transparent index 0, terminator.
                gif.AddRange(new byte[] { 0x21, 0xF9, 4, 0, (byte)delay, (byte)(delay >> 8), 0, 0 });
                // Image descriptor at 0,0 of size 4x4 with no local table.
                gif.AddRange(new byte[] { 0x2C, 0, 0, 0, 0, 4, 0, 4, 0, 0 });
                // LZW with 3-bit codes: a clear code (4) before every two indices keeps the code size, then the end code (5)
                var codes = new List<int>();
                // Eight rounds of three codes, plus the end code, give 25 codes for the 16 pixels.
                for (int n = 0; n < 16; n += 2)
                {
                    codes.AddRange(new[] { 4, index, index });
                }
                codes.Add(5);
                // 25 codes of 3 bits are 75 bits, rounded up to (75 + 7) / 8 = 10 bytes.
                var data = new byte[((codes.Count * 3) + 7) / 8];
                for (int bit = 0; bit < codes.Count * 3; bit++)
                {
                    // Bits go least significant first: stream bit b is bit b%3 of code b/3, stored
                    // at bit b%8 of byte b/8; the first code, 4 (binary 100), sets bit 2 of byte
                    // 0.
                    data[bit / 8] |= (byte)(((codes[bit / 3] >> (bit % 3)) & 1) << (bit % 8));
                }
                // Minimum code size 2, which gives clear code 4, end code 5 and 3-bit codes, then
                // a single sub-block of 10 bytes.
                gif.AddRange(new byte[] { 2, (byte)data.Length });
                gif.AddRange(data);
                // A zero-length sub-block ends the frame's data.
                gif.Add(0);
            }
            // Trailer byte closing the file.
            gif.Add(0x3B);
            return gif.ToArray();
        }

        [Fact]
        public void AnAnimatedGifSetAsWallpaperPlaysAsTheLiveWallpaperAndItsSettingsShowThePreview()
        {
            string pictures = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath;
            string path = Path.Combine(pictures, "live.gif");
            // Opaque ARGB values, as the posted bitmap's GetPixel returns them.
            const int red = unchecked((int)0xFFFF0000), blue = unchecked((int)0xFF0000FF), black = unchecked((int)0xFF000000);
            // Red shows for 80 hundredths (800 ms), then blue for 40 (400 ms).
            File.WriteAllBytes(path, TwoFrameGif(0xFF0000, 80, 0x0000FF, 40));
            var settings = device.Host.OnUi(() => Main.LauncherSettings.LiveWallperSettings);
            // The first aspect setting is kept so the toggles can be checked against it.
            bool keepAspect = device.Host.OnUi(() => settings.KeepAspect);
            void SetAsWallpaper()
            {
                device.Home();
                CloseWindows();
                Tap("This PC");
                // Devices and drives is tapped only when This PC doesn't already list the drive.
                if (!device.Host.Dump().Contains("\"Internal memory (C:)\""))
                {
                    Tap("Devices and drives");
                }
                Tap("Internal memory (C:)");
                Tap("Pictures");
                LongTap("live.gif");
                Assert.Contains("launched: Intent { act=android.service.wallpaper.LIVE_WALLPAPER_CHOOSER", Tap("Set as wallpaper"));
                Assert.Equal(path, device.Host.OnUi(() => settings.FilePath));
            }
            try
            {
                SetAsWallpaper();
                Assert.Contains("TextView \"Settings\"", device.Host.Dump());
                Assert.Equal("ok", Tap("WinX Launcher")); // the launcher's wallpaper, in the chooser
                var surface = device.Host.OnUi(() => StandIn.Device.LiveWallpaperSurface);
                // The centre of the 1080x2340 frame: 1080 / 2 = 540 and 2340 / 2 = 1170.
                int Centre() => surface.Posted.GetPixel(540, 1170);
                // Polls every 5 ms, fails after 5000 ms and returns the time waited.
                long Until(Func<bool> condition)
                {
                    var clock = System.Diagnostics.Stopwatch.StartNew();
                    while (!condition())
                    {
                        Assert.True(clock.ElapsedMilliseconds < 5000, "the wallpaper did not change");
                        Thread.Sleep(5);
                    }
                    return clock.ElapsedMilliseconds;
                }
                // Waiting for blue first means the change back to red marks the start of a frame,
                // so the time until red goes measures a whole first frame.
                Until(() => Centre() == blue);
                Until(() => Centre() == red); // the first frame begins
                long shown = Until(() => Centre() != red);
                Assert.Equal(blue, Centre()); // the second frame, after the first's delay
                // The first frame's 800 ms, within 500 to 1200 to allow for the interval between
                // drawn frames.
                Assert.InRange(shown, 500, 1200); // 800 ms, give or take the time between two drawn frames
                Assert.Matches("\nwallpaper live Com.TalmeRex.Launcher.WinX.Services.LiveWallpaper.GifWallpaperService, frame 1080x2340 centre #ff(ff0000|0000ff)", device.Host.Dump());

                SetAsWallpaper();
                Tap("Settings");
                Assert.Contains("activity Com.TalmeRex.Launcher.WinX.Services.LiveWallpaper.LiveWallpaperSettingsActivity", device.Host.Dump());
                Until(() => System.Text.RegularExpressions.Regex.IsMatch(device.Host.Dump(), "#liveWallPaperImageView bitmap 1080x2340 centre #ff(ff0000|0000ff)")); // the preview plays
                Tap("liveWallpaperMaintainAspectRatio");
                Assert.Equal(!keepAspect, device.Host.OnUi(() => settings.KeepAspect));
                // the wallpaper follows: a square GIF kept square on the tall screen leaves black above and below
                Until(() => surface.Posted.GetPixel(540, 10) == (keepAspect ? red : black) || surface.Posted.GetPixel(540, 10) == (keepAspect ? blue : black));
                Tap("liveWallpaperMaintainAspectRatio");
                Assert.Equal(keepAspect, device.Host.OnUi(() => settings.KeepAspect));
                // Back closes the settings activity.
                device.Host.Execute("key back");
                Assert.DoesNotContain("LiveWallpaperSettingsActivity", device.Host.Dump());
            }
            finally
            {
                device.Host.OnUi(() =>
                {
                    // The live wallpaper is unbound, and the GIF and windows cleaned up, even when
                    // a check failed.
                    StandIn.Device.UnbindLiveWallpaper();
                    return 0;
                });
                File.Delete(path);
                CloseWindows();
            }
        }
    }
}
