// Stand-in for android.os.HandlerThread of Mono.Android: a thread that runs a Looper of its own, for
// a Handler to post work to away from the UI thread.
namespace Android.OS
{
    public partial class HandlerThread : Java.Lang.Object
    {
        private readonly System.Threading.Thread thread;
        private readonly ManualResetEventSlim prepared = new();
        private Looper looper;

        public HandlerThread(string name) => thread = new System.Threading.Thread(Run) { IsBackground = true, Name = name };

        public void Start() => thread.Start();

        /// <summary>The thread's looper, once the thread has started (waits for it, as on Android).</summary>
        public Looper Looper
        {
            get
            {
                prepared.Wait();
                return looper;
            }
        }

        private void Run()
        {
            Looper.Prepare();
            looper = Looper.MyLooper();
            prepared.Set();
            Looper.Loop();
        }

        public bool QuitSafely()
        {
            looper?.QuitSafely();
            return looper != null;
        }
    }
}
