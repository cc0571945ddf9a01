/*
 * Plain holder for one storage entry: an id, a title, drive and root folder path strings, an image
 * resource id, a clickable flag and a StorageMediaType value.
 */
using System;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Data
{
    public class MemoryControlData
    {
        public int Id { get; set; }
        public String MemoryControlTitle { get; set; }
        public String DrivePath { get; set; }
        public String RootFolderPath { get; set; }
        public int ImageResource { get; set; }
        public bool Clickable { get; set; }
        public StorageMediaType StorageMediaType { get; set; }
    }
}
