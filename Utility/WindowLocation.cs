namespace Com.TalmeRex.Launcher.WinX.Utility
{
    /// <summary>
    /// Center aliases MaximizeToDesktop, so the two compare equal and a switch cannot list both as
    /// cases.
    /// </summary>
    public enum WindowLocation
    {
        Default,
        Unknown,
        FullScreen,
        MaximizeToDesktop,
        MaximizeToActiveDesktop,
        AlignedTopLeft,
        AlignedTopRight,
        AlignedBottomLeft,
        AlignedBottomRight,
        AlignedCenterLeft,
        AlignedCenterRight,
        AlignedLeftFull,
        AlignedRightFull,
        Center = MaximizeToDesktop // a new window opens centred, as the AlignCenter marker puts it
    }
}
