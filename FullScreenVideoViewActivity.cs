/*
 * Sets the app theme and shows the FullScreenVideoView layout; everything else is left to the base
 * AppCompatActivity. The layout setup hook and the lifecycle overrides add nothing beyond calling
 * the base.
 */
using Android.App;
using AndroidX.AppCompat.App;
using Android.Util;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.Provider;
using Android.Widget;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Content.PM;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Data.Settings;

namespace Com.TalmeRex.Launcher.WinX
{
    [Activity(Label = "@string/app_name",
        Name = "com.talmerex.launcher.winx.fullScreenVideoViewActivity",
        Theme = "@style/AppTheme.Wallpaper",
        Exported = true)]
    public class FullScreenVideoViewActivity : AppCompatActivity
    {
        /// <summary>
        /// Log tag built from the type name, so renaming the class changes the tag that appears in
        /// log output.
        /// </summary>
        private static readonly string TAG = $"TalmeRexWinX_{nameof(FullScreenVideoViewActivity)}";
        protected override void OnCreate(Bundle savedInstanceState)
        {
            Log.Info(TAG, "Inside OnCreate");
            base.OnCreate(savedInstanceState);
            try
            {
                // Applied after base.OnCreate but before SetContentView so the inflated views use
                // the selected theme; any failure is swallowed and the layout still loads with the
                // manifest theme.
                ThemeUtilities.OnActivityCreateSetTheme(this);
            }
            catch
            {

            }
            SetContentView(Resource.Layout.FullScreenVideoView);
            // InitializeLayouts is empty, so the activity shows the layout exactly as inflated.
            InitializeLayouts();
        }

        private void InitializeLayouts()
        {

        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing); 
        }
    }
}
