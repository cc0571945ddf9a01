/*
 * Gathers RAM and storage figures and builds the drive tiles the launcher shows.
 * InitializeMemoryControls assembles tile data for RAM, internal storage, each removable volume
 * found by GetSDCardPaths, and optional FTP and OneDrive entries, then creates a MemoryControl for
 * each tile. GetMomoryDetails turns a drive path into a MemoryDetails through
 * BaseUtilities.ConvertToMemoryDetails, or reads RAM when no path is given. The service also
 * resolves the recycle bin and settings backup locations, creating them when missing, and keeps
 * the activity and its ActivityManager until it is disposed.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Java.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using static Com.TalmeRex.Launcher.WinX.Utility.BaseUtilities;
using static Com.TalmeRex.Launcher.WinX.Resource;
using Environment = Android.OS.Environment;
using File = Java.IO.File;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class MemoryService : IDisposable
    {
        /// <summary>
        /// Root of primary external storage; it serves as the internal drive's folder and is also
        /// left out of the removable volume list. Any exception yields an empty string.
        /// </summary>
        private static string CDriveInternalFolder
        {
            get
            {
                try
                {
                    return Environment.ExternalStorageDirectory.AbsolutePath;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        private MainActivityBase mainActivity;
        private ActivityManager activityManager;
        private bool disposedValue;

        public MemoryService(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
            this.activityManager = mainActivity.GetSystemService(Context.ActivityService) as ActivityManager;
        }

        public bool IsMemoryLow()
        {
            ActivityManager.MemoryInfo memoryInfo = new ActivityManager.MemoryInfo();
            activityManager.GetMemoryInfo(memoryInfo);
            return memoryInfo.LowMemory;
        }

        public string GetLocalDiskRootPath()
        {
            return Environment.DataDirectory.Path;
        }

        public string GetDownloadFolderPath()
        {
            return Environment.GetExternalStoragePublicDirectory(Environment.DirectoryDownloads).AbsolutePath;
        }
        internal string GetDocumentsFolderPath()
        {
            return Environment.GetExternalStoragePublicDirectory(Environment.DirectoryDocuments).AbsolutePath;
        }

        internal MemoryDetails GetMomoryDetails(string drivePath)
        {
            try
            {
                // A null or empty path selects RAM instead of a disk; any exception returns null.
                if (!string.IsNullOrEmpty(drivePath))
                {
                    StatFs stat = new StatFs(drivePath);
                    return GetMemoryDetailsFromStats(stat);
                }

                return GetRamInfo();

            }
            catch { }
            return null;
        }

        /// <summary>
        /// Each app-specific external files directory is cut down to its volume root, e.g.
        /// /storage/ABCD-1234/Android/data/pkg/files becomes /storage/ABCD-1234, while
        /// /storage/emulated/0/... becomes /storage/emulated and is filtered out. Roots containing
        /// emulated, self or sdcard0, and the primary storage root, are excluded. Null entries
        /// become empty strings and are skipped.
        /// </summary>
        private IList<string> GetSDCardPaths()
        {
            File[] externalDirs = mainActivity.GetExternalFilesDirs(null);
            var storage = new List<string>();
            if (externalDirs != null && externalDirs.Length > 0)
            {
                foreach (var file in externalDirs)
                {
                    string path = GetSecondLevelDir(file);
                    string pathLower = path.ToLower();
                    if (!string.IsNullOrWhiteSpace(pathLower))
                    {
                        if (!pathLower.Contains("emulated") && !pathLower.Contains("self") && !pathLower.Contains("sdcard0"))
                        {
                            if (path != CDriveInternalFolder)
                            {
                                storage.Add(path);
                            }
                        }
                    }
                }
            }
            return storage;
        }

        /// <summary>
        /// Returns the first two path segments with a leading slash. A null directory, an empty
        /// path or fewer than two segments give an empty string, e.g. /mnt gives empty.
        /// </summary>
        private string GetSecondLevelDir(File directory)
        {
            if (directory is null || string.IsNullOrEmpty(directory.AbsolutePath)) return string.Empty;
            var split = directory.AbsolutePath.Trim('/').Split('/');
            if (split.Length >= 2)
            {
                return "/" + split[0] + "/" + split[1];
            }

            return string.Empty;
        }
        public List<MemoryControlData> InitializeMemoryControls(MainActivityBase mainActivity, LinearLayout memoryControlContainer, bool showRam, bool showFtp, EventHandler onClickCallback)
        {
            if (memoryControlContainer != null)
            {
                memoryControlContainer.RemoveAllViews();
            }
            // Drive letters are handed out in order by post-increment: internal storage is C, the
            // first removable volume D, the next E.
            char driveIndex = 'C';
            var memControls = new List<MemoryControlData>();
            if (showRam)
            {
                memControls.Add(new MemoryControlData { Id = 1, ImageResource = Resource.Drawable.memory, MemoryControlTitle = mainActivity.GetString(Resource.String.memoryView_ram), StorageMediaType = StorageMediaType.None, Clickable = false }); ;
            }

            memControls.Add(new MemoryControlData { Id = 2, ImageResource = Resource.Drawable.cDrive, MemoryControlTitle = mainActivity.GetString(Resource.String.memoryView_internalMemory) + string.Format(" ({0}:)", driveIndex++), DrivePath = GetLocalDiskRootPath(), RootFolderPath = CDriveInternalFolder, StorageMediaType = StorageMediaType.Files, Clickable = true });

            var externalStorage = GetSDCardPaths();
            // RAM is fixed at 1 and internal storage at 2. Removable volumes start at 3, and FTP
            // and OneDrive continue the same counter, so IDs stay unique even when RAM is hidden.
            int id = 3;
            foreach (var path in externalStorage)
            {
                memControls.Add(new MemoryControlData { Id = id++, ImageResource = Resource.Drawable.drive, MemoryControlTitle = mainActivity.GetString(Resource.String.memoryView_externalMemory) + string.Format(" ({0}:)", driveIndex++), DrivePath = path, RootFolderPath = path, StorageMediaType = StorageMediaType.Files, Clickable = true });

            }
            if (showFtp)
            {
                if (!mainActivity.LauncherSettings.HideFtpShortcut)
                {
                    memControls.Add(new MemoryControlData { Id = id++, MemoryControlTitle = mainActivity.FTPService.FtpDriveName, RootFolderPath = mainActivity.FTPService.FtpDriveName, DrivePath= string.Empty, StorageMediaType = StorageMediaType.Ftp, ImageResource = Resource.Drawable.ftpDrive , Clickable = true});
                }
                
            }
            
            if(!mainActivity.LauncherSettings.HideOneDriveShortcut)
            {
                memControls.Add(new MemoryControlData { Id = id++, MemoryControlTitle = mainActivity.OneDriveService.OnedriveFolderName, RootFolderPath = mainActivity.OneDriveService.OnedriveFolderName, DrivePath = string.Empty, StorageMediaType = StorageMediaType.OneDrive, ImageResource = Resource.Drawable.onedrive, Clickable = true });
            }

            // With no container the list is still built and returned and only the views are
            // skipped; tiles that are not clickable, such as RAM, get no handler.
            if (memoryControlContainer != null)
            {
                foreach (var control in memControls)
                {
                    MemoryControl memoryControl = new MemoryControl(mainActivity);
                    memoryControl.Initialize(control);
                    memoryControlContainer.AddView(memoryControl);
                    if (control.Clickable && onClickCallback != null)
                    {
                        BaseUtilities.ConfigureAsyncButtonHandlers(memoryControl, onClickCallback);
                    }
                }
            }
            return memControls;
        }

        public string RecycleBinFolderPath
        {
            get
            {
                // The folder sits under the app's private data directory and is created on any
                // access that finds it missing.
                string path = System.IO.Path.Combine(mainActivity.ApplicationContext.PackageManager.GetPackageInfo(mainActivity.ApplicationContext.PackageName, default(PackageInfoFlags)).ApplicationInfo.DataDir, "Recycle Bin");
                File recycleBinDir = new File(path);
                if (!recycleBinDir.Exists())
                {
                    recycleBinDir.Mkdirs();
                }
                return path;
            }
        }

        /// <summary>
        /// Local backups return an absolute path under the primary storage root, while OneDrive
        /// backups return a folder name relative to the OneDrive root. A null answer from
        /// ExistsAsync counts as failure and throws ApplicationException before any folder is
        /// created.
        /// </summary>
        public async Task<string> GetLauncherBackupPathAsync(CancellationToken ct, bool createIfNotExistant)
        {
            if(!mainActivity.LauncherSettings.UseOneDriveForBackup)
            {
                string path = CDriveInternalFolder + "/Documents/WinXSettingsBackup";
                File backupDir = new File(path);
                if(createIfNotExistant && !backupDir.Exists())
                {
                    backupDir.Mkdirs();
                }
                return path;
            }

            string launcherSettingsBackupFolderDir = "WinXSettingsBackup";

            bool? snapshotDirExists = await mainActivity.OneDriveService.ExistsAsync(ct, launcherSettingsBackupFolderDir);
            if(!snapshotDirExists.HasValue)
            {
                throw new ApplicationException();
            }
            if(createIfNotExistant)
            {
                if (!snapshotDirExists.Value)
                {
                    await mainActivity.OneDriveService.CreateFileOrFolderAsync(ct, string.Empty, launcherSettingsBackupFolderDir, true);
                }
            }
            return launcherSettingsBackupFolderDir;
        }

        internal MemoryDetails GetRamInfo()
        {
            ActivityManager.MemoryInfo memInfo = new ActivityManager.MemoryInfo();
            activityManager.GetMemoryInfo(memInfo);
            // 1048576 bytes is one MiB, e.g. a TotalMem of 4294967296 gives 4096; integer division
            // drops any remainder.
            int totalInMB = (int)(memInfo.TotalMem / 1048576L);
            int availableInMB = (int)(memInfo.AvailMem / 1048576L);
            return BaseUtilities.ConvertToMemoryDetails(totalInMB, availableInMB);
        }

        private MemoryDetails GetMemoryDetailsFromStats(StatFs stat)
        {
            // Dividing the block size and the block counts each by 1024 makes their product
            // roughly megabytes. For example, a 4096-byte block becomes 4 and 2621440 available
            // blocks become 2560, which gives 10240. Division truncates, so a block size under
            // 1024 bytes yields 0.
            int blockSize = (int)(stat.BlockSizeLong / 1024L);
            int availableBlocks = (int)(stat.AvailableBlocksLong / 1024L);
            int blockCount = (int)(stat.BlockCountLong / 1024L);
            int calcAvailSpace = availableBlocks * blockSize;
            return BaseUtilities.ConvertToMemoryDetails(blockCount * blockSize, calcAvailSpace);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only drops references; a second call does nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    this.activityManager = null;
                    this.mainActivity = null;
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
