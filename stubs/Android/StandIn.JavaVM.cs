// Stand-in for the Java VM behind the JNI bridge (Android.Runtime.JNIEnv): the Java classes loaded in it,
// which are the Java libraries that the app's bindings call and no registry serves (android-query's
// com.androidquery.AQuery and its base AbstractAQuery, StandIn.AndroidQuery), their objects and the framework's own behind handles,
// and their methods found by name and JNI signature. A class or method that is not loaded has no handle.
using System.Runtime.CompilerServices;
using Android.Runtime;
using Android.Views;

namespace StandIn
{
    internal static class JavaVM
    {
        private sealed record Method(string Name, string Signature, Func<object, JValue[], object> Invoke);

        // The loaded classes by JNI name, each with its methods ("<init>" makes an object).
        private static readonly Dictionary<string, Method[]> classes = new()
        {
            ["com/androidquery/AbstractAQuery"] = new Method[]
            {
                new("shouldDelay", "(IIZLandroid/view/View;Landroid/view/ViewGroup;Ljava/lang/String;)Z",
                    (o, a) => ((AndroidQuery.AbstractAQuery)o).ShouldDelay(a[0].Int, a[1].Int, a[2].Bool, Get<View>(a[3].Ref), Get<ViewGroup>(a[4].Ref), Get<string>(a[5].Ref))),
            },
            ["com/androidquery/AQuery"] = new Method[]
            {
                new("<init>", "(Landroid/view/View;)V", (_, a) => new AndroidQuery.AQuery(Get<View>(a[0].Ref))),
            },
        };

        private static readonly Dictionary<IntPtr, WeakReference<object>> objects = new();
        private static readonly ConditionalWeakTable<object, StrongBox<IntPtr>> handles = new();
        private static readonly Dictionary<IntPtr, object> localRefs = new();
        private static readonly ConditionalWeakTable<object, object> peers = new();
        private static long next = 0x10000;

        /// <summary>The handle of an object in the VM, the same for as long as it lives.</summary>
        public static IntPtr HandleOf(object value)
        {
            lock (objects)
            {
                return handles.GetValue(value, o =>
                {
                    var handle = new IntPtr(next++);
                    objects[handle] = new WeakReference<object>(o);
                    return new StrongBox<IntPtr>(handle);
                }).Value;
            }
        }

        public static T Get<T>(IntPtr handle) where T : class
        {
            lock (objects)
            {
                return objects.TryGetValue(handle, out var reference) && reference.TryGetTarget(out object value) ? value as T : null;
            }
        }

        /// <summary>A handle that keeps its object alive until it is deleted or a .NET peer takes it.</summary>
        public static IntPtr NewLocalRef(object value)
        {
            IntPtr handle = HandleOf(value);
            lock (objects)
            {
                localRefs[handle] = value;
            }
            return handle;
        }

        public static void DeleteLocalRef(IntPtr handle)
        {
            lock (objects)
            {
                localRefs.Remove(handle);
            }
        }

        /// <summary>A .NET peer took the handle: its Java object lives as long as the peer.</summary>
        public static void Attach(object peer, IntPtr handle)
        {
            lock (objects)
            {
                if (localRefs.Remove(handle, out object value))
                {
                    peers.AddOrUpdate(peer, value);
                }
            }
        }

        public static IntPtr FindClass(string name) => classes.TryGetValue(name, out Method[] methods) ? HandleOf(methods) : IntPtr.Zero;

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) =>
            Get<Method[]>(kls)?.FirstOrDefault(m => m.Name == name && m.Signature == signature) is Method method ? HandleOf(method) : IntPtr.Zero;

        public static IntPtr NewObject(IntPtr constructorId, JValue[] args) =>
            Get<Method>(constructorId) is Method constructor ? NewLocalRef(constructor.Invoke(null, args)) : IntPtr.Zero;

        public static object Call(IntPtr instance, IntPtr methodId, JValue[] args) => Get<Method>(methodId)?.Invoke(Get<object>(instance), args);
    }
}
