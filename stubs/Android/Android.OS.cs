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

        public static void Prepare() => current ??= new Looper();

        public static void PrepareMainLooper() => current = mainLooper ??= new Looper();

        public System.Threading.Thread OsThread { get; private set; }

        public bool IsCurrentThread => System.Threading.Thread.CurrentThread == OsThread;

        public SynchronizationContext SynchronizationContext { get; }

        private Looper() => SynchronizationContext = new LooperSynchronizationContext(this);

        private static long Now => Environment.TickCount64;

        internal void Enqueue(Handler handler, Action action, long delayMillis)
        {
            lock (gate)
            {
                queue.Add((Now + System.Math.Max(0, delayMillis), sequence++, handler, action));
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
                UnhandledException?.Invoke(this, ex);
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

        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper) { }

        public Handler(Looper looper) => this.looper = looper;

        public Looper Looper => looper;

        public bool Post(Action action)
        {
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
    public sealed partial class Bundle : Java.Lang.Object
    {
    }
}
