/*
 * Presents the Start panel settings screen and writes each choice straight back to the launcher
 * settings objects. DrawViews inflates the layout into this view, and InitializeView then finds
 * every control, loads its current value from LauncherSettings or LauncherAgnosticSettings, and
 * attaches handlers. Each handler saves its new value, then refreshes any control whose visibility
 * or enabled state depends on it, such as the greeting controls, the small index font switch and
 * the size buttons. The view subscribes to LauncherStyleChanged while open, and OnViewClosed
 * unsubscribes it before Dispose detaches every handler and disposes the child views.
 */
#region

using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Java.Lang;
using Java.Util;
using Color = Android.Graphics.Color;
using Type = System.Type;

#endregion

namespace Com.TalmeRex.Launcher.WinX.Views
{
    /// <summary>
    /// The class is its own seek bar listener and editor action listener, so a single
    /// OnProgressChanged serves both seek bars and tells them apart by their Tag strings.
    /// </summary>
    public class PersonalizeStartPanelSettings : PersonalizeSettingsBase, SeekBar.IOnSeekBarChangeListener, TextView.IOnEditorActionListener
    {
        #region Private/Protected Members

        /// <summary>
        /// Log tag built from the class name, used by the Info and Debug messages below.
        /// </summary>
        private readonly static string TAG = "TalmeRexWinX_" + typeof(PersonalizeStartPanelSettings).Name;

        /// <summary>
        /// Stored as the Tag of the pinned columns seek bar and compared in OnProgressChanged to
        /// route its progress.
        /// </summary>
        private const string TiledAppColumnsSeekbarTag = "Tiled";

        /// <summary>
        /// Stored as the Tag of the recent apps seek bar; it must differ from
        /// TiledAppColumnsSeekbarTag or both bars would take the first branch.
        /// </summary>
        private const string RecentviewAppsCountBarTag = "Recent";

        private TextView tiledAppsColumnsCountView;

        private AppCompatSeekBar tiledAppsColumnsCountBar;

        private TextView recentViewAppsCountView;

        private AppCompatSeekBar recentviewAppsCountBar;

        /// <summary>
        /// Read from DeviceConstants in InitializeView. The seek bar runs from 0 to max minus min,
        /// and this bound plus the minimum turns progress back into a column count.
        /// </summary>
        private int pinnedAppsColumnsCountMax;

        /// <summary>
        /// Offset added to seek bar progress to give the column count, and subtracted when the
        /// saved count is shown on the bar.
        /// </summary>
        private int pinnedAppsColumnsCountMin;

        /// <summary>
        /// Because this minimum is 0, recent apps progress equals the count directly.
        /// </summary>
        private readonly int recentViewAppsCountMin = 0;

        /// <summary>
        /// With the minimum at 0, the recent apps bar gets Max 10, so counts from 0 to 10 can be
        /// chosen.
        /// </summary>
        private readonly int recentViewAppsCountMax = 10;

        /// <summary>
        /// Backing field for UserNameInEditMode; the setter also switches the views, so assign
        /// through the property.
        /// </summary>
        private bool userNameInEditMode;

        private IconizedSwitch showPinningAppsLabel;

        private IconizedSwitch showAppSearchViewSwitch;

        private IconizedButton resizeStartPannelButton;

        private IconizedSwitch showAppIndexSwitch;

        private IconizedSwitch makeAppIndexFontSmallSwitch;

        private IconizedSwitch lockTiledAppsSwitch;

        private IconizedSwitch showWin11RecentApps;

        private IconizedSwitch closeStartPanelOnAppOpenSwitch;

        private IconizedSwitch showUserProfileSwitch;

        private TextView iconSizeTextView;

        private IconizedButton startAppSizeDecrease;

        private IconizedButton startAppSizeIncrease;

        private IconizedButton startAppSizeReset;

        private IconizedButton startAppLabelSizeReset;

        private IconizedButton startAppLabelSizeDecrease;

        private IconizedButton startAppLabelSizeIncrease;

        private TextView startAppLabelSizeTextView;

        private TextView userNameTitle;

        private TextView userNameTextView;

        private EditText userNameEditText;
        
        private LinearLayout userProfileIconSettingLayout;

        private IconizedSwitch showAndroidSettingsButtonSwitch;

        private IconizedSwitch showSubscriptionButtonSwitch;

        private IconizedButton editUserNameButton;

        /// <summary>
        /// Switches between the read-only name label and the editable field, and turns the edit
        /// button into a submit button while editing. Setting it saves nothing; TryUpdateUserName
        /// does the saving before it sets this to false.
        /// </summary>
        public bool UserNameInEditMode
        {
            get => userNameInEditMode;

            set
            {
                userNameInEditMode = value;
                if (!userNameInEditMode)
                {
                    // Leaving edit mode always makes the label visible, so
                    // UpdateGreetingsControlsVisibility sets this only when the profile is shown.
                    userNameEditText.Visibility = ViewStates.Gone;
                    userNameTextView.Visibility = ViewStates.Visible;
                    editUserNameButton.ButtonText = MainActivity.GetString(Resource.String.quick_action_editQuickActions);
                    editUserNameButton.ButtonIcon = MainActivity.GetString(Resource.String.icon_edit);
                }
                else
                {
                    userNameEditText.Visibility = ViewStates.Visible;
                    userNameTextView.Visibility = ViewStates.Gone;
                    editUserNameButton.ButtonText = MainActivity.GetString(Resource.String.colorPickerEditColor_submit);
                    editUserNameButton.ButtonIcon = MainActivity.GetString(Resource.String.icon_submit);
                }
            }
        }

        #endregion

        #region Public and protected Methods

        public PersonalizeStartPanelSettings(Context context) : base(context) { }
        public PersonalizeStartPanelSettings(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public PersonalizeStartPanelSettings(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected PersonalizeStartPanelSettings(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Inflates the settings layout into this LinearLayout and makes it fill its parent
        /// vertically. InitializeView depends on this, because every FindViewById there searches
        /// the inflated children.
        /// </summary>
        protected override void DrawViews(Context context)
        {
            base.DrawViews(context);
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.personalize_start_panel_settings, this);
            LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            Orientation = Android.Widget.Orientation.Vertical;
        }

        /// <summary>
        /// Order matters here. Each switch gets Checked set before its CheckedChange handler is
        /// attached, and each seek bar gets Progress set before its listener is attached, so
        /// filling in saved values never fires a handler that would write them back.
        /// </summary>
        protected override void InitializeView()
        {
            Log.Info(TAG, "Inside InitializeView");

            userNameTitle = FindViewById<TextView>(Resource.Id.userProfileTitle);
            userNameTextView = FindViewById<TextView>(Resource.Id.userNameTextView);
            // The label and the edit field both start with the saved profile name, so entering
            // edit mode shows the current value.
            userNameTextView.Text = MainActivity.LauncherAgnosticSettings.UserProfileName;
            userNameEditText = FindViewById<EditText>(Resource.Id.userNameEditText);
            userNameEditText.Text = MainActivity.LauncherAgnosticSettings.UserProfileName;
            // The edit field uses the theme text colour as its background and the contrast colour
            // for its text, which is the reverse of normal labels, so it stands out while editing.
            userNameEditText.SetBackgroundColor(ThemeUtilities.MyTextColor);
            userNameEditText.SetTextColor(ThemeUtilities.MyTextContrastColor);
            userNameEditText.SetOnEditorActionListener(this);

            editUserNameButton = FindViewById<IconizedButton>(Resource.Id.editUserNameButton);
            BaseUtilities.ConfigureAsyncButtonHandlers(editUserNameButton, EditUserNameButton_Click);
            // Must come after the three name controls above are found, because the setter changes
            // their visibility and the button's text.
            UserNameInEditMode = false;

            // Must run before UpdateGreetingsControlsVisibility, which reads
            // userProfileIconSettingLayout.
            InitializeUserProfileIconSettingContorl();

            //start panel close option
            closeStartPanelOnAppOpenSwitch = FindViewById<IconizedSwitch>(Resource.Id.closeStartPanelOnAppOpenSwitch);
            closeStartPanelOnAppOpenSwitch.Checked = LauncherSettings.CloseStartPanelOnAppOpen;
            closeStartPanelOnAppOpenSwitch.CheckedChange += CloseStartPanelOnAppOpenSwitch_CheckedChange;

            //start panel user profile option
            showUserProfileSwitch = FindViewById<IconizedSwitch>(Resource.Id.showUserProfileSwitch);
            // Switches named show store their setting as the inverse hide flag, so Checked is the
            // negated value here and the handler negates again when saving.
            showUserProfileSwitch.Checked = !LauncherSettings.HideUserProfile;
            showUserProfileSwitch.CheckedChange += ShowUserProfileSwitch_CheckedChange;
            UpdateGreetingsControlsVisibility();

            //start panel SearchOnIndex option
            showAppSearchViewSwitch = FindViewById<IconizedSwitch>(Resource.Id.showSearchOnAppsIndexSwitch);
            showAppSearchViewSwitch.Checked = !LauncherSettings.HideAppSearchView;
            showAppSearchViewSwitch.CheckedChange += ShowAppSearchViewSwitch_CheckedChange;

            //show mini font of app label option
            makeAppIndexFontSmallSwitch = FindViewById<IconizedSwitch>(Resource.Id.makeAppIndexFontSmallSwitch);
            makeAppIndexFontSmallSwitch.Checked = LauncherSettings.MakeAppIndexFontSmall;
            makeAppIndexFontSmallSwitch.CheckedChange += MakeAppIndexFontSmallSwitch_CheckedChange;

            //start panel AppIndex option
            showAppIndexSwitch = FindViewById<IconizedSwitch>(Resource.Id.showAppsIndexSwitch);
            // Reads HideAppIndex from settings rather than from showAppIndexSwitch, so it can run
            // before that switch's Checked is set.
            UpdateVisibilityOfMakeAppIndexFontSmallSwitch(makeAppIndexFontSmallSwitch);
            showAppIndexSwitch.Checked = !LauncherSettings.HideAppIndex;
            showAppIndexSwitch.CheckedChange += ShowAppIndexSwitch_CheckedChange;

            //start panel RecentApps option
            showWin11RecentApps = FindViewById<IconizedSwitch>(Resource.Id.showRecentAppsSwitch);
            // The recent apps option is visible only in Windows 11 mode, but it is still loaded
            // and wired in either mode.
            showWin11RecentApps.Visibility = LauncherSettings.IsWindows11Mode ? ViewStates.Visible : ViewStates.Gone;
            showWin11RecentApps.Checked = !LauncherSettings.HideWin11RecentApps;
            showWin11RecentApps.CheckedChange += ShowWin11RecentApps_CheckedChange;

            //start panel LockTiledApps option
            lockTiledAppsSwitch = FindViewById<IconizedSwitch>(Resource.Id.lockTiledAppsSwitch);
            lockTiledAppsSwitch.Checked = LauncherSettings.LockTiledApps;
            lockTiledAppsSwitch.CheckedChange += LockTiledAppsSwitch_CheckedChange;

            //Show Android settings Button
            showAndroidSettingsButtonSwitch = FindViewById<IconizedSwitch>(Resource.Id.showAndroidSettingsButtonSwitch);
            showAndroidSettingsButtonSwitch.Checked = !LauncherSettings.HideAndroidSettingsButton;
            showAndroidSettingsButtonSwitch.CheckedChange += ShowAndroidSettingsButtonSwitch_CheckedChange;

            //Show open subscription Button
            showSubscriptionButtonSwitch = FindViewById<IconizedSwitch>(Resource.Id.showSubscriptionButtonSwitch);
            showSubscriptionButtonSwitch.Checked = !LauncherSettings.HideSubscriptionButtonOnStartPanel;
            showSubscriptionButtonSwitch.CheckedChange += ShowSubscriptionButtonSwitch_CheckedChange;

            // Both bounds must be read before the column seek bar's Max and Progress are computed
            // below.
            pinnedAppsColumnsCountMax = MainActivity.DeviceConstants.PinnedAppsColumnsCountMax;
            pinnedAppsColumnsCountMin = MainActivity.DeviceConstants.PinnedAppsColumnsCountMin;

            //start panel pinning apps label
            showPinningAppsLabel = FindViewById<IconizedSwitch>(Resource.Id.showTitleOnTileSwitch);
            showPinningAppsLabel.Checked = !LauncherSettings.HidePinnedAppsLabel;
            showPinningAppsLabel.CheckedChange += ShowPinningAppsLabel_CheckedChange;

            tiledAppsColumnsCountView = FindViewById<TextView>(Resource.Id.pinnedAppsColumnCountLabel);
            tiledAppsColumnsCountBar = FindViewById<AppCompatSeekBar>(Resource.Id.pinnedAppsColumnCountBar);
            tiledAppsColumnsCountBar.Tag = TiledAppColumnsSeekbarTag;
            // Worked example: if the minimum were 3, the maximum 8 and the saved count 5, the
            // label shows 5, Max becomes 5 and Progress becomes 2.
            SetPinnedAppsColumnsCount(LauncherSettings.TiledAppsColumnsCount);
            // Max is set before Progress so the progress value is placed within the bar's real
            // range.
            tiledAppsColumnsCountBar.Max = pinnedAppsColumnsCountMax - pinnedAppsColumnsCountMin;
            tiledAppsColumnsCountBar.Progress = LauncherSettings.TiledAppsColumnsCount - pinnedAppsColumnsCountMin;
            tiledAppsColumnsCountBar.SetOnSeekBarChangeListener(this);

            //start panel recent view apps count
            recentViewAppsCountView = FindViewById<TextView>(Resource.Id.recentViewAppsCountLabel);
            recentviewAppsCountBar = FindViewById<AppCompatSeekBar>(Resource.Id.recentViewAppsCountBar);
            recentviewAppsCountBar.Tag = RecentviewAppsCountBarTag;
            SetRecentViewAppsCount(LauncherSettings.RecentViewAppsCount);
            recentviewAppsCountBar.Max = recentViewAppsCountMax - recentViewAppsCountMin;
            recentviewAppsCountBar.Progress = LauncherSettings.RecentViewAppsCount - recentViewAppsCountMin;
            recentviewAppsCountBar.SetOnSeekBarChangeListener(this);

            //start panel resize option
            resizeStartPannelButton = FindViewById<IconizedButton>(Resource.Id.resetStartPanelConfig);
            BaseUtilities.ConfigureAsyncButtonHandlers(resizeStartPannelButton, ResizeStartPannelButton_Click);

            // Applies the current launcher style once at startup; the handler ignores its sender
            // and arguments, so nulls are passed.
            LauncherSettings_LauncherStyleChanged(null, null);
            // Subscribes to later style changes; OnViewClosed undoes this through
            // RegisterOrUnRegisterEvents(false).
            RegisterOrUnRegisterEvents(true);

            // Both size sections find and wire their own controls and set the buttons' starting
            // enabled state.
            InitializeAppSizeSettings();
            InitializeAppLabelSizeSettings();
        }

        /// <summary>
        /// Acts as a toggle. In view mode it opens the edit field with the label's text and shows
        /// the keyboard. In edit mode it tries to save, and hides the keyboard only if saving
        /// succeeded, so after an empty-name toast the user can keep typing.
        /// </summary>
        private async void EditUserNameButton_Click(object sender, System.EventArgs e)
        {
            // The press effect is awaited before the state change, so the visual feedback finishes
            // first.
            await BaseUtilities.ShowPressEffectAsync((View)sender);

            if (!UserNameInEditMode)
            {
                userNameEditText.Visibility = ViewStates.Visible;
                userNameTextView.Visibility = ViewStates.Gone;
                // Copies the label's current text so any unsaved text left from an earlier edit is
                // replaced.
                userNameEditText.Text = userNameTextView.Text;
                BaseUtilities.ShowSoftKeyboard(MainActivity, userNameEditText);
                // Set last; the setter repeats the visibility changes above and switches the
                // button to its submit text and icon.
                UserNameInEditMode = true;
            }
            else
            {
                if (TryUpdateUserName())
                {
                    BaseUtilities.HideSoftKeyboard(MainActivity, userNameEditText);
                }
            }
        }

        /// <summary>
        /// Builds an icon picker control for the profile icon, seeded with the saved icon and a
        /// default drawable, and adds it to the placeholder layout. Dispose removes and disposes it
        /// through DisposeAndRemoveChildren.
        /// </summary>
        private void InitializeUserProfileIconSettingContorl()
        {
            userProfileIconSettingLayout = FindViewById<LinearLayout>(Resource.Id.userProfileIconSettingLayout);
            IconChangeSettingData iconChangeSettingData = new IconChangeSettingData()
            {
                Id = 4,
                HeaderTextResource = Resource.String.text_header_setIcon_userProfile,
                DefaultIconResource = Resource.Drawable.default_user_profile_icon,
                CurrentImage = MainActivity.LauncherAgnosticSettings.UserProfileIcon,
                //A custom action function which needs to be perofrmed on icon change
                CallbackFunction = IconSelectionChangeCallBack,
                StartLauncher = false
            };
            IconChangeSettingControl iconChangeSettingControl = new IconChangeSettingControl(MainActivity);
            iconChangeSettingControl.Initialize(iconChangeSettingData);
            userProfileIconSettingLayout.AddView(iconChangeSettingControl);
        }

        /// <summary>
        /// Saves the chosen bitmap as the profile icon; controlId is not used because this screen
        /// creates only one picker.
        /// </summary>
        private void IconSelectionChangeCallBack(int controlId, Bitmap selectedBitmap)
        {
            MainActivity.LauncherAgnosticSettings.SetUserProfileIcon(selectedBitmap);
        }
        /// <summary>
        /// The enabled state and text are set before the handlers are attached, so the buttons
        /// start in the right state for the saved size.
        /// </summary>
        private void InitializeAppSizeSettings()
        {
            startAppSizeDecrease = FindViewById<IconizedButton>(Resource.Id.startAppSizeDecrease);
            startAppSizeIncrease = FindViewById<IconizedButton>(Resource.Id.startAppSizeIncrease);
            startAppSizeReset = FindViewById<IconizedButton>(Resource.Id.startAppSizeReset);
            iconSizeTextView = FindViewById<TextView>(Resource.Id.startIconSizeTextView);

            UpdateAppSizeButtonsVisibility();
            BaseUtilities.ConfigureAsyncButtonHandlers(startAppSizeIncrease, IncreaseAppSizeButton_Click);
            BaseUtilities.ConfigureAsyncButtonHandlers(startAppSizeDecrease, DecreaseAppSizeButton_Click);
            BaseUtilities.ConfigureAsyncButtonHandlers(startAppSizeReset, StartAppSizeReset_Click);
        }

        /// <summary>
        /// Hides or shows the name button, icon picker and title together according to
        /// HideUserProfile. The keyboard is always hidden. When the profile is shown, leaving edit
        /// mode discards any unsaved text in the edit field, and the label with the saved name
        /// stays visible.
        /// </summary>
        private void UpdateGreetingsControlsVisibility()
        {
            bool hideGreetingControls = MainActivity.LauncherSettings.HideUserProfile;
            editUserNameButton.Visibility = hideGreetingControls ? ViewStates.Gone : ViewStates.Visible;
            userProfileIconSettingLayout.Visibility = hideGreetingControls ? ViewStates.Gone : ViewStates.Visible;
            // The title copies the icon layout's visibility, which was set from the same flag on
            // the line above.
            userNameTitle.Visibility = userProfileIconSettingLayout.Visibility;
            BaseUtilities.HideSoftKeyboard(MainActivity, userNameEditText);
            if (hideGreetingControls)
            {
                userNameEditText.Visibility = ViewStates.Gone;
                userNameTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                UserNameInEditMode = false;
            }
        }
        /// <summary>
        /// Besides the text, sets which size buttons are enabled. Example: if the minimum were 40
        /// and the current size 40, decrease is disabled, increase stays enabled if 40 is below the
        /// maximum, and reset is enabled unless 40 is the default.
        /// </summary>
        private void UpdateAppSizeButtonsVisibility()
        {
            var currentAppSize = MainActivity.LauncherSettings.StartPanelAppSize;
            iconSizeTextView.Text = string.Format(Context.GetString(Resource.String.personalizeSettingsIconSizeText), currentAppSize);
            startAppSizeDecrease.Enabled = currentAppSize > MainActivity.DeviceConstants.AppMinSize;
            startAppSizeIncrease.Enabled = currentAppSize < MainActivity.DeviceConstants.AppMaxSize;
            startAppSizeReset.Enabled = currentAppSize != MainActivity.DeviceConstants.AppDefaultSize;
        }

        /// <summary>
        /// Nothing here clamps the new size; the lower bound is kept by
        /// UpdateAppSizeButtonsVisibility disabling this button once the size reaches AppMinSize.
        /// </summary>
        private void DecreaseAppSizeButton_Click(object sender, EventArgs e)
        {
            int newAppSize = MainActivity.LauncherSettings.StartPanelAppSize - MainActivity.DeviceConstants.AppSizeIncrement;

            MainActivity.LauncherSettings.SetStartPanelAppSize(newAppSize);

            // Refreshes the buttons from the stored setting, so the next click uses the saved
            // value.
            UpdateAppSizeButtonsVisibility();
        }

        /// <summary>
        /// Like the decrease handler, it relies on the increase button being disabled at AppMaxSize
        /// rather than checking here.
        /// </summary>
        private void IncreaseAppSizeButton_Click(object sender, System.EventArgs e)
        {
            int newAppSize = MainActivity.LauncherSettings.StartPanelAppSize + MainActivity.DeviceConstants.AppSizeIncrement;

            MainActivity.LauncherSettings.SetStartPanelAppSize(newAppSize);

            UpdateAppSizeButtonsVisibility();
        }

        /// <summary>
        /// Reset writes the device default; the refresh that follows disables the reset button
        /// because the size now equals the default.
        /// </summary>
        private void StartAppSizeReset_Click(object sender, System.EventArgs e)
        {
            int defaultAppSize = MainActivity.DeviceConstants.AppDefaultSize;
            MainActivity.LauncherSettings.SetStartPanelAppSize(defaultAppSize);
            UpdateAppSizeButtonsVisibility();
        }

        /// <summary>
        /// Same pattern as InitializeAppSizeSettings, but for label text size and its own bounds.
        /// </summary>
        private void InitializeAppLabelSizeSettings()
        {
            startAppLabelSizeDecrease = FindViewById<IconizedButton>(Resource.Id.startAppLabelSizeDecrease);
            startAppLabelSizeIncrease = FindViewById<IconizedButton>(Resource.Id.startAppLabelSizeIncrease);
            startAppLabelSizeReset = FindViewById<IconizedButton>(Resource.Id.startAppLabelSizeReset);

            startAppLabelSizeTextView = FindViewById<TextView>(Resource.Id.startAppLabelSizeTextView);
            UpdateAppLabelSizeButtonsVisibility();
            BaseUtilities.ConfigureAsyncButtonHandlers(startAppLabelSizeIncrease, IncreaseAppLabelSizeButton_Click);
            BaseUtilities.ConfigureAsyncButtonHandlers(startAppLabelSizeDecrease, DecreaseAppLabelSizeButton_Click);
            BaseUtilities.ConfigureAsyncButtonHandlers(startAppLabelSizeReset, StartAppLabelSizeReset_Click);
        }

        /// <summary>
        /// Label size steps by AppSizeIncrement too, the same step the icon size uses; only the
        /// bounds and default differ.
        /// </summary>
        private void DecreaseAppLabelSizeButton_Click(object sender, EventArgs e)
        {
            int newAppLabelSize = MainActivity.LauncherSettings.StartPanelAppLabelSize - MainActivity.DeviceConstants.AppSizeIncrement;
            MainActivity.LauncherSettings.SetStartPanelAppLabelSize(newAppLabelSize);
            UpdateAppLabelSizeButtonsVisibility();
        }

        private void IncreaseAppLabelSizeButton_Click(object sender, EventArgs e)
        {
            int newAppLabelSize = MainActivity.LauncherSettings.StartPanelAppLabelSize + MainActivity.DeviceConstants.AppSizeIncrement;
            MainActivity.LauncherSettings.SetStartPanelAppLabelSize(newAppLabelSize);
            UpdateAppLabelSizeButtonsVisibility();
        }

        private void StartAppLabelSizeReset_Click(object sender, System.EventArgs e)
        {
            int defaultAppLabelSize = MainActivity.DeviceConstants.AppLabelDefaultSize;
            MainActivity.LauncherSettings.SetStartPanelAppLabelSize(defaultAppLabelSize);
            UpdateAppLabelSizeButtonsVisibility();
        }

        /// <summary>
        /// Enables decrease above AppLabelMinSize, increase below AppLabelMaxSize, and reset
        /// whenever the size differs from AppLabelDefaultSize.
        /// </summary>
        private void UpdateAppLabelSizeButtonsVisibility()
        {
            var currentAppLabelSize = MainActivity.LauncherSettings.StartPanelAppLabelSize;
            startAppLabelSizeTextView.Text = string.Format(Context.GetString(Resource.String.personalizeSettingsIconLabelSizeText), currentAppLabelSize);
            startAppLabelSizeDecrease.Enabled = currentAppLabelSize > MainActivity.DeviceConstants.AppLabelMinSize;
            startAppLabelSizeIncrease.Enabled = currentAppLabelSize < MainActivity.DeviceConstants.AppLabelMaxSize;
            startAppLabelSizeReset.Enabled = currentAppLabelSize != MainActivity.DeviceConstants.AppLabelDefaultSize;
        }

        /// <summary>
        /// Opens the Start panel layout that matches the current mode and starts its resize flow,
        /// passing this button as the sender. The returned view is cast to
        /// WindowsStartViewLayoutBase, and the async resize call is not awaited.
        /// </summary>
        private void ResizeStartPannelButton_Click(object sender, EventArgs e)
        {
            var layoutToOpenId = MainActivity.LauncherSettings.IsWindows11Mode ? Resource.Id.authenticationButton : Resource.Id.windowsStartMenuViewLayout;

            var startPanelLayout = (WindowsStartViewLayoutBase)BaseUtilities.UpdateDynamicViewsVisibility(MainActivity, layoutToOpenId, out _, true);

            startPanelLayout.OnResizeButtonClickAsync(resizeStartPannelButton, null);
        }

        /// <summary>
        /// Saves the inverse of the switch, because the setting stores hide while the switch shows
        /// show.
        /// </summary>
        private void ShowPinningAppsLabel_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHidePinningAppsLabelSetting(!showPinningAppsLabel.Checked);
        }

        private void ShowSubscriptionButtonSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Handing off the switch itself lets the premium settings code read its state when
            // saving the setting.
            PersonalizePremiumSettings.UpdateHideSubscriptionButtonOnStartPanelSetting(MainActivity, showSubscriptionButtonSwitch);
        }

        private void ShowAndroidSettingsButtonSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideAndroidSettingsButtonSetting(!showAndroidSettingsButtonSwitch.Checked);
        }

        private void LockTiledAppsSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateLockTiledAppsSetting(lockTiledAppsSwitch.Checked);
        }

        /// <summary>
        /// The setting is saved first, because the visibility refresh reads HideAppIndex from
        /// settings and not from the switch.
        /// </summary>
        private void ShowAppIndexSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideAppIndexSetting(!showAppIndexSwitch.Checked);
            UpdateVisibilityOfMakeAppIndexFontSmallSwitch(makeAppIndexFontSmallSwitch);
        }

        private void ShowWin11RecentApps_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideWin11RecentAppsSetting(!showWin11RecentApps.Checked);
        }

        private void MakeAppIndexFontSmallSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateMakeAppIndexFontSmallSetting(makeAppIndexFontSmallSwitch.Checked);
        }

        private void CloseStartPanelOnAppOpenSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateCloseStartPanelOnAppOpenSetting(closeStartPanelOnAppOpenSwitch.Checked);
        }

        /// <summary>
        /// Saves the hide flag first, then updates the greeting controls, which read that saved
        /// flag.
        /// </summary>
        private void ShowUserProfileSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideUserProfileSetting(!showUserProfileSwitch.Checked);
            UpdateGreetingsControlsVisibility();
        }

        private void ShowAppSearchViewSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateHideAppSearchViewSetting(!showAppSearchViewSwitch.Checked);
        }

        /// <summary>
        /// The parameter hides the field of the same name, and visibility follows the stored
        /// HideAppIndex value rather than the switch.
        /// </summary>
        private void UpdateVisibilityOfMakeAppIndexFontSmallSwitch(IconizedSwitch makeAppIndexFontSmallSwitch)
        {
            makeAppIndexFontSmallSwitch.Visibility = MainActivity.LauncherSettings.HideAppIndex ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Updates only the label text; the seek bar position and the stored setting are handled by
        /// the callers.
        /// </summary>
        private void SetPinnedAppsColumnsCount(int columnsCount)
        {
            tiledAppsColumnsCountView.Text = string.Format(Context.GetString(Resource.String.winX_pinnedAppsColumnCount_label), columnsCount);
        }

        private void SetRecentViewAppsCount(int appsCount)
        {
            recentViewAppsCountView.Text = string.Format(Context.GetString(Resource.String.angled_recentApps_label), appsCount);
        }

        /// <summary>
        /// In Windows 11 mode the column count label and seek bar are hidden. This never sets them
        /// back to Visible, so they stay hidden until the view is rebuilt.
        /// </summary>
        private void LauncherSettings_LauncherStyleChanged(object sender, EventArgs e)
        {
            if (LauncherSettings.IsWindows11Mode)
            {
                tiledAppsColumnsCountView.Visibility = ViewStates.Gone;
                tiledAppsColumnsCountBar.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// true subscribes to LauncherStyleChanged and false unsubscribes; only that event is
        /// handled here.
        /// </summary>
        private void RegisterOrUnRegisterEvents(bool register)
        {
            if (register)
            {
                LauncherSettings.LauncherStyleChanged += LauncherSettings_LauncherStyleChanged;
            }
            else
            {
                LauncherSettings.LauncherStyleChanged -= LauncherSettings_LauncherStyleChanged;
            }
        }

        /// <summary>
        /// Unsubscribes from the settings event before Dispose(), so the settings object no longer
        /// holds a reference to this view.
        /// </summary>
        public override void OnViewClosed()
        {
            RegisterOrUnRegisterEvents(false);
            Dispose();
        }
        /// <summary>
        /// With disposing true, detaches every handler and listener attached in InitializeView,
        /// disposes the icon picker, then disposes the child controls, and finally lets the base
        /// class clean up. Removing a delegate that is not subscribed leaves a C# event unchanged,
        /// so repeated removals have no effect.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                closeStartPanelOnAppOpenSwitch.CheckedChange -= CloseStartPanelOnAppOpenSwitch_CheckedChange;
                showUserProfileSwitch.CheckedChange -= ShowUserProfileSwitch_CheckedChange;
                showAppSearchViewSwitch.CheckedChange -= ShowAppSearchViewSwitch_CheckedChange;
                makeAppIndexFontSmallSwitch.CheckedChange -= MakeAppIndexFontSmallSwitch_CheckedChange;
                showAppIndexSwitch.CheckedChange -= ShowAppIndexSwitch_CheckedChange;
                lockTiledAppsSwitch.CheckedChange -= LockTiledAppsSwitch_CheckedChange;
                showPinningAppsLabel.CheckedChange -= ShowPinningAppsLabel_CheckedChange;
                showAndroidSettingsButtonSwitch.CheckedChange -= ShowAndroidSettingsButtonSwitch_CheckedChange;
                showSubscriptionButtonSwitch.CheckedChange -= ShowSubscriptionButtonSwitch_CheckedChange;
                // Clearing the listeners stops the seek bars from calling back into this object
                // after it is disposed.
                tiledAppsColumnsCountBar.SetOnSeekBarChangeListener(null);
                recentviewAppsCountBar.SetOnSeekBarChangeListener(null);

                BaseUtilities.RemoveButtonHandlers(resizeStartPannelButton, ResizeStartPannelButton_Click);
                LauncherSettings.LauncherStyleChanged -= LauncherSettings_LauncherStyleChanged;
                showWin11RecentApps.CheckedChange -= ShowWin11RecentApps_CheckedChange;
                BaseUtilities.RemoveButtonHandlers(startAppSizeIncrease, IncreaseAppSizeButton_Click);
                BaseUtilities.RemoveButtonHandlers(startAppSizeDecrease, DecreaseAppSizeButton_Click);
                BaseUtilities.RemoveButtonHandlers(startAppSizeReset, StartAppSizeReset_Click);
                BaseUtilities.RemoveButtonHandlers(startAppLabelSizeIncrease, IncreaseAppLabelSizeButton_Click);
                BaseUtilities.RemoveButtonHandlers(startAppLabelSizeDecrease, DecreaseAppLabelSizeButton_Click);
                BaseUtilities.RemoveButtonHandlers(startAppLabelSizeReset, StartAppLabelSizeReset_Click);
                BaseUtilities.RemoveButtonHandlers(editUserNameButton, EditUserNameButton_Click);
                userProfileIconSettingLayout.DisposeAndRemoveChildren(false);


                showUserProfileSwitch.CheckedChange -= ShowUserProfileSwitch_CheckedChange;
                showUserProfileSwitch?.Dispose();
                startAppSizeIncrease?.Dispose();
                startAppSizeDecrease?.Dispose();
                editUserNameButton?.Dispose();
                startAppLabelSizeIncrease?.Dispose();
                startAppLabelSizeDecrease?.Dispose();
                startAppSizeReset?.Dispose();
                startAppLabelSizeReset?.Dispose();
                tiledAppsColumnsCountBar?.Dispose();
                recentviewAppsCountBar?.Dispose();
                showWin11RecentApps?.Dispose();
                showPinningAppsLabel?.Dispose();
                closeStartPanelOnAppOpenSwitch?.Dispose();
                showAppSearchViewSwitch?.Dispose();
                resizeStartPannelButton?.Dispose();
                showAppIndexSwitch?.Dispose();
                makeAppIndexFontSmallSwitch?.Dispose();
                lockTiledAppsSwitch?.Dispose();
                showAndroidSettingsButtonSwitch?.Dispose();
                showSubscriptionButtonSwitch?.Dispose();
                Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Implemented Interfaces
        #region TextView.IOnEditorActionListener

        /// <summary>
        /// Handles Done or Enter from the name field. It returns true, consuming the event, only
        /// when saving failed because the name was empty. After a successful save it returns false,
        /// so the default editor action still runs.
        /// </summary>
        bool TextView.IOnEditorActionListener.OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            return (actionId == ImeAction.Done || (e != null && (e.KeyCode == Keycode.Enter)))
                && !TryUpdateUserName();
        }

        /// <summary>
        /// Any non-empty text is accepted, including text that is only spaces. On success it saves
        /// the name, copies it to the label and leaves edit mode. On empty text it shows a toast,
        /// returns false and stays in edit mode.
        /// </summary>
        private bool TryUpdateUserName()
        {
            if (!string.IsNullOrEmpty(userNameEditText.Text))
            {
                MainActivity.LauncherAgnosticSettings.UpdateUserProfileNameSetting(userNameEditText.Text);
                userNameTextView.Text = userNameEditText.Text;
                UserNameInEditMode = false;
                return true;
            }

            BaseUtilities.ShowToast(MainActivity, Resource.String.errorMessage_userNameEmpty);
            return false;
        }
        #endregion

        #region SeekBar.IOnSeekBarChangeListener
        /// <summary>
        /// Saves on every progress change, including each step of a drag, and ignores fromUser.
        /// Example: with a column minimum of 3, progress 2 saves and shows 5 columns. A bar with
        /// any other tag falls through both branches.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            var tag = (string)seekBar.Tag;
            if (tag == TiledAppColumnsSeekbarTag)
            {
                var newCount = progress + pinnedAppsColumnsCountMin;
                LauncherSettings.SetPinnedAppsColumnsCount(newCount);
                SetPinnedAppsColumnsCount(newCount);
            }
            else if (tag == RecentviewAppsCountBarTag)
            {
                var newCount = progress + recentViewAppsCountMin;
                LauncherSettings.SetRecentViewAppsCount(newCount);
                SetRecentViewAppsCount(newCount);
            }
        }

        /// <summary>
        /// Nothing is needed when a drag starts, because values are saved as progress changes.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnStartTrackingTouch(SeekBar seekBar)
        {
        }

        /// <summary>
        /// Nothing is needed when a drag ends; the final value was already saved in
        /// OnProgressChanged.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnStopTrackingTouch(SeekBar seekBar)
        {
        }
        #endregion
        #endregion
    }
}
