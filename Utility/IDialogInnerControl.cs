namespace Com.TalmeRex.Launcher.WinX.Utility
{
    // The view that TransparentDialogFragment shows (ResizeControl, StartViewResizeControlBase).
    public interface IDialogInnerControl
    {
    }
}
