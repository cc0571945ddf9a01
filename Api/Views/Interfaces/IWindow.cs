/*
 * Contract for the content hosted in a window shell. It is initialized asynchronously with its
 * shell, window id and an untyped input object, can take new input afterwards, and reacts to
 * closing, minimizing and back presses, returning a bool for the back press.
 */
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces
{
    public interface IWindow
    {
        MainActivityBase MainActivity { get; }
        IWindowView Shell { get; }
        string WindowViewId { get; }
        Task InitializeWindowAsync(
            IWindowView Shell,
            string windowId,
            object input);
        Task UpdateWindowInputAsync(
            object input);
        void OnViewClosed();
        Task<bool> TryToActOnBackbuttonPressAsync();
        void OnMoveBackOrMinimizeShell();
    }
}
