/*
 * Lists window kinds; Personalize is the only member defined here.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum WindowTypes
    {
        Personalize
    }
}
