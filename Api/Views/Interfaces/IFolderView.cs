/*
 * Contract for a folder window that foldered app controls call back into. It handles clicks and
 * checkbox changes, lists its items as DesktopApp objects, shows or hides a progress bar, and
 * hands out a CancellationToken for its work. For each item it also answers which action buttons
 * to show. The delete, restore and clipboard methods act on the selected items, with one item
 * given for context.
 */
using Android.Graphics;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System.Collections.Generic;
using System.Threading;

namespace Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces
{
    public interface IFolderView
    {
        void OnFolderClicked(FolderedAppControl appControl);
        NavigationStep NavigationStep { get; }
        string WindowViewId { get; }
        IWindowView Shell { get; }
        bool OnDragEvent(DragEvent e);
        bool IsRecycleBinFolder { get; }
        void OnFileCheckedStateChanged(FolderedAppControl appControl);
        List<DesktopApp> GetFolderApps();
        void ShowProgressBar();
        void HideProgressBar();
        CancellationToken GetCancellationToken();
        bool IsCutButtonVisible(IAppUniqueInfo appUniqueInfo);
        bool IsCopyButtonVisible(IAppUniqueInfo appUniqueInfo);
        bool IsRenameButtonVisible(IAppUniqueInfo appUniqueInfo);
        bool IsShareButtonVisible(IAppUniqueInfo appUniqueInfo);
        bool IsSignoutButtonVisible(IAppUniqueInfo appUniqueInfo);
        bool IsSetAsWallpaperButtonVisible(IAppUniqueInfo appUniqueInfo);
        bool IsPasteButtonVisible(string packageName);
        bool IsDeleteButtonVisible(IAppUniqueInfo appUniqueInfo);
        bool IsRestoreBackButtonVisible(IAppUniqueInfo appUniqueInfo);
        bool IsOriginalLocationButtonVisible(IAppUniqueInfo appUniqueInfo);

        void DeleteSelectedItems(IAppUniqueInfo appUniqueInfo);
        void RestoreSelectedItems(IAppUniqueInfo appUniqueInfo);
        void DisplayOriginalLocation(IAppUniqueInfo appUniqueInfo);

        /// <summary>
        /// Returns three visibilities through out parameters, so one call sets the create, zip and
        /// unzip buttons together.
        /// </summary>
        void UpdateCreateButtonsZipAndUnZipButtonVisibility(
            out bool createButtonVisible,
            out bool zipButtonVisible,
            out bool unzipButtonVisible,
            IAppUniqueInfo appUniqueInfo);

        /// <summary>
        /// appUniqueInfo defaults to null, so callers may ask without naming an item.
        /// </summary>
        void UpdateDesktopShortcutsButtonVisibility(
            out bool createShortcutButtonVisibility,
            out bool findShortcutButtonVisibility,
            IAppUniqueInfo appUniqueInfo = null);

        void SaveSelectedItemsToClipboard(ClipboardExpectedAction clipboardExpectedAction,
            IAppUniqueInfo appUniqueInfo = null);
    }
}
