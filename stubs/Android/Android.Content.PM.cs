// Stand-in for Android.Content.PM of Mono.Android: the package manager and launcher apps of the
// stand-in device, answering from its configuration's installed apps and the launcher's manifest.
using System.Xml.Linq;
using Android.Graphics.Drawables;
using Android.OS;
using StandIn;

namespace Android.Content.PM
{
    /// <summary>
    /// Answers package and launcher queries from the apps in the device's configuration, plus an
    /// entry for the launcher that is versioned from its own manifest. Launching an app or starting
    /// a shortcut only records an intent in Device.Launches, and the icons returned are plain
    /// drawables.
    /// </summary>
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    [Flags]
    public enum ConfigChanges
    {
        Navigation = 0x40,
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        LayoutDirection = 0x2000,
        KeyboardHidden = 0x20,
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        MetaData = 128,
    }

    public partial class PackageItemInfo : Java.Lang.Object
    {
        internal AppConfig App;

        public string PackageName { get; set; }

        public string Name { get; set; }

        public virtual string LoadLabel(PackageManager pm) => App?.Label ?? Name;

        public virtual Drawable LoadIcon(PackageManager pm) => Device.AppIcon(App);
    }

    public partial class ApplicationInfo : PackageItemInfo
    {
        internal ApplicationInfo(AppConfig app)
        {
            App = app;
            PackageName = Name = app.Package;
        }

        public string DataDir => Path.Combine(Device.DataDir, "data", PackageName);

        public ApplicationInfoFlags Flags => App.System ? ApplicationInfoFlags.System : 0;

        /// <summary>
        /// Always true here, while Android reports false for an app that has been disabled.
        /// </summary>
        public bool Enabled => true;
    }

    [Flags]
    public enum ApplicationInfoFlags
    {
        System = 1,
    }

    public partial class ActivityInfo : PackageItemInfo
    {
        internal ActivityInfo(AppConfig app)
        {
            App = app;
            PackageName = app.Package;
            Name = app.Activity != null && app.Activity.StartsWith('.') ? app.Package + app.Activity : app.Activity;
            ApplicationInfo = new ApplicationInfo(app);
        }

        public ApplicationInfo ApplicationInfo { get; }
    }

    public partial class ResolveInfo : Java.Lang.Object
    {
        internal ResolveInfo(AppConfig app) => ActivityInfo = new ActivityInfo(app);

        public ActivityInfo ActivityInfo { get; }

        public string LoadLabel(PackageManager pm) => ActivityInfo.LoadLabel(pm);

        public Drawable LoadIcon(PackageManager pm) => ActivityInfo.LoadIcon(pm);
    }

    public partial class PackageInfo : Java.Lang.Object
    {
        internal PackageInfo(AppConfig app)
        {
            PackageName = app.Package;
            VersionName = app.Version;
            VersionCode = app.VersionCode;
            ApplicationInfo = new ApplicationInfo(app);
            // Both times are the configured install time, so an app never looks updated, unlike on
            // Android, where LastUpdateTime moves on with each update.
            FirstInstallTime = LastUpdateTime = new DateTimeOffset(app.InstallTime).ToUnixTimeMilliseconds();
        }

        public string PackageName { get; }
        public string VersionName { get; }
        public int VersionCode { get; }
        public ApplicationInfo ApplicationInfo { get; }
        public long FirstInstallTime { get; }
        public long LastUpdateTime { get; }
    }

    public partial class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new();

        public partial class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }

        private static AppConfig Find(string packageName) => Device.InstalledApps.FirstOrDefault(a => a.Package == packageName) ?? throw new NameNotFoundException(packageName);

        /// <summary>
        /// The flags are ignored here, whereas Android fills in activities or metadata only when
        /// the flags ask for them.
        /// </summary>
        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new(Find(packageName));

        public virtual PackageInfo GetPackageInfo(string packageName, int flags) => new(Find(packageName));

        /// <summary>Another app's resources: the stand-in device holds none (see Context.CreatePackageContext).</summary>
        public virtual Android.Content.Res.Resources GetResourcesForApplication(string packageName) => Device.Application.CreatePackageContext(packageName, 0).Resources;

        public virtual bool HasSystemFeature(string name) => Device.Config.Features.Contains(name);

        public virtual Intent GetLaunchIntentForPackage(string packageName)
        {
            AppConfig app = Device.InstalledApps.FirstOrDefault(a => a.Package == packageName && a.Activity != null);
            return app == null ? null : new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).SetClassName(app.Package, new ActivityInfo(app).Name).SetFlags(ActivityFlags.NewTask);
        }

        /// <summary>Launchable apps answer MAIN/LAUNCHER; an intent naming a package or component answers that app only.</summary>
        public virtual IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            string package = intent.Component?.PackageName ?? intent.Package;
            bool main = intent.Action == null || intent.Action == Intent.ActionMain && intent.Categories?.Contains(Intent.CategoryHome) != true;
            // a category other than the launcher's must be one the activity declares
            var categories = (intent.Categories ?? Enumerable.Empty<string>()).Where(c => c != Intent.CategoryLauncher && c != Intent.CategoryDefault && c != Intent.CategoryHome).ToList();
            return Device.InstalledApps.Where(a => (package == null || a.Package == package) && categories.All(a.Categories.Contains)
                && (main && a.Activity != null || intent.Action != null && a.Actions.Contains(intent.Action) || package != null && intent.Component != null))
                .Select(a => new ResolveInfo(a)).ToList();
        }

        public virtual ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags) => QueryIntentActivities(intent, flags).FirstOrDefault();
    }

    public partial class LauncherActivityInfo : Java.Lang.Object
    {
        internal LauncherActivityInfo(AppConfig app, UserHandle user)
        {
            ActivityInfo = new ActivityInfo(app);
            User = user;
        }

        internal ActivityInfo ActivityInfo { get; }

        public ApplicationInfo ApplicationInfo => ActivityInfo.ApplicationInfo;

        public ComponentName ComponentName => new(ActivityInfo.PackageName, ActivityInfo.Name);

        public string Name => ActivityInfo.Name;

        public string Label => ActivityInfo.LoadLabel(null);

        public UserHandle User { get; }

        public long FirstInstallTime => new DateTimeOffset(ActivityInfo.App.InstallTime).ToUnixTimeMilliseconds();

        public Drawable GetBadgedIcon(int density) => ActivityInfo.LoadIcon(null);
    }

    [Flags]
    public enum LauncherAppsShortcutQueryFlags
    {
        MatchDynamic = 1,
        MatchPinned = 2,
        MatchManifest = 8,
    }

    public enum PinItemRequestType
    {
        Shortcut = 1,
        AppWidget = 2,
    }

    public partial class ShortcutInfo : Java.Lang.Object
    {
        internal ShortcutInfo(AppConfig app, ShortcutConfig shortcut)
        {
            Package = app.Package;
            Id = shortcut.Id;
            ShortLabel = shortcut.Label;
            LongLabel = shortcut.LongLabel ?? shortcut.Label;
            Activity = new ComponentName(app.Package, new ActivityInfo(app).Name);
        }

        public string Package { get; }
        public string Id { get; }
        public string ShortLabel { get; }
        public string LongLabel { get; }
        public ComponentName Activity { get; }
    }

    /// <summary>The launcher's view of the installed apps: their main activities, shortcuts and launches.</summary>
    public partial class LauncherApps : Java.Lang.Object
    {
        internal static readonly LauncherApps Instance = new();

        public virtual IList<LauncherActivityInfo> GetActivityList(string packageName, UserHandle user) =>
            Device.Config.Apps.Where(a => a.Activity != null && (packageName == null || a.Package == packageName)).Select(a => new LauncherActivityInfo(a, user ?? UserHandle.Owner)).ToList();

        /// <summary>
        /// Records a launch intent in Device.Launches rather than starting the activity, as Android
        /// would.
        /// </summary>
        public virtual void StartMainActivity(ComponentName component, UserHandle user, Android.Graphics.Rect sourceBounds, Bundle opts)
        {
            if (Device.FindApp(component.PackageName) == null)
            {
                throw new Java.Lang.SecurityException("Activity not found: " + component);
            }
            lock (Device.Launches)
            {
                Device.Launches.Add(new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).SetComponent(component));
            }
        }

        /// <summary>
        /// The query flags and the user are ignored here, so every configured shortcut of the
        /// package matches, whereas Android returns only the dynamic, pinned or manifest shortcuts
        /// that the flags select.
        /// </summary>
        public virtual IList<ShortcutInfo> GetShortcuts(ShortcutQuery query, UserHandle user) =>
            Device.Config.Apps.Where(a => query.Package == null || a.Package == query.Package).SelectMany(a => a.Shortcuts.Select(s => new ShortcutInfo(a, s))).ToList();

        public virtual void StartShortcut(string packageName, string shortcutId, Android.Graphics.Rect sourceBounds, Bundle startActivityOptions, UserHandle user)
        {
            if (Device.FindApp(packageName)?.Shortcuts.Any(s => s.Id == shortcutId) != true)
            {
                throw new Java.Lang.IllegalStateException("Shortcut not found: " + shortcutId);
            }
            lock (Device.Launches)
            {
                Device.Launches.Add(new Intent(Intent.ActionMain).SetPackage(packageName).PutExtra("shortcut_id", shortcutId));
            }
        }

        public virtual Drawable GetShortcutBadgedIconDrawable(ShortcutInfo shortcut, int density) => Device.AppIcon(Device.FindApp(shortcut.Package));

        public virtual PinItemRequest GetPinItemRequest(Intent intent) => intent?.GetParcelableExtra("android.content.pm.extra.PIN_ITEM_REQUEST") as PinItemRequest;

        public partial class ShortcutQuery : Java.Lang.Object
        {
            public string Package { get; private set; }

            public LauncherAppsShortcutQueryFlags QueryFlags { get; private set; }

            public ShortcutQuery SetPackage(string packageName)
            {
                Package = packageName;
                return this;
            }

            public ShortcutQuery SetQueryFlags(LauncherAppsShortcutQueryFlags flags)
            {
                QueryFlags = flags;
                return this;
            }
        }

        public partial class PinItemRequest : Java.Lang.Object, IParcelable
        {
            public PinItemRequest(ShortcutInfo shortcutInfo) => ShortcutInfo = shortcutInfo;

            public ShortcutInfo ShortcutInfo { get; }

            /// <summary>
            /// Always Shortcut here, while Android also hands launchers requests of type AppWidget.
            /// </summary>
            public PinItemRequestType RequestType => PinItemRequestType.Shortcut;

            public bool IsValid => !Accepted;

            public bool Accepted { get; private set; }

            public bool Accept()
            {
                if (!IsValid)
                {
                    return false;
                }
                Accepted = true;
                return true;
            }
        }
    }
}

namespace StandIn
{
    public sealed class ShortcutConfig
    {
        public string Id { get; set; }
        public string Label { get; set; }
        public string LongLabel { get; set; }
        /// <summary>What it starts (a create-shortcut activity's shortcut).</summary>
        public IntentConfig Intent { get; set; }

        /// <summary>A create-shortcut activity's result: the shortcut's name and intent.</summary>
        internal Android.Content.Intent ToResult() => new Android.Content.Intent().PutExtra(Android.Content.Intent.ExtraShortcutName, Label).PutExtra(Android.Content.Intent.ExtraShortcutIntent, Intent.ToIntent());
    }

    public sealed partial class AppConfig
    {
        public List<ShortcutConfig> Shortcuts { get; set; } = new();

        /// <summary>The shortcut its create-shortcut activity (ACTION_CREATE_SHORTCUT) answers with, its label and intent.</summary>
        public ShortcutConfig CreateShortcut { get; set; }

        /// <summary>The categories its main activity declares besides LAUNCHER (an icon pack's "com.anddoes.launcher.THEME").</summary>
        public List<string> Categories { get; set; } = new();

        /// <summary>
        /// Its resources that other apps read (an icon pack's): by type, then by name, each value as its values XML
        /// holds it ("true"; a drawable as a colour, "#AARRGGBB", which is a 192 px square of it); an "xml" resource is its XML text.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> Resources { get; set; } = new();
    }

    public static partial class Device
    {
        /// <summary>The launcher's manifest, installed beside its resources.</summary>
        private static readonly Lazy<XElement> LauncherManifest = new(() => XDocument.Load(Path.Combine(Path.GetDirectoryName(ResourceTable.Root), "AndroidManifest.xml")).Root);

        /// <summary>The apps the package manager knows: the configured ones and the launcher itself, versioned as its manifest says.</summary>
        internal static IEnumerable<AppConfig> InstalledApps => Config.Apps.Append(new AppConfig
        {
            Package = Config.PackageName,
            Label = "WinX Launcher",
            Version = (string)LauncherManifest.Value.Attribute(XName.Get("versionName", XmlAttributeSet.AndroidNs)),
            VersionCode = (int)LauncherManifest.Value.Attribute(XName.Get("versionCode", XmlAttributeSet.AndroidNs)),
        });

        /// <summary>An app's icon: a plain drawable (nothing is drawn on the stand-in device).</summary>
        internal static Drawable AppIcon(AppConfig app) => new Drawable();
    }
}
