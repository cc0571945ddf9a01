/*
 * Keeps notification data per package, persisted through the local storage service, along with an
 * in-memory cache of folder badge totals. Posts and removals from the listener service pass
 * through ProcessNotificationDataInBackground. It merges them into the dictionary, saves once, and
 * raises NotificationDataChangedAsync with the package names it touched. Clearing and removing
 * also cancel the matching system notifications. GetBadgeCount reads package counts directly and
 * folder counts from the cache. The first request for a folder computes its total from its
 * children. GetInstance must attach the storage service and activity before anything saves or
 * reads apps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.Util;

using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;

using Newtonsoft.Json;

namespace Com.TalmeRex.Launcher.WinX.Data.Settings
{
    public class NotificationSerializableData
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(NotificationSerializableData);

        public delegate Task AppPackageListEventHandlerAsync(object sender, AppPackageListEventArgs e);

        public event EventHandler NotificationsRead;
        public event EventHandler UpdateNotificationPanel;
        public event AppPackageListEventHandlerAsync NotificationDataChangedAsync;

        /// <summary>
        /// Set true by any posted notification and cleared only by MarkNotificationsRead.
        /// </summary>
        [JsonProperty("unreadNotifications")]
        public bool UnreadNotifications { get; private set; }

        [JsonProperty("notificationDictionary")]
        public Dictionary<string, NotificationData> NotificationDictionary { get; set; }

        [JsonIgnore]
        private LocalStorageServiceBase localStorageService;

        [JsonIgnore]
        private MainActivityBase mainActivity;


        [JsonIgnore]
        public bool IsNotificationListEmpty
        {
            get
            {
                return NotificationDictionary.Count == 0;
            }
        }

        [JsonIgnore]
        public static NotificationSerializableData Default
        {
            get
            {
                var result = new NotificationSerializableData()
                {
                    NotificationDictionary = new Dictionary<string, NotificationData>()
                };
                return result;
            }
        }

        /// <summary>
        /// Not serialized, so the cache is empty after every load. Entries change only when
        /// UpdateFolderBadgeCount recomputes them.
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, int> FolderBadgeCountDictionary { get; set; } = new Dictionary<string, int>();

        public static NotificationSerializableData GetInstance(MainActivityBase mainActivity, LocalStorageServiceBase localStorageService)
        {
            var result = localStorageService.LoadNotificationDataList();
            result.localStorageService = localStorageService;
            result.mainActivity = mainActivity;
            return result;
        }

        /// <summary>
        /// Checks the package dictionary first, then the folder cache. Only with isFolder does a
        /// missing folder total get computed. Without it, the cached value or 0 is returned. Any
        /// exception logs and yields 0.
        /// </summary>
        public int GetBadgeCount(string packageName, bool isFolder = false)
        {
            try
            {
                if (NotificationDictionary.ContainsKey(packageName))
                {
                    return NotificationDictionary[packageName].GetBadgeCount();
                }
                else if (isFolder)
                {
                    if (!FolderBadgeCountDictionary.ContainsKey(packageName))
                    {
                        // Computing the total also raises the change event for this folder.
                        UpdateFolderBadgeCount(packageName);
                    }

                    if (FolderBadgeCountDictionary.ContainsKey(packageName))
                    {
                        return FolderBadgeCountDictionary[packageName];
                    }
                }
                else if (FolderBadgeCountDictionary.ContainsKey(packageName))
                {
                    return FolderBadgeCountDictionary[packageName];
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(GetBadgeCount)}. Exception: {ex}");
            }

            return 0;
        }

        public void UpdateFolderBadgeCount(string folderId)
        {
            try
            {
                if (!string.IsNullOrEmpty(folderId) && mainActivity.AppService != null)
                {
                    List<DesktopApp> desktopApps = mainActivity.AppService.GetDesktopApps();
                    // The folder is the app entry whose PackageName equals folderId. Children are
                    // the entries whose ParentId matches it.
                    var folder = desktopApps.Find(t => t.PackageName == folderId);
                    if (folder == null)
                    {
                        return;
                    }

                    int badgeCount = 0;
                    desktopApps.ForEach(t =>
                    {
                        if (t != null && t.ParentId == folder.PackageName)
                        {
                            // Children are read with isFolder false, so a nested folder adds only
                            // an already cached total or 0. A folder whose two children show 3 and
                            // 2 stores 5.
                            badgeCount += GetBadgeCount(t.PackageName, false);
                        }
                    });

                    if (FolderBadgeCountDictionary.ContainsKey(folderId))
                    {
                        FolderBadgeCountDictionary[folderId] = badgeCount;
                    }
                    else
                    {
                        FolderBadgeCountDictionary.Add(folderId, badgeCount);
                    }

                    var list = new List<string> { folderId };
                    // The event fires even when the total has not changed.
                    InvokeNotificationDataListChangedEvent(list);
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(UpdateFolderBadgeCount)}. Exception: {ex}");
            }
        }


        private void ClearAllAndroidNotification()
        {
            try
            {
                // If the listener service has no instance, nothing is cancelled.
                LauncherNotificationListenerService.Instance?.CancelAllNotifications();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(ClearAllAndroidNotification)}. Exception: {ex}");
            }
        }


        private void ClearAndroidNotification(List<NotificationData> notifications)
        {
            try
            {
                if (LauncherNotificationListenerService.Instance != null && notifications != null && notifications.Count > 0)
                {
                    // System notifications are cancelled by the Key of each stored entry.
                    var stringKeys = notifications.Select(t => t.Key).ToArray();
                    LauncherNotificationListenerService.Instance.CancelNotifications(stringKeys);
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(ClearAndroidNotification)}. Exception: {ex}");
            }
        }

        public void ClearNotificationDataList()
        {
            try
            {
                UpdateNotificationPanel?.Invoke(this, new EventArgs());

                // The keys are copied before Clear so listeners learn which packages changed.
                var keyList = NotificationDictionary.Keys.ToList();
                NotificationDictionary.Clear();
                localStorageService.SaveNotificationDataList(this);
                InvokeNotificationDataListChangedEvent(keyList);

                // System notifications are cancelled only after the local clear has been saved and
                // announced.
                ClearAllAndroidNotification();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(ClearNotificationDataList)}. Exception: {ex}");
            }
        }

        public void RemoveNotificationData(string packageName)
        {
            try
            {
                if (string.IsNullOrEmpty(packageName))
                {
                    return;
                }

                if (NotificationDictionary.ContainsKey(packageName))
                {
                    UpdateNotificationPanel?.Invoke(this, new EventArgs());

                    var appNotificationData = NotificationDictionary[packageName];
                    // Uses the stored list to cancel the system notifications before the local
                    // entry is removed.
                    ClearAndroidNotification(appNotificationData.Notifications);

                    NotificationDictionary.Remove(packageName);
                    localStorageService.SaveNotificationDataList(this);
                    var list = new List<string> { packageName };
                    InvokeNotificationDataListChangedEvent(list);
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(RemoveNotificationData)}. Exception: {ex}");
            }
        }

        public void MarkNotificationsRead()
        {
            // Nothing is saved here; the flag persists with the next save of the list.
            UnreadNotifications = false;
            InvokeNotificationsReadEvent();
        }

        /// <summary>
        /// Inputs are applied in order. An entry without NotificationData is first converted from
        /// its status bar notification, with the removed flag taken from its action. Saving happens
        /// only for non-empty input. The event lists distinct package names: three posts from two
        /// packages report two names.
        /// </summary>
        internal void ProcessNotificationDataInBackground(List<NotificationDataAndAction> inputList, bool refreshNotificationPanelInstantly = false)
        {
            HashSet<string> updatedKeySet = new HashSet<string>();
            if (inputList != null && inputList.Count > 0)
            {
                foreach (var notif in inputList)
                {
                    NotificationData notificationData = (notif.NotificationData == null) ?
                        LauncherNotificationListenerService.ConvertToNotificationData(notif.Sbn, notif.NotificationAction == NotificationAction.Removed) : notif.NotificationData;

                    // A null result, from null data or a caught exception, is not reported.
                    var result = AddNotificationDataPrivate(notificationData, notif.NotificationAction);
                    if (!string.IsNullOrEmpty(result))
                    {
                        updatedKeySet.Add(result);
                    }
                }

                localStorageService.SaveNotificationDataList(this);
            }

            if (refreshNotificationPanelInstantly)
            {
                UpdateNotificationPanel?.Invoke(this, new EventArgs());
            }

            // For empty input this returns early without raising the event, though the panel event
            // above may still fire.
            InvokeNotificationDataListChangedEvent(updatedKeySet.ToList());
        }

        /// <summary>
        /// On Posted, gets or creates the package's container, drops any matching earlier entry,
        /// adds the new one and marks notifications unread. On Removed, an empty key drops the
        /// whole package; otherwise the matching entry is removed and the package is dropped once
        /// it has none left. The package name is returned even when nothing changed.
        /// </summary>
        private string AddNotificationDataPrivate(NotificationData notificationData, NotificationAction action)
        {
            if (notificationData == null)
            {
                return null;
            }

            try
            {
                NotificationData existingAppNotificationData;
                if (action == NotificationAction.Posted)
                {
                    if (NotificationDictionary.ContainsKey(notificationData.PackageName))
                    {
                        existingAppNotificationData = NotificationDictionary[notificationData.PackageName];
                    }
                    else
                    {
                        existingAppNotificationData = new NotificationData();
                        NotificationDictionary.Add(notificationData.PackageName, existingAppNotificationData);
                    }
                    existingAppNotificationData.RemoveDuplicateNotification(notificationData, false);
                    existingAppNotificationData.AddNotificationData(notificationData);
                    UnreadNotifications = true;
                }
                else if (action == NotificationAction.Removed)
                {
                    if (NotificationDictionary.ContainsKey(notificationData.PackageName))
                    {
                        if (string.IsNullOrEmpty(notificationData.Key))
                        {
                            NotificationDictionary.Remove(notificationData.PackageName);
                        }
                        else
                        {
                            existingAppNotificationData = NotificationDictionary[notificationData.PackageName];
                            existingAppNotificationData.RemoveDuplicateNotification(notificationData, true);

                            if (existingAppNotificationData.Notifications.Count == 0)
                            {
                                NotificationDictionary.Remove(notificationData.PackageName);
                            }
                        }
                    }
                }

                return notificationData.PackageName;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(AddNotificationDataPrivate)}. Exception: {ex}");
                return null;
            }
        }

        public void InvokeNotificationDataListChangedEvent(List<string> changedPackageLists)
        {
            if (changedPackageLists == null || changedPackageLists.Count == 0)
            {
                return;
            }

            // The returned Task is discarded, so this method does not wait for asynchronous
            // handlers to finish.
            NotificationDataChangedAsync?.Invoke(this, new AppPackageListEventArgs(changedPackageLists));
        }

        private void InvokeNotificationsReadEvent()
        {
            NotificationsRead?.Invoke(this, new EventArgs());
        }
    }
}
