/*
 * Builds the time and calendar settings panel and keeps each control in step with
 * LauncherSettings. Each switch is loaded from its stored value and only then wired to a handler
 * that writes changes back; several settings are stored negated ("DoNot…"), so those switches
 * invert the value both ways. Agenda size buttons move a stored size between a minimum and a
 * maximum, and the default size acts as a separate state. The list of device calendars is read
 * from the CalendarContract provider only once, and only when events are shown and calendar
 * permission is granted. A theme colour subscription is added during setup and removed in
 * OnViewClosed before disposal.
 */
using Android.Content;
using Android.Database;
using Android.Net;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;
namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class PersonalizeTimeSettings : PersonalizeSettingsBase
	{
		private static readonly string TAG = $"TalmeRexWinX_{nameof(PersonalizeTimeSettings)}";
		#region private fields 
		private ExpandableControl registeredCalendarExandableControl;
		private LinearLayout registeredCalendarLayout;
		private IconizedSwitch showEventsInCalendarSwitch;
		/// <summary>
		/// Set only after the calendar rows have been added, so the provider query and row creation
		/// happen at most once per panel. A later call, such as turning events back on, then
		/// returns early.
		/// </summary>
		private bool calenderListPopulated;
		private IconizedSwitch showEventOriginalColorSwitch;
		private IconizedSwitch showAgendaViewSwitch;
		private IconizedButton timeSettingsButton;
		private IconizedSwitch displayDaysInYearViewSwitch;
        private IconizedSwitch swipeVerticallyToChangeMonthSwitch;
        private IconizedSwitch highlightWeekendColumnsSwitch;
        private IconizedSwitch makeMondayStartOfTheWeekSwitch;
        private IconizedSwitch resetCalendarViewOnCloseSwitch;
        private IconizedButton resizeCalendarButton;
		private TextView registeredCalendarSelectMessageView;
		private LinearLayout registeredCalendarsHeaderLayout;
		private CustomFontTextView unSelectAllCalendarsButton;
		private CustomFontTextView selectAllCalendarsButton;
        private IconizedButton agendaViewDecreaseSizeButton;
        private LinearLayout agendaViewSizeSettingsContainer;
        private IconizedButton agendaViewIncreaseSizeButton;
        private IconizedButton agendaViewSizeResetButton;
        private TextView agendaViewSizeTextView;
        #endregion

        #region Constructor

        public PersonalizeTimeSettings(Context context): base(context) { }

        public PersonalizeTimeSettings(Context context, IAttributeSet attrs): base(context, attrs) { }

        public PersonalizeTimeSettings(Context context, IAttributeSet attrs, int defStyleAttr): base(context, attrs, defStyleAttr) { }

        protected PersonalizeTimeSettings(IntPtr javaReference, JniHandleOwnership transfer): base(javaReference, transfer) { }

        #endregion

        #region Setup Methods

        protected override void DrawViews(Context context)
		{
			base.DrawViews(context);
			LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			// If you look closely, you'll actually notice that we're inflating layout into an inflated layout. 
			// We're actually doing a merge while inflating.
			layoutInflater.Inflate(Resource.Layout.personalize_time_settings, this);
			LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			Orientation = Orientation.Vertical;
		}

		protected override void InitializeView()
		{
			Log.Info(TAG, "Inside InitializeView");
			displayDaysInYearViewSwitch = FindViewById<IconizedSwitch>(Resource.Id.display_days_in_year_view_switch);
			// The setting is stored as a negative, so the switch shows its inverse; the handler
			// inverts it again when saving.
			displayDaysInYearViewSwitch.Checked = !LauncherSettings.DoNotDisplayDaysInYearView;
			displayDaysInYearViewSwitch.CheckedChange += DisplayDaysInYearViewSwitch_CheckedChange;

			highlightWeekendColumnsSwitch = FindViewById<IconizedSwitch>(Resource.Id.highlight_weekend_columns_switch);
			highlightWeekendColumnsSwitch.Checked = !LauncherSettings.DoNotHighlightWeekendColumns;
			highlightWeekendColumnsSwitch.CheckedChange += HighlightWeekendColumnsSwitch_CheckedChange;

			showEventOriginalColorSwitch = FindViewById<IconizedSwitch>(Resource.Id.show_event_original_color_switch);
			showEventOriginalColorSwitch.Checked = LauncherSettings.InheritEventColors;
			showEventOriginalColorSwitch.CheckedChange += ShowEventOriginalColorSwitch_CheckedChange;

			showAgendaViewSwitch = FindViewById<IconizedSwitch>(Resource.Id.show_agenda_view_switch);
			showAgendaViewSwitch.Checked = LauncherSettings.ShowEventsAsAgenda;
			showAgendaViewSwitch.CheckedChange += ShowAgendaViewSwitch_CheckedChange;

			InitializeAgendaViewSizeSettings();

			makeMondayStartOfTheWeekSwitch = FindViewById<IconizedSwitch>(Resource.Id.make_monday_start_of_the_week_switch);
			makeMondayStartOfTheWeekSwitch.Checked = LauncherSettings.MondayAsFirstCalendarDay;
			makeMondayStartOfTheWeekSwitch.CheckedChange += MakeMondayStartOfTheWeekSwitch_CheckedChange;

			resetCalendarViewOnCloseSwitch = FindViewById<IconizedSwitch>(Resource.Id.reset_calendar_view_on_close_switch);
			resetCalendarViewOnCloseSwitch.Checked = LauncherSettings.ResetCalendarViewOnClose;
			resetCalendarViewOnCloseSwitch.CheckedChange += ResetCalendarViewOnCloseSwitch_CheckedChange;

			timeSettingsButton = FindViewById<IconizedButton>(Resource.Id.time_settings_button);
			timeSettingsButton.ConfigureAsyncButtonHandlers(OnTimeSettingsButtonClickedAsync);

			resizeCalendarButton = FindViewById<IconizedButton>(Resource.Id.resize_calendar_button);
			resizeCalendarButton.ConfigureAsyncButtonHandlers(ResizeCalendarButton_Click);

			registeredCalendarExandableControl = FindViewById<ExpandableControl>(Resource.Id.registeredCalendarsExandableControl);
			registeredCalendarLayout = FindViewById<LinearLayout>(Resource.Id.registeredCalendarLayout);

			showEventsInCalendarSwitch = FindViewById<IconizedSwitch>(Resource.Id.show_events_in_calendar_switch);
			showEventsInCalendarSwitch.Checked = LauncherSettings.ShowEventsInCalendar;
			// This must follow the lookups above. It writes the visibility of
			// showEventOriginalColorSwitch, showAgendaViewSwitch and the expandable control, so
			// all three must already be found. It also runs before the handler is attached, so
			// assigning Checked above triggers no save.
			UpdateRegisteredCalendarSectionVisibility();
			showEventsInCalendarSwitch.CheckedChange += ShowEventsInCalendarSwitch_CheckedChange;

            swipeVerticallyToChangeMonthSwitch = FindViewById<IconizedSwitch>(Resource.Id.swipe_vertically_to_change_month_switch);
            swipeVerticallyToChangeMonthSwitch.Checked = LauncherSettings.SwipeVerticallyToChangeMonth;
            swipeVerticallyToChangeMonthSwitch.CheckedChange += SwipeVerticallyToChangeMonthSwitch_CheckedChange;

			// Adds the theme colour subscription. OnViewClosed removes it before disposing,
			// because LauncherSettings would otherwise keep a reference to this panel.
			RegisterOrUnRegisterEvents(true);
		}

        private void InitializeAgendaViewSizeSettings()
        {
			agendaViewSizeSettingsContainer = FindViewById<LinearLayout>(Resource.Id.agenda_view_size_settings_container);
			agendaViewIncreaseSizeButton = FindViewById<IconizedButton>(Resource.Id.agenda_view_increase_size_button);
            agendaViewDecreaseSizeButton = FindViewById<IconizedButton>(Resource.Id.agenda_view_decrease_size_button);
            agendaViewSizeResetButton = FindViewById<IconizedButton>(Resource.Id.agenda_view_size_reset_button);
            agendaViewSizeTextView = FindViewById<TextView>(Resource.Id.agenda_view_size_text);

            // Sets the initial visibility, text and enabled state before any button can be
            // pressed.
            UpdateAgendaViewSizeButtonsVisibility();

			agendaViewIncreaseSizeButton.ConfigureAsyncButtonHandlers(AgendaViewIncreaseSizeButton_Click);
			agendaViewDecreaseSizeButton.ConfigureAsyncButtonHandlers(AgendaViewDecreaseSizeButton_Click);
			agendaViewSizeResetButton.ConfigureAsyncButtonHandlers(AgendaViewSizeResetButton_Click);
		}

        private void UpdateAgendaViewSizeButtonsVisibility()
        {
			// Both the buttons and the size label are shown only while events are shown as an
			// agenda. Their contents are refreshed only in that case.
			agendaViewSizeSettingsContainer.Visibility = LauncherSettings.ShowEventsAsAgenda ? ViewStates.Visible : ViewStates.Gone;
			agendaViewSizeTextView.Visibility = LauncherSettings.ShowEventsAsAgenda ? ViewStates.Visible : ViewStates.Gone;
			if (LauncherSettings.ShowEventsAsAgenda)
			{
				int agendaViewSize = MainActivity.LauncherSettings.CalendarAgendaViewSize;
				agendaViewSizeTextView.Text = string.Format(Context.GetString(Resource.String.personalize_calendar_agendaView_sizeFormat), agendaViewSize);

				// A button is enabled at the default size, or while a step in its direction stays
				// within the range. For example, if the minimum were 3 and the step 1, a size of 4
				// enables decrease, and after one press the size is 3 and decrease is disabled.
				agendaViewDecreaseSizeButton.Enabled = agendaViewSize == MainActivity.DeviceConstants.DefaultCalendarAgendaViewSize || agendaViewSize > MainActivity.DeviceConstants.CalendarAgendaViewMinSize;
				agendaViewIncreaseSizeButton.Enabled = agendaViewSize == MainActivity.DeviceConstants.DefaultCalendarAgendaViewSize || agendaViewSize < MainActivity.DeviceConstants.CalendarAgendaViewMaxSize;
				// Reset makes sense only when the size differs from the default.
				agendaViewSizeResetButton.Enabled = !(agendaViewSize == MainActivity.DeviceConstants.DefaultCalendarAgendaViewSize);
			}
		}

		private void AgendaViewDecreaseSizeButton_Click(object sender, EventArgs e)
		{
			int newSize = MainActivity.LauncherSettings.CalendarAgendaViewSize;
			// From the default, decrease jumps straight to the minimum; otherwise it subtracts one
			// step. No clamping happens here, so staying in range depends on the Enabled flags
			// computed in UpdateAgendaViewSizeButtonsVisibility.
			newSize = newSize == MainActivity.DeviceConstants.DefaultCalendarAgendaViewSize ? MainActivity.DeviceConstants.CalendarAgendaViewMinSize : newSize - MainActivity.DeviceConstants.CalendarAgendaViewSizeIncrement;
			MainActivity.LauncherSettings.SetCalendarAgendaViewSize(newSize);

			// Refreshes the label and the enabled states so the next press sees the new size.
			UpdateAgendaViewSizeButtonsVisibility();
		}

		private void AgendaViewIncreaseSizeButton_Click(object sender, EventArgs e)
		{
			int newSize = MainActivity.LauncherSettings.CalendarAgendaViewSize;
			// From the default, increase jumps straight to the maximum; otherwise it adds one
			// step. Its upper bound is guarded by the Enabled flag in the same way.
			newSize = newSize == MainActivity.DeviceConstants.DefaultCalendarAgendaViewSize ? MainActivity.DeviceConstants.CalendarAgendaViewMaxSize : newSize + MainActivity.DeviceConstants.CalendarAgendaViewSizeIncrement;
			MainActivity.LauncherSettings.SetCalendarAgendaViewSize(newSize);

			UpdateAgendaViewSizeButtonsVisibility();
		}

		private void AgendaViewSizeResetButton_Click(object sender, EventArgs e)
		{
			int newSize = MainActivity.DeviceConstants.DefaultCalendarAgendaViewSize;
			MainActivity.LauncherSettings.SetCalendarAgendaViewSize(newSize);

			// After a reset, both step buttons are enabled again and reset itself is disabled.
			UpdateAgendaViewSizeButtonsVisibility();
		}

		private void ResizeCalendarButton_Click(object sender, EventArgs e)
        {
            // Gets the time view layout by resource id and casts it; the discarded out value is
            // not needed. The cast fails if the returned view is of another type.
            TimeViewLayout timeViewLayout = (TimeViewLayout)BaseUtilities.UpdateDynamicViewsVisibility(MainActivity, Resource.Id.timeViewLayout, out bool _, true);
            // The resize request goes to the time view as an integer action code.
            timeViewLayout.OnButtonClicked((int)TimeAction.ResizeButton);
        }

        private void SwipeVerticallyToChangeMonthSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			LauncherSettings.UpdateSwipeVerticallyToChangeMonthSetting(swipeVerticallyToChangeMonthSwitch.Checked);
		}

		private void ShowEventsInCalendarSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Saving is delegated to the premium settings helper, which is given the switch. The
            // visibility update below reads LauncherSettings.ShowEventsInCalendar, not the switch,
            // so it reflects whatever value that helper stored.
            PersonalizePremiumSettings.ShowEventsInCalendarUpdate(MainActivity, showEventsInCalendarSwitch);
            UpdateRegisteredCalendarSectionVisibility();
        }

        private void MakeMondayStartOfTheWeekSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateMondayAsFirstCalendarDaySetting(makeMondayStartOfTheWeekSwitch.Checked);
        }

        private void ShowAgendaViewSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateShowEventsAsAgendaSetting(showAgendaViewSwitch.Checked);
            // Shows or hides the agenda size controls to match the new setting.
            UpdateAgendaViewSizeButtonsVisibility();
        }

        private void ResetCalendarViewOnCloseSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateResetCalendarViewOnCloseSetting(resetCalendarViewOnCloseSwitch.Checked);
        }

        private void ShowEventOriginalColorSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateInheritEventColorsSetting(showEventOriginalColorSwitch.Checked);
        }

        private void HighlightWeekendColumnsSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Stored negated: a checked switch saves "do not highlight" as false.
            LauncherSettings.UpdateDoNotHighlightWeekendColumnsSetting(!highlightWeekendColumnsSwitch.Checked);
        }

        private void DisplayDaysInYearViewSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Stored negated like the weekend setting above.
            LauncherSettings.UpdateDoNotDisplayDaysInYearViewSetting(!displayDaysInYearViewSwitch.Checked);
        }

        private void UpdateRegisteredCalendarSectionVisibility()
        {
            registeredCalendarExandableControl.Visibility = LauncherSettings.ShowEventsInCalendar ? ViewStates.Visible : ViewStates.Gone;
            // The colour and agenda switches copy the calendar section's visibility, so all three
            // hide together when events are off.
            showEventOriginalColorSwitch.Visibility = registeredCalendarExandableControl.Visibility;
            showAgendaViewSwitch.Visibility = registeredCalendarExandableControl.Visibility;

            // Fills in the calendar list the first time the section becomes visible; later calls
            // return early.
            InitializeRegisteredCalendars();
        }

        private void InitializeRegisteredCalendars()
        {
            try
            {
                // Returns without changes if the list is already filled, if events are off, or if
                // the write-calendar permission check fails. Because the flag stays false in the
                // last two cases, a later call tries again.
                if (calenderListPopulated || !LauncherSettings.ShowEventsInCalendar || !MainActivity.PermissionsManager.CheckWriteCalendarPermission(116))
                {
                    return;
                }

                // These header controls are looked up only here, so they stay null until the list
                // has been filled. That is why later uses guard them.
                registeredCalendarSelectMessageView = FindViewById<TextView>(Resource.Id.registeredCalendarSelectMessageView);
                registeredCalendarsHeaderLayout = FindViewById<LinearLayout>(Resource.Id.registeredCalendarsHeaderLayout);
                unSelectAllCalendarsButton = FindViewById<CustomFontTextView>(Resource.Id.unSelectAllCalendarsButton);
                selectAllCalendarsButton = FindViewById<CustomFontTextView>(Resource.Id.selectAllCalendarsButton);

                unSelectAllCalendarsButton.ConfigureAsyncButtonHandlers(OnUnselectAllCalendarsButtonClicked);
                selectAllCalendarsButton.ConfigureAsyncButtonHandlers(OnSelectAllCalendarsButtonClicked);

                Android.Net.Uri calUri = CalendarContract.Calendars.ContentUri;
                // The column order here fixes the indexes read below: 0 is id, 1 is display name,
                // 2 is account name and 3 is account type.
                string[] projection = new string[]
                            {
                        CalendarContract.Calendars.InterfaceConsts.Id,
                        CalendarContract.Calendars.InterfaceConsts.CalendarDisplayName,
                        CalendarContract.Calendars.InterfaceConsts.AccountName,
                        CalendarContract.Calendars.InterfaceConsts.AccountType
                            };

                bool calendarsFound = false;
                // Rows are sorted by account name. A null cursor skips the loop, which leaves
                // calendarsFound false and shows the "no calendars" caption.
                using (ICursor cursor = MainActivity.ContentResolver.Query(calUri, projection, null, null, "account_name"))
                {
                    while (cursor != null && cursor.MoveToNext())
                    {
                        RegisteredCalendarItem registeredCalendarItem = new RegisteredCalendarItem(MainActivity);
                        long calendarId = cursor.GetLong(0);
                        string calendarDisplayName = cursor.GetString(1);
                        string calendarAccountName = cursor.GetString(2);
                        string calendarAccountType = cursor.GetString(3);
                        // Each row starts checked if its calendar id is already in the saved
                        // selection.
                        bool calendarIsSelected = MainActivity.LauncherSettings.IsCalendarSelected(calendarId);
                        registeredCalendarItem.Initialize(calendarId, calendarDisplayName, calendarAccountName, calendarAccountType, calendarIsSelected);
                        // The handler is attached after Initialize, so the initial checked state
                        // is not saved back.
                        registeredCalendarItem.CheckedChange += CalendarItemView_CheckedChange;
                        registeredCalendarLayout.AddView(registeredCalendarItem);
                        calendarsFound = true;
                    }
                }

                // The header row was found above, so its theme colour can be applied now; later
                // theme changes reapply it.
                ChangeBackgroundColorForHeaderRows();
                int resourceID = calendarsFound ? Resource.String.personalize_select_calendar_caption : Resource.String.personalize_noCalendars_caption;
                registeredCalendarSelectMessageView.Text = MainActivity.GetString(resourceID);
                // Set last, so it is true only after the query and every row have been added
                // without an exception. The empty catch swallows any failure, such as a query
                // error.
                calenderListPopulated = true;
            }
            catch { }
        }

        private async void OnUnselectAllCalendarsButtonClicked(object sender, EventArgs e)
        {
            // The press effect finishes before the selection changes.
            await ((View)sender).ShowPressEffectAsync();
            SelectOrUnselectAllCalendarItems(false);
        }

        private async void OnSelectAllCalendarsButtonClicked(object sender, EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();
            SelectOrUnselectAllCalendarItems(true);
        }

        private void SelectOrUnselectAllCalendarItems(bool select)
        {
            if (registeredCalendarLayout is not null)
            {
                int childCount = registeredCalendarLayout.ChildCount;
                for (int i = 0; i < childCount; i++)
                {
                    // Every child of registeredCalendarLayout is assumed to be a
                    // RegisteredCalendarItem; any other child makes this cast throw.
                    RegisteredCalendarItem registeredCalendarItem = (RegisteredCalendarItem)registeredCalendarLayout.GetChildAt(i);
                    // Changes only the row's checked state; saving is handled through each row's
                    // CheckedChange handler.
                    registeredCalendarItem.IsChecked = select;
                }
            }
        }

        private void CalendarItemView_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            RegisteredCalendarItem registeredCalendarItem = (RegisteredCalendarItem)sender;
            if (registeredCalendarItem is not null)
            {
                // Adds or removes this calendar id in the saved selection, based on the row's new
                // state.
                MainActivity.LauncherSettings.UpdateSelectedCalendars(registeredCalendarItem.CalendarId, registeredCalendarItem.IsChecked);
            }
        }

        private void LauncherSettings_ThemeColorChanged(object sender, EventArgs e)
        {
            ChangeBackgroundColorForHeaderRows();
        }

        private void ChangeBackgroundColorForHeaderRows()
        {
            // Null-conditional because the header exists only after the calendar list has been
            // filled.
            registeredCalendarsHeaderLayout?.SetBackgroundColor(ThemeUtilities.WindowColorGradient2);
        }

        #endregion

        #region Event Handlers

        private async void OnTimeSettingsButtonClickedAsync(object sender, EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();
            ((MainActivity)Context).TryStartActivityForResult(new Intent(Settings.ActionDateSettings), 0, Resource.String.missing_setTimeFormat, "OnDateSettingsButtonClicked", true);
        }

        #endregion

        #region Generic Methods

        /// <summary>
        /// One method both adds and removes the subscription, so the two stay paired on the same
        /// handler.
        /// </summary>
        private void RegisterOrUnRegisterEvents(bool register)
        {
            if (register)
            {
                MainActivity.LauncherSettings.ThemeColorChanged += LauncherSettings_ThemeColorChanged;
                return;
            }
            MainActivity.LauncherSettings.ThemeColorChanged -= LauncherSettings_ThemeColorChanged;
        }

        public override void OnViewClosed()
        {
            // The shared settings event is unsubscribed first, because Dispose does not
            // unsubscribe it.
            RegisterOrUnRegisterEvents(false);
            Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // Returns at once if isDisposed is already set, so a repeated Dispose does nothing.
            if (isDisposed)
            {
                return;
            }
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                // All handlers are detached before any control is disposed, so no callback can
                // reach a disposed control or this panel.
                timeSettingsButton.RemoveButtonHandlers(OnTimeSettingsButtonClickedAsync);
                displayDaysInYearViewSwitch.CheckedChange -= DisplayDaysInYearViewSwitch_CheckedChange;
                highlightWeekendColumnsSwitch.CheckedChange -= HighlightWeekendColumnsSwitch_CheckedChange;
                showEventOriginalColorSwitch.CheckedChange -= ShowEventOriginalColorSwitch_CheckedChange;
                showAgendaViewSwitch.CheckedChange -= ShowAgendaViewSwitch_CheckedChange;
                makeMondayStartOfTheWeekSwitch.CheckedChange -= MakeMondayStartOfTheWeekSwitch_CheckedChange;
                resetCalendarViewOnCloseSwitch.CheckedChange -= ResetCalendarViewOnCloseSwitch_CheckedChange;
                resizeCalendarButton.RemoveButtonHandlers(ResizeCalendarButton_Click);
                showEventsInCalendarSwitch.CheckedChange -= ShowEventsInCalendarSwitch_CheckedChange;
                swipeVerticallyToChangeMonthSwitch.CheckedChange -= SwipeVerticallyToChangeMonthSwitch_CheckedChange;
				agendaViewIncreaseSizeButton.RemoveButtonHandlers(AgendaViewIncreaseSizeButton_Click);
				agendaViewDecreaseSizeButton.RemoveButtonHandlers(AgendaViewDecreaseSizeButton_Click);
				agendaViewSizeResetButton.RemoveButtonHandlers(AgendaViewSizeResetButton_Click);

				agendaViewIncreaseSizeButton?.Dispose();
                agendaViewDecreaseSizeButton?.Dispose();
                agendaViewSizeResetButton?.Dispose();

				timeSettingsButton?.Dispose();
                resizeCalendarButton?.Dispose();
                showEventsInCalendarSwitch?.Dispose();
                showEventOriginalColorSwitch?.Dispose();
                showAgendaViewSwitch?.Dispose();
                displayDaysInYearViewSwitch?.Dispose();
                registeredCalendarExandableControl?.Dispose();
                swipeVerticallyToChangeMonthSwitch?.Dispose();
                highlightWeekendColumnsSwitch?.Dispose();
                makeMondayStartOfTheWeekSwitch?.Dispose();
                resetCalendarViewOnCloseSwitch?.Dispose();

                // Runs before the two select buttons are disposed, because it removes their
                // handlers first.
                DisposeCalendarItems();
                unSelectAllCalendarsButton?.Dispose();
                selectAllCalendarsButton?.Dispose();
                Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }

        private void DisposeCalendarItems()
        {
            // These buttons are found only when the calendar list was filled.
            unSelectAllCalendarsButton.RemoveButtonHandlers(OnUnselectAllCalendarsButtonClicked);
            selectAllCalendarsButton.RemoveButtonHandlers(OnSelectAllCalendarsButtonClicked);

            if (registeredCalendarLayout is not null)
            {
                int childCount = registeredCalendarLayout.ChildCount;
                for (int i = 0; i < childCount; i++)
                {
                    RegisteredCalendarItem registeredCalendarItem = (RegisteredCalendarItem)registeredCalendarLayout.GetChildAt(i);
                    // Each row's handler is detached before the row is disposed, so the disposed
                    // rows no longer point back to this panel.
                    registeredCalendarItem.CheckedChange -= CalendarItemView_CheckedChange;
                    registeredCalendarItem.Dispose();
                }
            }
        }

        #endregion
    }
}
