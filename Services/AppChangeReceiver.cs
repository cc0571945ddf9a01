/*
 * Gathers package install and removal broadcasts for a few seconds, then reports them to the main
 * activity's app service in a single batch. OnReceive reloads the app list at once and passes the
 * package name and action to AccumulateNotifications. The first event in a quiet period schedules
 * DelayedCallback through a WeakHandler three seconds later, and later events only join the
 * pending dictionary. The dictionary and the collectionStarted flag are shared between the
 * broadcast path and the delayed callback, and both are changed only under lockObject.
 */
using System;
using Android.App;
using Android.Content;
using Android.Util;
using Com.TalmeRex.Launcher.WinX.Utility;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class AppChangeReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Callers register the receiver with this filter; the "package" data scheme is needed
        /// because package broadcasts carry a package: URI, and a filter with no scheme would not
        /// match them.
        /// </summary>
        public IntentFilter IntentFilter { get; private set; }

        private static readonly string TAG = $"TalmeRexWinX_{typeof(AppChangeReceiver).Name}";
        /// <summary>
        /// Static, so one lock is shared by every instance even though each instance has its own
        /// dictionary and flag.
        /// </summary>
        private static readonly object lockObject = new object();


        public AppChangeReceiver()
        {
            Initialize();
        }

        /// <summary>
        /// Runtime-created instances skip Initialize, which leaves IntentFilter null; the handler
        /// is still created lazily by AccumulateNotifications.
        /// </summary>
        protected AppChangeReceiver(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void Initialize()
        {
            InitializeRunnablesIfNull();

            this.IntentFilter = new IntentFilter();
            this.IntentFilter.AddAction(Intent.ActionPackageAdded);
            this.IntentFilter.AddAction(Intent.ActionPackageRemoved);
            this.IntentFilter.AddAction(Intent.ActionPackageChanged);
            this.IntentFilter.AddDataScheme("package");
        }

        private void InitializeRunnablesIfNull()
        {
            // Creates the handler once per instance; its action runs DelayedCallback on the main
            // looper.
            if (handler == null)
            {
                Action runnable = new Action(() => { this.DelayedCallback(); });
                handler = new WeakHandler(runnable);
            }
        }

        private void DelayedCallback()
        {
            try
            {
                Dictionary<string, string> notificationCopy;

                lock (lockObject)
                {
                    if (this.notificationActionsDictionary == null)
                    {
                        this.notificationActionsDictionary = new Dictionary<string, string>();
                    }

                    notificationCopy = this.notificationActionsDictionary.CloneDictionary();

                    // Clearing the dictionary and resetting the flag in the same lock lets an
                    // event that arrives while this batch is being dispatched start a new
                    // three-second batch instead of being lost.
                    this.notificationActionsDictionary.Clear();
                    this.collectionStarted = false;
                }

                var mainActivity = MainActivityBase.MainActivityInstance;

                // When no main activity exists, the batch is dropped, because the shared
                // dictionary was already cleared.
                if (mainActivity != null && notificationCopy.Count > 0)
                {
                    Log.Debug(TAG, $"DelayedCallback Count:{notificationCopy.Count}");

                    foreach (var record in notificationCopy)
                    {
                        // Only Added and Removed values can appear, because OnReceive stores no
                        // other action.
                        switch (record.Value)
                        {
                            case Intent.ActionPackageAdded:
                                mainActivity.AppService.AppUpdated(record.Key);
                                break;
                            case Intent.ActionPackageRemoved:
                                mainActivity.AppService.AppUninstalled(record.Key);
                                break;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                Log.Error(TAG, $"DelayedCallback. Exception: {e}");
            }
        }

        private WeakHandler handler;

        private bool collectionStarted = false;
        Dictionary<string, string> notificationActionsDictionary = new Dictionary<string, string>();

        private void AccumulateNotifications(string packageName, string action)
        {
            lock (lockObject)
            {
                if (!this.collectionStarted)
                {
                    // Only the first event of a batch schedules the callback, so a burst of
                    // broadcasts gives one dispatch 3000 ms after the first of them.
                    this.collectionStarted = true;

                    InitializeRunnablesIfNull();
                    this.handler.PostDelayed(3000);
                }

                // A second event for the same package always becomes Added: removed then re-added
                // reports AppUpdated, and added then removed also reports AppUpdated.
                if (this.notificationActionsDictionary.ContainsKey(packageName) /* Updated may be called before Installed is processed*/)
                {
                    this.notificationActionsDictionary[packageName] = Intent.ActionPackageAdded;
                }
                else
                {
                    this.notificationActionsDictionary.Add(packageName, action);
                }
            }
        }

        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                // A context that is not a MainActivityBase makes this cast throw, and the empty
                // catch below ignores the broadcast.
                MainActivityBase broadcastSender = (MainActivityBase)context;

                if (broadcastSender != null && broadcastSender.AppService != null)
                {
                    if (intent.Action == Intent.ActionPackageAdded || intent.Action == Intent.ActionPackageRemoved)
                    {
                        // The full reload runs on every add or remove; only the per-package
                        // notifications are batched.
                        broadcastSender.AppService.LoadApps();

                        // For data "package:com.example.app" this yields "com.example.app".
                        var appPackageName = intent.Data.SchemeSpecificPart;
                        this.AccumulateNotifications(appPackageName, intent.Action);
                    }
                }
            }
            catch
            { }
        }
    }
}
