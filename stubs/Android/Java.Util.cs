// Stand-in for Java.Util of Mono.Android, over .NET: Calendar over DateTimeOffset and TimeZoneInfo,
// Locale over the language tag, TimeZone over TimeZoneInfo, Date, and Scanner over a text reader.
using System.Globalization;

namespace Java.Util
{
    public enum CalendarField
    {
        Era = 0,
        Year = 1,
        Month = 2,
        WeekOfYear = 3,
        DayOfMonth = 5,
        DayOfYear = 6,
        DayOfWeek = 7,
        AmPm = 9,
        Hour = 10,
        HourOfDay = 11,
        Minute = 12,
        Second = 13,
        Millisecond = 14,
    }

    /// <summary>A point in time seen in a time zone, with Java's 0-based months.</summary>
    public partial class Calendar : Java.Lang.Object
    {
        private DateTimeOffset time;

        protected Calendar(TimeZone zone, Locale locale)
        {
            TimeZone = zone;
            Locale = locale;
            TimeInMillis = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public static Calendar Instance => GetInstance(TimeZone.Default, Locale.Default);

        public static Calendar GetInstance(TimeZone zone) => GetInstance(zone, Locale.Default);

        public static Calendar GetInstance(Locale locale) => GetInstance(TimeZone.Default, locale);

        public static Calendar GetInstance(TimeZone zone, Locale locale) => new(zone, locale);

        public TimeZone TimeZone { get; set; }

        internal Locale Locale { get; }

        public long TimeInMillis
        {
            get => time.ToUnixTimeMilliseconds();
            set => time = TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeMilliseconds(value), TimeZone.Info);
        }

        public Date Time
        {
            get => new(TimeInMillis);
            set => TimeInMillis = value.Time;
        }

        private void SetLocal(DateTime local) => TimeInMillis = new DateTimeOffset(local, TimeZone.Info.GetUtcOffset(local)).ToUnixTimeMilliseconds();

        /// <summary>
        /// WeekOfYear here is the ISO week, where weeks start on Monday and week 1 holds the first
        /// Thursday. Java's Calendar counts weeks by the locale's first day of week and minimal
        /// days, so results can differ near the turn of the year and on Sundays.
        /// </summary>
        public int Get(CalendarField field) => field switch
        {
            CalendarField.Era => 1,
            CalendarField.Year => time.Year,
            CalendarField.Month => time.Month - 1,
            CalendarField.WeekOfYear => ISOWeek.GetWeekOfYear(time.DateTime),
            CalendarField.DayOfMonth => time.Day,
            CalendarField.DayOfYear => time.DayOfYear,
            CalendarField.DayOfWeek => (int)time.DayOfWeek + 1,
            CalendarField.AmPm => time.Hour < 12 ? 0 : 1,
            CalendarField.Hour => time.Hour % 12,
            CalendarField.HourOfDay => time.Hour,
            CalendarField.Minute => time.Minute,
            CalendarField.Second => time.Second,
            CalendarField.Millisecond => time.Millisecond,
            _ => throw new Java.Lang.IllegalArgumentException("field " + field),
        };

        /// <summary>
        /// Unlike Java, Era, AmPm and WeekOfYear are ignored here and the time stays as it was. A
        /// month change also keeps the day in range: setting Month to 1 on January 31 gives
        /// February 28 or 29, where a lenient Java calendar rolls on into March.
        /// </summary>
        public void Set(CalendarField field, int value)
        {
            DateTime t = time.DateTime;
            SetLocal(field switch
            {
                CalendarField.Year => t.AddYears(value - t.Year),
                CalendarField.Month => t.AddMonths(value - (t.Month - 1)),
                CalendarField.DayOfMonth => t.AddDays(value - t.Day),
                CalendarField.DayOfYear => t.AddDays(value - t.DayOfYear),
                CalendarField.DayOfWeek => t.AddDays(value - ((int)t.DayOfWeek + 1)),
                CalendarField.HourOfDay => t.AddHours(value - t.Hour),
                CalendarField.Hour => t.AddHours(value - t.Hour % 12),
                CalendarField.Minute => t.AddMinutes(value - t.Minute),
                CalendarField.Second => t.AddSeconds(value - t.Second),
                CalendarField.Millisecond => t.AddMilliseconds(value - t.Millisecond),
                _ => t,
            });
        }

        public void Set(int year, int month, int date) => Set(year, month, date, time.Hour, time.Minute, time.Second);

        public void Set(int year, int month, int date, int hourOfDay, int minute) => Set(year, month, date, hourOfDay, minute, time.Second);

        /// <summary>As Java, out-of-range values roll over (month 12 is January of the next year).</summary>
        public void Set(int year, int month, int date, int hourOfDay, int minute, int second) =>
            SetLocal(new DateTime(year, 1, 1).AddMonths(month).AddDays(date - 1).AddHours(hourOfDay).AddMinutes(minute).AddSeconds(second).AddMilliseconds(time.Millisecond));

        public void Add(CalendarField field, int amount)
        {
            DateTime t = time.DateTime;
            SetLocal(field switch
            {
                CalendarField.Year => t.AddYears(amount),
                CalendarField.Month => t.AddMonths(amount),
                CalendarField.WeekOfYear => t.AddDays(7 * amount),
                CalendarField.DayOfMonth or CalendarField.DayOfYear or CalendarField.DayOfWeek => t.AddDays(amount),
                CalendarField.Hour or CalendarField.HourOfDay => t.AddHours(amount),
                CalendarField.Minute => t.AddMinutes(amount),
                CalendarField.Second => t.AddSeconds(amount),
                CalendarField.Millisecond => t.AddMilliseconds(amount),
                _ => t,
            });
        }

        public Java.Lang.Object Clone()
        {
            var copy = new Calendar(TimeZone, Locale);
            copy.TimeInMillis = TimeInMillis;
            return copy;
        }

        public override bool Equals(object obj) => obj is Calendar c && c.TimeInMillis == TimeInMillis && c.TimeZone.ID == TimeZone.ID;

        public override int GetHashCode() => TimeInMillis.GetHashCode();

        public override string ToString() => time.ToString("o");
    }

    public partial class Date : Java.Lang.Object
    {
        public Date() : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) { }

        public Date(long date) => Time = date;

        public long Time { get; set; }

        public override bool Equals(object obj) => obj is Date d && d.Time == Time;

        public override int GetHashCode() => Time.GetHashCode();

        /// <summary>
        /// This always prints the time in UTC with the literal zone name "UTC". Java's
        /// Date.toString uses the default time zone and its abbreviation.
        /// </summary>
        public override string ToString() => DateTimeOffset.FromUnixTimeMilliseconds(Time).ToString("ddd MMM dd HH:mm:ss 'UTC' yyyy", CultureInfo.InvariantCulture);
    }

    public partial class TimeZone : Java.Lang.Object
    {
        internal TimeZone(TimeZoneInfo info) => Info = info;

        internal TimeZoneInfo Info { get; }

        /// <summary>The device's time zone: the configuration's, else the host's.</summary>
        public static TimeZone Default => new(StandIn.Device.Config.TimeZone is { } id ? TimeZoneInfo.FindSystemTimeZoneById(id) : TimeZoneInfo.Local);

        public string ID => Info.Id;

        public string DisplayName => Info.DisplayName;

        public int GetOffset(long date) => (int)Info.GetUtcOffset(DateTimeOffset.FromUnixTimeMilliseconds(date)).TotalMilliseconds;
    }

    public partial class Locale : Java.Lang.Object
    {
        public Locale(string language) : this(language, "") { }

        public Locale(string language, string country)
        {
            Language = (language ?? "").ToLowerInvariant();
            Country = (country ?? "").ToUpperInvariant();
        }

        /// <summary>The device's locale, from its configuration (a language tag such as "en-US").</summary>
        public static Locale Default => ForLanguageTag(StandIn.Device.Config.Locale);

        public static Locale ForLanguageTag(string languageTag)
        {
            string[] parts = (languageTag ?? "").Split('-', '_');
            return new Locale(parts[0], parts.Length > 1 ? parts[1] : "");
        }

        public string Language { get; }

        public string Country { get; }

        public string DisplayName => Culture?.EnglishName ?? ToString();

        private CultureInfo Culture
        {
            get
            {
                try
                {
                    return CultureInfo.GetCultureInfo(ToLanguageTag());
                }
                catch (CultureNotFoundException)
                {
                    return null;
                }
            }
        }

        public string ToLanguageTag() => Country.Length == 0 ? (Language.Length == 0 ? "und" : Language) : Language + "-" + Country;

        public override bool Equals(object obj) => obj is Locale l && l.Language == Language && l.Country == Country;

        public override int GetHashCode() => HashCode.Combine(Language, Country);

        public override string ToString() => Country.Length == 0 ? Language : Language + "_" + Country;
    }

    /// <summary>Reads a file (or stream) line by line.</summary>
    public sealed partial class Scanner : Java.Lang.Object
    {
        private readonly TextReader reader;

        public Scanner(Java.IO.File source)
        {
            try
            {
                reader = new StreamReader(source.Path);
            }
            catch (System.IO.FileNotFoundException e)
            {
                throw new Java.IO.FileNotFoundException(e.Message);
            }
        }

        public bool HasNextLine => reader.Peek() >= 0;

        public string NextLine() => reader.ReadLine() ?? throw new NoSuchElementException("No line found");

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                reader.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public partial class NoSuchElementException : Java.Lang.RuntimeException
    {
        public NoSuchElementException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public partial class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }

    public partial class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }
}

namespace StandIn
{
    public sealed partial class DeviceConfig
    {
        /// <summary>The device's language tag, e.g. "en-US".</summary>
        public string Locale { get; set; } = "en-US";

        /// <summary>The device's time zone id (IANA); null for the host's.</summary>
        public string TimeZone { get; set; }
    }
}
