/*
 * Outcome of a file operation; Success and Completed both alias Succeeded (2).
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum FileActionState
    {
        NA,
        NoOp,
        Succeeded,
        Failed,
        Canceled,
        EmptyFile,
        Success = Succeeded,
        Completed = Succeeded
    }
}
