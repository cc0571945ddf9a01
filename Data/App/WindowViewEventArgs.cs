/*
 * Event data pointing handlers at the IWindowView the event concerns; the reference is set once.
 */
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using System;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class WindowViewEventArgs : EventArgs
    {
        public WindowViewEventArgs(IWindowView windowView)
        {
            WindowView = windowView;
        }

        public IWindowView WindowView { get; private set; }
    }
}
