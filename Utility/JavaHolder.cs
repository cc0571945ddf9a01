/*
 * Wraps any .NET object in a Java.Lang.Object so it can be passed where Android APIs expect Java
 * objects.
 */
using Android.Runtime;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public class JavaHolder : Java.Lang.Object
    {
        public readonly object Instance;

        public JavaHolder(object instance) =>
            Instance = instance;

        protected JavaHolder(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
