/*
 * Combines a foldered app control with the read-only app info fields and adds the StorageMediaType
 * that the item belongs to.
 */
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces
{
    public interface IFileExplorerAppControl : IFolderedAppControl, IAppInfo
    {
        StorageMediaType StorageMediaType { get; }
    }
}
