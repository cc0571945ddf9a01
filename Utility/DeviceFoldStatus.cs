/*
 * Fold state of the device; each Fold-prefixed name is an alias with the same value as a base
 * name.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum DeviceFoldStatus
    {
        Closed,
        HalfOpen,
        FullOpen,
        FoldClosed = Closed,
        FoldHalfOpen = HalfOpen,
        FoldFullyOpen = FullOpen
    }
}
