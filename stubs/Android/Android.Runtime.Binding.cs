// Stand-in for the parts of Android.Runtime (Mono.Android) that the android-query binding in
// Com/Androidquery calls besides the JNIEnv of Android.Runtime.cs: array and list marshalling between
// .NET and the Java VM. No Java VM runs here, so each call returns the default of its type.
using System.Collections.Generic;
using Java.Lang;

namespace Android.Runtime
{
    public static partial class JNIEnv
    {
        public static System.Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, System.Type element_type) => null;
    }

    public static partial class CharSequence
    {
        public static IntPtr ToLocalJniHandle(ICharSequence value) => JNIEnv.ToLocalJniHandle(value);
    }

    public static partial class InputStreamAdapter
    {
        public static IntPtr ToLocalJniHandle(System.IO.Stream value) => IntPtr.Zero;
    }

    public partial class JavaList<T>
    {
        public static IntPtr ToLocalJniHandle(IList<T> items) => IntPtr.Zero;

        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
    }
}
