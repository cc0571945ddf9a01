/*
 * Wi-Fi levels that run from weakest to strongest after AirplaneMode; Medium is an alias of Fair.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum WifiSignalStrength
    {
        AirplaneMode,
        NetworkAvailable,
        Week,
        Fair,
        Good,
        Excellent,
        Medium = Fair
    }
}
