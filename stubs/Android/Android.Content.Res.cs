// Stand-in for Android.Content.Res of Mono.Android: the app's resources, read by name (through
// StandIn.ResourceTable) from the values XML, layouts, drawables and fonts that ship with it;
// the device's configuration and display metrics; themes and styled attributes.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2,
    }

    [Flags]
    public enum UiMode
    {
        TypeUndefined = 0,
        TypeNormal = 1,
        TypeMask = 15,
        NightUndefined = 0,
        NightNo = 16,
        NightYes = 32,
        NightMask = 48,
    }

    [Flags]
    public enum ScreenLayout
    {
        SizeUndefined = 0,
        SizeSmall = 1,
        SizeNormal = 2,
        SizeLarge = 3,
        SizeXlarge = 4,
        SizeMask = 15,
        LongNo = 16,
        LongYes = 32,
        LongMask = 48,
    }

    /// <summary>The device's configuration, from StandIn.Device.Config.</summary>
    public partial class Configuration : Java.Lang.Object
    {
        public Orientation Orientation;
        public UiMode UiMode;
        public ScreenLayout ScreenLayout;
        public int DensityDpi;
        public Java.Util.Locale Locale;

        public Configuration() { }

        public Android.OS.LocaleList Locales => new Android.OS.LocaleList(Locale);

        internal static Configuration OfDevice()
        {
            StandIn.DeviceConfig c = StandIn.Device.Config;
            int widthDp = (int)(c.ScreenWidth / c.Density), heightDp = (int)(c.ScreenHeight / c.Density);
            int smallest = Math.Min(widthDp, heightDp);
            return new Configuration
            {
                Orientation = c.ScreenWidth > c.ScreenHeight ? Orientation.Landscape : Orientation.Portrait,
                UiMode = UiMode.TypeNormal | (c.NightMode ? UiMode.NightYes : UiMode.NightNo),
                ScreenLayout = (smallest >= 720 ? ScreenLayout.SizeXlarge : smallest >= 600 ? ScreenLayout.SizeLarge : ScreenLayout.SizeNormal)
                    | (Math.Max(widthDp, heightDp) * 3 > smallest * 5 ? ScreenLayout.LongYes : ScreenLayout.LongNo),
                DensityDpi = (int)(c.Density * 160),
                Locale = Java.Util.Locale.Default,
            };
        }
    }

    public partial class Resources : Java.Lang.Object
    {
        /// <summary>The app's own resources on the device.</summary>
        public Resources() { }

        /// <summary>Another app's resources, from its configuration: ids number its types and names in their order there.</summary>
        internal Resources(StandIn.AppConfig app) => package = app;

        private readonly StandIn.AppConfig package;

        private int PackageId(string type, string name)
        {
            var types = package.Resources.Keys.ToList();
            int t = types.IndexOf(type), n = t < 0 ? -1 : package.Resources[type].Keys.ToList().IndexOf(name);
            return n < 0 ? 0 : 0x7f000000 | (t + 1) << 16 | n + 1;
        }

        /// <summary>Another app's resource by its id: its value as configured, else not found.</summary>
        internal string PackageValue(int id, string kind)
        {
            int t = ((id >> 16) & 0xff) - 1, n = (id & 0xffff) - 1;
            var types = package.Resources.Keys.ToList();
            if (t < 0 || t >= types.Count || types[t] != kind || n < 0 || n >= package.Resources[kind].Count)
            {
                throw NotFound(id);
            }
            return package.Resources[kind].Values.ElementAt(n);
        }

        internal bool IsOtherPackage => package != null;

        public DisplayMetrics DisplayMetrics => DisplayMetrics.OfDevice();

        public Configuration Configuration => Configuration.OfDevice();

        public string GetString(int id) => Values.Text(Entry(id, "string"));

        public string GetString(int id, params Java.Lang.Object[] formatArgs) => StandIn.JavaFormat.Format(GetString(id), formatArgs);

        public string[] GetStringArray(int id) => Values.Items(Entry(id, "array")).Select(i => Values.Text(i)).ToArray();

        public string[] GetTextArray(int id) => GetStringArray(id);

        public Color GetColor(int id) => GetColor(id, null);

        /// <summary>
        /// The theme argument is ignored in this stub. Android uses it to resolve theme attributes
        /// inside colour state list resources.
        /// </summary>
        public Color GetColor(int id, Theme theme) => new Color(Values.Color(Entry(id, "color")));

        public float GetDimension(int id) => Values.Dimension(Entry(id, "dimen"));

        public int GetDimensionPixelOffset(int id) => (int)GetDimension(id);

        public int GetDimensionPixelSize(int id) => PixelSize(GetDimension(id));

        public int GetInteger(int id) => Values.Integer(Entry(id, "integer"));

        public bool GetBoolean(int id) => package != null ? bool.Parse(PackageValue(id, "bool")) : Values.Boolean(Entry(id, "bool"));

        /// <summary>A colour gives a ColorDrawable, a PNG a BitmapDrawable, a shape XML a GradientDrawable, anything else a plain one.</summary>
        public Drawable GetDrawable(int id) => GetDrawable(id, null);

        public Drawable GetDrawable(int id, Theme theme)
        {
            string kind = StandIn.ResourceTable.KindOf(id), name = StandIn.ResourceTable.NameOf(id);
            if (kind == "color")
            {
                return new ColorDrawable(GetColor(id));
            }
            string path = kind is "drawable" or "mipmap" ? StandIn.ResourceTable.PathOf(kind, name) : null;
            if (path == null)
            {
                throw NotFound(id);
            }
            if (path.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
            {
                return Values.XmlDrawable(XDocument.Load(path).Root);
            }
            Bitmap bitmap = BitmapFactory.DecodeFile(path);
            return bitmap != null ? new BitmapDrawable(this, bitmap) : new Drawable();
        }

        public Typeface GetFont(int id) => Typeface.FromFile(FilePath(id, "font"));

        /// <summary>The resource's XML file (xml, layout, menu...), read as Xamarin hands it: an XmlReader over the file
        /// compiled as aapt does: attributes by their bare names ("title"), a reference ("@+id/name") as "@" and its id.</summary>
        public XmlReader GetXml(int id)
        {
            if (package != null)
            {
                return XDocument.Parse(PackageValue(id, "xml")).CreateReader();
            }
            XDocument doc = XDocument.Load(FilePath(id, StandIn.ResourceTable.KindOf(id)));
            foreach (XElement e in doc.Descendants())
            {
                e.ReplaceAttributes(e.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => new XAttribute(a.Name.LocalName,
                    Values.Reference(a.Value) is var (kind, name) && StandIn.ResourceTable.IdOf(kind, name) is int value and not 0 ? "@" + value : a.Value)).ToList());
            }
            return doc.CreateReader();
        }

        /// <summary>The id of a resource by name ("name", "type/name" or "package:type/name"); 0 if there is none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // defPackage is ignored, and so is a "package:" prefix in the name: the lookup only
            // ever searches this Resources object's own table. Android uses the package to pick
            // which app's resources to search.
            int colon = name.IndexOf(':'), slash = name.IndexOf('/');
            string type = slash > 0 ? name.Substring(colon + 1, slash - colon - 1) : defType;
            if (package != null)
            {
                return type == null ? 0 : PackageId(type, name.Substring(slash + 1));
            }
            return type == null ? 0 : StandIn.ResourceTable.IdOf(type, name.Substring(slash + 1));
        }

        public Theme NewTheme() => new Theme(this);

        internal static int PixelSize(float value)
        {
            int size = (int)(value + (value >= 0 ? 0.5f : -0.5f));
            return size != 0 || value == 0 ? size : value > 0 ? 1 : -1;
        }

        private string FilePath(int id, string folder) => StandIn.ResourceTable.PathOf(folder, StandIn.ResourceTable.NameOf(id)) ?? throw NotFound(id);

        private static XElement Entry(int id, string kind)
        {
            string name = StandIn.ResourceTable.NameOf(id);
            string actual = StandIn.ResourceTable.KindOf(id);
            XElement entry = name == null || actual != kind ? null : Values.Find(kind, name);
            return entry ?? throw NotFound(id);
        }

        internal static NotFoundException NotFound(int id) => new NotFoundException($"Resource ID #0x{id:x}");

        public partial class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException() { }

            public NotFoundException(string name) : base(name) { }
        }

        /// <summary>A theme: a style of the app's values (with its parents), whose items answer theme attributes.</summary>
        public sealed partial class Theme : Java.Lang.Object
        {
            private readonly List<string> styles = new List<string>();

            internal Theme(Resources resources) => Resources = resources;

            public Resources Resources { get; }

            public void ApplyStyle(int resId, bool force)
            {
                string name = StandIn.ResourceTable.NameOf(resId) ?? throw NotFound(resId);
                // force is ignored here, and a newly applied style always takes precedence over
                // the styles applied before it. On Android, with force false, attributes that the
                // theme already sets keep their values.
                styles.Insert(0, name);
            }

            /// <summary>The value of a theme attribute: a colour, dimension, number or reference, in TypedValue form.</summary>
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
            {
                string value = Item(StandIn.ResourceTable.NameOf(resid));
                if (value == null)
                {
                    return false;
                }
                Values.Fill(outValue, value, resolveRefs);
                return true;
            }

            /// <summary>
            /// defStyleAttr and defStyleRes are ignored in this stub. Values come only from the
            /// element's attributes, then from the theme. Android falls back to the default style
            /// attribute and the default style resource before the theme.
            /// </summary>
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(Resources, set, attrs, this);

            internal string Item(string attr)
            {
                if (attr == null)
                {
                    return null;
                }
                foreach (string style in styles)
                {
                    for (string s = style; s != null; s = Values.ParentStyle(s))
                    {
                        XElement item = Values.Find("style", s)?.Elements("item").FirstOrDefault(i => Local((string)i.Attribute("name")) == attr);
                        if (item != null)
                        {
                            return item.Value.Trim();
                        }
                    }
                }
                return null;
            }

            private static string Local(string name) => name?.Substring(name.IndexOf(':') + 1);
        }
    }

    /// <summary>The values of a styleable's attributes on one XML element (or of the theme where the element has none).</summary>
    public partial class TypedArray : Java.Lang.Object
    {
        private readonly string[] values;

        internal TypedArray(Resources resources, IAttributeSet set, int[] attrs, Resources.Theme theme)
        {
            Resources = resources;
            string[] names = StandIn.ResourceTable.AttributeNamesOf(attrs);
            values = names.Select(n => n == null ? null : Lookup(set, n) ?? theme?.Item(n)).ToArray();
        }

        /// <summary>The app's attribute of that name on the element; "android_x" is the framework's android:x.</summary>
        private static string Lookup(IAttributeSet set, string name)
        {
            if (set is not StandIn.XmlAttributeSet xml)
            {
                return set?.GetAttributeValue(null, name);
            }
            bool framework = name.StartsWith("android_", StringComparison.Ordinal);
            string local = framework ? name.Substring(8) : name;
            for (int i = 0; i < xml.AttributeCount; i++)
            {
                if (xml.GetAttributeName(i) == local && (xml.GetAttributeNamespace(i) == StandIn.XmlAttributeSet.AndroidNs) == framework)
                {
                    return xml.GetAttributeValue(i);
                }
            }
            return null;
        }

        public Resources Resources { get; }

        public string GetString(int index) => Value(index) is { } v ? Values.Text(Values.Resolve(v, "string")) : null;

        public bool GetBoolean(int index, bool defValue) => Value(index) is { } v ? Values.Boolean(Values.Resolve(v, "bool")) : defValue;

        public float GetDimension(int index, float defValue) => Value(index) is { } v ? Values.Dimension(Values.Resolve(v, "dimen")) : defValue;

        public Color GetColor(int index, Color defValue) => Value(index) is { } v ? new Color(Values.Color(Values.Resolve(v, "color"))) : defValue;

        public int GetColor(int index, int defValue) => Value(index) is { } ? GetColor(index, Color.Black).ToArgb() : defValue;

        /// <summary>
        /// Recycle does nothing here, so an array can still be read after it is recycled. Android
        /// returns the array to a pool, and recycling it a second time throws.
        /// </summary>
        public void Recycle() { }

        private string Value(int index) => index >= 0 && index < values.Length ? values[index] : null;
    }

    /// <summary>A file (or a part of it) that a content provider opened, e.g. a contact's photo.</summary>
    public partial class AssetFileDescriptor : Java.Lang.Object
    {
        internal AssetFileDescriptor(string path) => FileDescriptor = new Java.IO.FileDescriptor(path);

        public Java.IO.FileDescriptor FileDescriptor { get; }

        public void Close() => Dispose();
    }

    /// <summary>The app's values/*.xml: strings, colours, dimens, integers, bools, arrays and styles, by kind and name.</summary>
    internal static class Values
    {
        private static readonly object Gate = new object();
        private static Dictionary<(string, string), XElement> table;
        private static string loadedFrom;

        public static XElement Find(string kind, string name)
        {
            lock (Gate)
            {
                string folder = System.IO.Path.Combine(StandIn.ResourceTable.Root, "values");
                if (table == null || loadedFrom != folder)
                {
                    table = Load(folder);
                    loadedFrom = folder;
                }
                return table.TryGetValue((kind, name.Replace('.', '_')), out XElement e) ? e : null;
            }
        }

        private static Dictionary<(string, string), XElement> Load(string folder)
        {
            var result = new Dictionary<(string, string), XElement>();
            if (!Directory.Exists(folder))
            {
                return result;
            }
            foreach (string file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                foreach (XElement e in XDocument.Load(file, LoadOptions.PreserveWhitespace).Root.Elements())
                {
                    string kind = e.Name.LocalName switch
                    {
                        "item" => (string)e.Attribute("type"),
                        "string-array" or "integer-array" => "array",
                        "declare-styleable" or "eat-comment" or "skip" => null,
                        var other => other,
                    };
                    if (kind != null && (string)e.Attribute("name") is { } name)
                    {
                        result[(kind, name.Replace('.', '_'))] = e;
                    }
                }
            }
            return result;
        }

        /// <summary>Follows "@kind/name" references to the element holding the value; a literal becomes an element.</summary>
        public static XElement Resolve(string value, string kind)
        {
            for (int depth = 0; depth < 20; depth++)
            {
                if (Reference(value) is not var (refKind, refName))
                {
                    return new XElement(kind, value);
                }
                XElement e = refKind.StartsWith("android:", StringComparison.Ordinal) ? Framework(refKind, refName) : Find(refKind, refName);
                if (e == null)
                {
                    throw new Resources.NotFoundException($"Resource {value} not found");
                }
                if (Reference(e.Value.Trim()) == null)
                {
                    return e;
                }
                value = e.Value.Trim();
            }
            throw new Resources.NotFoundException("Reference loop at " + value);
        }

        public static (string Kind, string Name)? Reference(string value)
        {
            Match m = Regex.Match(value ?? "", @"^\s*@(\+?)((?:android:)?[a-z]+)/([\w.]+)\s*$");
            return m.Success ? (m.Groups[2].Value, m.Groups[3].Value) : null;
        }

        private static XElement Framework(string kind, string name) => (kind, name) switch
        {
            ("android:color", "white") => new XElement("color", "#FFFFFFFF"),
            ("android:color", "black") => new XElement("color", "#FF000000"),
            ("android:color", "transparent") => new XElement("color", "#00000000"),
            ("android:color", "darker_gray") => new XElement("color", "#FFAAAAAA"),
            _ => null,
        };

        /// <summary>The parent of a style: its parent attribute, else the name before its last dot.</summary>
        public static string ParentStyle(string style)
        {
            XElement e = Find("style", style);
            string parent = (string)e?.Attribute("parent"), name = (string)e?.Attribute("name") ?? "";
            if (parent != null)
            {
                return Reference(parent)?.Name ?? (parent.Contains(':') ? null : parent);
            }
            return name.LastIndexOf('.') is int dot and > 0 ? name.Substring(0, dot) : null;
        }

        public static IEnumerable<XElement> Items(XElement array) => array.Elements("item");

        /// <summary>A drawable XML: &lt;color&gt; and &lt;shape&gt; (solid colour, corners, stroke, size) as Android inflates them.</summary>
        public static Drawable XmlDrawable(XElement root)
        {
            XNamespace android = StandIn.XmlAttributeSet.AndroidNs;
            string Attr(XElement e, string name) => (string)e?.Attribute(android + name);
            int ColorOf(string value) => Color(Resolve(value, "color"));
            int Pixels(string value) => Resources.PixelSize(Dimension(Resolve(value, "dimen")));
            if (root.Name.LocalName == "color")
            {
                return new ColorDrawable(new Android.Graphics.Color(ColorOf(Attr(root, "color"))));
            }
            if (root.Name.LocalName != "shape")
            {
                return new Drawable();
            }
            var shape = new GradientDrawable();
            XElement stroke = root.Element("stroke"), size = root.Element("size");
            if (Attr(root.Element("solid"), "color") is { } solid)
            {
                shape.SetColor(ColorOf(solid));
            }
            if (Attr(root.Element("corners"), "radius") is { } radius)
            {
                shape.SetCornerRadius(Dimension(Resolve(radius, "dimen")));
            }
            if (Attr(stroke, "width") is { } width)
            {
                shape.SetStroke(Pixels(width), new Android.Graphics.Color(ColorOf(Attr(stroke, "color") ?? "#00000000")));
            }
            if (size != null)
            {
                shape.SetSize(Attr(size, "width") is { } w ? Pixels(w) : -1, Attr(size, "height") is { } h ? Pixels(h) : -1);
            }
            return shape;
        }

        private static string Raw(XElement e) => Reference(e.Value.Trim()) != null ? Resolve(e.Value.Trim(), e.Name.LocalName).Value : e.Value;

        /// <summary>A string as aapt compiles it: whitespace collapsed outside quotes, quotes dropped, escapes applied, markup removed.</summary>
        public static string Text(XElement e)
        {
            string raw = Raw(e);
            var sb = new StringBuilder();
            bool quoted = false, space = false;
            for (int i = 0; i < raw.Length; i++)
            {
                char c = raw[i];
                if (c == '\\' && i + 1 < raw.Length)
                {
                    char n = raw[++i];
                    sb.Append(n switch { 'n' => '\n', 't' => '\t', 'u' when i + 4 < raw.Length => (char)Convert.ToInt32(raw.Substring(i + 1, 4), 16), _ => n });
                    if (n == 'u' && i + 4 < raw.Length)
                    {
                        i += 4;
                    }
                    space = false;
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && char.IsWhiteSpace(c))
                {
                    if (!space)
                    {
                        sb.Append(' ');
                    }
                    space = true;
                }
                else
                {
                    sb.Append(c);
                    space = false;
                }
            }
            string text = sb.ToString();
            return quoted || raw.Contains('"') ? text : text.Trim();
        }

        public static int Integer(XElement e)
        {
            string v = Raw(e).Trim();
            return v.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(v.Substring(2), 16) : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static bool Boolean(XElement e) => bool.Parse(Raw(e).Trim());

        public static int Color(XElement e)
        {
            string v = Raw(e).Trim();
            if (v.Length < 2 || v[0] != '#')
            {
                throw new Resources.NotFoundException("Not a colour: " + v);
            }
            string h = v.Substring(1);
            if (h.Length <= 4)
            {
                h = string.Concat(h.Select(c => new string(c, 2)));
            }
            uint value = Convert.ToUInt32(h, 16);
            return (int)(h.Length == 6 ? value | 0xFF000000 : value);
        }

        /// <summary>A dimension in pixels of the device: dp, sp, pt, in and mm converted by its density.</summary>
        public static float Dimension(XElement e)
        {
            Match m = Regex.Match(Raw(e).Trim(), @"^(-?[\d.]+)\s*([a-z]*)$");
            if (!m.Success)
            {
                throw new Resources.NotFoundException("Not a dimension: " + e.Value);
            }
            float value = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            ComplexUnitType unit = m.Groups[2].Value switch
            {
                "dp" or "dip" => ComplexUnitType.Dip,
                "sp" => ComplexUnitType.Sp,
                "pt" => ComplexUnitType.Pt,
                "in" => ComplexUnitType.In,
                "mm" => ComplexUnitType.Mm,
                _ => ComplexUnitType.Px,
            };
            return TypedValue.ApplyDimension(unit, value, DisplayMetrics.OfDevice());
        }

        /// <summary>A theme item into a TypedValue: colours as ints, dimensions in pixels, references followed.</summary>
        public static void Fill(TypedValue outValue, string value, bool resolveRefs)
        {
            if (Reference(value) is var (kind, name))
            {
                outValue.ResourceId = StandIn.ResourceTable.IdOf(kind, name);
                if (!resolveRefs)
                {
                    outValue.Type = TypedValue.TypeReference;
                    outValue.Data = outValue.ResourceId;
                    return;
                }
                value = Resolve(value, kind).Value.Trim();
            }
            if (value.StartsWith('#'))
            {
                outValue.Type = TypedValue.TypeIntColorArgb8;
                outValue.Data = Color(new XElement("color", value));
            }
            else if (bool.TryParse(value, out bool b))
            {
                outValue.Type = TypedValue.TypeIntBoolean;
                outValue.Data = b ? 1 : 0;
            }
            else if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
            {
                outValue.Type = TypedValue.TypeIntDec;
                outValue.Data = i;
            }
            else
            {
                // A theme item such as "16dp" or "0.5" ends up as TypeString here. Android gives a
                // dimension attribute TypeDimension and a float attribute TypeFloat.
                outValue.Type = TypedValue.TypeString;
                outValue.String = new Java.Lang.String(value);
            }
        }
    }
}

namespace StandIn
{
    public sealed partial class DeviceConfig
    {
        /// <summary>Dark theme of the system (Configuration.UiMode night).</summary>
        public bool NightMode { get; set; }
    }

    /// <summary>java.lang.String.format: %s %d %f %x %c %b %n %%, argument indexes, flags, width and precision.</summary>
    public static class JavaFormat
    {
        private static readonly Regex Spec = new Regex(@"%(\d+\$)?([-#+ 0,(]*)(\d+)?(\.\d+)?([sSdfxXcbBeEn%])");

        public static string Format(string format, params object[] args)
        {
            int next = 0;
            return Spec.Replace(format, m =>
            {
                char conversion = m.Groups[5].Value[0];
                if (conversion == '%')
                {
                    return "%";
                }
                if (conversion == 'n')
                {
                    return "\n";
                }
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value.TrimEnd('$')) - 1 : next++;
                if (args == null || index >= args.Length)
                {
                    throw new FormatException("MissingFormatArgumentException: Format specifier '" + m.Value + "'");
                }
                object arg = args[index] is Java.Lang.Object j ? Unbox(j) : args[index];
                // The "(", " " and "#" flags are matched but ignored in this stub. Java puts
                // negative numbers in parentheses for "(", a leading space on positive numbers for
                // " ", and "0x" before %x for "#".
                string flags = m.Groups[2].Value;
                int precision = m.Groups[4].Success ? int.Parse(m.Groups[4].Value.Substring(1)) : -1;
                // Numbers are always formatted with the invariant culture here. Java's
                // String.format uses the default locale, so "%.2f" of 3.14159 gives "3,14" in a
                // German locale but "3.14" in this stub. %x widens every integer to long, so an
                // int -1 gives sixteen f digits here, while Java gives "ffffffff".
                string text = conversion switch
                {
                    's' or 'S' => arg?.ToString() ?? "null",
                    'd' => Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString(flags.Contains(',') ? "#,0" : "0", CultureInfo.InvariantCulture),
                    'f' => Convert.ToDouble(arg, CultureInfo.InvariantCulture).ToString((flags.Contains(',') ? "#,0." : "0.") + new string('0', precision < 0 ? 6 : precision), CultureInfo.InvariantCulture).TrimEnd('.'),
                    'e' or 'E' => Convert.ToDouble(arg, CultureInfo.InvariantCulture).ToString("0." + new string('0', precision < 0 ? 6 : precision) + "e+00", CultureInfo.InvariantCulture),
                    'x' or 'X' => Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString("x", CultureInfo.InvariantCulture),
                    'c' => Convert.ToChar(arg, CultureInfo.InvariantCulture).ToString(),
                    _ => arg is bool b ? (b ? "true" : "false") : arg == null ? "false" : "true",
                };
                if (precision >= 0 && conversion is 's' or 'S' && text.Length > precision)
                {
                    text = text.Substring(0, precision);
                }
                if (flags.Contains('+') && conversion is 'd' or 'f' && !text.StartsWith('-'))
                {
                    text = "+" + text;
                }
                if (char.IsUpper(conversion))
                {
                    text = text.ToUpperInvariant();
                }
                int width = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0;
                if (text.Length < width)
                {
                    text = flags.Contains('-') ? text.PadRight(width) : flags.Contains('0') ? (text.StartsWith('-') ? "-" + text.Substring(1).PadLeft(width - 1, '0') : text.PadLeft(width, '0')) : text.PadLeft(width);
                }
                return text;
            });
        }

        private static object Unbox(Java.Lang.Object value) => value switch
        {
            Java.Lang.Boxed<string> s => (object)s.Value,
            Java.Lang.Boxed<bool> b => b.Value,
            Java.Lang.Boxed<int> i => i.Value,
            Java.Lang.Boxed<long> l => l.Value,
            Java.Lang.Boxed<float> f => f.Value,
            Java.Lang.Boxed<double> d => d.Value,
            _ => value,
        };
    }
}

namespace Android.OS
{
    /// <summary>The user's preferred locales (here the device's one).</summary>
    public sealed partial class LocaleList : Java.Lang.Object
    {
        private readonly Java.Util.Locale[] locales;

        public LocaleList(params Java.Util.Locale[] list) => locales = list;

        public int Size() => locales.Length;

        public Java.Util.Locale Get(int index) => index >= 0 && index < locales.Length ? locales[index] : null;
    }
}

namespace Android.Content
{
    /// <summary>The members of Context that the resources answer.</summary>
    public abstract partial class Context
    {
        private Android.Content.Res.Resources.Theme theme;

        public virtual Android.Content.Res.Resources.Theme Theme => theme ??= Resources.NewTheme();

        public string GetString(int resId) => Resources.GetString(resId);

        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        public Android.Graphics.Color GetColor(int id) => Resources.GetColor(id, Theme);

        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id, Theme);

        public Android.Content.Res.TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => Theme.ObtainStyledAttributes(set, attrs, 0, 0);

        public Android.Content.Res.TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => Theme.ObtainStyledAttributes(set, attrs, defStyleAttr, defStyleRes);
    }
}

namespace Android.Views
{
    /// <summary>The theme of the wrapper: its style (SetTheme, or the activity's Theme attribute) over the app's resources.</summary>
    public partial class ContextThemeWrapper
    {
        private (int Id, Android.Content.Res.Resources.Theme Theme) themed;

        public override Android.Content.Res.Resources.Theme Theme
        {
            get
            {
                int id = ThemeResId;
                if (id == 0 && GetType().GetCustomAttributes(typeof(Android.App.ActivityAttribute), true).FirstOrDefault() is Android.App.ActivityAttribute { Theme: { } name })
                {
                    id = StandIn.ResourceTable.IdOf("style", name.Substring(name.IndexOf('/') + 1));
                }
                if (themed.Theme == null || themed.Id != id)
                {
                    var theme = Resources.NewTheme();
                    if (id != 0)
                    {
                        theme.ApplyStyle(id, true);
                    }
                    themed = (id, theme);
                }
                return themed.Theme;
            }
        }
    }
}
