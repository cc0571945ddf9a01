/*
 * Interaction states of a view: press, hover and becoming active or inactive.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum ViewState
    {
        Press,
        Unpress,
        HoverEnter,
        HoverExit,
        ViewMadeActive,
        ViewMadeInactive
    }
}
