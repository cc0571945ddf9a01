/*
 * Connects a file explorer to the signed-in user's OneDrive through MSAL sign-in and Microsoft
 * Graph, listing, creating, renaming, deleting, copying and sharing drive items and moving files
 * and folders between local storage and the drive. Almost every Graph-backed method first awaits
 * InitConnectorAsync, which checks the subscription, ensures the MSAL client and lazily builds a
 * GraphServiceClient whose per-request delegate gets a bearer token from GetTokenForUserAsync.
 * Paths coming from the explorer carry the OneDrive folder display name as a prefix, which
 * ProcessAndCleanPath strips before the path reaches ItemWithPath. Uploads go through upload
 * sessions in UploadStreamAsync, and downloads through ranged HTTP requests in
 * DownloadIntoStreamAsync, both in 320 KB pieces. Thumbnails are fetched by at most five callers
 * at once under a semaphore and kept in a memory cache for two minutes. Many methods log failures
 * and answer with a FileActionState or null instead of throwing.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using AndroidX.Fragment.App;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using Microsoft.Graph;
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Com.TalmeRex.Launcher.WinX.FileExplorer
{
    /// <summary>
    /// Owns the MSAL client, the Graph client, the cached account, the thumbnail cache and the
    /// semaphore; Dispose releases these and unhooks the activity result handler.
    /// </summary>
    public class OneDriveService : IDisposable
    {
        #region Field Declarations

        /// <summary>
        /// Host activity: source of strings, billing and file explorer services and settings, and
        /// the parent window for interactive sign-in. Set to null by Dispose.
        /// </summary>
        private MainActivityBase mainActivity;
        /// <summary>
        /// Built once by InitializeMsalClient; stays null if building throws, so the next call
        /// tries again.
        /// </summary>
        private IPublicClientApplication msalClient;
        /// <summary>
        /// Built lazily by InitConnectorAsync; every request it sends runs the delegate that asks
        /// GetTokenForUserAsync for a token.
        /// </summary>
        private GraphServiceClient graphClient;
        /// <summary>
        /// Client ID handed to PublicClientApplicationBuilder.Create.
        /// </summary>
        private const string RENVAREX_MICROSOFT_APPLICATION_ID = "YOUR_MICROSOFT_APPLICATION_ID";
        /// <summary>
        /// 320 * 1024 = 327,680 bytes, used both as the slice size for LargeFileUploadTask and as
        /// the byte range length per request in DownloadIntoStreamAsync.
        /// </summary>
        private const int MAX_SLICE_SIZE_BYTES = 320 * 1024; //320 KB
        /// <summary>
        /// The same scopes are requested on the interactive path and on the silent path of
        /// GetTokenForUserAsync.
        /// </summary>
        private readonly string[] scopes = new string[] { "User.Read", "Files.ReadWrite.All" };
        private static readonly string TAG = "TalmeRexWinX_" + nameof(OneDriveService);
        /// <summary>
        /// Counts down from SEMAPHORE_SIZE; GetThumbnailDrawableStartThreadedAsync holds one slot
        /// per thumbnail request.
        /// </summary>
        private readonly SemaphoreSlim semaphore;
        /// <summary>
        /// Every entry is set with Size = 1, so this limit is the number of thumbnails the cache
        /// can hold, 100.
        /// </summary>
        private const int MEMORY_CACHE_SIZE = 100;
        private const int SEMAPHORE_SIZE = 5;
        private readonly MemoryCache memoryCache;
        /// <summary>
        /// Minutes after insertion at which a cached thumbnail expires, whether or not it was read.
        /// </summary>
        private const int CACHE_ENTRY_EXPIRY_MIN = 2;
        /// <summary>
        /// Share of the cache removed when compaction runs after the size limit is hit; 0.3 of 100
        /// entries is 30.
        /// </summary>
        private const double COMPACTION_RATIO = 0.3;
        /// <summary>
        /// Null means no known account, which sends GetTokenForUserAsync down the interactive
        /// sign-in path and makes IsUserSignedIn false.
        /// </summary>
        private IAccount userAccount;
        /// <summary>
        /// Makes Dispose(bool) do its work only once.
        /// </summary>
        private bool disposedValue;
        #endregion
		/// <summary>
		/// Each read fetches the string resource again; it is the prefix ProcessAndCleanPath
		/// removes from explorer paths.
		/// </summary>
		public string OnedriveFolderName => this.mainActivity.GetString(Resource.String.fileExplorer_onedriveFolder);

        #region Constructor
        /// <summary>
        /// InitializeMsalClient is started without being awaited; the client is built before its
        /// first await, but the account lookup may still be running when the constructor returns,
        /// so userAccount can be null for a short while.
        /// </summary>
        public OneDriveService(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
            // MSAL needs the activity result to finish an interactive sign-in, so the handler
            // stays attached until Dispose.
            this.mainActivity.ActivityResultCalled += MainActivityBase_ActivityResultCalled;
            semaphore = new SemaphoreSlim(SEMAPHORE_SIZE);
            memoryCache = new MemoryCache(new MemoryCacheOptions { SizeLimit = MEMORY_CACHE_SIZE, CompactionPercentage = COMPACTION_RATIO });
            InitializeMsalClient();
        }

        /// <summary>
        /// Passes request code, result code and data to MSAL; an exception is logged and not
        /// rethrown, so the activity's result dispatch goes on.
        /// </summary>
        private void MainActivityBase_ActivityResultCalled(object? sender, ActivityResultEventArgs e)
        {
            try
            {
                AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(e.RequestCode, e.ResultCode, e.Data);
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(MainActivityBase_ActivityResultCalled)}. {Constants.Exception}: {ex}");
            }
        }
        #endregion

        #region Connectivity Related Functions
        /// <summary>
        /// Builds the MSAL client with the host activity as parent and reads the first cached
        /// account; when the client already exists nothing happens, so the account is not reloaded.
        /// Every exception is logged and swallowed.
        /// </summary>
        private async Task InitializeMsalClient()
        {
            try
            {
                if (msalClient is null)
                {
                    msalClient = PublicClientApplicationBuilder.Create(RENVAREX_MICROSOFT_APPLICATION_ID)
                       .WithParentActivityOrWindow(() => mainActivity).Build();
                    // With several cached accounts only the first is used; with none, userAccount
                    // stays null and the next token request is interactive.
                    userAccount = (await msalClient.GetAccountsAsync()).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(InitializeMsalClient)}. {Constants.Exception}: {ex}");
            }
        }

        public async Task<IAccount> GetRegisteredOneDriveAccountAsync()
        {
            // Since msalClient is assigned before the first await, this call returns at once
            // unless the client was never built; it does not wait for the constructor's account
            // lookup.
            await InitializeMsalClient();
            return userAccount;
        }

        /// <summary>
        /// Precondition for Graph calls: when a billing service exists and reports no active
        /// subscription a PermissionException is thrown; a null billing service skips the check.
        /// Then the MSAL and Graph clients are ensured.
        /// </summary>
        private async Task InitConnectorAsync()
        {
            if (mainActivity.BillingService != null && !mainActivity.BillingService.DoesUserHaveActiveSubscription(true))
            {
                throw new PermissionException("test");
            }

            await InitializeMsalClient();
            // Created once; because the delegate runs for each request, every request gets a token
            // fetched at send time rather than one captured here.
            if (graphClient == null)
            {
                graphClient = new GraphServiceClient("https://graph.microsoft.com/v1.0", new DelegateAuthenticationProvider(async requestMessage =>
                {
                    string accessToken = await GetTokenForUserAsync();
                    requestMessage.Headers.Authorization = new AuthenticationHeaderValue("bearer", accessToken);
                }));
            }
        }

        /// <summary>
        /// With no account, runs an interactive sign-in in an embedded web view, keeps the account
        /// and returns its token; any failure there is logged and yields null. With an account,
        /// tries silent acquisition; other exceptions from the silent call propagate to the caller.
        /// </summary>
        public async Task<string?> GetTokenForUserAsync()
        {
            if (userAccount is null)
            {
                try
                {
                    var authResult = await msalClient.AcquireTokenInteractive(scopes)
                        .WithParentActivityOrWindow(this.mainActivity)
                        .WithUseEmbeddedWebView(true)
                        .ExecuteAsync();
                    // Storing the account makes later token requests silent and IsUserSignedIn
                    // true.
                    userAccount = authResult.Account;
                    return authResult.AccessToken;
                }
                catch (Exception ex)
                {
                    Log.Error(TAG, $"{nameof(GetTokenForUserAsync)}. {Constants.Exception}: {ex}");
                    return null;
                }
            }
            else
            {
                try
                {
                    var result = await msalClient.AcquireTokenSilent(scopes, userAccount).ExecuteAsync();
                    return result?.AccessToken;
                }
                catch (MsalUiRequiredException)
                {
                    // When MSAL demands UI, the account is removed and userAccount cleared, so the
                    // recursive call takes the interactive branch; that branch catches everything,
                    // so the recursion goes at most one level deeper.
                    await SignOutUserAsync();
                    return await GetTokenForUserAsync();
                }
            }
        }

        /// <summary>
        /// Any exception, including the PermissionException from InitConnectorAsync, is logged and
        /// turned into null. CopyOrMoveFileOrFolderAsync and GetOneDriveQuotaAsync rely on this
        /// result.
        /// </summary>
        public async Task<Drive?> GetOneDriveDetailsAsync(CancellationToken ct)
        {
            try
            {
                await InitConnectorAsync();
                Drive drive = await graphClient.Me.Drive.Request().GetAsync(ct);
                return drive;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(GetOneDriveDetailsAsync)}. {Constants.Exception}: {ex}");
                return null;
            }
        }

        /// <summary>
        /// Null when no account is known, when the subscription check fails or when the drive
        /// cannot be fetched; a null billing service counts as allowed here.
        /// </summary>
        public async Task<MemoryDetails?> GetOneDriveQuotaAsync(CancellationToken ct = default)
        {
            if (userAccount is not null)
            {
                if ((mainActivity.BillingService is null || mainActivity.BillingService.DoesUserHaveActiveSubscription(false)))
                {
                    Drive? myDrive = await GetOneDriveDetailsAsync(ct);
                    if (myDrive is not null)
                    {
                        Quota quota = myDrive.Quota;
                        // Bytes become whole MiB by integer division before the int cast; e.g. a
                        // total of 5,368,709,120 bytes gives 5,368,709,120 / 1,048,576 = 5120.
                        return BaseUtilities.ConvertToMemoryDetails((int)(quota.Total / (1024 * 1024)), (int)(quota.Remaining / (1024 * 1024)));
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Lists the children of one folder as FileExplorerApp entries; an empty path lists the
        /// drive root through GetDriveItemRequestBuilder.
        /// </summary>
        public async Task<List<DesktopApp>> GetDriveContentsAsync(string inputPath = "")
        {
            List<DesktopApp> driveItems = new();
            try
            {
                await InitConnectorAsync();
                inputPath = ProcessAndCleanPath(inputPath);

                var items = await GetDriveItemRequestBuilder(inputPath).Children.Request().GetAsync();

                // Declared outside the loop but assigned on every pass before it is read.
                long sizeInBytes = 0;
                
                foreach (DriveItem driveItem in items)
                {
                    // The presence of the folder facet is the only thing that marks an item as a
                    // folder.
                    bool isFolder = driveItem.Folder is not null;
                    if (isFolder)
                    {
                        // For folders SizeInBytes holds the child count, not bytes; a folder with
                        // 12 children gets 12, so readers must check AppType.
                        sizeInBytes = driveItem.Folder.ChildCount!.Value;
                    }
                    else
                    {
                        sizeInBytes = driveItem.Size!.Value;
                    }

                    long modifiedDateLong = 0;
                    if (driveItem.LastModifiedDateTime.HasValue)
                    {
                        modifiedDateLong = BaseUtilities.DateTimeInLong(driveItem.LastModifiedDateTime.Value.DateTime);
                    }

                    // PackageName uses the cleaned path, so it lacks the OneDrive display name
                    // prefix; listing "Docs" gives "Docs/report.txt", and listing the root gives
                    // "/report.txt". Name tags the entry as coming from OneDrive.
                    var item = new FileExplorerApp
                    {
                        PackageName = inputPath + "/" + driveItem.Name,
                        Label = driveItem.Name,
                        SizeInBytes = sizeInBytes,
                        ModifiedDate = modifiedDateLong,
                        AppType = isFolder ? AppType.SystemFolder : AppType.SystemFile,
                        Name = StorageMediaType.OneDrive.ToString(),
                    };

                    driveItems.Add(item);
                }
            }
            catch (ServiceException)
            {
                // Every Graph ServiceException becomes a PermissionException, and other exceptions
                // are logged and rethrown, so callers must handle exceptions from this method.
                throw new PermissionException("test");
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(GetDriveContentsAsync)}. {Constants.Exception}: {ex}");
                throw;
            }

            return driveItems;
        }

        /// <summary>
        /// An empty name returns NA without contacting Graph. A folder is created as a child with
        /// conflict behavior "fail"; a file is uploaded with the content "New Text File" through
        /// UploadToFileAsync, also with "fail". Results are Succeeded, NoOp for an existing name,
        /// Failed otherwise, or NA when the folder request returned null.
        /// </summary>
        public async Task<FileActionState> CreateFileOrFolderAsync(CancellationToken ct, string filePath, string newFileOrFolderName, bool folder)
        {
            if (string.IsNullOrEmpty(newFileOrFolderName))
            {
                return FileActionState.NA;
            }

            try
            {
                if (folder)
                {
                    await InitConnectorAsync();
                    var parent = GetDriveItemRequestBuilder(filePath);

                    // The "fail" conflict behavior makes Graph reject an existing name instead of
                    // renaming or replacing, which the ServiceException branch below maps to NoOp.
                    var driveItem = new DriveItem
                    {
                        Name = newFileOrFolderName,
                        Folder = new Microsoft.Graph.Folder(),
                        AdditionalData = new Dictionary<string, object>
                        {
                            {"@microsoft.graph.conflictBehavior", "fail"}
                        },
                    };

                    var uploadedFile = await parent.Children.Request().AddAsync(driveItem);
                    if (uploadedFile is not null)
                    {
                        return FileActionState.Succeeded;
                    }
                }
                else
                {
                    return await UploadToFileAsync(ct, filePath, newFileOrFolderName, "New Text File", replaceBehavior: "fail");
                }
            }
            catch (ServiceException ex)
            {
                // A 409 with code "nameAlreadyExists" becomes NoOp so callers can tell an existing
                // item from an error; UploadFolderAsync relies on this and keeps uploading into
                // the existing folder.
                if (ex.StatusCode == System.Net.HttpStatusCode.Conflict && ex.Error.Code == "nameAlreadyExists")
                {
                    return FileActionState.NoOp;
                }

                return FileActionState.Failed;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(CreateFileOrFolderAsync)}. {Constants.Exception}: {ex}");
                return FileActionState.Failed;
            }

            // Reached only when folder creation returned null without throwing.
            return FileActionState.NA;
        }

        /// <summary>
        /// Wraps the text in a memory stream from FileExplorerService and uploads it; the default
        /// "replace" overwrites an existing file of that name.
        /// </summary>
        public async Task<FileActionState> UploadToFileAsync(CancellationToken ct, string directory, string fileName, string content, string replaceBehavior = "replace")
        {
            var memoryStream = FileExplorerService.GetMemoryStreamToWriteForNewFile(fileName, content);
            try
            {
                return await UploadStreamAsync(ct, memoryStream, directory, fileName, replaceBehavior);
            }
            finally
            {
                // The stream is disposed whether the upload succeeds, fails or throws.
                memoryStream?.Dispose();
            }
        }

        /// <summary>
        /// Deletes items one at a time by path, over a copy of the list so changes to the caller's
        /// list during the awaits cannot break the loop. The first failure stops the loop and
        /// returns Failed, leaving earlier deletions done; an empty list gives Succeeded.
        /// </summary>
        public async Task<FileActionState> DeleteFilesOrFoldersAsync(CancellationToken ct, List<DesktopApp> selectedFiles)
        {
            try
            {
                await InitConnectorAsync();
                foreach (DesktopApp app in selectedFiles.ToArray())
                {
                    string processedPackageName = ProcessAndCleanPath(app.PackageName);
                    await graphClient.Me.Drive.Root
                     .ItemWithPath(processedPackageName)
                     .Request()
                     .DeleteAsync(cancellationToken: ct);
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(DeleteFilesOrFoldersAsync)}. {Constants.Exception}: {ex}");
                return FileActionState.Failed;
            }

            return FileActionState.Succeeded;
        }

        /// <summary>
        /// Deletes the folder's children but keeps the folder; exceptions from InitConnectorAsync
        /// or GetDriveContentsAsync are not caught here and reach the caller.
        /// </summary>
        public async Task<FileActionState> ClearFolderAsync(CancellationToken ct, string folderPath)
        {
            await InitConnectorAsync();
            List<DesktopApp> files = await GetDriveContentsAsync(folderPath);
            return await DeleteFilesOrFoldersAsync(ct, files);
        }

        /// <summary>
        /// Opens the file through an anonymous editable link (readonlyLink false) handed to
        /// FileExplorerService.OpenFile; errors are logged only.
        /// </summary>
        public async Task OpenFileAsync(string oneDriveFilePath, string label)
        {
            try
            {
                string sharableLink = await CreateSharableLinkAsync(oneDriveFilePath, false);
                mainActivity.FileExplorerService.OpenFile(sharableLink, label);
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(OpenFileAsync)}. {Constants.Exception}: {ex}");
            }
        }

        /// <summary>
        /// Downloads the whole file into memory and reads it as text with StreamReader's default
        /// UTF-8 decoding and byte order mark detection. Any failure or cancel returns an empty
        /// string, the same as an empty file.
        /// </summary>
        public async Task<string> ReadFileAsync(string oneDriveFilePath)
        {
            try
            {
                using var stream = new MemoryStream();
                var state = await DownloadIntoStreamAsync(oneDriveFilePath, stream, false);

                if (state == FileActionState.Succeeded)
                {
                    // The download leaves the position at the end, so it must be rewound before
                    // reading.
                    stream.Position = 0;
                    var streamReader = new StreamReader(stream);
                    return streamReader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(ReadFileAsync)}. {Constants.Exception}: {ex}");
            }

            return string.Empty;
        }

        /// <summary>
        /// Looks up the item's download URL and lets WinXWallpaperService turn it into a bitmap;
        /// any error is logged and null is returned. The token only applies to the metadata
        /// request.
        /// </summary>
        internal async Task<Android.Graphics.Bitmap?> LoadImageFileAsBitmapAsync(string oneDriveFilePath, System.Threading.CancellationToken ct = default)
        {
            ProgressDialog? progressDialog = null;
            try
            {
                await InitConnectorAsync();
                oneDriveFilePath = ProcessAndCleanPath(oneDriveFilePath);
                var myDriveItem = await graphClient.Me.Drive
                   .Root
                   .ItemWithPath(oneDriveFilePath)
                   .Request()
                   .GetAsync(ct);

                // The download URL comes from AdditionalData, not a typed property; if the key is
                // absent, downloadLink is null and ToString throws, which the catch turns into
                // null.
                myDriveItem.AdditionalData.TryGetValue("@microsoft.graph.downloadUrl", out var downloadLink);
                return await WinXWallpaperService.GetBitmapFromExternalUrlAsync(downloadLink.ToString());
            }
            catch (Exception ex)
            {
                // proceed irrespective of if error encountered
                Log.Error(TAG, $"{nameof(LoadImageFileAsBitmapAsync)}. {Constants.Exception}: {ex}");

            }
            finally
            {
                progressDialog?.Dismiss();
            }

            return null;
        }

        /// <summary>
        /// Same lookup as LoadImageFileAsBitmapAsync, but returns the raw stream opened on the
        /// download URL; the caller owns and must dispose it. Errors give null.
        /// </summary>
        internal async Task<System.IO.Stream?> LoadImageFileAsStreamAsync(string oneDriveFilePath)
        {
            try
            {
                await InitConnectorAsync();
                oneDriveFilePath = ProcessAndCleanPath(oneDriveFilePath);
                var myDriveItem = await graphClient.Me.Drive
                   .Root
                   .ItemWithPath(oneDriveFilePath)
                   .Request()
                   .GetAsync();

                myDriveItem.AdditionalData.TryGetValue("@microsoft.graph.downloadUrl", out var downloadLink);
                return new Java.Net.URL(downloadLink.ToString()).OpenStream();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(LoadImageFileAsStreamAsync)}. {Constants.Exception}: {ex}");
            }

            return null;
        }

        /// <summary>
        /// Links are created one after another in input order; a failed item yields an empty string
        /// at its position, so the result lines up with the input list.
        /// </summary>
        internal async Task<List<string>> CreateSharableLinksAsync(List<App> selectedFiles, bool readonlyLink)
        {
            List<string> resultList = new();
            foreach (App app in selectedFiles.ToArray())
            {
                resultList.Add(await CreateSharableLinkAsync(app.PackageName, readonlyLink));
            }
            return resultList;
        }

        /// <summary>
        /// Creates an anonymous link, "view" when readonlyLink is true and "edit" otherwise, and
        /// returns its web URL; any error is logged and gives an empty string.
        /// </summary>
        private async Task<string> CreateSharableLinkAsync(string onedriveFilePath, bool readonlyLink)
        {
            try
            {
                await InitConnectorAsync();
                string processedPackageName = ProcessAndCleanPath(onedriveFilePath);
                string linkType = readonlyLink ? "view" : "edit";

                var result = await graphClient.Me.Drive.Root
                   .ItemWithPath(processedPackageName)
                   .CreateLink(type: linkType, scope: "anonymous", password: string.Empty)
                   .Request()
                   .PostAsync();

                return result.Link.WebUrl;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(CreateSharableLinkAsync)}. {Constants.Exception}: {ex}");
            }

            return string.Empty;
        }

        /// <summary>
        /// Sends an update with only Name set, so other properties are left as they are. Failures
        /// are logged but not reported, so callers cannot tell whether the rename happened.
        /// </summary>
        public async Task RenameFileOrFolderAsync(string filePath, string newFileName)
        {
            try
            {
                await InitConnectorAsync();

                var updateRenameDriveItem = new DriveItem
                {
                    Name = newFileName
                };

                var processedPackageName = ProcessAndCleanPath(filePath);
                await graphClient.Me.Drive.Root
                  .ItemWithPath(processedPackageName)
                  .Request()
                  .UpdateAsync(updateRenameDriveItem);
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(RenameFileOrFolderAsync)}. {Constants.Exception}: {ex}");
            }
        }

        /// <summary>
        /// Copies an item inside the drive, and for Cut deletes the source afterwards. The target
        /// folder's ID and the drive's ID form the destination reference; the name defaults to the
        /// last segment of the source path. An existence check of null gives Failed and true gives
        /// NoOp, so nothing is overwritten.
        /// </summary>
        internal async Task<FileActionState> CopyOrMoveFileOrFolderAsync(CancellationToken ct, string sourceFilePath, string targetFolderPath, ClipboardExpectedAction expectedAction, string newFileName)
        {
            try
            {
                if (expectedAction == ClipboardExpectedAction.NA)
                {
                    return FileActionState.NA;
                }

                await InitConnectorAsync();

                targetFolderPath = ProcessAndCleanPath(targetFolderPath);
                DriveItem targetDriveItem = await graphClient.Me.Drive.Root
                     .ItemWithPath(targetFolderPath)
                     .Request()
                     .GetAsync();

                // If the drive cannot be fetched this is null, and reading Id throws, which the
                // catch maps to Failed.
                var myDrive = await GetOneDriveDetailsAsync(ct);
                var destinationFolderReference = new ItemReference
                {
                    DriveId = myDrive.Id,
                    Id = targetDriveItem.Id
                };

                sourceFilePath = ProcessAndCleanPath(sourceFilePath);
                string[] installedPathFolderSubset = sourceFilePath.Split("/", StringSplitOptions.None);
                // Example: source "Docs/a.txt", target "Backup" and an empty newFileName give the
                // name "a.txt" and the checked path "Backup/a.txt".
                newFileName = string.IsNullOrEmpty(newFileName) ? installedPathFolderSubset[^1] : newFileName;
                string newFilePath = targetFolderPath + "/" + newFileName;
                var exists = await ExistsAsync(ct, newFilePath);
                if (exists is null)
                {
                    // error state
                    return FileActionState.Failed;
                }
                if (exists.Value)
                {
                    // file/folder already exists, so cannot copy
                    return FileActionState.NoOp;
                }

                // Now proceed
                await graphClient.Me.Drive.Root
                    .ItemWithPath(sourceFilePath)
                    .Copy(newFileName, destinationFolderReference)
                    .Request().PostAsync();

                // The source is deleted only after the copy request returned without throwing.
                if (expectedAction == ClipboardExpectedAction.Cut)
                {
                    await graphClient.Me.Drive.Root
                        .ItemWithPath(sourceFilePath)
                        .Request().DeleteAsync();
                }
                return FileActionState.Succeeded;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(CopyOrMoveFileOrFolderAsync)}. {Constants.Exception}: {ex}");
                return FileActionState.Failed;
            }
        }

        /// <summary>
        /// Picks the folder or file upload path; the CancellationToken is passed through to both.
        /// </summary>
        internal async Task<FileActionState> UploadFileOrFolderAsync(CancellationToken ct, string sourceFilePath, string targetFolderPath, ClipboardExpectedAction expectedAction, string newFileName, bool isFolder)
        {
            if (isFolder)
            {
                return await UploadFolderAsync(ct, sourceFilePath, targetFolderPath, expectedAction, newFileName);
            }
            else
            {
                return await UploadFileAsync(ct, sourceFilePath, targetFolderPath, expectedAction, newFileName);
            }
        }

        /// <summary>
        /// Uploads a local folder recursively: creates the OneDrive folder, lists local children
        /// sorted by name and uploads each as a Copy with an empty name so it keeps its own name.
        /// Failed children do not stop their siblings but prevent deletion of the source for Cut.
        /// The return value is the folder creation result, not the children's.
        /// </summary>
        private async Task<FileActionState> UploadFolderAsync(CancellationToken ct, string sourceFolderPath, string targetFolderPath, ClipboardExpectedAction expectedAction, string newFolderName)
        {
            try
            {
                if (expectedAction == ClipboardExpectedAction.NA)
                {
                    return FileActionState.NA;
                }

                string[] installedPathFolderSubset = sourceFolderPath.Split("/", StringSplitOptions.None);
                newFolderName = string.IsNullOrEmpty(newFolderName) ? installedPathFolderSubset[^1] : newFolderName;
                // Not cleaned here; CreateFileOrFolderAsync and UploadStreamAsync clean the paths
                // they receive.
                string newFolderPath = targetFolderPath + "/" + newFolderName;
                // NoOp for an already existing folder does not stop the loop below, so children
                // are uploaded into the existing folder, but the Cut deletion is then skipped.
                var result = await CreateFileOrFolderAsync(ct, targetFolderPath, newFolderName, folder: true);

                List<DesktopApp> driveFolderContents = await mainActivity.FileExplorerService.GetListOfFoldersOrFilesAsync(StorageMediaType.Files, sourceFolderPath, null, FilesSortOption.NameAscending, ct);
                bool childrenSucceeded = true;
                foreach (DesktopApp driveItem in driveFolderContents)
                {
                    if (driveItem.AppType == AppType.SystemFolder)
                    {
                        if (await UploadFolderAsync(ct, driveItem.PackageName, newFolderPath, ClipboardExpectedAction.Copy, string.Empty) != FileActionState.Succeeded)
                        {
                            childrenSucceeded = false;
                        }
                    }
                    else
                    {
                        if (await UploadFileAsync(ct, driveItem.PackageName, newFolderPath, ClipboardExpectedAction.Copy, string.Empty) != FileActionState.Succeeded)
                        {
                            childrenSucceeded = false;
                        }
                    }
                }

                // Only remove the original source folder after uploading is complete
                if (result == FileActionState.Succeeded && childrenSucceeded && expectedAction == ClipboardExpectedAction.Cut)
                {
                    // Reached only when the folder was newly created, every child succeeded and
                    // the action is Cut.
                    mainActivity.FileExplorerService.DeleteConventionalFileOrFolder(sourceFolderPath);
                }

                return result;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(UploadFolderAsync)}. {Constants.Exception}: {ex}");
                return FileActionState.Failed;
            }
        }

        /// <summary>
        /// Uploads one local file with "replace", so an existing remote file of that name is
        /// overwritten. A zero-length file returns EmptyFile without contacting Graph. For Cut, the
        /// local file is deleted only after a successful upload.
        /// </summary>
        private async Task<FileActionState> UploadFileAsync(CancellationToken ct, string sourceFilePath, string targetFolderPath, ClipboardExpectedAction expectedAction, string newFileName)
        {
            try
            {
                if (expectedAction == ClipboardExpectedAction.NA)
                {
                    return FileActionState.NA;
                }

                string[] installedPathFolderSubset = sourceFilePath.Split("/", StringSplitOptions.None);
                newFileName = string.IsNullOrEmpty(newFileName) ? installedPathFolderSubset[^1] : newFileName;

                // The using block closes the file before the Cut deletion below, so the file is
                // not open while it is deleted.
                using (FileStream fileStream = System.IO.File.OpenRead(sourceFilePath))
                {
                    if (fileStream.Length > 0)
                    {
                        var state = await UploadStreamAsync(ct, fileStream, targetFolderPath, newFileName, "replace");
                        if (state != FileActionState.Succeeded)
                        {
                            return state;
                        }
                    }
                    else
                    {
                        return FileActionState.EmptyFile;
                    }
                }

                if (expectedAction == ClipboardExpectedAction.Cut)
                {
                    mainActivity.FileExplorerService.DeleteConventionalFileOrFolder(sourceFilePath);
                }

                return FileActionState.Succeeded;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(UploadFileAsync)}. {Constants.Exception}: {ex}");
                return FileActionState.Failed;
            }
        }

        /// <summary>
        /// Creates an upload session at the target path carrying the conflict behavior, then sends
        /// the stream in MAX_SLICE_SIZE_BYTES slices; e.g. a 1,000,000-byte file goes as three
        /// 327,680-byte slices plus one of 16,960. A 409 "nameAlreadyExists" gives NoOp, other
        /// errors give Failed.
        /// </summary>
        private async Task<FileActionState> UploadStreamAsync(CancellationToken ct, System.IO.Stream stream, string targetFolderPath, string newFileName, string replaceBehavior)
        {
            try
            {
                await InitConnectorAsync();
                targetFolderPath = ProcessAndCleanPath(targetFolderPath);

                // Full destination path of the new file, e.g. "Docs" and "a.txt" give
                // "Docs/a.txt".
                string previousPackageName = targetFolderPath + "/" + newFileName;
                // The conflict behavior goes in AdditionalData because the uploadable properties
                // carry it as an extra JSON member.
                var uploadableProperties = new DriveItemUploadableProperties
                {
                    ODataType = null,
                    AdditionalData = new Dictionary<string, object>
                    {
                       { "@microsoft.graph.conflictBehavior", replaceBehavior }
                    }
                };
                // large file uploads require a session to be created
                var uploadSession = await graphClient.Me.Drive.Root
                    .ItemWithPath(previousPackageName)
                    .CreateUploadSession(uploadableProperties)
                    .Request()
                    .PostAsync(ct);

                // Create task
                var largeFileUploadTask = new LargeFileUploadTask<DriveItem>(
                   uploadSession, stream, MAX_SLICE_SIZE_BYTES);
                // Progress values are reported but discarded.
                IProgress<long> progress = new Progress<long>(prog =>
                {
                    // called when progress is reported
                });
                var uploadResult = await largeFileUploadTask.UploadAsync(progress);

                // A completed upload without success counts as Failed even though no exception was
                // thrown.
                if (uploadResult.UploadSucceeded == false)
                {
                    return FileActionState.Failed;
                }
                return FileActionState.Succeeded;
            }
            catch (ServiceException ex)
            {
                if (ex.StatusCode == System.Net.HttpStatusCode.Conflict && ex.Error.Code == "nameAlreadyExists")
                {
                    return FileActionState.NoOp;
                }

                return FileActionState.Failed;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(UploadStreamAsync)}. {Constants.Exception}: {ex}");
                return FileActionState.Failed;
            }
        }

        /// <summary>
        /// Picks the folder or file download path.
        /// </summary>
        internal async Task<FileActionState> DownloadFileOrFolderAsync(string sourceFilePath, string targetFolderPath, ClipboardExpectedAction expectedAction, string newFileName, bool isFolder)
        {
            if (isFolder)
            {
                return await DownloadFolderAsync(sourceFilePath, targetFolderPath, expectedAction, newFileName);
            }
            else
            {
                return await DownloadFileAsync(sourceFilePath, targetFolderPath, expectedAction, newFileName);
            }
        }

        /// <summary>
        /// Runs one transfer as a Copy with no new name, so the item keeps its name. On success it
        /// refreshes the storage that received the item; EmptyFile shows its own toast, and any
        /// other state, including NoOp and NA, shows the failure toast. The progress bar is hidden
        /// even when an exception escapes, which this method does not catch.
        /// </summary>
        public async Task MoveFileOrFolderBetweenCDriveAndOneDriveAndRefreshFolderViewAsync(IFolderView folderView, IFileExplorerAppControl sourceFileAppControl, DataTransferAction action)
        {
            string targetFolderPath = FileExplorerService.GetPackageNameFromWindowIdForDesktopFolder(folderView.NavigationStep.MediaType, folderView.NavigationStep.WindowViewId);
            FileActionState state = FileActionState.NA;
            StorageMediaType refreshStorageType = StorageMediaType.Files;

            try
            {
                folderView.ShowProgressBar();

                switch (action)
                {
                    case DataTransferAction.DownloadFromRemoteDrive:
                        // Downloads land in local storage, so the local view is refreshed.
                        state = await DownloadFileOrFolderAsync(sourceFileAppControl.PackageName, targetFolderPath, ClipboardExpectedAction.Copy, null, sourceFileAppControl.AppType == AppType.SystemFolder);
                        refreshStorageType = StorageMediaType.Files;
                        break;
                    case DataTransferAction.UploadToRemoteDrive:
                        state = await UploadFileOrFolderAsync(folderView.GetCancellationToken(), sourceFileAppControl.PackageName, targetFolderPath, ClipboardExpectedAction.Copy, null, sourceFileAppControl.AppType == AppType.SystemFolder);
                        refreshStorageType = StorageMediaType.OneDrive;
                        break;
                    case DataTransferAction.CopyRemoteDriveToRemoteDrive:
                        state = await CopyOrMoveFileOrFolderAsync(folderView.GetCancellationToken(), sourceFileAppControl.PackageName, targetFolderPath, ClipboardExpectedAction.Copy, null);
                        refreshStorageType = StorageMediaType.OneDrive;
                        break;
                }

                if (state == FileActionState.Succeeded)
                {
                    mainActivity.FileExplorerService.InvokeConventionalFolderUpdated(refreshStorageType);
                }
                else if (state == FileActionState.EmptyFile)
                {
                    BaseUtilities.ShowToast(mainActivity, Resource.String.emptyFileError_message);
                }
                else
                {
                    BaseUtilities.ShowToast(mainActivity, Resource.String.media_viewer_operation_failed);
                }
            }
            finally
            {
                folderView.HideProgressBar();
            }
        }

        /// <summary>
        /// Downloads a OneDrive folder recursively: creates the local folder, lists the remote
        /// children and downloads each as a Copy with an empty name. Failed children do not stop
        /// their siblings but block deletion of the remote folder for Cut. The return value is the
        /// local folder creation result.
        /// </summary>
        private async Task<FileActionState> DownloadFolderAsync(string sourceFolderPath, string targetFolderPath, ClipboardExpectedAction expectedAction, string newFolderName)
        {
            try
            {
                if (expectedAction == ClipboardExpectedAction.NA)
                {
                    return FileActionState.NA;
                }

                string[] installedPathFolderSubset = sourceFolderPath.Split("/", System.StringSplitOptions.None);
                newFolderName = string.IsNullOrEmpty(newFolderName) ? installedPathFolderSubset[^1] : newFolderName;
                string newFolderPath = targetFolderPath + "/" + newFolderName;
                // The out argument replaces the path computed on the line before, so children go
                // wherever FileExplorerService actually created the folder.
                var result = mainActivity.FileExplorerService.CreateNewConventionalFileOrFolder(targetFolderPath, newFolderName, true, false, out newFolderPath);

                // Exceptions from listing, such as PermissionException, are caught below and give
                // Failed.
                List<DesktopApp> driveFolderContents = await GetDriveContentsAsync(sourceFolderPath);
                bool childrenSucceeded = true;
                foreach (DesktopApp driveItem in driveFolderContents)
                {
                    if (driveItem.AppType == AppType.SystemFolder)
                    {
                        if (await DownloadFolderAsync(driveItem.PackageName, newFolderPath, ClipboardExpectedAction.Copy, string.Empty) != FileActionState.Succeeded)
                        {
                            childrenSucceeded = false;
                        }
                    }
                    else
                    {
                        if (await DownloadFileAsync(driveItem.PackageName, newFolderPath, ClipboardExpectedAction.Copy, string.Empty) != FileActionState.Succeeded)
                        {
                            childrenSucceeded = false;
                        }
                    }
                }

                // Only remove the original source folder after downloading is complete
                if (result == FileActionState.Succeeded && childrenSucceeded && expectedAction == ClipboardExpectedAction.Cut)
                {
                    // graphClient is set by this point because GetDriveContentsAsync ran
                    // InitConnectorAsync.
                    await graphClient.Me.Drive.Root
                       .ItemWithPath(sourceFolderPath)
                       .Request().DeleteAsync();
                }

                return result;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(DownloadFolderAsync)}. {Constants.Exception}: {ex}");
                return FileActionState.Failed;
            }
        }

        /// <summary>
        /// Creates the local file, streams the remote content into it and, on success, scans the
        /// new file and for Cut deletes the remote item. Only a Failed creation result stops the
        /// method early; the download result is what gets returned.
        /// </summary>
        private async Task<FileActionState> DownloadFileAsync(string sourceFilePath, string targetFolderPath, ClipboardExpectedAction expectedAction, string newFileName)
        {
            try
            {
                if (expectedAction == ClipboardExpectedAction.NA)
                {
                    return FileActionState.NA;
                }

                string[] installedPathFolderSubset = sourceFilePath.Split("/", System.StringSplitOptions.None);
                newFileName = string.IsNullOrEmpty(newFileName) ? installedPathFolderSubset[^1] : newFileName;
                var result = mainActivity.FileExplorerService.CreateNewConventionalFileOrFolder(targetFolderPath, newFileName, false, false, out string? newFilePath);
                if (result == FileActionState.Failed)
                {
                    return result;
                }

                using (FileStream fileStream = System.IO.File.OpenWrite(newFilePath))
                {
                    result = await DownloadIntoStreamAsync(sourceFilePath, fileStream, true);
                    if (result == FileActionState.Succeeded)
                    {
                        // map path
                        var singleMediaScan = new SingleMediaScanner(newFilePath, false);
                        singleMediaScan.Scan();

                        if (expectedAction == ClipboardExpectedAction.Cut)
                        {
                            // graphClient is set here because DownloadIntoStreamAsync ran
                            // InitConnectorAsync.
                            await graphClient.Me.Drive.Root
                               .ItemWithPath(sourceFilePath)
                               .Request().DeleteAsync();
                        }
                    }
                    return result;
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(DownloadFileAsync)}. {Constants.Exception}: {ex}");
                return FileActionState.Failed;
            }
        }

        /// <summary>
        /// Reads the item's size and download URL, then fetches the content in ranges of
        /// MAX_SLICE_SIZE_BYTES and writes them in order to the caller's stream, which stays open
        /// and is not rewound. An optional progress dialog offers cancellation. Returns Succeeded,
        /// Canceled or Failed.
        /// </summary>
        internal async Task<FileActionState> DownloadIntoStreamAsync(string sourceFilePath, System.IO.Stream stream, bool showProgressDialog)
        {
            ProgressDialog? progressDialog = null;
            try
            {
                await InitConnectorAsync();
                sourceFilePath = ProcessAndCleanPath(sourceFilePath);
                var myDriveItem = await graphClient.Me.Drive
                   .Root
                   .ItemWithPath(sourceFilePath)
                   .Request()
                   .GetAsync();

                myDriveItem.AdditionalData.TryGetValue("@microsoft.graph.downloadUrl", out var downloadLink);

                long totalSize = myDriveItem.Size!.Value;
                int chunkSize = MAX_SLICE_SIZE_BYTES;

                long offset = 0;

                byte[] bytesInStream = new byte[chunkSize];
                // Example: 1,000,000 bytes gives 3 full chunks (983,040 bytes) and a remainder of
                // 16,960, so 4 chunks. A zero-byte file gives 0 chunks, the loop is skipped and
                // Succeeded is returned with nothing written.
                int numberOfChunks = (int)(totalSize / chunkSize);
                int lastChunkSize = (int)(totalSize % chunkSize);
                if (lastChunkSize > 0)
                {
                    numberOfChunks++;
                }

                // Set by the dialog's cancel callback and checked only between chunks, so a chunk
                // already in flight still completes.
                bool downloadCancelRequested = false;

                string[] installedPathFolderSubset = sourceFilePath.Split("/", StringSplitOptions.None);
                // The last path segment is used only as the dialog's title.
                string filename = installedPathFolderSubset[^1];

                //Display progress
                if (showProgressDialog)
                {
                    // The dialog's maximum is the chunk count, matching the index passed to
                    // UpdateProgress.
                    progressDialog = BaseUtilities.ShowProgressDialog(
                        mainActivity, () => { downloadCancelRequested = true; }, filename, Resource.String.download_progress, numberOfChunks);
                }

                for (int i = 0; i < numberOfChunks; i++)
                {
                    if (downloadCancelRequested)
                    {
                        return FileActionState.Canceled;
                    }

                    if (progressDialog is not null)
                    {
                        // Set before chunk i is fetched, so the dialog shows the number of chunks
                        // already finished.
                        progressDialog.UpdateProgress(i);
                    }

                    // Only the final chunk shrinks, e.g. to 16,960 bytes in the example above.
                    if (i == numberOfChunks - 1 && lastChunkSize > 0)
                    {
                        chunkSize = lastChunkSize;
                    }

                    string url = downloadLink.ToString();
                    var httpRequest = new HttpRequestMessage(HttpMethod.Get, url);
                    // Range ends are inclusive: the first chunk asks for bytes 0 to 327,679, the
                    // second for 327,680 to 655,359, and the last of the example for 983,040 to
                    // 999,999.
                    httpRequest.Headers.Range = new System.Net.Http.Headers.RangeHeaderValue(offset, chunkSize + offset - 1);
                    // The request carries no Graph authorization header; it relies on the download
                    // URL alone.
                    HttpResponseMessage httpResponseMessage = await new System.Net.Http.HttpClient().SendAsync(httpRequest);
                    int totalRead = 0;
                    // A non-success status throws, which ends the loop and returns Failed,
                    // possibly after earlier chunks were written.
                    httpResponseMessage.EnsureSuccessStatusCode();

                    using (var responseStream = await httpResponseMessage.Content.ReadAsStreamAsync())
                    {
                        int readCount;
                        // One buffer, allocated at the full chunk size, is reused for every read
                        // of every chunk.
                        while ((readCount = await responseStream.ReadAsync(bytesInStream, 0, bytesInStream.Length)) > 0)
                        {
                            stream.Write(bytesInStream, 0, readCount);
                            totalRead += readCount;
                        }
                    }
                    // The offset moves by the bytes actually received, so the next range starts
                    // right after the last byte written.
                    offset += totalRead;
                }

                return FileActionState.Succeeded;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(DownloadIntoStreamAsync)}. {Constants.Exception}: {ex}");
                return FileActionState.Failed;
            }
            finally
            {
                // The dialog is dismissed on success, cancel and failure alike.
                progressDialog?.Dismiss();
            }
        }

        /// <summary>
        /// Holds a semaphore slot for the whole request, so at most five run at once. When
        /// appControl is given and inputPath is empty or no longer equals its PackageName, null is
        /// returned at once. A cache hit returns the cached drawable; otherwise
        /// GetThumbnailDrawableAsync runs on the thread pool. Each early return releases its slot
        /// by hand.
        /// </summary>
        public async Task<Drawable?> GetThumbnailDrawableStartThreadedAsync(string inputPath, IAppUniqueInfo? appControl = null)
        {
            // Called before the semaphore wait, so its exceptions leave the semaphore untouched.
            await InitConnectorAsync();
            await semaphore.WaitAsync();
            if (appControl is not null)
            {
                if (string.IsNullOrEmpty(inputPath) || (inputPath != appControl.PackageName))
                {
                    semaphore.Release();
                    return null;
                }
            }

            // The cache key is the raw inputPath, the same string GetThumbnailDrawableAsync stores
            // under.
            var isCached = memoryCache.Get(inputPath);
            if (isCached is not null)
            {
                semaphore.Release();
                return (Drawable)isCached;
            }

            // The lambda returns tcs.Task, so Task.Run yields a task of a task, which is why the
            // result is awaited twice below.
            var task = Task.Run(async () =>
            {
                var tcs = new TaskCompletionSource<Drawable?>();
                Drawable? drawable = await GetThumbnailDrawableAsync(inputPath, appControl);
                tcs.TrySetResult(drawable);

                return tcs.Task;
            });

            try
            {
                return await await task;
            }
            finally
            {
                // Released however the inner work ends, including exceptions.
                semaphore.Release();
            }
        }

        /// <summary>
        /// Fetches the item's thumbnail sets, picks the first set, chooses a size by view style,
        /// decodes it and caches the drawable. Failures are logged, return null and are not cached,
        /// so the next request tries again.
        /// </summary>
        private async Task<Drawable?> GetThumbnailDrawableAsync(string inputPath, IAppUniqueInfo? appControl)
        {
            string processedPath = ProcessAndCleanPath(inputPath);

            try
            {
                var thumbnailList = await graphClient.Me.Drive.Root
                    .ItemWithPath(processedPath)
                    .Thumbnails.Request().GetAsync();

                // The control may have been rebound to another item during the await, so the path
                // match is checked again after it.
                if (appControl is not null)
                {
                    if (string.IsNullOrEmpty(inputPath) || (inputPath != appControl.PackageName))
                    {
                        return null;
                    }
                }

                if (thumbnailList != null && thumbnailList.CurrentPage != null && thumbnailList.CurrentPage.Count > 0)
                {
                    if (appControl is not null)
                    {
                        if (string.IsNullOrEmpty(inputPath) || (inputPath != appControl.PackageName))
                        {
                            return null;
                        }
                    }

                    var thumbnailUrl = GetThumbnailUrl(thumbnailList.CurrentPage.FirstOrDefault());
                    if (thumbnailUrl is not null)
                    {
                        // Opening the URL and decoding are blocking calls; they run on the thread
                        // pool because the caller wrapped this method in Task.Run.
                        var bitmap = BitmapFactory.DecodeStream(new Java.Net.URL(thumbnailUrl).OpenStream());
                        var drawable = BaseUtilities.ConvertBitmapToDrawable(mainActivity, bitmap);

                        DateTime expireAfter = DateTime.UtcNow.AddMinutes(CACHE_ENTRY_EXPIRY_MIN);
                        // Size = 1 counts this entry against the 100-entry limit; it expires two
                        // minutes after insertion.
                        memoryCache.Set(inputPath, drawable, new MemoryCacheEntryOptions { AbsoluteExpiration = expireAfter, Size = 1 });
                        return drawable;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(GetThumbnailDrawableAsync)}. {Constants.Exception}: {ex}");
            }

            return null;
        }

        /// <summary>
        /// LargeGrid prefers large, then medium, then small; MediumGrid prefers medium, then small;
        /// any other style prefers small, then medium. Null when the set is null or has none of the
        /// sizes tried.
        /// </summary>
        private string? GetThumbnailUrl(ThumbnailSet? thumbnailSet)
        {
            if (thumbnailSet is null)
            {
                return null;
            }

            if (mainActivity.LauncherSettings!.SelectedFolderAppsViewStyle == FolderAppsViewStyle.LargeGrid)
            {
                return thumbnailSet?.Large?.Url ?? thumbnailSet?.Medium?.Url ?? thumbnailSet?.Small?.Url;
            }
            else if (mainActivity.LauncherSettings.SelectedFolderAppsViewStyle == FolderAppsViewStyle.MediumGrid)
            {
                return thumbnailSet?.Medium?.Url ?? thumbnailSet?.Small?.Url;
            }
            else
            {
                return thumbnailSet?.Small?.Url ?? thumbnailSet?.Medium?.Url;
            }
        }

        /// <summary>
        /// Removes the account from MSAL and clears userAccount; graphClient is kept, and its next
        /// request goes down the interactive sign-in path. Nothing happens when no account is
        /// known.
        /// </summary>
        public async Task SignOutUserAsync()
        {
            if (userAccount is not null)
            {
                await msalClient.RemoveAsync(userAccount);
                userAccount = null;
            }
        }
        #endregion

        #region Misc Functions
        /// <summary>
        /// An empty cleaned path addresses the drive root instead of calling ItemWithPath with an
        /// empty string.
        /// </summary>
        private IDriveItemRequestBuilder GetDriveItemRequestBuilder(string filePath)
        {
            filePath = ProcessAndCleanPath(filePath);
            if (!string.IsNullOrEmpty(filePath))
            {
                return graphClient.Me.Drive.Root.ItemWithPath(filePath);
            }
            else
            {
                return graphClient.Me.Drive.Root;
            }
        }

        /// <summary>
        /// If the display name were "OneDrive", "OneDrive/Docs/a.txt" would become "Docs/a.txt":
        /// the name plus one separator character is cut, and Math.Min makes the bare name
        /// "OneDrive" give "". Paths without the prefix pass unchanged. Replace then turns each
        /// "//" into "/" in one left-to-right pass, so "///" becomes "//".
        /// </summary>
        private string ProcessAndCleanPath(string inputPath)
        {
            string onedriveFolderName = OnedriveFolderName;
            if (inputPath.StartsWith(onedriveFolderName))
            {
                int length = Math.Min(inputPath.Length, onedriveFolderName.Length + 1);
                inputPath = inputPath[length..];
            }

            return inputPath.Replace("//", "/");
        }

        /// <summary>
        /// Returns true when the item exists, false on any ServiceException (not only when the item
        /// is missing) and null on other errors, such as the PermissionException from
        /// InitConnectorAsync. The path is used as given, without cleaning.
        /// </summary>
        public async Task<bool?> ExistsAsync(CancellationToken ct, string itemPath)
        {
            try
            {
                await InitConnectorAsync();

                var checkExists = await graphClient
                    .Me
                    .Drive
                    .Root
                    .ItemWithPath(itemPath)
                    .Request()
                    .GetAsync(ct);

                // A non-null answer from Graph means the item exists.
                return checkExists is not null;
            }
            catch (ServiceException)
            {
                return false;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(ExistsAsync)}. {Constants.Exception}: {ex}");
                return null;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Checks only the cached account, not the validity of a token; it can be false right after
        /// construction until the account lookup completes.
        /// </summary>
        public bool IsUserSignedIn()
        {
            return (userAccount is not null);
        }
        #endregion

        #region IDisposable Implementation
        /// <summary>
        /// Clears the clients and account, disposes the cache and semaphore and unhooks the
        /// activity; disposedValue makes this run once. Later calls find null fields or disposed
        /// objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    msalClient = null;
                    graphClient = null;
                    userAccount = null;
                    memoryCache?.Dispose();
                    semaphore?.Dispose();
                    if (mainActivity is not null)
                    {
                        // Unsubscribing stops the activity's event from keeping this instance
                        // alive.
                        this.mainActivity.ActivityResultCalled -= MainActivityBase_ActivityResultCalled;
                    }
                    mainActivity = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // Standard dispose pattern, so a subclass with a finalizer is not finalized after an
            // explicit Dispose.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
