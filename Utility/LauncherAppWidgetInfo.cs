using System.Threading.Tasks;
using Android.Appwidget;
using Android.Graphics.Drawables;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    /// <summary>A widget an installed app offers, as the widgets picker lists it.</summary>
    public class LauncherAppWidgetInfo
    {
        private readonly MainActivityBase mainActivity;

        public LauncherAppWidgetInfo(MainActivityBase mainActivity, AppWidgetProviderInfo appWidgetProviderInfo)
        {
            this.mainActivity = mainActivity;
            AppWidgetProviderInfo = appWidgetProviderInfo;
            // The label is loaded once here, not on each read.
            Label = appWidgetProviderInfo.LoadLabel(mainActivity.PackageManager);
            PackageName = appWidgetProviderInfo.Provider.PackageName;
            Name = appWidgetProviderInfo.Provider.ClassName;
        }

        public AppWidgetProviderInfo AppWidgetProviderInfo { get; }

        public string Label { get; }

        /// <summary>The class of the widget's provider.</summary>
        public string Name { get; }

        public string PackageName { get; }

        /// <summary>The widget's preview image, or its icon when it has none.</summary>
        public Task<Drawable> GetPreviewIcon()
        {
            // Density is read on the calling thread so the image matches the screen's density.
            int density = (int)mainActivity.Resources.DisplayMetrics.DensityDpi;
            // Loading runs on the thread pool, off the calling thread; a null preview falls back
            // to the icon.
            return Task.Run(() => AppWidgetProviderInfo.LoadPreviewImage(mainActivity, density) ?? AppWidgetProviderInfo.LoadIcon(mainActivity, density));
        }
    }
}
