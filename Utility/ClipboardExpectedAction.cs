/*
 * Expected clipboard action for a paste; NA and Nothing are aliases of None (0).
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum ClipboardExpectedAction
    {
        None,
        Cut,
        Copy,
        NA = None,
        Nothing = None
    }
}
