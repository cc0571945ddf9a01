/*
 * Records one visited folder (media type, window id, breadcrumb path, folder name) that is fixed
 * at construction, plus a scroll position that can change.
 */
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.FileExplorer
{
    public class NavigationStep
    {
        private int scrollPosition;

        public NavigationStep(StorageMediaType mediaType, string windowViewId, string breadCrumbPath, string folderName)
        {
            MediaType = mediaType;
            FolderName = folderName;
            WindowViewId = windowViewId;
            BreadCrumbPath = breadCrumbPath;
        }

        public StorageMediaType MediaType { get; private set; }
        public string FolderName { get; private set; }
        public string WindowViewId { get; private set; }
        public string BreadCrumbPath { get; private set; }
        public int ScrollPosition
        {
            get => scrollPosition; set
            {
                // Nonzero values are stored one higher: setting 5 reads back as 6, and writing
                // that value back raises it again to 7, while 0 stays 0.
                scrollPosition = value == 0 ? 0 : value + 1;
            }
        }
    }
}
