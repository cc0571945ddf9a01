/*
 * Tests file-explorer helpers that need no device: the back/forward navigation history, the
 * extension-based MIME lookup, and zipping a folder tree then unzipping it in place. Each test
 * builds its own objects or temp folder, so the tests share no state.
 */
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Utility;
using Xunit;

namespace WinX.Tests
{
    public class FileExplorerTests
    {
        /// <summary>
        /// Only the path varies between steps. The display name is the path's last segment, so
        /// "/a/b/c" gives "c".
        /// </summary>
        private static NavigationStep Step(string path) => new NavigationStep(StorageMediaType.Files, "window", path, Path.GetFileName(path));

        [Fact]
        public void NavigationGoesBackAndForwardOverTheSteps()
        {
            var navigation = new NavigationManager();
            navigation.AddNavigationStep(Step("/a"));
            navigation.AddNavigationStep(Step("/a/b"));
            navigation.AddNavigationStep(Step("/a/b/c"));

            // From /a/b/c, each MoveBack returns the step before. At the first step it returns
            // null rather than throwing, and MoveForward behaves the same at the last step.
            Assert.Equal("/a/b", navigation.MoveBack().BreadCrumbPath);
            Assert.Equal("/a", navigation.MoveBack().BreadCrumbPath);
            Assert.False(navigation.CanMoveBack);
            Assert.Null(navigation.MoveBack());
            Assert.Equal("/a/b", navigation.MoveForward().BreadCrumbPath);
            Assert.Equal("/a/b/c", navigation.MoveForward().BreadCrumbPath);
            Assert.False(navigation.CanMoveForward);
            Assert.Null(navigation.MoveForward());
        }

        [Fact]
        public void NavigationDropsTheStepsAheadAndKeepsARepeatedFolderOnce()
        {
            var navigation = new NavigationManager();
            navigation.AddNavigationStep(Step("/a"));
            navigation.AddNavigationStep(Step("/a/b"));
            navigation.AddNavigationStep(Step("/a/b"));
            navigation.MoveBack();
            // Adding after a MoveBack drops the steps ahead, leaving /a, /x. Had the repeated /a/b
            // been stored twice, the MoveBack below would land on /a/b instead of /a.
            navigation.AddNavigationStep(Step("/x"));

            Assert.False(navigation.CanMoveForward);
            Assert.Equal("/a", navigation.MoveBack().BreadCrumbPath);
            Assert.Equal("/x", navigation.MoveForward().BreadCrumbPath);
            Assert.False(navigation.CanMoveForward);
        }

        [Fact]
        public void MimeTypesComeFromTheExtension()
        {
            // Case and any directory part are ignored. An unknown or missing extension gives the
            // literal "unknown/unknown", not null.
            Assert.Equal("image/png", MimeHelper.GetMimeType("photo.PNG"));
            Assert.Equal("audio/amr", MimeHelper.GetMimeType("/sdcard/voice.amr"));
            Assert.True(MimeHelper.IsVideoFile("clip.mp4"));
            Assert.False(MimeHelper.IsImageFile("notes.txt"));
            Assert.Equal("unknown/unknown", MimeHelper.GetMimeType("archive.unknownext"));
            Assert.Equal("unknown/unknown", MimeHelper.GetMimeType("no-extension"));
        }

        [Fact]
        public void ZipAFolderAndUnzipItBack()
        {
            string root = Directory.CreateTempSubdirectory("winx-zip").FullName;
            string folder = Path.Combine(root, "docs");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "one.txt"), "first");
            File.WriteAllText(Path.Combine(folder, "sub", "two.txt"), "second");

            // TryZip is expected to write docs.zip beside the folder, and TryUnzip to rebuild docs
            // with its subfolder. The folder is deleted in between, so the checked files can only
            // come from the archive.
            Assert.True(ZipUtility.TryZip(folder));
            Directory.Delete(folder, true);
            Assert.True(ZipUtility.TryUnzip(folder + ".zip"));

            Assert.Equal("first", File.ReadAllText(Path.Combine(folder, "one.txt")));
            Assert.Equal("second", File.ReadAllText(Path.Combine(folder, "sub", "two.txt")));
            Assert.False(ZipUtility.TryUnzip(Path.Combine(root, "missing.zip")));
        }
    }
}
