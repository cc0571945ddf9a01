/*
 * Renders an app, file, shortcut or folder entry inside a folder view, extending
 * DesktopAppControlBase. A non-null FolderView marks the control as hosted in the file explorer.
 * Folder opening and drops are then handed to that view, and checkbox changes are reported back to
 * it. A long press builds a context menu by hiding a fixed set of items and then unhiding items
 * according to AppType, shows it, and starts a drag. When the double-click setting is on, the
 * first click only moves focus and a second click within the threshold launches. Layout switches
 * between vertical grid tiles and horizontal rows according to the folder view style settings.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using System.Collections.Generic;
using Android.Views;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls {
    public class FolderedAppControl : DesktopAppControlBase, IFolderedAppControl {
        /// <summary>
        /// Time of the last unpaired click; reset to DateTime.MinValue after a double click so the
        /// next click starts a new pair.
        /// </summary>
        private DateTime clickTime;
        public IFolderView FolderView { get; set; }

        /// <summary>
        /// LaunchFolderView branches on this. The drag, checkbox and affiliation members also read
        /// FolderView directly.
        /// </summary>
        bool IsInsideFileExplorer {
            get {
                return FolderView != null;
            }
        }

        /// <summary>
        /// Keeps the highlight colour in step with the checked state whenever selection is set.
        /// </summary>
        public override bool Checked {
            set {
                base.Checked = value;
                UpdateHighlightColor(value);
            }
        }

        public FolderedAppControl(Context context) : base(context) { }

        public FolderedAppControl(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public FolderedAppControl(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected FolderedAppControl(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Move out of folder passes this control as the only entry in the list to
        /// MoveAppsToNewFolder with a null second argument; every other item falls through to the
        /// base handler.
        /// </summary>
        protected override void OnMenuItemClick(object sender, EventArgs e) {
            if (((PopupMenuItemControl)sender).ItemId == Resource.Id.menu_move_out_of_folder) {
                MainActivity.AppService.MoveAppsToNewFolder(new List<IAppUniqueInfo> { this }, null);
            } else {
                base.OnMenuItemClick(sender, e);
            }
        }

        protected override void SetCustomConfiguration() {
            base.SetCustomConfiguration();

            // Lifts the label width cap so the label can use the full row or tile width.
            labelTextView.SetMaxWidth(int.MaxValue);

            if (MainActivity.LauncherSettings.IsFolderViewStyleGridBased) {
                SetTextViewGravity(Android.Content.Res.Orientation.Portrait);
                Orientation = Android.Widget.Orientation.Vertical;
                // Scales the icon by style: MediumGrid doubles it, LargeGrid quadruples it, and
                // any other grid style keeps 1, e.g. an AppDefaultSize of 48 becomes 192 for
                // LargeGrid.
                int multiplier = 1;
                switch (MainActivity.LauncherSettings.SelectedFolderAppsViewStyle) {
                    case FolderAppsViewStyle.MediumGrid:
                        multiplier = 2;
                        break;
                    case FolderAppsViewStyle.LargeGrid:
                        multiplier = 4;
                        break;
                }
                SetAppSize(MainActivity.DeviceConstants.AppDefaultSize * multiplier);
            } else {
                // List style keeps the base orientation and only applies landscape label gravity,
                // so the label sits beside the icon.
                SetTextViewGravity(Android.Content.Res.Orientation.Landscape);
            }

            // Reassigning the modified params makes the entry fill the parent's width. When params
            // are still null the sizes are left unchanged.
            var layoutParams = this.LayoutParameters;
            if (layoutParams != null) {
                layoutParams.Width = ViewGroup.LayoutParams.MatchParent;
                layoutParams.Height = ViewGroup.LayoutParams.WrapContent;
                this.LayoutParameters = layoutParams;
            }
        }

        protected override void OnCheckBoxCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e) {
            base.OnCheckBoxCheckedChange(sender, e);
            // Runs after the base has applied the change, so the folder view sees the updated
            // checked state.
            FolderView.OnFileCheckedStateChanged(this);
        }

        public override bool OnLongClick(View v) {
            try {
                menu = new IconizedMenu(MainActivity, this);
                menu.SetMenuItemClickedEventHandler(OnMenuItemClick);
                menu.Inflate(Resource.Menu.folderApp_menu, PackageName);
                // Every optional item is hidden first. The blocks below only unhide what applies,
                // and later calls override earlier ones.
                menu.HideMenuItem(Resource.Id.menu_cut);
                menu.HideMenuItem(Resource.Id.menu_paste);
                menu.HideMenuItem(Resource.Id.menu_delete);
                menu.HideMenuItem(Resource.Id.menu_rename);
                menu.HideMenuItem(Resource.Id.menu_appInfo);
                menu.HideMenuItem(Resource.Id.menu_share);
                menu.HideMenuItem(Resource.Id.menu_add_folder_security);
                menu.HideMenuItem(Resource.Id.menu_remove_folder_security);
                menu.HideMenuItem(Resource.Id.menu_remove_from_desktop);

                if (MainActivity.AppService.IsAppTiled(this)) {
                    menu.HideMenuItem(Resource.Id.menu_tile_app);
                }
                // Locked tiling greys out the tile item rather than hiding it; it may already be
                // hidden above.
                if (MainActivity.LauncherSettings.LockTiledApps) {
                    menu.DisableMenuItem(Resource.Id.menu_tile_app);
                }
                if (MainActivity.AppService.IsAppPinned(this)) {
                    menu.HideMenuItem(Resource.Id.menu_pin_app);
                }
                // Files lose tile, pin, uninstall and icon change, and gain delete, rename and
                // cut.
                if (AppType == AppType.File) {
                    menu.HideMenuItem(Resource.Id.menu_tile_app);
                    menu.HideMenuItem(Resource.Id.menu_pin_app);
                    menu.HideMenuItem(Resource.Id.menu_uninstall);
                    menu.HideMenuItem(Resource.Id.menu_change_icon);
                    menu.UnhideMenuItem(Resource.Id.menu_delete);
                    menu.UnhideMenuItem(Resource.Id.menu_rename);
                    menu.UnhideMenuItem(Resource.Id.menu_cut);
                }
                if (FileExplorerService.IsShortcut(AppType)) {
                    menu.HideMenuItem(Resource.Id.menu_uninstall);
                    menu.HideMenuItem(Resource.Id.menu_change_icon);
                    menu.UnhideMenuItem(Resource.Id.menu_remove_from_desktop);
                    menu.UnhideMenuItem(Resource.Id.menu_cut);
                    // Rename is offered only for AppType.Shortcut, not for other shortcut kinds
                    // that IsShortcut accepts.
                    if (AppType == AppType.Shortcut) {
                        menu.UnhideMenuItem(Resource.Id.menu_rename);
                    }
                }
                if (AppType == AppType.App) {
                    menu.UnhideMenuItem(Resource.Id.menu_appInfo);
                    menu.UnhideMenuItem(Resource.Id.menu_remove_from_desktop);
                    menu.UnhideMenuItem(Resource.Id.menu_cut);
                    menu.UnhideMenuItem(Resource.Id.menu_share);
                    menu.UnhideMenuItem(Resource.Id.menu_rename);
                }
                // Without a ParentId the entry is not inside a folder, so there is nothing to move
                // it out of.
                if(String.IsNullOrEmpty(ParentId)) {
                    menu.HideMenuItem(Resource.Id.menu_move_out_of_folder);
                }

                // The Folder block comes last, so it hides move-out even when a ParentId exists.
                // Exactly one of the two security items is shown.
                if (AppType == AppType.Folder) {
                    menu.UnhideMenuItem(Resource.Id.menu_delete);
                    menu.UnhideMenuItem(Resource.Id.menu_rename);
                    menu.HideMenuItem(Resource.Id.menu_move_out_of_folder);
                    menu.HideMenuItem(Resource.Id.menu_uninstall);
                    menu.HideMenuItem(Resource.Id.menu_change_icon);
                    if (!IsSecure) {
                        menu.UnhideMenuItem(Resource.Id.menu_add_folder_security);
                    }
                    if (IsSecure) {
                        menu.UnhideMenuItem(Resource.Id.menu_remove_folder_security);
                    }
                    if (MainActivity.LauncherClipboardService.IsDataWorthyOfPastingInsideDesktopFolder()) {
                        menu.UnhideMenuItem(Resource.Id.menu_paste);
                    }
                }

                menu.Show();
                // The same long press both opens the menu and begins a drag.
                SafelyStartDragAndDrop();
            } catch {
            }
            return true;
        }

        protected override DesktopAffiliation GetDesktopAffiliation() {
            // The affiliation comes from the shell that hosts the folder view.
            return FolderView.Shell.MyDesktopAffiliation;
        }

        public override bool OnDragEvent(DragEvent e) {
            if (e.Action == DragAction.Drop) {
                // Only drops are handled here; every other drag action goes to the base.
                var draggedElement = e.LocalState.JavaCast<View>();
                if (draggedElement != null) {
                    var draggedFolderedAppControl = draggedElement as FolderedAppControl;
                    // The drop is rejected when the dragged item is another FolderedAppControl
                    // with the same PackageName.
                    if (draggedFolderedAppControl != null && draggedFolderedAppControl.PackageName == this.PackageName) {
                        // Don't allow dragging a file inside itself
                        return false;
                    }
                }
                // Any other drop is treated as a drop into the folder view itself.
                return FolderView.OnDragEvent(e);
            }
            return base.OnDragEvent(e);
        }

        protected override void LaunchFolderView() {
            if (IsInsideFileExplorer) {
                FolderView.OnFolderClicked(this);
            } else {
                base.LaunchFolderView();
            }
        }

        public override void OnClick(View v) {
            if (v != null) {
                // With double click disabled, a single click launches immediately.
                if (!MainActivity.LauncherSettings.EnableDoubleClick) {
                    ExecuteOnDoubleClick(v);
                    return;
                }
                // A second click counts when IsTimeWithinThreshold accepts the stored time with a
                // threshold of 400.
                if(BaseUtilities.IsTimeWithinThreshold(clickTime, 400)) {
                    clickTime = DateTime.MinValue;
                    ExecuteOnDoubleClick(v);
                } else {
                    clickTime = DateTime.Now;
                    // A first click records its time and moves focus from the currently focused
                    // view to this control, so it acts as a selection.
                    BaseUtilities.OnFocusChange(BaseUtilities.InFocusView, new View.FocusChangeEventArgs(false));
                    BaseUtilities.OnFocusChange(this, new View.FocusChangeEventArgs(true));
                }
            }
        }

        private void ExecuteOnDoubleClick(View v) {
            // Launches through the base click handler, which bypasses the double-click gate above.
            base.OnClick(v);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Clears the folder view reference so the disposed control no longer holds onto
                // it.
                FolderView = null;
            }
            base.Dispose(disposing);
        }

    }
}
