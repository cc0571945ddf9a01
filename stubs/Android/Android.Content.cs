// Stand-in for Android.Content of Mono.Android: contexts (files, preferences and services of the
// stand-in device), intents, filters, broadcasts and dialog interfaces.
using System.Text.Json;
using Android.App;
using Android.OS;
using StandIn;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
        WorldReadable = 1,
        WorldWriteable = 2,
        Append = 32768,
        MultiProcess = 4,
    }

    /// <summary>
    /// The app's view of the device. Every context of the stand-in answers from the same device
    /// state (StandIn.Device), so the wrappers need not forward to their base.
    /// </summary>
    [Flags]
    public enum PackageContextFlags
    {
        IncludeCode = 1,
        IgnoreSecurity = 2,
        Restricted = 4,
    }

    public abstract partial class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string AudioService = "audio";
        public const string CameraService = "camera";
        public const string ConnectivityService = "connectivity";
        public const string DevicePolicyService = "device_policy";
        public const string InputMethodService = "input_method";
        public const string KeyguardService = "keyguard";
        public const string LauncherAppsService = "launcherapps";
        public const string LayoutInflaterService = "layout_inflater";
        public const string NfcService = "nfc";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string UserService = "user";
        public const string VibratorService = "vibrator";
        public const string WifiService = "wifi";
        public const string WindowService = "window";

        private static readonly Dictionary<string, SharedPreferences> preferences = new();
        private static Android.Content.Res.Resources resources;

        protected Context() { }

        protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The app's resources (one table for the whole app, as its contexts share one package).</summary>
        public virtual Android.Content.Res.Resources Resources => resources ??= new Android.Content.Res.Resources();

        /// <summary>The app's files folder on each volume: the primary one named through the process's own root ("/proc/self/root/...", as
        /// Android names it "/storage/self/primary/..."), then one on each removable volume that the configuration names (DeviceConfig.ExternalVolumes).</summary>
        public virtual Java.IO.File[] GetExternalFilesDirs(string type) => Device.Config.ExternalVolumes
            .Select(volume => Directory.CreateDirectory(Path.Combine(volume, "Android", "data", PackageName, "files", type ?? "")).FullName)
            .Prepend("/proc/self/root" + GetExternalFilesDir(type).AbsolutePath).Select(path => new Java.IO.File(path)).ToArray();

        /// <summary>A context of another installed package (its package name; the stand-in device holds no resources of other apps).</summary>
        public virtual Context CreatePackageContext(string packageName, PackageContextFlags flags)
        {
            if (!Device.InstalledApps.Any(a => a.Package == packageName))
            {
                throw new Android.Content.PM.PackageManager.NameNotFoundException(packageName);
            }
            return packageName == PackageName ? this : new PackageContext(Device.InstalledApps.First(a => a.Package == packageName));
        }

        private sealed class PackageContext : ContextWrapper
        {
            private readonly AppConfig app;

            public PackageContext(AppConfig app) => this.app = app;

            public override string PackageName => app.Package;

            /// <summary>The resources the configuration gives the app (an icon pack's); an app without any has none to read.</summary>
            public override Android.Content.Res.Resources Resources => app.Resources.Count > 0
                ? new Android.Content.Res.Resources(app)
                : throw new Android.Content.Res.Resources.NotFoundException("The stand-in device holds no resources of " + app.Package);
        }
        internal static readonly List<(BroadcastReceiver receiver, IntentFilter filter, Context context)> Receivers = new();

        public virtual string PackageName => Device.Config.PackageName;

        public virtual Context ApplicationContext => (Context)Device.Application ?? this;

        public virtual Looper MainLooper => Looper.MainLooper;

        public virtual Java.IO.File FilesDir => new(Device.Folder("data", PackageName, "files"));

        public virtual Java.IO.File CacheDir => new(Device.Folder("data", PackageName, "cache"));

        public virtual Java.IO.File ExternalCacheDir => new(Device.Folder("sdcard", "Android", "data", PackageName, "cache"));

        public virtual Java.IO.File GetExternalFilesDir(string type) => new(type == null ? Device.Folder("sdcard", "Android", "data", PackageName, "files") : Device.Folder("sdcard", "Android", "data", PackageName, "files", type));

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (preferences)
            {
                string path = Path.Combine(Device.Folder("data", PackageName, "shared_prefs"), name + ".json");
                if (!preferences.TryGetValue(path, out SharedPreferences prefs))
                {
                    preferences[path] = prefs = new SharedPreferences(path);
                }
                return prefs;
            }
        }

        public virtual Java.Lang.Object GetSystemService(string name) => Device.Services.TryGetValue(name, out var factory) ? factory(this) as Java.Lang.Object : null;

        public Java.Lang.Object GetSystemService(Java.Lang.Class serviceClass)
        {
            foreach (var factory in Device.Services.Values)
            {
                if (factory(this) is Java.Lang.Object service && serviceClass.Type.IsInstanceOfType(service))
                {
                    return service;
                }
            }
            return null;
        }

        public virtual Android.Content.PM.PackageManager PackageManager => Android.Content.PM.PackageManager.Instance;

        public virtual ContentResolver ContentResolver => ContentResolver.Instance;

        public virtual void SendBroadcast(Intent intent)
        {
            List<(BroadcastReceiver receiver, IntentFilter filter, Context context)> targets;
            lock (Receivers)
            {
                targets = Receivers.Where(r => r.filter == null || r.filter.Matches(intent)).ToList();
            }
            foreach (var (receiver, _, context) in targets)
            {
                Looper.MainLooper.Enqueue(null, () => receiver.OnReceive(context, intent), 0);
            }
        }

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            if (receiver != null)
            {
                lock (Receivers)
                {
                    Receivers.Add((receiver, filter, this));
                }
            }
            // Always returns null in this stub, which keeps no sticky broadcasts. Android instead
            // returns the last sticky broadcast that matches the filter, which is why it also
            // accepts a null receiver.
            return null;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Receivers)
            {
                if (Receivers.RemoveAll(r => r.receiver == receiver) == 0)
                {
                    throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
                }
            }
        }

        public virtual void StartActivity(Intent intent) => ActivityTask.Start(this, intent, -1, null);

        public virtual ComponentName StartService(Intent intent) => ServiceRunner.Start(this, intent);

        public virtual bool StopService(Intent intent) => ServiceRunner.Stop(intent);

        public virtual Android.Content.PM.Permission CheckSelfPermission(string permission) => Device.IsGranted(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
    }

    public partial class ContextWrapper : Context
    {
        public ContextWrapper() { }

        public ContextWrapper(Context @base) => BaseContext = @base;

        public ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context BaseContext { get; private set; }

        protected virtual void AttachBaseContext(Context @base) => BaseContext = @base;

        internal void Attach(Context @base) => AttachBaseContext(@base);
    }

    public partial interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
        ISharedPreferencesEditor Edit();
        void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
        void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
    }

    public partial interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    public partial interface ISharedPreferencesOnSharedPreferenceChangeListener : Android.Runtime.IJavaObject
    {
        void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
    }

    /// <summary>Preferences kept in memory and saved as JSON to a file under the data folder.</summary>
    internal sealed partial class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private readonly string path;
        private readonly Dictionary<string, object> values = new();
        private readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> listeners = new();

        public SharedPreferences(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                foreach (var (key, entry) in JsonSerializer.Deserialize<Dictionary<string, JsonElement[]>>(File.ReadAllText(path)))
                {
                    JsonElement v = entry[1];
                    values[key] = entry[0].GetString() switch
                    {
                        "bool" => v.GetBoolean(),
                        "float" => v.GetSingle(),
                        "int" => v.GetInt32(),
                        "long" => v.GetInt64(),
                        "set" => v.EnumerateArray().Select(e => e.GetString()).ToList(),
                        _ => v.GetString(),
                    };
                }
            }
        }

        public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }

        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }

        private T Get<T>(string key, T defValue)
        {
            lock (values)
            {
                if (!values.TryGetValue(key, out object value))
                {
                    return defValue;
                }
                return value is T t ? t : throw new Java.Lang.ClassCastException($"{value?.GetType().Name} cannot be cast to {typeof(T).Name}");
            }
        }

        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);
        public ICollection<string> GetStringSet(string key, ICollection<string> defValues) => Get<List<string>>(key, null) is { } set ? new List<string>(set) : defValues;

        public ISharedPreferencesEditor Edit() => new Editor(this);

        public void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener) { lock (listeners) if (!listeners.Contains(listener)) listeners.Add(listener); }

        public void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener) { lock (listeners) listeners.Remove(listener); }

        private void Apply(bool clear, Dictionary<string, object> changes)
        {
            List<string> changed = new();
            lock (values)
            {
                if (clear)
                {
                    values.Clear();
                }
                foreach (var (key, value) in changes)
                {
                    if (value == null ? values.Remove(key) : !values.TryGetValue(key, out object old) || !Equals(old, value))
                    {
                        changed.Add(key);
                    }
                    if (value != null)
                    {
                        values[key] = value;
                    }
                }
                var file = values.ToDictionary(p => p.Key, p => new object[] { p.Value switch { bool => "bool", float => "float", int => "int", long => "long", List<string> => "set", _ => "string" }, p.Value });
                File.WriteAllText(path, JsonSerializer.Serialize(file));
            }
            ISharedPreferencesOnSharedPreferenceChangeListener[] targets;
            lock (listeners)
            {
                targets = listeners.ToArray();
            }
            foreach (string key in changed)
            {
                foreach (var listener in targets)
                {
                    // Listeners run here on whatever thread committed, whereas Android posts these
                    // calls to the main thread. A Clear with no other change notifies no one here,
                    // while recent Android versions report it with a null key.
                    listener.OnSharedPreferenceChanged(this, key);
                }
            }
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences owner;
            private readonly Dictionary<string, object> changes = new();
            private bool clear;

            public Editor(SharedPreferences owner) => this.owner = owner;

            private ISharedPreferencesEditor Put(string key, object value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) => Put(key, values?.ToList());
            public ISharedPreferencesEditor Remove(string key) => Put(key, null);

            public ISharedPreferencesEditor Clear()
            {
                clear = true;
                return this;
            }

            /// <summary>
            /// This stub always reports true, and a failed write throws from File.WriteAllText
            /// instead. Android's commit returns false when the write fails.
            /// </summary>
            public bool Commit()
            {
                owner.Apply(clear, changes);
                return true;
            }

            /// <summary>
            /// The file is written synchronously on the calling thread here. Android's apply
            /// updates memory at once and writes the file in the background.
            /// </summary>
            public void Apply() => Commit();
        }
    }

    public partial class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionEdit = "android.intent.action.EDIT";
        public const string ActionInsert = "android.intent.action.INSERT";
        public const string ActionPickActivity = "android.intent.action.PICK_ACTIVITY";
        public const string ActionCreateShortcut = "android.intent.action.CREATE_SHORTCUT";
        public const string ActionUninstallPackage = "android.intent.action.UNINSTALL_PACKAGE";
        public const string ActionPackageAdded = "android.intent.action.PACKAGE_ADDED";
        public const string ActionPackageRemoved = "android.intent.action.PACKAGE_REMOVED";
        public const string ActionPackageChanged = "android.intent.action.PACKAGE_CHANGED";
        public const string ActionPowerConnected = "android.intent.action.ACTION_POWER_CONNECTED";
        public const string ActionPowerDisconnected = "android.intent.action.ACTION_POWER_DISCONNECTED";
        public const string ActionBatteryLow = "android.intent.action.BATTERY_LOW";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryHome = "android.intent.category.HOME";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string ExtraShortcutName = "android.intent.extra.shortcut.NAME";
        public const string ExtraShortcutIntent = "android.intent.extra.shortcut.INTENT";
        public const string ExtraShortcutIcon = "android.intent.extra.shortcut.ICON";
        public const string ExtraShortcutIconResource = "android.intent.extra.shortcut.ICON_RESOURCE";
        public const string ExtraReturnResult = "android.intent.extra.RETURN_RESULT";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        public Intent() { }

        public Intent(string action) => Action = action;

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, System.Type type) => Component = new ComponentName(packageContext?.PackageName ?? Device.Config.PackageName, type.FullName) { Type = type };

        public Intent(Context packageContext, Java.Lang.Class cls) : this(packageContext, cls.Type) { }

        public Intent(Intent o)
        {
            Action = o.Action;
            Data = o.Data;
            Type = o.Type;
            Flags = o.Flags;
            Component = o.Component;
            Package = o.Package;
            categories.UnionWith(o.categories);
            Extras = o.Extras == null ? null : new Bundle(o.Extras);
        }

        private readonly HashSet<string> categories = new();

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        public ComponentName Component { get; set; }

        public string Package { get; set; }

        public ICollection<string> Categories => categories.Count == 0 ? null : categories;

        public Bundle Extras { get; private set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetPackage(string package) { Package = package; return this; }
        public Intent SetComponent(ComponentName component) { Component = component; return this; }
        public Intent SetClassName(string packageName, string className) { Component = new ComponentName(packageName, className); return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { categories.Add(category); return this; }

        private Intent Put(string name, object value)
        {
            (Extras ??= new Bundle()).Put(name, value);
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, long value) => Put(name, value);
        public Intent PutExtra(string name, float value) => Put(name, value);
        public Intent PutExtra(string name, double value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);
        public Intent PutExtra(string name, Bundle value) => Put(name, value);

        public string GetStringExtra(string name) => Extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => Extras == null ? defaultValue : Extras.GetInt(name, defaultValue);
        public Java.Lang.Object GetParcelableExtra(string name) => Extras?.GetParcelable(name);

        public ComponentName ResolveActivity(Android.Content.PM.PackageManager pm) => pm.ResolveActivity(this, 0)?.ActivityInfo is { } info ? new ComponentName(info.PackageName, info.Name) : null;

        /// <summary>
        /// Only the MIME type is trimmed and lowered here, so parameters after ';' stay and the
        /// data URI is left as given. Android also strips MIME parameters and lowercases the data
        /// URI's scheme.
        /// </summary>
        public Intent SetDataAndTypeAndNormalize(Android.Net.Uri data, string type) => SetDataAndType(data, type?.Trim().ToLowerInvariant());

        public Intent PutParcelableArrayListExtra(string name, IList<IParcelable> value) => Put(name, value);

        /// <summary>The intent as a URI: "DATA#Intent;action=..;category=..;type=..;launchFlags=..;component=..;package=..;S.key=..;end" (prefixed "intent:" for the Scheme form).</summary>
        public string ToUri(IntentUriType flags)
        {
            var b = new System.Text.StringBuilder(flags == IntentUriType.Scheme ? "intent:" : "");
            if (Data != null)
            {
                b.Append(Data);
            }
            b.Append("#Intent;");
            void Add(string key, string value)
            {
                if (value != null)
                {
                    b.Append(key).Append('=').Append(System.Uri.EscapeDataString(value)).Append(';');
                }
            }
            Add("action", Action);
            foreach (string c in categories)
            {
                Add("category", c);
            }
            Add("type", Type);
            Add("launchFlags", Flags == 0 ? null : "0x" + ((int)Flags).ToString("x"));
            Add("component", Component?.FlattenToShortString());
            Add("package", Package);
            // Only string, boolean, int and long extras reach the URI in this stub. Android also
            // writes byte, char, short, float and double extras.
            foreach (string key in Extras?.KeySet() ?? Array.Empty<string>())
            {
                switch (Extras.Get(key))
                {
                    case Java.Lang.String v: Add("S." + key, v.Value); break;
                    case Java.Lang.Boolean v: Add("B." + key, v.ToString()); break;
                    case Java.Lang.Integer v: Add("i." + key, v.ToString()); break;
                    case Java.Lang.Long v: Add("l." + key, v.ToString()); break;
                }
            }
            return b.Append("end").ToString();
        }

        public static Intent ParseUri(string uri, IntentUriType flags)
        {
            string text = uri.StartsWith("intent:") ? uri.Substring(7) : uri;
            int start = text.LastIndexOf("#Intent;", StringComparison.Ordinal);
            if (start < 0)
            {
                return new Intent(ActionView, Android.Net.Uri.Parse(uri));
            }
            var intent = new Intent(ActionView);
            if (start > 0)
            {
                intent.Data = Android.Net.Uri.Parse(text.Substring(0, start));
            }
            foreach (string part in text.Substring(start + 8).Split(';'))
            {
                int eq = part.IndexOf('=');
                if (part == "end" || eq < 0)
                {
                    continue;
                }
                string key = part.Substring(0, eq), value = System.Uri.UnescapeDataString(part.Substring(eq + 1));
                switch (key)
                {
                    case "action": intent.Action = value; break;
                    case "category": intent.AddCategory(value); break;
                    case "type": intent.Type = value; break;
                    case "launchFlags": intent.Flags = (ActivityFlags)Convert.ToInt32(value, 16); break;
                    case "component": intent.Component = ComponentName.UnflattenFromString(value) ?? throw new Java.Net.URISyntaxException(uri, "bad component"); break;
                    case "package": intent.Package = value; break;
                    default:
                        if (key.Length > 2 && key[1] == '.')
                        {
                            string name = key.Substring(2);
                            // The matching reader accepts only the S, B, i and l prefixes and
                            // skips any other typed extra. Android also reads the byte, char,
                            // short, float and double prefixes.
                            _ = key[0] switch
                            {
                                'S' => intent.PutExtra(name, value),
                                'B' => intent.PutExtra(name, value == "true"),
                                'i' => intent.PutExtra(name, int.Parse(value)),
                                'l' => intent.PutExtra(name, long.Parse(value)),
                                _ => intent,
                            };
                        }
                        break;
                }
            }
            return intent;
        }

        public sealed partial class ShortcutIconResource : Java.Lang.Object, IParcelable
        {
            public string PackageName { get; set; }

            public string ResourceName { get; set; }
        }

        public static Intent CreateChooser(Intent target, string title) => new Intent("android.intent.action.CHOOSER").PutExtra(ExtraIntent, target).PutExtra("android.intent.extra.TITLE", title);

        public override string ToString() => $"Intent {{ act={Action} dat={Data} typ={Type} cmp={Component?.FlattenToString()} pkg={Package} }}";
    }

    public enum IntentUriType
    {
        None = 0,
        Scheme = 1,
    }

    public static partial class ContentUris
    {
        public static Android.Net.Uri.Builder AppendId(Android.Net.Uri.Builder builder, long id) => builder.AppendPath(id.ToString());

        public static Android.Net.Uri WithAppendedId(Android.Net.Uri contentUri, long id) => AppendId(contentUri.BuildUpon(), id).Build();
    }

    public sealed partial class IntentSender : Java.Lang.Object
    {
        internal IntentSender(Android.App.PendingIntent target) => Target = target;

        internal Android.App.PendingIntent Target { get; }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        GrantWriteUriPermission = 0x2,
        GrantPersistableUriPermission = 0x40,
        LaunchAdjacent = 0x1000,
        MultipleTask = 0x8000000,
        NewTask = 0x10000000,
        ClearTop = 0x4000000,
    }

    public partial class ComponentName : Java.Lang.Object, IParcelable
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            // This stub expands a class name that starts with '.' and accepts nulls. Android's
            // constructor keeps the name as given and throws on null; only UnflattenFromString
            // expands the dot there.
            ClassName = cls != null && cls.StartsWith('.') ? pkg + cls : cls;
        }

        public ComponentName(Context pkg, System.Type cls) : this(pkg.PackageName, cls.FullName) => Type = cls;

        public ComponentName(Context pkg, Java.Lang.Class cls) : this(pkg, cls.Type) { }

        /// <summary>The app's own class, where the component was named by its type.</summary>
        internal System.Type Type { get; set; }

        public string PackageName { get; }

        public string ClassName { get; }

        public string ShortClassName => ClassName != null && ClassName.StartsWith(PackageName + ".") ? ClassName.Substring(PackageName.Length) : ClassName;

        public string FlattenToString() => PackageName + "/" + ClassName;

        public string FlattenToShortString() => PackageName + "/" + ShortClassName;

        public static ComponentName UnflattenFromString(string str)
        {
            int slash = str?.IndexOf('/') ?? -1;
            return slash < 0 ? null : new ComponentName(str.Substring(0, slash), str.Substring(slash + 1));
        }

        public override bool Equals(object obj) => obj is ComponentName o && o.PackageName == PackageName && o.ClassName == ClassName;

        public override int GetHashCode() => HashCode.Combine(PackageName, ClassName);

        public override string ToString() => "ComponentInfo{" + FlattenToString() + "}";
    }

    public partial class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> actions = new();
        private readonly List<string> schemes = new();

        public IntentFilter() { }

        public IntentFilter(string action) => AddAction(action);

        public void AddAction(string action) => actions.Add(action);

        public void AddDataScheme(string scheme) => schemes.Add(scheme);

        /// <summary>
        /// This stub checks only the action and the data scheme. Android's matching also weighs
        /// categories, MIME types, hosts, ports and paths.
        /// </summary>
        public bool Matches(Intent intent) => actions.Contains(intent.Action) && (schemes.Count == 0 || schemes.Contains(intent.Data?.Scheme));
    }

    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }

        protected BroadcastReceiver(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract void OnReceive(Context context, Intent intent);
    }
    public partial class ClipData : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly List<Item> items = new();

        public ClipData(string label, string[] mimeTypes, Item item)
        {
            Description = new ClipDescription(label, mimeTypes);
            items.Add(item);
        }

        public ClipDescription Description { get; }

        public static ClipData NewPlainText(string label, string text) => new(label, new[] { ClipDescription.MimetypeTextPlain }, new Item(text));

        public static ClipData NewUri(ContentResolver resolver, string label, Android.Net.Uri uri) => new(label, new[] { ClipDescription.MimetypeTextUrilist }, new Item(uri));

        public partial class Item : Java.Lang.Object
        {
            public Item(string text) => Text = text;

            public Item(Android.Net.Uri uri) => Uri = uri;

            public string Text { get; }

            public Android.Net.Uri Uri { get; }
        }
    }

    public partial class ClipDescription : Java.Lang.Object
    {
        public const string MimetypeTextPlain = "text/plain";
        public const string MimetypeTextUrilist = "text/uri-list";

        public ClipDescription(string label, string[] mimeTypes)
        {
            Label = label;
            MimeTypes = mimeTypes;
        }

        public string Label { get; }

        internal string[] MimeTypes { get; }
    }

    /// <summary>The way to the device's content providers (the providers themselves are in Android.Provider).</summary>
    public partial class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new();
    }

    public partial interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public partial interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public partial interface IDialogInterfaceOnDismissListener : Android.Runtime.IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public partial interface IDialogInterfaceOnCancelListener : Android.Runtime.IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3,
    }

    public partial class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) => Which = which;

        public int Which { get; }
    }
}

namespace Android.Views
{
    public partial class ContextThemeWrapper : Android.Content.ContextWrapper
    {
        public ContextThemeWrapper() { }

        public ContextThemeWrapper(Android.Content.Context @base, int themeResId) : base(@base) => ThemeResId = themeResId;

        public ContextThemeWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ThemeResId { get; private set; }

        public virtual void SetTheme(int resid) => ThemeResId = resid;
    }
}
