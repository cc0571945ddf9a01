using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Net;
using Android.Provider;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Com.Syncfusion.Calendar;
using Com.Syncfusion.Calendar.Enums;
using Java.Lang;
using Java.Util;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using Exception = System.Exception;
using TimeZone = Java.Util.TimeZone;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class TimeViewLayout : DynamicViewLayoutBase, IResizableControl
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(TimeViewLayout);

        private SfCalendar sfCalendar;
        private Color defaultEventColor;
        private int sizeChangeStep;
        private int minCalendarSize;

        private LinearLayout sfCalendarLayout;
        /// <summary>
        /// This holds the first day of the month whose events were last loaded. MinValue means
        /// none.
        /// </summary>
        private DateTime currentMonthWithEventsPopulated;
        private TextView timeTextView;
        private TextView dateView;
        private CustomFontTextView dateSettingsButton;
        private CustomFontTextView addEventButton;
        private CustomFontTextView resizeButton;
        private IconizedButton todayButton;
        private ResizeControl resizeControl;
        private TransparentDialogFragment dialogFrag;

        /// <summary>
        /// These ids are stored in each button's Tag and read back in OnButtonClicked. Each must be
        /// unique.
        /// </summary>
        private const int SettingsButtonId = 1;
        private const int TodayButtonId = 2;
        public const int ResizeButtonId = 3;
        public const int TimeButtonId = 4;
        public const int CalenderButtonId = 5;
        public const int AddEventButtonId = 6;

        public TimeViewLayout(Context context) : base(context)
        {
        }

        public TimeViewLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TimeViewLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context,
            attrs,
            defStyleAttr)
        {
        }

        protected TimeViewLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference,
            transfer)
        {
        }

        protected override void Initialize()
        {
            // Initialize is called at the end of the constructor, before most settings are set, such as Position. This may not be useful.
        }

        /// <summary>
        /// This must run after the layout has been inflated, because it looks up child views by id.
        /// It wires each button by its Tag, subscribes to settings changes, and then calls both
        /// handlers once so the calendar starts out matching the current settings.
        /// </summary>
        public void InitializePublic()
        {
            Log.Info(TAG, "Inside Initialize");

            sfCalendarLayout = FindViewById<LinearLayout>(Resource.Id.sfCalendarLayout);

            // sfCalendarLayout is looked up before the base initialization runs.
            base.Initialize();

            sizeChangeStep = MainActivityBase.DeviceConstants.ResizeStep;
            minCalendarSize = MainActivityBase.DeviceConstants.MinCalendarSize;

            dateSettingsButton = FindViewById<CustomFontTextView>(Resource.Id.dateSettingsButton);
            dateSettingsButton.Tag = SettingsButtonId;

            BaseUtilities.ConfigureAsyncButtonHandlers(dateSettingsButton, OnButtonClicked);

            todayButton = FindViewById<IconizedButton>(Resource.Id.todayButton);
            todayButton.Tag = TodayButtonId;

            BaseUtilities.ConfigureAsyncButtonHandlers(todayButton, OnButtonClicked);

            resizeButton = FindViewById<CustomFontTextView>(Resource.Id.resizeButton);
            resizeButton.Tag = ResizeButtonId;

            BaseUtilities.ConfigureAsyncButtonHandlers(resizeButton, OnButtonClicked);

            addEventButton = FindViewById<CustomFontTextView>(Resource.Id.addEventButton);
            addEventButton.Tag = AddEventButtonId;

            BaseUtilities.ConfigureAsyncButtonHandlers(addEventButton, OnButtonClicked);

            timeTextView = FindViewById<TextView>(Resource.Id.TimeTextView);
            timeTextView.Tag = TimeButtonId;

            // Only allow launching the alarm app to set the time if we have permission to open it
            if (MainActivityBase.PermissionsManager.DoesShowAlarmsIntentExistOnDevice())
            {
                // Without the alarms intent, the clock text still gets its Tag but stays
                // unclickable.
                BaseUtilities.ConfigureAsyncButtonHandlers(timeTextView, OnButtonClicked);
            }

            dateView = FindViewById<TextView>(Resource.Id.dateView);
            dateView.Tag = CalenderButtonId;

            BaseUtilities.ConfigureAsyncButtonHandlers(dateView, OnButtonClicked);

            // Both subscriptions are removed in Dispose.
            MainActivityBase.LauncherSettings.CalendarSettingChanged += OnCalendarSettingsChanged;
            MainActivityBase.LauncherSettings.ShowEventsInCalendarSettingChanged += LauncherSettings_ShowEventsInCalendarSettingChanged;

            // NOTE: This will construct the calendar control in the same way as if the app started up with these settings. Not sure if this could cause issues.
            OnCalendarSettingsChanged(null, null);

            LauncherSettings_ShowEventsInCalendarSettingChanged(null, null);
        }

        /// <summary>
        /// Toggles inline events on the existing control without rebuilding it. The add-event
        /// button is hidden (Gone) when events are off.
        /// </summary>
        private void LauncherSettings_ShowEventsInCalendarSettingChanged(object sender, EventArgs e)
        {
            if (sfCalendar != null)
            {
                sfCalendar.ShowEventsInline = MainActivityBase.LauncherSettings.ShowEventsInCalendar;
            }

            addEventButton.Visibility = MainActivityBase.LauncherSettings.ShowEventsInCalendar ? ViewStates.Visible : ViewStates.Gone;

            PopulateCalendarEventsForMonth();
        }

        /// <summary>
        /// The clock is refreshed once every 1000 ms.
        /// </summary>
        protected override int RecurringIntervalInMilliSeconds
        {
            get
            {
                return 1000;
            }
        }

        public bool SupportSmoothResize
        {
            get
            {
                return true;
            }
        }

        public bool IsWidthChangeable
        {
            get
            {
                return true;
            }
        }

        public bool SupportsResettingSize
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This is called once every time the rainmeter is brought up. It is on the UI thread.
        /// </summary>
        /// <returns></returns>
        protected override async Task OneTimePopulationWorkAsync()
        {
            Log.Info(TAG, "Inside OneTimePopulationWorkAsync");

            // Not sure if I need this
            await Task.Delay(0);

            // On reopening, this goes through the same path as the Today button, so the calendar
            // is rebuilt and set to today.
            if (MainActivityBase.LauncherSettings.ResetCalendarViewOnClose)
            {
                OnButtonClicked(TodayButtonId);
            }

            // This yields a different result than timeTextView, which uses an OS-specific approach
            string readableText = BaseUtilities.DateToLocalString(MainActivityBase, DateTime.Now, "D");
            dateView.Text = readableText;
        }

        /// <summary>
        /// This is called repeatedly as the Rainmeter is open. It is on the UI thread. Return true to continue to call this function, or false when the recurring work is done.
        /// </summary>
        /// <returns></returns>
        protected override async Task<bool> RecurringPopulationWorkAsync()
        {
            // Returning false ends the recurring refresh once the view has been disposed.
            if (IsDisposed)
            {
                return false;
            }

            // Not sure if I need this
            await Task.Delay(0);

            // Refresh the clock if we have one
            string timeString = BaseUtilities.TimeToLocalString(MainActivityBase, DateTime.Now, "T");
            timeTextView.Text = timeString;

            return true;
        }

        private async void OnButtonClicked(object sender, EventArgs e)
        {
            View button = sender as View;

            // Special effect to make the press more obvious. Takes 100ms
            await BaseUtilities.ShowPressEffectAsync(button);

            // Every button wired to this handler has an int Tag set in InitializePublic. The cast
            // depends on that.
            OnButtonClicked((int)button.Tag);
        }

        /// <summary>
        /// This dispatches on the button ids declared above. It is public so that callers outside
        /// the class can trigger the same actions by id. Unknown ids do nothing.
        /// </summary>
        public void OnButtonClicked(int currentViewId)
        {
            switch (currentViewId)
            {
                case SettingsButtonId:
                    {
                        // In right-to-left layouts, the settings window opens on the left side
                        // instead of the right.
                        DesktopAffiliation desktopAffiliation = MainActivityBase.DeviceConstants.IsRtl ? DesktopAffiliation.Left : DesktopAffiliation.Right;
                        MainActivityBase.WindowsManagerBase.CreateNewWindowAsync(WindowTypes.Personalize.ToString(), "Personalize", desktopAffiliation, 12);
                    }
                    break;

                case TodayButtonId:
                    try
                    {
                        // Ensure the calendar changes are applied immediate in case the settings were changed
                        OnCalendarSettingsChanged(null, null);
                        DateTime dt = DateTime.Now;

                        // Only way to reliably go to Now, because the default is set for the last time you set it. So must set to Today explicit. Note SelectedDate must be set.
                        Java.Util.Calendar GMTCalendar = Java.Util.Calendar.GetInstance(TimeZone.Default);
                        // Set changes only year, month and day. The time of day stays the current
                        // time taken by GetInstance.
                        GMTCalendar.Set(dt.Year, dt.Month - 1, dt.Day);

                        // The view mode is switched to month view before the move, so the jump is
                        // shown in month view.
                        sfCalendar.ViewMode = ViewMode.MonthView;
                        sfCalendar.MoveToDate = GMTCalendar;
                        // SelectedDate has to be set along with MoveToDate, or the selection stays
                        // on the last chosen date.
                        sfCalendar.SelectedDate = GMTCalendar;
                    }
                    catch
                    {
                    }
                    break;

                case ResizeButtonId:
                    try
                    {
                        string fragmentTag = "TimeViewResize_fragment";

                        // Only one resize dialog is kept. The previous control is disposed before
                        // a new one replaces it.
                        resizeControl?.Dispose();

                        resizeControl = new ResizeControl(MainActivityBase);
                        dialogFrag = new TransparentDialogFragment(resizeControl);

                        // The control is given this view, whose OnPress* and OnResetSize methods
                        // do the resizing.
                        resizeControl.Initialize(this);

                        dialogFrag.Show(MainActivityBase.SupportFragmentManager, fragmentTag);
                    }
                    catch (Exception ex)
                    {
                        BaseUtilities.ShowToast(MainActivityBase, Resource.String.FatalError);
                        BaseUtilities.SendEmailForBenignException(MainActivityBase, ex, "Error during TimeViewResizeButtonClick");
                    }

                    break;

                case TimeButtonId:
                    {
                        Intent alarmIntent = new Intent(AlarmClock.ActionShowAlarms);
                        // NewTask is needed to start an activity in another app from a
                        // non-activity context.
                        alarmIntent.SetFlags(ActivityFlags.NewTask);
                        MainActivityBase.TryStartActivity(alarmIntent);
                        return;
                    }

                case CalenderButtonId:
                    {
                        Android.Net.Uri.Builder builder = CalendarContract.ContentUri.BuildUpon();
                        builder.AppendPath("time");
                        // TimeInMillis is milliseconds since the epoch, so the locale used here
                        // does not change the value.
                        ContentUris.AppendId(builder, Java.Util.Calendar.GetInstance(BaseUtilities.DeviceLocale(MainActivityBase)).TimeInMillis);
                        Intent intent = new Intent(Intent.ActionView)
                            .SetData(builder.Build());
                        MainActivityBase.TryStartActivity(intent);
                    }
                    break;

                case AddEventButtonId:
                    {
                        Intent intent = new Intent(Intent.ActionEdit);
                        intent.SetType("vnd.android.cursor.item/event");

                        // SelectedDate supplies the start of the new event. The default length is
                        // one hour, since 3,600,000 ms is 60 minutes.
                        long beginTime = sfCalendar.SelectedDate.TimeInMillis;
                        intent.PutExtra(CalendarContract.ExtraEventBeginTime, beginTime);
                        intent.PutExtra(CalendarContract.ExtraEventEndTime, beginTime + 3600000L);

                        MainActivityBase.TryStartActivity(intent);
                    }
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Builds a new calendar control from the current settings and replaces the old one
        /// entirely. The old control is unhooked and disposed before the new one is created. When
        /// this is called on the UI thread, Activity.RunOnUiThread runs the block at once, so code
        /// that follows the call sees the new control.
        /// </summary>
        private void OnCalendarSettingsChanged(object sender, EventArgs e)
        {
            // Must run on UI thread
            MainActivityBase.RunOnUiThread(() =>
            {
                try
                {
                    LauncherSettings launcherSettings = MainActivityBase.LauncherSettings;

                    sfCalendarLayout.RemoveAllViews();

                    DisposeExistingCalendar();

                    sfCalendar = new SfCalendar(MainActivityBase);
                    // MinValue clears the month cache, so the next populate for the fresh control
                    // always runs a query instead of being skipped as already loaded.
                    currentMonthWithEventsPopulated = DateTime.MinValue;

                    // The control must be added to the layout before its LayoutParameters are read
                    // further down, because a view that has no parent yet has no layout parameters
                    // to change.
                    sfCalendarLayout.AddView(sfCalendar);

                    sfCalendar.ShowNavigationButtons = true;

                    sfCalendar.NavigationDirection = launcherSettings.SwipeVerticallyToChangeMonth ? NavigationDirection.Vertical : NavigationDirection.Horizontal;
                    sfCalendar.InlineViewMode = launcherSettings.ShowEventsAsAgenda ? InlineViewMode.Agenda : InlineViewMode.Inline;
                    sfCalendar.AgendaViewHeight = launcherSettings.CalendarAgendaViewSize;

                    // Update the actual size of the control
                    ViewGroup.LayoutParams param1 = sfCalendar.LayoutParameters;
                    param1.Width = launcherSettings.CalendarWidth;
                    param1.Height = launcherSettings.CalendarHeight;
                    sfCalendar.LayoutParameters = param1;

                    CultureInfo cultureInfo = MainActivityBase.CurrentCulture;
                    string languageCode = cultureInfo.TwoLetterISOLanguageName;      // i.e. "en"

                    // This doesn't preserve the capitalized form as is done by .NET. I'd like to figure out a way to keep this properly cased.
                    string countryCode = new RegionInfo(cultureInfo.LCID).Name;      // i.e. "US"

                    sfCalendar.Locale = new Java.Util.Locale(languageCode, countryCode);

                    sfCalendar.YearViewMode = launcherSettings.DoNotDisplayDaysInYearView ? YearViewMode.DisplayOnlyMonthsInYearView : YearViewMode.DisplayDaysInYearView;

                    if (launcherSettings.MondayAsFirstCalendarDay)
                    {
                        sfCalendar.FirstDayOfWeek = 2;      // Monday in java.util.Calendar numbering
                    }

                    sfCalendar.ShowLeadingAndTrailingDays = true;


                    sfCalendar.ShowEventsInline = launcherSettings.ShowEventsInCalendar;

                    MonthViewLabelSetting monthViewLabelSetting = new MonthViewLabelSetting
                    {
                        DayFormat = "EEE",
                        DateLabelSize = MainActivityBase.DeviceConstants.CalendarDateLabelSize
                    };

                    MonthViewSettings monthViewSettings = new MonthViewSettings
                    {
                        DayHeight = MainActivityBase.DeviceConstants.ButtonSize,
                        MonthViewLabelSetting = monthViewLabelSetting,
                        InlineAppointmentTextSize = MainActivityBase.DeviceConstants.TextSize,
                        InlineAppointmentTimeTextSize = MainActivityBase.DeviceConstants.SmallTextSize
                    };

                    sfCalendar.MonthViewSettings = monthViewSettings;

                    sfCalendar.HeaderHeight = MainActivityBase.DeviceConstants.ButtonSize;

                    sfCalendar.MonthChanged += SfCalendar_MonthChanged;

                    // Colours are applied last, once MonthViewSettings exists. This step ends with
                    // a forced event load, so the new control gets its events even if the month
                    // has not changed.
                    UpdateCalendarControlColorDependentSettings();
                }
                catch (Exception ex)
                {
                    BaseUtilities.SendEmailForBenignException(MainActivityBase, ex, "OnCalendarSettingsChanged");
                }
            });
        }

        /// <summary>
        /// This function cannot be called on construction, since the ThemeUtilities color instances depend on settings. This will be called when needed.
        /// </summary>
        private void UpdateCalendarControlColorDependentSettings()
        {
            try
            {
                // This is computed before the null check, so GetEventColor has a current default
                // colour even when no calendar exists yet.
                defaultEventColor = BaseUtilities.ChangeColorWeight(ThemeUtilities.ThemeColorWithNoTransparency, 80);

                if (sfCalendar == null)
                {
                    return;
                }

                Color todaySelectionColor = BaseUtilities.ConvertColorResourceToColor(MainActivityBase, Resource.Color.accent);

                Color baseColor = ThemeUtilities.ThemeColorWithNoTransparency;
                Color DateSelectionColor = BaseUtilities.ChangeColorWeight(baseColor, 60);
                Color WeekEndBackground = BaseUtilities.ChangeColorWeight(baseColor, 10);
                Color AdditionalBackgroundColor = BaseUtilities.ChangeColorWeight(baseColor, 20);
                Color MonthHeaderBackgroundColor = BaseUtilities.ChangeColorWeight(baseColor, 40);

                YearViewSettings yearViewSettings = new YearViewSettings
                {
                    YearHeaderTextColor = ThemeUtilities.MyTextColor,
                    YearHeaderBackground = AdditionalBackgroundColor,
                    YearLayoutBackground = baseColor,
                    MonthHeaderTextColor = ThemeUtilities.MyTextColor,
                    DateTextColor = ThemeUtilities.MyTextColor,
                    MonthHeaderBackground = MonthHeaderBackgroundColor,
                };

                MonthViewSettings monthViewSettings = sfCalendar.MonthViewSettings;

                // Not clear if I need all of these.
                monthViewSettings.TodayTextColor = ThemeUtilities.MyTextColor;
                monthViewSettings.TodayBorderColor = ThemeUtilities.MyTextColor;
                monthViewSettings.WeekDayTextColor = ThemeUtilities.MyTextColor;
                monthViewSettings.WeekEndBackgroundColor = MainActivityBase.LauncherSettings.DoNotHighlightWeekendColumns ? baseColor : WeekEndBackground;
                monthViewSettings.CurrentMonthBackgroundColor = baseColor;         // Using base global settings
                monthViewSettings.DisabledBackgroundColor = baseColor;
                monthViewSettings.PreviousMonthBackgroundColor = baseColor;         // Using base global settings
                monthViewSettings.PreviousMonthTextColor = ThemeUtilities.MyDullTextColor;
                monthViewSettings.WeekDayBackgroundColor = MonthHeaderBackgroundColor;
                monthViewSettings.TodaySelectionBackgroundColor = todaySelectionColor;
                monthViewSettings.TodaySelectionTextColor = ThemeUtilities.MyTextColor;
                monthViewSettings.SelectedDayTextColor = ThemeUtilities.MyTextColor;
                monthViewSettings.CurrentMonthTextColor = ThemeUtilities.MyTextColor;
                monthViewSettings.DateSelectionColor = DateSelectionColor;
                monthViewSettings.AgendaSelectedDateColor = MainActivityBase.DeviceConstants.LauncherBlack;

                // Both of these appear to be needed
                monthViewSettings.InlineTextColor = ThemeUtilities.MyTextColor;
                monthViewSettings.InlineBackgroundColor = MonthHeaderBackgroundColor;

                sfCalendar.YearViewSettings = yearViewSettings;

                sfCalendar.SetBackgroundColor(baseColor);
                sfCalendar.HeaderBackgroundColor = AdditionalBackgroundColor;
                sfCalendar.HeaderTextColor = ThemeUtilities.MyTextColor;

                // The default event colour is copied into each item when it is loaded, so items
                // must be reloaded to pick up a new theme colour.
                PopulateCalendarEventsForMonth(true);
            }
            catch (Exception)
            {
            }
        }

        private void SfCalendar_MonthChanged(object sender, MonthChangedEventArgs e)
        {
            // Moved to another month, so update the events for that new month
            PopulateCalendarEventsForMonth();
        }

        /// <summary>
        /// Sets events in the current view month only (including leading and trailing days)
        /// </summary>
        private void PopulateCalendarEventsForMonth(bool forcePopulate = false)
        {
            // With events turned off, the data source and the cache are cleared, so turning events
            // back on always reloads.
            if (!MainActivityBase.LauncherSettings.ShowEventsInCalendar)
            {
                currentMonthWithEventsPopulated = DateTime.MinValue;
                sfCalendar.DataSource = null;
                return;
            }

            Java.Util.Calendar displayDate = sfCalendar.DisplayDate;
            int year = displayDate.Get(CalendarField.Year);
            // java.util.Calendar months are 0-based, so January comes back as 0 and becomes 1
            // here.
            int month = displayDate.Get(CalendarField.Month) + 1;
            int day = 1;
            DateTime firstOfMonth = new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Local);

            // This returns without touching the cache, so the month is still loaded once inline
            // events are turned on or the permission is granted.
            if (!sfCalendar.ShowEventsInline || !MainActivityBase.PermissionsManager.CheckWriteCalendarPermission(116))
            {
                return;
            }

            // If we are already showing events in the correct month, do nothing
            if (!forcePopulate && currentMonthWithEventsPopulated == firstOfMonth)
            {
                return;
            }

            // The month is marked as loaded before the background query finishes. If that query
            // fails, this month is not queried again until a forced populate or until a different
            // month is shown.
            currentMonthWithEventsPopulated = firstOfMonth;

            PopulateEventsForMonth(firstOfMonth);
        }

        private void PopulateEventsForMonth(DateTime month)
        {
            if (MainActivityBase.LauncherSettings.SelectedCalendars.Count > 0)
            {
                // Each call starts a new worker, so the calendar query never runs on the UI
                // thread. Loads started close together can overlap, and the one that finishes last
                // sets the DataSource.
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += BackgroundWorker_DoWork;
                backgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
                backgroundWorker.RunWorkerAsync(month);
            }
        }

        /// <summary>
        /// This worker thread reads calendar event instances for the current range of dates.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Color black = ThemeUtilities.ThemeColorWithNoTransparency;

                CalendarEventCollection calendarEvents = new CalendarEventCollection();

                DateTime month = (DateTime)e.Argument;
                string[] projection = new string[]{
                    CalendarContract.Instances.EventId,
                    CalendarContract.Instances.InterfaceConsts.CalendarId,
                    CalendarContract.Instances.InterfaceConsts.CalendarDisplayName,
                    CalendarContract.Instances.InterfaceConsts.Title,
                    CalendarContract.Instances.Begin,
                    CalendarContract.Instances.End,
                    CalendarContract.Instances.InterfaceConsts.AllDay,
                    CalendarContract.Instances.InterfaceConsts.EventColor
                };

                // Expand by a week on front and back so that leading and trailing days are populated. This is kind of an expensive operation in terms of time, especially for users with many events.
                DateTime startMonth = month.Subtract(TimeSpan.FromDays(6)); ;
                DateTime endMonth = startMonth.AddDays(50);

                long startMillis = BaseUtilities.DateTimeInLong(startMonth);
                long endMillis = BaseUtilities.DateTimeInLong(endMonth);

                // Construct the query with the desired date range.
                Android.Net.Uri.Builder builder = CalendarContract.Instances.ContentUri.BuildUpon();
                // The Instances URI takes the begin and end of the range as two path segments, in
                // that order. Recurring events come back as one row per occurrence within the
                // range.
                ContentUris.AppendId(builder, startMillis);
                ContentUris.AppendId(builder, endMillis);
                Android.Net.Uri uri = builder.Build();

                // Submit the query
                using (ICursor cur = MainActivityBase.ContentResolver.Query(uri, projection, null, null, $"{CalendarContract.Instances.StartDay} ASC"))
                {
                    // A null cursor, or one with no rows, still leads to an empty collection being
                    // assigned.
                    while (cur != null && cur.MoveToNext())
                    {
                        //At least with S20, I didn't need to transform the date/time to local. Syncfusion then displayed it without correction. Not sure
                        // if this is a fluke.
                        long eventID = cur.GetLong(0);
                        long calendarID = cur.GetLong(1);

                        // Events are filtered by the selected calendars here, not in the query.
                        if (!MainActivityBase.LauncherSettings.IsCalendarSelected(calendarID))
                        {
                            continue;
                        }

                        string calendarDisplayName = cur.GetString(2);
                        string title = cur.GetString(3);
                        long start = cur.GetLong(4);
                        long end = cur.GetLong(5);
                        // The AllDay column holds 0 or 1.
                        bool isAllDayEvent = cur.GetLong(6) == 1;
                        int eventColor = cur.GetInt(7);

                        DateTime startDateTime = BaseUtilities.ConvertLongToDateTime(start, isAllDayEvent);
                        DateTime endDateTime = BaseUtilities.ConvertLongToDateTime(end, isAllDayEvent);

                        LauncherCalendarInlineEvent calendarEvent = new LauncherCalendarInlineEvent
                        {
                            EventId = eventID,        // eventID, NOT calendarID, to link to the events in the same series
                            CalendarId = 5,
                            StartTime = ConvertDateTimeToCalender(startDateTime, isAllDayEvent),
                            EndTime = ConvertDateTimeToCalender(isAllDayEvent ? startDateTime : endDateTime, isAllDayEvent),
                            Subject = title + " / " + calendarDisplayName,
                            Color = GetEventColor(eventColor),
                            IsAllDay = isAllDayEvent            // This is important to map to the calendar subject correctly. Otherwise it can't find the subject
                            // Note that subject is the title, and therefore is the text for the inline event text.
                        };

                        calendarEvents.Add(calendarEvent);
                    }
                }

                // DataSource must be set on the UI thread. The check skips the update when the
                // view has been disposed in the meantime.
                MainActivityBase.RunOnUiThread(() =>
                {
                    if (!IsDisposed && sfCalendar != null)
                    {
                        sfCalendar.DataSource = calendarEvents;
                    }
                });
            }
            catch
            {
                // Benign on no permissions. Otherwise, what to do??
            }
        }

        private Color GetEventColor(int colorRgb)
        {
            // A colour value of 0 means the event has no colour of its own. Events also get the
            // default colour when inheriting is turned off.
            if (colorRgb == 0 || !MainActivityBase.LauncherSettings.InheritEventColors)
            {
                return defaultEventColor;
            }

            try
            {
                // Only the RGB parts are used; the event's own alpha is dropped and the fixed
                // value 100 is passed instead.
                int red = Color.GetRedComponent(colorRgb);
                int blue = Color.GetBlueComponent(colorRgb);
                int green = Color.GetGreenComponent(colorRgb);

                return (BaseUtilities.GetColorFromRGBA(red, green, blue, 100));
            }
            catch
            {
                return defaultEventColor;
            }
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }

            // This appears to cause an exception on the UI thread if the calendar was repopulated while this Task is still running.
            // Specifically in Syncfusion.Core.Platform.SyncfusionView.OnItemTapped(Single x, Single y, Single touchSlopFactor, ITapVisual tapVisual)
            // This is totally avoidable. See this post. Set it once.
            // https://stackoverflow.com/questions/6702079/does-event-handlers-registered-with-implicitly-typed-lambda-expression-get-regis
            sfCalendar.InlineItemTapped -= SfCalendar_InlineItemTapped;
            sfCalendar.InlineItemTapped += SfCalendar_InlineItemTapped;
        }

        /// <summary>
        /// This is a shortcut for when you tap an event. The date tap is within the Calendar.Java.CalendarHeaderTouchListener.OnSingleTapConfirmed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SfCalendar_InlineItemTapped(object sender, InlineItemTappedEventArgs e)
        {
            try
            {
                // If the tapped item is not a LauncherCalendarInlineEvent, inlineItem is null and
                // the exception is swallowed below.
                LauncherCalendarInlineEvent inlineItem = e.InlineEvent as LauncherCalendarInlineEvent;

                Intent intent = new Intent(Intent.ActionView);

                // Using the event id appears to be how you launch the open event dialog. Using the calendar id appears to take you to the calendar.
                string path = $"{CalendarContract.Events.ContentUri}/{inlineItem.EventId}";

                intent.SetData(Android.Net.Uri.Parse(path));
                intent.SetFlags(ActivityFlags.NewTask);

                MainActivityBase.TryStartActivity(intent);

            }
            catch
            {
                // benign
            }
        }

        /// <summary>
        /// The Calendar Control uses Java datetimes, so we need a converter.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="allday">Calendar start time must not include a timezone designation for all-day events.</param>
        /// <returns></returns>
        private Java.Util.Calendar ConvertDateTimeToCalender(DateTime dateTime, bool allday)
        {
            // Calendar.Instance starts at the current time in the default time zone. Set
            // overwrites every field down to seconds, but the milliseconds stay those of the
            // current time.
            Java.Util.Calendar GMTCalendar = Java.Util.Calendar.Instance;
            // Months are 0-based in java.util.Calendar, so March (3) becomes 2.
            GMTCalendar.Set(dateTime.Year, dateTime.Month - 1, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);

            return GMTCalendar;
        }

        /// <summary>
        /// Triggered when the overall Rainmeter settings have changed, such as Theme, or WinX mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void WinXSettingsChanged(object sender, EventArgs e)
        {
            // Might need to adjust margins when WinX appearance changes
            AdjustLayoutAlignmentRules(DynamicViewAlignment.LeftOrRightAlignedDevice);

            // The parent settings alone don't account for the anchored alignment, and I don't want that to change anyway
            base.WinXSettingsChanged(sender, e);

            // Update anything depends on themes, opacity, or WinX mode
            UpdateCalendarControlColorDependentSettings();
        }

        #region Background extension bar resize

        public void OnDialogLaunch()
        {
        }

        /// <summary>
        /// Each step has its own try, so a failed dismiss does not stop the control from being
        /// disposed.
        /// </summary>
        public void OnDialogDismiss()
        {
            try
            {
                dialogFrag?.Dismiss();
            }
            catch
            {
            }

            try
            {
                resizeControl?.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shrinks the height by one step, but never below minCalendarSize. For example, with
        /// height 300, step 20 and minimum 290, the result is 290. The new size is saved in the
        /// settings.
        /// </summary>
        public void OnPressDownArrow()
        {
            try
            {
                ViewGroup.LayoutParams param1 = sfCalendar.LayoutParameters;

                int height = System.Math.Max(minCalendarSize, MainActivityBase.LauncherSettings.CalendarHeight - sizeChangeStep);
                param1.Height = height;

                sfCalendar.LayoutParameters = param1;
                MainActivityBase.LauncherSettings.UpdateCalendarHeight(height);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The left arrow widens the calendar by one step. The minimum size still applies.
        /// </summary>
        public void OnPressLeftArrow()
        {
            try
            {
                ViewGroup.LayoutParams param1 = sfCalendar.LayoutParameters;

                int width = System.Math.Max(minCalendarSize, MainActivityBase.LauncherSettings.CalendarWidth + sizeChangeStep);

                param1.Width = width;

                sfCalendar.LayoutParameters = param1;

                MainActivityBase.LauncherSettings.UpdateCalendarWidth(width);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The right arrow narrows the calendar by one step, down to minCalendarSize.
        /// </summary>
        public void OnPressRightArrow()
        {
            try
            {
                ViewGroup.LayoutParams param1 = sfCalendar.LayoutParameters;

                int width = System.Math.Max(minCalendarSize, MainActivityBase.LauncherSettings.CalendarWidth - sizeChangeStep);

                param1.Width = width;

                sfCalendar.LayoutParameters = param1;
                MainActivityBase.LauncherSettings.UpdateCalendarWidth(width);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Grows the height by one step and saves it. The minimum size still applies.
        /// </summary>
        public void OnPressUpArrow()
        {
            try
            {
                ViewGroup.LayoutParams param1 = sfCalendar.LayoutParameters;

                int height = System.Math.Max(minCalendarSize, MainActivityBase.LauncherSettings.CalendarHeight + sizeChangeStep);
                param1.Height = height;


                sfCalendar.LayoutParameters = param1;
                MainActivityBase.LauncherSettings.UpdateCalendarHeight(height);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Restores the device default width and height and saves both. No clamping is applied.
        /// </summary>
        public void OnResetSize()
        {
            try
            {
                ViewGroup.LayoutParams param1 = sfCalendar.LayoutParameters;

                int height = MainActivityBase.DeviceConstants.DefaultCalendarHeight;
                param1.Height = height;

                int width = MainActivityBase.DeviceConstants.DefaultCalendarWidth;
                param1.Width = width;

                sfCalendar.LayoutParameters = param1;

                MainActivityBase.LauncherSettings.UpdateCalendarHeight(height);
                MainActivityBase.LauncherSettings.UpdateCalendarWidth(width);

            }
            catch
            {
            }
        }

        #endregion

        #region Static / Instance Dispose

        /// <summary>
        /// This is called from the finalize function when the GC is in play. Changes, such as setting objects to null, will have no affect, because the class is already deleted. Only used to destroy OS resources when they aren't part of the .net lifecycle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Repeated calls return at once, so the cleanup below runs only once.
            if (IsDisposed)
            {
                return;
            }

            // In C#, better to have been cleaned up with Dispose, which suppresses finalize.
            if (disposing)
            {
                // Put any cleanup inside here

                Log.Debug(TAG, "Disposing");

                // Click handlers are detached before the views are disposed.
                BaseUtilities.RemoveButtonHandlers(dateSettingsButton, OnButtonClicked);
                BaseUtilities.RemoveButtonHandlers(todayButton, OnButtonClicked);
                BaseUtilities.RemoveButtonHandlers(resizeButton, OnButtonClicked);
                BaseUtilities.RemoveButtonHandlers(timeTextView, OnButtonClicked);
                BaseUtilities.RemoveButtonHandlers(dateView, OnButtonClicked);
                BaseUtilities.RemoveButtonHandlers(addEventButton, OnButtonClicked);

                resizeControl?.Dispose();

                resizeButton?.Dispose();
                todayButton?.Dispose();
                dateSettingsButton?.Dispose();
                timeTextView?.Dispose();
                dateView?.Dispose();
                addEventButton?.Dispose();

                // During teardown the activity or its settings may already be gone.
                if (MainActivityBase != null && MainActivityBase.LauncherSettings != null)
                {
                    MainActivityBase.LauncherSettings.CalendarSettingChanged -= OnCalendarSettingsChanged;
                    MainActivityBase.LauncherSettings.ShowEventsInCalendarSettingChanged -= LauncherSettings_ShowEventsInCalendarSettingChanged;
                }

                // Dispose is not sufficient to execute the calendar destructor
                DisposeExistingCalendar();

                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The control's events are unhooked before it is disposed, so the old control no longer
        /// calls into this view.
        /// </summary>
        private void DisposeExistingCalendar()
        {
            if (sfCalendar != null)
            {
                sfCalendar.MonthChanged -= SfCalendar_MonthChanged;
                sfCalendar.InlineItemTapped -= SfCalendar_InlineItemTapped;
                sfCalendar.Dispose();
            }
        }

        #endregion
    }
}
