/*
 * Plain holder for one memory or storage reading; the MB values and the free-text description can
 * be set only from inside the assembly.
 */
namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class MemoryDetails
    {
        public string Available { get; set; }
        public string Total { get; set; }
        public int FillPercentage { get; set; }
        public int TotalInMB { get; internal set; }
        public int AvailableInMB { get; internal set; }
        public string FreeTextDescription { get; internal set; }
    }
}
