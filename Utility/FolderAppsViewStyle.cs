/*
 * Folder content layouts; the four alias names share values with ListWithDetails and the three
 * icon-size grids.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum FolderAppsViewStyle
    {
        Grid,
        ListWithDetails,
        GridSmallIcons,
        GridMediumIcons,
        GridLargeIcons,
        Details = ListWithDetails,
        SmallGrid = GridSmallIcons,
        MediumGrid = GridMediumIcons,
        LargeGrid = GridLargeIcons
    }
}
