namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum DesktopAffiliation
    {
        None,
        Left,
        Right
    }
}
