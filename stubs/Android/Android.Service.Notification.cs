// Stand-in for Android.Service.Notification of Mono.Android: the notification listener. The device
// binds the app's listeners when its Settings.Secure "enabled_notification_listeners" names the app
// (Device.BindNotificationListeners); the status bar holds the configuration's notifications of
// other apps, and Device.PostNotification adds one, as another app posting it would.
using Android.App;
using Android.Content;
using Android.OS;
using StandIn;

namespace Android.Service.Notification
{
    public abstract partial class NotificationListenerService : Android.App.Service
    {
        public override IBinder OnBind(Intent intent) => new Binder();

        public virtual void OnListenerConnected() { }

        public virtual void OnNotificationPosted(StatusBarNotification sbn) { }

        public virtual void OnNotificationRemoved(StatusBarNotification sbn) { }

        /// <summary>
        /// Answers from the configured notifications whether or not the service was bound, whereas
        /// Android's getActiveNotifications gives null to a listener that is not bound.
        /// </summary>
        public StatusBarNotification[] GetActiveNotifications() => Device.Config.Notifications.Select(n => new StatusBarNotification(n)).ToArray();

        /// <summary>Clears the notifications that can be cleared (not the ongoing ones).</summary>
        public void CancelAllNotifications() => Device.RemoveNotifications(n => !n.Ongoing);

        public void CancelNotifications(string[] keys) => Device.RemoveNotifications(n => keys.Contains(StatusBarNotification.KeyOf(n)));
    }

    public partial class StatusBarNotification : Java.Lang.Object
    {
        internal StatusBarNotification(NotificationConfig n)
        {
            PackageName = n.Package;
            Tag = n.Tag;
            // The key always carries user 0 and uid 10000, whereas Android builds it from the user
            // and uid of the app that posted the notification.
            Key = KeyOf(n);
            PostTime = new DateTimeOffset(DateTime.SpecifyKind(n.PostTime, DateTimeKind.Utc)).ToUnixTimeMilliseconds();
            IsOngoing = n.Ongoing;
            Notification = new Android.App.Notification { When = PostTime, Category = n.Category };
            Notification.Extras.PutString(Android.App.Notification.ExtraTitle, n.Title);
            Notification.Extras.PutString(Android.App.Notification.ExtraText, n.Text);
            Notification.ContentIntent = n.ContentIntent?.ToPendingIntent(n.Id);
            Notification.Actions = n.Actions.Select(a => new Android.App.Notification.Action(null, new Java.Lang.String(a.Title), a.Intent?.ToPendingIntent(n.Id))).ToList();
        }

        /// <summary>Android's key of a notification: user|package|id|tag|uid.</summary>
        internal static string KeyOf(NotificationConfig n) => $"0|{n.Package}|{n.Id}|{n.Tag ?? "null"}|10000";

        public string PackageName { get; }
        public string Tag { get; }
        public string Key { get; }
        public long PostTime { get; }
        public bool IsOngoing { get; }
        /// <summary>
        /// This is always 0 here; Android reports the user the notification was posted for.
        /// </summary>
        public int UserId => 0;
        public Android.App.Notification Notification { get; }
    }
}

namespace StandIn
{
    public static partial class Device
    {
        private static readonly List<Android.Service.Notification.NotificationListenerService> notificationListeners = new();

        internal static bool IsBoundBySystem(Service service) => notificationListeners.Contains(service);

        /// <summary>Binds the app's notification listeners, if Settings.Secure "enabled_notification_listeners" names the app; on the UI thread.</summary>
        public static void BindNotificationListeners()
        {
            notificationListeners.Clear();
            bool enabled = Config.SecureSettings.GetValueOrDefault("enabled_notification_listeners", "").Split(':').Any(c => c.Split('/')[0] == Config.PackageName);
            IEnumerable<System.Type> types = AppAssemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsAbstract && typeof(Android.Service.Notification.NotificationListenerService).IsAssignableFrom(t));
            foreach (System.Type type in enabled ? types : Enumerable.Empty<System.Type>())
            {
                Looper.MainLooper.Enqueue(null, () =>
                {
                    var service = (Android.Service.Notification.NotificationListenerService)Activator.CreateInstance(type);
                    service.Attach(Application);
                    RunningServices.Add(service);
                    notificationListeners.Add(service);
                    service.OnCreate();
                    service.OnBind(new Intent("android.service.notification.NotificationListenerService"));
                    service.OnListenerConnected();
                }, 0);
            }
        }

        /// <summary>Another app posts a notification: it joins the status bar and the bound notificationListeners hear of it.</summary>
        public static void PostNotification(NotificationConfig notification)
        {
            Config.Notifications.RemoveAll(n => Android.Service.Notification.StatusBarNotification.KeyOf(n) == Android.Service.Notification.StatusBarNotification.KeyOf(notification));
            Config.Notifications.Add(notification);
            var sbn = new Android.Service.Notification.StatusBarNotification(notification);
            Looper.MainLooper.Enqueue(null, () => notificationListeners.ForEach(l => l.OnNotificationPosted(sbn)), 0);
        }

        internal static void RemoveNotifications(Predicate<NotificationConfig> match)
        {
            List<NotificationConfig> removed = Config.Notifications.FindAll(match);
            Config.Notifications.RemoveAll(match);
            Looper.MainLooper.Enqueue(null, () => removed.ForEach(n => notificationListeners.ForEach(l => l.OnNotificationRemoved(new Android.Service.Notification.StatusBarNotification(n)))), 0);
        }
    }
}
