/*
 * Event data carrying a single App, set once at construction.
 */
using System;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class AppEventArgs : EventArgs
    {
        public App App { get; private set; }

        public AppEventArgs(App app)
        {
            this.App = app;
        }
    }
}
