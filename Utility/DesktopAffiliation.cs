/*
 * Side of the desktop a view belongs to: None 0, Left 1, Right 2, Both 3. Every other name is an
 * alias of one of these.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum DesktopAffiliation
    {
        None,
        Left,
        Right,
        Both,
        LeftDesktop = Left,
        RightDesktop = Right,
        StartDesktopView = Left,
        EndDesktopView = Right,
        Main = None,
        System = None,
        Alone = None
    }
}
