// Stand-in for Syncfusion's SfCalendar for Xamarin.Android and for Syncfusion.Licensing, which no
// registry serves. The calendar is a view that keeps its settings, its inline events and its dates
// (nothing is drawn); moving it to a date of another month raises MonthChanged. The licence provider
// records the key and checks nothing.
using Android.Content;
using Android.Graphics;
using Com.Syncfusion.Calendar.Enums;
using JavaCalendar = Java.Util.Calendar;

namespace Com.Syncfusion.Calendar.Enums
{
    public enum ViewMode
    {
        MonthView = 0,
        YearView = 1,
    }

    public enum NavigationDirection
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public enum InlineViewMode
    {
        Inline = 0,
        Agenda = 1,
    }

    public enum YearViewMode
    {
        DisplayDaysInYearView = 0,
        DisplayOnlyMonthsInYearView = 1,
    }
}

namespace Com.Syncfusion.Calendar
{
    public partial class SfCalendar : Android.Views.ViewGroup
    {
        private JavaCalendar displayDate = JavaCalendar.Instance;

        public SfCalendar(Context context) : base(context) { }

        /// <summary>
        /// An empty layout pass. The stub places and draws nothing, whereas Syncfusion's SfCalendar
        /// shows its month and year views on screen.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        public event EventHandler<MonthChangedEventArgs> MonthChanged;

        /// <summary>
        /// Nothing in this stub raises InlineItemTapped, because no touch ever reaches it.
        /// Syncfusion's control raises it when the user taps an inline event.
        /// </summary>
        public event EventHandler<InlineItemTappedEventArgs> InlineItemTapped;

        public ViewMode ViewMode { get; set; }
        public NavigationDirection NavigationDirection { get; set; }
        public InlineViewMode InlineViewMode { get; set; }
        public YearViewMode YearViewMode { get; set; }
        public bool ShowNavigationButtons { get; set; }
        public int AgendaViewHeight { get; set; }
        public int HeaderHeight { get; set; }
        public Color HeaderBackgroundColor { get; set; }
        public Color HeaderTextColor { get; set; }
        public Java.Util.Locale Locale { get; set; }
        public int FirstDayOfWeek { get; set; } = 1;
        public bool ShowLeadingAndTrailingDays { get; set; }
        public bool ShowEventsInline { get; set; }
        public MonthViewSettings MonthViewSettings { get; set; } = new();
        public YearViewSettings YearViewSettings { get; set; } = new();
        public CalendarEventCollection DataSource { get; set; }
        public JavaCalendar SelectedDate { get; set; } = JavaCalendar.Instance;

        /// <summary>A date of the month shown.</summary>
        public JavaCalendar DisplayDate => displayDate;

        /// <summary>Shows the date's month; MonthChanged is raised where that is another month.</summary>
        public JavaCalendar MoveToDate
        {
            get => displayDate;
            set
            {
                JavaCalendar previous = displayDate;
                displayDate = value;
                if (previous.Get(Java.Util.CalendarField.Year) != value.Get(Java.Util.CalendarField.Year) || previous.Get(Java.Util.CalendarField.Month) != value.Get(Java.Util.CalendarField.Month))
                {
                    MonthChanged?.Invoke(this, new MonthChangedEventArgs(previous, value));
                }
            }
        }
    }

    public partial class MonthChangedEventArgs : EventArgs
    {
        internal MonthChangedEventArgs(JavaCalendar previousValue, JavaCalendar currentValue) => (PreviousValue, CurrentValue) = (previousValue, currentValue);

        public JavaCalendar PreviousValue { get; }
        public JavaCalendar CurrentValue { get; }
    }

    public partial class InlineItemTappedEventArgs : EventArgs
    {
        public CalendarInlineEvent InlineEvent { get; internal set; }
    }

    public partial class CalendarInlineEvent : Java.Lang.Object
    {
        public JavaCalendar StartTime { get; set; }
        public JavaCalendar EndTime { get; set; }
        public string Subject { get; set; }
        public Color Color { get; set; }
        public bool IsAllDay { get; set; }
    }

    public partial class CalendarEventCollection : List<CalendarInlineEvent>
    {
    }

    public partial class MonthViewLabelSetting : Java.Lang.Object
    {
        public string DayFormat { get; set; }
        public float DateLabelSize { get; set; }
    }

    public partial class MonthViewSettings : Java.Lang.Object
    {
        public int DayHeight { get; set; }
        public MonthViewLabelSetting MonthViewLabelSetting { get; set; }
        public float InlineAppointmentTextSize { get; set; }
        public float InlineAppointmentTimeTextSize { get; set; }
        public Color TodayTextColor { get; set; }
        public Color TodayBorderColor { get; set; }
        public Color WeekDayTextColor { get; set; }
        public Color WeekDayBackgroundColor { get; set; }
        public Color WeekEndBackgroundColor { get; set; }
        public Color CurrentMonthBackgroundColor { get; set; }
        public Color CurrentMonthTextColor { get; set; }
        public Color DisabledBackgroundColor { get; set; }
        public Color PreviousMonthBackgroundColor { get; set; }
        public Color PreviousMonthTextColor { get; set; }
        public Color TodaySelectionBackgroundColor { get; set; }
        public Color TodaySelectionTextColor { get; set; }
        public Color SelectedDayTextColor { get; set; }
        public Color DateSelectionColor { get; set; }
        public Color AgendaSelectedDateColor { get; set; }
        public Color InlineTextColor { get; set; }
        public Color InlineBackgroundColor { get; set; }
    }

    public partial class YearViewSettings : Java.Lang.Object
    {
        public Color YearHeaderTextColor { get; set; }
        public Color YearHeaderBackground { get; set; }
        public Color YearLayoutBackground { get; set; }
        public Color MonthHeaderTextColor { get; set; }
        public Color DateTextColor { get; set; }
        public Color MonthHeaderBackground { get; set; }
    }
}

namespace Syncfusion.Licensing
{
    public static partial class SyncfusionLicenseProvider
    {
        /// <summary>The keys registered, the newest last.</summary>
        public static List<string> RegisteredKeys { get; } = new();

        public static void RegisterLicense(string licenseKey) => RegisteredKeys.Add(licenseKey);
    }
}
