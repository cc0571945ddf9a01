/*
 * Which surface a color setting applies to: the desktop, the theme or the tiles.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum ColorEntity
    {
        Desktop,
        Theme,
        Tiles
    }
}
