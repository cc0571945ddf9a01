/*
 * Whether a notification was posted (0) or removed (1).
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum NotificationAction
    {
        Posted,
        Removed
    }
}
