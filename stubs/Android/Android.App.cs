// Stand-in for Android.App of Mono.Android: activities' results, notifications and pending intents.
namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }

    public class PendingIntent : Java.Lang.Object
    {
    }

    public class Notification : Java.Lang.Object
    {
        public class Action : Java.Lang.Object
        {
        }
    }
}

namespace Android.Service.Notification
{
    public class StatusBarNotification : Java.Lang.Object
    {
    }
}
