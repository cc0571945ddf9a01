namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum GestureMotion
    {
        SwipeUp,
        TapDownThenSwipeUp,
        SwipeUpFromLeft,
        SwipeUpFromRight,
        SwipeDownFromLeft,
        SwipeDownFromRight,
        LeftSwipeUp,
        LeftSwipeDown,
        RightSwipeUp,
        RightSwipeDown
    }
}
