/*
 * Read-only display data for an app: its type, its label and its icon as a bitmap or a resource
 * id, on top of its package identity.
 */
using Android.Graphics;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public interface IAppInfo : IAppUniqueInfo
    {
        AppType AppType { get; }
        string Label { get; }
        Bitmap ShortcutBitmap { get; }
        int IconResource { get; }
    }
}
