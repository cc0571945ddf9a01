/*
 * Event data carrying a list of package names; the caller's list instance is stored as passed.
 */
using System;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class AppPackageListEventArgs : EventArgs
    {
        public List<string> PackageNames { get; private set; }
        public AppPackageListEventArgs(List<string> packageNames)
        {
            PackageNames = packageNames;
        }
    }
}
