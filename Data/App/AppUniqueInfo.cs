/*
 * Immutable pair of a package name and an optional name that identifies an app; the name defaults
 * to null.
 */
namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class AppUniqueInfo : IAppUniqueInfo
    {
        public AppUniqueInfo(string packageName, string name = null)
        {
            PackageName = packageName;
            Name = name;
        }

        public string PackageName { get; }

        public string Name { get; }
    }
}
