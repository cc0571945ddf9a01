/*
 * Event data carrying one StorageMediaType value, set in the constructor and read-only to
 * handlers.
 */
using Com.TalmeRex.Launcher.WinX.Utility;
using System;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class StorageMediaTypeEventArgs : EventArgs
    {
        public StorageMediaTypeEventArgs(StorageMediaType storageMediaType)
        {
            StorageMediaType = storageMediaType;
        }

        public StorageMediaType StorageMediaType { get; private set; }
    }
}
