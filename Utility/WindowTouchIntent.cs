/*
 * Names the states a window touch can be in: none, move, resize.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum WindowTouchIntent
    {
        None,
        Move,
        Resize
    }
}
