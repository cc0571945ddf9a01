namespace Com.TalmeRex.Launcher.WinX.Utility
{
    // The value is the index into LauncherSettings.SelectedGestures (four by default).
    public enum GestureMotion
    {
        SwipeUpFromLeft,
        SwipeUpFromRight,
        SwipeDownFromLeft,
        SwipeDownFromRight,
        /// <summary>
        /// The aliases share the values 0 to 3, so each still indexes the same SelectedGestures
        /// entry.
        /// </summary>
        SwipeUp = SwipeUpFromLeft, // the swipes up that KeyboardService raises
        TapDownThenSwipeUp = SwipeUpFromRight,
        LeftSwipeUp = SwipeUpFromLeft,
        RightSwipeUp = SwipeUpFromRight,
        LeftSwipeDown = SwipeDownFromLeft,
        RightSwipeDown = SwipeDownFromRight
    }
}
