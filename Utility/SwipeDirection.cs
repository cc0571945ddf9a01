/*
 * Horizontal swipe state, with NoSwipe as the default zero value.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum SwipeDirection
    {
        NoSwipe,
        MovingLeft,
        MovingRight
    }
}
