/*
 * Device form kinds, numbered 0 to 3 with None first.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum DeviceType
    {
        None,
        Flat,
        FoldType,
        HingeType
    }
}
