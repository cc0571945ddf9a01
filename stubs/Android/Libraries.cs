// Stand-ins for the Android libraries that no registry serves: Google Play Billing, the Syncfusion
// calendar and Xamarin.Essentials. Billing answers unpaid.
namespace Android.BillingClient.Api
{
    public partial class ProductDetails : Java.Lang.Object
    {
    }

    public partial class Purchase : Java.Lang.Object
    {
    }
}

namespace Com.Syncfusion.Calendar
{
    public partial class CalendarInlineEvent : Java.Lang.Object
    {
    }
}

namespace Xamarin.Essentials
{
    public partial class Location
    {
    }

    public static partial class Geolocation
    {
        /// <summary>The device's last known location; null where it has none.</summary>
        public static Func<Location> LastKnown { get; set; } = () => null;

        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(LastKnown());
    }
}
