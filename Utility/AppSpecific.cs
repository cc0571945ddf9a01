/*
 * Holds the app-wide tag string, a compile-time constant copied into each use.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public static class AppSpecific
    {
        public const string Tag = "TalmeRexWinX";
    }
}
