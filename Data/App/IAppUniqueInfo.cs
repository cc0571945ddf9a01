/*
 * Identity of an app by package name and name; the metadata keys are built from both.
 */
namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public interface IAppUniqueInfo
    {
        string PackageName { get; }
        string Name { get; }
    }
}
