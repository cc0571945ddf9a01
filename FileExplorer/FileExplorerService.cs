/*
 * Backs a launcher's file explorer. It lists, creates, copies, moves, renames, deletes, shares and
 * opens entries across the storage kinds chosen by StorageMediaType: local files, MediaStore
 * images, videos and audio, OneDrive, FTP and launcher desktop folders. It also builds icons,
 * thumbnails and breadcrumb labels for those entries. Listing enters through
 * GetListOfFoldersOrFilesAsync, which dispatches to a reader per kind; the readers return
 * DesktopApp items (mostly FileExplorerApp) ordered folders first, either by Sort or by MediaStore
 * ordering. Local paths arrive as breadcrumb text and ProcessFolderName turns them into real paths
 * before any file call, while GetBreadCrumbPathForSystemFolder does the reverse, both relying on
 * MemoryControlDataList and the recycle bin path. Changes to local files end by raising
 * ConventionalFolderUpdated on the UI thread and rescanning the touched paths, and the service
 * holds a cached root list that is cleared when quick-access settings change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Util;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Exception = System.Exception;
using Stream = System.IO.Stream;

namespace Com.TalmeRex.Launcher.WinX.FileExplorer
{
    /// <summary>
    /// Owns no native resources; Dispose only detaches event subscribers and drops the activity
    /// reference.
    /// </summary>
    public class FileExplorerService : IDisposable
    {
        #region Private fields

        /// <summary>
        /// Log tag used by OpenFile when it writes errors to the Android log.
        /// </summary>
        private static readonly string TAG = "TalmeRexWinX_" + nameof(FileExplorerService);
        /// <summary>
        /// Source of string resources, settings and the other services; Dispose sets it to null,
        /// after which members that read it throw.
        /// </summary>
        private MainActivityBase mainActivity;
        /// <summary>
        /// Cache for the root listing built by GetListOfRootLevelFolders; null means it must be
        /// rebuilt, which ResetRootLevelFolderList forces.
        /// </summary>
        private List<DesktopApp> rootLevelFolders;
        /// <summary>
        /// Storage roots and their titles, used to map between real paths and breadcrumb labels;
        /// filled lazily by the property or replaced by InitializeMemoryControls.
        /// </summary>
        private List<MemoryControlData> memoryControlDataList;
        private bool disposedValue;

        /// <summary>
        /// Each of these labels is looked up on every access, so it follows the current resource
        /// configuration rather than being captured once.
        /// </summary>
        private string DocumentsFolderName =>
            mainActivity.GetString(Resource.String.fileExplorer_documentsFolder);
        private string DownloadFolderName =>
            mainActivity.GetString(Resource.String.fileExplorer_downloadFolder);
        /// <summary>
        /// Also serves as the breadcrumb label that ProcessFolderName recognises and turns back
        /// into the recycle bin's real path.
        /// </summary>
        public string RecycleBinFolderName =>
            mainActivity.GetString(Resource.String.fileExplorer_recycleBin);
        public string ThisPCFolderName
        {
            get
            {
                return mainActivity.GetString(Resource.String.fileExplorer_thisPC);
            }
        }

        #endregion

        /// <summary>
        /// Signature for asynchronous handlers that take the usual sender and EventArgs pair.
        /// </summary>
        public delegate Task EventHandlerAsync(object sender, EventArgs e);
        public delegate void StorageMediaTypeEventHandler(object sender, StorageMediaTypeEventArgs e);

        /// <summary>
        /// Raised on the UI thread through InvokeConventionalFolderUpdated after entries change,
        /// carrying the media type that changed.
        /// </summary>
        public event StorageMediaTypeEventHandler ConventionalFolderUpdated;

        #region Properties

        /// <summary>
        /// Lazy accessor: when the list is null or empty, it asks MemoryService to build the
        /// controls without a container or click handler, so path mapping works before any view
        /// exists.
        /// </summary>
        public List<MemoryControlData> MemoryControlDataList
        {
            get
            {
                if (memoryControlDataList == null || memoryControlDataList.Count == 0)
                {
                    // An empty result is retried on the next access, because the Count check fires
                    // again.
                    memoryControlDataList = mainActivity.MemoryService.InitializeMemoryControls(
                        mainActivity, null, false, true, null);
                }

                return memoryControlDataList;
            }
            private set => memoryControlDataList = value;
        }

        #endregion

        /// <summary>
        /// Subscribes to quick-access shortcut setting changes so that the cached root list is
        /// rebuilt with the new set of visible folders.
        /// </summary>
        public FileExplorerService(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
            mainActivity.LauncherSettings.FileExplorerQuickAccessShortcutSettingChanged += (sender, e) => ResetRootLevelFolderList();
        }

        public static bool IsMediaFile(string fileUri)
        {
            return fileUri.StartsWith("content://", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Opens an entry in whatever app handles it. Web addresses go to the browser, local paths
        /// get a VIEW intent with a MIME type guessed from fileName, and content URIs are parsed as
        /// intent URIs. Any exception is logged and reported with the generic not-found toast.
        /// </summary>
        public void OpenFile(string fileUri, string fileName)
        {
            try
            {
                // The prefix test ignores case and matches both http and https addresses.
                if (fileUri.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    // The browser call is not awaited; OpenFile returns right after starting it.
                    BaseUtilities.OpenBrowserAsync(mainActivity, fileUri, true);
                    return;
                }

                if (!IsMediaFile(fileUri))
                {
                    var file = new Java.IO.File(fileUri);
                    // A missing local file shows a toast that names it instead of launching a
                    // viewer.
                    if (file.Exists())
                    {
                        string mimeType = MimeHelper.GetMimeType(fileName);
                        Android.Net.Uri uri = Android.Net.Uri.FromFile(file);
                        var intent = new Intent("android.intent.action.VIEW");
                        // NewTask starts the viewer in its own task, and the read and write grants
                        // let the receiving app act on the file URI.
                        intent.SetFlags(ActivityFlags.NewTask
                            | ActivityFlags.GrantReadUriPermission
                            | ActivityFlags.GrantWriteUriPermission
                            | ActivityFlags.GrantPersistableUriPermission);
                        // The scheme and MIME type are normalized before the intent is sent.
                        intent.SetDataAndTypeAndNormalize(uri, mimeType);
                        mainActivity.TryStartActivity(intent, Resource.String.file_explorer_fileNotExistentError);
                    }
                    else
                    {
                        string message = string.Format(
                            mainActivity.GetString(Resource.String.file_explorer_fileNotExistentErrorFormat), file.Name);
                        BaseUtilities.ShowToast(mainActivity, message);
                    }
                }
                else
                {
                    // For content URIs the whole string is parsed as an intent URI with
                    // IntentUriType.None, then launched through the same TryStartActivity path.
                    Intent intent = Intent.ParseUri(fileUri, IntentUriType.None);
                    mainActivity.TryStartActivity(intent, Resource.String.file_explorer_fileNotExistentError);
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, string.Format("OpenFile. Error during OpenFile. Exception: {0}", ex));
                BaseUtilities.ShowToast(mainActivity, Resource.String.file_explorer_fileNotExistentError);
            }
        }

        /// <summary>
        /// Opens a readable stream for a file of the given storage kind, and the caller must
        /// dispose it. Images read through the content resolver, OneDrive loads through its
        /// service, and Files opens the path directly; any other kind, Videos and Audio included,
        /// returns null.
        /// </summary>
        public static async Task<Stream> LoadStreamAsync(MainActivityBase mainActivity, string filePath, StorageMediaType mediaType)
        {
            switch (mediaType)
            {
                case StorageMediaType.Images:
                    Android.Net.Uri uri = Android.Net.Uri.Parse(filePath);
                    return mainActivity.ApplicationContext.ContentResolver.OpenInputStream(uri);
                case StorageMediaType.OneDrive:
                    return await mainActivity.OneDriveService.LoadImageFileAsStreamAsync(filePath);
                case StorageMediaType.Files:
                    return System.IO.File.OpenRead(filePath);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Single entry point for listing a location. StorageMediaType.None yields the root
        /// quick-access list and each other kind goes to its own reader. relativePath is a
        /// breadcrumb path or album name, windowViewId matters only for desktop folders, and ct is
        /// passed only to FTP.
        /// </summary>
        public async Task<List<DesktopApp>> GetListOfFoldersOrFilesAsync(StorageMediaType mediaType, string relativePath,
            string windowViewId, FilesSortOption sortOption, CancellationToken ct = default)
        {
            try
            {
                switch (mediaType)
                {
                    case StorageMediaType.None:
                        return GetListOfRootLevelFolders(sortOption);
                    case StorageMediaType.Images:
                    case StorageMediaType.Videos:
                    case StorageMediaType.Audio:
                        return await GetFolderOrFilesAsync(mediaType, relativePath, sortOption);
                    case StorageMediaType.OneDrive:
                        return await GetOnedriveFolderOrFilesAsync(relativePath, sortOption);
                    case StorageMediaType.Ftp:
                        return await GetFtpFolderOrFilesAsync(ct, relativePath, sortOption);
                    case StorageMediaType.Files:
                        return await GetConventionalFilesAsync(relativePath, sortOption);
                    case StorageMediaType.FolderAppControl:
                        return GetDesktopFoldersAndApps(relativePath, windowViewId, sortOption);
                }
            }
            catch (Xamarin.Essentials.PermissionException)
            {
                // PermissionException is passed up unchanged so the caller can ask for permission;
                // GetConventionalFilesAsync also throws it when a folder is missing or storage is
                // not mounted.
                throw;
            }
            catch (Exception ex)
            {
                // Other failures are reported, and the caller receives an empty list, the same
                // result an unlisted media type gets.
                BaseUtilities.SendEmailForBenignException(mainActivity, ex, "GetListOfFoldersOrFilesAsync");
            }

            return new List<DesktopApp>();
        }

        /// <summary>
        /// Removes every occurrence of the media type's name from the window id. Example:
        /// FolderAppControl with the id FolderAppControlabc gives abc.
        /// </summary>
        public static string GetPackageNameFromWindowIdForDesktopFolder(StorageMediaType mediaType, string windowId)
        {
            return windowId.Replace(mediaType.ToString(), string.Empty);
        }

        /// <summary>
        /// Lists launcher desktop items. An empty folderName means the desktop root: top-level
        /// items with no parent, widgets excluded. Otherwise it lists the children of the folder
        /// whose package name is encoded in windowViewId; folderName itself is only tested for
        /// emptiness.
        /// </summary>
        private List<DesktopApp> GetDesktopFoldersAndApps(string folderName, string windowViewId, FilesSortOption sortOption)
        {
            string folderPackageName = GetPackageNameFromWindowIdForDesktopFolder(StorageMediaType.FolderAppControl, windowViewId);

            IEnumerable<DesktopApp> apps = string.IsNullOrEmpty(folderName)
                ? mainActivity.AppService.GetDesktopApps()
                    .Where(t => string.IsNullOrEmpty(t.ParentId) && t.AppType != AppType.Widget)
                : mainActivity.AppService.GetAppsInsideFolder(folderPackageName);

            // OrderByDescending on a bool puts folders (true) before other items. Labels then
            // break ties, descending only for NameDescending and ascending for every other option.
            var foldersFirst = apps.OrderByDescending(t => t.AppType == AppType.Folder);
            return sortOption == FilesSortOption.NameDescending
                ? foldersFirst.ThenByDescending(t => t.Label).ToList()
                : foldersFirst.ThenBy(t => t.Label).ToList();
        }

        /// <summary>
        /// Counts the apps in a desktop folder, treating a null child list as zero.
        /// </summary>
        private int DesktopFolderChildCount(string windowViewId)
        {
            List<DesktopApp> children = mainActivity.AppService.GetAppsInsideFolder(windowViewId);
            return children?.Count ?? 0;
        }

        /// <summary>
        /// Default name for a new item: the localized folder label, or the localized file label
        /// plus an extension for text and Office files. Clashes are resolved later by
        /// GetUniqueFileOrFolderPath, which appends _1, _2 and so on.
        /// </summary>
        private string GetNewFolderOrFileName(CreateOption createType)
        {
            string fileLabel = mainActivity.GetString(Resource.String.file_label);
            switch (createType)
            {
                case CreateOption.Folder:
                    return mainActivity.GetString(Resource.String.folder_label);
                case CreateOption.TxtFile:
                    return fileLabel + ".txt";
                case CreateOption.WordFile:
                    return fileLabel + ".docx";
                case CreateOption.ExcelFile:
                    return fileLabel + ".xlsx";
                case CreateOption.PowerpointFile:
                    return fileLabel + ".pptx";
                default:
                    return fileLabel;
            }
        }

        /// <summary>
        /// Creates a default-named item in a local or OneDrive folder; other media types leave the
        /// state at NA and show no toast. NoOp shows an already-exists toast and Failed shows a
        /// permission toast. Any exception is reported with the attempted name and returns Failed.
        /// </summary>
        public async Task<FileActionState> CreateNewFileOrFolderAsync(CancellationToken ct, StorageMediaType mediaType,
            string relativePath, CreateOption createType)
        {
            // Declared before the try so that the catch block can include the attempted name in
            // its report.
            string nameOfFileOrFolder = string.Empty;
            try
            {
                FileActionState state = FileActionState.NA;
                bool isFolder;
                switch (mediaType)
                {
                    case StorageMediaType.Files:
                        nameOfFileOrFolder = GetNewFolderOrFileName(createType);
                        isFolder = createType == CreateOption.Folder;
                        // raiseEvent is true so listeners refresh after a local create; the
                        // resulting path is discarded.
                        state = CreateNewConventionalFileOrFolder(relativePath, nameOfFileOrFolder, isFolder, true, out _);
                        break;
                    case StorageMediaType.OneDrive:
                        nameOfFileOrFolder = GetNewFolderOrFileName(createType);
                        isFolder = createType == CreateOption.Folder;
                        state = await mainActivity.OneDriveService.CreateFileOrFolderAsync(ct, relativePath, nameOfFileOrFolder, isFolder);
                        break;
                }

                if (state == FileActionState.NoOp)
                {
                    BaseUtilities.ShowToast(mainActivity, Resource.String.folder_view_fileAlreadyExists);
                }
                else if (state == FileActionState.Failed)
                {
                    BaseUtilities.ShowToast(mainActivity, Resource.String.folder_view_actionFailedDueToPermissions);
                }

                return state;
            }
            catch (Exception ex)
            {
                BaseUtilities.SendEmailForBenignException(mainActivity, ex,
                    string.Format("At CreateNewFileOrFolderAsync, mediaType : {0}, relativePath: {1}, nameOfFileOrFolder: {2}",
                        mediaType, relativePath, nameOfFileOrFolder));
                return FileActionState.Failed;
            }
        }

        /// <summary>
        /// Runs the copy or move on a thread-pool thread so that a large folder copy does not block
        /// the caller.
        /// </summary>
        public async Task<FileCopyResultData> MoveConventionalFileOrFolderToNewFolderAsync(string packageToMove,
            string newFolderPackageName, ClipboardExpectedAction expectedAction, string recommendedName = null)
        {
            return await Task.Run(() =>
                MoveConventionalFileOrFolderToNewFolder(packageToMove, newFolderPackageName, expectedAction, recommendedName));
        }

        /// <summary>
        /// Copies packageToMove into a destination given as a breadcrumb or real path, then deletes
        /// the source when the action is Cut. Cutting into the item's own parent is refused with a
        /// toast and NoOp. So is targeting the item itself or any folder inside it.
        /// </summary>
        private FileCopyResultData MoveConventionalFileOrFolderToNewFolder(string packageToMove, string newFolderPackageName,
            ClipboardExpectedAction expectedAction, string recommendedName)
        {
            var source = new Java.IO.File(packageToMove);
            // Breadcrumb labels are turned into a real path first, so the parent and subfolder
            // comparisons work on file system paths.
            newFolderPackageName = ProcessFolderName(newFolderPackageName);

            // Only Cut is blocked here; a Copy into the same folder goes ahead and gets a suffixed
            // unique name.
            if (source.ParentFile.Path == newFolderPackageName && expectedAction == ClipboardExpectedAction.Cut)
            {
                BaseUtilities.ShowToast(mainActivity, Resource.String.app_service_movingTosameLocationMessage);
                return new FileCopyResultData { FileActionState = FileActionState.NoOp };
            }

            // This check also runs for Copy, since copying a folder into its own subtree would
            // list the freshly created copy among its own children.
            if (IsDestinationASubfolder(source, newFolderPackageName))
            {
                BaseUtilities.ShowToast(mainActivity, Resource.String.file_explorer_moveToSubfolderError);
                return new FileCopyResultData { FileActionState = FileActionState.NoOp };
            }

            // The out value is the final full path of the copied file or top-level folder, and it
            // is returned as FinalFileName.
            bool copied = CopyFileOrDirectory(mainActivity, packageToMove, newFolderPackageName, recommendedName, out string finalFileName);
            // The source is deleted only after a copy that fully succeeded, so a failed move
            // leaves the original in place.
            if (copied && expectedAction == ClipboardExpectedAction.Cut)
            {
                DeleteConventionalFileOrFolder(packageToMove);
            }

            return new FileCopyResultData
            {
                FileActionState = copied ? FileActionState.Succeeded : FileActionState.Failed,
                FinalFileName = finalFileName
            };
        }

        /// <summary>
        /// Posts the ConventionalFolderUpdated raise to the UI thread so handlers can touch views.
        /// Exceptions thrown while posting, such as after disposal, are swallowed.
        /// </summary>
        public void InvokeConventionalFolderUpdated(StorageMediaType storageMediaType = StorageMediaType.Files)
        {
            try
            {
                mainActivity.RunOnUiThread(() =>
                    ConventionalFolderUpdated?.Invoke(this, new StorageMediaTypeEventArgs(storageMediaType)));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shares the selected entries in a way that depends on where they live. Desktop apps go as
        /// store links, local files as attachments, OneDrive items as sharable links, and
        /// MediaStore items through a SEND_MULTIPLE chooser.
        /// </summary>
        public async Task ShareAsync(List<App> selectedFiles, StorageMediaType mediaType)
        {
            if (mediaType == StorageMediaType.FolderAppControl)
            {
                // Desktop folders and shortcuts cannot be shared; a single such entry in the
                // selection cancels the whole share.
                if (selectedFiles.Any(t => t.AppType != AppType.App))
                {
                    BaseUtilities.ShowToast(mainActivity, Resource.String.file_explorer_onlyAppsCanBeShared);
                    return;
                }

                // Each app becomes a store page address built from its package name.
                IEnumerable<string> storeLinks = selectedFiles.Select(t =>
                    "https://play.google.com/store/apps/details?id=" + t.PackageName);
                await ShareUrlsAsync(storeLinks);
                return;
            }

            // Shares other than desktop apps are capped at 10 items, and the toast formats that
            // same limit into its message.
            if (selectedFiles.Count > 10)
            {
                string message = string.Format(
                    mainActivity.GetString(Resource.String.folder_view_shareFilesUpperLimitFormat), 10);
                BaseUtilities.ShowToast(mainActivity, message);
                return;
            }

            if (mediaType == StorageMediaType.Files)
            {
                // Every local entry must be an existing regular file; one folder or missing file
                // aborts the share.
                if (selectedFiles.Any(t => !CheckSanityOfConventionalFileForSharing(t)))
                {
                    BaseUtilities.ShowToast(mainActivity, Resource.String.file_explorer_folderCantBeShared);
                    return;
                }

                // For local files, PackageName holds the absolute path, which is what ShareFile
                // receives.
                var request = new Xamarin.Essentials.ShareMultipleFilesRequest
                {
                    Title = mainActivity.GetString(Resource.String.shareMessageTitle),
                    Files = selectedFiles.Select(t => new Xamarin.Essentials.ShareFile(t.PackageName)).ToList()
                };
                await Xamarin.Essentials.Share.RequestAsync(request);
            }

            // Local files match neither branch below, because Files is neither OneDrive nor a
            // media kind.
            if (mediaType == StorageMediaType.OneDrive)
            {
                // The OneDrive service turns the selection into links, which are then shared as
                // text.
                List<string> links = await mainActivity.OneDriveService.CreateSharableLinksAsync(selectedFiles, true);
                await ShareUrlsAsync(links);
            }
            else if (IsMediaRelatedFoldersOrFiles(mediaType))
            {
                var intent = new Intent("android.intent.action.SEND_MULTIPLE");
                // The MIME type is fixed per media kind rather than taken from each file.
                intent.SetType(GetSharingIntentType(mediaType));

                var uris = new List<IParcelable>();
                foreach (App selectedFile in selectedFiles)
                {
                    try
                    {
                        // Entries whose PackageName cannot be parsed are skipped without notice.
                        uris.Add(Android.Net.Uri.Parse(selectedFile.PackageName));
                    }
                    catch
                    {
                    }
                }

                // The chooser is started only if at least one URI survived parsing.
                if (uris.Count > 0)
                {
                    intent.PutParcelableArrayListExtra("android.intent.extra.STREAM", uris);
                    mainActivity.StartActivity(Intent.CreateChooser(intent, "Share image using"));
                }
            }
        }

        /// <summary>
        /// Builds one text body: the share message, then each URL on its own line. Example: two
        /// URLs give the message, a newline, URL1, a newline, URL2 and a final newline.
        /// </summary>
        private async Task ShareUrlsAsync(IEnumerable<string> urls)
        {
            string title = mainActivity.GetString(Resource.String.shareMessageTitle);
            string text = mainActivity.GetString(Resource.String.shareMessage) + System.Environment.NewLine;
            foreach (string url in urls)
            {
                text = text + url + System.Environment.NewLine;
            }

            var request = new Xamarin.Essentials.ShareTextRequest
            {
                Text = text,
                Title = title
            };
            await Xamarin.Essentials.Share.RequestAsync(request);
        }

        /// <summary>
        /// Called only for media kinds; anything else yields an empty type.
        /// </summary>
        private string GetSharingIntentType(StorageMediaType mediaType)
        {
            switch (mediaType)
            {
                case StorageMediaType.Images:
                    return "image/jpeg";
                case StorageMediaType.Audio:
                    return "audio/mpeg";
                case StorageMediaType.Videos:
                    return "video/mp4";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// True only for paths that exist and are regular files, so folders fail.
        /// </summary>
        private bool CheckSanityOfConventionalFileForSharing(App selectedFile)
        {
            var file = new Java.IO.File(selectedFile.PackageName);
            return file.Exists() && file.IsFile;
        }

        /// <summary>
        /// Walks from the destination up through its parents to the root and returns true if the
        /// destination or any ancestor equals the given folder. The comparison uses absolute paths
        /// and ignores case. Example: a source /a/b and a destination /a/b/c/d match at /a/b.
        /// </summary>
        private bool IsDestinationASubfolder(Java.IO.File parentFolder, string destinationFolder)
        {
            for (var folder = new Java.IO.File(destinationFolder); folder != null; folder = folder.ParentFile)
            {
                if (string.Equals(folder.AbsolutePath, parentFolder.AbsolutePath, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks the visual for a list entry. OneDrive files try a remote thumbnail, while local
        /// and FTP files go straight to GetFileOrFolderMetaDataAsync. Other explorer entries try a
        /// MediaStore thumbnail, and desktop folders get a folder icon with a child count. Each
        /// fallback uses the entry's stored icon and size.
        /// </summary>
        public async Task<FileMetadata> GetMetadataAsync(string packageName, DesktopApp app, IAppUniqueInfo appControl)
        {
            var metadata = new FileMetadata();
            // Plain desktop items that are not folders fall through both branches and get an empty
            // FileMetadata.
            if (app is FileExplorerApp feApp)
            {
                if (feApp.StorageMediaType == StorageMediaType.OneDrive && feApp.AppType == AppType.SystemFile)
                {
                    // appControl is passed along with the path to the OneDrive service's thumbnail
                    // request.
                    Drawable thumbnail = await mainActivity.OneDriveService.GetThumbnailDrawableStartThreadedAsync(packageName, appControl);
                    if (thumbnail != null)
                    {
                        metadata.BitmapDrawable = thumbnail;
                    }
                    else
                    {
                        metadata = await mainActivity.FileExplorerService.GetFileOrFolderMetaDataAsync(feApp.StorageMediaType,
                            feApp.AppType, feApp.PackageName, feApp.IconResource, false, (int)feApp.SizeInBytes);
                    }
                }
                else if ((feApp.StorageMediaType == StorageMediaType.Files || feApp.StorageMediaType == StorageMediaType.Ftp)
                         && feApp.AppType == AppType.SystemFile)
                {
                    metadata = await GetFileOrFolderMetaDataAsync(feApp.StorageMediaType, feApp.AppType, feApp.PackageName,
                        feApp.IconResource, false, (int)feApp.SizeInBytes);
                }
                else
                {
                    // Covers media entries and any explorer folders. A null result, which Files
                    // and Audio entries always get, falls back to icon metadata.
                    Drawable thumbnail = GetThumbnailDrawableFromMedia(mainActivity, feApp.StorageMediaType, feApp.PackageName, feApp.FileId);
                    if (thumbnail != null)
                    {
                        metadata.BitmapDrawable = thumbnail;
                    }
                    else
                    {
                        metadata = await GetFileOrFolderMetaDataAsync(feApp.StorageMediaType, feApp.AppType, feApp.PackageName,
                            feApp.IconResource, false, (int)feApp.SizeInBytes);
                    }
                }
            }
            else if (app.AppType == AppType.Folder)
            {
                // Desktop folders pass their package name as the path and their secure flag, so
                // the settings can choose an icon for secure folders.
                metadata = await GetFileOrFolderMetaDataAsync(StorageMediaType.FolderAppControl, app.AppType, app.PackageName,
                    app.IconResource, app.IsSecure, 0);
            }

            return metadata;
        }

        /// <summary>
        /// Computes icon, thumbnail, folder flag and child count for one entry from its storage
        /// kind and app type. initialIconResource lets callers keep a preset icon. childCount is
        /// reported as given for OneDrive, FTP and unknown kinds, while local and desktop folders
        /// are counted here.
        /// </summary>
        public async Task<FileMetadata> GetFileOrFolderMetaDataAsync(StorageMediaType mediaType, AppType appType, string filePath,
            int initialIconResource = 0, bool isSecure = false, int childCount = 0)
        {
            // Task.Delay(0) returns an already completed task, so execution continues
            // synchronously.
            await Task.Delay(0);
            LauncherSettings settings = mainActivity.LauncherSettings;
            bool isFolder;
            int iconResource;
            Drawable drawable;

            switch (mediaType)
            {
                case StorageMediaType.Images:
                    // Media kinds only tell folders from files and use fixed icons.
                    isFolder = IsFolder(appType);
                    iconResource = isFolder ? Resource.Drawable.imageFolder : Resource.Drawable.imageFile;
                    return new FileMetadata { IconResource = iconResource, IsFolder = isFolder };

                case StorageMediaType.Videos:
                    isFolder = IsFolder(appType);
                    iconResource = isFolder ? Resource.Drawable.videoFolder : Resource.Drawable.videoFile;
                    return new FileMetadata { IconResource = iconResource, IsFolder = isFolder };

                case StorageMediaType.Audio:
                    isFolder = IsFolder(appType);
                    iconResource = isFolder ? Resource.Drawable.audioFolder : Resource.Drawable.audioFile;
                    return new FileMetadata { IconResource = iconResource, IsFolder = isFolder };

                case StorageMediaType.Files:
                {
                    Bitmap bitmap = null;
                    drawable = null;
                    // Local files and file shortcuts use a decoded thumbnail when the file is an
                    // image or video, and otherwise an icon picked from the file extension.
                    if (appType == AppType.SystemFile || appType == AppType.SystemFileShortcut)
                    {
                        var metadata = new FileMetadata { IsFolder = false };
                        bitmap = await GetBitmapFromFilesAsync(mainActivity, filePath, true);
                        if (bitmap != null)
                        {
                            metadata.BitmapDrawable = BaseUtilities.ConvertBitmapToDrawable(mainActivity, bitmap);
                        }
                        else
                        {
                            metadata.IconResource = settings.GetFileImageResourceBasedOnExtension(filePath);
                        }

                        return metadata;
                    }

                    // From here on the entry is a local folder, and its child count drives the
                    // full or empty icon.
                    int fileCount = 0;
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        // ListFiles returns null for unreadable or missing folders, and that
                        // counts as zero children.
                        Java.IO.File[] files = new Java.IO.File(filePath).ListFiles();
                        fileCount = files == null ? 0 : files.Length;
                        // The recycle bin gets its own full or empty icon and skips the themed
                        // folder icon logic.
                        if (appType == AppType.RecycleBinFolder)
                        {
                            iconResource = fileCount > 0 ? Resource.Drawable.recyleBinFull : Resource.Drawable.recyleBinEmpty;
                            return new FileMetadata { IconResource = iconResource, ChildCount = fileCount, IsFolder = true };
                        }
                    }
                    else
                    {
                        // An empty path is the top-level This PC view, which carries the This PC
                        // image as a bitmap.
                        bitmap = BaseUtilities.ConvertDrawableToBitmap(mainActivity, mainActivity.GetDrawable(Resource.Drawable.thisPC));
                    }

                    // A missing icon or a generic folder icon is replaced by the settings' choice.
                    // Any other preset, such as the Downloads or Documents icons set by the root
                    // list, is kept.
                    if (initialIconResource == 0
                        || initialIconResource == Resource.Drawable.FullFolder
                        || initialIconResource == Resource.Drawable.emptyFolder)
                    {
                        int folderIcon = settings.GetFolderImageIconResource(appType == AppType.SystemFolderShortcut,
                            fileCount <= 0, false, out drawable);
                        // When settings supply a drawable, the resource id is zeroed so that
                        // consumers use the drawable instead.
                        iconResource = drawable == null ? folderIcon : 0;
                    }
                    else
                    {
                        iconResource = initialIconResource;
                    }

                    return new FileMetadata
                    {
                        Bitmap = bitmap,
                        BitmapDrawable = drawable,
                        IconResource = iconResource,
                        ChildCount = fileCount,
                        IsFolder = true
                    };
                }

                case StorageMediaType.OneDrive:
                {
                    // Shortcut types get fixed drive and folder icons, and files get an icon based
                    // on their extension.
                    if (appType == AppType.SystemFileShortcut)
                    {
                        return new FileMetadata { IconResource = Resource.Drawable.onedrive, IsFolder = false };
                    }

                    if (appType == AppType.SystemFolderShortcut)
                    {
                        return new FileMetadata { IconResource = Resource.Drawable.onedriveFolder, IsFolder = true };
                    }

                    if (appType == AppType.SystemFile)
                    {
                        iconResource = settings.GetFileImageResourceBasedOnExtension(filePath);
                        return new FileMetadata { IconResource = iconResource, IsFolder = false };
                    }

                    // Folder icons reflect the childCount passed in. An empty path marks the drive
                    // root, which is reported as not a folder.
                    int folderIcon = settings.GetFolderImageIconResource(false, childCount <= 0, false, out drawable);
                    iconResource = drawable == null ? folderIcon : 0;
                    return new FileMetadata
                    {
                        IconResource = iconResource,
                        BitmapDrawable = drawable,
                        ChildCount = childCount,
                        IsFolder = !string.IsNullOrEmpty(filePath)
                    };
                }

                case StorageMediaType.Ftp:
                {
                    // Mirrors the OneDrive branch, using the FTP drive and folder icons.
                    if (appType == AppType.SystemFileShortcut)
                    {
                        return new FileMetadata { IconResource = Resource.Drawable.ftpDrive, IsFolder = false };
                    }

                    if (appType == AppType.SystemFolderShortcut)
                    {
                        return new FileMetadata { IconResource = Resource.Drawable.ftpFolder, IsFolder = true };
                    }

                    if (appType == AppType.SystemFile)
                    {
                        iconResource = settings.GetFileImageResourceBasedOnExtension(filePath);
                        return new FileMetadata { IconResource = iconResource, IsFolder = false };
                    }

                    int folderIcon = settings.GetFolderImageIconResource(false, childCount <= 0, false, out drawable);
                    iconResource = drawable == null ? folderIcon : 0;
                    return new FileMetadata
                    {
                        IconResource = iconResource,
                        BitmapDrawable = drawable,
                        ChildCount = childCount,
                        IsFolder = !string.IsNullOrEmpty(filePath)
                    };
                }

                case StorageMediaType.FolderAppControl:
                {
                    if (appType == AppType.Folder)
                    {
                        // Desktop folders are counted through AppService, and the secure flag is
                        // passed on to the icon choice.
                        int appCount = DesktopFolderChildCount(filePath);
                        int folderIcon = settings.GetFolderImageIconResource(false, appCount <= 0, isSecure, out drawable);
                        iconResource = drawable == null ? folderIcon : 0;
                        return new FileMetadata
                        {
                            IconResource = iconResource,
                            BitmapDrawable = drawable,
                            ChildCount = appCount,
                            IsFolder = true
                        };
                    }

                    // Desktop root entries use the fixed desktop folder icon; any other desktop
                    // item gets empty metadata.
                    if (appType == AppType.SystemFolder || appType == AppType.SystemFolderShortcut)
                    {
                        return new FileMetadata { IconResource = Resource.Drawable.desktopFolder, IsFolder = true };
                    }

                    return new FileMetadata();
                }

                default:
                    // Unknown kinds echo the caller's icon and count and are treated as folders.
                    return new FileMetadata { IconResource = initialIconResource, ChildCount = childCount, IsFolder = true };
            }
        }

        /// <summary>
        /// Turns a storage path into the label shown in the breadcrumb bar. Media, OneDrive and FTP
        /// paths are prefixed with the kind's folder name, and local paths under the recycle bin or
        /// a storage root swap that prefix for its title. Desktop folders always show the desktop
        /// breadcrumb, and anything unmatched is returned as is.
        /// </summary>
        public string GetBreadCrumbPathForSystemFolder(StorageMediaType mediaType, string packageName)
        {
            if (IsMediaRelatedFoldersOrFiles(mediaType) || mediaType == StorageMediaType.OneDrive || mediaType == StorageMediaType.Ftp)
            {
                // Example: Videos with the album Camera gives the videos folder name, a slash,
                // then Camera; an empty album gives only the folder name.
                return GetFolderName(mainActivity, mediaType) + (string.IsNullOrEmpty(packageName) ? string.Empty : "/") + packageName;
            }

            if (mediaType == StorageMediaType.Files)
            {
                string recycleBinPath = mainActivity.MemoryService.RecycleBinFolderPath;
                // Because the recycle bin is checked first, a recycle bin path lying inside a
                // storage root still gets the recycle bin label.
                if (packageName.IndexOf(recycleBinPath) == 0)
                {
                    return RecycleBinFolderName + packageName.Substring(recycleBinPath.Length);
                }

                if (MemoryControlDataList != null)
                {
                    // The first root whose path is a prefix of packageName wins. Example: with a
                    // root /storage/x titled Phone, /storage/x/Music becomes Phone/Music, and
                    // ProcessFolderName reverses this.
                    MemoryControlData memoryControl = MemoryControlDataList.Find(t => packageName.IndexOf(t.RootFolderPath) == 0);
                    if (memoryControl != null)
                    {
                        return memoryControl.MemoryControlTitle + packageName.Substring(memoryControl.RootFolderPath.Length);
                    }
                }
            }
            else if (mediaType == StorageMediaType.FolderAppControl)
            {
                return BaseUtilities.GetFolderAppBreadcrumbPath(mainActivity, string.Empty, true);
            }

            return packageName;
        }

        /// <summary>
        /// Decodes a local image or video for display, guessing the kind from the file name's MIME
        /// type. Images are decoded fully and scaled to app-icon size when a thumbnail is wanted,
        /// and videos get a micro or full-screen frame. Other types and any failure return null.
        /// </summary>
        public static async Task<Bitmap> GetBitmapFromFilesAsync(MainActivityBase mainActivity, string fileUri, bool getThumbnail)
        {
            try
            {
                if (MimeHelper.GetMimeType(fileUri).Contains("image"))
                {
                    Bitmap bitmap = await BitmapFactory.DecodeFileAsync(fileUri);
                    return bitmap != null && getThumbnail
                        ? BaseUtilities.CreateScaledBitmapForAppIcon(mainActivity, bitmap, true)
                        : bitmap;
                }

                if (MimeHelper.GetMimeType(fileUri).Contains("video"))
                {
                    ThumbnailKind kind = getThumbnail ? ThumbnailKind.MicroKind : ThumbnailKind.FullScreenKind;
                    return await ThumbnailUtils.CreateVideoThumbnailAsync(fileUri, kind);
                }
            }
            catch
            {
            }

            return null;
        }

        public static async Task<Drawable> GetThumbnailDrawableFromFilesAsync(MainActivityBase mainActivity, string fileUri)
        {
            Bitmap bitmap = await GetBitmapFromFilesAsync(mainActivity, fileUri, true);
            return bitmap == null ? null : BaseUtilities.ConvertBitmapToDrawable(mainActivity, bitmap);
        }

        /// <summary>
        /// Gets a small preview for MediaStore images and videos. From API level Q it asks the
        /// resolver for a 640 by 480 thumbnail of the content URI; earlier levels use the legacy
        /// thumbnail tables keyed by fileId. Files, Audio, a null URI and exceptions all give null.
        /// </summary>
        public static Drawable GetThumbnailDrawableFromMedia(MainActivityBase mainActivity, StorageMediaType mediaType, string fileUri, long fileId)
        {
            if (fileUri == null)
            {
                return null;
            }

            try
            {
                if (mediaType != StorageMediaType.Files && mediaType != StorageMediaType.Audio)
                {
                    Bitmap bitmap = null;
                    ContentResolver resolver = mainActivity.ApplicationContext.ContentResolver;
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
                    {
                        // An empty URI skips loading and ends with a null drawable.
                        if (!string.IsNullOrEmpty(fileUri))
                        {
                            Android.Net.Uri uri = Android.Net.Uri.Parse(fileUri);
                            bitmap = resolver.LoadThumbnail(uri, new Android.Util.Size(640, 480), null);
                        }
                    }
                    else if (mediaType == StorageMediaType.Images)
                    {
                        bitmap = MediaStore.Images.Thumbnails.GetThumbnail(resolver, fileId, ThumbnailKind.MicroKind, null);
                    }
                    else if (mediaType == StorageMediaType.Videos)
                    {
                        bitmap = MediaStore.Video.Thumbnails.GetThumbnail(resolver, fileId, VideoThumbnailKind.MicroKind, null);
                    }

                    return bitmap == null ? null : BaseUtilities.ConvertBitmapToDrawable(mainActivity, bitmap);
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Decodes the full-size bitmap for a MediaStore image from its content URI; other kinds, a
        /// null URI and errors return null.
        /// </summary>
        public static async Task<Bitmap> GetBitmapFromMediaAsync(MainActivityBase mainActivity, StorageMediaType mediaType, string fileUri)
        {
            if (fileUri == null)
            {
                return null;
            }

            try
            {
                if (mediaType == StorageMediaType.Images)
                {
                    Bitmap bitmap = null;
                    if (!string.IsNullOrEmpty(fileUri))
                    {
                        Android.Net.Uri uri = Android.Net.Uri.Parse(fileUri);
                        bitmap = await BitmapFactory.DecodeStreamAsync(
                            mainActivity.ApplicationContext.ContentResolver.OpenInputStream(uri));
                    }

                    return bitmap;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Recursively copies a file or folder into destDirName, picking unique names so nothing is
        /// overwritten; recommendedName renames only the top-level item. The out value receives the
        /// final path. The copy stops at the first failing child and returns false, leaving
        /// whatever was already copied, and any exception also returns false.
        /// </summary>
        private static bool CopyFileOrDirectory(MainActivityBase mainActivity, string packageToMoveOrCopy, string destDirName,
            string recommendedName, out string finalFileLabelName)
        {
            finalFileLabelName = string.Empty;
            try
            {
                var source = new Java.IO.File(packageToMoveOrCopy);
                if (!source.Exists())
                {
                    string message = string.Format(
                        mainActivity.GetString(Resource.String.file_explorer_fileNotExistentErrorFormat), source.Name);
                    BaseUtilities.ShowToast(mainActivity, message);
                    return false;
                }

                if (source.IsFile)
                {
                    // The destination folder is created on demand, so a file can be copied into a
                    // path that does not exist yet.
                    if (!Directory.Exists(destDirName))
                    {
                        Directory.CreateDirectory(destDirName);
                    }

                    CopyFile(new FileInfo(packageToMoveOrCopy), destDirName, recommendedName, out finalFileLabelName);
                }
                else if (source.IsDirectory)
                {
                    string folderName = string.IsNullOrEmpty(recommendedName) ? source.Name : recommendedName;
                    // Example: copying the folder Photos where Photos and Photos_1 already exist
                    // creates Photos_2.
                    string destinationPath = GetUniqueFileOrFolderPath(destDirName, folderName, true);
                    finalFileLabelName = destinationPath;

                    var destination = new Java.IO.File(destinationPath);
                    // Mkdirs reports failure without throwing, so existence is checked afterwards.
                    destination.Mkdirs();
                    if (!destination.Exists())
                    {
                        return false;
                    }

                    Java.IO.File[] children = source.ListFiles();
                    if (children != null)
                    {
                        foreach (Java.IO.File child in children)
                        {
                            // Children keep their own names, because no recommended name is passed
                            // down.
                            if (!CopyFileOrDirectory(mainActivity, child.AbsolutePath, destination.AbsolutePath, null, out _))
                            {
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies one file under a unique name and rescans it so media indexes see the new file.
        /// Overwrite is off; the path was just chosen as one that does not exist.
        /// </summary>
        private static void CopyFile(FileInfo file, string destDirName, string recommendedName, out string finalFileLabelName)
        {
            string fileName = string.IsNullOrEmpty(recommendedName) ? file.Name : recommendedName;
            finalFileLabelName = GetUniqueFileOrFolderPath(destDirName, fileName, false);
            file.CopyTo(finalFileLabelName, false);
            var scanner = new SingleMediaScanner(finalFileLabelName, false);
            scanner.Scan();
        }

        /// <summary>
        /// Returns a full path in directoryName that does not exist yet, adding _1, _2 and so on as
        /// needed. Files keep their extension after the suffix, and folders get the suffix at the
        /// end. Example: report.txt, with report.txt and report_1.txt present, gives report_2.txt,
        /// and the folder Folder with Folder present gives Folder_1.
        /// </summary>
        private static string GetUniqueFileOrFolderPath(string directoryName, string fileOrFolderName, bool ForFolder)
        {
            int suffix = 0;
            if (!ForFolder)
            {
                var original = new FileInfo(fileOrFolderName);
                FileInfo candidate;
                do
                {
                    string extension = original.Extension;
                    // The base name is the file name with its extension text replaced by nothing;
                    // a name without an extension is used whole.
                    string baseName = string.IsNullOrEmpty(extension) ? original.Name : original.Name.Replace(extension, string.Empty);
                    candidate = new FileInfo(System.IO.Path.Combine(directoryName,
                        baseName + (suffix == 0 ? string.Empty : string.Format("_{0}", suffix)) + extension));
                    suffix++;
                } while (candidate.Exists);

                return candidate.FullName;
            }

            string folderPath;
            do
            {
                folderPath = System.IO.Path.Combine(directoryName,
                    fileOrFolderName + (suffix == 0 ? string.Empty : string.Format("_{0}", suffix)));
                suffix++;
            } while (new Java.IO.File(folderPath).Exists());

            return folderPath;
        }

        /// <summary>
        /// Column naming the album a media row belongs to; used both to list albums and to filter
        /// by one.
        /// </summary>
        private static string GetBucketDisplayNameColumn(StorageMediaType mediaType)
        {
            switch (mediaType)
            {
                case StorageMediaType.Images:
                case StorageMediaType.Videos:
                case StorageMediaType.Audio:
                    return "bucket_display_name";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Other methods rely on the projection order: index 0 is the display name, 1 the id, 2 the
        /// date, 3 the size and 4 the album. Old-style audio has only four columns and uses
        /// date_added for the date.
        /// </summary>
        private static string[] GetColumProjections(StorageMediaType mediaType)
        {
            switch (mediaType)
            {
                case StorageMediaType.Images:
                case StorageMediaType.Videos:
                    return new[] { "_display_name", "_id", "datetaken", "_size", "bucket_display_name" };
                case StorageMediaType.Audio:
                    // Below API level Q the audio table is read without the album column.
                    if (IsAudioDatabaseOldStyle())
                    {
                        return new[] { "_display_name", "_id", "date_added", "_size" };
                    }

                    return new[] { "_display_name", "_id", "datetaken", "_size", "bucket_display_name" };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Base content URIs of the external MediaStore volume for each media kind; appending a row
        /// id gives an item's URI.
        /// </summary>
        private static Android.Net.Uri GetMediaFileUri(StorageMediaType mediaType)
        {
            switch (mediaType)
            {
                case StorageMediaType.Images:
                    return MediaStore.Images.Media.ExternalContentUri;
                case StorageMediaType.Videos:
                    return MediaStore.Video.Media.ExternalContentUri;
                case StorageMediaType.Audio:
                    return MediaStore.Audio.Media.ExternalContentUri;
                default:
                    return null;
            }
        }

        /// <summary>
        /// True below API level Q, where audio uses the reduced projection and its root is listed
        /// without albums.
        /// </summary>
        public static bool IsAudioDatabaseOldStyle()
        {
            return Build.VERSION.SdkInt < BuildVersionCodes.Q;
        }

        /// <summary>
        /// Localized top-level label for each kind; Files, None and other kinds return null.
        /// </summary>
        private static string GetFolderName(MainActivityBase mainActivity, StorageMediaType mediaType)
        {
            switch (mediaType)
            {
                case StorageMediaType.Images:
                    return mainActivity.GetString(Resource.String.startView_imagesButtonText);
                case StorageMediaType.Videos:
                    return mainActivity.GetString(Resource.String.fileExplorer_videoFolder);
                case StorageMediaType.Audio:
                    return mainActivity.GetString(Resource.String.fileExplorer_audioFolder);
                case StorageMediaType.OneDrive:
                    return mainActivity.GetString(Resource.String.fileExplorer_onedriveFolder);
                case StorageMediaType.Ftp:
                    return mainActivity.GetString(Resource.String.fileExplorer_ftpDrive);
                case StorageMediaType.FolderAppControl:
                    return mainActivity.GetString(Resource.String.fileExplorer_desktopFolder);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Lists a OneDrive path and applies the shared folders-first Sort.
        /// </summary>
        private async Task<List<DesktopApp>> GetOnedriveFolderOrFilesAsync(string filePath, FilesSortOption sortOption)
        {
            return Sort(await mainActivity.OneDriveService.GetDriveContentsAsync(filePath), sortOption);
        }

        /// <summary>
        /// Lists an FTP path, honouring ct, then sorts like the other sources.
        /// </summary>
        private async Task<List<DesktopApp>> GetFtpFolderOrFilesAsync(CancellationToken ct, string filePath, FilesSortOption sortOption)
        {
            return Sort(await mainActivity.FTPService.GetDriveContentsAsync(ct, filePath), sortOption);
        }

        /// <summary>
        /// Lists a local folder. Missing storage permission, unmounted external storage and a path
        /// that is not a directory all throw PermissionException, so callers treat them alike.
        /// </summary>
        private async Task<List<DesktopApp>> GetConventionalFilesAsync(string filePath, FilesSortOption sortOption)
        {
            if (!mainActivity.PermissionsManager.CheckWriteStoragePermission(110))
            {
                throw new Xamarin.Essentials.PermissionException("PermissionDenied");
            }

            // Listing requires external storage to be in the mounted state.
            if (Android.OS.Environment.ExternalStorageState == "mounted")
            {
                // Breadcrumb labels such as a storage root title are mapped to the real path
                // before listing.
                var folder = new Java.IO.File(ProcessFolderName(filePath));
                if (folder.IsDirectory)
                {
                    Java.IO.File[] files = await folder.ListFilesAsync();
                    return Convert(files, sortOption);
                }
            }

            throw new Xamarin.Essentials.PermissionException("Folder does not exist");
        }

        /// <summary>
        /// Creates a file or folder named newFileOrFolderName inside filePath, adding a numeric
        /// suffix if the name is taken; an empty name or path returns NA. New files get template
        /// content when their type has one, and otherwise start empty. The result is Succeeded when
        /// the item exists afterwards, and the update event is raised only if asked. newPath
        /// receives the chosen path even when creation fails.
        /// </summary>
        public FileActionState CreateNewConventionalFileOrFolder(string filePath, string newFileOrFolderName, bool folder,
            bool raiseEvent, out string newPath)
        {
            newPath = string.Empty;
            if (string.IsNullOrEmpty(newFileOrFolderName) || string.IsNullOrEmpty(filePath))
            {
                return FileActionState.NA;
            }

            // filePath may be a breadcrumb label, so it is resolved to a real path before the
            // unique name is picked.
            string path = GetUniqueFileOrFolderPath(ProcessFolderName(filePath), newFileOrFolderName, folder);
            newPath = path;
            var file = new Java.IO.File(path);
            // Because the path comes from GetUniqueFileOrFolderPath, this NoOp only occurs if the
            // name was taken between the two checks.
            if (file.Exists())
            {
                return FileActionState.NoOp;
            }

            if (folder)
            {
                file.Mkdirs();
            }
            else
            {
                // Template bytes exist for plain text and for Word, Excel and PowerPoint files;
                // other types fall back to an empty file.
                byte[] content = GetByteArrayToWriteForNewFile(path);
                if (content != null)
                {
                    System.IO.File.WriteAllBytes(path, content);
                }
                else
                {
                    file.CreateNewFile();
                }
            }

            if (file.Exists())
            {
                if (raiseEvent)
                {
                    InvokeConventionalFolderUpdated(StorageMediaType.Files);
                }

                return FileActionState.Succeeded;
            }

            return FileActionState.Failed;
        }

        /// <summary>
        /// Writes content as UTF-8. Empty content writes the type's template instead, and a type
        /// with no template leaves the file untouched.
        /// </summary>
        public void WriteToFile(string filePath, string content)
        {
            byte[] bytes = GetByteArrayToWriteForNewFile(filePath, content);
            if (bytes != null)
            {
                System.IO.File.WriteAllBytes(filePath, bytes);
            }
        }

        /// <summary>
        /// Returns the bytes of the stream built for fileName, or null when neither content nor a
        /// template applies; a using block over a null stream does nothing.
        /// </summary>
        public static byte[] GetByteArrayToWriteForNewFile(string fileName, string content = null)
        {
            using (MemoryStream stream = GetMemoryStreamToWriteForNewFile(fileName, content))
            {
                return stream?.ToArray();
            }
        }

        /// <summary>
        /// Chooses the initial bytes in this order: explicit content as UTF-8, a short default text
        /// for text/plain, then a bundled Office template matched by a MIME substring. Any other
        /// type returns null, and the caller disposes the returned stream.
        /// </summary>
        public static MemoryStream GetMemoryStreamToWriteForNewFile(string fileName, string content)
        {
            if (!string.IsNullOrEmpty(content))
            {
                return new MemoryStream(Encoding.UTF8.GetBytes(content));
            }

            string mimeType = MimeHelper.GetMimeType(fileName);
            if (mimeType == "text/plain")
            {
                return new MemoryStream(Encoding.UTF8.GetBytes("New Text File"));
            }

            string resourceName = string.Empty;
            if (mimeType.Contains("officedocument.spreadsheetml.sheet"))
            {
                resourceName = "Com.TalmeRex.Launcher.WinX.Api.Utility.EmbeddedResources.Book1.xlsx";
            }
            else if (mimeType.Contains("officedocument.wordprocessingml.document"))
            {
                resourceName = "Com.TalmeRex.Launcher.WinX.Api.Utility.EmbeddedResources.Doc1.docx";
            }
            else if (mimeType.Contains("officedocument.presentationml.presentation"))
            {
                resourceName = "Com.TalmeRex.Launcher.WinX.Api.Utility.EmbeddedResources.Presentation1.pptx";
            }

            if (string.IsNullOrEmpty(resourceName))
            {
                return null;
            }

            // The manifest resource stream is disposed as soon as MethodExtensions.GetMemoryStream
            // returns.
            using (Stream resourceStream = typeof(FileExplorerService).Assembly.GetManifestResourceStream(resourceName))
            {
                return MethodExtensions.GetMemoryStream(resourceStream);
            }
        }

        /// <summary>
        /// Zips or unzips the selected local file through ZipUtility. Success refreshes listeners
        /// and failure shows a generic error toast.
        /// </summary>
        public void ZipOrUnzipFile(IAppUniqueInfo selectedFile, bool zip)
        {
            bool succeeded = zip
                ? ZipUtility.TryZip(selectedFile.PackageName)
                : ZipUtility.TryUnzip(selectedFile.PackageName);

            if (succeeded)
            {
                InvokeConventionalFolderUpdated(StorageMediaType.Files);
                return;
            }

            BaseUtilities.ShowToast(mainActivity, Resource.String.unknownError_message);
        }

        /// <summary>
        /// Deletes one local file or a whole folder given as a breadcrumb or real path. Empty input
        /// is NA and a missing target is NoOp; otherwise the result is Succeeded when the path no
        /// longer exists. The scanner is told about the path and listeners are refreshed whether or
        /// not the delete worked, and exceptions are reported and return Failed.
        /// </summary>
        public FileActionState DeleteConventionalFileOrFolder(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    return FileActionState.NA;
                }

                string path = ProcessFolderName(filePath);
                var file = new Java.IO.File(path);
                // Read before deleting, because IsDirectory turns false once the path is gone and
                // the scanner is given this flag.
                bool isDirectory = file.IsDirectory;
                if (!file.Exists())
                {
                    return FileActionState.NoOp;
                }

                if (isDirectory)
                {
                    FileUtilities.DeleteDirectory(path);
                }
                else
                {
                    file.Delete();
                }

                var scanner = new SingleMediaScanner(path, isDirectory);
                scanner.Scan();

                // The result is judged by whether the path still exists, not by the delete call's
                // return value.
                FileActionState state = file.Exists() ? FileActionState.Failed : FileActionState.Succeeded;
                InvokeConventionalFolderUpdated(StorageMediaType.Files);
                return state;
            }
            catch (Exception ex)
            {
                BaseUtilities.SendEmailForBenignException(mainActivity, ex,
                    "DeleteConventionalFileOrFolder, Delete failed. filePath: " + filePath);
                return FileActionState.Failed;
            }
        }

        /// <summary>
        /// Kinds backed by MediaStore queries rather than file paths.
        /// </summary>
        public static bool IsMediaRelatedFoldersOrFiles(StorageMediaType media)
        {
            return media == StorageMediaType.Audio || media == StorageMediaType.Videos || media == StorageMediaType.Images;
        }

        /// <summary>
        /// Kinds shown as quick-access entries: the media kinds plus desktop folders.
        /// </summary>
        public static bool AreQuickAccessFilesOrFolders(StorageMediaType media)
        {
            return media == StorageMediaType.Audio || media == StorageMediaType.Videos || media == StorageMediaType.Images
                   || media == StorageMediaType.FolderAppControl;
        }

        public static bool IsFolder(App app)
        {
            return IsFolder(app.AppType);
        }

        /// <summary>
        /// Four app types count as folders, the recycle bin among them; Sort uses this to put them
        /// first.
        /// </summary>
        public static bool IsFolder(AppType appType)
        {
            return appType == AppType.Folder
                   || appType == AppType.SystemFolder
                   || appType == AppType.SystemFolderShortcut
                   || appType == AppType.RecycleBinFolder;
        }

        /// <summary>
        /// The recycle bin folder is also classed as a shortcut here.
        /// </summary>
        public static bool IsShortcut(AppType appType)
        {
            return appType == AppType.Shortcut
                   || appType == AppType.SystemFileShortcut
                   || appType == AppType.SystemFolderShortcut
                   || appType == AppType.RecycleBinFolder;
        }

        /// <summary>
        /// Builds the storage controls into a container with a click callback and replaces the
        /// cached list that path mapping relies on.
        /// </summary>
        public void InitializeMemoryControls(LinearLayout memoryControlContainer, EventHandler onClickCallback)
        {
            MemoryControlDataList = mainActivity.MemoryService.InitializeMemoryControls(
                mainActivity, memoryControlContainer, false, true, onClickCallback);
        }

        /// <summary>
        /// Maps a breadcrumb label back to a real path. The exact recycle bin label becomes its
        /// folder, and a leading storage title becomes that storage's root. Example: Phone/Music,
        /// with a root /storage/x titled Phone, gives /storage/x/Music. Text that matches neither,
        /// such as a real path, comes back unchanged.
        /// </summary>
        private string ProcessFolderName(string breadCrumbPath)
        {
            if (breadCrumbPath == RecycleBinFolderName)
            {
                return mainActivity.MemoryService.RecycleBinFolderPath;
            }

            if (MemoryControlDataList != null)
            {
                // Prefix match on the title; the first matching control in list order is used.
                MemoryControlData memoryControl = MemoryControlDataList.Find(t => breadCrumbPath.IndexOf(t.MemoryControlTitle) == 0);
                if (memoryControl != null)
                {
                    return memoryControl.RootFolderPath + breadCrumbPath.Substring(memoryControl.MemoryControlTitle.Length);
                }
            }

            return breadCrumbPath;
        }

        /// <summary>
        /// Wraps each Java file as a FileExplorerApp of the Files kind. Folders stay SystemFolder
        /// and files become SystemFile with their byte size. PackageName holds the absolute path
        /// used by later operations, and ModifiedDate the last-modified time in milliseconds.
        /// </summary>
        private List<DesktopApp> Convert(Java.IO.File[] files, FilesSortOption sortOption)
        {
            var apps = new List<DesktopApp>();
            if (files != null)
            {
                foreach (Java.IO.File file in files)
                {
                    var app = new FileExplorerApp
                    {
                        FileId = 1L,
                        Label = file.Name,
                        PackageName = file.AbsolutePath,
                        AppType = AppType.SystemFolder,
                        Name = StorageMediaType.Files.ToString()
                    };

                    if (!file.IsDirectory)
                    {
                        app.SizeInBytes = file.Length();
                        app.AppType = AppType.SystemFile;
                    }

                    app.ModifiedDate = file.LastModified();
                    apps.Add(app);
                }
            }

            return Sort(apps, sortOption);
        }

        /// <summary>
        /// Orders items with folders first, then by label, modified date or size in the chosen
        /// direction. Items that are not FileExplorerApp have a null date or size, which sorts
        /// before any value when ascending. A null list stays null, and an unknown option returns
        /// the list unchanged.
        /// </summary>
        public static List<DesktopApp> Sort(List<DesktopApp> desktopApps, FilesSortOption sortOption)
        {
            if (desktopApps == null)
            {
                return null;
            }

            var foldersFirst = desktopApps.OrderByDescending(t => IsFolder(t));
            switch (sortOption)
            {
                case FilesSortOption.NameAscending:
                    return foldersFirst.ThenBy(t => t.Label).ToList();
                case FilesSortOption.NameDescending:
                    return foldersFirst.ThenByDescending(t => t.Label).ToList();
                case FilesSortOption.DateAscending:
                    return foldersFirst.ThenBy(t => (t as FileExplorerApp)?.ModifiedDate).ToList();
                case FilesSortOption.DateDescending:
                    return foldersFirst.ThenByDescending(t => (t as FileExplorerApp)?.ModifiedDate).ToList();
                case FilesSortOption.SizeAscending:
                    return foldersFirst.ThenBy(t => (t as FileExplorerApp)?.SizeInBytes).ToList();
                case FilesSortOption.SizeDescending:
                    return foldersFirst.ThenByDescending(t => (t as FileExplorerApp)?.SizeInBytes).ToList();
                default:
                    return desktopApps;
            }
        }

        /// <summary>
        /// Lists MediaStore content after checking storage permission and, for media kinds,
        /// media-location permission; either denial throws PermissionException. With no album it
        /// lists albums, except old-style audio, which lists every track; with an album it lists
        /// that album's items. The query runs on a thread-pool thread.
        /// </summary>
        private async Task<List<DesktopApp>> GetFolderOrFilesAsync(StorageMediaType mediaType, string albumToShow, FilesSortOption sortOption)
        {
            if (!mainActivity.PermissionsManager.CheckWriteStoragePermission(110))
            {
                throw new Xamarin.Essentials.PermissionException("PermissionDenied");
            }

            if (IsMediaRelatedFoldersOrFiles(mediaType) && !mainActivity.PermissionsManager.CheckAccessMediaLocationPermission(111))
            {
                throw new Xamarin.Essentials.PermissionException("PermissionDenied");
            }

            return await Task.Run(() =>
            {
                // The helpers invoke the callback before they return, so the completion source has
                // finished by the time its task is returned, and Task.Run unwraps that inner task.
                var completionSource = new TaskCompletionSource<List<DesktopApp>>();
                Action<List<DesktopApp>> onCompleted = result => completionSource.TrySetResult(result);

                if (string.IsNullOrEmpty(albumToShow))
                {
                    // Old-style audio has no album column, so its root shows all tracks directly.
                    if (IsAudioDatabaseOldStyle() && mediaType == StorageMediaType.Audio)
                    {
                        GetCategoryItems(mediaType, albumToShow, sortOption, onCompleted);
                    }
                    else
                    {
                        GetCategories(mediaType, sortOption, onCompleted);
                    }
                }
                else
                {
                    GetCategoryItems(mediaType, albumToShow, sortOption, onCompleted);
                }

                return completionSource.Task;
            });
        }

        /// <summary>
        /// Reads only the album column and collects the distinct non-empty names in a SortedSet.
        /// Each name becomes a folder entry whose PackageName is the album name. Names come out
        /// ascending and are reversed only for NameDescending, and no rows yield an empty list.
        /// </summary>
        private void GetCategories(StorageMediaType mediaType, FilesSortOption sortOption, Action<List<DesktopApp>> onCompleted)
        {
            var categories = new List<DesktopApp>();
            string bucketColumn = GetBucketDisplayNameColumn(mediaType);
            string[] projection = { bucketColumn };
            Android.Net.Uri contentUri = GetMediaFileUri(mediaType);

            ICursor cursor = mainActivity.ContentResolver.Query(contentUri, projection, null, null, null);
            if (cursor != null && cursor.Count > 0)
            {
                var bucketNames = new SortedSet<string>();
                if (cursor.MoveToFirst())
                {
                    do
                    {
                        string bucketName = cursor.GetString(cursor.GetColumnIndex(bucketColumn));
                        if (!string.IsNullOrEmpty(bucketName))
                        {
                            bucketNames.Add(bucketName);
                        }
                    } while (cursor.MoveToNext());
                }

                cursor.Close();

                foreach (string bucketName in bucketNames)
                {
                    categories.Add(new FileExplorerApp
                    {
                        FileId = 1L,
                        Label = bucketName,
                        PackageName = bucketName,
                        AppType = AppType.SystemFolder,
                        Name = mediaType.ToString()
                    });
                }

                if (sortOption == FilesSortOption.NameDescending)
                {
                    categories = categories.OrderByDescending(t => t.Label).ToList();
                }
            }

            onCompleted?.Invoke(categories);
        }

        /// <summary>
        /// Maps the sort option to a MediaStore ORDER BY clause using projection positions.
        /// Example: DateDescending on images gives datetaken DESC, and the same option on old-style
        /// audio gives date_added DESC. An unknown option gives an empty order.
        /// </summary>
        private string OrderingParamForCategoryItems(string[] projection, FilesSortOption sortOption)
        {
            switch (sortOption)
            {
                case FilesSortOption.NameAscending:
                    return projection[0] + " ASC";
                case FilesSortOption.NameDescending:
                    return projection[0] + " DESC";
                case FilesSortOption.DateAscending:
                    return projection[2] + " ASC";
                case FilesSortOption.DateDescending:
                    return projection[2] + " DESC";
                case FilesSortOption.SizeAscending:
                    return projection[3] + " ASC";
                case FilesSortOption.SizeDescending:
                    return projection[3] + " DESC";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Queries file rows, optionally limited to one album, in the resolver's sort order, and
        /// builds one SystemFile entry per row. PackageName is the content URI with the row id
        /// appended, which DeleteFilesOrFolders later reads back as the last path segment.
        /// </summary>
        private void GetCategoryItems(StorageMediaType mediaType, string albumToShow, FilesSortOption sortOption,
            Action<List<DesktopApp>> onCompleted)
        {
            var items = new List<DesktopApp>();
            string[] projection = GetColumProjections(mediaType);
            bool hasAlbum = !string.IsNullOrEmpty(albumToShow);
            // The album column at index 4 is read only when an album is given; the old-style audio
            // root call passes none.
            string selection = hasAlbum ? projection[4] + " = ?" : null;
            string[] selectionArgs = hasAlbum ? new[] { albumToShow } : null;
            Android.Net.Uri contentUri = GetMediaFileUri(mediaType);
            string sortOrder = OrderingParamForCategoryItems(projection, sortOption);

            ICursor cursor = mainActivity.ContentResolver.Query(contentUri, projection, selection, selectionArgs, sortOrder);
            if (cursor != null && cursor.Count > 0)
            {
                if (cursor.MoveToFirst())
                {
                    do
                    {
                        // The id must parse, or the exception ends the listing; date and size fall
                        // back to 0 when missing or unparsable.
                        long id = long.Parse(cursor.GetString(cursor.GetColumnIndex(projection[1])));
                        string displayName = cursor.GetString(cursor.GetColumnIndex(projection[0]));
                        long.TryParse(cursor.GetString(cursor.GetColumnIndex(projection[2])), out long date);
                        long.TryParse(cursor.GetString(cursor.GetColumnIndex(projection[3])), out long size);

                        items.Add(new FileExplorerApp
                        {
                            FileId = id,
                            Label = displayName,
                            AppType = AppType.SystemFile,
                            Name = mediaType.ToString(),
                            ModifiedDate = date,
                            PackageName = ContentUris.WithAppendedId(contentUri, id).ToString(),
                            SizeInBytes = size
                        });
                    } while (cursor.MoveToNext());
                }

                cursor.Close();
            }

            onCompleted?.Invoke(items);
        }

        /// <summary>
        /// Clears the root cache; GetListOfRootLevelFolders rebuilds it from the current settings
        /// on its next call.
        /// </summary>
        public void ResetRootLevelFolderList()
        {
            rootLevelFolders = null;
        }

        /// <summary>
        /// Builds and caches the root entries in a fixed order: the desktop folder, then audio,
        /// videos and pictures unless hidden, the recycle bin always, then downloads and documents
        /// unless hidden. Media entries have an empty path, which their readers take as a request
        /// for the album list.
        /// </summary>
        private List<DesktopApp> GetListOfRootLevelFolders(FilesSortOption sortOption)
        {
            if (rootLevelFolders == null)
            {
                var mediaTypes = new List<StorageMediaType> { StorageMediaType.FolderAppControl };
                if (!mainActivity.LauncherSettings.HideAudioShortcut)
                {
                    mediaTypes.Add(StorageMediaType.Audio);
                }

                if (!mainActivity.LauncherSettings.HideVideoShortcut)
                {
                    mediaTypes.Add(StorageMediaType.Videos);
                }

                if (!mainActivity.LauncherSettings.HidePicturesShortcut)
                {
                    mediaTypes.Add(StorageMediaType.Images);
                }

                rootLevelFolders = new List<DesktopApp>();
                foreach (StorageMediaType mediaType in mediaTypes)
                {
                    rootLevelFolders.Add(new FileExplorerApp
                    {
                        PackageName = string.Empty,
                        AppType = AppType.SystemFolder,
                        Name = mediaType.ToString(),
                        Label = GetFolderName(mainActivity, mediaType)
                    });
                }

                // The recycle bin entry carries its real path and the Files kind, so opening it
                // lists that folder directly.
                rootLevelFolders.Add(new FileExplorerApp
                {
                    PackageName = mainActivity.MemoryService.RecycleBinFolderPath,
                    AppType = AppType.RecycleBinFolder,
                    Name = StorageMediaType.Files.ToString(),
                    Label = RecycleBinFolderName
                });

                if (!mainActivity.LauncherSettings.HideDownloadsShortcut)
                {
                    rootLevelFolders.Add(new FileExplorerApp
                    {
                        PackageName = mainActivity.MemoryService.GetDownloadFolderPath(),
                        AppType = AppType.SystemFolder,
                        Name = StorageMediaType.Files.ToString(),
                        Label = DownloadFolderName,
                        IconResource = Resource.Drawable.downloadFolder
                    });
                }

                if (!mainActivity.LauncherSettings.HideDocumentsShortcut)
                {
                    rootLevelFolders.Add(new FileExplorerApp
                    {
                        PackageName = mainActivity.MemoryService.GetDocumentsFolderPath(),
                        AppType = AppType.SystemFolder,
                        Name = StorageMediaType.Files.ToString(),
                        Label = DocumentsFolderName,
                        IconResource = Resource.Drawable.documentsFolder
                    });
                }
            }

            // The name options return a new sorted list; any other option returns the cached list
            // itself in build order.
            if (sortOption == FilesSortOption.NameAscending)
            {
                return rootLevelFolders.OrderBy(t => t.Label).ToList();
            }

            if (sortOption == FilesSortOption.NameDescending)
            {
                return rootLevelFolders.OrderByDescending(t => t.Label).ToList();
            }

            return rootLevelFolders;
        }

        /// <summary>
        /// Deletes selected local files or MediaStore rows, and an empty selection counts as
        /// Succeeded. The result is Succeeded if at least one item was removed, and only then are
        /// listeners refreshed; other kinds, such as OneDrive, return Failed.
        /// </summary>
        public FileActionState DeleteFilesOrFolders(List<DesktopApp> selectedFiles, StorageMediaType mediaType, bool isRecycleBin = false)
        {
            if (selectedFiles == null || selectedFiles.Count == 0)
            {
                return FileActionState.Succeeded;
            }

            FileActionState state = FileActionState.Failed;
            if (mediaType == StorageMediaType.Files)
            {
                // ToArray takes a snapshot, so the loop is unaffected if the selection list
                // changes during deletion.
                foreach (DesktopApp selectedFile in selectedFiles.ToArray())
                {
                    FileActionState deleteState = DeleteConventionalFileOrFolder(selectedFile.PackageName);
                    // An already missing file also clears its recycle bin mapping, so stale
                    // entries are dropped.
                    if (deleteState == FileActionState.Succeeded || deleteState == FileActionState.NoOp)
                    {
                        mainActivity.RecycleBinMappingData.RemoveRecyclingMap(selectedFile.PackageName);
                        state = FileActionState.Succeeded;
                    }
                }
            }
            else if (IsMediaRelatedFoldersOrFiles(mediaType))
            {
                try
                {
                    Android.Net.Uri contentUri = GetMediaFileUri(mediaType);
                    string selection = "_id = ?";
                    int deletedCount = 0;
                    foreach (DesktopApp selectedFile in selectedFiles)
                    {
                        // Each row is deleted by the id taken from the last segment of its content
                        // URI.
                        deletedCount += mainActivity.ContentResolver.Delete(contentUri, selection,
                            new[] { Android.Net.Uri.Parse(selectedFile.PackageName).LastPathSegment });
                    }

                    if (deletedCount > 0)
                    {
                        state = FileActionState.Succeeded;
                    }
                }
                catch (Java.Lang.SecurityException ex)
                {
                    BaseUtilities.SendEmailForBenignException(mainActivity, ex, "DeleteFilesOrFolders, Deleting Media files.");
                    // From API level Q, a recoverable denial launches the system approval prompt
                    // with request code 1, and the state returned for this call stays Failed.
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
                    {
                        if (ex is Android.App.RecoverableSecurityException recoverable)
                        {
                            IntentSender intentSender = recoverable.UserAction.ActionIntent.IntentSender;
                            mainActivity.StartIntentSenderForResult(intentSender, 1, null, 0, 0, 0, null);
                        }
                    }
                    else
                    {
                        state = FileActionState.Failed;
                    }
                }
                catch (Exception ex)
                {
                    BaseUtilities.SendEmailForBenignException(mainActivity, ex, "DeleteFilesOrFolders, Deleting Media files.");
                    state = FileActionState.Failed;
                }
            }

            if (state == FileActionState.Succeeded)
            {
                InvokeConventionalFolderUpdated(StorageMediaType.Files);
            }

            return state;
        }

        /// <summary>
        /// Renames a local entry within its own folder. The same path or an existing target returns
        /// NoOp, the latter with a toast. After a rename both the old and new paths are rescanned
        /// and listeners are refreshed. If the target does not exist afterwards, a toast is shown
        /// and Failed is returned.
        /// </summary>
        public FileActionState RenameConventionalFileOrFolder(string filePath, string newfileName)
        {
            var source = new Java.IO.File(ProcessFolderName(filePath));
            // Example: /storage/x/a.txt renamed to b.txt gives /storage/x/b.txt.
            string newPath = source.Parent + Java.IO.File.Separator + newfileName;
            if (newPath == filePath)
            {
                return FileActionState.NoOp;
            }

            var target = new Java.IO.File(newPath);
            if (target.Exists())
            {
                BaseUtilities.ShowToast(mainActivity, Resource.String.file_explorer_duplicateRenameError);
                return FileActionState.NoOp;
            }

            if (source.Exists())
            {
                source.RenameTo(target);
            }

            if (target.Exists())
            {
                InvokeConventionalFolderUpdated(StorageMediaType.Files);
                var oldPathScanner = new SingleMediaScanner(source.AbsolutePath, source.IsDirectory);
                oldPathScanner.Scan();
                var newPathScanner = new SingleMediaScanner(target.AbsolutePath, target.IsDirectory);
                newPathScanner.Scan();
                return FileActionState.Succeeded;
            }

            BaseUtilities.ShowToast(mainActivity, Resource.String.file_explorer_unkownRenameError);
            return FileActionState.Failed;
        }

        /// <summary>
        /// Resolves breadcrumb labels first, then asks the file system whether the folder is
        /// writable.
        /// </summary>
        public bool CanWriteToConventionFolder(string directory)
        {
            return new Java.IO.File(ProcessFolderName(directory)).CanWrite();
        }

        /// <summary>
        /// Standard dispose pattern: the first call with disposing true clears event subscribers
        /// and drops the activity, and later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    ConventionalFolderUpdated = null;
                    mainActivity = null;
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Suppressing finalization follows the standard pattern, so a derived class with a
        /// finalizer is not finalized after an explicit Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
