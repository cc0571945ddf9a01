// Stand-in for Android.Util of Mono.Android: the log, attribute sets from the layout XML, display
// metrics of the device, typed values and dimension units.
using System.Xml.Linq;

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

    public partial interface IAttributeSet : Android.Runtime.IJavaObject
    {
        int AttributeCount { get; }

        string GetAttributeName(int index);

        string GetAttributeValue(int index);

        string GetAttributeValue(string namespaceUri, string name);
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5,
    }

    public partial class TypedValue : Java.Lang.Object
    {
        public const int TypeReference = 1;
        public const int TypeString = 3;
        public const int TypeIntDec = 16;
        public const int TypeIntBoolean = 18;
        public const int TypeIntColorArgb8 = 28;

        public int Type;
        public int Data;
        public int ResourceId;
        public Java.Lang.ICharSequence String;

        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
        {
            ComplexUnitType.Dip => value * metrics.Density,
            ComplexUnitType.Sp => value * metrics.ScaledDensity,
            ComplexUnitType.Pt => value * metrics.Xdpi / 72f,
            ComplexUnitType.In => value * metrics.Xdpi,
            ComplexUnitType.Mm => value * metrics.Xdpi / 25.4f,
            _ => value,
        };
    }

    public partial class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels;
        public int HeightPixels;
        public float Density;
        public DisplayMetricsDensity DensityDpi;
        public float ScaledDensity;
        public float Xdpi;
        public float Ydpi;

        public DisplayMetrics() { }

        /// <summary>The device's screen, from its configuration.</summary>
        internal static DisplayMetrics OfDevice()
        {
            StandIn.DeviceConfig config = StandIn.Device.Config;
            // Xdpi and Ydpi here are the density times 160, not the panel's physical dots per inch
            // as on Android, so Pt, In and Mm conversions follow the density; a density of 2.5
            // gives 400 for both.
            float dpi = config.Density * 160f;
            return new DisplayMetrics
            {
                WidthPixels = config.ScreenWidth,
                HeightPixels = config.ScreenHeight,
                Density = config.Density,
                DensityDpi = (DisplayMetricsDensity)(int)dpi,
                ScaledDensity = config.Density * config.FontScale,
                Xdpi = dpi,
                Ydpi = dpi,
            };
        }
    }

    public enum DisplayMetricsDensity
    {
        Low = 120,
        Medium = 160,
        Tv = 213,
        High = 240,
        Xhigh = 320,
        Xxhigh = 480,
        Xxxhigh = 640,
    }

    public partial class Size : Java.Lang.Object
    {
        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }
}

namespace StandIn
{
    public sealed partial class DeviceConfig
    {
        /// <summary>The user's font size setting (Configuration.FontScale).</summary>
        public float FontScale { get; set; } = 1f;
    }

    /// <summary>The attributes of one element of a layout XML, as the inflater hands them to a view.</summary>
    public sealed partial class XmlAttributeSet : Java.Lang.Object, Android.Util.IAttributeSet
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";
        public const string AppNs = "http://schemas.android.com/apk/res-auto";

        private readonly XAttribute[] attributes;

        public XmlAttributeSet(XElement element) => attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();

        public int AttributeCount => attributes.Length;

        public string GetAttributeName(int index) => attributes[index].Name.LocalName;

        public string GetAttributeNamespace(int index) => attributes[index].Name.NamespaceName;

        public string GetAttributeValue(int index) => attributes[index].Value;

        public string GetAttributeValue(string namespaceUri, string name) => attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
    }
}
