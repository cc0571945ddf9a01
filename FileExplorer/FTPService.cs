/*
 * Gives the file explorer an FTP drive: it lists a remote folder, deletes remote items, copies
 * files and folders between the device and the server, and signs the user out. There is one shared
 * FluentFTP client, created lazily from the launcher settings. Every public operation first awaits
 * ValidateFtpConnectionAsync, which connects the client or throws PermissionException. Only then
 * does the operation take the one-slot semaphore, so that only one call uses the client at a time.
 * A settings change, sign-out or Dispose drops the client, and the next operation reconnects with
 * the current settings.
 */
using Android.Util;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using FluentFTP;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using static Android.Provider.MediaStore;

namespace Com.TalmeRex.Launcher.WinX.FileExplorer
{
    public class FTPService : IDisposable
    {
        #region Constants/Variables

        
        /// <summary>
        /// Prefix for the host name shown in the drive summary.
        /// </summary>
        public const string FTP_PROTOCOL = "ftp://";
        /// <summary>
        /// A size of one makes the semaphore a mutex. SemaphoreSlim is not re-entrant, so a method
        /// holding it must not call anything that waits on it again.
        /// </summary>
        const int SEMAPHORE_SIZE = 1;
        static readonly string TAG = "TalmeRexWinX_" + typeof(FTPService).Name;


        /// <summary>
        /// Serializes every use of the client: connecting, listing, deleting and transfers.
        /// </summary>
        readonly SemaphoreSlim semaphore;

        /// <summary>
        /// Null until the first validation, and null again after a failed connect, a settings
        /// change, sign-out or disposal.
        /// </summary>
        AsyncFtpClient client;
        MainActivityBase mainActivity;
        bool disposedValue;

        #endregion

        #region Properties



        /// <summary>
        /// The localized drive label. Incoming paths may start with it, and ProcessAndCleanPath
        /// strips it before the path is sent to the server.
        /// </summary>
        public string FtpDriveName
        {
            get
            {
                return mainActivity.GetString(Resource.String.fileExplorer_ftpDrive);
            }
        }

        #endregion

        #region Constructor

        public FTPService(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
            // The subscription is removed again in Dispose(bool), so the settings object stops
            // calling back into a disposed service.
            this.mainActivity.LauncherAgnosticSettings.FtpServerDataChanged += LauncherAgnosticSettings_FtpServerDataChanged;
            semaphore = new SemaphoreSlim(SEMAPHORE_SIZE);
        }

        /// <summary>
        /// When the host or credentials change, the old client is dropped so the next operation
        /// builds a new one from the new values.
        /// </summary>
        private void LauncherAgnosticSettings_FtpServerDataChanged(object sender, EventArgs e)
        {
            DisposeClient();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns quietly if a connected client exists; otherwise it throws PermissionException. A
        /// caller must await this before taking the semaphore, because the connect step waits on
        /// that same semaphore.
        /// </summary>
        public async Task ValidateFtpConnectionAsync(CancellationToken ct, bool showDialog)
        {
            string errorMessage = string.Empty;
            var s = mainActivity.LauncherAgnosticSettings;

            bool isConnected = false;
            AsyncFtpClient ftpClient = null;
            try
            {
                // This fast path skips the semaphore when the client is already connected.
                if (client != null && client.IsConnected)
                {
                    return;
                }

                if (!string.IsNullOrEmpty(s.FtpHostName))
                {
                    if (client == null)
                    {
                        // The client gets the host name, user name and password as they are at
                        // this moment. Later changes reach it only through the settings-change
                        // handler, which drops the client.
                        client = new AsyncFtpClient(s.FtpHostName, s.FtpUsername, s.FtpPassword);
                    }
                    ftpClient = client;

                    if (!ftpClient.IsConnected)
                    {
                        await semaphore.WaitAsync();
                        try
                        {
                            // The state is checked again under the lock, because a concurrent
                            // caller may have connected while this one waited.
                            if (!ftpClient.IsConnected)
                            {
                                await ftpClient.AutoConnect(ct);
                            }
                        }
                        finally
                        {
                            semaphore.Release();
                        }

                    }

                    // An empty host name leaves isConnected false, so the code falls through to
                    // the error path without an exception message.
                    isConnected = ftpClient.IsConnected;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }


            if (!isConnected)
            {
                if (showDialog)
                {
                    DirectUserToPersonalizeSettingToLogin();
                }
				// The failed client is disposed, but the field is cleared only if it still holds
				// that same instance. DisposeClient may already have swapped it out while the
				// connect was running.
				ftpClient?.Dispose();
				if (client == ftpClient)
				{
					client = null;
				}
				// An exception message takes priority. Otherwise the message says either that the
				// host name is empty or that the connection timed out.
				if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = mainActivity.GetString(String.IsNullOrEmpty(s.FtpHostName)
                        ? Resource.String.fileExplorer_ftpHostNameEmptyErrorMessage
                        : Resource.String.fileExplorer_ftpConnectionTimedOutMessage); ;
                }
                throw new PermissionException(errorMessage);
            }
        }

        /// <summary>
        /// Shows a confirmation dialog. Confirming opens the Personalize window, docked on the
        /// right for right-to-left layouts and on the left otherwise.
        /// </summary>
        void DirectUserToPersonalizeSettingToLogin()
        {
            BaseUtilities.ShowDialogForConfirmation(mainActivity, () =>
            {
                var desktopAffiliation = (mainActivity.DeviceConstants.IsRtl ? DesktopAffiliation.Right : DesktopAffiliation.Left);
                mainActivity.WindowsManagerBase.CreateNewWindowAsync("Personalize",
                            "Personalize", desktopAffiliation, StorageMediaType.SoundToneFiles);
            }, null, Resource.String.fileExplorer_ftpDrive,
            Resource.String.fileExplorer_ftpDriveFailedConnectionMessage);



        }



        internal Services.MemoryDetails GetSummary()
        {
            
            // With an empty host name the description is just the protocol prefix.
            return new Services.MemoryDetails()
            {
                FreeTextDescription = FTP_PROTOCOL + mainActivity.LauncherAgnosticSettings.FtpHostName,
            };
        }

        /// <summary>
        /// With a drive name of D, "D/docs//a.txt" is sliced from index 2 to "docs//a.txt", then
        /// becomes "docs/a.txt". Math.Min keeps the input "D" itself in range and turns it into "".
        /// Each pair of slashes is collapsed once, so three slashes become two.
        /// </summary>
        string ProcessAndCleanPath(string inputPath)
        {

            string driveName = FtpDriveName;
            if (inputPath.StartsWith(driveName))
            {
                inputPath = inputPath[Math.Min(inputPath.Length, driveName.Length + 1)..];
            }
            return inputPath.Replace("//", "/");
        }

        internal async Task<List<DesktopApp>> GetDriveContentsAsync(CancellationToken ct, string inputPath = "")
        {
            inputPath = ProcessAndCleanPath(inputPath);
            // The dialog is offered only for the root listing, meaning an empty path after
            // cleaning. Validation runs outside the try below, so its PermissionException reaches
            // the caller unchanged.
            await ValidateFtpConnectionAsync(ct, String.IsNullOrEmpty(inputPath));

            List<DesktopApp> driveItems = new();
            try
            {
                long size = 0;
                FtpListItem[] listItems = null;
                try
                {
                    await semaphore.WaitAsync();

                    listItems = await client.GetListing(inputPath, ct);
                }
                finally
                {
                    semaphore.Release();
                }

                // A null listing gives an empty list, not an error.
                if (listItems == null)
                {
                    return driveItems;
                }
                
                foreach (var item in listItems)
                {

                    bool isDir = item.Type == FtpObjectType.Directory;
                    if (isDir)
                    {
                        // Directories always report size 0; files report the size given by the
                        // server.
                        size = 0;
                    } 
                    else
                    {
                        size = item.Size;
                    }

                    long modified = 0;
                    modified = BaseUtilities.DateTimeInLong(item.Modified);

                    FileExplorerApp app = new()
                    {
                        PackageName = inputPath + "/" + item.Name,
                        Label = item.Name,
                        SizeInBytes = size,
                        ModifiedDate = modified,
                        AppType = isDir ? AppType.SystemFolder : AppType.SystemFile,
                        Name = StorageMediaType.Ftp.ToString(),
                    };

                    driveItems.Add(app);

                }
            }
            catch (Exception ex)
            {
                // Any failure while listing or building items is logged, then surfaced as
                // PermissionException.
                Log.Error(TAG, $"GetDriveContentsAsync. Exception: {ex}");
                throw new PermissionException("test");
            }

            await Task.Delay(0);
            return driveItems;
        }

		#region COPY TO OR FROM REMOTE LOCATIONS METHODS

        #region Action Copy Cut

		/// <summary>
		/// Deletes the items in order while holding the semaphore for the whole batch. Deletion
		/// stops at the first exception, items already deleted stay deleted, and the method returns
		/// Failed.
		/// </summary>
		public async Task<FileActionState> DeleteFilesOrFoldersAsync(CancellationToken ct, List<DesktopApp> selectedFiles)
		{
			bool semaphoreAcquired = false;
			try
			{
				await ValidateFtpConnectionAsync(ct, false);

				await semaphore.WaitAsync();
				// The flag makes sure the semaphore is released only if it was taken. For example,
				// a validation failure skips the wait but still passes through the finally block.
				semaphoreAcquired = true;

				var copyOrMoveFiles = selectedFiles;
				// The loop runs over an array copy of the list, not over the list itself.
				foreach (DesktopApp file in copyOrMoveFiles.ToArray())
				{
					string fromPath = ProcessAndCleanPath(file.PackageName);
					if (file.AppType == AppType.SystemFolder)
					{
						// Folders are removed recursively, together with their contents.
						await client.DeleteDirectory(fromPath, FtpListOption.Recursive, ct);
					}
					else
					{
						await client.DeleteFile(fromPath, ct);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Error(TAG, $"DeleteFilesOrFoldersAsync. Exception: {ex}");
				return FileActionState.Failed;
			}
			finally
			{
				if (semaphoreAcquired)
				{
					semaphore.Release();
				}
			}

			return FileActionState.Succeeded;
		}

        /// <summary>
        /// A Nothing action returns NA without touching the server. Otherwise the call is routed by
        /// whether the source is a folder.
        /// </summary>
        internal async Task<FileActionState> DownloadFileOrFolderAsync(CancellationToken ct, string sourceFilePath, string targetFolderPath,
            ClipboardExpectedAction expectedAction, string recommendedFileName, bool isFolder)
        {
            if (expectedAction == ClipboardExpectedAction.Nothing)
            {
                return FileActionState.NA;
            }
            if (isFolder)
            {
                return await DownloadFolderAsync(ct, sourceFilePath, targetFolderPath, recommendedFileName);
            }
            return await DownloadFileAsync(ct, sourceFilePath, targetFolderPath, recommendedFileName);
        }

        async Task<FileActionState> DownloadFileAsync(CancellationToken ct, string sourceFilePath, string targetFolderPath, string newFileName)
        {
            await ValidateFtpConnectionAsync(ct, false);

			// Without a requested name, the local copy keeps the remote file name.
			if (string.IsNullOrEmpty(newFileName))
            {
                newFileName = Path.GetFileName(sourceFilePath);
            }

            try
            {
                await semaphore.WaitAsync();

                // Arguments are local path first, then remote path. An existing local file is
                // overwritten, and the result counts as success only when FluentFTP reports
                // FtpStatus.Success.
                var s = await client.DownloadFile(Path.Combine(targetFolderPath, newFileName), sourceFilePath, FtpLocalExists.Overwrite, FtpVerify.None, null, ct);

                return s == FtpStatus.Success ? FileActionState.Succeeded : FileActionState.Failed;
            }
            catch (Exception)
            {
                return FileActionState.Failed;
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// Unlike the single-file download, this method has no catch. Failures other than
        /// validation propagate from DownloadDirectory after the semaphore is released.
        /// </summary>
        async Task<FileActionState> DownloadFolderAsync(CancellationToken ct, string sourceFolderPath, string targetFolderPath, string newFolderName)
        {
            await ValidateFtpConnectionAsync(ct, false);

            if (string.IsNullOrEmpty(newFolderName))
            {
                newFolderName = Path.GetFileName(sourceFolderPath);
            }

			try
			{
			    await semaphore.WaitAsync();

				// Runs in mirror mode. Local files that already exist are skipped rather than
				// overwritten.
				await client.DownloadDirectory(Path.Combine(targetFolderPath, newFolderName),
				   sourceFolderPath, FtpFolderSyncMode.Mirror, FtpLocalExists.Skip, FtpVerify.None, null, null, ct);
			}
			finally
			{
				semaphore.Release();
			}

			return FileActionState.Succeeded;
        }

        /// <summary>
        /// Same routing as DownloadFileOrFolderAsync, but from the device to the server.
        /// </summary>
        internal async Task<FileActionState> UploadFileOrFolderAsync(CancellationToken ct, string sourceFilePath, string targetFolderPath, ClipboardExpectedAction expectedAction, string newFileName, bool isFolder)
        {
            if (expectedAction == ClipboardExpectedAction.Nothing)
            {
                return FileActionState.NA;
            }
            if (isFolder)
            {
                return await UploadFolderAsync(ct, sourceFilePath, targetFolderPath, expectedAction, newFileName);
            }
            return await UploadFileAsync(ct, sourceFilePath, targetFolderPath, expectedAction, newFileName);
        }

        async Task<FileActionState> UploadFolderAsync(CancellationToken ct, string sourceFolderPath, string targetFolderPath, ClipboardExpectedAction expectedAction, string newFolderName)
        {
            await ValidateFtpConnectionAsync(ct, false);

            if (string.IsNullOrEmpty(newFolderName))
            {
                newFolderName = Path.GetFileName(sourceFolderPath);
            }

            try
            {
                await semaphore.WaitAsync();

                // Only the remote target is cleaned with ProcessAndCleanPath; the local source
                // path is used as given. Remote files that already exist are skipped.
                await client.UploadDirectory(sourceFolderPath, Path.Combine(ProcessAndCleanPath(targetFolderPath), newFolderName), FtpFolderSyncMode.Mirror, FtpRemoteExists.Skip, FtpVerify.None, null, null, ct);
            }
            finally
            {
                semaphore.Release();
            }

            return FileActionState.Succeeded;
        }

        async Task<FileActionState> UploadFileAsync(CancellationToken ct, string sourceFilePath, string targetFolderPath,
            ClipboardExpectedAction expectedAction, string newFileName)
        {
            await ValidateFtpConnectionAsync(ct, false);
			if (string.IsNullOrEmpty(newFileName))
			{
				newFileName = Path.GetFileName(sourceFilePath);
			}

			try
            {
                await semaphore.WaitAsync();

                // An existing remote file is overwritten. The validation above sits outside this
                // try, so its PermissionException propagates instead of becoming Failed.
                var s = await client.UploadFile(sourceFilePath, Path.Combine(ProcessAndCleanPath(targetFolderPath), newFileName), FtpRemoteExists.Overwrite, false, FtpVerify.None, null, ct);

                return s == FtpStatus.Success ? FileActionState.Succeeded : FileActionState.Failed;
            }
            catch (Exception)
            {
                return FileActionState.Failed;
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// The target folder comes from the folder view's current navigation step. The progress bar
        /// stays up for the whole transfer and is hidden in the finally block even when an
        /// exception escapes.
        /// </summary>
        public async Task MoveFileOrFolderBetweenCDriveAndFTPServerAndRefreshFolderViewAsync(IFolderView folderView, 
            IFileExplorerAppControl sourceFileAppControl, DataTransferAction action)
        {
            string targetFolderPath = FileExplorerService.GetPackageNameFromWindowIdForDesktopFolder(folderView.NavigationStep.MediaType, folderView.NavigationStep.WindowViewId);
            FileActionState state = FileActionState.NA;
            StorageMediaType mediaType = StorageMediaType.Files;

            try
            {
                folderView.ShowProgressBar();
                switch(action)
                {
                    case DataTransferAction.UploadToRemoteDrive:
                        state = await UploadFileOrFolderAsync(folderView.GetCancellationToken(), sourceFileAppControl.PackageName, targetFolderPath, ClipboardExpectedAction.Copy, String.Empty, sourceFileAppControl.AppType == AppType.SystemFolder);
                        // The refresh goes to the view of the side that received the data: the FTP
                        // drive after an upload, local files after a download.
                        mediaType = StorageMediaType.Ftp;
                        break;
                    case DataTransferAction.DownloadFromRemoteDrive:
						state = await DownloadFileOrFolderAsync(folderView.GetCancellationToken(), sourceFileAppControl.PackageName, targetFolderPath, ClipboardExpectedAction.Copy, String.Empty, sourceFileAppControl.AppType == AppType.SystemFolder);
                        mediaType = StorageMediaType.Files;
						break;
                    // Any other action leaves the state at NA, which falls through to the generic
                    // failure toast.
                    default: 
                        break;
                }
            


                // Only a successful transfer triggers a folder refresh. Every other state shows a
                // toast instead.
                if (state == FileActionState.Succeeded)
                {
                    mainActivity.FileExplorerService.InvokeConventionalFolderUpdated(mediaType);

                }
                else
                {
                    if (state == FileActionState.EmptyFile)
                    {

                        BaseUtilities.ShowToast(mainActivity, Resource.String.emptyFileError_message);

                    }
                    else
                    {
                        BaseUtilities.ShowToast(mainActivity, Resource.String.media_viewer_operation_failed);

                    }
                }
            }
            finally
            {
                folderView.HideProgressBar();
            }
        }

#endregion

		#endregion


		/// <summary>
		/// The client is dropped first, and then the stored host name, user name and password are
		/// cleared. After this, validation fails with the empty host name message.
		/// </summary>
		public void SignOutUser()
        {
            DisposeClient();
            var s = mainActivity.LauncherAgnosticSettings;
            s.UpdateFtpHostNameSetting(string.Empty);
            s.UpdateFtpUserNameSetting(string.Empty);

            s.UpdateFtpPasswordSetting(string.Empty);

        }

        void DisposeClient()
        {
            // Off the UI thread: Dispose waits for a sign-in of this client that is still running.
            var old = client;
            // The field is cleared before the old client is disposed, so a caller arriving
            // meanwhile creates a new client instead of reusing the one being torn down.
            client = null;
            if (old != null) _ = Task.Run(old.Dispose);
        }


        #endregion

        #region IDispose

        /// <summary>
        /// The disposedValue flag makes repeated calls harmless. Only the disposing path releases
        /// the client and detaches from the settings event.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    DisposeClient();

                    // mainActivity is set to null below, so this check also covers a second call
                    // made while disposedValue is still false.
                    if(mainActivity != null) 
                    {
                        mainActivity.LauncherAgnosticSettings.FtpServerDataChanged -= LauncherAgnosticSettings_FtpServerDataChanged;
                    }
                    mainActivity = null;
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

        #endregion
    }
}
