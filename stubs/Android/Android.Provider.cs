// Stand-in for Android.Provider of Mono.Android: the contracts of the device's content providers
// (contacts, calendar, media store: their URIs and columns, answered by ContentResolver.Query in
// Android.Content.Providers.cs), the settings kept in the device's configuration, and the
// settings screens' intent actions.
using Android.Content;
using Android.Graphics;
using StandIn;
using Uri = Android.Net.Uri;

namespace Android.Provider
{
    public enum ThumbnailKind
    {
        MiniKind = 1,
        FullScreenKind = 2,
        MicroKind = 3,
    }

    public enum VideoThumbnailKind
    {
        MiniKind = 1,
        FullScreenKind = 2,
        MicroKind = 3,
    }

    public sealed partial class Settings
    {
        public const string ActionSettings = "android.settings.SETTINGS";
        public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";
        public const string ActionBluetoothSettings = "android.settings.BLUETOOTH_SETTINGS";
        public const string ActionMemoryCardSettings = "android.settings.MEMORY_CARD_SETTINGS";
        public const string ActionManageApplicationsSettings = "android.settings.MANAGE_APPLICATIONS_SETTINGS";
        public const string ActionApplicationSettings = "android.settings.APPLICATION_SETTINGS";
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionLocaleSettings = "android.settings.LOCALE_SETTINGS";
        public const string ActionDisplaySettings = "android.settings.DISPLAY_SETTINGS";
        public const string ActionDateSettings = "android.settings.DATE_SETTINGS";
        public const string ActionBatterySaverSettings = "android.settings.BATTERY_SAVER_SETTINGS";
        public const string ActionNotificationListenerSettings = "android.settings.ACTION_NOTIFICATION_LISTENER_SETTINGS";
        public const string ActionNfcSettings = "android.settings.NFC_SETTINGS";
        public const string ActionDataRoamingSettings = "android.settings.DATA_ROAMING_SETTINGS";

        private Settings() { }

        private static int GetInt(Dictionary<string, string> table, string name) =>
            table.TryGetValue(name, out string value) && int.TryParse(value, out int number) ? number : throw new SettingNotFoundException(name);

        private static int GetInt(Dictionary<string, string> table, string name, int def) =>
            table.TryGetValue(name, out string value) && int.TryParse(value, out int number) ? number : def;

        public sealed partial class System
        {
            public const string ScreenBrightness = "screen_brightness";
            public const string ScreenBrightnessMode = "screen_brightness_mode";
            public const int ScreenBrightnessModeManual = 0;
            public const int ScreenBrightnessModeAutomatic = 1;
            public const string AccelerometerRotation = "accelerometer_rotation";

            private System() { }

            public static int GetInt(ContentResolver cr, string name) => Settings.GetInt(Device.Config.SystemSettings, name);

            public static int GetInt(ContentResolver cr, string name, int def) => Settings.GetInt(Device.Config.SystemSettings, name, def);

            /// <summary>
            /// The context is ignored, and only Device.IsGranted for WRITE_SETTINGS is asked.
            /// Android instead checks whether the context's package may write settings.
            /// </summary>
            public static bool CanWrite(Context context) => Device.IsGranted("android.permission.WRITE_SETTINGS");

            /// <summary>Changes a system setting, as only an app allowed to write settings may.</summary>
            public static bool PutInt(ContentResolver cr, string name, int value)
            {
                if (!Device.IsGranted("android.permission.WRITE_SETTINGS"))
                {
                    throw new Java.Lang.SecurityException("android.permission.WRITE_SETTINGS is not granted to write " + name);
                }
                Device.Config.SystemSettings[name] = value.ToString();
                return true;
            }
        }

        public sealed partial class Secure
        {
            private Secure() { }

            public static string GetString(ContentResolver resolver, string name) => Device.Config.SecureSettings.GetValueOrDefault(name);
        }

        public sealed partial class Global
        {
            public const string AirplaneModeOn = "airplane_mode_on";

            private Global() { }

            public static int GetInt(ContentResolver cr, string name, int def) => Settings.GetInt(Device.Config.GlobalSettings, name, def);
        }

        public sealed partial class Panel
        {
            public const string ActionWifi = "android.settings.panel.action.WIFI";

            private Panel() { }
        }

        public partial class SettingNotFoundException : Java.Lang.Exception
        {
            public SettingNotFoundException(string msg) : base(msg) { }
        }
    }

    public static partial class AlarmClock
    {
        public const string ActionShowAlarms = "android.intent.action.SHOW_ALARMS";
    }

    public static partial class ContactsContract
    {
        public static partial class Contacts
        {
            public static Uri ContentUri => Uri.Parse("content://com.android.contacts/contacts");

            public static Uri ContentLookupUri => Uri.Parse("content://com.android.contacts/contacts/lookup");

            public static Uri GetLookupUri(long contactId, string lookupKey) => Uri.Parse($"content://com.android.contacts/contacts/lookup/{(global::System.Uri.EscapeDataString(lookupKey))}/{contactId}");

            public static partial class InterfaceConsts
            {
                public const string Id = "_id";
                public const string DisplayName = "display_name";
                public const string LookupKey = "lookup";
                public const string Starred = "starred";
                public const string PhotoThumbnailUri = "photo_thumb_uri";
            }
        }
    }

    public static partial class CalendarContract
    {
        public const string ExtraEventBeginTime = "beginTime";
        public const string ExtraEventEndTime = "endTime";

        public static Uri ContentUri => Uri.Parse("content://com.android.calendar");

        public static partial class Calendars
        {
            public static Uri ContentUri => Uri.Parse("content://com.android.calendar/calendars");

            public static partial class InterfaceConsts
            {
                public const string Id = "_id";
                public const string CalendarDisplayName = "calendar_displayName";
                public const string AccountName = "account_name";
                public const string AccountType = "account_type";
            }
        }

        public static partial class Events
        {
            public static Uri ContentUri => Uri.Parse("content://com.android.calendar/events");
        }

        public static partial class Instances
        {
            public const string EventId = "event_id";
            public const string Begin = "begin";
            public const string End = "end";
            public const string StartDay = "startDay";

            public static Uri ContentUri => Uri.Parse("content://com.android.calendar/instances/when");

            public static partial class InterfaceConsts
            {
                public const string CalendarId = "calendar_id";
                public const string CalendarDisplayName = "calendar_displayName";
                public const string Title = "title";
                public const string AllDay = "allDay";
                public const string EventColor = "eventColor";
            }
        }
    }

    /// <summary>The media store: the pictures, videos and music files under the device's external storage.</summary>
    public static partial class MediaStore
    {
        /// <summary>
        /// Android asks the media provider and honours the decode options. This looks the file up
        /// in MediaFiles and ignores the resolver and options, and a missing or undecodable file
        /// gives null. Other kinds than micro shrink to fit 512 by 384 and keep their aspect:
        /// 1024x768 gives scale 0.5 and 512x384, while 200x100 gives 2.56 and comes back unscaled.
        /// The micro kind is stretched to 96 by 96.
        /// </summary>
        private static Bitmap Thumbnail(long id, string kind, bool micro)
        {
            Bitmap bitmap = MediaFiles.Find(kind, id) is { } file ? BitmapFactory.DecodeFile(file) : null;
            if (bitmap == null)
            {
                return null;
            }
            float scale = micro ? 0 : Math.Min(512f / bitmap.Width, 384f / bitmap.Height);
            return micro ? Bitmap.CreateScaledBitmap(bitmap, 96, 96, true)
                : scale < 1 ? Bitmap.CreateScaledBitmap(bitmap, Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale)), true) : bitmap;
        }

        public static partial class Images
        {
            public static partial class Media
            {
                public static Uri ExternalContentUri => Uri.Parse("content://media/external/images/media");
            }

            public static partial class Thumbnails
            {
                public static Bitmap GetThumbnail(ContentResolver cr, long origId, ThumbnailKind kind, BitmapFactory.Options options) => Thumbnail(origId, "images", kind == ThumbnailKind.MicroKind);
            }
        }

        public static partial class Video
        {
            public static partial class Media
            {
                public static Uri ExternalContentUri => Uri.Parse("content://media/external/video/media");
            }

            public static partial class Thumbnails
            {
                /// <summary>The stand-in device decodes no video: null, as Android answers for a format it cannot read.</summary>
                public static Bitmap GetThumbnail(ContentResolver cr, long origId, VideoThumbnailKind kind, BitmapFactory.Options options) => null;
            }
        }

        public static partial class Audio
        {
            public static partial class Media
            {
                public static Uri ExternalContentUri => Uri.Parse("content://media/external/audio/media");
            }
        }
    }
}
