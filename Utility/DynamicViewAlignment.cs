/*
 * Three alignments numbered 0 to 2; the other names alias Start or End, so Bottom equals End (2).
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum DynamicViewAlignment
    {
        Start,
        Center,
        End,
        Left = Start,
        LeftAlign = Start,
        BottomLeft = Start,
        Right = End,
        Bottom = End,
        LeftOrRightAlignedDevice = End
    }
}
