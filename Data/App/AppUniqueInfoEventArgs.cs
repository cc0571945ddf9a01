/*
 * Event data wrapping one app identity, assigned once in the constructor for handlers to read.
 */
using System;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class AppUniqueInfoEventArgs : EventArgs
    {
        public IAppUniqueInfo AppUniqueInfo { get; private set; }
        public AppUniqueInfoEventArgs(IAppUniqueInfo appUniqueInfo)
        {
            AppUniqueInfo = appUniqueInfo;
        }
    }
}
