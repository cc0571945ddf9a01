/*
 * Sort orders for file lists by name, date or size, each in both directions; the last three names
 * alias earlier values.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum FilesSortOption
    {
        NameAscending,
        NameDescending,
        DateAscending,
        DateDescending,
        SizeAscending,
        SizeDescending,
        NameAsecending = NameAscending,
        DateModifiedAscending = DateAscending,
        DateModifiedDescending = DateDescending
    }
}
