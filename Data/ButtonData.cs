/*
 * Plain holder for a button: an id, integer resource ids for its name and icon, and two boolean
 * flags.
 */
namespace Com.TalmeRex.Launcher.WinX.Data
{
    public class ButtonData
    {
        public int Id { get; set; }
        public int NameResource { get; set; }
        public int IconResource { get; set; }
        public bool FullSpan { get; set; }
        public bool Latched { get; set; }
    }
}
