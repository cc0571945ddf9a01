/*
 * Builds the theme page of the launcher's personalization settings. It inflates a layout and fills
 * a transparency seek bar, switches, two radio groups and a column of color and icon picker rows
 * from LauncherSettings. Each user change is written straight back through LauncherSettings
 * setters, while launcher style and color scheme changes go to PersonalizePremiumSettings together
 * with the radio buttons. A LauncherStyleChanged subscription keeps the tile color row and its
 * switch in step with Windows 11 mode. OnViewClosed drops that subscription before Dispose
 * detaches every handler and releases the child controls.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;
using System.Collections.Generic;
using System.Text;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class PersonalizeThemeSettings : PersonalizeSettingsBase, SeekBar.IOnSeekBarChangeListener
    {
        /// <summary>
        /// Log tag made of a fixed prefix plus the class name, shared by the Info and Debug
        /// messages below.
        /// </summary>
        static readonly string TAG = "TalmeRexWinX_" + typeof(PersonalizeThemeSettings).Name;

        /// <summary>
        /// Ids given to the three color picker rows; ColorSelectionChangeCallBack switches on them,
        /// and the tile color row is found again by its DataId.
        /// </summary>
        const int ThemeColorSettingsId = 1;
        const int TileColorSettingsId = 2;
        const int BadgeColorSettingsId = 3;

        LinearLayout colorSettingsLayout;
        List<IconChangeSettingData> iconChangeSettingDataList;
        TextView transarencyScoreView;
        AppCompatSeekBar transparencyBar;
        List<ColorSettingData> colorSettingsDataList;

        RadioButton colorSchemeRadioSystemMode;
        RadioButton colorSchemeRadioDarkMode;
        RadioButton colorSchemeRadioLightMode;

        RadioButton radioWin10ModernStyle;
        RadioButton radioWin11Style;
        RadioButton radioWin10ClssicStyle;

        IconizedSwitch showTilesInThemeColorSwitch;
        IconizedSwitch takeThemeColorFromWallpaperSwitch;

        IconizedSwitch superDarkModeSwitch;

        public PersonalizeThemeSettings(Context context) : base(context)
        {
        }

        public PersonalizeThemeSettings(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PersonalizeThemeSettings(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected PersonalizeThemeSettings(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Runs the base drawing first, then inflates the theme layout into this view, which makes
        /// it the root. Every FindViewById in InitializeView depends on that inflated layout.
        /// </summary>
        protected override void DrawViews(Context context)
        {
            base.DrawViews(context);

            var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            layoutInflater.Inflate(Resource.Layout.personalize_theme_settings, this);

            // The page fills its parent and stacks the inflated content vertically.
            LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            Orientation = Android.Widget.Orientation.Vertical;
        }

        /// <summary>
        /// Reads each stored setting into its control before attaching that control's handler. The
        /// initial assignments therefore do not trigger a write back to LauncherSettings.
        /// </summary>
        protected override void InitializeView()
        {
            Android.Util.Log.Info(TAG, "Inside InitializeView");
            transarencyScoreView = FindViewById<TextView>(Resource.Id.personalizeTransparencyStatusView);
            transparencyBar = FindViewById<AppCompatSeekBar>(Resource.Id.personalizeTransparencySeekBar);

            // The label is filled by hand because the listener is attached only after Progress is
            // set, so that assignment does not reach OnProgressChanged.
            SetTransparency(LauncherSettings.TransparencyPercentage);
            transparencyBar.Progress = LauncherSettings.TransparencyPercentage;
            transparencyBar.SetOnSeekBarChangeListener(this);

            showTilesInThemeColorSwitch = FindViewById<IconizedSwitch>(Resource.Id.showTileColorSwitch);
            // The switch shows the opposite of the stored flag, so a checked switch means
            // DoNotShowTilesInThemeColor is false.
            showTilesInThemeColorSwitch.Checked = !LauncherSettings.DoNotShowTilesInThemeColor;
            showTilesInThemeColorSwitch.CheckedChange += ShowTilesInThemeColorSwitch_CheckedChange;
            // The option is hidden in Windows 11 mode; LauncherSettings_LauncherStyleChanged
            // repeats this check when the style changes later.
            showTilesInThemeColorSwitch.Visibility = LauncherSettings.IsWindows11Mode ? ViewStates.Gone : ViewStates.Visible;

            takeThemeColorFromWallpaperSwitch = FindViewById<IconizedSwitch>(Resource.Id.takeWallPaperColorSwitch);
            takeThemeColorFromWallpaperSwitch.Checked = LauncherSettings.TakeWallpaperTheme;
            takeThemeColorFromWallpaperSwitch.CheckedChange += TakeThemeColorFromWallpaperSwitch_CheckedChange;

            InitializeWin10StyleRadioButtons();

            InitializeDarknessModeRadioButtons();

            // Color rows are added before the icon rows, and both go into the same layout, so the
            // color pickers appear first.
            InitializeColorSettingsControls();

            InitializeImageChangeSettingsControls();

            // Subscribed last because the handler uses showTilesInThemeColorSwitch and
            // colorSettingsLayout, which exist only after the steps above.
            RegisterOrUnRegisterEvents(true);
        }

        private void TakeThemeColorFromWallpaperSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateTakeWallpaperThemeSetting(takeThemeColorFromWallpaperSwitch.Checked);
        }

        /// <summary>
        /// Checks the radio button matching the stored LauncherStyle, then applies that state once
        /// with null arguments before the click handlers are attached. If the stored style matches
        /// none of the three cases, no button is checked by this method.
        /// </summary>
        public void InitializeWin10StyleRadioButtons()
        {
            radioWin10ClssicStyle = (RadioButton)FindViewById<RadioButton>(Resource.Id.radioClassicWin10Style);
            radioWin10ModernStyle = (RadioButton)FindViewById<RadioButton>(Resource.Id.radioModernWin10Style);
            radioWin11Style = (RadioButton)FindViewById<RadioButton>(Resource.Id.radioWin11Style);

            radioWin10ClssicStyle.SetTextColor(ThemeUtilities.MyTextColor);
            radioWin10ModernStyle.SetTextColor(ThemeUtilities.MyTextColor);
            radioWin11Style.SetTextColor(ThemeUtilities.MyTextColor);


            switch (LauncherSettings.LauncherStyle)
            {
                case LauncherStyle.Classic:
                    radioWin10ClssicStyle.Checked = true;
                    break;

                case LauncherStyle.Modern:
                    radioWin10ModernStyle.Checked = true;
                    break;

                case LauncherStyle.Win11:
                    radioWin11Style.Checked = true;
                    break;
            }
            // With a null sender no button is forced on, and a null e makes the last argument of
            // LauncherThemeStyleUpdate false. That marks this call as the initial sync rather than
            // a click.
            OnWindowsStyleRadioButtonClicked(null, null);

            BaseUtilities.ConfigureAsyncButtonHandlers(radioWin10ClssicStyle, OnWindowsStyleRadioButtonClicked);
            BaseUtilities.ConfigureAsyncButtonHandlers(radioWin10ModernStyle, OnWindowsStyleRadioButtonClicked);
            BaseUtilities.ConfigureAsyncButtonHandlers(radioWin11Style, OnWindowsStyleRadioButtonClicked);
        }

        /// <summary>
        /// Works the same way as the style group: it checks the button matching the stored
        /// ColorScheme, syncs once with null arguments, then attaches the click handlers. It also
        /// sets up the super dark mode switch.
        /// </summary>
        private void InitializeDarknessModeRadioButtons()
        {
            colorSchemeRadioDarkMode = (RadioButton)FindViewById<RadioButton>(Resource.Id.colorSchemeRadioDarkMode);
            colorSchemeRadioLightMode = (RadioButton)FindViewById<RadioButton>(Resource.Id.colorSchemeRadioLightMode);
            colorSchemeRadioSystemMode = (RadioButton)FindViewById<RadioButton>(Resource.Id.colorSchemeRadioSystemMode);

            colorSchemeRadioDarkMode.SetTextColor(ThemeUtilities.MyTextColor);
            colorSchemeRadioLightMode.SetTextColor(ThemeUtilities.MyTextColor);
            colorSchemeRadioSystemMode.SetTextColor(ThemeUtilities.MyTextColor);

            switch(LauncherSettings.ColorScheme)
            {
                case ColorScheme.Dark:
                    colorSchemeRadioDarkMode.Checked = true;
                    break;

                case ColorScheme.Light:
                    colorSchemeRadioLightMode.Checked = true;
                    break;

                case ColorScheme.System:
                    colorSchemeRadioSystemMode.Checked = true;
                    break;
            }
            OnColorSchemeRadioButtonClicked(null, null);

            BaseUtilities.ConfigureAsyncButtonHandlers(colorSchemeRadioDarkMode, OnColorSchemeRadioButtonClicked);
            BaseUtilities.ConfigureAsyncButtonHandlers(colorSchemeRadioLightMode, OnColorSchemeRadioButtonClicked);
            BaseUtilities.ConfigureAsyncButtonHandlers(colorSchemeRadioSystemMode, OnColorSchemeRadioButtonClicked);

            superDarkModeSwitch = FindViewById<IconizedSwitch>(Resource.Id.superDarkModeSwitch);
            superDarkModeSwitch.Checked = LauncherSettings.SuperDarkMode;
            superDarkModeSwitch.CheckedChange += SuperDarkModeSwitch_CheckedChange;
        }

        private void SuperDarkModeSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // The switch itself is passed along, so the update call can read its Checked state.
            PersonalizePremiumSettings.SuperDarkModeSettingUpdate(MainActivity, superDarkModeSwitch);
        }

        /// <summary>
        /// Also called with null arguments from LauncherSettings_LauncherStyleChanged. It stores
        /// the inverted switch state and then scans the layout for the tile color row. Children
        /// that are not a ColorSettingControl, such as the icon rows, fail the as-cast and are
        /// skipped. The loop stops at the first row whose DataId is TileColorSettingsId.
        /// </summary>
        private void ShowTilesInThemeColorSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateDoNotShowTilesInThemeColorSetting(!showTilesInThemeColorSwitch.Checked);

            var count = colorSettingsLayout.ChildCount;
            for (int i = 0; i < count; i++)
            {
                var child = colorSettingsLayout.GetChildAt(i);
                if (child as ColorSettingControl != null && (child as ColorSettingControl).DataId == TileColorSettingsId)
                {
                    UpdateVisibilityOfTileColorControl(child as ColorSettingControl);
                    break;
                }
            }
        }

        /// <summary>
        /// The tile color row is shown only when tiles are not drawn in the theme color and the
        /// launcher is not in Windows 11 mode. For example, DoNotShowTilesInThemeColor true with
        /// Windows 11 mode off gives Visible, and either flag flipped gives Gone.
        /// </summary>
        private void UpdateVisibilityOfTileColorControl(ColorSettingControl TileColorControl)
        {
            TileColorControl.Visibility = LauncherSettings.DoNotShowTilesInThemeColor && !LauncherSettings.IsWindows11Mode ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Creates one ColorSettingControl per entry, each seeded with its palette and currently
        /// stored color. The tile row's visibility is set as soon as it is added, so it starts
        /// hidden when the rules in UpdateVisibilityOfTileColorControl call for it.
        /// </summary>
        private void InitializeColorSettingsControls()
        {
            colorSettingsLayout = FindViewById<LinearLayout>(Resource.Id.layoutColorSettings);

            // All three entries share ColorSelectionChangeCallBack, which tells them apart by the
            // Id stored here.
            colorSettingsDataList = new List<ColorSettingData>{ new ColorSettingData
                    {
                        Id = ThemeColorSettingsId,
                        HeaderTextResource = Resource.String.PersonalizeThemeSettings_DarknessUI,
                        InitialColorList = PersonalizeSettingsData.ThemeColors,
                        SelectedColor = LauncherSettings.ThemeColor,
                        CallbackFunction = ColorSelectionChangeCallBack,
                    },
                    new ColorSettingData
                    {
                        Id = TileColorSettingsId,
                        HeaderTextResource = Resource.String.PersonalizeThemeSettings_TileColor,
                        InitialColorList = PersonalizeSettingsData.TileColors,
                        SelectedColor = LauncherSettings.TilesColor,
                        CallbackFunction = ColorSelectionChangeCallBack,
                    },
                    new ColorSettingData
                    {
                        Id = BadgeColorSettingsId,
                        HeaderTextResource = Resource.String.PersonalizeThemeSettings_Badge,
                        InitialColorList = PersonalizeSettingsData.BadgeColors,
                        SelectedColor = LauncherSettings.BadgeColor,
                        CallbackFunction = ColorSelectionChangeCallBack,
                    },
                };

            foreach(var colorSetting in colorSettingsDataList)
            {
                var settingsView = new ColorSettingControl(MainActivity);
                settingsView.Initialize(colorSetting);
                colorSettingsLayout.AddView(settingsView);

                if(colorSetting.Id == TileColorSettingsId)
                {
                    UpdateVisibilityOfTileColorControl(settingsView);
                }
            }
        }

        /// <summary>
        /// Looks up the same layout again and appends one IconChangeSettingControl per entry, after
        /// the color rows already in it.
        /// </summary>
        private void InitializeImageChangeSettingsControls()
        {
            colorSettingsLayout = FindViewById<LinearLayout>(Resource.Id.layoutColorSettings);

            iconChangeSettingDataList = new List<IconChangeSettingData>
            {
                new IconChangeSettingData
                {
                    // The literal ids 1 to 3 must match the cases in IconSelectionChangeCallBack.
                    // They share values with the color ids but go to a different callback.
                    Id = 1,
                    HeaderTextResource = Resource.String.PersonalizeThemeSettings_StartButtonIcon,
                    DefaultIconResource = Resource.Drawable.windows_logo_white_icon,
                    CurrentImage = MainActivity.LauncherSettings.WindowsStartButtonIcon,
                    CallbackFunction = IconSelectionChangeCallBack,
                    StartLauncher = false
                },
                new IconChangeSettingData
                {
                    Id = 2,
                    HeaderTextResource = Resource.String.PersonalizeThemeSettings_FolderIcon,
                    DefaultIconResource = Resource.Drawable.full_folder_icon,
                    CurrentImage = MainActivity.LauncherSettings.FolderFullIcon,
                    CallbackFunction = IconSelectionChangeCallBack,
                    StartLauncher = true
                },
                new IconChangeSettingData
                {
                    Id = 3,
                    HeaderTextResource = Resource.String.PersonalizeThemeSettings_LockedFolderIcon,
                    DefaultIconResource = Resource.Drawable.full_lock_icon,
                    CurrentImage = MainActivity.LauncherSettings.LockedFolderFullIcon,
                    CallbackFunction = IconSelectionChangeCallBack,
                    StartLauncher = true
                }
            };

            // The loop variable is named colorSetting, but each item here is icon data.
            foreach (var colorSetting in iconChangeSettingDataList)
            {
                var settingsView = new IconChangeSettingControl(MainActivity);
                settingsView.Initialize(colorSetting);
                colorSettingsLayout.AddView(settingsView);
            }
        }

        /// <summary>
        /// Routes a picked color to the setter for the row that sent it. Picking a theme color
        /// first turns off the take-theme-from-wallpaper setting, so the manual choice is not
        /// replaced by the wallpaper's color. The theme color is stored together with the current
        /// UTC time. An id outside the three constants is ignored.
        /// </summary>
        private void ColorSelectionChangeCallBack(int controlId, string selectedColor)
        {
            switch(controlId)
            {
                case ThemeColorSettingsId:
                    LauncherSettings.UpdateTakeWallpaperThemeSetting(false);
                    LauncherSettings.SetThemeColorSetting(selectedColor, DateTime.UtcNow);
                    break;

                case TileColorSettingsId:
                    LauncherSettings.SetTilesColorSetting(selectedColor);
                    break;

                case BadgeColorSettingsId:
                    LauncherSettings.SetBadgeColorSetting(selectedColor);
                    break;
            }
        }

        /// <summary>
        /// Stores the chosen bitmap for the start button, full folder, or locked folder icon
        /// according to the row id. Any other id is ignored.
        /// </summary>
        private void IconSelectionChangeCallBack(int controlId, Bitmap selectedBitmap)
        {
            switch (controlId)
            {
                case 1:
                    LauncherSettings.SetWindowsStartButtonIcon(selectedBitmap);
                    break;

                case 2:
                    LauncherSettings.SetFolderFullIcon(selectedBitmap);
                    break;

                case 3:
                    LauncherSettings.SetLockedFolderFullIcon(selectedBitmap);
                    break;
            }
        }

        /// <summary>
        /// On a click the sender is forced to checked before the current state of all three buttons
        /// is handed to LauncherThemeStyleUpdate. The last argument is e != null, which is false
        /// for the initial sync call made with null arguments.
        /// </summary>
        private void OnWindowsStyleRadioButtonClicked(object sender, EventArgs e)
        {
            if(sender != null)
            {
                (sender as RadioButton).Checked = true;
            }

            PersonalizePremiumSettings.LauncherThemeStyleUpdate(MainActivity, radioWin10ClssicStyle, radioWin10ModernStyle, radioWin11Style, e != null);
        }

        /// <summary>
        /// Follows the same pattern as the style handler, but for the dark, light and system color
        /// scheme buttons, passing e != null in the same way.
        /// </summary>
        private void OnColorSchemeRadioButtonClicked(object sender, EventArgs e)
        {
            if (sender != null)
            {
                (sender as RadioButton).Checked = true;
            }

            PersonalizePremiumSettings.LauncheColorSchemeUpdate(MainActivity, colorSchemeRadioDarkMode, colorSchemeRadioLightMode, colorSchemeRadioSystemMode, e != null);
        }

        /// <summary>
        /// Runs when LauncherSettings reports a style change. It hides or shows the tile switch for
        /// Windows 11 mode and reuses the switch handler with null arguments, so the tile color
        /// row's visibility is recomputed. That reuse also stores the switch's current state again.
        /// </summary>
        private void LauncherSettings_LauncherStyleChanged(object sender, EventArgs e)
        {
            showTilesInThemeColorSwitch.Visibility = LauncherSettings.IsWindows11Mode ? ViewStates.Gone : ViewStates.Visible;
            ShowTilesInThemeColorSwitch_CheckedChange(null, null);
        }

        private void SetTransparency(int transparencyPercentage)
        {
            // The localized status string is filled in with the percentage as the single format
            // argument; for example, 40 becomes the value shown in its placeholder.
            transarencyScoreView.Text = string.Format(Context.GetString(Resource.String.PersonalizeThemeSettings_TransparencyStatus), transparencyPercentage);
        }

        /// <summary>
        /// Adds or removes the LauncherStyleChanged handler on the shared LauncherSettings object.
        /// It is called with true at the end of InitializeView and with false when the view is
        /// closed.
        /// </summary>
        private void RegisterOrUnRegisterEvents(bool register)
        {
            if(register)
            {
                MainActivity.LauncherSettings.LauncherStyleChanged += LauncherSettings_LauncherStyleChanged;
            }
            else
            {
                MainActivity.LauncherSettings.LauncherStyleChanged -= LauncherSettings_LauncherStyleChanged;
            }
        }

        /// <summary>
        /// Unsubscribes from the shared settings event first, so the closed view stops receiving
        /// style changes, then disposes itself.
        /// </summary>
        public override void OnViewClosed()
        {
            RegisterOrUnRegisterEvents(false);
            Dispose();
        }

        /// <summary>
        /// Detaches every handler attached during initialization before the controls themselves are
        /// disposed. LauncherStyleChanged is removed again here too, and removing a handler that is
        /// no longer attached does nothing in C#.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                transparencyBar.SetOnSeekBarChangeListener(null);
                showTilesInThemeColorSwitch.CheckedChange -= ShowTilesInThemeColorSwitch_CheckedChange;
                takeThemeColorFromWallpaperSwitch.CheckedChange -= TakeThemeColorFromWallpaperSwitch_CheckedChange;

                BaseUtilities.RemoveButtonHandlers(radioWin10ClssicStyle, OnWindowsStyleRadioButtonClicked);
                BaseUtilities.RemoveButtonHandlers(radioWin10ModernStyle, OnWindowsStyleRadioButtonClicked);
                BaseUtilities.RemoveButtonHandlers(radioWin11Style, OnWindowsStyleRadioButtonClicked);

                BaseUtilities.RemoveButtonHandlers(colorSchemeRadioDarkMode, OnColorSchemeRadioButtonClicked);
                BaseUtilities.RemoveButtonHandlers(colorSchemeRadioLightMode, OnColorSchemeRadioButtonClicked);
                BaseUtilities.RemoveButtonHandlers(colorSchemeRadioSystemMode, OnColorSchemeRadioButtonClicked);

                superDarkModeSwitch.CheckedChange -= SuperDarkModeSwitch_CheckedChange;
                MainActivity.LauncherSettings.LauncherStyleChanged -= LauncherSettings_LauncherStyleChanged;

                // The two keyboard setting controls are looked up in the inflated layout and
                // disposed directly.
                FindViewById<KeyboardSettingControl>(Resource.Id.layoutKeyboardSetting).Dispose();
                FindViewById<KeyboardSettingControl>(Resource.Id.layoutKeyboardSettingRight).Dispose();

                // Releases the color and icon rows that were added to this layout during
                // initialization.
                colorSettingsLayout.DisposeAndRemoveChildren(false);

                showTilesInThemeColorSwitch?.Dispose();
                takeThemeColorFromWallpaperSwitch?.Dispose();
                superDarkModeSwitch?.Dispose();
                transparencyBar?.Dispose();

                Log.Debug(TAG, "Disposed");
            }

            // The base disposal runs in both the disposing and finalizer paths.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stores the new progress and then displays the value read back from LauncherSettings, so
        /// the label shows what was stored. The fromUser flag is not checked, so a progress change
        /// made in code after the listener is attached is stored as well.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            LauncherSettings.SetTransparency(progress);
            SetTransparency(LauncherSettings.TransparencyPercentage);
        }

        /// <summary>
        /// Only progress changes matter, so the start and stop tracking callbacks have no work.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnStartTrackingTouch(SeekBar seekBar)
        {
        }

        void SeekBar.IOnSeekBarChangeListener.OnStopTrackingTouch(SeekBar seekBar)
        {
        }
    }
}
