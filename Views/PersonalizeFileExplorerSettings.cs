/*
 * Builds and runs a settings panel for the launcher's file explorer, where each control reads its
 * stored value once and writes any change straight back. The panel first inflates its layout in
 * DrawViews, then InitializeView finds each control, shows the stored value and attaches its
 * handler. Switches and the grid column buttons write to LauncherSettings. The FTP inputs are
 * saved to the launcher-agnostic settings and then checked through the FTP service. The OneDrive
 * buttons call the OneDrive service and then rebuild the account row. Dispose detaches every
 * handler before disposing the controls, and OnViewClosed starts that teardown.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.OS;
using System;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Com.TalmeRex.Launcher.WinX.Utility;
using Microsoft.Identity.Client;
using System.Threading.Tasks;
using JavaObject = Java.Lang.Object;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class PersonalizeFileExplorerSettings : PersonalizeSettingsBase
    {

        /// <summary>
        /// Log tag shared by the messages in InitializeView and Dispose, so this panel's entries
        /// can be filtered apart from other views.
        /// </summary>
        private static readonly string TAG = "TalmeRexWinX_" + nameof(PersonalizeFileExplorerSettings);

        /// <summary>
        /// Shown only when no OneDrive account is registered; InitializeOneDriveAccountsListAsync
        /// toggles it against signOutOneDriveAccount so that exactly one of the two is visible.
        /// </summary>
        private IconizedButton registerNewOneDriveAccount;
        private IconizedButton signOutOneDriveAccount;
        private IconizedSwitch useSystemViewerForMediaFiles;
        private IconizedSwitch showRibbonControlSwitch;
        private IconizedSwitch showFilesHeaderSwitch;
        private IconizedSwitch showFilesFooterSwitch;
        private IconizedSwitch showOneDriveShortcutSwitch;
        private IconizedSwitch showCheckboxesSwitch;
        private IconizedSwitch showAudioShortcutSwitch;
        private IconizedSwitch showImagesShortcutSwitch;
        private IconizedSwitch showVideoShortcutSwitch;
        private IconizedSwitch showDocumentsShortcutSwitch;
        private IconizedSwitch showDownloadsShortcutSwitch;
        /// <summary>
        /// Row built for the registered OneDrive account. It is held here so that Dispose can
        /// dispose it, and each refresh of the account list replaces it.
        /// </summary>
        private KeyboardSettingControl oneDriveAccountView;
        /// <summary>
        /// Label showing the current grid column count, filled from a format string by
        /// UpdateGridViewColumnCountSettingsButtonsVisibility.
        /// </summary>
        private TextView gridViewColumnCountTextView;
        private IconizedButton increaseGridViewColumnCount;
        private IconizedButton decreaseGridViewColumnCount;
        /// <summary>
        /// FTP inputs loaded from and saved to MainActivity.LauncherAgnosticSettings rather than
        /// LauncherSettings.
        /// </summary>
        private EditText ftpHostName, ftpUserName, ftpPassword;
        private IconizedButton ftpSignIn, ftpSignOut;
        private IconizedSwitch showFtpShortcutSwitch;

        /// <summary>
        /// The first three constructors are the standard Android view constructors and pass
        /// straight to the base class, which drives layout and setup through the DrawViews and
        /// InitializeView overrides.
        /// </summary>
        public PersonalizeFileExplorerSettings(Context context) : base(context)
        {
        }

        public PersonalizeFileExplorerSettings(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PersonalizeFileExplorerSettings(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// Used by the Xamarin runtime when it wraps an existing Java instance of this view.
        /// </summary>
        protected PersonalizeFileExplorerSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void DrawViews(Context context)
        {
            // The base setup runs before this layout is inflated into the panel.
            base.DrawViews(context);
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Passing this as the root attaches the inflated layout directly to the panel. The
            // FindViewById calls in InitializeView depend on that.
            inflater.Inflate(Resource.Layout.fragment_personalize_file_explorer, this);
            // Makes the panel fill its parent in both directions and stack its children
            // vertically.
            LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            this.Orientation = Android.Widget.Orientation.Vertical;
        }

        protected override void InitializeView()
        {
            // Every control is given its stored value before its handler is attached, so setting
            // Checked here does not fire CheckedChange and write the same value back.
            Log.Info(TAG, "Inside InitializeView");
            this.useSystemViewerForMediaFiles = FindViewById<IconizedSwitch>(Resource.Id.useSystemViewerForMediaFilesSwitch);
            this.useSystemViewerForMediaFiles.Checked = LauncherSettings.UseSystemViewerForMediaFiles;
            this.useSystemViewerForMediaFiles.CheckedChange += UseSystemViewerForMediaFiles_CheckedChange;

            this.showRibbonControlSwitch = FindViewById<IconizedSwitch>(Resource.Id.showRibbonControlSwitch);
            // Most switches show a "show" state while the setting stores "hide", so the value is
            // inverted on read and again in each handler. For example, HideFileExplorerRibbon =
            // true leaves the switch off, and turning the switch on stores false.
            this.showRibbonControlSwitch.Checked = !LauncherSettings.HideFileExplorerRibbon;
            this.showRibbonControlSwitch.CheckedChange += ShowRibbonControlSwitch_CheckedChange;

            this.showFilesHeaderSwitch = FindViewById<IconizedSwitch>(Resource.Id.showHeaderSwitch);
            this.showFilesHeaderSwitch.Checked = !LauncherSettings.HideFileListHeader;
            this.showFilesHeaderSwitch.CheckedChange += ShowFilesHeaderSwitch_CheckedChange;

            this.showFilesFooterSwitch = FindViewById<IconizedSwitch>(Resource.Id.showFooterSwitch);
            this.showFilesFooterSwitch.Checked = !LauncherSettings.HideFilesFooter;
            this.showFilesFooterSwitch.CheckedChange += ShowFilesFooterSwitch_CheckedChange;

            this.showOneDriveShortcutSwitch = FindViewById<IconizedSwitch>(Resource.Id.showOneDriveShortcut);
            this.showOneDriveShortcutSwitch.Checked = !LauncherSettings.HideOneDriveShortcut;
            this.showOneDriveShortcutSwitch.CheckedChange += ShowOneDriveShortcutSwitch_CheckedChange;

            this.showCheckboxesSwitch = FindViewById<IconizedSwitch>(Resource.Id.showCheckboxesSwitch);
            // Not inverted: this setting and UseSystemViewerForMediaFiles are stored in the same
            // sense as the switch.
            this.showCheckboxesSwitch.Checked = LauncherSettings.ShowFileExploreCheckBoxes;
            this.showCheckboxesSwitch.CheckedChange += ShowCheckboxesSwitch_CheckedChange;

            this.showAudioShortcutSwitch = FindViewById<IconizedSwitch>(Resource.Id.toggleAudioShortcut);
            this.showAudioShortcutSwitch.Checked = !LauncherSettings.HideAudioShortcut;
            this.showAudioShortcutSwitch.CheckedChange += ShowAudioShortcutSwitch_CheckedChange;

            this.showImagesShortcutSwitch = FindViewById<IconizedSwitch>(Resource.Id.toggleImagesShortcut);
            this.showImagesShortcutSwitch.Checked = !LauncherSettings.HidePicturesShortcut;
            this.showImagesShortcutSwitch.CheckedChange += ShowImagesShortcutSwitch_CheckedChange;

            this.showVideoShortcutSwitch = FindViewById<IconizedSwitch>(Resource.Id.toggleVideoShortcut);
            this.showVideoShortcutSwitch.Checked = !LauncherSettings.HideVideoShortcut;
            this.showVideoShortcutSwitch.CheckedChange += ShowVideoShortcutSwitch_CheckedChange;

            this.showDocumentsShortcutSwitch = FindViewById<IconizedSwitch>(Resource.Id.toggleDocumentsShortcut);
            this.showDocumentsShortcutSwitch.Checked = !LauncherSettings.HideDocumentsShortcut;
            this.showDocumentsShortcutSwitch.CheckedChange += ShowDocumentsShortcutSwitch_CheckedChange;

            this.showDownloadsShortcutSwitch = FindViewById<IconizedSwitch>(Resource.Id.toggleDownloadsShortcut);
            this.showDownloadsShortcutSwitch.Checked = !LauncherSettings.HideDownloadsShortcut;
            this.showDownloadsShortcutSwitch.CheckedChange += ShowDownloadsShortcutSwitch_CheckedChange;

            this.registerNewOneDriveAccount = FindViewById<IconizedButton>(Resource.Id.addOneDriveAccount);
            // The buttons are wired through BaseUtilities rather than a direct event subscription,
            // and Dispose unwires them with the matching RemoveButtonHandlers call.
            BaseUtilities.ConfigureAsyncButtonHandlers(this.registerNewOneDriveAccount, OnRegisterNewOneDriveAccountClickAsync);
            this.signOutOneDriveAccount = FindViewById<IconizedButton>(Resource.Id.signoutAccount);
            BaseUtilities.ConfigureAsyncButtonHandlers(this.signOutOneDriveAccount, OnSignoutOneDriveAccountClickAsync);

            this.InitializeGridViewColumnCountSettings();
            this.InitializeFtpAccountSettings();
            // Not awaited, so InitializeView returns before the account lookup finishes; the
            // account row and button visibility are filled in later.
            this.InitializeOneDriveAccountsListAsync();
        }

        private void InitializeGridViewColumnCountSettings()
        {
            this.gridViewColumnCountTextView = FindViewById<TextView>(Resource.Id.textView1);
            this.increaseGridViewColumnCount = FindViewById<IconizedButton>(Resource.Id.increaseGridViewColumnCount);
            this.decreaseGridViewColumnCount = FindViewById<IconizedButton>(Resource.Id.decreaseGridViewColumnCount);
            // Sets the label and button states before the click handlers are attached.
            this.UpdateGridViewColumnCountSettingsButtonsVisibility();

            BaseUtilities.ConfigureAsyncButtonHandlers(this.increaseGridViewColumnCount, IncreaseGridViewColumnCountButton_Click);
            BaseUtilities.ConfigureAsyncButtonHandlers(this.decreaseGridViewColumnCount, DecreaseGridViewColumnCountButton_Click);
        }

        private void InitializeFtpAccountSettings()
        {
            // The FTP host, user and password come from the launcher-agnostic settings, while the
            // FTP shortcut switch below still uses LauncherSettings.
            var s = MainActivity.LauncherAgnosticSettings;
            this.ftpHostName = FindViewById<EditText>(Resource.Id.ftpHostName);
            this.ftpHostName.Text = s.FtpHostName;
            this.ftpUserName = FindViewById<EditText>(Resource.Id.ftpUserName);
            this.ftpUserName.Text = s.FtpUsername;
            this.ftpPassword = FindViewById<EditText>(Resource.Id.ftpPassword);
            this.ftpPassword.Text = s.FtpPassword;
            this.ftpSignIn = FindViewById<IconizedButton>(Resource.Id.ftpSignIn);
            BaseUtilities.ConfigureAsyncButtonHandlers(this.ftpSignIn, OnFtpSignInClickAsync);
            this.ftpSignOut = FindViewById<IconizedButton>(Resource.Id.ftpSignOut);
            BaseUtilities.ConfigureAsyncButtonHandlers(this.ftpSignOut, OnFtpSignOutClickAsync);
            this.showFtpShortcutSwitch = FindViewById<IconizedSwitch>(Resource.Id.showFtpShortcut);
            this.showFtpShortcutSwitch.Checked = !LauncherSettings.HideFtpShortcut;
            this.showFtpShortcutSwitch.CheckedChange += ShowFtpShortcutSwitch_CheckedChange;
        }

        private async void OnFtpSignInClickAsync(object sender, EventArgs e)
        {
            // Both buttons stay disabled until the finally block, whatever the outcome.
            this.ftpSignIn.Enabled = this.ftpSignOut.Enabled = false; // a second run would dispose the client the first still connects
            // Plays the press effect before any work starts.
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            var s = MainActivity.LauncherAgnosticSettings;
            // The inputs are stored before the connection check, so they persist even if the check
            // fails. The validation call takes no host or credentials as arguments.
            s.UpdateFtpHostNameSetting(this.ftpHostName.Text);
            s.UpdateFtpUserNameSetting(this.ftpUserName.Text);
            s.UpdateFtpPasswordSetting(this.ftpPassword.Text);
            try
            {
                // CancellationToken.None means the check cannot be cancelled from here, so the
                // buttons stay disabled until it completes.
                await MainActivity.FTPService.ValidateFtpConnectionAsync(System.Threading.CancellationToken.None, false);
            }
            catch (Xamarin.Essentials.PermissionException ex)
            {
                // A permission failure is shown to the user as a toast with the exception's
                // message.
                BaseUtilities.ShowToast(MainActivity, ex.Message);
            }
            finally
            {
                this.ftpSignIn.Enabled = this.ftpSignOut.Enabled = true;
            }
        }

        private async void OnFtpSignOutClickAsync(object sender, EventArgs e)
        {
            // Calls SignOutUser on the FTP service, then empties the three inputs through one
            // chained assignment.
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            MainActivity.FTPService.SignOutUser();
            this.ftpHostName.Text = this.ftpUserName.Text = this.ftpPassword.Text = string.Empty;
        }

        private void ShowFtpShortcutSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Stores the inverse of the switch, because the setting records hiding the shortcut.
            LauncherSettings.UpdateHideFtpShortcutSetting(!this.showFtpShortcutSwitch.Checked);
        }

        /// <summary>
        /// Shows the current column count and keeps it inside 2 to 4 by enabling the buttons. For
        /// example, at 3 both buttons are enabled, at 4 only decrease is enabled, and at 2 only
        /// increase is enabled.
        /// </summary>
        private void UpdateGridViewColumnCountSettingsButtonsVisibility()
        {
            int columnCount = MainActivity.LauncherSettings.FileExplorerGridViewColumnCount;
            this.gridViewColumnCountTextView.Text = string.Format(Context.GetString(Resource.String.personalize_fileExplorer_gridViewColumnCountFormat), columnCount);
            // Only the button states hold the count within its range here; the click handlers add
            // or subtract one without any check of their own.
            this.decreaseGridViewColumnCount.Enabled = columnCount > 2;
            this.increaseGridViewColumnCount.Enabled = columnCount < 4;
        }

        private void DecreaseGridViewColumnCountButton_Click(object sender, EventArgs e)
        {
            // Reads the stored count, subtracts one and saves it. The refresh afterwards then
            // disables this button once the count reaches 2.
            int newValue = this.MainActivity.LauncherSettings.FileExplorerGridViewColumnCount - 1;
            this.MainActivity.LauncherSettings.SetFileExplorerGridViewColumnCountSetting(newValue);
            this.UpdateGridViewColumnCountSettingsButtonsVisibility();
        }

        private void IncreaseGridViewColumnCountButton_Click(object sender, EventArgs e)
        {
            // Mirror of the decrease handler. Going from 3 to 4 saves 4, and the refresh then
            // disables increase.
            int newValue = this.MainActivity.LauncherSettings.FileExplorerGridViewColumnCount + 1;
            this.MainActivity.LauncherSettings.SetFileExplorerGridViewColumnCountSetting(newValue);
            this.UpdateGridViewColumnCountSettingsButtonsVisibility();
        }

        private void ShowDownloadsShortcutSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // The five media and folder shortcut handlers below each store the inverse of their
            // switch into the matching Hide setting.
            LauncherSettings.UpdateHideDownloadsShortcutSetting(!this.showDownloadsShortcutSwitch.Checked);
        }

        private void ShowDocumentsShortcutSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideDocumentsShortcutSetting(!this.showDocumentsShortcutSwitch.Checked);
        }

        private void ShowVideoShortcutSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideVideoShortcutSetting(!this.showVideoShortcutSwitch.Checked);
        }

        private void ShowImagesShortcutSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHidePicturesShortcutSetting(!this.showImagesShortcutSwitch.Checked);
        }

        private void ShowAudioShortcutSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideAudioShortcutSetting(!this.showAudioShortcutSwitch.Checked);
        }

        private void ShowCheckboxesSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateShowFileExploreCheckBoxesSetting(this.showCheckboxesSwitch.Checked);
        }

        private void ShowOneDriveShortcutSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Unlike the other switches, this one also asks whether to restart the launcher,
            // passing a message specific to the OneDrive shortcut.
            LauncherSettings.UpdateHideOneDriveShortcutSetting(!this.showOneDriveShortcutSwitch.Checked);
            BaseUtilities.ShowConfirmationDialogForRestartingLauncher(MainActivity, Resource.String.confirmationDialog_restartLauncherMessage_oneDriveShortcutChange);
        }

        private void ShowFilesFooterSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideFilesFooterSetting(!this.showFilesFooterSwitch.Checked);
        }

        private void ShowFilesHeaderSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideFileListHeaderSetting(!this.showFilesHeaderSwitch.Checked);
        }

        private void ShowRibbonControlSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideFileExplorerRibbonSetting(!this.showRibbonControlSwitch.Checked);
        }

        private void UseSystemViewerForMediaFiles_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Stored as is, without inversion.
            LauncherSettings.UpdateUseSystemViewerForMediaFilesSetting(this.useSystemViewerForMediaFiles.Checked);
        }

        private async void OnRegisterNewOneDriveAccountClickAsync(object sender, EventArgs e)
        {
            // Asks the OneDrive service for a user token and then rebuilds the account row, so a
            // successful sign-in shows the account and swaps which button is visible.
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            await MainActivity.OneDriveService.GetTokenForUserAsync();
            await this.InitializeOneDriveAccountsListAsync();
        }

        private async void OnSignoutOneDriveAccountClickAsync(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            // Signs out and then refreshes, which clears the account row and shows the register
            // button again.
            await MainActivity.OneDriveService.SignOutUserAsync();
            await this.InitializeOneDriveAccountsListAsync();
        }

        /// <summary>
        /// Shows at most one account, the one the service returns as registered. The container is
        /// always emptied first, so repeated refreshes do not stack rows.
        /// </summary>
        private async Task InitializeOneDriveAccountsListAsync()
        {
            // The view can be disposed before or while the service call runs, so the flag is
            // checked both before the await and after it, before any child view is touched.
            if (isDisposed)
                return;

            IAccount oneDriveAccount = await MainActivity.OneDriveService.GetRegisteredOneDriveAccountAsync();

            if (isDisposed)
                return;

            // With an account, the row is rebuilt and only sign-out is shown. With null, the row
            // is cleared and only register is shown.
            if (oneDriveAccount != null)
            {
                LinearLayout oneDriveAccountContainer = FindViewById<LinearLayout>(Resource.Id.oneDriveAccount_container);
                oneDriveAccountContainer.RemoveAllViews();
                CreateViewAndAddToLayout(oneDriveAccount, oneDriveAccountContainer);
                this.registerNewOneDriveAccount.Visibility = ViewStates.Gone;
                this.signOutOneDriveAccount.Visibility = ViewStates.Visible;
            }
            else
            {
                FindViewById<LinearLayout>(Resource.Id.oneDriveAccount_container).RemoveAllViews();
                this.registerNewOneDriveAccount.Visibility = ViewStates.Visible;
                this.signOutOneDriveAccount.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Builds the account row with the account's Username as its description and the OneDrive
        /// icon string as its icon, then adds it to the container.
        /// </summary>
        private void CreateViewAndAddToLayout(IAccount oneDriveAccount, LinearLayout oneDriveAccountContainer)
        {
            // Overwrites the previous row reference; the container was emptied just before, in
            // InitializeOneDriveAccountsListAsync.
            this.oneDriveAccountView = new KeyboardSettingControl(MainActivity)
            {
                Description = oneDriveAccount.Username,
                ShortcutIcon = MainActivity.GetString(Resource.String.icon_microsoftOneDrive)
            };

            oneDriveAccountContainer.AddView(this.oneDriveAccountView);
        }

        protected override void Dispose(bool disposing)
        {
            // Managed teardown runs only when disposing is true. Handlers are detached before
            // their controls are disposed, so no handler can run against a disposed control.
            if (disposing)
            {
                Android.Util.Log.Debug(TAG, "Disposing");
                BaseUtilities.RemoveButtonHandlers(this.registerNewOneDriveAccount, OnRegisterNewOneDriveAccountClickAsync);
                BaseUtilities.RemoveButtonHandlers(this.signOutOneDriveAccount, OnSignoutOneDriveAccountClickAsync);
                BaseUtilities.RemoveButtonHandlers(this.increaseGridViewColumnCount, IncreaseGridViewColumnCountButton_Click);
                BaseUtilities.RemoveButtonHandlers(this.decreaseGridViewColumnCount, DecreaseGridViewColumnCountButton_Click);
                BaseUtilities.RemoveButtonHandlers(this.ftpSignIn, OnFtpSignInClickAsync);
                BaseUtilities.RemoveButtonHandlers(this.ftpSignOut, OnFtpSignOutClickAsync);
                this.showFtpShortcutSwitch.CheckedChange -= ShowFtpShortcutSwitch_CheckedChange;
                this.useSystemViewerForMediaFiles.CheckedChange -= UseSystemViewerForMediaFiles_CheckedChange;
                this.showRibbonControlSwitch.CheckedChange -= ShowRibbonControlSwitch_CheckedChange;
                this.showFilesHeaderSwitch.CheckedChange -= ShowFilesHeaderSwitch_CheckedChange;
                this.showFilesFooterSwitch.CheckedChange -= ShowFilesFooterSwitch_CheckedChange;
                this.showOneDriveShortcutSwitch.CheckedChange -= ShowOneDriveShortcutSwitch_CheckedChange;
                this.showCheckboxesSwitch.CheckedChange -= ShowCheckboxesSwitch_CheckedChange;
                this.showAudioShortcutSwitch.CheckedChange -= ShowAudioShortcutSwitch_CheckedChange;
                this.showImagesShortcutSwitch.CheckedChange -= ShowImagesShortcutSwitch_CheckedChange;
                this.showVideoShortcutSwitch.CheckedChange -= ShowVideoShortcutSwitch_CheckedChange;
                this.showDocumentsShortcutSwitch.CheckedChange -= ShowDocumentsShortcutSwitch_CheckedChange;
                this.showDownloadsShortcutSwitch.CheckedChange -= ShowDownloadsShortcutSwitch_CheckedChange;
                // The null-conditional calls skip any field that InitializeView did not assign.
                this.increaseGridViewColumnCount?.Dispose();
                this.decreaseGridViewColumnCount?.Dispose();
                this.registerNewOneDriveAccount?.Dispose();
                this.signOutOneDriveAccount?.Dispose();
                this.useSystemViewerForMediaFiles?.Dispose();
                this.showRibbonControlSwitch?.Dispose();
                this.showFilesHeaderSwitch?.Dispose();
                this.showFilesFooterSwitch?.Dispose();
                this.showOneDriveShortcutSwitch?.Dispose();
                this.showCheckboxesSwitch?.Dispose();
                this.showAudioShortcutSwitch?.Dispose();
                this.showImagesShortcutSwitch?.Dispose();
                this.showVideoShortcutSwitch?.Dispose();
                this.showDocumentsShortcutSwitch?.Dispose();
                this.showDownloadsShortcutSwitch?.Dispose();
                this.oneDriveAccountView?.Dispose();
                // Also disposes the layout's own control with the keyboardSettingControl id, which
                // is not held in a field.
                FindViewById<KeyboardSettingControl>(Resource.Id.keyboardSettingControl).Dispose();
                Android.Util.Log.Debug(TAG, "Disposed");
            }
            // Base disposal runs last, after this class has released its own controls.
            base.Dispose(disposing);
        }

        public override void OnViewClosed()
        {
            // Calling the base Dispose() still runs the Dispose(bool) override above through the
            // standard dispose pattern, so closing the panel detaches all handlers and releases
            // the controls.
            base.Dispose();
        }
    }
}
