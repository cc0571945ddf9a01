using System;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    // The breadcrumb segment clicked; null for the root ("This PC").
    public class BreadcrumbClickedEventArgs : EventArgs
    {
        /// <summary>
        /// Only the constructor sets this, so the value stays fixed for the event.
        /// </summary>
        public int? BreadCrumbSegmentIndex { get; private set; }

        public BreadcrumbClickedEventArgs(int? segmentIndex)
        {
            BreadCrumbSegmentIndex = segmentIndex;
        }
    }
}
