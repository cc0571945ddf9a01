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
        private readonly DeviceFixture device;

        public JobsFilesTests(DeviceFixture device) => this.device = device;

        private MainActivityBase Main => device.Main;

        private static readonly string Documents = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments).AbsolutePath;

        private void Ui(Action action) => device.Host.OnUi(() =>
        {
            action();
            return 0;
        });

        private string Tap(string key) => device.BackFromOtherApp(device.Host.Execute("tap " + key));

        /// <summary>A long tap on an item of the folder window in front, the finger lifted where it was: the drag it starts ends there, its menu stays.</summary>
        private void LongTap(string label)
        {
            Assert.StartsWith("ok", device.Host.Execute("longtap " + label));
        }

        /// <summary>The folder window in front.</summary>
        private FolderView Front() => Views<FolderView>().Last();

        /// <summary>The views of a type on the screen (or below <paramref name="root"/>), in drawing order.</summary>
        private List<T> Views<T>(Android.Views.View root = null) => device.Host.OnUi(() =>
        {
            var found = new List<T>();
            void Walk(Android.Views.View v)
            {
                if (v is T t && v.Visibility == Android.Views.ViewStates.Visible)
                {
                    found.Add(t);
                }
                if (v is Android.Views.ViewGroup g && v.Visibility == Android.Views.ViewStates.Visible)
                {
                    for (int i = 0; i < g.ChildCount; i++)
                    {
                        Walk(g.GetChildAt(i));
                    }
                }
            }
            Walk(root ?? Main.Window.DecorView);
            return found;
        });

        /// <summary>The items the folder window shows.</summary>
        private List<string> Items()
        {
            device.Host.WaitIdle(5000);
            return Views<FileExplorerAppControl>(Front()).Select(c => device.Host.OnUi(() => c.Label)).ToList();
        }

        /// <summary>Taps the folder window's ribbon button (FolderView.RibbonButtonId_*) or navigation button (back 0, forward 1, up 2).</summary>
        private string Press(int ribbonId = 0, int navigation = -1)
        {
            device.Host.OnUi(() => navigation >= 0
                ? Views<CustomFontTextView>(Front()).First(b => b.Parent is LinearLayout l && l.Id == Resource.Id.navigationButtonsContainer && (int)b.Tag == navigation).PerformClick()
                : Views<RibbonButtonControl>(Front()).First(b => b.TagId == ribbonId).PerformClick());
            return device.Host.Dump();
        }

        /// <summary>A folder of Documents made for the test, opened in File Explorer from This PC.</summary>
        private string OpenTestFolder(string name)
        {
            string folder = Path.Combine(Documents, name);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(folder);
            device.Home();
            CloseWindows();
            Tap("This PC");
            Tap("Documents folder");
            Tap(name);
            return folder;
        }

        private void CloseWindows()
        {
            while (Views<Android.Views.View>().Any(v => v.Id == Resource.Id.WindowTitleClose))
            {
                Tap("WindowTitleClose");
            }
        }

        [Fact]
        public void SearchFiltersAppsLaunchesThemAndSearchesTheWebKeepingHistory()
        {
            device.Home();
            // the suggestion fetch must fail here without reaching the outside host: its proxy is a closed local port
            System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:9");
            var settings = device.Host.OnUi(() => Main.LauncherAgnosticSettings);
            var search = device.Host.OnUi(() => Main.FindViewById<SearchViewLayout>(Resource.Id.searchViewLayout));
            void Open()
            {
                if (device.Host.OnUi(() => search.Visibility) == Android.Views.ViewStates.Visible)
                {
                    device.Host.Execute("tap closeButton");
                }
                device.Host.Execute("tap cortanaButton");
            }
            Open();
            Assert.StartsWith("ok", device.Host.Execute("type seachViewTextView chr"));
            string dump = device.Host.Dump();
            Assert.Contains("SearchViewAppControl desc=\"Chrome\"", dump);
            Assert.DoesNotContain("desc=\"Gmail\"", dump);
            Thread.Sleep(700);
            Assert.DoesNotContain("exception", device.Host.Dump());

            string answer = device.BackFromOtherApp(device.Host.Execute("tap \uf189"));
            Assert.Contains("launched: Intent { act=android.intent.action.VIEW dat=https://www.bing.com/search?q=chr", answer);
            Assert.Contains("chr", device.Host.OnUi(() => settings.SearchHistory.ToList()));
            Assert.Contains("cmp=com.android.chrome/", device.BackFromOtherApp(device.Host.Execute("tap Chrome")));

            Open();
            var history = device.Host.OnUi(() =>
            {
                var container = Main.FindViewById<LinearLayout>(Resource.Id.query_suggestions_container);
                return Enumerable.Range(0, container.ChildCount).Select(i => ((KeyboardSettingControl)container.GetChildAt(i)).Description).ToList();
            });
            Ui(() => settings.SearchHistory.Remove("chr"));
            Assert.Contains("chr", history);

            int width = device.Host.OnUi(() => Main.LauncherSettings.SearchViewWidth);
            device.Host.Execute("tap resizeButton");
            device.Host.Execute("tap rightButton2");
            Assert.True(device.Host.OnUi(() => Main.LauncherSettings.SearchViewWidth) > width);
            Assert.Equal(device.Host.OnUi(() => Main.LauncherSettings.SearchViewWidth), device.Host.OnUi(() => search.LayoutParameters.Width));
            device.Host.Execute("tap leftButton2");
            Assert.Equal(width, device.Host.OnUi(() => Main.LauncherSettings.SearchViewWidth));
            device.Home();
            device.Host.Execute("tap closeButton");
        }

        [Fact]
        public void FileExplorerBrowsesThisPcNavigatesSortsAndSwitchesTheView()
        {
            string folder = OpenTestFolder("Browse");
            Directory.CreateDirectory(Path.Combine(folder, "Alpha"));
            File.WriteAllText(Path.Combine(folder, "b.txt"), "bb");
            File.WriteAllText(Path.Combine(folder, "c.txt"), "c");
            Press(2); // refresh
            Assert.Equal(new[] { "Alpha", "c.txt", "b.txt" }, Items()); // the window starts sorted by name, descending
            Tap("nameHeaderLayout");
            Assert.Equal(new[] { "Alpha", "b.txt", "c.txt" }, Items());
            Tap("Alpha");
            Assert.Empty(Items());
            Press(navigation: 0);
            Assert.Contains("b.txt", Items());
            Press(navigation: 1);
            Assert.Empty(Items());
            Press(navigation: 2);
            Press(navigation: 2);
            Assert.Contains("Browse", Items());
            Tap("Internal memory (C:)");
            Assert.Contains("Documents", Items());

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
            foreach (string kind in new[] { "Folder", "File", "Text document", "Excel spreadsheet", "PowerPoint presentation" })
            {
                Press(3);
                Tap(kind);
            }
            Assert.True(Directory.Exists(Path.Combine(folder, "Folder")));
            Assert.True(File.Exists(Path.Combine(folder, "File")));
            Assert.Equal("New Text File", File.ReadAllText(Path.Combine(folder, "File.txt")));
            Assert.Equal("[Content_Types].xml", new System.IO.Compression.ZipArchive(File.OpenRead(Path.Combine(folder, "File.xlsx"))).Entries[0].FullName);
            Assert.Contains("ppt/presentation.xml", new System.IO.Compression.ZipArchive(File.OpenRead(Path.Combine(folder, "File.pptx"))).Entries.Select(e => e.FullName));
            Assert.Equal(new[] { "Folder", "File.xlsx", "File.txt", "File.pptx", "File" }, Items());
            Press(3);
            Tap("Folder");
            Assert.Contains("Folder", Items().Skip(1)); // a second one gets a name of its own
            CloseWindows();
        }

        [Fact]
        public void FileExplorerCopiesCutsPastesRenamesDeletesZipsAndUnzips()
        {
            string folder = OpenTestFolder("Edit");
            Directory.CreateDirectory(Path.Combine(folder, "Target"));
            File.WriteAllText(Path.Combine(folder, "note.txt"), "hello");
            Press(2);
            File.WriteAllText(Path.Combine(folder, "move.txt"), "moved");
            Press(2);
            LongTap("note.txt");
            Tap("Copy");
            Tap("Target");
            Press(8); // paste
            Assert.Equal(new[] { "note.txt" }, Items());
            Press(navigation: 0);
            LongTap("move.txt");
            Tap("Cut");
            LongTap("Target");
            Tap("Paste");
            Assert.Equal("moved", File.ReadAllText(Path.Combine(folder, "Target", "move.txt")));
            Assert.False(File.Exists(Path.Combine(folder, "move.txt")));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(folder, "note.txt")));

            LongTap("note.txt");
            Tap("Rename");
            var edit = Views<EditText>().Last();
            Ui(() =>
            {
                edit.Text = "renamed.txt";
                edit.OnEditorAction(Android.Views.InputMethods.ImeAction.Done);
            });
            Assert.True(File.Exists(Path.Combine(folder, "renamed.txt")));
            Assert.Contains("renamed.txt", Items());

            LongTap("Target");
            Tap("Compress");
            Assert.True(File.Exists(Path.Combine(folder, "Target.zip")));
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
            Tap("ok_button");
            Assert.False(File.Exists(Path.Combine(folder, "old.txt")));
            Assert.Empty(Items());
            CloseWindows();
            Tap("Recycle Bin");
            Assert.Contains("old.txt", Items());
            LongTap("old.txt");
            Tap("Show original location");
            Assert.Contains("#dialogMessage \"Internal memory (C:)/Documents/Recycle/old.txt\"", device.Host.Dump());
            Tap("ok_button");
            LongTap("old.txt");
            Tap("Restore");
            Tap("ok_button");
            Assert.Equal("old", File.ReadAllText(Path.Combine(folder, "old.txt")));
            Assert.DoesNotContain("old.txt", Items());

            string bin = device.Host.OnUi(() => Main.MemoryService.RecycleBinFolderPath);
            CloseWindows();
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
            Assert.Empty(Directory.EnumerateFileSystemEntries(bin));
            CloseWindows();
        }

        [Fact]
        public void AFileIsSharedPutOnTheDesktopAndSetAsWallpaper()
        {
            string folder = OpenTestFolder("Share");
            File.WriteAllBytes(Path.Combine(folder, "pic.png"), Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg=="));
            Press(2);
            LongTap("pic.png");
            Assert.Contains("launched: Intent { act=android.intent.action.CHOOSER", Tap("Share"));
            string wallpaper = Path.Combine(StandIn.Device.Folder("system"), "wallpaper.png");
            byte[] before = File.Exists(wallpaper) ? File.ReadAllBytes(wallpaper) : null;
            LongTap("pic.png");
            Assert.DoesNotContain("toast", Tap("Set as wallpaper"));
            Assert.Equal(1, device.Host.OnUi(() => Android.App.WallpaperManager.GetInstance(Main).Drawable.IntrinsicWidth));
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
            Assert.Single(Views<DesktopAppControl>(), c => c.Label == "pic.png");
            CloseWindows();
            var shortcut = Views<DesktopAppControl>().Single(c => c.Label == "pic.png");
            Ui(() => Main.AppService.RemoveAppsFromDesktopView(new[] { shortcut }));
            Assert.DoesNotContain(Views<DesktopAppControl>(), c => c.Label == "pic.png");
        }

        [Fact]
        public void OpeningAFileShowsTheMediaViewerOrSendsAViewIntentWithItsMimeType()
        {
            string folder = OpenTestFolder("Open");
            File.WriteAllText(Path.Combine(folder, "doc.pdf"), "%PDF-1.4");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "some notes");
            Press(2);
            Assert.Matches("launched: Intent { act=android.intent.action.VIEW dat=file://.*/Documents/Open/doc.pdf typ=application/pdf ", Tap("doc.pdf"));
            File.Delete(Path.Combine(folder, "doc.pdf"));
            string missing = Tap("doc.pdf");
            Assert.Contains("toast:", missing);
            Assert.DoesNotContain("launched:", missing);
            Tap("notes.txt");
            Assert.Contains("SwipableEditText #mediavieweredittext \"some notes\"", device.Host.Dump());
            CloseWindows();
        }

        [Fact]
        public void OneDriveEndsAtThePurchaseCheck()
        {
            device.Home();
            CloseWindows();
            Tap("This PC");
            Tap("Devices and drives");
            Tap("OneDrive");
            Assert.Contains("#dialogMessage \"Subscription expired or missing\"", device.Host.Dump());
            Assert.Empty(Items());
            Tap("cancel_button");
            CloseWindows();
        }
    }
}
