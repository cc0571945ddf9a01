/*
 * Declares what every app control offers on top of its package identity: icon and label sizing,
 * icon resource, type, badge count, secure flag, and InitializeLight, which fills the control from
 * an App and loads its image by default.
 */
using Android.Graphics;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces
{
    public interface IAppControlBase : IAppUniqueInfo
    {
        void SetAppSize(int size);
        void SetAppLabelSize(int labelSize);
        void SetIconResource(int resource);
        AppType AppType { get; }
        void RemoveView(View view);
        int BadgeCount { get; set; }
        bool IsSecure { get; set; }
        void InitializeLight(App app, bool loadImage = true);
    }
}
