/*
 * Builds the launcher maintenance page: backup, restore and reset buttons plus switches for device
 * admin, cloud backup, layout freezing and animations. DrawViews inflates the layout, then
 * InitializeView finds the controls, loads their state from settings or the live device admin
 * status, and wires handlers. Backup and restore run asynchronously, disable both buttons while
 * they run, report progress through two progress bars and show a toast on any failure. Because
 * these operations await while the view may be closed, they test isDisposed before each next step
 * and before touching controls again; Dispose returns early once isDisposed is set.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;
using System.Threading.Tasks;
using static Android.Widget.CompoundButton;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class PersonalizeLauncherSettings : PersonalizeSettingsBase
    {
        private static readonly string TAG = AppSpecific.Tag + "_" + nameof(PersonalizeLauncherSettings);

        private ProgressBar backupProgressBar;
        private ProgressBar restoreProgressBar;

        private IconizedButton backupLauncherSettingsButton;
        private IconizedButton restoreLauncherSettingsButton;
        private IconizedButton resetLauncherSettingsButton;
        private IconizedSwitch makeMeAdminSwitch;
        private IconizedSwitch useOneDriveForBackupAndRestoreSwitch;
        private IconizedSwitch freezeLayoutSwitch;
        private IconizedSwitch disableAnimationsSwitch;

        public PersonalizeLauncherSettings(Context context) : base(context)
        {
        }

        public PersonalizeLauncherSettings(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PersonalizeLauncherSettings(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected PersonalizeLauncherSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Inflates the launcher settings layout into this view and makes it fill its parent
        /// vertically; the lookups in InitializeView depend on it.
        /// </summary>
        protected override void DrawViews(Context context)
        {
            base.DrawViews(context);

            LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            layoutInflater.Inflate(Resource.Layout.PersonalizeLauncherSettings, this);

            LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            Orientation = Orientation.Vertical;
        }

        protected override void InitializeView()
        {
            Log.Info(TAG, "Inside InitializeView");

            backupLauncherSettingsButton = FindViewById<IconizedButton>(Resource.Id.backupLauncherSettings);
            // The buttons get async click handlers through ConfigureAsyncButtonHandlers; Dispose
            // removes the same delegates with RemoveButtonHandlers.
            backupLauncherSettingsButton.ConfigureAsyncButtonHandlers(OnBackupButtonClickedAsync);
            restoreLauncherSettingsButton = FindViewById<IconizedButton>(Resource.Id.restoreLauncherSettings);
            restoreLauncherSettingsButton.ConfigureAsyncButtonHandlers(OnRestoreButtonClickedAsync);
            resetLauncherSettingsButton = FindViewById<IconizedButton>(Resource.Id.resetLauncherSettings);
            resetLauncherSettingsButton.ConfigureAsyncButtonHandlers(OnResetButtonClickedAsync);


            useOneDriveForBackupAndRestoreSwitch = FindViewById<IconizedSwitch>(Resource.Id.useOneDriveForBackupAndRestoreSwitch);
            backupProgressBar = FindViewById<ProgressBar>(Resource.Id.backupProgressBar);
            restoreProgressBar = FindViewById<ProgressBar>(Resource.Id.restoreProgressBar);
            useOneDriveForBackupAndRestoreSwitch.Checked = LauncherSettings.UseOneDriveForBackup;
            useOneDriveForBackupAndRestoreSwitch.CheckedChange += UseOneDriveForBackupAndRestoreSwitch_CheckedChange;

            makeMeAdminSwitch = FindViewById<IconizedSwitch>(Resource.Id.makeMeAdminSwitch);
            // Unlike the other switches, this one reflects the live device admin state rather than
            // a stored setting.
            makeMeAdminSwitch.Checked = MainActivity.DeviceAdminService.IsAdminActive();
            makeMeAdminSwitch.CheckedChange += MakeMeAdminSwitch_CheckedChange;

            freezeLayoutSwitch = FindViewById<IconizedSwitch>(Resource.Id.freezeLayoutSwitch);
            freezeLayoutSwitch.Checked = MainActivity.LauncherSettings.FreezeAppLayout;
            freezeLayoutSwitch.CheckedChange += FreezeLayoutSwitch_CheckedChange;

            disableAnimationsSwitch = FindViewById<IconizedSwitch>(Resource.Id.disableAnimationsSwitch);
            disableAnimationsSwitch.Checked = MainActivity.LauncherSettings.DisableAnimations;
            disableAnimationsSwitch.CheckedChange += DisableAnimationsSwitch_CheckedChange;
        }

        private void DisableAnimationsSwitch_CheckedChange(object sender, CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateDisableAnimationsSetting(disableAnimationsSwitch.Checked);
        }

        private void FreezeLayoutSwitch_CheckedChange(object sender, CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateFreezeLayoutSetting(freezeLayoutSwitch.Checked);
        }

        /// <summary>
        /// Turning the switch on asks the admin service to enable device admin, and if that returns
        /// false the switch is set back off. Setting Checked to false raises this handler again
        /// with IsChecked false, so a failed attempt also ends in a DisableActiveAdmin call.
        /// </summary>
        private void MakeMeAdminSwitch_CheckedChange(object sender, CheckedChangeEventArgs e)
        {

            if (e.IsChecked)
            {
                if (!MainActivity.DeviceAdminService.EnableActiveAdmin())
                {
                    makeMeAdminSwitch.Checked = false; return;
                }
            }
            else
            {
                MainActivity.DeviceAdminService.DisableActiveAdmin();
            }
        }

        private void UseOneDriveForBackupAndRestoreSwitch_CheckedChange(object sender, CheckedChangeEventArgs e)
        {
            // Delegates to the shared premium settings helper, passing the switch itself rather
            // than its checked value.
            PersonalizePremiumSettings.UpdateOneDriveForBackupAndRestore(MainActivity, useOneDriveForBackupAndRestoreSwitch);
        }

        /// <summary>
        /// Shows the press effect, then goes on only if the write storage permission check passes.
        /// Both buttons stay disabled until the finally block, so a backup and a restore cannot
        /// overlap from these buttons.
        /// </summary>
        private async void OnBackupButtonClickedAsync(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);

            string backupPath;

            if (MainActivity.PermissionsManager.CheckWriteStoragePermission(113))
            {
                try
                {

                    backupLauncherSettingsButton.Enabled = false;
                    restoreLauncherSettingsButton.Enabled = false;
                    // If the view is already disposed, the path stays empty and the next check
                    // skips the backup as well.
                    backupPath = string.Empty;

                    if (!isDisposed)
                    {
                        // Each await can outlast the page, so isDisposed is tested again before
                        // the next step; the second argument is true here and false in
                        // RestoreSettingsAsync.
                        backupPath = await MainActivity.MemoryService.GetLauncherBackupPathAsync(default, true);
                    }

                    if (!isDisposed)
                    {
                        await MainActivity.LocalStorageService.BackupSettingsAsync(default, backupPath, BackupProgressHander);
                    }
                }
                catch
                {
                    // Any exception from the path lookup or the backup ends here and is reported
                    // only as a toast, not rethrown.
                    BaseUtilities.ShowToast(MainActivity, Resource.String.error_settings_backup_failed);
                }
                finally
                {

                    // Buttons are re-enabled only while the view is alive, since they are disposed
                    // with it.
                    if (!isDisposed)
                    {
                        backupLauncherSettingsButton.Enabled = true;
                        restoreLauncherSettingsButton.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Receives percentage updates from the backup and passes them to the backup progress bar.
        /// </summary>
        private void BackupProgressHander(int progressPercentage)
        {
            BaseUtilities.UpdateProgressBarProgress(progressPercentage, backupProgressBar);
        }

        private void RestoreProgressHander(int progressPercentage)
        {
            BaseUtilities.UpdateProgressBarProgress(progressPercentage, restoreProgressBar);
        }

        private async void OnRestoreButtonClickedAsync(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);

            // Restore runs only after the user confirms; the lambda starts RestoreSettingsAsync
            // without awaiting it, so its errors are handled inside it.
            MainActivity.ShowDialogForConfirmation(() => { RestoreSettingsAsync(); }, null,
                Resource.String.settings_restore_text,
                Resource.String.restore_launcher_settings_question);
        }

        /// <summary>
        /// Same shape as the backup flow: both buttons disabled, isDisposed tested between awaits,
        /// failures turned into a toast, and buttons re-enabled in finally if the view still
        /// exists.
        /// </summary>
        private async Task RestoreSettingsAsync()
        {
            try
            {

                restoreLauncherSettingsButton.Enabled = false;
                backupLauncherSettingsButton.Enabled = false;
                string backupPath = string.Empty;

                if (!isDisposed)
                {
                    backupPath = await MainActivity.MemoryService.GetLauncherBackupPathAsync(default, false);
                }

                if (!isDisposed)
                {
                    // Both services are marked for disposal before restart ahead of the restore,
                    // so the flags stay set even if the restore then throws.
                    MainActivity.AppServiceNeedsDisposingBeforeRestart = true;
                    MainActivity.IconPackServiceNeedsDisposingBeforeRestart = true;


                    await MainActivity.LocalStorageService.RestoreSettingsAsync(default, backupPath, RestoreProgressHander);
                }
            }
            catch
            {
                BaseUtilities.ShowToast(MainActivity, Resource.String.error_settings_restore_failed);
            }
            finally
            {

                if (!isDisposed)
                {
                    restoreLauncherSettingsButton.Enabled = true;
                    backupLauncherSettingsButton.Enabled = true;
                }
            }

        }

        private async void OnResetButtonClickedAsync(object sender, EventArgs e)
        {
            // Task.Delay(0) returns a completed task, so the method goes on at once and the dialog
            // opens in the same call.
            await Task.Delay(0);

            MainActivity.ShowDialogForConfirmation(ResetSettings, null,
                Resource.String.settings_reset_application_text,
                Resource.String.reset_launcher_settings_question);
        }

        /// <summary>
        /// Runs only on confirmation; marks the app and icon pack services for disposal before
        /// restart, then resets the stored settings.
        /// </summary>
        private void ResetSettings()
        {
            MainActivity.AppServiceNeedsDisposingBeforeRestart = true;
            MainActivity.IconPackServiceNeedsDisposingBeforeRestart = true;

            MainActivity.LocalStorageService.ResetSettings();
        }

        public override void OnViewClosed()
        {
            Dispose();
        }

        #region IDisposable Support
        /// <summary>
        /// Returns at once when already disposed, so a second Dispose, from OnViewClosed or
        /// elsewhere, does not detach or dispose the controls twice.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }

            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                // Handlers are detached before the controls are disposed so no click or switch
                // change reaches this view during teardown.
                backupLauncherSettingsButton.RemoveButtonHandlers(OnBackupButtonClickedAsync);
                restoreLauncherSettingsButton.RemoveButtonHandlers(OnRestoreButtonClickedAsync);
                resetLauncherSettingsButton.RemoveButtonHandlers(OnResetButtonClickedAsync);

                useOneDriveForBackupAndRestoreSwitch.CheckedChange -= UseOneDriveForBackupAndRestoreSwitch_CheckedChange;
                disableAnimationsSwitch.CheckedChange -= DisableAnimationsSwitch_CheckedChange;
                makeMeAdminSwitch.CheckedChange -= MakeMeAdminSwitch_CheckedChange;
                freezeLayoutSwitch.CheckedChange -= FreezeLayoutSwitch_CheckedChange;


                backupLauncherSettingsButton?.Dispose();
                restoreLauncherSettingsButton?.Dispose();
                resetLauncherSettingsButton?.Dispose();
                makeMeAdminSwitch?.Dispose();
                useOneDriveForBackupAndRestoreSwitch?.Dispose();
                freezeLayoutSwitch?.Dispose();
                disableAnimationsSwitch?.Dispose();

                // These keyboard setting controls are found by id rather than held in fields; the
                // null-conditional skips any the layout lacks.
                FindViewById<KeyboardSettingControl>(Resource.Id.searchButtonControl)?.Dispose();
                FindViewById<KeyboardSettingControl>(Resource.Id.shareButtonControl)?.Dispose();

                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
