/*
 * Contract for a window frame. It is initialized with the activity, a window type string and the
 * desktop side it belongs to, then hosts child content that AddScenarioViewAsync adds by type, id
 * and input. It also exposes ordering, sizing, header and logo controls.
 */
using Android.Graphics;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces
{
    public interface IWindowView
    {
        ViewStates Visibility { get; set; }
        string WindowType { get; }
        IWindow ChildWindow { get; }
        int Width { get; }
        int Height { get; }
        string Icon { get; }
        string Name { get; }
        DesktopAffiliation MyDesktopAffiliation { get; }

        void Initialize(
            MainActivityBase mainActivity,
            string windowType,
            DesktopAffiliation desktopAffiliation);
        void ReOrientWindow();
		void CloseView();
        void BringBack();
        void BringToFront();
        /// <summary>
        /// saveLocation lets callers move the window without also storing the new location.
        /// </summary>
        void SetLocation(WindowViewLocation value, bool saveLocation);
        Task AddScenarioViewAsync(string childViewType, string windowId, object input);
        void SetWindowLogo(string icon, string name);
        bool MaximizeView();
        void CompressView();
        void HideHeaderBar();
        void ShowHeaderBar();
    }
}
