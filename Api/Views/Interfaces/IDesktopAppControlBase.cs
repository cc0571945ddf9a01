/*
 * Extends app controls with a read-only ParentId and with switches for showing the label and for
 * choosing a dark or light label color.
 */
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Data.App;

namespace Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces
{
    public interface IDesktopAppControlBase : IAppControlBase
    {
        string ParentId { get; }
        void UpdateLabelVisibility(bool visible);
        void ChangeLabelColor(bool darkColor);
    }
}
