// Stand-in for Android.Util of Mono.Android.
namespace Android.Util
{
    /// <summary>The device log: each line goes to standard error, as logcat would show it.</summary>
    public static partial class Log
    {
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
        public static int Verbose(string tag, string msg) => Write("V", tag, msg);

        private static int Write(string level, string tag, string msg)
        {
            string line = $"{level}/{tag}: {msg}";
            Console.Error.WriteLine(line);
            return line.Length;
        }
    }
}
