/*
 * Event data carrying a list of desktop apps; the caller's list instance is stored as given.
 */
using System;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class DesktopAppListEventArgs : EventArgs
    {
        public IList<DesktopApp> Apps { get; private set; }
        public DesktopAppListEventArgs(IList<DesktopApp> apps)
        {
            Apps = apps;
        }
    }
}
