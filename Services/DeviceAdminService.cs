/*
 * Manages this app's device-admin registration with DevicePolicyManager. It checks whether the
 * DeviceAdmin receiver is active, asks the user to activate it through the system add-admin
 * screen, removes it, and uses it to lock the screen. Without admin rights, LockDevice opens the
 * lock screen settings window and shows a warning toast instead. The DeviceAdmin receiver at the
 * end is the component every policy call names.
 */
using Android.App;
using Android.App.Admin;
using Android.Content;
using System;
using System.CodeDom.Compiler;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class DeviceAdminService : IDisposable
    {
        private MainActivityBase mainActivity;
        private DevicePolicyManager devicePolicyManager;
        private readonly ComponentName compName;
        private bool disposedValue;

        public DeviceAdminService(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;

            devicePolicyManager = (DevicePolicyManager)this.mainActivity.GetSystemService(Context.DevicePolicyService);
            // compName identifies the DeviceAdmin receiver below, and every policy call passes it.
            compName = new ComponentName(mainActivity, Java.Lang.Class.FromType(typeof(WinX.Services.DeviceAdmin)));
        }

        public bool IsAdminActive()
        {
            return devicePolicyManager.IsAdminActive(compName);
        }

        /// <summary>
        /// Returns true at once when the admin is already active. Otherwise the result only tells
        /// whether the activation screen was started with request code 500, not whether the user
        /// granted it.
        /// </summary>
        public bool EnableActiveAdmin()
        {
            if (!IsAdminActive())
            {
                Intent intent = new Intent(DevicePolicyManager.ActionAddDeviceAdmin);
                intent.PutExtra(DevicePolicyManager.ExtraDeviceAdmin, compName);
                intent.PutExtra(DevicePolicyManager.ExtraAddExplanation, "You should enable the app!");

                return mainActivity.TryStartActivityForResult(intent, 500, Resource.String.quick_action_errorMessage, "EnableDevice", false);
            }

            return true;
        }

        public void DisableActiveAdmin()
        {
            try
            {
                if (IsAdminActive())
                {
                    // Removal is attempted only while the admin is active, and any exception is
                    // ignored.
                    devicePolicyManager.RemoveActiveAdmin(compName);
                }
            }
            catch
            { }
        }

        public void LockDevice()
        {
            try
            {
                if (IsAdminActive())
                {
                    // LockNow depends on active admin rights, which is why the check above comes
                    // first.
                    devicePolicyManager.LockNow();
                }
                else
                {
                    // Without admin rights, the Personalize window opens on the lock screen
                    // settings, and a toast explains why.
                    this.mainActivity.WindowsManagerBase.CreateNewWindowAsync("Personalize", "Personalize", Utility.DesktopAffiliation.None, Utility.SettingsOptions.LockScreenSettings);
                    Utility.BaseUtilities.ShowToast(mainActivity, Resource.String.deviceAdminService_deviceLockNoAdminWarning);
                }
            }
            catch
            {
                Utility.BaseUtilities.ShowToast(mainActivity, Resource.String.deviceAdminService_deviceLockUnknownError);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    devicePolicyManager?.Dispose();
                    devicePolicyManager = null;
                    mainActivity = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }


    /// <summary>
    /// These attributes register DeviceAdmin as the device-admin receiver: the bind permission
    /// limits who may deliver to it, and the metadata points to the xml/policies resource. Its
    /// enable and disable callbacks do nothing.
    /// </summary>
    [BroadcastReceiver(Permission = "android.permission.BIND_DEVICE_ADMIN", Exported = true), MetaData("android.app.device_admin", Resource = "@xml/policies"), IntentFilter(new string[] { "android.app.action.DEVICE_ADMIN_ENABLED", "android.intent.action.MAIN" })]
    public class DeviceAdmin : DeviceAdminReceiver
    {
        public override void OnEnabled(Context context, Intent intent)
        {
        }

        public override void OnDisabled(Context context, Intent intent)
        {
        }
    }
}
