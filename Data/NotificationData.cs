/*
 * Represents one notification and, through its Notifications list, a group of notifications whose
 * newest entry is mirrored into the parent's own fields. AddNotificationData puts new entries
 * first, skips any whose post time is already in the list, caps the list at 21 entries and then
 * copies the new entry upward with Initialize. RemoveDuplicateNotification drops entries by key
 * and mirrors whichever entry is then first. Members marked JsonIgnore, such as icons, intents,
 * remote views and actions, are left out of JSON. ProgressIsIndeterminate has no attribute and
 * serializes under its own name.
 */
using Android.App;
using Android.Graphics;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Com.TalmeRex.Launcher.WinX.Data
{
    public class NotificationData
    {
        [JsonProperty("packageName")]
        public string PackageName { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("postTime")]
        public long When { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("notifications")]
        public List<NotificationData> Notifications { get; set; }

        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("progress")]
        public int Progress { get; set; }

        [JsonProperty("progressMax")]
        public int ProgressMax { get; set; }

        public bool ProgressIsIndeterminate { get; set; }

        [JsonProperty("isOngoing")]
        public bool IsOngoing { get; set; }

        [JsonIgnore]
        public bool IsProgressEvent => ProgressMax > 0;

        [JsonIgnore]
        public IList<Notification.Action> ContextualActions { get; set; }

        [JsonIgnore]
        public PendingIntent ContentIntent { get; set; }

        [JsonIgnore]
        public Bitmap SmallIcon { get; set; }

        [JsonIgnore]
        public Bitmap LargeIcon { get; set; }

        [JsonIgnore]
        public RemoteViews ContentRemoteView { get; set; }

        public string GetBadgeCountText()
        {
            return GetBadgeCountText(Notifications?.Count ?? 0);
        }

        public static string GetBadgeCountText(int count)
        {
            // Counts above 20 show as "20+": 21 gives "20+", while 20 gives "20". Because the list
            // is capped at 21, the plus sign appears only when the list is full.
            return count >= (20 + 1) ? 20.ToString() + "+" : count.ToString();
        }

        public int GetBadgeCount()
        {
            return Notifications?.Count ?? 0;
        }

        public void AddNotificationData(NotificationData notificationData)
        {
            // The list is created on first use, so the first added child never meets a null list.
            Notifications ??= new List<NotificationData>();

            // Post time alone decides duplicates: an entry with an equal When is dropped even if
            // its key or text differs.
            if (Notifications.Any(t => t.When == notificationData.When))
            {
                return;
            }

            Notifications.Insert(0, notificationData); //Latest data first

            int count = Notifications.Count;

            if (count > 20 + 1) //If more than 21, remove older data
            {
                // Keeps indices 0 to 20. Entries arrive one at a time, so a count of 22 removes
                // the single item at index 21, which is the oldest.
                Notifications.RemoveRange(20 + 1, count - (20 + 1));
            }

            // After each accepted add, the parent's own fields are overwritten with the newest
            // entry, so group-level Title, Text and the other fields show the latest post.
            Initialize(notificationData);
        }

        public void RemoveDuplicateNotification(NotificationData notificationData, bool forceRemove = false)
        {
            if (Notifications == null || Notifications.Count == 0 || notificationData == null)
            {
                return;
            }
            int removedItems = 0;
            // All three branches remove in the same way and differ only in which inputs qualify. A
            // notification that is not forced, not ongoing and not a progress event removes
            // nothing. Null entries are purged along with key matches.
            if (forceRemove)
            {
                removedItems = Notifications.RemoveAll(t => t == null || t.Key == notificationData.Key);
            }
            else if (notificationData.IsOngoing)
            {
                removedItems = Notifications.RemoveAll(t => t == null || t.Key == notificationData.Key);
            }
            else if (notificationData.IsProgressEvent)
            {
                removedItems = Notifications.RemoveAll(t => t == null || t.Key == notificationData.Key);
            }

            // The new first entry is mirrored only when something was removed. If the list became
            // empty, the parent keeps the fields it already had.
            if (removedItems > 0 && Notifications.Count > 0)
            {
                Initialize(Notifications[0]);
            }
        }

        /// <summary>
        /// Field-by-field copy in which Bitmaps, intents, remote views and the action list are
        /// shared references. Notifications itself is not copied, so the group's list stays intact.
        /// A null argument does nothing.
        /// </summary>
        public void Initialize(NotificationData notificationData)
        {
            if (notificationData != null)
            {
                When = notificationData.When;
                PackageName = notificationData.PackageName;
                Content = notificationData.Content;
                Category = notificationData.Category;
                Title = notificationData.Title;
                Text = notificationData.Text;
                Key = notificationData.Key;
                Progress = notificationData.Progress;
                ProgressMax = notificationData.ProgressMax;
                ProgressIsIndeterminate = notificationData.ProgressIsIndeterminate;
                ContextualActions = notificationData.ContextualActions;

                ContentIntent = notificationData.ContentIntent;
                LargeIcon = notificationData.LargeIcon;
                SmallIcon = notificationData.SmallIcon;
                ContentRemoteView = notificationData.ContentRemoteView;
                IsOngoing = notificationData.IsOngoing;
            }
        }
    }
}
