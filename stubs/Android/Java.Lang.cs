// Stand-in for the Java.Lang part of Mono.Android: the Java object model that every Android type
// derives from, over plain .NET objects (there is no Java VM here).
using Android.Runtime;

namespace Java.Lang
{
    public partial class Object : IJavaObject, IDisposable
    {
        public Object() { }

        public Object(IntPtr handle, JniHandleOwnership transfer) => Handle = handle;

        public IntPtr Handle { get; private set; }

        public bool IsDisposed { get; private set; }

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual System.Type ThresholdType => GetType();

        public Class Class => new Class(GetType());

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) => StandIn.JavaVM.Attach(this, Handle = value);

        /// <summary>
        /// This overload and the next always return null in this stub, whatever the handle.
        /// Mono.Android instead returns the managed wrapper for the Java object behind the handle.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            IsDisposed = true;
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }

        public virtual string ToString(bool _) => ToString();

        /// <summary>A .NET array as a Java array object (read back with ToArray).</summary>
        public static Object FromArray<T>(T[] value) => value == null ? null : new JavaArray(value);

        public T[] ToArray<T>() => ((JavaArray)this).Items.Cast<T>().ToArray();

        private sealed class JavaArray : Object
        {
            public JavaArray(System.Array items) => Items = items;

            public System.Array Items { get; }
        }

        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(bool value) => new Boolean(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(long value) => new Long(value);
        public static implicit operator Object(float value) => new Float(value);
        public static implicit operator Object(double value) => new Double(value);

        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator bool(Object value) => ((Boolean)value).Value;
        public static explicit operator int(Object value) => ((Integer)value).Value;
        public static explicit operator long(Object value) => ((Long)value).Value;
        public static explicit operator float(Object value) => ((Float)value).Value;
        public static explicit operator double(Object value) => ((Double)value).Value;
    }

    /// <summary>A boxed .NET value as a Java object (java.lang.Integer, String...).</summary>
    public abstract partial class Boxed<T> : Object
    {
        protected Boxed(T value) => Value = value;

        public T Value { get; }

        public override bool Equals(object obj) => obj is Boxed<T> other && Equals(Value, other.Value);

        public override int GetHashCode() => Value?.GetHashCode() ?? 0;

        public override string ToString() => Value?.ToString();
    }

    public sealed partial class String : Boxed<string>, ICharSequence
    {
        public String(string value) : base(value) { }

        public int Length() => Value.Length;

        public char CharAt(int index) => Value[index];
    }

    public sealed partial class Boolean : Boxed<bool>
    {
        public Boolean(bool value) : base(value) { }

        public bool BooleanValue() => Value;

        public override string ToString() => Value ? "true" : "false";
    }

    public sealed partial class Integer : Boxed<int>
    {
        public Integer(int value) : base(value) { }

        public int IntValue() => Value;
    }

    public sealed partial class Long : Boxed<long>
    {
        public Long(long value) : base(value) { }

        public long LongValue() => Value;
    }

    public sealed partial class Float : Boxed<float>
    {
        public Float(float value) : base(value) { }

        public float FloatValue() => Value;
    }

    public sealed partial class Double : Boxed<double>
    {
        public Double(double value) : base(value) { }

        public double DoubleValue() => Value;
    }

    public interface ICharSequence : IJavaObject
    {
        int Length();

        char CharAt(int index);
    }

    public sealed partial class Class : Object
    {
        public Class(System.Type type) => Type = type;

        /// <summary>A Java class by its name ("android.app.StatusBarManager"): the stand-in type of the same name.</summary>
        public static Class ForName(string className)
        {
            string name = string.Join(".", className.Split('.').Select(p => char.ToUpperInvariant(p[0]) + p.Substring(1))).Replace('$', '+');
            System.Type type = typeof(Object).Assembly.GetType(name) ?? throw new ClassNotFoundException(className);
            return new Class(type);
        }

        /// <summary>
        /// Finds a public .NET method by the capitalised name with exactly these parameter types,
        /// so "getService" looks up GetService, rather than finding a Java method by the given
        /// name.
        /// </summary>
        public Reflect.Method GetMethod(string name, params Class[] parameterTypes)
        {
            string member = char.ToUpperInvariant(name[0]) + name.Substring(1);
            var info = Type.GetMethod(member, parameterTypes.Select(p => p.Type).ToArray()) ?? throw new NoSuchMethodException(name);
            return new Reflect.Method(info);
        }

        public System.Type Type { get; }

        public string Name => Type.FullName;

        public string SimpleName => Type.Name;

        public static Class FromType(System.Type type) => new Class(type);
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public partial class Runnable : Object, IRunnable
    {
        private readonly Action action;

        public Runnable() { }

        public Runnable(Action action) => this.action = action;

        public virtual void Run() => action?.Invoke();
    }

    public partial class Throwable : System.Exception
    {
        public Throwable() { }

        public Throwable(string message) : base(message) { }

        public Throwable(string message, System.Exception cause) : base(message, cause) { }
    }

    public partial class Exception : Throwable
    {
        public Exception() { }

        public Exception(string message) : base(message) { }

        public Exception(string message, System.Exception cause) : base(message, cause) { }
    }

    public partial class RuntimeException : Exception
    {
        public RuntimeException() { }

        public RuntimeException(string message) : base(message) { }

        public RuntimeException(string message, System.Exception cause) : base(message, cause) { }
    }

    public partial class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }

        public IllegalArgumentException(string message) : base(message) { }
    }

    public partial class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }

        public IllegalStateException(string message) : base(message) { }
    }

    public partial class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException() { }

        public IndexOutOfBoundsException(string message) : base(message) { }
    }

    public partial class NullPointerException : RuntimeException
    {
        public NullPointerException() { }

        public NullPointerException(string message) : base(message) { }
    }

    public partial class ClassCastException : RuntimeException
    {
        public ClassCastException(string message) : base(message) { }
    }

    public partial class ReflectiveOperationException : Exception
    {
        public ReflectiveOperationException(string message) : base(message) { }

        public ReflectiveOperationException(string message, System.Exception cause) : base(message, cause) { }
    }

    public partial class ClassNotFoundException : ReflectiveOperationException
    {
        public ClassNotFoundException(string message) : base(message) { }
    }

    public partial class NoSuchMethodException : ReflectiveOperationException
    {
        public NoSuchMethodException(string message) : base(message) { }
    }

    public partial class SecurityException : RuntimeException
    {
        public SecurityException(string message) : base(message) { }
    }

    public partial class Thread : Object, IRunnable
    {
        private readonly System.Threading.Thread thread;

        public Thread(Action action) => thread = new System.Threading.Thread(() => action()) { IsBackground = true };

        public Thread(IRunnable runnable) : this(runnable.Run) { }

        public void Start() => thread.Start();

        /// <summary>
        /// An empty body: calling Run on this object does nothing here, while Java's Thread.run
        /// runs the Runnable the thread was made with. Only Start runs the action in this stub.
        /// </summary>
        public void Run() { }

        public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
    }
}

namespace Java.Lang.Reflect
{
    public sealed partial class Method : Java.Lang.Object
    {
        private readonly System.Reflection.MethodInfo info;

        internal Method(System.Reflection.MethodInfo info) => this.info = info;

        public string Name => info.Name;

        public Java.Lang.Object Invoke(Java.Lang.Object receiver, params Java.Lang.Object[] args)
        {
            try
            {
                // A return value that is not a Java object becomes a Java String of its text, so
                // an int result of 5 comes back as "5". Java's Method.invoke boxes primitive
                // results as Integer, Boolean and the like instead.
                return info.Invoke(receiver, args) switch
                {
                    null => null,
                    Java.Lang.Object o => o,
                    object o => new Java.Lang.String(o.ToString()),
                };
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                throw new InvocationTargetException(e.InnerException);
            }
        }
    }

    public partial class InvocationTargetException : ReflectiveOperationException
    {
        public InvocationTargetException(System.Exception target) : base(target?.Message, target) { }
    }
}
