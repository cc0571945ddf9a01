/*
 * Wi-Fi security kinds, with Open as the zero default.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum WifiSecurity
    {
        Open,
        WEP,
        WPA
    }
}
