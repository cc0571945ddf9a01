// The stand-in device's state, shared by every part of the Android stand-in: its configuration
// (screen, installed apps, contacts, networks, battery, volumes...) and its data folder. Each part
// of the stand-in adds the sections it answers from, in a partial of DeviceConfig in its own file.
using System.Globalization;
using System.Text.Json;
using Android.App;
using Android.Content;

namespace StandIn
{
    public sealed partial class DeviceConfig
    {
        public int ScreenWidth { get; set; } = 1080;

        public int ScreenHeight { get; set; } = 2340;

        public float Density { get; set; } = 2.75f;

        /// <summary>The package of the app installed from the launcher assembly.</summary>
        public string PackageName { get; set; } = "com.talmerex.launcher.winx";

        public int Sdk { get; set; } = 34;

        /// <summary>The other apps installed on the device.</summary>
        public List<AppConfig> Apps { get; set; } = new();

        public List<string> GrantedPermissions { get; set; } = new();

        /// <summary>System features (PackageManager.HasSystemFeature), e.g. "android.hardware.wifi".</summary>
        public List<string> Features { get; set; } = new();

        /// <summary>Packages whose device-admin receiver is active.</summary>
        public List<string> ActiveAdmins { get; set; } = new();

        public long TotalMemory { get; set; } = 4L << 30;

        public long AvailableMemory { get; set; } = 2L << 30;

        public int BatteryLevel { get; set; } = 80;

        public bool Charging { get; set; }

        /// <summary>Do-not-disturb: 1 all, 2 priority, 3 none, 4 alarms (Android's InterruptionFilter).</summary>
        public int InterruptionFilter { get; set; } = 1;

        /// <summary>Whether the lock screen has a credential (PIN, pattern, password).</summary>
        public bool KeyguardSecure { get; set; }

        /// <summary>A foldable device's hinge ("flat" or "half_opened"); null for a plain phone.</summary>
        public string FoldState { get; set; }

        /// <summary>Removable volumes (SD card, USB): folders of the host, each mounted where it is, two levels from the root
        /// (e.g. "/mnt/sdcard1"), as Android mounts them at /storage/VOLUME. None by default.</summary>
        public List<string> ExternalVolumes { get; set; } = new();

        public static DeviceConfig Load(string path) => JsonSerializer.Deserialize<DeviceConfig>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
    }

    public sealed partial class AppConfig
    {
        public string Package { get; set; }
        public string Label { get; set; }
        /// <summary>Class name of the main (launcher) activity.</summary>
        public string Activity { get; set; }
        public bool System { get; set; }
        public DateTime InstallTime { get; set; } = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        public string Version { get; set; } = "1.0";
        public int VersionCode { get; set; } = 1;
        /// <summary>The implicit intent actions its activities answer, besides MAIN (an app with no main activity may still answer some).</summary>
        public List<string> Actions { get; set; } = new();
    }

    public static partial class Device
    {
        public static DeviceConfig Config { get; private set; } = new DeviceConfig();

        /// <summary>The device's storage: app data, external storage and its public folders live below it.</summary>
        public static string DataDir { get; private set; } = Path.Combine(Path.GetTempPath(), "winx-device");

        /// <summary>System services by Context.XxxService name; each part of the stand-in registers its own.</summary>
        public static readonly Dictionary<string, Func<Context, object>> Services = new();

        /// <summary>Intents that started activities of other installed apps (or that no app answered).</summary>
        public static readonly List<Intent> Launches = new();

        /// <summary>Dialogs shown and not dismissed, the newest last.</summary>
        public static readonly List<Dialog> OpenDialogs = new();

        /// <summary>The app's activities that are alive, the one in front last.</summary>
        public static readonly List<Activity> Activities = new();

        public static readonly List<Service> RunningServices = new();

        /// <summary>The assemblies of the installed app, where its activities and services are found.</summary>
        public static readonly List<System.Reflection.Assembly> AppAssemblies = new();

        public static Application Application { get; set; }

        public static void Boot(DeviceConfig config, string dataDir)
        {
            Config = config ?? new DeviceConfig();
            // The process runs as the device: DateTime.Now in its time zone (.NET reads TZ), its locale the current culture.
            if (Config.TimeZone != null)
            {
                System.Environment.SetEnvironmentVariable("TZ", Config.TimeZone);
                TimeZoneInfo.ClearCachedData();
            }
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(Config.Locale);
            DataDir = dataDir ?? Directory.CreateTempSubdirectory("winx-device").FullName;
            Directory.CreateDirectory(DataDir);
            if (File.Exists(GrantsFile))
            {
                Config.GrantedPermissions.AddRange(File.ReadAllLines(GrantsFile).Where(p => p.Length > 0 && !IsGranted(p)));
            }
        }

        /// <summary>A folder under the data folder, created on first use.</summary>
        public static string Folder(params string[] parts)
        {
            string path = Path.Combine(new[] { DataDir }.Concat(parts).ToArray());
            Directory.CreateDirectory(path);
            return path;
        }

        public static bool IsGranted(string permission) => Config.GrantedPermissions.Contains(permission);

        /// <summary>The runtime permissions the user allowed, kept in the data folder across boots (as Android's runtime-permissions file).</summary>
        private static string GrantsFile => Path.Combine(Folder("data", "system"), "runtime-permissions.txt");

        /// <summary>
        /// The system's permission dialog: Allow grants the permission for good, Deny (or back) refuses it;
        /// then <paramref name="answer"/> hears which.
        /// </summary>
        public static void AskPermission(Context context, string permission, Action<bool> answer)
        {
            AndroidX.AppCompat.App.AlertDialog dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(context)
                .SetTitle($"Allow {Config.PackageName} the permission {permission[(permission.LastIndexOf('.') + 1)..]}?")
                .SetPositiveButton("Allow", (_, _) =>
                {
                    if (!IsGranted(permission))
                    {
                        Config.GrantedPermissions.Add(permission);
                        File.AppendAllLines(GrantsFile, new[] { permission });
                    }
                    answer(true);
                })
                .SetNegativeButton("Deny", (_, _) => answer(false))
                .Create();
            dialog.CancelEvent += (_, _) => answer(false);
            dialog.Show();
        }

        public static AppConfig FindApp(string package) => Config.Apps.FirstOrDefault(a => a.Package == package);

        /// <summary>Another app is installed (null: removed) at run time, on the UI thread, and Android's PACKAGE_ADDED (PACKAGE_REMOVED) broadcast goes out.</summary>
        public static void InstallApp(string package, AppConfig app) => Android.OS.Looper.MainLooper.Enqueue(null, () =>
        {
            Config.Apps.RemoveAll(a => a.Package == package);
            if (app != null)
            {
                Config.Apps.Add(app);
            }
            SystemBroadcast(null, new Intent(app == null ? Intent.ActionPackageRemoved : Intent.ActionPackageAdded, Android.Net.Uri.Parse("package:" + package)));
        }, 0);
    }
}
