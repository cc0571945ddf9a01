// The sections of the stand-in device's configuration that the system services, the content
// providers and the unserved libraries answer from (Wi-Fi, phone, audio, contacts, calendars,
// widgets, settings, billing products...), and the registration of those services.
using System.Runtime.CompilerServices;
using Android.Content;

namespace StandIn
{
    public sealed partial class DeviceConfig
    {
        public WifiConfig Wifi { get; set; } = new();

        public PhoneConfig Phone { get; set; } = new();

        public AudioConfig Audio { get; set; } = new();

        /// <summary>The last known location; null where the device has none.</summary>
        public LocationConfig Location { get; set; }

        /// <summary>The NFC adapter's state; null where the device has no NFC.</summary>
        public bool? Nfc { get; set; }

        public bool PowerSaveMode { get; set; }

        public List<ContactConfig> Contacts { get; set; } = new();

        public List<CalendarConfig> Calendars { get; set; } = new();

        public List<EventConfig> Events { get; set; } = new();

        /// <summary>The app widgets that the installed apps provide.</summary>
        public List<WidgetConfig> Widgets { get; set; } = new();

        /// <summary>Notifications of other apps in the status bar.</summary>
        public List<NotificationConfig> Notifications { get; set; } = new();

        /// <summary>The products the app sells through Google Play billing, with their prices.</summary>
        public List<ProductConfig> Products { get; set; } = new();

        /// <summary>Settings.System / Settings.Global / Settings.Secure values by name.</summary>
        public Dictionary<string, string> SystemSettings { get; set; } = new() { ["screen_brightness"] = "128" };

        public Dictionary<string, string> GlobalSettings { get; set; } = new() { ["airplane_mode_on"] = "0" };

        public Dictionary<string, string> SecureSettings { get; set; } = new();
    }

    public sealed partial class WifiConfig
    {
        public bool Enabled { get; set; } = true;

        /// <summary>The SSID of the network the device is connected to; null when not connected.</summary>
        public string Connected { get; set; }

        public int LinkSpeed { get; set; } = 72;

        public List<WifiNetworkConfig> Networks { get; set; } = new();
    }

    public sealed partial class WifiNetworkConfig
    {
        public string Ssid { get; set; }
        public string Bssid { get; set; } = "02:00:00:00:00:00";
        /// <summary>Signal level in dBm.</summary>
        public int Level { get; set; } = -60;
        public string Capabilities { get; set; } = "[WPA2-PSK-CCMP][ESS]";
        public int Frequency { get; set; } = 2437;
    }

    public sealed partial class PhoneConfig
    {
        public string Operator { get; set; } = "StandIn Mobile";
        /// <summary>Signal level, 0 (none) to 4 (great).</summary>
        public int SignalLevel { get; set; } = 3;
        public bool Roaming { get; set; }
        /// <summary>0 idle, 1 ringing, 2 off-hook.</summary>
        public int CallState { get; set; }
        public bool DataConnected { get; set; } = true;
    }

    public sealed partial class AudioConfig
    {
        /// <summary>0 silent, 1 vibrate, 2 normal.</summary>
        public int RingerMode { get; set; } = 2;
        /// <summary>Volume by stream name (VoiceCall, System, Ring, Music, Alarm, Notification).</summary>
        public Dictionary<string, int> Volumes { get; set; } = new() { ["VoiceCall"] = 4, ["System"] = 5, ["Ring"] = 5, ["Music"] = 8, ["Alarm"] = 6, ["Notification"] = 5 };
        public Dictionary<string, int> MaxVolumes { get; set; } = new() { ["VoiceCall"] = 5, ["System"] = 7, ["Ring"] = 7, ["Music"] = 15, ["Alarm"] = 7, ["Notification"] = 7 };
    }

    public sealed partial class LocationConfig
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
    }

    public sealed partial class ContactConfig
    {
        public long Id { get; set; }
        public string LookupKey { get; set; }
        public string Name { get; set; }
        public bool Starred { get; set; }
        public string PhotoUri { get; set; }
    }

    public sealed partial class CalendarConfig
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string AccountName { get; set; }
        public string AccountType { get; set; } = "com.google";
        public int Color { get; set; }
    }

    public sealed partial class EventConfig
    {
        public long Id { get; set; }
        public long CalendarId { get; set; }
        public string Title { get; set; }
        /// <summary>Start and end in UTC (all-day events: midnight UTC of their days).</summary>
        public DateTime Begin { get; set; }
        public DateTime End { get; set; }
        public bool AllDay { get; set; }
        public int Color { get; set; }
    }

    public sealed partial class WidgetConfig
    {
        public string Package { get; set; }
        /// <summary>Class name of the provider (its AppWidgetProvider receiver).</summary>
        public string Provider { get; set; }
        public string Label { get; set; }
        public int MinWidth { get; set; } = 110;
        public int MinHeight { get; set; } = 40;
        /// <summary>Class name of its configuration activity; null if it has none.</summary>
        public string Configure { get; set; }
        /// <summary>1 home screen, 2 keyguard, 4 search box.</summary>
        public int Category { get; set; } = 1;
    }

    public sealed partial class NotificationConfig
    {
        public string Package { get; set; }
        public int Id { get; set; }
        public string Tag { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string Category { get; set; }
        public bool Ongoing { get; set; }
        public DateTime PostTime { get; set; } = DateTime.UtcNow;
        /// <summary>The activity a tap on the notification starts (its content intent); null: none.</summary>
        public IntentConfig ContentIntent { get; set; }
        /// <summary>Its action buttons, each starting an activity.</summary>
        public List<NotificationActionConfig> Actions { get; set; } = new();
    }

    public sealed partial class NotificationActionConfig
    {
        public string Title { get; set; }
        public IntentConfig Intent { get; set; }
    }

    /// <summary>An intent another app hands over in a PendingIntent: action, target package and activity class, data URI.</summary>
    public sealed partial class IntentConfig
    {
        public string Action { get; set; }
        public string Package { get; set; }
        public string Activity { get; set; }
        public string Data { get; set; }

        /// <summary>The app's PendingIntent that starts it.</summary>
        internal Android.App.PendingIntent ToPendingIntent(int requestCode) => Android.App.PendingIntent.GetActivity(null, requestCode, ToIntent(), Android.App.PendingIntentFlags.Immutable);

        internal Intent ToIntent()
        {
            var intent = new Intent(Action);
            if (Activity != null)
            {
                intent.SetComponent(new ComponentName(Package, Activity));
            }
            else
            {
                intent.SetPackage(Package);
            }
            if (Data != null)
            {
                intent.SetData(Android.Net.Uri.Parse(Data));
            }
            return intent;
        }
    }

    public sealed partial class ProductConfig
    {
        public string Id { get; set; }
        /// <summary>"inapp" or "subs".</summary>
        public string Type { get; set; } = "inapp";
        public string Title { get; set; }
        public string Description { get; set; }
        public string Price { get; set; }
    }

    public static partial class Device
    {
        [ModuleInitializer]
        internal static void RegisterSystemServices()
        {
            Services[Context.WifiService] = c => new Android.Net.Wifi.WifiManager(c);
            Services[Context.ConnectivityService] = c => new Android.Net.ConnectivityManager();
            Services[Context.TelephonyService] = c => new Android.Telephony.TelephonyManager();
            Services[Context.AudioService] = c => new Android.Media.AudioManager(c);
            Services[Context.NfcService] = c => new Android.Nfc.NfcManager();
        }

        /// <summary>Sends a broadcast of the system to the app's registered receivers.</summary>
        internal static void SystemBroadcast(Context context, Intent intent) => (context ?? (Context)Application)?.SendBroadcast(intent);
    }
}
