// Stand-in for Android.Service.Notification of Mono.Android: the notification listener.
namespace Android.Service.Notification
{
    public partial class StatusBarNotification : Java.Lang.Object
    {
    }
}
