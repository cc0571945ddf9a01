// Stand-in for Xamarin.Essentials, which no registry serves: battery and location answer from the
// device's configuration; Browser and Share start the intents Xamarin.Essentials starts, so the device
// records what it was asked to open or share (StandIn.Device.Launches).
using Android.App;
using Android.Content;
using StandIn;

namespace Xamarin.Essentials
{
    public static partial class Platform
    {
        internal static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Android.OS.Bundle bundle) => CurrentActivity = activity;

        internal static void StartActivity(Intent intent) => ((Context)CurrentActivity ?? Device.Application).StartActivity(intent.AddFlags(ActivityFlags.NewTask));
    }

    public partial class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message) { }
    }

    public enum BatteryState
    {
        Unknown = 0,
        Charging = 1,
        Discharging = 2,
        Full = 3,
        NotCharging = 4,
        NotPresent = 5,
    }

    public enum EnergySaverStatus
    {
        Unknown = 0,
        On = 1,
        Off = 2,
    }

    public static partial class Battery
    {
        public static double ChargeLevel => Device.Config.BatteryLevel / 100d;

        /// <summary>
        /// Only Discharging, Charging or Full come out here, from the configured charging flag and
        /// level; Xamarin.Essentials can also report NotCharging, NotPresent or Unknown.
        /// </summary>
        public static BatteryState State => !Device.Config.Charging ? BatteryState.Discharging : Device.Config.BatteryLevel >= 100 ? BatteryState.Full : BatteryState.Charging;

        public static EnergySaverStatus EnergySaverStatus => Device.Config.PowerSaveMode ? EnergySaverStatus.On : EnergySaverStatus.Off;
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
        External = 1,
    }

    [Flags]
    public enum BrowserLaunchFlags
    {
        None = 0,
        LaunchAdjacent = 1,
    }

    public partial class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }

        public BrowserLaunchFlags Flags { get; set; }
    }

    public static partial class Browser
    {
        public static Task<bool> OpenAsync(string uri, BrowserLaunchOptions options)
        {
            // LaunchMode is ignored: every launch is a plain ACTION_VIEW intent, whereas
            // Xamarin.Essentials opens SystemPreferred in a custom tab.
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri));
            if (options?.Flags.HasFlag(BrowserLaunchFlags.LaunchAdjacent) == true)
            {
                intent.AddFlags(ActivityFlags.LaunchAdjacent);
            }
            Platform.StartActivity(intent);
            return Task.FromResult(true);
        }
    }

    public partial class ShareTextRequest
    {
        public string Text { get; set; }

        public string Title { get; set; }
    }

    public partial class ShareFile
    {
        public ShareFile(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }
    }

    public partial class ShareMultipleFilesRequest
    {
        public string Title { get; set; }

        public List<ShareFile> Files { get; set; } = new();
    }

    public static partial class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Intent send = new Intent("android.intent.action.SEND").SetType("text/plain").PutExtra("android.intent.extra.TEXT", request.Text);
            Platform.StartActivity(Intent.CreateChooser(send, request.Title));
            return Task.CompletedTask;
        }

        public static Task RequestAsync(ShareMultipleFilesRequest request)
        {
            string[] uris = request.Files.Select(f => Android.Net.Uri.FromFile(new Java.IO.File(f.FullPath)).ToString()).ToArray();
            Intent send = new Intent("android.intent.action.SEND_MULTIPLE").SetType("*/*").PutExtra("android.intent.extra.STREAM", uris);
            Platform.StartActivity(Intent.CreateChooser(send, request.Title));
            return Task.CompletedTask;
        }
    }

    public partial class Location
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public double? Altitude { get; set; }
    }

    public static partial class Geolocation
    {
        /// <summary>The device's last known location; null where it has none. The app needs the location permission.</summary>
        public static Task<Location> GetLastKnownLocationAsync()
        {
            // This stub throws at once, without asking, and not in the returned task;
            // Xamarin.Essentials requests the permission first.
            if (!Device.IsGranted("android.permission.ACCESS_FINE_LOCATION") && !Device.IsGranted("android.permission.ACCESS_COARSE_LOCATION"))
            {
                throw new PermissionException("LocationWhenInUse permission was not granted: Denied");
            }
            return Task.FromResult(Device.Config.Location is { } l ? new Location { Latitude = l.Latitude, Longitude = l.Longitude, Altitude = l.Altitude } : null);
        }
    }
}
