using System.IO;
using System.Linq;
using Android.App;
using Android.Media;
using Android.Util;

namespace Com.TalmeRex.Launcher.WinX.FileExplorer
{
    /// <summary>
    /// Tells the media store about a file or folder the file explorer created, moved or deleted, so that
    /// galleries and players show the change (a folder is scanned with every file below it).
    /// </summary>
    public class SingleMediaScanner : Java.Lang.Object, MediaScannerConnection.IOnScanCompletedListener
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(SingleMediaScanner);

        private readonly string path;
        private readonly bool isDirectory;

        public SingleMediaScanner(string path, bool isDirectory)
        {
            this.path = path;
            this.isDirectory = isDirectory;
        }

        public void Scan()
        {
            // An existing folder is passed with every file below it, folder first. A file, or a
            // folder that no longer exists, is passed alone. An unreadable subfolder makes the
            // enumeration throw out of Scan.
            string[] paths = isDirectory && Directory.Exists(path)
                ? Directory.EnumerateFiles(path, "*", SearchOption.AllDirectories).Prepend(path).ToArray()
                : new[] { path };
            MediaScannerConnection.ScanFile(Application.Context, paths, null, this);
        }

        /// <summary>
        /// Called once per scanned path. The uri is null when that path failed to scan.
        /// </summary>
        public void OnScanCompleted(string scannedPath, Android.Net.Uri uri)
        {
            Log.Debug(TAG, $"Scanned {scannedPath}: {uri}");
        }
    }
}
