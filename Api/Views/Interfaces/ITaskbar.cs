/*
 * Lets a window peg control ask the taskbar to show, or to minimize, the window it stands for.
 */
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces
{
    public interface ITaskbar
    {
        void MakeCorrespondingWindowViewVisible(WindowPegControl windowPegLayout);
        void MinimizeView(WindowPegControl windowPegLayout);
    }
}
