/*
 * Event data carrying one DesktopApp, assigned once in the constructor.
 */
using System;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class DesktopAppEventArgs : EventArgs
    {
        public DesktopApp App { get; private set; }
        public DesktopAppEventArgs(DesktopApp app)
        {
            App = app;
        }
    }
}
