// Stand-in for Android.App.Admin of Mono.Android: the device policy manager (active admins from the
// device's configuration; LockNow locks the stand-in device) and the device-admin receiver.
using Android.Content;
using StandIn;

namespace Android.App.Admin
{
    public partial class DevicePolicyManager : Java.Lang.Object
    {
        public const string ActionAddDeviceAdmin = "android.app.action.ADD_DEVICE_ADMIN";
        public const string ExtraDeviceAdmin = "android.app.extra.DEVICE_ADMIN";
        public const string ExtraAddExplanation = "android.app.extra.ADD_EXPLANATION";

        /// <summary>
        /// Matching by package name alone also counts, unlike Android, which compares the exact
        /// component.
        /// </summary>
        private static bool Matches(string entry, ComponentName admin) => entry == admin.PackageName || entry == admin.FlattenToString();

        public bool IsAdminActive(ComponentName admin)
        {
            lock (Device.Config.ActiveAdmins)
            {
                return Device.Config.ActiveAdmins.Any(a => Matches(a, admin));
            }
        }

        public void RemoveActiveAdmin(ComponentName admin)
        {
            lock (Device.Config.ActiveAdmins)
            {
                Device.Config.ActiveAdmins.RemoveAll(a => Matches(a, admin));
            }
        }

        public void LockNow()
        {
            // Any app's active admin allows this, unlike Android, which throws unless the caller
            // is itself an active admin with the force-lock policy.
            if (!Device.Config.ActiveAdmins.Any())
            {
                throw new Java.Lang.SecurityException("No active admin owned by uid");
            }
            Device.Locked = true;
        }
    }

    public partial class DeviceAdminReceiver : BroadcastReceiver
    {
        public const string ActionDeviceAdminEnabled = "android.app.action.DEVICE_ADMIN_ENABLED";
        public const string ActionDeviceAdminDisabled = "android.app.action.DEVICE_ADMIN_DISABLED";

        public virtual void OnEnabled(Context context, Intent intent) { }

        public virtual void OnDisabled(Context context, Intent intent) { }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == ActionDeviceAdminEnabled)
            {
                OnEnabled(context, intent);
            }
            else if (intent.Action == ActionDeviceAdminDisabled)
            {
                OnDisabled(context, intent);
            }
        }
    }
}

namespace StandIn
{
    public static partial class Device
    {
        /// <summary>Whether the screen was locked (DevicePolicyManager.LockNow).</summary>
        public static bool Locked { get; set; }
    }
}
