/*
 * Color scheme choice: Dark (0), Light (1) or System (2).
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum ColorScheme
    {
        Dark,
        Light,
        System
    }
}
