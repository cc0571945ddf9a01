namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum WindowLocation
    {
        Default,
        Unknown,
        Center,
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
        AlignedRightFull
    }
}
