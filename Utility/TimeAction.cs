namespace Com.TalmeRex.Launcher.WinX.Utility
{
    // The button ids of TimeViewLayout.OnButtonClicked(int).
    public enum TimeAction
    {
        /// <summary>
        /// Must stay equal to the id that OnButtonClicked receives for resizing.
        /// </summary>
        ResizeButton = 3
    }
}
