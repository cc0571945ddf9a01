/*
 * Base class for icons placed on the launcher desktop, extending AppControlBase with
 * desktop-specific click, long-click menu and selection behaviour. A click is dispatched on
 * AppType: apps go to the base class, shortcuts and system entries open folder windows, files or
 * intents, folders open a FolderView window (behind a fingerprint dialog when IsSecure), and File
 * items open PackageName in a browser. A long click builds an IconizedMenu whose items are hidden
 * or shown by type and state, and OnMenuItemClick routes the chosen item to removal, rename,
 * security, cut or paste actions. Controls with HasDynamicIcon set may reload their image on a
 * repeating WeakHandler timer, which Dispose stops.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Data.MediaPlayback;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using System.Collections.Generic;
using Orientation = Android.Content.Res.Orientation;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public abstract class DesktopAppControlBase : AppControlBase, IDesktopAppControlBase
    {
        private static readonly string TAG = $"TalmeRexWinX_{typeof(DesktopAppControlBase).Name}";
        /// <summary>
        /// Timer for dynamic icon reloads; clearing it to null is what stops RefreshIconCallback
        /// from rescheduling.
        /// </summary>
        private WeakHandler dynamicIconRefreshHandler;

        /// <summary>
        /// Static, so one value is shared by every desktop control; OnLongClick sets it to true.
        /// </summary>
        public static bool CanAppBeMovedWithTouch { get; set; }
        /// <summary>
        /// Identifier of the containing item, copied from a DesktopApp during initialisation and
        /// passed along whenever the location is persisted.
        /// </summary>
        public string ParentId { get; set; }
        public event EventHandler<CompoundButton.CheckedChangeEventArgs> CheckBoxCheckedStateChanged;

        public DesktopAppControlBase(Context context) : base(context)
        {
        }

        public DesktopAppControlBase(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public DesktopAppControlBase(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected DesktopAppControlBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #region Display and Positioning
        /// <summary>
        /// Also registers this control as its own click and long-click listener, which routes taps
        /// to OnClick and OnLongClick below.
        /// </summary>
        protected override void SetCustomConfiguration()
        {
            SetGravity(GravityFlags.Start);
            Orientation currentOrientation = BaseUtilities.GetCurrentScreenOrientation(Context);
            SetTextViewGravity(currentOrientation);

            SetOnLongClickListener(this);
            SetOnClickListener(this);
        }

        /// <summary>
        /// In landscape the label aligns to the reading start side (End under RTL, Start
        /// otherwise); in portrait it is centred. Any failure here, such as the label view not
        /// existing yet, is ignored.
        /// </summary>
        protected void SetTextViewGravity(Orientation orientation)
        {
            try
            {
                var horizontalGravity = MainActivity.DeviceConstants.IsRtl ? GravityFlags.End : GravityFlags.Start;
                labelTextView.Gravity = orientation == Android.Content.Res.Orientation.Landscape ? horizontalGravity : GravityFlags.Center;
            }
            catch { }
        }

        public void SetCheckBoxVisibility(bool visible)
        {
            CheckBox.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            // Removing before adding keeps exactly one subscription however often visibility is
            // toggled.
            CheckBox.CheckedChange -= OnCheckBoxCheckedChange;
            CheckBox.CheckedChange += OnCheckBoxCheckedChange;
        }
        #endregion

        #region Event Management
        /// <summary>
        /// Updates the highlight to match the check state before forwarding the event to outside
        /// listeners.
        /// </summary>
        protected virtual void OnCheckBoxCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            UpdateHighlightColor(e.IsChecked);
            CheckBoxCheckedStateChanged?.Invoke(sender, e);
        }
        #endregion

        #region Update View
        public void ChangeLabelColor(bool darkColor)
        {
            labelTextView.SetTextColor(darkColor ? Color.Black : Color.White);
        }

        /// <summary>
        /// Checked items get the theme's first window gradient colour; unchecked ones go back to
        /// transparent.
        /// </summary>
        public void UpdateHighlightColor(bool checkedState)
        {
            if (checkedState)
            {
                SetBackgroundColor(ThemeUtilities.WindowColorGradient1);
                return;
            }

            SetBackgroundResource(Resource.Color.transparent);
        }

        public void UpdateLabelVisibility(bool isVisible)
        {
            labelTextView.Visibility = isVisible ? ViewStates.Visible : ViewStates.Gone;
        }
        #endregion

        #region View Render
        /// <summary>
        /// ParentId is copied before the base initialisation runs, so it is already set for
        /// anything the base does.
        /// </summary>
        public override void InitializeLight(App app, bool loadImage = true)
        {
            if (app is DesktopApp desktopApp)
            {
                ParentId = desktopApp.ParentId;
            }
            base.InitializeLight(app, loadImage);
        }

        public override void Initialize(App app, bool loadImage = true)
        {
            if (app is DesktopApp desktopApp)
            {
                ParentId = desktopApp.ParentId;
            }

            base.Initialize(app, loadImage);

            if (HasDynamicIcon)
            {
                // The periodic reload is scheduled only when MainActivity is missing or its icon
                // pack service is not operational.
                if (MainActivity == null || !MainActivity.IconPackService.IsOperational)
                {
                    // Any earlier timer is disposed first so repeated Initialize calls do not
                    // stack several refresh loops.
                    dynamicIconRefreshHandler?.Dispose();

                    //interval is 5 minutes
                    Action action = () => RefreshIconCallback(app);
                    dynamicIconRefreshHandler = new WeakHandler(action);
                    dynamicIconRefreshHandler.PostDelayed(300000);
                }
            }
        }

        /// <summary>
        /// If the handler has been cleared (Dispose sets it to null) this returns without
        /// reloading; otherwise it reloads the icon and reposts itself, so the refresh repeats
        /// until disposal. Exceptions are swallowed.
        /// </summary>
        private void RefreshIconCallback(App app)
        {
            try
            {
                if (dynamicIconRefreshHandler == null)
                {
                    return;
                }

                LoadImageAsync(app);
                dynamicIconRefreshHandler.PostDelayed(300000);
            }
            catch
            { }
        }
        #endregion

        #region Context Menu Event Management
        /// <summary>
        /// Handles the desktop-specific menu items and passes every other id to the base class.
        /// </summary>
        protected override void OnMenuItemClick(object sender, EventArgs e)
        {
            var menuItem = (PopupMenuItemControl)sender;
            int itemId = menuItem.ItemId;

            if (itemId == Resource.Id.menu_delete)
            {
                // Delete first shows a confirmation dialog, handing it RequestRemoveFromDesktop as
                // the callback.
                BaseUtilities.ShowDialogForConfirmation(MainActivity, RequestRemoveFromDesktop, null, Resource.String.appControl_deleteDialogTitle, Resource.String.appControl_singleItemDeleteDialogMessage);
            }
            else if (itemId == Resource.Id.menu_remove_from_desktop)
            {
                RequestRemoveFromDesktop();
            }
            else if (itemId == Resource.Id.menu_rename)
            {
                RenameFolderOrFile();
            }
            else if (itemId == Resource.Id.menu_add_folder_security)
            {
                AddFolderSecurity();
            }
            else if (itemId == Resource.Id.menu_remove_folder_security)
            {
                RemoveFolderSecurity();
            }
            else if (itemId == Resource.Id.menu_cut)
            {
                // The clipboard receives a new DesktopApp holding only the identifying fields, not
                // this view.
                DesktopApp desktopApp = new DesktopApp
                {
                    PackageName = PackageName,
                    AppType = AppType,
                    Name = Name,
                    Label = Label
                };

                MainActivity.LauncherClipboardService.SaveToClipboard(desktopApp, ClipboardExpectedAction.Cut, StorageMediaType.FolderAppControl);
            }
            else if (itemId == Resource.Id.menu_paste)
            {
                // Pastes the clipboard content with this item's PackageName as the target;
                // OnLongClick shows this item only for folders.
                MainActivity.LauncherClipboardService.ExecuteDesktopAppPasteAsync(PackageName, StorageMediaType.FolderAppControl);
            }
            else
            {
                base.OnMenuItemClick(sender, e);
            }
        }

        /// <summary>
        /// Unsecured items are removed at once; secured ones only once the fingerprint dialog
        /// invokes the callback.
        /// </summary>
        protected void RequestRemoveFromDesktop()
        {
            if (!IsSecure)
            {
                DeleteSecureFolderCallBack();
            }
            else
            {
                MainActivity.FingerPrintService.ShowSecurityDialog(DeleteSecureFolderCallBack);
            }
        }

        /// <summary>
        /// Removes this control from the desktop by handing it to AppService as a one-element list,
        /// whatever its type.
        /// </summary>
        private void DeleteSecureFolderCallBack()
        {
            AppServiceBase AppService = MainActivity.AppService;
            List<IAppUniqueInfo> appUniqueInfoList = new List<IAppUniqueInfo>
            {
                this
            };

            AppService.RemoveAppsFromDesktopView(appUniqueInfoList);
        }

        private void AddFolderSecurity()
        {
            MainActivity.FingerPrintService.ShowSecurityDialog(AddFolderSecurityCallBack);
        }

        /// <summary>
        /// The flag is changed before persisting so the stored record carries the new security
        /// state.
        /// </summary>
        private void AddFolderSecurityCallBack()
        {
            IsSecure = true;
            PersistToLocalStorage();
        }

        private void RemoveFolderSecurity()
        {
            MainActivity.FingerPrintService.ShowSecurityDialog(RemoveFolderFingerPrintSecurityCallBack);
        }

        private void RemoveFolderFingerPrintSecurityCallBack()
        {
            IsSecure = false;
            PersistToLocalStorage();
        }

        /// <summary>
        /// Opens this folder in a new FolderView window whose id is built from PackageName, the
        /// FolderAppControl media type and the label.
        /// </summary>
        protected virtual void LaunchFolderView()
        {
            string windowTitle = Label;
            string breadCrumbPath = BaseUtilities.GetFolderAppBreadcrumbPath(MainActivity, windowTitle, true);
            StorageMediaType storageMediaType = StorageMediaType.FolderAppControl;
            string windowViewId = BaseUtilities.GetWindowViewId(PackageName, storageMediaType.ToString(), windowTitle);
            NavigationStep navigationStep = new NavigationStep(storageMediaType, windowViewId, breadCrumbPath, windowTitle);

            MainActivity.WindowsManagerBase.CreateNewWindowAsync(typeof(FolderView).Name, windowViewId, GetDesktopAffiliation(), navigationStep);
        }

        protected virtual void PersistToLocalStorage()
        {
            MainActivity.AppService.UpdateAppLocationToLocalStorage(Label, this, ParentId, IsSecure);
        }

        /// <summary>
        /// Only real apps use the base rename; every other type just saves its label and location
        /// through PersistToLocalStorage.
        /// </summary>
        protected override void OnRenameControl(string newLabel)
        {
            if (AppType == AppType.App)
            {
                base.OnRenameControl(newLabel);
            }
            else
            {
                PersistToLocalStorage();
            }
        }

        #endregion

        #region Stock Event Management
        /// <summary>
        /// Side effects come first: the start panel may be closed, a click sound plays and the
        /// press effect starts without being awaited. Types not listed in the switch, such as
        /// Widget, get only these effects. Exceptions are logged, not rethrown.
        /// </summary>
        public override void OnClick(View v)
        {
            try
            {
                if (MainActivity.LauncherSettings.CloseStartPanelOnAppOpen)
                {
                    //close start panel
                    BaseUtilities.UpdateDynamicViewsVisibility(MainActivity, null, out _, false);
                }

                this.PlaySoundEffect(SoundEffects.Click);
                if (ShowPressEffect)
                {
                    BaseUtilities.ShowPressEffectAsync(this);
                }

                switch (AppType)
                {
                    case AppType.App:
                        {
                            base.OnClick(v);
                            break;
                        }
                    case AppType.Shortcut:
                    case AppType.SystemFileShortcut:
                    case AppType.SystemFolderShortcut:
                    case AppType.RecycleBinFolder:
                        {
                            OnClickShortCut();
                            break;
                        }
                    case AppType.Folder:
                        {
                            OpenFolder();
                            break;
                        }
                    case AppType.File:
                        {
                            // File items treat PackageName as a URL and open it in the browser.
                            OpenWebLink();
                            break;
                        }
                }
            }
            catch (Exception e)
            {
                Log.Error(TAG, $"OnClick. Exception: {e}");
            }
        }
        /// <summary>
        /// Subclasses can override this to suppress the press animation on click.
        /// </summary>
        public virtual bool ShowPressEffect => true;

        /// <summary>
        /// Each shortcut kind is resolved from PackageName, Name and Label; any exception is logged
        /// and the click is dropped.
        /// </summary>
        private void OnClickShortCut()
        {
            try
            {
                // This fixed identifier opens a folder window titled with the file explorer's
                // ThisPCFolderName, with no media type, id or path.
                if (PackageName == "{F67CAE96-D637-4048-819C-34C51DED1E9F}")
                {
                    NavigationStep navigationStep = new NavigationStep(StorageMediaType.None, string.Empty, string.Empty, MainActivity.FileExplorerService.ThisPCFolderName);
                    MainActivity.WindowsManagerBase.CreateNewWindowAsync(typeof(FolderView).Name, string.Empty, GetDesktopAffiliation(), navigationStep);
                }
                else if (AppType == AppType.SystemFolderShortcut || AppType == AppType.RecycleBinFolder)
                {
                    // Name selects the storage type; when it maps to None nothing is opened.
                    StorageMediaType storageMediaType = BaseUtilities.GetStorageMediaType(Name);

                    if (storageMediaType == StorageMediaType.None)
                    {
                        return;
                    }

                    string breadCrumbPath = MainActivity.FileExplorerService.GetBreadCrumbPathForSystemFolder(storageMediaType, PackageName);
                    string windowViewId = BaseUtilities.GetWindowViewId(PackageName, Name, Label);
                    NavigationStep navigationStep = new NavigationStep(storageMediaType, windowViewId, breadCrumbPath, PackageName);

                    MainActivity.WindowsManagerBase.CreateNewWindowAsync(typeof(FolderView).Name, windowViewId, GetDesktopAffiliation(), navigationStep);
                }
                else if (AppType == AppType.SystemFileShortcut)
                {
                    StorageMediaType storageMediaType = BaseUtilities.GetStorageMediaType(Name);

                    if (storageMediaType == StorageMediaType.OneDrive)
                    {
                        MainActivity.OneDriveService.OpenFileAsync(PackageName, Label);
                    }
                    else
                    {
                        // A one-element list, so the media viewer sees only this file as its
                        // folder contents.
                        List<DesktopApp> desktopApps = new List<DesktopApp>
                        {
                            new DesktopApp
                            {
                                PackageName = PackageName,
                                Label = Label
                            }
                        };

                        // Falls back to the file explorer whenever the media viewer is not used.
                        if (!TryLaunchingMediaViewer(desktopApps, PackageName, Label, storageMediaType))
                        {
                            MainActivity.FileExplorerService.OpenFile(PackageName, Label);
                        }
                    }
                }
                else if (AppType == AppType.Shortcut)
                {
                    // A "||||" separator splits the value in two, e.g. "a||||b" gives "a" and "b"
                    // for LaunchShortcut; without it the whole value is parsed as an intent URI,
                    // and a parse failure lands in the catch below.
                    if (PackageName.Contains("||||"))
                    {
                        string[] shortcutPackage = PackageName.Split("||||", StringSplitOptions.None);
                        MainActivity.AppService.LaunchShortcut(shortcutPackage[0], shortcutPackage[1]);
                    }
                    else
                    {
                        Intent shortcuts = Intent.ParseUri(PackageName, IntentUriType.Scheme);
                        if (shortcuts != null)
                        {
                            MainActivity.TryStartActivity(shortcuts, Resource.String.shortcutLaunchErrorMessage);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(TAG, $"OnClickShortCut. Exception: {e}");
            }
        }

        /// <summary>
        /// Returns false, leaving the caller to open the file another way, when settings prefer the
        /// system viewer or the label is not a media file name. The list is copied with GetRange
        /// before it goes into the viewer input.
        /// </summary>
        protected bool TryLaunchingMediaViewer(List<DesktopApp> desktopApps, string fileUri, string label, StorageMediaType storageMediaType)
        {
            if (MainActivity.LauncherSettings.UseSystemViewerForMediaFiles)
            {
                return false;
            }

            if (MimeHelper.IsMediaFile(label))
            {
                MediaViewerInput mediaViewerInput = new MediaViewerInput
                {
                    StorageMediaType = storageMediaType,
                    FileUri = fileUri,
                    FolderFiles = desktopApps.GetRange(0, desktopApps.Count)
                };

                MainActivity.WindowsManagerBase.CreateNewWindowAsync(WindowsManagerBase.MediaViewerWindow, fileUri, GetDesktopAffiliation(), mediaViewerInput);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Subclasses override this to tie windows opened from the icon to a desktop; the base ties
        /// them to none.
        /// </summary>
        protected virtual DesktopAffiliation GetDesktopAffiliation()
        {
            return DesktopAffiliation.None;
        }

        private void OpenWebLink()
        {
            string url = PackageName;
            BaseUtilities.OpenBrowserAsync(MainActivity, url, true);
        }

        /// <summary>
        /// Same security gate as removal: only secured folders require the fingerprint dialog
        /// before the window opens.
        /// </summary>
        protected void OpenFolder()
        {
            if (!IsSecure)
            {
                OpenSecureFolderCallback();
            }
            else
            {
                MainActivity.FingerPrintService.ShowSecurityDialog(OpenSecureFolderCallback);
            }
        }

        private void OpenSecureFolderCallback()
        {
            LaunchFolderView();
        }
        #endregion

        #region Menu Creation
        /// <summary>
        /// Recently used apps keep the base menu. For the rest the menu starts from desktopApp_menu
        /// and the rules below run in order, so later ones win: a shortcut, for example, ends with
        /// remove-from-desktop visible and delete hidden. Folders show exactly one of the two
        /// security items. The method returns true even when building the menu fails, so the long
        /// click is always consumed.
        /// </summary>
        public override bool OnLongClick(View v)
        {
            try
            {
                if (IsRecentlyUsedApp)
                {
                    return base.OnLongClick(v);
                }

                CanAppBeMovedWithTouch = true;
                menu = new IconizedMenu(MainActivity, v);
                menu.SetMenuItemClickedEventHandler(OnMenuItemClick);
                menu.Inflate(Resource.Menu.desktopApp_menu, PackageName);

                menu.HideMenuItem(Resource.Id.menu_paste);
                if (AppType == AppType.Widget)
                {
                    menu.HideMenuItem(Resource.Id.menu_rename);
                }
                menu.HideMenuItem(Resource.Id.menu_add_folder_security);
                menu.HideMenuItem(Resource.Id.menu_remove_folder_security);
                menu.HideMenuItem(Resource.Id.menu_delete);
                if (MainActivity.AppService.IsAppTiled(this))
                {
                    // Already tiled or pinned apps lose the matching action; LockTiledApps greys
                    // out the tile item instead of hiding it.
                    menu.HideMenuItem(Resource.Id.menu_tile_app);
                }
                if (MainActivity.AppService.IsAppPinned(this))
                {
                    menu.HideMenuItem(Resource.Id.menu_pin_app);
                }
                if (MainActivity.LauncherSettings.LockTiledApps)
                {
                    menu.DisableMenuItem(Resource.Id.menu_tile_app);
                }

                if (AppType == AppType.Folder)
                {
                    menu.HideMenuItem(Resource.Id.menu_remove_from_desktop);
                    menu.HideMenuItem(Resource.Id.menu_uninstall);
                    menu.HideMenuItem(Resource.Id.menu_change_icon);
                    menu.UnhideMenuItem(Resource.Id.menu_delete);

                    if (!IsSecure)
                    {
                        menu.UnhideMenuItem(Resource.Id.menu_add_folder_security);
                    }

                    if (IsSecure)
                    {
                        menu.UnhideMenuItem(Resource.Id.menu_remove_folder_security);
                    }
                }

                if (AppType == AppType.File)
                {
                    menu.HideMenuItem(Resource.Id.menu_remove_from_desktop);
                    menu.HideMenuItem(Resource.Id.menu_uninstall);
                    menu.HideMenuItem(Resource.Id.menu_change_icon);
                    menu.HideMenuItem(Resource.Id.menu_appInfo);
                    menu.UnhideMenuItem(Resource.Id.menu_delete);
                    menu.HideMenuItem(Resource.Id.menu_share);
                    menu.HideMenuItem(Resource.Id.menu_tile_app);
                }

                if (FileExplorerService.IsShortcut(AppType))
                {
                    menu.UnhideMenuItem(Resource.Id.menu_remove_from_desktop);
                    menu.HideMenuItem(Resource.Id.menu_uninstall);
                    menu.HideMenuItem(Resource.Id.menu_change_icon);
                    menu.HideMenuItem(Resource.Id.menu_appInfo);
                    menu.HideMenuItem(Resource.Id.menu_share);
                    menu.HideMenuItem(Resource.Id.menu_delete);
                }

                if (AppType == AppType.Folder || AppType == AppType.Widget)
                {
                    menu.HideMenuItem(Resource.Id.menu_appInfo);
                    menu.HideMenuItem(Resource.Id.menu_share);
                    menu.HideMenuItem(Resource.Id.menu_cut);
                }

                // Paste appears only on folders, and only when the clipboard holds data that can
                // go into a desktop folder.
                if (AppType == AppType.Folder && MainActivity.LauncherClipboardService.IsDataWorthyOfPastingInsideDesktopFolder())
                {
                    menu.UnhideMenuItem(Resource.Id.menu_paste);
                }

                // Called after all default rules and before Show, so subclasses get the final say
                // on item visibility.
                CustomMenuSetup();

                menu.Show();

            }
            catch { }
            return true;
        }

        protected virtual void CustomMenuSetup()
        {
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Unhooks the checkbox and outside listeners, then disposes and clears the refresh handler
        /// so RefreshIconCallback stops rescheduling.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CheckBox.CheckedChange -= OnCheckBoxCheckedChange;
                CheckBoxCheckedStateChanged = null;

                dynamicIconRefreshHandler?.Dispose();
                dynamicIconRefreshHandler = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
