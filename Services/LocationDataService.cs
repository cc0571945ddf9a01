/*
 * Fetches the device's last known location and keeps it with the time it was obtained, so callers
 * can check whether the cached value is under two minutes old before asking again.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class LocationDataService
    {
        private static readonly TimeSpan cacheExpiryDuration = TimeSpan.FromMinutes(2);
        /// <summary>
        /// Static, so every instance shares this guard: a call made while another fetch is pending
        /// returns null at once instead of waiting.
        /// </summary>
        private static bool isLoadingLocationData = false;
        public Location LocationData { get; private set; }
        public DateTime LastUpdated { get; private set; }
        public async Task<Location> GetFreshLocationAsync()
        {
            if (isLoadingLocationData)
            {
                return null;
            }
            isLoadingLocationData = true;
            try
            {
                LocationData = await Geolocation.GetLastKnownLocationAsync();
                if (LocationData != null)
                {
                    LastUpdated = DateTime.Now;
                }
                return LocationData;
            }
            finally
            {
                isLoadingLocationData = false;
            }
        }

        public bool IsLocationDataFresh()
        {
            // LastUpdated starts as DateTime.MinValue, so this returns false until a fetch returns
            // a location.
            return DateTime.Now - LastUpdated < cacheExpiryDuration;
        }
    }
}
