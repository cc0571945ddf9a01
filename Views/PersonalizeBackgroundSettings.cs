/*
 * A settings panel that lets the user choose the desktop background source (the bundled
 * wallpapers, a solid colour, the system wallpaper or the Bing wallpaper) and its options, saving
 * each change straight into the shared LauncherSettings. The base constructors call DrawViews,
 * which inflates the layout into this view. Initialize then runs InitializeView, which looks up
 * the children, loads the current settings into them and attaches handlers; this has to come after
 * inflation because every FindViewById call depends on it. OnRadioButtonClicked switches the
 * visible option container and saves the choice only when it gets event args. OnViewClosed drops
 * the BingWallpaperChanged subscription and disposes, and Dispose detaches the handlers.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    /// <summary>
    /// The class is its own seek bar listener, so SetOnSeekBarChangeListener(this) sends timer bar
    /// changes to the explicit interface methods at the end of the class.
    /// </summary>
    public class PersonalizeBackgroundSettings : PersonalizeSettingsBase, SeekBar.IOnSeekBarChangeListener
    {
        private RadioButton radioWinXWallpaper;
        private RadioButton radioColor;
        private RadioButton radioSystemWallpaper;
        private RadioButton radioBingWallpaper;
        private LinearLayout winXWallpapersContainer;
        private LinearLayout bingWallpapersContainer;
        private ColorSettingControl desktopColorSettingControl;
        private TextView slideshowTimerHoursLabel;
        private AppCompatSeekBar slideshowTimerHoursBar;
        private IconizedSwitch startSlideshowSwitch;
        private IconizedSwitch alignWallpaperAspectRatioSwitch;
        private IconizedSwitch changeBingWallpaperDailySwitch;
        /// <summary>
        /// The thumbnail whose position matched WinXWallpaperIndex when the list was built. It
        /// stays null if no thumbnail matched, and it is shown as selected only while the slideshow
        /// is off.
        /// </summary>
        private ThumbnailImageControl selectedWallpaperThumbnailView;
        private IconizedSwitch debugWallpaperSettingSwitch;
        private TextView bingWallPaperTitle;
        private TextView bingWallPaperCopyright;
        private TextView bingWallpaperChangeTimeLabel;
        private IconizedSwitch useHighResolutoinBingImageSwitch;
        private IconizedButton selectWallpaperButton;
        private IconizedButton configureWallpaperButton;
        private static readonly string TAG = "TalmeRexWinX_" + nameof(PersonalizeBackgroundSettings);

        public PersonalizeBackgroundSettings(Context context) : base(context)
        {
        }

        public PersonalizeBackgroundSettings(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PersonalizeBackgroundSettings(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// This constructor reaches the base JNI constructor, which does not call DrawViews, so no
        /// layout is inflated on this path.
        /// </summary>
        protected PersonalizeBackgroundSettings(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The base call sets MainActivity and LauncherSettings. Passing this as the root attaches
        /// the inflated children to this view, which is what lets the later FindViewById calls find
        /// them.
        /// </summary>
        protected override void DrawViews(Context context)
        {
            base.DrawViews(context);
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.PersonalizeBackgroundSettings_Component, this);
            LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            Orientation = Orientation.Vertical;
        }

        /// <summary>
        /// The radio buttons and containers are looked up before OnRadioButtonClicked is called,
        /// because that method reads all of them.
        /// </summary>
        protected override void InitializeView()
        {
            Android.Util.Log.Info(TAG, $"Inside {nameof(InitializeView)}");

            //DesktopBackgroundType
            radioWinXWallpaper = FindViewById<RadioButton>(Resource.Id.radio_wallpaper);
            radioColor = FindViewById<RadioButton>(Resource.Id.radio_colour);
            radioSystemWallpaper = FindViewById<RadioButton>(Resource.Id.radio_system_wallpaper);
            radioBingWallpaper = FindViewById<RadioButton>(Resource.Id.radio_bing_wallpaper);

            radioWinXWallpaper.SetTextColor(ThemeUtilities.MyTextColor);
            radioSystemWallpaper.SetTextColor(ThemeUtilities.MyTextColor);
            radioBingWallpaper.SetTextColor(ThemeUtilities.MyTextColor);
            radioColor.SetTextColor(ThemeUtilities.MyTextColor);

            //DebugWallpaperIssue
            debugWallpaperSettingSwitch = FindViewById<IconizedSwitch>(Resource.Id.debug_wallpaper_setting_switch);
            debugWallpaperSettingSwitch.Checked = LauncherSettings.DebugWallpaperIssue;
            debugWallpaperSettingSwitch.CheckedChange += DebugWallpaperSettingSwitch_CheckedChange;

            //DontAlignWallpaperAspectRatio
            alignWallpaperAspectRatioSwitch = FindViewById<IconizedSwitch>(Resource.Id.align_wallpaper_aspect_ratio_switch);
            // The setting stores the negative ("don't align") while the switch shows the positive,
            // so the value is inverted here and again in the switch handler.
            alignWallpaperAspectRatioSwitch.Checked = !LauncherSettings.DontAlignWallpaperAspectRatio;
            alignWallpaperAspectRatioSwitch.CheckedChange += AlignWallpaperAspectRatioSwitch_CheckedChange;

            //UseHighResolutoinBingImage
            useHighResolutoinBingImageSwitch = FindViewById<IconizedSwitch>(Resource.Id.use_high_resolutoin_bing_image_switch);
            useHighResolutoinBingImageSwitch.Checked = MainActivity.LauncherSettings.UseHighResolutoinBingImage;
            useHighResolutoinBingImageSwitch.CheckedChange += UseHighResolutoinBingImageSwitch_CheckedChange;

            //ChangeBingWallpaperDaily
            changeBingWallpaperDailySwitch = FindViewById<IconizedSwitch>(Resource.Id.change_bing_wallpaper_daily_switch);
            changeBingWallpaperDailySwitch.Checked = MainActivity.LauncherSettings.ChangeBingWallpaperDaily;
            changeBingWallpaperDailySwitch.CheckedChange += ChangeBingWallpaperDailySwitch_CheckedChange;
            
            bingWallPaperTitle = FindViewById<TextView>(Resource.Id.bing_wallpaper_title);
            bingWallPaperCopyright = FindViewById<TextView>(Resource.Id.bing_wallpaper_copyright);
            bingWallpaperChangeTimeLabel = FindViewById<TextView>(Resource.Id.bing_wallpaper_change_time);

            //Wallpapers
            winXWallpapersContainer = FindViewById<LinearLayout>(Resource.Id.winXWallpapersWrapper);
            bingWallpapersContainer = FindViewById<LinearLayout>(Resource.Id.bingWallpaperThumbnailsWrapper);

            //Desktop Colors
            desktopColorSettingControl = FindViewById<ColorSettingControl>(Resource.Id.desktop_colors_setting_control);
            desktopColorSettingControl.Initialize(new ColorSettingData
            {
                InitialColorList = PersonalizeSettingsData.DesktopColors,
                SelectedColor = LauncherSettings.DesktopColor,
                CallbackFunction = DesktopColorSelectionChangeCallBack
            });

            // Any stored type that is not one of the three wallpaper kinds falls through to the
            // colour radio.
            switch (LauncherSettings.DesktopBackgroundType)
            {
                case DesktopBackgroundType.Wallpaper:
                    radioWinXWallpaper.Checked = true;
                    break;

                case DesktopBackgroundType.SystemWallpaper:
                    radioSystemWallpaper.Checked = true;
                    break;

                case DesktopBackgroundType.BingWallpaper:
                    radioBingWallpaper.Checked = true;
                    break;

                default:
                    radioColor.Checked = true;
                    break;
            }

            // A null sender means no radio is forced on, and null args mean nothing is saved. Only
            // the container visibility is set, and for Bing the labels are filled from the current
            // settings.
            OnRadioButtonClicked(null, null);
            // Click handlers are attached only after the initial radio state and containers have
            // been set up.
            BaseUtilities.ConfigureAsyncButtonHandlers(radioWinXWallpaper, OnRadioButtonClicked);
            BaseUtilities.ConfigureAsyncButtonHandlers(radioColor, OnRadioButtonClicked);
            BaseUtilities.ConfigureAsyncButtonHandlers(radioSystemWallpaper, OnRadioButtonClicked);
            BaseUtilities.ConfigureAsyncButtonHandlers(radioBingWallpaper, OnRadioButtonClicked);
            ConfigureWallpaperSelectionSettingBasedOnSlideShowSetting();

            //WallPaper thumbnails for images that are within the assembly.
            PopulateWallPaperThumbnails(Resource.Id.wallpaperThumbnailsWrapper, PersonalizeSettingsData.WallPaperDrawables, PersonalizeSettingsData.WallPaperThumbnails,
                LauncherSettings.WinXWallpaperIndex, WallPaperThumbnailView_Click, out selectedWallpaperThumbnailView);

            selectWallpaperButton = FindViewById<IconizedButton>(Resource.Id.select_wallpaper_button);
            BaseUtilities.ConfigureAsyncButtonHandlers(selectWallpaperButton, SelectWallpaperButton_Click);

            configureWallpaperButton = FindViewById<IconizedButton>(Resource.Id.configure_wallpaper_button);
            BaseUtilities.ConfigureAsyncButtonHandlers(configureWallpaperButton, ConfigureWallpaperButton_Click);

            //Slideshow.
            startSlideshowSwitch = FindViewById<IconizedSwitch>(Resource.Id.start_slideshow_switch);
            startSlideshowSwitch.Checked = LauncherSettings.StartSlideshow;
            startSlideshowSwitch.CheckedChange += StartSlideshowSwitch_CheckedChange;

            slideshowTimerHoursLabel = FindViewById<TextView>(Resource.Id.slideshow_timer_hours_label);
            slideshowTimerHoursBar = FindViewById<AppCompatSeekBar>(Resource.Id.slideshow_timer_hours_bar);

            // The bar covers progress 0 to 23, which maps to 1 to 24 hours through hours - 1. For
            // example, a stored value of 6 hours gives progress 5.
            SetSlideshowTimerHoursLabel(LauncherSettings.SlideshowTimerHours);
            slideshowTimerHoursBar.Max = 23;
            // Progress is set before the listener is attached, so this assignment does not write
            // the hours back through OnProgressChanged.
            slideshowTimerHoursBar.Progress = LauncherSettings.SlideshowTimerHours - 1;
            slideshowTimerHoursBar.SetOnSeekBarChangeListener(this);

            // This subscribes to an event on the shared settings object; OnViewClosed must undo
            // it.
            RegisterOrUnRegisterEvents(true);
            // This runs after startSlideshowSwitch.Checked has been loaded, because the visibility
            // follows that value.
            SetSlideshowTimerHoursVisibility();
        }

        private void DebugWallpaperSettingSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateDebugWallpaperIssueSetting(debugWallpaperSettingSwitch.Checked);
        }

        /// <summary>
        /// Saves the new state, then shows or hides the timer controls, then adds or clears the
        /// highlight on the chosen thumbnail, since a single selection does not apply during a
        /// slideshow.
        /// </summary>
        private void StartSlideshowSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateStartSlideshowSetting(startSlideshowSwitch.Checked);
            SetSlideshowTimerHoursVisibility();
            ConfigureWallpaperSelectionSettingBasedOnSlideShowSetting();
        }

        private void SelectWallpaperButton_Click(object sender, EventArgs e)
        {
            MainActivity.WinXWallpaperService.SelectImage(1000);
        }

        private void UseHighResolutoinBingImageSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            MainActivity.LauncherSettings.UpdateUseHighResolutoinBingImageSetting(useHighResolutoinBingImageSwitch.Checked);
        }

        private void ChangeBingWallpaperDailySwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            MainActivity.LauncherSettings.UpdateChangeBingWallpaperDailySetting(changeBingWallpaperDailySwitch.Checked);
        }

        private void AlignWallpaperAspectRatioSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // The setting is inverted back before it is stored, matching how it is loaded in
            // InitializeView.
            LauncherSettings.UpdateDontAlignWallpaperAspectRatioSetting(!alignWallpaperAspectRatioSwitch.Checked);
        }

        private void LauncherSettings_BingWallpaperChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(MainActivity.LauncherSettings.BingWallpaperTitle))
            {
                bingWallPaperTitle.Visibility = ViewStates.Gone;
            }
            else
            {
                bingWallPaperTitle.Visibility = ViewStates.Visible;
                string wallpaperTitle = string.Format(MainActivity.GetString(Resource.String.bing_wallpaper_title_label_text), MainActivity.LauncherSettings.BingWallpaperTitle);
                bingWallPaperTitle.Text = wallpaperTitle;
            }

            if (string.IsNullOrEmpty(MainActivity.LauncherSettings.BingCopyright))
            {
                bingWallPaperCopyright.Visibility = ViewStates.Gone;
            }
            else
            {
                bingWallPaperCopyright.Visibility = ViewStates.Visible;
                string wallpaperCopyright = MainActivity.LauncherSettings.BingCopyright;
                bingWallPaperCopyright.Text = wallpaperCopyright;
            }

            // The stored change time is in UTC and is converted to local time before it is
            // formatted.
            string bingWallpaperTimeString = ConvertUtcDateTimeToLocalString(MainActivity.LauncherSettings.BingWallpaperToChangeAtDateTimeUtc);
            string bingWallpaperChangeTimeString = string.Format(MainActivity.GetString(Resource.String.bing_wallpaper_change_time_label_text), bingWallpaperTimeString);
            bingWallpaperChangeTimeLabel.Visibility = ViewStates.Visible;
            bingWallpaperChangeTimeLabel.Text = bingWallpaperChangeTimeString;
        }

        /// <summary>
        /// The hour count fills the placeholder in the "hours" resource format string.
        /// </summary>
        private void SetSlideshowTimerHoursLabel(int hours)
        {
            slideshowTimerHoursLabel.Text = string.Format(Context.GetString(Resource.String.hours), hours);
        }

        /// <summary>
        /// Callback from ColorSettingControl. The id is ignored, and the chosen colour string is
        /// saved as it arrives.
        /// </summary>
        private void DesktopColorSelectionChangeCallBack(int id, string selectedColor)
        {
            LauncherSettings.SetDesktopColor(selectedColor);
        }

        /// <summary>
        /// When the sender is non-null, that radio is checked explicitly before the branches below
        /// read the Checked states.
        /// </summary>
        private void OnRadioButtonClicked(object sender, EventArgs e)
        {
            if (sender != null)
            {
                ((RadioButton)sender).Checked = true;
            }

            // The system wallpaper container is looked up on each call rather than kept in a
            // field.
            LinearLayout systemWallpaperSettingsContainer = FindViewById<LinearLayout>(Resource.Id.systemWallpaperSettingsWrapper);
            
            // Trace: an initial call with BingWallpaper stored reaches the Bing branch with e ==
            // null, so only the Bing container is shown, its labels are refreshed and nothing is
            // saved.
            if (radioWinXWallpaper.Checked)
            {
                winXWallpapersContainer.Visibility = ViewStates.Visible;
                desktopColorSettingControl.Visibility = ViewStates.Gone;
                systemWallpaperSettingsContainer.Visibility = ViewStates.Gone;
                bingWallpapersContainer.Visibility = ViewStates.Gone;

                // A null e means the call came from InitializeView, so the stored value is left
                // alone.
                if (e != null)
                {
                    LauncherSettings.SetBackgroundWallpaper(DesktopBackgroundType.Wallpaper, true);
                }
            }

            // This if is separate from the WinX check above. Of the colour, system and Bing
            // branches, the else-if chain runs at most one.
            if (radioColor.Checked)
            {
                winXWallpapersContainer.Visibility = ViewStates.Gone;
                desktopColorSettingControl.Visibility = ViewStates.Visible;
                systemWallpaperSettingsContainer.Visibility = ViewStates.Gone;
                bingWallpapersContainer.Visibility = ViewStates.Gone;

                if (e != null)
                {
                    // Saving the already stored colour again is how picking the colour radio is
                    // recorded; no new colour is chosen here.
                    LauncherSettings.SetDesktopColor(LauncherSettings.DesktopColor);
                }
            }
            else if (radioSystemWallpaper.Checked)
            {
                winXWallpapersContainer.Visibility = ViewStates.Gone;
                desktopColorSettingControl.Visibility = ViewStates.Gone;
                systemWallpaperSettingsContainer.Visibility = ViewStates.Visible;
                bingWallpapersContainer.Visibility = ViewStates.Gone;

                if (e != null)
                {
                    LauncherSettings.SetBackgroundWallpaper(DesktopBackgroundType.SystemWallpaper, true);
                }
            }
            else if (radioBingWallpaper.Checked)
            {
                winXWallpapersContainer.Visibility = ViewStates.Gone;
                desktopColorSettingControl.Visibility = ViewStates.Gone;
                systemWallpaperSettingsContainer.Visibility = ViewStates.Gone;
                bingWallpapersContainer.Visibility = ViewStates.Visible;

                if (e != null)
                {
                    LauncherSettings.SetBackgroundWallpaper(DesktopBackgroundType.BingWallpaper, true);
                }
                else
                {
                    // On the initial pass the Bing details are filled in directly, because no
                    // change event has fired yet.
                    LauncherSettings_BingWallpaperChanged(null, null);
                }
            }
        }

        /// <summary>
        /// Does nothing when no thumbnail matched the stored index.
        /// </summary>
        private void ConfigureWallpaperSelectionSettingBasedOnSlideShowSetting()
        {
            if (selectedWallpaperThumbnailView != null)
            {
                selectedWallpaperThumbnailView.Selected = !LauncherSettings.StartSlideshow;
            }
        }

        private void ConfigureWallpaperButton_Click(object sender, EventArgs e)
        {
            // Opens the device's general Settings screen through MainActivity, passing request
            // code 0, the appwidget_not_configurable string resource and the handler's name.
            MainActivity.TryStartActivityForResult(new Intent(Android.Provider.Settings.ActionSettings), 0, Resource.String.appwidget_not_configurable, "ConfigureWallpaperButton_Click", true);
        }

        /// <summary>
        /// The highlight moves to the clicked thumbnail only if one was already highlighted; when
        /// the field is null, the click still saves the wallpaper but shows no selection.
        /// </summary>
        private void WallPaperThumbnailView_Click(object sender, EventArgs e)
        {
            var sentThumbnail = (ThumbnailImageControl)sender;

            if (selectedWallpaperThumbnailView != null)
            {
                selectedWallpaperThumbnailView.Selected = false;
                selectedWallpaperThumbnailView = sentThumbnail;
                selectedWallpaperThumbnailView.Selected = true;
            }

            // Choosing a fixed wallpaper turns the slideshow off. Unchecking a checked switch also
            // raises StartSlideshowSwitch_CheckedChange, which hides the timer controls.
            startSlideshowSwitch.Checked = false;
            LauncherSettings.UpdateStartSlideshowSetting(startSlideshowSwitch.Checked);
            // The index saved is the clicked thumbnail's WallpaperThumbnail.Id.
            LauncherSettings.SetDefaultWallpaperIndex(sentThumbnail.WallpaperThumbnail.Id, true);
        }

        /// <summary>
        /// Converts the UTC value with ToLocalTime, then formats it with BaseUtilities using a
        /// pattern that has two placeholders.
        /// </summary>
        private string ConvertUtcDateTimeToLocalString(DateTime utcDateTime)
        {
            var dateTimeFormat = "{0} {1}";
            string localDateTimeString = BaseUtilities.DateTimeToLocalString(MainActivity, utcDateTime.ToLocalTime(), dateTimeFormat);
            return localDateTimeString;
        }

        /// <summary>
        /// The label and the bar are both tied to the switch, so they are always shown or hidden
        /// together.
        /// </summary>
        private void SetSlideshowTimerHoursVisibility()
        {
            slideshowTimerHoursLabel.Visibility = startSlideshowSwitch.Checked ? ViewStates.Visible : ViewStates.Gone;
            slideshowTimerHoursBar.Visibility = startSlideshowSwitch.Checked ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// The loop count comes from the drawable list, so the thumbnail list needs at least that
        /// many entries. Each control is given its position i, and the out view stays null when
        /// selectedWallpaperPosition matches no position. Example: with 5 drawables and a stored
        /// index of 2, the third control is returned and is highlighted unless the slideshow is on.
        /// </summary>
        private void PopulateWallPaperThumbnails(int containerId, IList<int> wallPapersDrawableList, IList<int> wallPapersThumbnailList,
            int selectedWallpaperPosition, EventHandler eventHandler, out ThumbnailImageControl selectedWallpaperView)
        {
            // This is set first so that the out parameter is assigned even when the list is empty.
            selectedWallpaperView = null;
            LinearLayout wallpaperThumbnailsWrapper = FindViewById<LinearLayout>(containerId);

            int numberOfWallpapers = wallPapersDrawableList.Count;

            for (int i = 0; i < numberOfWallpapers; i++)
            {
                ThumbnailImageControl thumbnailImageView = new ThumbnailImageControl(MainActivity);
                thumbnailImageView.Initialize(i, wallPapersDrawableList[i], wallPapersThumbnailList[i]);
                wallpaperThumbnailsWrapper.AddView(thumbnailImageView);
                BaseUtilities.ConfigureAsyncButtonHandlers(thumbnailImageView, eventHandler);

                if (selectedWallpaperPosition == i)
                {
                    thumbnailImageView.Selected = !LauncherSettings.StartSlideshow;
                    selectedWallpaperView = thumbnailImageView;
                }
            }
        }

        /// <summary>
        /// Uses a single method for both directions so that the subscribe and unsubscribe calls
        /// stay in step.
        /// </summary>
        private void RegisterOrUnRegisterEvents(bool register)
        {
            if (register)
            {
                MainActivity.LauncherSettings.BingWallpaperChanged += LauncherSettings_BingWallpaperChanged;
            }
            else
            {
                MainActivity.LauncherSettings.BingWallpaperChanged -= LauncherSettings_BingWallpaperChanged;
            }
        }

        /// <summary>
        /// Unsubscribes from the longer-lived settings object before disposing. The parameterless
        /// Dispose then leads into Dispose(bool) below.
        /// </summary>
        public override void OnViewClosed()
        {
            RegisterOrUnRegisterEvents(false);
            base.Dispose();
        }

        /// <summary>
        /// Disposes the component
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Handlers are detached before the wrappers are disposed, so no handler still points
            // at a disposed object.
            if (disposing)
            {
                Log.Debug(TAG, $"Disposing");
                debugWallpaperSettingSwitch.CheckedChange -= DebugWallpaperSettingSwitch_CheckedChange;
                alignWallpaperAspectRatioSwitch.CheckedChange -= AlignWallpaperAspectRatioSwitch_CheckedChange;
                changeBingWallpaperDailySwitch.CheckedChange -= ChangeBingWallpaperDailySwitch_CheckedChange;
                useHighResolutoinBingImageSwitch.CheckedChange -= UseHighResolutoinBingImageSwitch_CheckedChange;

                BaseUtilities.RemoveButtonHandlers(radioWinXWallpaper, OnRadioButtonClicked);
                BaseUtilities.RemoveButtonHandlers(radioColor, OnRadioButtonClicked);
                BaseUtilities.RemoveButtonHandlers(radioSystemWallpaper, OnRadioButtonClicked);
                BaseUtilities.RemoveButtonHandlers(radioBingWallpaper, OnRadioButtonClicked);
                BaseUtilities.RemoveButtonHandlers(selectWallpaperButton, SelectWallpaperButton_Click);
                BaseUtilities.RemoveButtonHandlers(configureWallpaperButton, ConfigureWallpaperButton_Click);
                startSlideshowSwitch.CheckedChange -= StartSlideshowSwitch_CheckedChange;
                // Clearing the listener removes the bar's reference back to this view.
                slideshowTimerHoursBar.SetOnSeekBarChangeListener(null);

                // This also disposes every thumbnail in the container while it detaches their
                // click handlers.
                RemoveThumbnailsEventHandlers(Resource.Id.wallpaperThumbnailsWrapper, WallPaperThumbnailView_Click);
                
                desktopColorSettingControl?.Dispose();
                startSlideshowSwitch?.Dispose();
                slideshowTimerHoursBar?.Dispose();
                useHighResolutoinBingImageSwitch?.Dispose();
                selectedWallpaperThumbnailView?.Dispose();
                alignWallpaperAspectRatioSwitch?.Dispose();
                changeBingWallpaperDailySwitch?.Dispose();
                debugWallpaperSettingSwitch?.Dispose();
                selectWallpaperButton?.Dispose();
                configureWallpaperButton?.Dispose();
                Log.Debug(TAG, $"Disposed");
            }

            // The base call clears MainActivity and LauncherSettings and records that disposal has
            // happened.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Walks every child of the container and assumes each one was given eventHandler by
        /// PopulateWallPaperThumbnails.
        /// </summary>
        private void RemoveThumbnailsEventHandlers(int containerId, EventHandler eventHandler)
        {
            LinearLayout wallpaperThumbnailsWrapper = FindViewById<LinearLayout>(containerId);
            int numberOfChildrenInContainer = wallpaperThumbnailsWrapper.ChildCount;

            for (int i = 0; i < numberOfChildrenInContainer; i++)
            {
                View thumbnailImageControl = wallpaperThumbnailsWrapper.GetChildAt(i);
                BaseUtilities.RemoveButtonHandlers(thumbnailImageControl, eventHandler);
                thumbnailImageControl.Dispose();
            }
        }

        /// <summary>
        /// Progress 0 to 23 becomes 1 to 24 hours; for example, progress 5 saves and shows 6. The
        /// change is saved whether or not fromUser is set.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            int hours = progress + 1;
            LauncherSettings.SetSlideshowTimerHours(hours);
            SetSlideshowTimerHoursLabel(hours);
        }

        /// <summary>
        /// Only progress changes matter here, so the start and stop tracking callbacks do nothing.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnStartTrackingTouch(SeekBar seekBar)
        {
        }

        void SeekBar.IOnSeekBarChangeListener.OnStopTrackingTouch(SeekBar seekBar)
        {
        }
    }
}
