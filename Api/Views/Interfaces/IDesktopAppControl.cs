/*
 * Adds grid placement to a desktop app control: the top-left cell (GridX, GridY), the number of
 * cells it spans, a settable DesktopId for moving it between desktops, a widget host view and an
 * orientation hook.
 */
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Orientation = Android.Content.Res.Orientation;

namespace Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces
{
    public interface IDesktopAppControl : IDesktopAppControlBase
    {
        int SpanX { get; }
        int SpanY { get; }
        int GridX { get; }
        int GridY { get; }
        int DesktopId { get; set; }
        View WidgetHostView { get; }
        void ChangeOrientation(Orientation orientation);
    }
}
