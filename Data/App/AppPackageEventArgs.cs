/*
 * Event data naming one package, set at construction and read-only afterwards.
 */
using System;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class AppPackageEventArgs : EventArgs
    {
        public string PackageName { get; private set; }
        public AppPackageEventArgs(string packageName)
        {
            PackageName = packageName;
        }
    }
}
