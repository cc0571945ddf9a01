/*
 * Shows the device's latitude, longitude, altitude and last-update time, refreshed on a 30-second
 * recurring interval when location permission is granted. Initialize looks up the display controls
 * and creates a LocationDataService, which this layout keeps for its lifetime. Each recurring pass
 * calls GetLocationAsync. That method first paints the service's cached location, then, if the
 * service reports the data as stale, shows a progress message and awaits a fresh fix.
 * PopulateLocationCoordinates formats every value into the controls and hides the progress UI, and
 * failures are logged and shown as a message unless the view is already disposed.
 */
using System;
using System.Threading.Tasks;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

using Xamarin.Essentials;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public partial class LocationViewLayout : DynamicViewLayoutBase
    {
        /// <summary>
        /// Log tag for the Info and Debug calls in this class.
        /// </summary>
        private static readonly string TAG = "TalmeRexWinX_" + typeof(LocationViewLayout).Name;

        private KeyboardSettingControl latitudeView;
        private KeyboardSettingControl longitudeView;
        private KeyboardSettingControl altitudeView;
        private KeyboardSettingControl updatedTimeStampTextView;
        private TextView locationProgressTextView;
        private ProgressBar locationProgress;
        private LocationDataService locationDataService;

        public LocationViewLayout(Context context) : base(context)
        {
        }

        public LocationViewLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LocationViewLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected LocationViewLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void Initialize()
        {
            // Every later method reads these fields without null checks, so the layout must
            // contain all six ids.
            this.latitudeView = FindViewById<KeyboardSettingControl>(Resource.Id.latitudeTextView);
            this.longitudeView = FindViewById<KeyboardSettingControl>(Resource.Id.longitudeTextView);
            this.altitudeView = FindViewById<KeyboardSettingControl>(Resource.Id.altitudeTextView);
            this.locationProgressTextView = FindViewById<TextView>(Resource.Id.locationProgressTextView);
            this.locationProgress = FindViewById<ProgressBar>(Resource.Id.locationProgress);
            this.updatedTimeStampTextView = FindViewById<KeyboardSettingControl>(Resource.Id.updatedOnTextView);

            base.Initialize();
            // Created after base.Initialize; this layout owns the service and drops its reference
            // in Dispose.
            this.locationDataService = new LocationDataService();
        }

        /// <summary>
        /// Paints cached data immediately, then fetches only if needed; any exception ends in the
        /// catch block rather than escaping to the recurring caller.
        /// </summary>
        private async Task GetLocationAsync()
        {
            try
            {
                // A null cached location makes PopulateLocationCoordinates return at once, so the
                // controls keep whatever they showed before.
                this.PopulateLocationCoordinates(this.locationDataService.LocationData, this.locationDataService.LastUpdated);

                // When the cached data is fresh, no fetch happens and the progress UI stays as the
                // first populate left it.
                if (!this.locationDataService.IsLocationDataFresh())
                {
                    this.locationProgressTextView.Text = this.Context.GetString(Resource.String.fetchingLocation);
                    this.locationProgress.Visibility = ViewStates.Visible;
                    if (this.locationDataService is not null)
                    {
                        Location location = await this.locationDataService.GetFreshLocationAsync();
                        // LastUpdated is read after the await, so the timestamp shown belongs to
                        // the newly fetched location.
                        this.PopulateLocationCoordinates(location, this.locationDataService.LastUpdated);
                    }
                }
            }
            catch (Exception ex)
            {
                // The fetch is awaited, so the view may have been disposed meanwhile; its controls
                // are touched only while it is still alive.
                if (!this.IsDisposed)
                {
                    Log.Error("Location", $"Unable to get Location" + ex);
                    this.locationProgress.Visibility = ViewStates.Gone;
                    this.locationProgressTextView.Text = this.Context.GetString(Resource.String.unableToRetrieveLocation);
                }
            }
        }

        /// <summary>
        /// Writes one location into the controls and clears the progress indicator; a null position
        /// changes nothing, so a "fetching" message set earlier stays on screen.
        /// </summary>
        private void PopulateLocationCoordinates(Location position, DateTime updatedTimestamp)
        {
            if (position is null)
            {
                return;
            }

            this.latitudeView.Description = string.Format(this.Context.GetString(Resource.String.latitudeFormatString), position.Latitude);
            this.longitudeView.Description = string.Format(this.Context.GetString(Resource.String.longitudeFormatString), position.Longitude);
            // Altitude is optional; without it the altitude row is hidden instead of showing an
            // empty value.
            if (position.Altitude is not null)
            {
                var latitudeMeterValue = (double)position.Altitude.Value;
                // 3.28084 feet per metre; for example 100 m gives 328.084, shown with "N2" as
                // "328.08" next to "100.00".
                var latitudeFeetValue = latitudeMeterValue * 3.28084;
                this.altitudeView.Description = string.Format(
                    this.Context.GetString(Resource.String.altitudeFormatString),
                    latitudeMeterValue.ToString("N2"),
                    latitudeFeetValue.ToString("N2"));
            }
            else
            {
                this.altitudeView.Visibility = ViewStates.Gone;
            }

            // The "t" pattern gives the short time (hours and minutes) in the activity's current
            // culture.
            this.updatedTimeStampTextView.Description = string.Format(
                this.Context.GetString(Resource.String.lastupdatedFormatString),
                updatedTimestamp.ToString("t", this.MainActivityBase.CurrentCulture));

            // Reached only for a non-null position, so the progress UI is hidden only once real
            // values are on screen.
            this.locationProgressTextView.Text = string.Empty;
            this.locationProgress.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// 30000 ms, so location is rechecked every 30 seconds.
        /// </summary>
        protected override int RecurringIntervalInMilliSeconds => 30000;

        /// <summary>
        /// Does no setup work beyond logging; the awaited zero delay only keeps the method
        /// asynchronous.
        /// </summary>
        protected override async Task OneTimePopulationWorkAsync()
        {
            Log.Info(TAG, "Inside OneTimePopulationWorkAsync");
            await Task.Delay(0);
        }

        /// <summary>
        /// Returns false only when disposed; a denied permission still returns true and simply
        /// skips the fetch.
        /// </summary>
        protected override async Task<bool> RecurringPopulationWorkAsync()
        {
            if (this.IsDisposed)
            {
                return false;
            }

            await Task.Delay(0);

            if (this.MainActivityBase.PermissionsManager.CheckLocationPermission(101))
            {
                await this.GetLocationAsync();
            }

            return true;
        }

        /// <summary>
        /// Anchors this layout to the bottom before the base class handles the settings change.
        /// </summary>
        protected override void WinXSettingsChanged(object sender = null, EventArgs e = null)
        {
            this.AdjustLayoutAlignmentRules(DynamicViewAlignment.Bottom);
            base.WinXSettingsChanged(sender, e);
        }

        /// <summary>
        /// The IsDisposed guard makes repeated calls harmless; child controls are disposed, while
        /// the data service is only dereferenced.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                this.latitudeView?.Dispose();
                this.longitudeView?.Dispose();
                this.altitudeView?.Dispose();
                this.updatedTimeStampTextView?.Dispose();
                this.locationProgressTextView?.Dispose();
                this.locationProgress?.Dispose();
                this.locationDataService = null;
                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }
    }
}
