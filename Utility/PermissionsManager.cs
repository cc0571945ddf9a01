/*
 * The runtime-permission checks go through CheckPermissions, which collects the permissions not
 * yet granted and asks for only those when the caller passed a request code; the overloads without
 * a code only report. Do Not Disturb access and writing system settings cannot be requested by
 * dialog, so when either is missing the matching settings screen is started and false returned at
 * once, leaving the caller to check again later. The Does…ExistOnDevice checks turn an action
 * string into an Intent and ask the package manager whether any activity answers it. The only
 * state is the activity reference, which Dispose clears.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Util;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    /// <summary>
    /// Answers whether the launcher holds a permission (asking the user for it when a request code is given)
    /// and whether the device has the settings screens and features the launcher's buttons lead to.
    /// </summary>
    public class PermissionsManager : IDisposable
    {
        /// <summary>
        /// Log tag with the same prefix that LauncherAppWidgetHost uses.
        /// </summary>
        private static readonly string TAG = "TalmeRexWinX_" + nameof(PermissionsManager);

        #region Settings actions
        /// <summary>
        /// Raw intent action strings; the settings-screen launches and several Does…ExistOnDevice
        /// checks build their intents from these.
        /// </summary>
        private const string ActionHomeSettings = "android.settings.HOME_SETTINGS";
        private const string ActionNotificationPolicyAccessSettings = "android.settings.NOTIFICATION_POLICY_ACCESS_SETTINGS";
        private const string ActionManageWriteSettings = "android.settings.action.MANAGE_WRITE_SETTINGS";
        private const string ActionAirplaneModeSettings = "android.settings.AIRPLANE_MODE_SETTINGS";
        private const string ActionWirelessSettings = "android.settings.WIRELESS_SETTINGS";
        private const string ActionCreateShortcut = "android.intent.action.CREATE_SHORTCUT";
        private const string ActionAppWidgetPick = "android.appwidget.action.APPWIDGET_PICK";
        private const string ActionShowAlarms = "android.intent.action.SHOW_ALARMS";
        #endregion

        /// <summary>
        /// After Dispose sets this to null, calls that reach it throw, except those going through
        /// IsIntentCallableForDevice, whose catch turns the failure into false.
        /// </summary>
        private MainActivityBase mainActivity;

        public PermissionsManager(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
        }

        /// <summary>The settings screen where the user picks the default home app.</summary>
        public Intent ChangeLauncherIntent => new Intent(ActionHomeSettings);

        #region Runtime permissions
        /// <summary>
        /// ACCESS_MEDIA_LOCATION exists only from API 29, so on API 28 this returns true without
        /// checking; from 29 on it can prompt under the given code.
        /// </summary>
        public bool CheckAccessMediaLocationPermission(int requestCode)
        {
            return (int)Build.VERSION.SdkInt < 29 || CheckPermissions(requestCode, "android.permission.ACCESS_MEDIA_LOCATION");
        }

        /// <summary>
        /// Passes no request code, so it only reports whether both contacts permissions are held
        /// and never shows a prompt.
        /// </summary>
        public bool CheckContactsWritePermission()
        {
            return CheckPermissions(null, "android.permission.READ_CONTACTS", "android.permission.WRITE_CONTACTS");
        }

        /// <summary>
        /// True only when both are granted; if coarse is held but fine is not, only fine is
        /// requested.
        /// </summary>
        public bool CheckLocationPermission(int requestCode)
        {
            return CheckPermissions(requestCode, "android.permission.ACCESS_FINE_LOCATION", "android.permission.ACCESS_COARSE_LOCATION");
        }

        /// <summary>
        /// Report-only, like the contacts check.
        /// </summary>
        public bool CheckPhoneCallPermission()
        {
            return CheckPermissions(null, "android.permission.CALL_PHONE");
        }

        public bool CheckReadPhoneStatePermission(int requestCode)
        {
            return CheckPermissions(requestCode, "android.permission.READ_PHONE_STATE");
        }

        /// <summary>
        /// Read and write are checked together; one missing is enough to return false.
        /// </summary>
        public bool CheckWriteCalendarPermission(int requestCode)
        {
            return CheckPermissions(requestCode, "android.permission.READ_CALENDAR", "android.permission.WRITE_CALENDAR");
        }

        /// <summary>
        /// Prompting variant of the storage check; the overload below only reports.
        /// </summary>
        public bool CheckWriteStoragePermission(int requestCode)
        {
            return CheckPermissions(requestCode, "android.permission.READ_EXTERNAL_STORAGE", "android.permission.WRITE_EXTERNAL_STORAGE");
        }

        /// <summary>
        /// Same pair of permissions with no request code, so the user is never prompted from here.
        /// </summary>
        public bool CheckWriteStoragePermission()
        {
            return CheckPermissions(null, "android.permission.READ_EXTERNAL_STORAGE", "android.permission.WRITE_EXTERNAL_STORAGE");
        }

        /// <summary>
        /// Runtime permissions exist from Android 6 on. When one is missing and a request code is given,
        /// the user is asked for the missing ones (the answer comes to OnRequestPermissionsResult).
        /// </summary>
        private bool CheckPermissions(int? requestCode, params string[] permissions)
        {
            // Before API 23 permissions are granted at install time, so there is nothing to check.
            if ((int)Build.VERSION.SdkInt < 23)
            {
                return true;
            }

            // Keeps only the ungranted ones; for example, with READ granted and WRITE denied,
            // missing holds just WRITE_EXTERNAL_STORAGE.
            string[] missing = permissions.Where(p => mainActivity.CheckSelfPermission(p) != Permission.Granted).ToArray();
            if (missing.Length == 0)
            {
                return true;
            }

            Log.Info(TAG, $"Missing permissions: {string.Join(", ", missing)}");
            if (requestCode.HasValue)
            {
                // The request is asynchronous: false is still returned here, and the caller learns
                // the answer only in the activity's permission-result callback under this code.
                mainActivity.RequestPermissions(missing, requestCode.Value);
            }
            return false;
        }
        #endregion

        #region Special permissions
        /// <summary>Do Not Disturb access; when it is not granted, its settings screen is opened for the given request code.</summary>
        public bool CheckDontDisurbPermission(int requestCode)
        {
            // Notification policy access can be checked only from API 23, so older versions count
            // as granted.
            if ((int)Build.VERSION.SdkInt < 23)
            {
                return true;
            }

            var notificationManager = (NotificationManager)mainActivity.GetSystemService(Context.NotificationService);
            // Read afresh on each call, so a grant made in the settings screen is seen by the next
            // check.
            if (notificationManager.IsNotificationPolicyAccessGranted)
            {
                return true;
            }

            // The settings screen is started under the caller's request code and false is returned
            // at once; the caller should check again when that result arrives.
            mainActivity.TryStartActivityForResult(new Intent(ActionNotificationPolicyAccessSettings), requestCode, null, nameof(CheckDontDisurbPermission), false);
            return false;
        }

        /// <summary>Permission to change system settings; when it is not granted, its settings screen is opened.</summary>
        public bool CheckSystemWritePermission()
        {
            // Settings.System.CanWrite exists only from API 23; older versions count as granted.
            if ((int)Build.VERSION.SdkInt < 23 || Settings.System.CanWrite(mainActivity))
            {
                return true;
            }

            // The package: URI opens the write-settings page for this app rather than the general
            // list.
            var intent = new Intent(ActionManageWriteSettings, Android.Net.Uri.Parse("package:" + mainActivity.PackageName));
            // Started without a request code, so no result comes back; a later call must check
            // CanWrite again.
            mainActivity.TryStartActivity(intent, null);
            return false;
        }

        public bool IsNotificationServiceTurnedOn()
        {
            // The setting holds the enabled listener components as one string; null or empty means
            // none are enabled, so the answer is false.
            string enabledListeners = Settings.Secure.GetString(mainActivity.ContentResolver, "enabled_notification_listeners");
            return !string.IsNullOrEmpty(enabledListeners) && enabledListeners.Contains(mainActivity.PackageName);
        }
        #endregion

        #region Device features and settings screens
        /// <summary>
        /// Reports the features the device declares, not whether the radio is currently on.
        /// </summary>
        public bool IsBluetoothFeatureAvailable()
        {
            return mainActivity.PackageManager.HasSystemFeature("android.hardware.bluetooth");
        }

        public bool IsTelephonyFeatureAvailable()
        {
            return mainActivity.PackageManager.HasSystemFeature("android.hardware.telephony");
        }

        /// <summary>
        /// ChangeLauncherIntent builds a new Intent on each access, so this check gets its own
        /// instance.
        /// </summary>
        public bool DoesChangeLauncherIntentExistOnDevice() => IsIntentCallableForDevice(ChangeLauncherIntent);

        public bool DoesDisplaySettingsIntentExistOnDevice() => IsActionCallable(Settings.ActionDisplaySettings);

        /// <summary>
        /// The API check runs first, so on devices below 23 the package manager is not queried.
        /// </summary>
        public bool DoesDoNotDisturbIntentExistOnDevice() => (int)Build.VERSION.SdkInt >= 23 && IsActionCallable(ActionNotificationPolicyAccessSettings);

        public bool DoesLanguageSettingsIntentExistOnDevice() => IsActionCallable(Settings.ActionLocaleSettings);

        public bool DoesMemoryCardSettingsIntentExistOnDevice() => IsActionCallable(Settings.ActionMemoryCardSettings);

        public bool DoesNotificationListenerIntentExistOnDevice() => IsActionCallable(Settings.ActionNotificationListenerSettings);

        public bool DoesPickShortcutIntentExistOnDevice() => IsActionCallable(ActionCreateShortcut);

        public bool DoesPickWidgetIntentExistOnDevice() => IsActionCallable(ActionAppWidgetPick);

        public bool DoesShowAlarmsIntentExistOnDevice() => IsActionCallable(ActionShowAlarms);

        /// <summary>The airplane mode button opens the airplane mode settings, or the wireless settings where those are missing.</summary>
        public bool DoesWirelessIntentExistOnDevice() => IsActionCallable(ActionAirplaneModeSettings) || IsActionCallable(ActionWirelessSettings);

        /// <summary>
        /// Builds an Intent from the action alone and defers to IsIntentCallableForDevice, so its
        /// exception handling covers every action check.
        /// </summary>
        private bool IsActionCallable(string action) => IsIntentCallableForDevice(new Intent(action));

        /// <summary>True when at least one activity on the device answers the intent.</summary>
        public bool IsIntentCallableForDevice(Intent intent)
        {
            // Any exception from the query is logged and reported as not callable instead of being
            // thrown to the caller.
            try
            {
                // Flags 0 applies no extra match filter to the query.
                var activities = mainActivity.PackageManager.QueryIntentActivities(intent, 0);
                return activities != null && activities.Count > 0;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(IsIntentCallableForDevice)}. Exception: {ex}");
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Drops the activity reference; see the field for how later calls behave.
        /// </summary>
        public void Dispose()
        {
            mainActivity = null;
        }
    }
}
