// Stand-in for Android.App of Mono.Android: the app model of the stand-in device (application,
// activities with their lifecycle and results, the system's activity chooser, services, dialogs), notifications, pending intents
// and the system managers of the app layer.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using StandIn;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }

    public partial class Application : ContextWrapper
    {
        public Application() { }

        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public static Context Context => Device.Application;

        public virtual void OnCreate() { }
    }

    public partial class Activity : Android.Views.ContextThemeWrapper
    {
        private Activity caller;
        private int requestCode = -1;
        private Result resultCode = Result.Canceled;
        private Intent resultData;
        internal bool Resumed;

        public Activity() { }

        public Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; }

        public Application Application => Device.Application;

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        public virtual void OnBackPressed() => Finish();

        public ISharedPreferences GetPreferences(FileCreationMode mode) => GetSharedPreferences(GetType().Name, mode);

        private Android.Views.Window window;

        public Android.Views.Window Window => window ??= new Android.Views.Window(this);

        public Android.Views.IWindowManager WindowManager => GetSystemService(WindowService) as Android.Views.IWindowManager;

        public Android.Views.LayoutInflater LayoutInflater => Android.Views.LayoutInflater.From(this);

        public Android.Views.View CurrentFocus => Window.CurrentFocus;

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public virtual void SetContentView(Android.Views.View view) => Window.SetContentView(view);

        public virtual void SetContentView(Android.Views.View view, Android.Views.ViewGroup.LayoutParams @params) => Window.SetContentView(view, @params);

        public T FindViewById<T>(int id) where T : Android.Views.View => Window.FindViewById<T>(id);

        public Android.Views.View FindViewById(int id) => Window.FindViewById(id);

        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }

        private bool backTracking;

        /// <summary>Back is tracked on its down (Android's startTracking), so that its up goes back only when this method saw the down.</summary>
        public virtual bool OnKeyDown([GeneratedEnum] Android.Views.Keycode keyCode, Android.Views.KeyEvent e) => backTracking = keyCode == Android.Views.Keycode.Back;

        public virtual bool OnKeyUp([GeneratedEnum] Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
        {
            if (keyCode == Android.Views.Keycode.Back && backTracking)
            {
                backTracking = false;
                OnBackPressed();
                return true;
            }
            return false;
        }

        /// <summary>A key: the focused view gets it first, then the activity's OnKeyDown/OnKeyUp.</summary>
        public virtual bool DispatchKeyEvent(Android.Views.KeyEvent e)
        {
            if (Window.DecorView.DispatchKeyEvent(e))
            {
                return true;
            }
            backTracking &= e.Action != Android.Views.KeyEventActions.Down;
            return e.Action == Android.Views.KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
            }
            else
            {
                Looper.MainLooper.Enqueue(null, action, 0);
            }
        }

        public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);

        public virtual void StartActivityForResult(Intent intent, int requestCode) => ActivityTask.Start(this, intent, requestCode, this);

        /// <summary>
        /// The request code, fill-in intent and flags are ignored and the target is only sent,
        /// unlike Android, which merges the fill-in intent and later hands the started activity's
        /// result to OnActivityResult with this request code.
        /// </summary>
        public void StartIntentSenderForResult(IntentSender intent, int requestCode, Intent fillInIntent, [GeneratedEnum] ActivityFlags flagsMask, [GeneratedEnum] ActivityFlags flagsValues, int extraFlags) => intent.Target.Send();

        public void StartIntentSenderForResult(IntentSender intent, int requestCode, Intent fillInIntent, [GeneratedEnum] ActivityFlags flagsMask, [GeneratedEnum] ActivityFlags flagsValues, int extraFlags, Bundle options) => intent.Target.Send();

        public void SetResult([GeneratedEnum] Result resultCode) => SetResult(resultCode, null);

        public void SetResult([GeneratedEnum] Result resultCode, Intent data)
        {
            this.resultCode = resultCode;
            resultData = data;
        }

        public virtual void Finish()
        {
            if (IsFinishing)
            {
                return;
            }
            IsFinishing = true;
            Looper.MainLooper.Enqueue(null, () => ActivityTask.Destroy(this), 0);
        }

        /// <summary>Each permission not granted yet is asked for in the system's dialog, one after the other; then the activity gets the answers.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var results = permissions.Select(p => CheckSelfPermission(p)).ToArray();
            void Ask(int i)
            {
                while (i < permissions.Length && results[i] == Android.Content.PM.Permission.Granted)
                {
                    i++;
                }
                if (i == permissions.Length)
                {
                    Looper.MainLooper.Enqueue(null, () => OnRequestPermissionsResult(requestCode, permissions, results), 0);
                    return;
                }
                Device.AskPermission(this, permissions[i], allowed =>
                {
                    results[i] = allowed ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
                    Ask(i + 1);
                });
            }
            Looper.MainLooper.Enqueue(null, () => Ask(0), 0);
        }

        public virtual void Recreate() => Looper.MainLooper.Enqueue(null, () =>
        {
            var state = new Bundle();
            OnSaveInstanceState(state);
            ActivityTask.Destroy(this, false);
            var next = (Activity)Activator.CreateInstance(GetType());
            next.Intent = Intent;
            ActivityTask.Run(next, state);
        }, 0);

        internal void SetCaller(Activity caller, int requestCode)
        {
            this.caller = caller;
            this.requestCode = requestCode;
        }

        /// <summary>The lifecycle steps the device drives, in Android's order.</summary>
        internal void PerformCreate(Bundle state)
        {
            OnCreate(state);
            OnStart();
            if (state != null)
            {
                OnRestoreInstanceState(state);
            }
        }

        internal void PerformResume()
        {
            if (!Resumed)
            {
                Resumed = true;
                OnResume();
                Window.Show();
            }
        }

        internal void PerformPause()
        {
            if (Resumed)
            {
                Resumed = false;
                OnPause();
            }
        }

        internal void PerformStop()
        {
            Window.Hide();
            OnStop();
        }

        internal void PerformRestart()
        {
            OnRestart();
            OnStart();
        }

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        internal void PerformDestroy()
        {
            OnDestroy();
            IsDestroyed = true;
        }

        /// <summary>The finished activity's result goes to the activity that started it for one.</summary>
        internal void ReturnResult()
        {
            if (requestCode >= 0 && caller != null && !caller.IsDestroyed)
            {
                caller.OnActivityResult(requestCode, resultCode, resultData);
            }
        }

        internal void DeliverResult(int code, Result result, Intent data) => OnActivityResult(code, result, data);
    }

    /// <summary>The device's activity stack: starts the app's activities and records other apps' launches.</summary>
    internal static class ActivityTask
    {
        public static void Start(Context from, Intent intent, int requestCode, Activity caller)
        {
            System.Type type = Device.ResolveOwn(intent, typeof(Activity));
            if (type == null && intent.Action == WallpaperManager.ActionLiveWallpaperChooser)
            {
                Device.ShowLiveWallpaperChooser(intent);
                return;
            }
            if (type == null)
            {
                string package = intent.Component?.PackageName ?? intent.Package;
                if (package != null && (package == Device.Config.PackageName || Device.FindApp(package) == null)
                    || package == null && from.PackageManager.QueryIntentActivities(intent, 0).Count == 0)
                {
                    throw new ActivityNotFoundException("No Activity found to handle " + intent);
                }
                var launch = new Intent(intent);
                lock (Device.Launches)
                {
                    Device.Launches.Add(launch);
                    if (caller != null && requestCode >= 0)
                    {
                        Device.PendingResults[launch] = (caller, requestCode);
                    }
                }
                Looper.MainLooper.Enqueue(null, () =>
                {
                    if (launch.Action == Intent.ActionPickActivity)
                    {
                        Device.ShowActivityChooser(launch); // the system's chooser, over the launcher
                    }
                    else
                    {
                        Device.OtherAppStarted(launch);
                    }
                }, 0);
                return;
            }
            Looper.MainLooper.Enqueue(null, () =>
            {
                Activity top = Device.Activities.LastOrDefault();
                // Any launch mode other than Multiple only reuses an instance of the same type
                // already on top, and intent flags are not read, unlike Android, where SingleTask
                // and SingleInstance also reuse an instance lower in the task and clear the
                // activities above it.
                if (top != null && top.GetType() == type && type.GetCustomAttributes(typeof(ActivityAttribute), true).OfType<ActivityAttribute>().Any(a => a.LaunchMode != LaunchMode.Multiple))
                {
                    top.Intent = intent;
                    top.PerformPause(); // Android pauses an activity before it gets a new intent, and resumes it after
                    top.PerformNewIntent(intent);
                    top.PerformResume();
                    return;
                }
                var activity = (Activity)Activator.CreateInstance(type);
                activity.Intent = intent;
                activity.SetCaller(caller, requestCode);
                top?.PerformPause();
                Run(activity, null);
                top?.PerformStop();
            }, 0);
        }

        public static void Run(Activity activity, Bundle state)
        {
            activity.Attach(Device.Application);
            Device.Activities.Add(activity);
            activity.PerformCreate(state);
            activity.PerformResume();
        }

        public static void Destroy(Activity activity, bool resumePrevious = true)
        {
            if (!Device.Activities.Remove(activity))
            {
                return;
            }
            bool wasTop = activity.Resumed;
            activity.PerformPause();
            if (resumePrevious && wasTop && Device.Activities.LastOrDefault() is { } previous)
            {
                previous.PerformRestart();
                activity.ReturnResult();
                previous.PerformResume();
            }
            else
            {
                activity.ReturnResult();
            }
            activity.PerformStop();
            activity.PerformDestroy();
        }
    }

    public abstract partial class Service : ContextWrapper
    {
        protected Service() { }

        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Application Application => Device.Application;

        public virtual void OnCreate() { }

        [return: GeneratedEnum]
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public abstract IBinder OnBind(Intent intent);

        public virtual void OnDestroy() { }
    }

    public enum StartCommandResult
    {
        StickyCompatibility = 0,
        Sticky = 1,
        NotSticky = 2,
        RedeliverIntent = 3,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2,
    }

    /// <summary>Runs the app's services: created once, then given each start command.</summary>
    internal static class ServiceRunner
    {
        private static int startId;

        public static ComponentName Start(Context from, Intent intent)
        {
            System.Type type = Device.ResolveOwn(intent, typeof(Service));
            if (type == null)
            {
                // An intent that names no service of this app gives null and starts nothing,
                // unlike Android, which also starts another app's exported service that the intent
                // names.
                return null;
            }
            Looper.MainLooper.Enqueue(null, () =>
            {
                Service service = Device.RunningServices.FirstOrDefault(s => s.GetType() == type);
                if (service == null)
                {
                    service = (Service)Activator.CreateInstance(type);
                    service.Attach(Device.Application);
                    Device.RunningServices.Add(service);
                    service.OnCreate();
                }
                service.OnStartCommand(intent, 0, ++startId);
            }, 0);
            return new ComponentName(Device.Config.PackageName, type.FullName);
        }

        public static bool Stop(Intent intent)
        {
            System.Type type = Device.ResolveOwn(intent, typeof(Service));
            Service service = Device.RunningServices.FirstOrDefault(s => s.GetType() == type);
            if (service != null && !Device.IsBoundBySystem(service)) // a service the system holds bound outlives stopService
            {
                Stop(service);
            }
            return service != null;
        }

        public static void Stop(Service service) => Looper.MainLooper.Enqueue(null, () =>
        {
            if (Device.RunningServices.Remove(service))
            {
                service.OnDestroy();
            }
        }, 0);
    }

    /// <summary>A security exception the user can resolve through the action it carries (API 29).</summary>
    public sealed partial class RecoverableSecurityException : Java.Lang.SecurityException
    {
        /// <summary>
        /// The cause is dropped, unlike Android, whose constructor passes it on as the exception's
        /// cause.
        /// </summary>
        public RecoverableSecurityException(Java.Lang.Throwable cause, string message, RemoteAction userAction) : base(message) => UserAction = userAction;

        public RemoteAction UserAction { get; }
    }

    public sealed partial class RemoteAction : Java.Lang.Object
    {
        /// <summary>
        /// Only the pending intent is kept; the icon, title and content description are dropped,
        /// unlike Android, which stores them for its getters.
        /// </summary>
        public RemoteAction(Android.Graphics.Drawables.Icon icon, Java.Lang.ICharSequence title, Java.Lang.ICharSequence contentDescription, PendingIntent intent) => ActionIntent = intent;

        public PendingIntent ActionIntent { get; }
    }

    public partial class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ActivityAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool Exported { get; set; }
        public bool MainLauncher { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public Android.Views.SoftInput WindowSoftInputMode { get; set; }
        public bool StateNotNeeded { get; set; }
        public bool ClearTaskOnLaunch { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public bool Exported { get; set; }
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class BroadcastReceiverAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Exported { get; set; }
        public bool Enabled { get; set; }
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) => Actions = actions;

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public int Priority { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed partial class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) => Name = name;

        public string Name { get; }
        public string Resource { get; set; }
        public string Value { get; set; }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        NoCreate = 0x20000000,
        CancelCurrent = 0x10000000,
        UpdateCurrent = 0x08000000,
        Immutable = 0x04000000,
        Mutable = 0x02000000,
    }

    /// <summary>An activity start to be sent later on behalf of its creator.</summary>
    public sealed partial class PendingIntent : Java.Lang.Object
    {
        private readonly Context context;
        private readonly Intent intent;

        private PendingIntent(Context context, Intent intent) => (this.context, this.intent) = (context, intent);

        /// <summary>
        /// The request code and flags are ignored and each call makes a new pending intent, unlike
        /// Android, where a matching pending intent is reused, NoCreate gives null when none exists
        /// and UpdateCurrent replaces its extras.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new(context, new Intent(intent));

        public IntentSender IntentSender => new(this);

        public void Send() => (context ?? Device.Application).StartActivity(new Intent(intent).AddFlags(ActivityFlags.NewTask));
    }

    public partial class Notification : Java.Lang.Object
    {
        public const string ExtraTitle = "android.title";
        public const string ExtraText = "android.text";
        public const string ExtraSubText = "android.subText";
        public const string ExtraBigText = "android.bigText";
        public const string ExtraPicture = "android.picture";
        public const string ExtraProgress = "android.progress";
        public const string ExtraProgressMax = "android.progressMax";
        public const string ExtraProgressIndeterminate = "android.progressIndeterminate";
        public const string ExtraMediaSession = "android.mediaSession";

        public Bundle Extras { get; set; } = new Bundle();
        /// <summary>
        /// When starts at zero, unlike Android, whose Notification constructor sets it to the
        /// current time.
        /// </summary>
        public long When { get; set; }
        public Java.Lang.ICharSequence TickerText { get; set; }
        public PendingIntent ContentIntent { get; set; }
        public Android.Widget.RemoteViews ContentView { get; set; }
        public string Category { get; set; }
        public IList<Action> Actions { get; set; }
        public Android.Graphics.Drawables.Icon SmallIcon { get; set; }
        public Android.Graphics.Drawables.Icon LargeIcon { get; set; }

        public Android.Graphics.Drawables.Icon GetLargeIcon() => LargeIcon;

        public partial class Action : Java.Lang.Object
        {
            public Action(Android.Graphics.Drawables.Icon icon, Java.Lang.ICharSequence title, PendingIntent intent) => (Icon, Title, ActionIntent) = (icon, title, intent);

            public Android.Graphics.Drawables.Icon Icon { get; }
            public Java.Lang.ICharSequence Title { get; }
            public PendingIntent ActionIntent { get; }
        }
    }

    public enum InterruptionFilter
    {
        Unknown = 0,
        All = 1,
        Priority = 2,
        None = 3,
        Alarms = 4,
    }

    /// <summary>Do-not-disturb state of the device (its configuration's InterruptionFilter).</summary>
    public partial class NotificationManager : Java.Lang.Object
    {
        public InterruptionFilter CurrentInterruptionFilter => (InterruptionFilter)Device.Config.InterruptionFilter;

        public bool IsNotificationPolicyAccessGranted => Device.IsGranted("android.permission.ACCESS_NOTIFICATION_POLICY");

        public void SetInterruptionFilter(InterruptionFilter filter)
        {
            if (!IsNotificationPolicyAccessGranted)
            {
                throw new Java.Lang.SecurityException("Notification policy access denied");
            }
            Device.Config.InterruptionFilter = (int)filter;
        }
    }

    public partial class ActivityManager : Java.Lang.Object
    {
        public void GetMemoryInfo(MemoryInfo outInfo)
        {
            outInfo.TotalMem = Device.Config.TotalMemory;
            outInfo.AvailMem = Device.Config.AvailableMemory;
            // The threshold is always a sixteenth of total memory and LowMemory only compares
            // against it, unlike Android, where the system reports both; with 4096 MB total the
            // threshold is 256 MB, so 256 MB or less available counts as low.
            outInfo.Threshold = Device.Config.TotalMemory / 16;
            outInfo.LowMemory = outInfo.AvailMem <= outInfo.Threshold;
        }

        public partial class MemoryInfo : Java.Lang.Object
        {
            public long TotalMem { get; set; }
            public long AvailMem { get; set; }
            public long Threshold { get; set; }
            public bool LowMemory { get; set; }
        }
    }

    /// <summary>The device's wallpaper: saved as a PNG in the device's system folder, read back after a restart.</summary>
    public partial class WallpaperManager : Java.Lang.Object
    {
        public const string ActionLiveWallpaperChooser = "android.service.wallpaper.LIVE_WALLPAPER_CHOOSER";

        private static readonly object Gate = new();
        private readonly Context context;

        private WallpaperManager(Context context) => this.context = context;

        public static WallpaperManager GetInstance(Context context) => new(context);

        private static string FilePath => Path.Combine(Device.Folder("system"), "wallpaper.png");

        /// <summary>The wallpaper set last; none set yet, the system's default (a black picture of the screen's size).</summary>
        public Android.Graphics.Drawables.Drawable Drawable
        {
            get
            {
                lock (Gate)
                {
                    var bitmap = File.Exists(FilePath) ? Android.Graphics.BitmapFactory.DecodeFile(FilePath)
                        : Android.Graphics.Bitmap.CreateBitmap(Device.Config.ScreenWidth, Device.Config.ScreenHeight, Android.Graphics.Bitmap.Config.Argb8888);
                    return new Android.Graphics.Drawables.BitmapDrawable(context.Resources, bitmap);
                }
            }
        }

        /// <summary>
        /// No permission is checked, unlike Android, which throws a SecurityException when the app
        /// lacks SET_WALLPAPER.
        /// </summary>
        public void SetBitmap(Android.Graphics.Bitmap bitmap)
        {
            lock (Gate)
            {
                using var file = File.Create(FilePath);
                bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, file);
            }
            Looper.MainLooper.Enqueue(null, Device.UnbindLiveWallpaper, 0); // a still wallpaper replaces the live one
            context.SendBroadcast(new Intent("android.intent.action.WALLPAPER_CHANGED"));
        }

        public void SetStream(Stream stream) => SetBitmap(Android.Graphics.BitmapFactory.DecodeStream(stream) ?? throw new Java.IO.IOException("Not an image"));

        public void SetResource(int resid) => SetBitmap(Android.Graphics.BitmapFactory.DecodeResource(context.Resources, resid) ?? throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + resid.ToString("x")));
    }

    /// <summary>The status bar: its notification panel can be pulled down (the device reads StandIn.Device.StatusBarExpanded).</summary>
    public partial class StatusBarManager : Java.Lang.Object
    {
        public void ExpandNotificationsPanel() => Device.StatusBarExpanded = true;
    }

    /// <summary>The lock screen: secure if the configuration says the device has a credential.</summary>
    public partial class KeyguardManager : Java.Lang.Object
    {
        public const string ActionConfirmDeviceCredential = "android.app.action.CONFIRM_DEVICE_CREDENTIAL";

        public bool IsKeyguardSecure => Device.Config.KeyguardSecure;

        public Intent CreateConfirmDeviceCredentialIntent(string title, string description) => !IsKeyguardSecure ? null
            : new Intent(ActionConfirmDeviceCredential).SetPackage("com.android.settings").PutExtra("android.app.extra.TITLE", title).PutExtra("android.app.extra.DESCRIPTION", description);
    }

    public enum DialogFragmentStyle
    {
        Normal = 0,
        NoTitle = 1,
        NoFrame = 2,
        NoInput = 3,
    }

    /// <summary>Registers the app layer's system services with the device.</summary>
    internal static class AppServices
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            Device.Services[Context.ActivityService] = _ => new ActivityManager();
            Device.Services[Context.NotificationService] = _ => new NotificationManager();
            Device.Services[Context.DevicePolicyService] = _ => new Admin.DevicePolicyManager();
            Device.Services[Context.LauncherAppsService] = _ => LauncherApps.Instance;
            Device.Services[Context.UserService] = _ => new UserManager();
            Device.Services[Context.VibratorService] = _ => new Vibrator();
            Device.Services[Context.KeyguardService] = _ => new KeyguardManager();
            Device.Services["statusbar"] = _ => new StatusBarManager();
        }
    }
}

namespace StandIn
{
    public static partial class Device
    {
        /// <summary>The app's own class of the given kind that an intent names (by type, class name or [Activity(Name)]).</summary>
        internal static System.Type ResolveOwn(Intent intent, System.Type kind)
        {
            if (intent.Component?.Type is { } named && kind.IsAssignableFrom(named))
            {
                return named;
            }
            if (intent.Component == null || intent.Component.PackageName != Config.PackageName)
            {
                return null;
            }
            string cls = intent.Component.ClassName;
            return AppAssemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => kind.IsAssignableFrom(t) && !t.IsAbstract
                && (t.FullName == cls || string.Equals(t.GetCustomAttributes(true).Select(x => (x as ActivityAttribute)?.Name ?? (x as ServiceAttribute)?.Name).FirstOrDefault(n => n != null), cls, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>Launches of other apps' activities that were started for a result and await it.</summary>
        internal static readonly Dictionary<Intent, (Activity caller, int requestCode)> PendingResults = new();

        public static bool StatusBarExpanded { get; set; }

        /// <summary>The latest launch of another app that an activity started for a result and that has not answered yet.</summary>
        public static Intent AwaitingResult
        {
            get
            {
                lock (Launches)
                {
                    return Launches.LastOrDefault(PendingResults.ContainsKey);
                }
            }
        }

        /// <summary>Finishes a launch recorded in Launches that an activity started for a result: its OnActivityResult gets the answer.</summary>
        public static bool SendResult(Intent launch, Result result, Intent data = null)
        {
            (Activity caller, int requestCode) target;
            lock (Launches)
            {
                if (!PendingResults.Remove(launch, out target))
                {
                    return false;
                }
            }
            if (result == Result.Ok && launch.Action == Android.Appwidget.AppWidgetManager.ActionAppwidgetBind)
            {
                // the system's bind screen binds the widget the user allowed
                WidgetIds.Bind(launch.GetIntExtra(Android.Appwidget.AppWidgetManager.ExtraAppwidgetId, -1),
                    ((ComponentName)launch.GetParcelableExtra(Android.Appwidget.AppWidgetManager.ExtraAppwidgetProvider)).FlattenToString());
            }
            if (result == Result.Ok && data == null && launch.Action == Intent.ActionCreateShortcut)
            {
                // the app's create-shortcut activity answers with the shortcut it makes
                data = FindApp(launch.Component?.PackageName ?? launch.Package)?.CreateShortcut?.ToResult();
            }
            Looper.MainLooper.Enqueue(null, () =>
            {
                if (!ReturnFromOtherApp(() => target.caller.DeliverResult(target.requestCode, result, data)))
                {
                    target.caller.DeliverResult(target.requestCode, result, data);
                }
            }, 0);
            return true;
        }

        /// <summary>
        /// The system's activity chooser (ACTION_PICK_ACTIVITY): a dialog listing the activities that answer the intent in its
        /// EXTRA_INTENT; the one tapped comes back as the result, that intent with its component; back cancels.
        /// </summary>
        internal static void ShowActivityChooser(Intent launch)
        {
            var query = (Intent)launch.GetParcelableExtra(Intent.ExtraIntent);
            var dialog = new Dialog(Application);
            dialog.SetTitle("Choose activity");
            var list = new Android.Widget.LinearLayout(Application) { Orientation = Android.Widget.Orientation.Vertical };
            foreach (var info in Application.PackageManager.QueryIntentActivities(query, 0))
            {
                var choose = new Android.Widget.TextView(Application) { Text = info.LoadLabel(Application.PackageManager) };
                choose.Click += (_, _) =>
                {
                    dialog.Dismiss();
                    SendResult(launch, Result.Ok, new Intent(query).SetComponent(new ComponentName(info.ActivityInfo.PackageName, info.ActivityInfo.Name)));
                };
                list.AddView(choose);
            }
            dialog.CancelEvent += (_, _) => SendResult(launch, Result.Canceled);
            dialog.SetContentView(list);
            dialog.Show();
        }

        /// <summary>The other app's launch in front of the launcher, whose activity it paused and stopped; null while the launcher is in front.</summary>
        public static Intent OtherAppInFront { get; private set; }

        internal static void OtherAppStarted(Intent launch)
        {
            Activity top = Activities.LastOrDefault();
            if (top == null || !top.Resumed)
            {
                return;
            }
            OtherAppInFront = launch;
            top.PerformPause();
            top.PerformStop();
        }

        /// <summary>The other app in front leaves (it finished, or back was pressed in it): the launcher's activity restarts,
        /// hears what <paramref name="returning"/> brings (its result) and resumes. False if no other app was in front.</summary>
        public static bool ReturnFromOtherApp(Action returning = null)
        {
            if (!LeaveOtherApp())
            {
                return false;
            }
            returning?.Invoke();
            Activities.LastOrDefault()?.PerformResume();
            return true;
        }

        /// <summary>The other app in front goes to the background (home was pressed): the launcher's activity restarts; it resumes
        /// when it gets the home intent. False if no other app was in front.</summary>
        public static bool LeaveOtherApp()
        {
            if (OtherAppInFront == null)
            {
                return false;
            }
            OtherAppInFront = null;
            Activities.LastOrDefault()?.PerformRestart();
            return true;
        }

        /// <summary>Installs the app from its assembly: creates its Application and runs its OnCreate on the UI thread.</summary>
        public static void Install(System.Reflection.Assembly assembly)
        {
            AppAssemblies.Add(assembly);
            System.Type type = assembly.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract) ?? typeof(Application);
            Application = (Application)Activator.CreateInstance(type);
            Looper.MainLooper.Enqueue(null, Application.OnCreate, 0);
        }

        /// <summary>Starts the app's main activity (the one marked MainLauncher).</summary>
        public static void StartMainActivity()
        {
            System.Type main = AppAssemblies.SelectMany(a => a.GetTypes()).First(t => t.GetCustomAttributes(typeof(ActivityAttribute), false).OfType<ActivityAttribute>().Any(a => a.MainLauncher));
            Application.StartActivity(new Intent(Application, main).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryLauncher));
        }
    }
}

namespace Android.App
{
    /// <summary>
    /// A dialog window. Shown dialogs are listed in StandIn.Device.OpenDialogs, where the device
    /// reads them and presses their buttons.
    /// </summary>
    public partial class Dialog : Java.Lang.Object, IDialogInterface
    {
        private bool created;
        private IDialogInterfaceOnDismissListener dismissListener;

        public Dialog(Context context) : this(context, 0) { }

        /// <summary>
        /// The theme resource is ignored, unlike Android, which applies it to the dialog's window.
        /// </summary>
        public Dialog(Context context, int themeResId) => Context = context;

        public Context Context { get; }

        public bool IsShowing { get; private set; }

        public bool Cancelable { get; private set; } = true;

        private Android.Views.Window window;

        public Android.Views.Window Window => window ??= new Android.Views.Window(Context);

        public event EventHandler ShowEvent;
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }

        public virtual void SetContentView(Android.Views.View view) => Window.SetContentView(view);

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public T FindViewById<T>(int id) where T : Android.Views.View => Window.FindViewById<T>(id);

        public string Title { get; private set; }

        public virtual void SetTitle(string title) => Title = title;

        public void SetCancelable(bool flag) => Cancelable = flag;

        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => dismissListener = listener;

        /// <summary>
        /// The message is ignored and never sent, unlike Android, which sends it when the dialog is
        /// dismissed.
        /// </summary>
        public void SetDismissMessage(Message msg) { }

        public virtual void Show()
        {
            if (IsShowing)
            {
                return;
            }
            if (!created)
            {
                created = true;
                OnCreate(null);
            }
            IsShowing = true;
            OnStart();
            Window.Show();
            lock (Device.OpenDialogs)
            {
                Device.OpenDialogs.Add(this);
            }
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }
            IsShowing = false;
            Window.Hide();
            lock (Device.OpenDialogs)
            {
                Device.OpenDialogs.Remove(this);
            }
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
            dismissListener?.OnDismiss(this);
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        /// <summary>The back key: cancels a cancelable dialog.</summary>
        public virtual void OnBackPressed()
        {
            if (Cancelable)
            {
                Cancel();
            }
        }
    }
}
