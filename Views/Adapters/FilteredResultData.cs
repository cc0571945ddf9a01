/*
 * Holds the three parallel group lists that a filter pass hands from PerformFiltering to
 * PublishResults.
 */
using Com.TalmeRex.Launcher.WinX.Data.App;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Views.Adapters;

public class FilteredResultData
{
    public List<List<App>> FilteredApps { get; set; }
    public List<string> FilteredGroupNames { get; set; }
    public List<int> FilteredGroupIds { get; set; }
}
