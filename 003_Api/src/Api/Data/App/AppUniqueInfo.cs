namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class AppUniqueInfo : IAppUniqueInfo
    {
        public AppUniqueInfo(string packageName, string name)
        {
            PackageName = packageName;
            Name = name;
        }

        public string PackageName { get; }

        public string Name { get; }
    }
}
