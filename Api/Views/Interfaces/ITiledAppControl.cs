/*
 * A pinned app control for the tile grid, with a settable flag that marks it as a recently used
 * app.
 */
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces
{
    public interface ITiledAppControl : IPinnedAppControl
    {
        bool IsRecentlyUsedApp { get; set; }
    }
}
