namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum FileActionState
    {
        NA,
        NoOp,
        Succeeded,
        Success,
        Completed,
        Failed,
        Canceled,
        EmptyFile
    }
}
