/*
 * A FolderedAppControl that shows one file-explorer entry. In the Details view style it inflates a
 * layout with size and date text views, fills them from a FileExplorerApp in InitializeLight, and
 * adjusts them later from FileMetadata in SetMetaData. Name stores the storage media type as a
 * string, and StorageMediaType parses it back, so the click, rename and menu logic depend on
 * InitializeLight having run. Taps go through optional double-click detection to
 * ExecuteOnDoubleClick. A long press builds a context menu whose items are hidden according to
 * FolderView checks; chosen items go to services on MainActivity. Most entry points swallow every
 * exception.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Utility;
using Android.Runtime;
using System;
using Android.Widget;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class FileExplorerAppControl : FolderedAppControl, Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces.IFileExplorerAppControl
    {
        public FileExplorerAppControl(Context context) : base(context)
        {
        }

        public FileExplorerAppControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FileExplorerAppControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected FileExplorerAppControl(IntPtr javaReference, JniHandleOwnership transfer)
                : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Looked up on each access. Callers null-check it because the layout in use may not
        /// contain this view.
        /// </summary>
        protected TextView SizeTextView
        {
            get
            {
                return this.FindViewById<TextView>(Resource.Id.sizeTextView);
            }
        }

        protected TextView DateTextView
        {
            get
            {
                return this.FindViewById<TextView>(Resource.Id.dateTextView);
            }
        }

        /// <summary>
        /// Only FileExplorerApp instances get the extra setup. Any exception in it is swallowed,
        /// and the base initialization still runs afterwards.
        /// </summary>
        public override void InitializeLight(Data.App.App app, bool loadImage = true)
        {
            if (app == null)
            {
                return;
            }

            try
            {
                if (app is FileExplorerApp fileExplorerApp)
                {
                    // The round trip with the StorageMediaType property relies on this enum-name
                    // string.
                    this.Name = fileExplorerApp.StorageMediaType.ToString();
                    this.PackageName = fileExplorerApp.PackageName;

                    if (MainActivity.LauncherSettings.SelectedFolderAppsViewStyle == FolderAppsViewStyle.Details)
                    {
                        // Folders get no byte size here. SetMetaData may later put a child count
                        // into the same view.
                        if (this.SizeTextView != null && !FileExplorerService.IsFolder(fileExplorerApp))
                        {
                            this.SizeTextView.Text = BaseUtilities.DisplayableBytes(fileExplorerApp.SizeInBytes);
                        }

                        if (this.DateTextView != null)
                        {
                            // The format has two placeholders separated by CRLF, so the date text
                            // spans two lines.
                            var format = "{0}\r\n{1}";
                            this.DateTextView.Text = BaseUtilities.DisplayableDateLocalTime(this.MainActivity, fileExplorerApp.ModifiedDate, format);
                        }
                    }
                }
            }
            catch { }

            base.InitializeLight(app, loadImage);
        }

        public StorageMediaType StorageMediaType
        {
            get
            {
                return BaseUtilities.GetStorageMediaType(this.Name);
            }
        }

        /// <summary>
        /// The Details style gets the file layout. Any other style, or any exception while choosing
        /// or inflating, falls back to the base layout.
        /// </summary>
        protected override void Inflater(LayoutInflater inflater)
        {
            try
            {
                if (MainActivity.LauncherSettings.SelectedFolderAppsViewStyle == FolderAppsViewStyle.Details)
                {
                    inflater.Inflate(Resource.Layout.FileControlView, this);
                }
                else
                {
                    base.Inflater(inflater);
                }
            }
            catch
            {
                base.Inflater(inflater);
            }
        }

        public override void SetMetaData(FileMetadata metadata)
        {
            try
            {
                // A null metadata returns before the base call, so the base never sees it.
                if (metadata == null)
                {
                    return;
                }

                // Folders in the Details view that are not media-related show an item count in the
                // size view. For example, ChildCount 12 is substituted into the
                // folder_view_totalItemsCountFormat string.
                if (metadata.IsFolder && MainActivity.LauncherSettings.SelectedFolderAppsViewStyle == FolderAppsViewStyle.Details &&
                    !FileExplorerService.IsMediaRelatedFoldersOrFiles(this.StorageMediaType) && this.SizeTextView != null)
                {
                    this.SizeTextView.Text = string.Format(this.MainActivity.GetString(Resource.String.folder_view_totalItemsCountFormat), metadata.ChildCount);
                }

                // When both are present, the bitmap is applied first and the drawable afterwards.
                if (metadata.Bitmap != null)
                {
                    this.SetShortcutBitmap(metadata.Bitmap, true);
                }

                if (metadata.BitmapDrawable != null)
                {
                    this.SetIcon(metadata.BitmapDrawable);
                }

                if (this.SizeTextView != null)
                {
                    // HideDetails hides the size and date views together.
                    this.SizeTextView.Visibility = metadata.HideDetails ? ViewStates.Gone : ViewStates.Visible;
                }

                if (this.DateTextView != null)
                {
                    this.DateTextView.Visibility = metadata.HideDetails ? ViewStates.Gone : ViewStates.Visible;
                }

                // Reached only if nothing above threw. The surrounding catch also swallows
                // failures from the base call.
                base.SetMetaData(metadata);
            }
            catch { }
        }

        public override bool OnLongClick(View v)
        {
            try
            {
                // A new menu is built on every long press and stored in the inherited menu field,
                // replacing the previous one.
                this.menu = new IconizedMenu(this.MainActivity, (View)this);
                this.menu.SetMenuItemClickedEventHandler(Menu_MenuItemClicked);
                this.menu.Inflate(Resource.Menu.fileExplorerApp_menu);

                if (!FolderView.IsCutButtonVisible(this))
                {
                    this.menu.HideMenuItem(Resource.Id.menu_cut);
                }

                // The zip, unzip and desktop-shortcut visibilities are computed once and then used
                // for the hide calls below.
                FolderView.UpdateCreateButtonsZipAndUnZipButtonVisibility(out bool areCreateButtonsVisible, out bool isZipVisible, out bool isUnZipVisible, this);
                FolderView.UpdateDesktopShortcutsButtonVisibility(out bool createDesktopShortcut, out bool goToDesktopLocation, this);

                if (!isZipVisible)
                {
                    this.menu.HideMenuItem(Resource.Id.menu_zip);
                }

                if (!isUnZipVisible)
                {
                    this.menu.HideMenuItem(Resource.Id.menu_unzip);
                }

                if (!FolderView.IsCopyButtonVisible(this))
                {
                    this.menu.HideMenuItem(Resource.Id.menu_copy);
                }

                if (!FolderView.IsRenameButtonVisible(this))
                {
                    this.menu.HideMenuItem(Resource.Id.menu_rename);
                }

                if (!FolderView.IsShareButtonVisible(this))
                {
                    this.menu.HideMenuItem(Resource.Id.menu_share);
                }

                if (!FolderView.IsSignoutButtonVisible(this))
                {
                    this.menu.HideMenuItem(Resource.Id.menu_signout);
                }

                if (!FolderView.IsSetAsWallpaperButtonVisible(this))
                {
                    this.menu.HideMenuItem(Resource.Id.menu_setAsWallpaper);
                }

                // The paste check takes the package name rather than the control.
                if (!FolderView.IsPasteButtonVisible(this.PackageName))
                {
                    this.menu.HideMenuItem(Resource.Id.menu_paste);
                }

                if (!FolderView.IsDeleteButtonVisible(this))
                {
                    this.menu.HideMenuItem(Resource.Id.menu_delete);
                }

                if (!FolderView.IsRestoreBackButtonVisible(this))
                {
                    this.menu.HideMenuItem(Resource.Id.menu_restoreBack);
                }

                if (!FolderView.IsOriginalLocationButtonVisible(this))
                {
                    this.menu.HideMenuItem(Resource.Id.menu_originalLocation);
                }

                if (!createDesktopShortcut)
                {
                    this.menu.HideMenuItem(Resource.Id.menu_createDesktopShortcut);
                }

                if (!goToDesktopLocation)
                {
                    this.menu.HideMenuItem(Resource.Id.menu_go_to_desktop_location);
                }

                // The menu is shown before drag-and-drop starts.
                this.menu.Show();

                this.SafelyStartDragAndDrop();
            }
            catch { }

            // Always returns true, consuming the long click even when building the menu failed.
            return true;
        }

        /// <summary>
        /// Only folder app controls, local files and OneDrive items are renamed. Any other media
        /// type leaves the name unchanged.
        /// </summary>
        protected override void OnRenameControl(string newFileName)
        {
            if (this.StorageMediaType == StorageMediaType.FolderAppControl)
            {
                base.OnRenameControl(newFileName);
                return;
            }

            if (this.StorageMediaType == StorageMediaType.Files)
            {
                this.MainActivity.FileExplorerService.RenameConventionalFileOrFolder(this.PackageName, newFileName);
                return;
            }

            if (this.StorageMediaType == StorageMediaType.OneDrive)
            {
                this.MainActivity.OneDriveService.RenameFileOrFolderAsync(this.PackageName, newFileName);
                return;
            }
        }

        /// <summary>
        /// Time of the last single tap. It is reset to DateTime.MinValue after a double tap, so a
        /// third quick tap counts as a new first tap.
        /// </summary>
        private DateTime clickTime;
        public override void OnClick(View v)
        {
            try
            {
                if (v != null)
                {
                    // With double click disabled, every single tap opens the item at once.
                    if (!this.MainActivity.LauncherSettings.EnableDoubleClick)
                    {
                        ExecuteOnDoubleClick(v);

                        return;
                    }

                    // A second tap within the 400 threshold of the first opens the item. Otherwise
                    // the tap only records its time and moves the focus highlight.
                    if (BaseUtilities.IsTimeWithinThreshold(clickTime, 400))
                    {
                        this.clickTime = DateTime.MinValue;

                        ExecuteOnDoubleClick(v);
                    }
                    else
                    {
                        this.clickTime = DateTime.Now; // Update clickTime

                        // The previously focused view loses focus before this one gains it, so
                        // only one view ends up highlighted.
                        BaseUtilities.OnFocusChange(BaseUtilities.InFocusView, new View.FocusChangeEventArgs(false), true);
                        BaseUtilities.OnFocusChange(this, new View.FocusChangeEventArgs(true), true);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Items inside the recycle bin folder are never opened; a toast tells the user how to
        /// restore them instead. Folders open in place, files open by storage type, and any other
        /// app type falls back to the base click.
        /// </summary>
        private void ExecuteOnDoubleClick(View v)
        {
            if (this.FolderView != null && this.FolderView.IsRecycleBinFolder)
            {
                BaseUtilities.ShowToast(this.MainActivity, Resource.String.appControl_fileClickMessageToRestore);
                return;
            }

            switch (this.AppType)
            {
                case AppType.SystemFolder:
                case AppType.RecycleBinFolder:
                    this.OpenFolder();
                    break;
                case AppType.SystemFile:
                    if (this.StorageMediaType == StorageMediaType.OneDrive)
                    {
                        this.MainActivity.OneDriveService.OpenFileAsync(this.PackageName, this.Label);
                        return;
                    }

                    if (this.StorageMediaType == StorageMediaType.Ftp)
                    {
                        BaseUtilities.ShowToast(this.MainActivity, Resource.String.fileExplorer_ftpFileCantOpenMessage);
                        return;
                    }

                    // Without a FolderView, the media viewer is skipped. The generic open is also
                    // used when the viewer declines the file.
                    if (this.FolderView == null || !this.TryLaunchingMediaViewer(this.FolderView.GetFolderApps(), this.PackageName, this.Label, this.StorageMediaType))
                    {
                        this.MainActivity.FileExplorerService.OpenFile(this.PackageName, this.Label);
                    }
                    break;
                default:
                    base.OnClick(v);
                    break;
            }
        }

        /// <summary>
        /// Folder views are told to refresh only when the paste succeeds. Any other result leaves
        /// them as they are.
        /// </summary>
        private async Task ExecuteDesktopAppPasteAsync(string packageName, StorageMediaType storageMediaType)
        {
            var fileActionState = await this.MainActivity.LauncherClipboardService.ExecuteDesktopAppPasteAsync(packageName, storageMediaType);
            if (fileActionState == FileActionState.Succeeded)
            {
                this.MainActivity.FileExplorerService.InvokeConventionalFolderUpdated(storageMediaType);
            }
        }

        private void Menu_MenuItemClicked(object sender, System.EventArgs e)
        {
            try
            {
                // A sender that is not a PopupMenuItemControl gives null here. The resulting
                // exception is swallowed by the catch below.
                int itemId = (sender as PopupMenuItemControl).ItemId;

                if (itemId == Resource.Id.menu_cut)
                {
                    FolderView.SaveSelectedItemsToClipboard(ClipboardExpectedAction.Cut, this);
                }
                else
                if (itemId == Resource.Id.menu_copy)
                {
                    FolderView.SaveSelectedItemsToClipboard(ClipboardExpectedAction.Copy, this);
                }
                else
                if (itemId == Resource.Id.menu_paste)
                {
                    // The returned Task is not awaited, so exceptions raised after its first await
                    // do not reach this catch.
                    this.ExecuteDesktopAppPasteAsync(this.PackageName, this.StorageMediaType);
                }
                else
                if (itemId == Resource.Id.menu_zip)
                {
                    // The boolean chooses the direction: true zips here, and false unzips in the
                    // menu_unzip branch.
                    this.MainActivity.FileExplorerService.ZipOrUnzipFile(this, true);
                }
                else
                if (itemId == Resource.Id.menu_share)
                {
                    // Shares a one-item list built from this control's own app data.
                    this.MainActivity.FileExplorerService.ShareAsync(new List<Data.App.App> { this.ConvertToApp() }, this.StorageMediaType);
                }
                else
                if (itemId == Resource.Id.menu_signout)
                {
                    this.MainActivity.OneDriveService.SignOutUserAsync();
                }
                else
                if (itemId == Resource.Id.menu_setAsWallpaper)
                {
                    this.MainActivity.WinXWallpaperService.SetWallpaperFromFileAsync(this.PackageName, this.Label, this.StorageMediaType);
                }
                else
                if (itemId == Resource.Id.menu_unzip)
                {
                    this.MainActivity.FileExplorerService.ZipOrUnzipFile(this, false);
                }
                else
                if (itemId == Resource.Id.menu_rename)
                {
                    RenameFolderOrFile();
                }
                else
                if (itemId == Resource.Id.menu_delete)
                {
                    FolderView.DeleteSelectedItems(this);
                }
                else
                if (itemId == Resource.Id.menu_restoreBack)
                {
                    FolderView.RestoreSelectedItems(this);
                }
                else
                if (itemId == Resource.Id.menu_originalLocation)
                {
                    FolderView.DisplayOriginalLocation(this);
                }
                else
                if (itemId == Resource.Id.menu_createDesktopShortcut)
                {
                    this.MainActivity.AppService.CreateDesktopShortcut(this, null);
                }
                else
                if (itemId == Resource.Id.menu_go_to_desktop_location)
                {
                    this.MainActivity.AppService.HighlightDesktopApp(this);
                }
            }
            catch { }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
