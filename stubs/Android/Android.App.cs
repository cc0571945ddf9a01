// Stand-in for Android.App of Mono.Android: activities' results, notifications and pending intents.
namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }

    public partial class PendingIntent : Java.Lang.Object
    {
    }

    public partial class Notification : Java.Lang.Object
    {
        public partial class Action : Java.Lang.Object
        {
        }
    }
}
