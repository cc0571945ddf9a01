/*
 * Event data carrying a list of apps and an optional parent id, which stays null when the caller
 * passes none.
 */
using System;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class AppListEventArgs : EventArgs
    {
        public List<App> Apps { get; }
        public string ParentId { get; }   
        public AppListEventArgs(List<App> apps, string parentId = null)
        {
            Apps = apps;
            ParentId = parentId;
        }
    }
}
