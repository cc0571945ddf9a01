// Stand-in for Android.Appwidget of Mono.Android: the widgets the installed apps provide (the
// device's configuration, StandIn.Device.Config.Widgets), widget ids allocated and bound to a
// provider (kept in a file of the device, so they outlive a restart as on Android), and the host
// views the launcher places. The device's widgets send no content updates.
using System.Text.Json;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Runtime;
using StandIn;

namespace Android.Appwidget
{
    [Flags]
    public enum AppWidgetCategory
    {
        HomeScreen = 1,
        Keyguard = 2,
        Searchbox = 4,
    }

    public partial class AppWidgetProviderInfo : Java.Lang.Object
    {
        private readonly WidgetConfig widget;

        internal AppWidgetProviderInfo(WidgetConfig widget)
        {
            this.widget = widget;
            Provider = new ComponentName(widget.Package, widget.Provider);
            Configure = widget.Configure == null ? null : new ComponentName(widget.Package, widget.Configure);
        }

        public ComponentName Provider { get; }

        public ComponentName Configure { get; }

        public int MinWidth => widget.MinWidth;

        public int MinHeight => widget.MinHeight;

        public AppWidgetCategory WidgetCategory => (AppWidgetCategory)widget.Category;

        public string LoadLabel(PackageManager packageManager) => widget.Label ?? Device.FindApp(widget.Package)?.Label ?? widget.Provider;

        /// <summary>The providing app's icon.</summary>
        public Drawable LoadIcon(Context context, int density) => Device.AppIcon(Device.FindApp(widget.Package));

        /// <summary>The device's widgets have no preview image: null, as Android answers for a provider without one.</summary>
        public Drawable LoadPreviewImage(Context context, int density) => null;
    }

    public partial class AppWidgetManager : Java.Lang.Object
    {
        public const string ActionAppwidgetPick = "android.appwidget.action.APPWIDGET_PICK";
        public const string ActionAppwidgetBind = "android.appwidget.action.APPWIDGET_BIND";
        public const string ActionAppwidgetConfigure = "android.appwidget.action.APPWIDGET_CONFIGURE";
        public const string ExtraAppwidgetId = "appWidgetId";
        public const string ExtraAppwidgetProvider = "appWidgetProvider";

        private AppWidgetManager() { }

        public static AppWidgetManager GetInstance(Context context) => new();

        public IList<AppWidgetProviderInfo> InstalledProviders => Device.Config.Widgets.Select(w => new AppWidgetProviderInfo(w)).ToList();

        /// <summary>Binds the id to the provider where the app may bind widgets (android.permission.BIND_APPWIDGET granted); else the app asks the user with ActionAppwidgetBind.</summary>
        public bool BindAppWidgetIdIfAllowed(int appWidgetId, ComponentName provider)
        {
            if (!Device.IsGranted("android.permission.BIND_APPWIDGET") || !InstalledProviders.Any(p => p.Provider.Equals(provider)))
            {
                return false;
            }
            WidgetIds.Bind(appWidgetId, provider.FlattenToString());
            return true;
        }

        public AppWidgetProviderInfo GetAppWidgetInfo(int appWidgetId) =>
            WidgetIds.ProviderOf(appWidgetId) is { } provider ? InstalledProviders.FirstOrDefault(p => p.Provider.FlattenToString() == provider) : null;
    }

    public partial class AppWidgetHost : Java.Lang.Object
    {
        public AppWidgetHost(Context context, int hostId) { }

        protected AppWidgetHost(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int AllocateAppWidgetId() => WidgetIds.Allocate();

        public void DeleteAppWidgetId(int appWidgetId) => WidgetIds.Delete(appWidgetId);

        public AppWidgetHostView CreateView(Context context, int appWidgetId, AppWidgetProviderInfo appWidget)
        {
            AppWidgetHostView view = OnCreateView(context, appWidgetId, appWidget);
            view.AppWidgetId = appWidgetId;
            view.AppWidgetInfo = appWidget;
            return view;
        }

        protected virtual AppWidgetHostView OnCreateView(Context context, int appWidgetId, AppWidgetProviderInfo appWidget) => new(context);

        /// <summary>The host listens for its widgets' updates; the device's widgets send none.</summary>
        public void StartListening() { }

        public void StopListening() { }
    }

    public partial class AppWidgetHostView : Android.Widget.FrameLayout
    {
        public AppWidgetHostView(Context context) : base(context) { }

        public int AppWidgetId { get; internal set; }

        public AppWidgetProviderInfo AppWidgetInfo { get; internal set; }
    }
}

namespace StandIn
{
    /// <summary>The widget ids of the device and the provider each is bound to (null while unbound), in a file of the device.</summary>
    internal static class WidgetIds
    {
        private static readonly object Gate = new();

        private static string FilePath => Path.Combine(Device.Folder("system"), "appwidgets.json");

        private static Dictionary<int, string> Load() => File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<int, string>>(File.ReadAllText(FilePath)) : new();

        private static void Save(Dictionary<int, string> ids) => File.WriteAllText(FilePath, JsonSerializer.Serialize(ids));

        public static int Allocate()
        {
            lock (Gate)
            {
                Dictionary<int, string> ids = Load();
                int id = ids.Count == 0 ? 1 : ids.Keys.Max() + 1;
                ids[id] = null;
                Save(ids);
                return id;
            }
        }

        public static void Bind(int id, string provider)
        {
            lock (Gate)
            {
                Dictionary<int, string> ids = Load();
                if (!ids.ContainsKey(id))
                {
                    throw new Java.Lang.IllegalArgumentException("Unknown widget id " + id);
                }
                ids[id] = provider;
                Save(ids);
            }
        }

        public static void Delete(int id)
        {
            lock (Gate)
            {
                Dictionary<int, string> ids = Load();
                if (ids.Remove(id))
                {
                    Save(ids);
                }
            }
        }

        public static string ProviderOf(int id) => Load().GetValueOrDefault(id);
    }
}
