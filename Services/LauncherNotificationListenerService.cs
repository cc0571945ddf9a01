/*
 * Receives posted and removed notifications from the Android system and forwards them to the
 * launcher's main activity in batches. Each qualifying event is appended, under a lock, to a
 * pending list. The first event of a batch schedules DelayedCallback through the WeakHandler with
 * a 3000 delay. That callback, on a background task, copies and empties the list, then hands the
 * copy to the activity's NotificationDataList. When the listener connects, the active
 * notifications are replayed through OnNotificationPosted so the launcher starts from the current
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media.Session;
using Android.OS;
using Android.Service.Notification;
using Android.Util;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    /// <summary>
    /// The BIND_NOTIFICATION_LISTENER_SERVICE permission limits binding to the system. The intent
    /// filter carries the action Android uses to discover notification listeners.
    /// </summary>
    [Service(Label = "Notification Listener",
        Exported = true,
        Permission = "android.permission.BIND_NOTIFICATION_LISTENER_SERVICE")]
    [IntentFilter(new[] { "android.service.notification.NotificationListenerService" })]
    public class LauncherNotificationListenerService : NotificationListenerService
    {
        private static readonly string TAG = string.Format("TalmeRexWinX_{0}", typeof(LauncherNotificationListenerService).Name);
        private const string WhatsappPackage = "com.whatsapp";
        // Guards notificationDataActionList and collectionStarted. Both are touched by the
        // listener callbacks and by the background task in DelayedCallback.
        private static readonly object lockObject = new object();
        // Package names here are matched against the whole name, ignoring case, by
        // NotificationNotQualified.
        private readonly string[] bannedList = {
            "android"
        };

        private List<NotificationDataAndAction> notificationDataActionList = new List<NotificationDataAndAction>();
        private WeakHandler handler;
        // True while a batch is open and its delayed callback is pending. DelayedCallback resets
        // it so the next event starts a new batch.
        private bool collectionStarted;
        // Set only after the initial notifications have been queued, and cleared in OnDestroy.
        public static LauncherNotificationListenerService Instance { get; private set; }

        public override IBinder OnBind(Intent intent)
        {
            Log.Debug(TAG, "Inside OnBind");
            return base.OnBind(intent);
        }

        public override void OnListenerConnected()
        {
            Log.Debug(TAG, "Inside OnListenerConnected");
            // Both this method and AccumulateNotifications create the handler if needed, so
            // whichever runs first builds it and later calls reuse it.
            InitializeRunnablesIfNull();
            base.OnListenerConnected();
            PopulateNotifications();
            //expose the service instance
            Instance = this;
        }

        private void InitializeRunnablesIfNull()
        {
            if (handler == null)
            {
                Action action = () => DelayedCallback();
                handler = new WeakHandler(action);
            }
        }

        private void DelayedCallback()
        {
            // The hand-off runs on a separate task, and any exception is caught and logged inside
            // it.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    List<NotificationDataAndAction> notificationDataActionListCopy;

                    lock (lockObject)
                    {
                        if (notificationDataActionList == null)
                        {
                            notificationDataActionList = new List<NotificationDataAndAction>();
                        }

                        // Copying and clearing inside the lock lets new events start the next
                        // batch while this one is processed. Resetting collectionStarted here
                        // means any later event schedules a fresh callback.
                        notificationDataActionListCopy = notificationDataActionList.ToList();
                        notificationDataActionList.Clear();
                        collectionStarted = false;
                    }

                    var mainActivity = MainActivityBase.MainActivityInstance;

                    // If the activity or its list is missing, the batch is dropped, because the
                    // pending list has already been cleared.
                    if (mainActivity != null && mainActivity.NotificationDataList != null && notificationDataActionListCopy.Count > 0)
                    {
                        Log.Debug(TAG, string.Format("DelayedCallback Count:{0}", notificationDataActionListCopy.Count));
                        // For example, three posts and one removal arriving within the delay reach
                        // this call as one list of four entries, in the order received.
                        mainActivity.NotificationDataList
                            .ProcessNotificationDataInBackground(notificationDataActionListCopy, false);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(TAG, $"DelayedCallback. Exception: {ex}");
                }
            });
        }


        private void PopulateNotifications()
        {
            try
            {
                var currentNotifications = GetActiveNotifications();

                if (currentNotifications == null)
                {
                    // A null result leaves nothing to replay.
                    return;
                }

                foreach (var statusBarNotification in currentNotifications)
                {
                    // Each active notification is handled as if newly posted, so it passes the
                    // same filters and joins the same batch as live events.
                    OnNotificationPosted(statusBarNotification);
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"PopulateNotifications. Exception: {ex}");
            }
        }

        public override void OnDestroy()
        {
            Instance = null;
            base.OnDestroy();
        }

        public static NotificationData ConvertToNotificationData(StatusBarNotification sbn, bool leanConversion)
        {
            try
            {
                // The package name may carry a user suffix from GetPackageName, so it can differ
                // from sbn.PackageName. The icon code below uses sbn.PackageName unchanged.
                string packageName = GetPackageName(sbn);

                // The lean form fills only PackageName and Key, which is enough to identify an
                // entry without building any bitmaps.
                if (leanConversion)
                {
                    return new NotificationData
                    {
                        PackageName = packageName,
                        Key = sbn.Key,
                    };
                }

                var extras = sbn.Notification.Extras;
                var progress = extras.GetInt(Notification.ExtraProgress, 0);
                var progressMax = extras.GetInt(Notification.ExtraProgressMax, 0);
                var progressIndeterminate = extras.GetBoolean(Notification.ExtraProgressIndeterminate, false);
                var token = extras.GetParcelable(Notification.ExtraMediaSession) as MediaSession.Token;
                
                string title = extras.Get(Notification.ExtraTitle)?.ToString();
                string subText = extras.Get(Notification.ExtraSubText)?.ToString();
                
                // Title and sub-text are joined when both exist and differ, e.g. "Alice" and
                // "Work" become "Alice:Work". When they are equal the title is kept, and when the
                // title is empty the sub-text takes its place.
                if (!string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(subText) &&  title != subText)
                {
                    //this is just to increase string length if possible
                    title = $"{title}:{subText}";
                }
                else if (string.IsNullOrEmpty(title))
                {
                    title = subText;
                }

                string text = extras.Get(Notification.ExtraText)?.ToString();
                var bigTextObject = extras.Get(Notification.ExtraBigText)?.ToString();

                // The expanded big text is used only when the normal text is empty.
                if (string.IsNullOrEmpty(text))
                {
                    text = bigTextObject;
                }

                // The small icon is tinted with the theme's text colour. The large icon comes from
                // the picture extra first, otherwise from the notification's large icon with no
                // tint.
                var smallIconBitmap = NotificationItemControl.CreateColoredBitmap(
                    MainActivityBase.MainActivityInstance, sbn.Notification.SmallIcon, ThemeUtilities.MyTextColor,
                    sbn.PackageName);
                var largeIconBitmap = (Bitmap)extras.Get(Notification.ExtraPicture);

                if (largeIconBitmap == null)
                {
                    largeIconBitmap = NotificationItemControl.CreateColoredBitmap(
                        MainActivityBase.MainActivityInstance, sbn.Notification.GetLargeIcon(), null, sbn.PackageName);
                }

                var ticker = sbn.Notification.TickerText?.ToString();
                var contentIntent = sbn.Notification.ContentIntent;
                var contentView = sbn.Notification.ContentView;

                // A notification with no ticker, large icon, text, title or custom view yields
                // null. The small icon is not part of this check.
                if (string.IsNullOrEmpty(ticker) && largeIconBitmap == null &&
                    string.IsNullOrEmpty(text) && string.IsNullOrEmpty(title) &&
                    contentView == null)
                {
                    return null;
                }

                // When is used if it is positive; otherwise the system's post time is used, e.g.
                // When = 0 falls back to PostTime.
                var postTime = sbn.Notification.When > 0 ? sbn.Notification.When : sbn.PostTime;

                return new NotificationData
                {
                    Category = sbn.Notification.Category,
                    Key = sbn.Key,
                    PackageName = packageName,
                    When = postTime,
                    Title = title,
                    Text = text,
                    Content = ticker,
                    SmallIcon = smallIconBitmap,
                    LargeIcon = largeIconBitmap,
                    Progress = progress,
                    ProgressMax = progressMax,
                    ProgressIsIndeterminate = progressIndeterminate,
                    IsOngoing = sbn.IsOngoing,
                    ContextualActions = sbn.Notification.Actions,
                    ContentIntent = contentIntent,
                    ContentRemoteView = contentView,
                };
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"ConvertToNotificationData. Exception: {ex}");
                // Any failure during conversion is logged and yields null, the same result as an
                // empty notification.
                return null;
            }
        }


        public override void OnNotificationPosted(StatusBarNotification sbn)
        {
            base.OnNotificationPosted(sbn);
            var packageName = GetPackageName(sbn);

            // Filtered events are dropped before they reach the batch.
            if (NotificationNotQualified(packageName, sbn.Tag, false))
            {
                return;
            }

            AccumulateNotifications(sbn, NotificationAction.Posted);
        }

        public override void OnNotificationRemoved(StatusBarNotification sbn)
        {
            base.OnNotificationRemoved(sbn);
            var packageName = GetPackageName(sbn);

            try
            {
                if (NotificationNotQualified(packageName, sbn.Tag, true))
                {
                    return;
                }

                // Removals go into the same list as posts, so the activity receives both in
                // arrival order.
                AccumulateNotifications(sbn, NotificationAction.Removed);
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"OnNotificationRemoved. Exception: {ex}");
            }
        }

        private void AccumulateNotifications(StatusBarNotification sbn, NotificationAction notificationAction)
        {
            lock (lockObject)
            {
                // Only the first event of a batch schedules the callback. Later events in the same
                // 3000 window just join the list.
                if (!collectionStarted)
                {
                    collectionStarted = true;
                    
                    InitializeRunnablesIfNull();
                    handler.PostDelayed(3000);
                }

                notificationDataActionList.Add(new NotificationDataAndAction
                {
                    Sbn = sbn,
                    NotificationAction = notificationAction,
                });
            }
        }

        // Returns true for events to drop: an empty package name, a WhatsApp post without a tag,
        // or a package in bannedList. WhatsApp removals are kept whatever their tag. The
        // banned-list match compares whole names, so a name with a user suffix such as android:10
        // does not match.
        private bool NotificationNotQualified(string packageName, string tag, bool forRemoving)
        {
            if (string.IsNullOrEmpty(packageName))
            {
                return true;
            }

            return (packageName.Contains(WhatsappPackage, StringComparison.InvariantCultureIgnoreCase) &&
                tag == null && !forRemoving) || bannedList.Any(t => string.Compare(packageName, t, StringComparison.InvariantCultureIgnoreCase) == 0);

        }

        // Appends the user id for users above 0, e.g. com.example.app for user 10 becomes
        // com.example.app:10, so one app in two profiles yields two names. A null notification or
        // a failure gives an empty string, which NotificationNotQualified rejects.
        private static string GetPackageName(StatusBarNotification sbn)
        {
            if (sbn == null)
            {
                return string.Empty;
            }

            try
            {
                var packageName = sbn.PackageName;
                int userId = sbn.UserId;
                if (userId > 0)
                {
                    packageName = string.Format("{0}{1}{2}", packageName, ':', userId);
                }

                return packageName;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
