/*
 * Pairs a FileActionState value with the final file name string.
 */
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Data
{
    public class FileCopyResultData
    {
        public FileActionState FileActionState { get; set; }
        public string FinalFileName { get; set; }
    }
}
