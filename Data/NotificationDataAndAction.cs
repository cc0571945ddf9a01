using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Data
{
    public class NotificationDataAndAction
    {
        /// <summary>
        /// Bundles an Android StatusBarNotification with its parsed NotificationData and a
        /// NotificationAction value.
        /// </summary>
        public Android.Service.Notification.StatusBarNotification Sbn { get; set; }
        public NotificationData NotificationData { get; set; }
        public NotificationAction NotificationAction { get; set; }
    }
}
