// Stand-in for Android.OS of Mono.Android: the one UI thread (a Looper with its message queue),
// Handler and Bundle.
using Java.Lang;

namespace Android.OS
{
    /// <summary>
    /// The message loop of a thread. The main looper is the device's UI thread: whoever runs
    /// <see cref="Loop"/> becomes that thread, and await continuations posted from it come back to it.
    /// </summary>
    public sealed partial class Looper : Java.Lang.Object
    {
        private static Looper mainLooper;
        [ThreadStatic] private static Looper current;

        private readonly object gate = new();
        private readonly List<(long due, long seq, Handler handler, Action action)> queue = new();
        private long sequence;
        private bool quitting;
        private int running;

        public static Looper MainLooper => mainLooper ??= new Looper();

        public static Looper MyLooper() => current;

        /// <summary>
        /// A second call on a thread keeps its looper in this stub, unlike Android, which throws a
        /// RuntimeException because a thread may have only one looper.
        /// </summary>
        public static void Prepare() => current ??= new Looper();

        /// <summary>
        /// Preparing the main looper again is accepted here, unlike Android, which throws
        /// IllegalStateException when the main looper already exists.
        /// </summary>
        public static void PrepareMainLooper() => current = mainLooper ??= new Looper();

        public System.Threading.Thread OsThread { get; private set; }

        public bool IsCurrentThread => System.Threading.Thread.CurrentThread == OsThread;

        public SynchronizationContext SynchronizationContext { get; }

        private Looper() => SynchronizationContext = new LooperSynchronizationContext(this);

        // Read to the millisecond from the fine clock (TickCount64 may lag by several ms); a delayed message's due
        // time rounds up, so that it never runs before its delay has passed.
        private static long Now => (long)System.Diagnostics.Stopwatch.GetElapsedTime(0).TotalMilliseconds;

        internal void Enqueue(Handler handler, Action action, long delayMillis)
        {
            lock (gate)
            {
                queue.Add((delayMillis > 0 ? Now + delayMillis + 1 : Now, sequence++, handler, action));
                Monitor.PulseAll(gate);
            }
        }

        internal void Remove(Handler handler, Func<Action, bool> match)
        {
            lock (gate)
            {
                queue.RemoveAll(m => (handler == null || m.handler == handler) && (match == null || match(m.action)));
            }
        }

        /// <summary>Runs the loop on the calling thread until <see cref="Quit"/>.</summary>
        public static void Loop()
        {
            Looper looper = current ?? throw new InvalidOperationException("No Looper; Looper.Prepare() wasn't called on this thread.");
            looper.OsThread = System.Threading.Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(looper.SynchronizationContext);
            while (looper.Next(out Action action))
            {
                looper.Execute(action);
            }
        }

        private bool Next(out Action action)
        {
            lock (gate)
            {
                while (true)
                {
                    if (quitting)
                    {
                        action = null;
                        return false;
                    }
                    int index = DueIndex(out long wait);
                    if (index >= 0)
                    {
                        action = queue[index].action;
                        queue.RemoveAt(index);
                        running++;
                        return true;
                    }
                    Monitor.Wait(gate, wait < 0 ? Timeout.Infinite : (int)System.Math.Min(wait, int.MaxValue));
                }
            }
        }

        private void Execute(Action action)
        {
            try
            {
                action();
            }
            catch (System.Exception ex)
            {
                if (!Android.Runtime.AndroidEnvironment.Raise(ex))
                {
                    UnhandledException?.Invoke(this, ex);
                }
            }
            finally
            {
                lock (gate)
                {
                    running--;
                    Monitor.PulseAll(gate);
                }
            }
        }

        private int DueIndex(out long wait)
        {
            long now = Now;
            int best = -1;
            wait = -1;
            for (int i = 0; i < queue.Count; i++)
            {
                var m = queue[i];
                if (m.due <= now)
                {
                    if (best < 0 || m.due < queue[best].due || (m.due == queue[best].due && m.seq < queue[best].seq))
                    {
                        best = i;
                    }
                }
                else if (wait < 0 || m.due - now < wait)
                {
                    wait = m.due - now;
                }
            }
            return best;
        }

        /// <summary>Raised on the loop's thread when a message throws; the device reports it.</summary>
        public event EventHandler<System.Exception> UnhandledException;

        /// <summary>
        /// Waits until no message is due and none runs, for at least <paramref name="quietMillis"/> in a row
        /// (so work that background threads post back is waited for too). False on timeout.
        /// </summary>
        public bool WaitUntilIdle(int timeoutMillis, int quietMillis = 50)
        {
            long deadline = Now + timeoutMillis;
            long quietSince = -1;
            lock (gate)
            {
                while (Now < deadline)
                {
                    bool busy = running > 0 || DueIndex(out _) >= 0;
                    if (busy)
                    {
                        quietSince = -1;
                    }
                    else if (quietSince < 0)
                    {
                        quietSince = Now;
                    }
                    else if (Now - quietSince >= quietMillis)
                    {
                        return true;
                    }
                    Monitor.Wait(gate, 10);
                }
            }
            return false;
        }

        public void Quit()
        {
            lock (gate)
            {
                quitting = true;
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>
        /// Quits at once and drops messages already due, unlike Android, where QuitSafely still
        /// delivers every message due before the quit.
        /// </summary>
        public void QuitSafely() => Quit();

        private sealed class LooperSynchronizationContext : SynchronizationContext
        {
            private readonly Looper looper;

            public LooperSynchronizationContext(Looper looper) => this.looper = looper;

            public override void Post(SendOrPostCallback d, object state) => looper.Enqueue(null, () => d(state), 0);

            public override void Send(SendOrPostCallback d, object state)
            {
                if (looper.IsCurrentThread)
                {
                    d(state);
                    return;
                }
                using var done = new ManualResetEventSlim();
                looper.Enqueue(null, () => { try { d(state); } finally { done.Set(); } }, 0);
                done.Wait();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public partial class Handler : Java.Lang.Object
    {
        private readonly Looper looper;
        private readonly Dictionary<IRunnable, Action> runnables = new();

        /// <summary>
        /// A thread without a looper gets the main looper here, unlike Android, whose parameterless
        /// Handler constructor throws a RuntimeException on such a thread.
        /// </summary>
        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper) { }

        public Handler(Looper looper) => this.looper = looper;

        public Looper Looper => looper;

        public bool Post(Action action)
        {
            // Returns true even after the looper has quit, unlike Android, where posting to a
            // quitting looper returns false.
            looper.Enqueue(this, action, 0);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            looper.Enqueue(this, action, delayMillis);
            return true;
        }

        public bool Post(IRunnable runnable) => PostDelayed(runnable, 0);

        public bool PostDelayed(IRunnable runnable, long delayMillis)
        {
            Action action;
            lock (runnables)
            {
                if (!runnables.TryGetValue(runnable, out action))
                {
                    action = runnable.Run;
                    runnables[runnable] = action;
                }
            }
            return PostDelayed(action, delayMillis);
        }

        public void RemoveCallbacks(Action action) => looper.Remove(this, a => a == action);

        public void RemoveCallbacks(IRunnable runnable)
        {
            lock (runnables)
            {
                if (runnables.Remove(runnable, out Action action))
                {
                    RemoveCallbacks(action);
                }
            }
        }

        /// <summary>
        /// The token is ignored, so every callback this handler posted is removed, unlike Android,
        /// which removes only those with a matching token unless the token is null.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) => looper.Remove(this, null);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveCallbacksAndMessages(null);
            }
            base.Dispose(disposing);
        }
    }
}

namespace Android.OS
{
    public interface IParcelable : Android.Runtime.IJavaObject
    {
    }

    public interface IBinder : Android.Runtime.IJavaObject
    {
    }

    public partial class Binder : Java.Lang.Object, IBinder
    {
    }

    /// <summary>A map of values by key, as activities, intents and fragments pass them.</summary>
    public sealed partial class Bundle : Java.Lang.Object, IParcelable
    {
        private readonly Dictionary<string, object> values = new();

        public Bundle() { }

        public Bundle(Bundle other) => PutAll(other);

        internal void Put(string key, object value)
        {
            lock (values)
            {
                values[key] = value;
            }
        }

        private T Get<T>(string key, T defaultValue)
        {
            lock (values)
            {
                return values.TryGetValue(key, out object value) && value is T t ? t : defaultValue;
            }
        }

        public void PutAll(Bundle other)
        {
            if (other == null)
            {
                return;
            }
            lock (other.values)
            {
                foreach (var (key, value) in other.values)
                {
                    Put(key, value);
                }
            }
        }

        public int Size() { lock (values) return values.Count; }
        public bool IsEmpty => Size() == 0;
        public bool ContainsKey(string key) { lock (values) return values.ContainsKey(key); }
        public ICollection<string> KeySet() { lock (values) return values.Keys.ToList(); }
        public void Remove(string key) { lock (values) values.Remove(key); }
        public void Clear() { lock (values) values.Clear(); }

        public Java.Lang.Object Get(string key) => Get<object>(key, null) switch
        {
            null => null,
            Java.Lang.Object o => o,
            string v => v,
            bool v => v,
            int v => v,
            long v => v,
            float v => v,
            double v => v,
            object o => new Java.Lang.String(o.ToString()),
        };

        public void PutString(string key, string value) => Put(key, value);
        public void PutBoolean(string key, bool value) => Put(key, value);
        public void PutInt(string key, int value) => Put(key, value);
        public void PutLong(string key, long value) => Put(key, value);
        public void PutFloat(string key, float value) => Put(key, value);
        public void PutParcelable(string key, IParcelable value) => Put(key, value);

        public string GetString(string key) => Get<string>(key, null);
        public string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public long GetLong(string key) => Get(key, 0L);
        public long GetLong(string key, long defaultValue) => Get(key, defaultValue);
        public float GetFloat(string key) => Get(key, 0f);
        public Java.Lang.Object GetParcelable(string key) => Get<Java.Lang.Object>(key, null);
    }

    public enum BuildVersionCodes
    {
        O = 26,
        P = 28,
        Q = 29,
        R = 30,
        S = 31,
        Tiramisu = 33,
        UpsideDownCake = 34,
    }

    public static partial class Build
    {
        public static partial class VERSION
        {
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)StandIn.Device.Config.Sdk;
            /// <summary>
            /// Gives the SDK number as text in this stub, unlike Android, where the release is the
            /// user-visible version name.
            /// </summary>
            public static string Release => StandIn.Device.Config.Sdk.ToString();
        }
    }

    public sealed partial class UserHandle : Java.Lang.Object
    {
        internal static readonly UserHandle Owner = new(0);

        internal UserHandle(int id) => Id = id;

        internal int Id { get; }

        public override bool Equals(object obj) => obj is UserHandle u && u.Id == Id;

        public override int GetHashCode() => Id;

        public override string ToString() => $"UserHandle{{{Id}}}";
    }

    public partial class UserManager : Java.Lang.Object
    {
        public IList<UserHandle> UserProfiles => new List<UserHandle> { UserHandle.Owner };

        public long GetSerialNumberForUser(UserHandle user) => user?.Id ?? -1;
    }

    public partial class Process
    {
        public static UserHandle MyUserHandle() => UserHandle.Owner;
    }

    /// <summary>External storage and its public folders: real folders under the device's data folder.</summary>
    public partial class Environment
    {
        public const string DirectoryDownloads = "Download";
        public const string DirectoryDocuments = "Documents";
        public const string DirectoryPictures = "Pictures";
        public const string DirectoryMusic = "Music";
        public const string DirectoryMovies = "Movies";
        public const string DirectoryDcim = "DCIM";
        public const string MediaMounted = "mounted";

        public static Java.IO.File ExternalStorageDirectory => new(StandIn.Device.Folder("sdcard"));

        public static Java.IO.File DataDirectory => new(StandIn.Device.Folder("data"));

        public static Java.IO.File RootDirectory => new(StandIn.Device.Folder("system"));

        /// <summary>
        /// Always mounted in this stub, unlike Android, which reports the storage's actual state.
        /// </summary>
        public static string ExternalStorageState => MediaMounted;

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new(StandIn.Device.Folder("sdcard", type));
    }

    /// <summary>Space of the drive that holds the given folder (the data folder's drive on the stand-in device).</summary>
    public partial class StatFs : Java.Lang.Object
    {
        private DriveInfo drive;

        public StatFs(string path) => Restat(path);

        /// <summary>
        /// A missing folder falls back to the data folder's drive here, unlike Android, whose
        /// StatFs throws IllegalArgumentException for a path it cannot stat.
        /// </summary>
        public void Restat(string path) => drive = new DriveInfo(Path.GetFullPath(Directory.Exists(path) ? path : StandIn.Device.DataDir));

        /// <summary>
        /// This is a fixed 4096 bytes in this stub, unlike Android, which reports the file system's
        /// own block size. The block counts divide the drive's bytes by it.
        /// </summary>
        public long BlockSizeLong => 4096;
        public long BlockCountLong => drive.TotalSize / BlockSizeLong;
        public long AvailableBlocksLong => drive.AvailableFreeSpace / BlockSizeLong;
    }

    public partial class Vibrator : Java.Lang.Object
    {
        public bool HasVibrator => StandIn.Device.Config.Features.Contains("android.hardware.vibrator");
    }

    public sealed partial class StrictMode
    {
        public static VmPolicy CurrentVmPolicy { get; private set; }

        public static void SetVmPolicy(VmPolicy policy) => CurrentVmPolicy = policy;

        public sealed partial class VmPolicy : Java.Lang.Object
        {
            public sealed partial class Builder : Java.Lang.Object
            {
                public VmPolicy Build() => new();
            }
        }
    }
}

namespace Android.OS
{
    public sealed partial class Message : Java.Lang.Object
    {
    }
}

namespace Android.OS
{
    public static partial class SystemClock
    {
        /// <summary>
        /// Uptime counts from when this class is first used in this stub, unlike Android, where it
        /// counts from boot and leaves out deep sleep.
        /// </summary>
        private static readonly long Boot = System.Environment.TickCount64;

        public static long UptimeMillis() => System.Environment.TickCount64 - Boot;
    }
}
