/*
 * Holds a clipboard of DesktopApp items together with the expected action and the storage media
 * they came from, and raises OnClipboardDataChanged whenever that content is saved or cleared.
 * ExecuteDesktopAppPasteAsync reads this shared state and picks an operation by pairing the
 * clipboard's media type with the destination's. It can move apps between app folders, move local
 * files, upload to OneDrive or FTP, copy or move within OneDrive, or download into local files.
 * Items are handled one at a time and the loop stops at the first failure. Afterwards a toast
 * reports the outcome, and the clipboard is emptied unless the final state is Failed.
 */
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.FileExplorer
{
    public class LauncherClipboardService : IDisposable
    {
        /// <summary>
        /// The activity is kept only as the source of the memory, app, file-explorer, OneDrive, FTP
        /// and recycle-bin services; Dispose drops this reference.
        /// </summary>
        public LauncherClipboardService(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
            apps = new List<DesktopApp>();
        }

        public event EventHandler OnClipboardDataChanged;
        /// <summary>
        /// Wraps the current list. A view taken earlier follows ClearClipboard, which empties the
        /// list in place, but not SaveToClipboard, which swaps in a new list.
        /// </summary>
        public IReadOnlyCollection<DesktopApp> Apps => apps.AsReadOnly();
        public ClipboardExpectedAction ExpectedAction { get; private set; }
        public StorageMediaType StorageMediaType { get; private set; }

        public void SaveToClipboard(List<DesktopApp> apps,
            ClipboardExpectedAction expectedAction, StorageMediaType storageMediaType)
        {
            // Copies the caller's list so that later edits to it don't change the clipboard; the
            // DesktopApp objects themselves are shared.
            this.apps = apps.ToList();
            ExpectedAction = expectedAction;
            StorageMediaType = storageMediaType;

            OnClipboardDataChanged?.Invoke(this, new EventArgs());
        }

        public void SaveToClipboard(DesktopApp app,
            ClipboardExpectedAction expectedAction, StorageMediaType storageMediaType)
        {
            apps = new List<DesktopApp> { app };
            ExpectedAction = expectedAction;
            StorageMediaType = storageMediaType;

            OnClipboardDataChanged?.Invoke(this, new EventArgs());
        }

        public void ClearClipboard()
        {
            apps.Clear();
            ExpectedAction = ClipboardExpectedAction.None;
            StorageMediaType = StorageMediaType.None;

            OnClipboardDataChanged?.Invoke(this, new EventArgs());
        }

        public async Task PasteToRecycleBinAsync()
        {
            var recycleBinFolderPackageName = mainActivity.MemoryService.RecycleBinFolderPath;
            // The source is still the clipboard's own media type. Only a Files source reaches the
            // branch that records recycling maps, so OneDrive, FTP or app-folder sources land here
            // without a map entry.
            var pasteResult = await ExecuteDesktopAppPasteAsync(
                recycleBinFolderPackageName, StorageMediaType.Files, isDestinationRecycleBin: true);
            // Any result other than Succeeded skips the explorer refresh.
            if (pasteResult == FileActionState.Succeeded)
                mainActivity.FileExplorerService.InvokeConventionalFolderUpdated(StorageMediaType.Files);
        }

        public async Task<FileActionState> ExecuteDesktopAppPasteAsync(
            string newFolderPackageName, StorageMediaType newFolderMediaType,
            CancellationToken ct = default, bool isSourceRecycleBin = false,
            bool isDestinationRecycleBin = false, string recommendedFileName = null)
        {
            // A null or empty clipboard returns NA at once, with no toast and no change event.
            if (apps == null || !apps.Any())
                return FileActionState.NA;

            // Stays NA when no branch matches, for example an Ftp source pasted into a OneDrive
            // folder; NA then still reaches ClearClipboard below.
            FileActionState pasteFbState = FileActionState.NA;
            if (StorageMediaType == StorageMediaType.FolderAppControl)
            {
                // This branch ignores the destination media type and the cancellation token, and
                // reports Succeeded unconditionally.
                mainActivity.AppService.MoveAppsToNewFolder(apps, newFolderPackageName);
                pasteFbState = FileActionState.Succeeded;
            }
            else if (StorageMediaType == StorageMediaType.Files)
            {
                if (newFolderMediaType == StorageMediaType.Files)
                {
                    // Enumerates a snapshot, since the clipboard list can be cleared or replaced
                    // while an await is pending.
                    foreach (var app in apps.ToArray())
                    {
                        var pasteResult = await mainActivity.FileExplorerService.MoveConventionalFileOrFolderToNewFolderAsync(
                            app.PackageName, newFolderPackageName, ExpectedAction, recommendedFileName);
                        // This value is overwritten for each item, so after the loop it holds the
                        // last item's result. For example, NoOp on the first item followed by
                        // Succeeded on the second yields Succeeded.
                        pasteFbState = pasteResult.FileActionState;
                        if (pasteFbState == FileActionState.Failed)
                            break;
                        // Records the name the moved item finally received against its
                        // PackageName; a failed item never gets here because the loop breaks
                        // first.
                        if (isDestinationRecycleBin)
                            mainActivity.RecycleBinMappingData.SaveRecyclingMap(
                                pasteResult.FinalFileName, app.PackageName);
                        // Pasting out of the recycle bin drops the item's map entry once its move
                        // has not failed.
                        if (isSourceRecycleBin)
                            mainActivity.RecycleBinMappingData.RemoveRecyclingMap(app.PackageName);
                    }
                }
                else if (newFolderMediaType == StorageMediaType.OneDrive)
                {
                    foreach (var app in apps.ToArray())
                    {
                        pasteFbState = await mainActivity.OneDriveService.UploadFileOrFolderAsync(
                            ct, app.PackageName, newFolderPackageName, ExpectedAction, recommendedFileName,
                            app.AppType == AppType.SystemFolder);
                        if (pasteFbState == FileActionState.Failed)
                            break;
                        // EmptyFile does not stop the loop: each empty file gets its own toast and
                        // the remaining items are still uploaded.
                        if (pasteFbState == FileActionState.EmptyFile)
                            BaseUtilities.ShowToast(mainActivity, Resource.String.emptyFileError_message);
                    }
                }
                else if (newFolderMediaType == StorageMediaType.Ftp)
                {
                    foreach (var app in apps.ToArray())
                    {
                        pasteFbState = await mainActivity.FTPService.UploadFileOrFolderAsync(
                            ct, app.PackageName, newFolderPackageName, ExpectedAction, recommendedFileName,
                            app.AppType == AppType.SystemFolder);
                        if (pasteFbState == FileActionState.Failed)
                            break;
                        if (pasteFbState == FileActionState.EmptyFile)
                            BaseUtilities.ShowToast(mainActivity, Resource.String.emptyFileError_message);
                    }
                }
            }
            else if (StorageMediaType == StorageMediaType.OneDrive)
            {
                if (newFolderMediaType == StorageMediaType.OneDrive)
                {
                    foreach (var app in apps.ToArray())
                    {
                        // ExpectedAction is passed through, leaving the choice between copy and
                        // move to OneDriveService.
                        pasteFbState = await mainActivity.OneDriveService.CopyOrMoveFileOrFolderAsync(
                            ct, app.PackageName, newFolderPackageName, ExpectedAction, recommendedFileName);
                        if (pasteFbState == FileActionState.Failed)
                            break;
                    }
                }
                else if (newFolderMediaType == StorageMediaType.Files)
                {
                    foreach (var app in apps.ToArray())
                    {
                        pasteFbState = await mainActivity.OneDriveService.DownloadFileOrFolderAsync(
                            app.PackageName, newFolderPackageName, ExpectedAction, recommendedFileName,
                            app.AppType == AppType.SystemFolder);
                        if (pasteFbState == FileActionState.Failed)
                            break;
                    }
                }
            }
            else if (StorageMediaType == StorageMediaType.Ftp)
            {
                if (newFolderMediaType == StorageMediaType.Files)
                {
                    foreach (var app in apps.ToArray())
                    {
                        pasteFbState = await mainActivity.FTPService.DownloadFileOrFolderAsync(
                            ct, app.PackageName, newFolderPackageName, ExpectedAction, recommendedFileName,
                            app.AppType == AppType.SystemFolder);
                        if (pasteFbState == FileActionState.Failed)
                            break;
                    }
                }
            }

            // Toasts depend only on the final state, so an earlier item's NoOp goes unreported
            // when a later item succeeds.
            if (pasteFbState == FileActionState.Failed)
                BaseUtilities.ShowToast(mainActivity, Resource.String.unknownError_message);
            else if (pasteFbState == FileActionState.NoOp)
                BaseUtilities.ShowToast(mainActivity, Resource.String.folder_view_fileAlreadyExists);
            // A failed paste leaves the clipboard as it was; every other state, including NA and
            // NoOp, empties it and raises OnClipboardDataChanged.
            if (pasteFbState != FileActionState.Failed)
                ClearClipboard();

            return pasteFbState;
        }

        /// <summary>
        /// Looks only at the first item, so a File followed by a SystemFolder returns true, and an
        /// empty clipboard returns false.
        /// </summary>
        public bool IsDataWorthyOfPastingInsideDesktopFolder()
        {
            return apps.Count > 0 && (apps[0].AppType == AppType.Shortcut || apps[0].AppType == AppType.WinAppsLink ||
                apps[0].AppType == AppType.File);
        }

        /// <summary>
        /// Releases only the activity reference; the clipboard list and event subscribers are left
        /// as they are, and repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    mainActivity = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private MainActivityBase mainActivity;
        private List<DesktopApp> apps;
        private bool disposedValue;
    }
}
