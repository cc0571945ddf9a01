/*
 * Event data holding a sequence of app identities. The sequence is stored as given and never
 * enumerated here, so a lazy sequence is evaluated by whoever reads it.
 */
using System;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class AppUniqueInfoListEventArgs : EventArgs
    {
        public IEnumerable<IAppUniqueInfo> AppUniqueInfoList { get; private set; }
        public AppUniqueInfoListEventArgs(IEnumerable<IAppUniqueInfo> AppUniqueInfo)
        {
            AppUniqueInfoList = AppUniqueInfo;
        }
    }
}
