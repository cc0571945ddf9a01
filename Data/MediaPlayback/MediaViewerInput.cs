/*
 * Carries the arguments for a media viewer: the file URI, the desktop entries of its folder, and
 * the media type.
 */
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;

using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data.MediaPlayback
{
    public class MediaViewerInput
    {
        public string FileUri { get; set; }

        public List<DesktopApp> FolderFiles { get; set; }

        public StorageMediaType StorageMediaType { get; set; }
        
    }
}
