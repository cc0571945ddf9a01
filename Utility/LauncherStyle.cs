/*
 * Three launcher styles numbered 0 to 2; every other name is an alias of one of them, so either
 * name compares equal.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum LauncherStyle
    {
        Classic,
        Modern,
        Win11,
        Windows10Classic = Classic,
        Win10Legacy = Classic,
        Windows10Modern = Modern,
        Windows10_Modern = Modern,
        Win10Modern = Modern,
        Windows11 = Win11
    }
}
