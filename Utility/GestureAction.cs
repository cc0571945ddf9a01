namespace Com.TalmeRex.Launcher.WinX.Utility
{
    // values/arrays.xml gesturePicker_array lists the actions in this order: a spinner position is cast to GestureAction.
    public enum GestureAction
    {
        ClickStartButton,
        ShowQuickAction,
        ExtendTaskBarVertical,
        ExtendTaskBarHorizontal,
        ShowCortanaSearch,
        ShowAndroidNotificationCenter,
        OpenPersonalize,
        DisplayTaskBar,
        /// <summary>
        /// A member appended after these aliases would get the value 4, the same as
        /// ShowCortanaSearch.
        /// </summary>
        ShowStartPanel = ClickStartButton,
        ToggleLeftAndRightTaskBars = ExtendTaskBarVertical,
        ToggleTopAndBottomTaskBars = ExtendTaskBarHorizontal
    }
}
