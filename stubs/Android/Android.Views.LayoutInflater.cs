// Stand-in for Android.Views.LayoutInflater of Mono.Android: builds view trees from the app's layout
// XML (Resources/layout/NAME.xml beside the app), as Android's inflater does from its compiled layouts.
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Views
{
    public partial class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }

        public InflateException(string message, System.Exception cause) : base(message, cause) { }
    }

    public partial class LayoutInflater : Java.Lang.Object
    {
        private static readonly Dictionary<string, System.Type> viewTypes = new(StringComparer.OrdinalIgnoreCase);
        private static int indexedAssemblies;

        internal LayoutInflater(Context context) => Context = context;

        public Context Context { get; }

        /// <summary>
        /// A context without an inflater service makes this stub throw a
        /// Java.Lang.RuntimeException, where Android throws an AssertionError with the same
        /// message.
        /// </summary>
        public static LayoutInflater From(Context context) =>
            context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater ?? throw new Java.Lang.RuntimeException("LayoutInflater not found.");

        public virtual LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(newContext);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            XElement element = Load(resource);
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }
                InflateChildren(element, root, false);
                return root;
            }
            var attrs = new XmlAttributeSet(element);
            View view = CreateView(element, attrs);
            ViewGroup.LayoutParams lp = root?.GenerateLayoutParams(attrs);
            if (root != null && !attachToRoot)
            {
                view.SetLayoutParamsQuietly(lp);
            }
            InflateChildren(element, view, true);
            if (root != null && attachToRoot)
            {
                root.AddView(view, lp);
                return root;
            }
            return view;
        }

        private static XElement Load(int resource)
        {
            string name = ResourceTable.NameOf(resource);
            string path = ResourceTable.PathOf("layout", name);
            if (path == null)
            {
                throw new Android.Content.Res.Resources.NotFoundException($"Resource ID #0x{resource:x}" + (name == null ? "" : $" (layout/{name})"));
            }
            return XDocument.Load(path, LoadOptions.SetLineInfo).Root;
        }

        /// <summary>Inflates the child elements of <paramref name="element"/> into <paramref name="parent"/>, then finishes the parent.</summary>
        private void InflateChildren(XElement element, View parent, bool finishInflate)
        {
            foreach (XElement child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "requestFocus":
                        parent.Focusable = true;
                        parent.Post(() => parent.RequestFocus());
                        break;
                    case "include":
                        Include(child, (ViewGroup)parent);
                        break;
                    case "merge":
                        throw new InflateException("<merge /> must be the root element");
                    // A <tag> or <blink> element reaches this default in this stub and is looked
                    // up as a view class, so inflation fails with "no such class". Android's
                    // inflater sets a keyed tag on the parent for <tag> and wraps the children in
                    // a blinking layout for <blink>.
                    default:
                        var attrs = new XmlAttributeSet(child);
                        View view = CreateView(child, attrs);
                        var group = (ViewGroup)parent;
                        ViewGroup.LayoutParams lp = group.GenerateLayoutParams(attrs);
                        InflateChildren(child, view, true);
                        group.AddView(view, lp);
                        break;
                }
            }
            if (finishInflate)
            {
                parent.FinishInflate();
            }
        }

        private void Include(XElement include, ViewGroup parent)
        {
            var includeAttrs = new XmlAttributeSet(include);
            string layout = includeAttrs.GetAttributeValue(null, "layout");
            int id = layout == null ? 0 : LayoutAttrs.Reference(layout, "layout");
            if (id == 0)
            {
                throw new InflateException("You must specify a valid layout reference. The layout ID " + layout + " is not valid.");
            }
            XElement element = Load(id);
            if (element.Name.LocalName == "merge")
            {
                InflateChildren(element, parent, false);
                return;
            }
            var attrs = new XmlAttributeSet(element);
            View view = CreateView(element, attrs);
            bool sized = includeAttrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "layout_width") != null && includeAttrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "layout_height") != null;
            ViewGroup.LayoutParams lp = parent.GenerateLayoutParams(sized ? includeAttrs : attrs);
            view.SetLayoutParamsQuietly(lp); // as Android: the included view has its params before it finishes inflating
            InflateChildren(element, view, true);
            int includeId = LayoutAttrs.Id(includeAttrs, "id");
            if (includeId != 0)
            {
                view.Id = includeId;
            }
            if (LayoutAttrs.Raw(includeAttrs, "visibility") is string visibility)
            {
                view.Visibility = LayoutAttrs.Visibility(visibility);
            }
            parent.AddView(view, lp);
        }

        private View CreateView(XElement element, IAttributeSet attrs)
        {
            string name = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            System.Type type = ViewType(name, Context);
            if (type == null)
            {
                throw new InflateException($"Binary XML file line #{(element as IXmlLineInfo).LineNumber}: Error inflating class {name} (no such class)");
            }
            try
            {
                return (View)Activator.CreateInstance(type, Context, attrs);
            }
            catch (TargetInvocationException e)
            {
                throw new InflateException($"Binary XML file line #{(element as IXmlLineInfo).LineNumber}: Error inflating class {name}", e.InnerException);
            }
            catch (MissingMethodException e)
            {
                throw new InflateException($"Binary XML file line #{(element as IXmlLineInfo).LineNumber}: Error inflating class {name}", e);
            }
        }

        /// <summary>
        /// The class of a layout tag: a framework view by its simple name (AppCompat's own where the context is
        /// an AppCompatActivity, as its inflater factory does), otherwise a library or app view by its full name,
        /// Java-style lower-case packages matching C# namespaces case-insensitively, or by its [Register] Java name.
        /// </summary>
        internal static System.Type ViewType(string name, Context context)
        {
            if (!name.Contains('.'))
            {
                bool appCompat = false;
                for (System.Type t = context?.GetType(); t != null; t = t.BaseType)
                {
                    appCompat |= t.Name == "AppCompatActivity";
                }
                // Android's phone inflater tries android.widget, android.webkit and android.app
                // before android.view. In this stub the view namespace is searched before webkit,
                // and android.app is not searched at all.
                string[] candidates = appCompat
                    ? new[] { "AndroidX.AppCompat.Widget.AppCompat" + name, "Android.Widget." + name, "Android.Views." + name, "Android.Webkit." + name }
                    : new[] { "Android.Widget." + name, "Android.Views." + name, "Android.Webkit." + name };
                return candidates.Select(Find).FirstOrDefault(t => t != null);
            }
            return Find(name) ?? (name.StartsWith("com.google.", StringComparison.Ordinal) ? Find(name.Substring(4)) : null);
        }

        private static System.Type Find(string name)
        {
            lock (viewTypes)
            {
                if (!viewTypes.TryGetValue(name, out System.Type type) && AppDomain.CurrentDomain.GetAssemblies().Length + Device.AppAssemblies.Count != indexedAssemblies)
                {
                    IndexViewTypes();
                    viewTypes.TryGetValue(name, out type);
                }
                return type;
            }
        }

        private static void IndexViewTypes()
        {
            Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
            indexedAssemblies = loaded.Length + Device.AppAssemblies.Count;
            var assemblies = loaded.Concat(Device.AppAssemblies).Distinct().Where(a => a == typeof(View).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == typeof(View).Assembly.GetName().Name));
            foreach (Assembly assembly in assemblies)
            {
                System.Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (System.Type t in types)
                {
                    if (!typeof(View).IsAssignableFrom(t) || t.IsAbstract)
                    {
                        continue;
                    }
                    viewTypes.TryAdd(t.FullName.Replace('+', '.'), t);
                    if (t.GetCustomAttribute<Android.Runtime.RegisterAttribute>() is { } register && !string.IsNullOrEmpty(register.Name))
                    {
                        viewTypes.TryAdd(register.Name.Replace('/', '.').Replace('$', '.'), t);
                    }
                }
            }
        }

        internal static void ApplyViewAttributes(View view, IAttributeSet attrs)
        {
            if (attrs == null)
            {
                return;
            }
            Context c = view.Context;
            int id = LayoutAttrs.Id(attrs, "id");
            if (id != 0)
            {
                view.Id = id;
            }
            if (LayoutAttrs.Raw(attrs, "tag") != null)
            {
                view.Tag = LayoutAttrs.Text(c, attrs, "tag");
            }
            if (LayoutAttrs.Raw(attrs, "visibility") is string visibility)
            {
                view.Visibility = LayoutAttrs.Visibility(visibility);
            }
            view.enabled = LayoutAttrs.Bool(c, attrs, "enabled", true); // as Android: the flag, not the overridable setter
            view.Clickable = LayoutAttrs.Bool(c, attrs, "clickable", view.Clickable);
            view.LongClickable = LayoutAttrs.Bool(c, attrs, "longClickable", view.LongClickable);
            view.Focusable = LayoutAttrs.Bool(c, attrs, "focusable", view.Focusable);
            view.FocusableInTouchMode = LayoutAttrs.Bool(c, attrs, "focusableInTouchMode", view.FocusableInTouchMode);
            view.Alpha = LayoutAttrs.Float(attrs, "alpha", view.Alpha);
            view.Rotation = LayoutAttrs.Float(attrs, "rotation", view.Rotation);
            view.ScaleX = LayoutAttrs.Float(attrs, "scaleX", view.ScaleX);
            view.ScaleY = LayoutAttrs.Float(attrs, "scaleY", view.ScaleY);
            view.TranslationX = LayoutAttrs.Dimension(c, attrs, "translationX", 0);
            view.TranslationY = LayoutAttrs.Dimension(c, attrs, "translationY", 0);
            view.MinimumWidth = LayoutAttrs.Dimension(c, attrs, "minWidth", 0);
            view.MinimumHeight = LayoutAttrs.Dimension(c, attrs, "minHeight", 0);
            int all = LayoutAttrs.Dimension(c, attrs, "padding", -1);
            int horizontal = LayoutAttrs.Dimension(c, attrs, "paddingHorizontal", all);
            int vertical = LayoutAttrs.Dimension(c, attrs, "paddingVertical", all);
            int Side(string name, string relative, int fallback) => all >= 0 ? all : LayoutAttrs.Dimension(c, attrs, relative, LayoutAttrs.Dimension(c, attrs, name, System.Math.Max(fallback, 0)));
            view.SetPadding(Side("paddingLeft", "paddingStart", horizontal), Side("paddingTop", "paddingTop", vertical), Side("paddingRight", "paddingEnd", horizontal), Side("paddingBottom", "paddingBottom", vertical));
            if (LayoutAttrs.Drawable(c, attrs, "background") is Drawable background)
            {
                view.Background = background;
            }
            view.ContentDescription = LayoutAttrs.Text(c, attrs, "contentDescription");
            view.TooltipText = LayoutAttrs.Text(c, attrs, "tooltipText");
        }

        internal static int Dimension(Context c, IAttributeSet attrs, string name, int defaultValue = ViewGroup.LayoutParams.WrapContent) =>
            LayoutAttrs.Dimension(c, attrs, name, defaultValue);
    }
}

namespace StandIn
{
    /// <summary>
    /// Reads the android: attributes of a layout element as Android's TypedArray would: literal values
    /// (dimensions in dp/sp/px, colours, booleans, enums) and references to the app's resources.
    /// The stand-in views read their own attributes (text, orientation...) through it.
    /// </summary>
    internal static class LayoutAttrs
    {
        public static string Raw(IAttributeSet attrs, string name) => attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, name);

        /// <summary>The id of a reference such as "@+id/name", "@string/name"; 0 where there is none.</summary>
        public static int Reference(string value, string expectedKind = null)
        {
            // References into the framework's resources, such as "@android:color/white" or
            // "?android:attr/...", give 0 in this stub, so a text, colour, drawable or dimension
            // given that way is treated as absent or as the default. Android resolves them from
            // its own resources.
            if (value == null || value.Length < 2 || (value[0] != '@' && value[0] != '?') || value.StartsWith("@android:", StringComparison.Ordinal) || value.StartsWith("?android:", StringComparison.Ordinal))
            {
                return 0;
            }
            int slash = value.IndexOf('/');
            string kind = slash < 0 ? "attr" : value.Substring(value[1] == '+' ? 2 : 1, slash - (value[1] == '+' ? 2 : 1));
            string name = value.Substring(slash + 1);
            int colon = kind.IndexOf(':');
            kind = colon >= 0 ? kind.Substring(colon + 1) : kind;
            return expectedKind != null && kind != expectedKind ? 0 : ResourceTable.IdOf(kind, name.Replace('.', '_'));
        }

        public static int Id(IAttributeSet attrs, string name) => Reference(Raw(attrs, name), "id");

        public static ViewStates Visibility(string value) => value switch
        {
            "invisible" or "1" => ViewStates.Invisible,
            "gone" or "2" => ViewStates.Gone,
            _ => ViewStates.Visible,
        };

        public static string Text(Context c, IAttributeSet attrs, string name)
        {
            string value = Raw(attrs, name);
            if (value == null || value.Length == 0 || (value[0] != '@' && value[0] != '?'))
            {
                return value?.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");
            }
            int id = Reference(value, "string");
            return id != 0 ? c.Resources.GetString(id) : null;
        }

        public static bool Bool(Context c, IAttributeSet attrs, string name, bool defaultValue)
        {
            string value = Raw(attrs, name);
            if (value == null)
            {
                return defaultValue;
            }
            int id = Reference(value, "bool");
            return id != 0 ? c.Resources.GetBoolean(id) : bool.TryParse(value, out bool b) ? b : defaultValue;
        }

        public static float Float(IAttributeSet attrs, string name, float defaultValue) =>
            float.TryParse(Raw(attrs, name), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;

        public static int Int(Context c, IAttributeSet attrs, string name, int defaultValue)
        {
            string value = Raw(attrs, name);
            int id = Reference(value, "integer");
            return id != 0 ? c.Resources.GetInteger(id) : int.TryParse(value, out int i) ? i : defaultValue;
        }

        /// <summary>A size in pixels (match_parent = -1, wrap_content = -2); dp and sp by the device's density.</summary>
        public static int Dimension(Context c, IAttributeSet attrs, string name, int defaultValue)
        {
            string value = Raw(attrs, name);
            switch (value)
            {
                case null:
                    return defaultValue;
                case "match_parent" or "fill_parent":
                    return ViewGroup.LayoutParams.MatchParent;
                case "wrap_content":
                    return ViewGroup.LayoutParams.WrapContent;
            }
            if (value.StartsWith('@'))
            {
                int id = Reference(value, "dimen");
                return id != 0 ? c.Resources.GetDimensionPixelSize(id) : defaultValue;
            }
            int unit = value.Length;
            while (unit > 0 && char.IsLetter(value[unit - 1]))
            {
                unit--;
            }
            if (!float.TryParse(value.Substring(0, unit), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float number))
            {
                return defaultValue;
            }
            DeviceConfig config = Device.Config;
            // In this stub pt, in and mm are converted through Density × 160. Android multiplies
            // by the display's xdpi instead, so these units come out differently wherever xdpi
            // differs from that product, for example 72pt at density 2 gives 320 px here.
            float px = value.Substring(unit) switch
            {
                "dp" or "dip" => number * config.Density,
                "sp" => number * config.Density * config.FontScale,
                "pt" => number * config.Density * 160f / 72f,
                "in" => number * config.Density * 160f,
                "mm" => number * config.Density * 160f / 25.4f,
                _ => number,
            };
            int size = (int)(px >= 0 ? px + 0.5f : px - 0.5f);
            return size != 0 ? size : number == 0 ? 0 : number > 0 ? 1 : -1;
        }

        /// <summary>A colour: "#RGB", "#ARGB", "#RRGGBB", "#AARRGGBB" or "@color/name"; null where there is none.</summary>
        public static Color? Color(Context c, IAttributeSet attrs, string name)
        {
            string value = Raw(attrs, name);
            if (value == null)
            {
                return null;
            }
            if (value.StartsWith('#'))
            {
                string hex = value.Substring(1);
                if (hex.Length is 3 or 4)
                {
                    hex = string.Concat(hex.Select(ch => new string(ch, 2)));
                }
                return uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out uint argb)
                    ? new Color((int)(hex.Length == 6 ? argb | 0xFF000000 : argb)) : null;
            }
            int id = Reference(value, "color");
            return id != 0 ? c.Resources.GetColor(id) : null;
        }

        /// <summary>A drawable: a colour literal or reference, or "@drawable/name" / "@mipmap/name".</summary>
        public static Drawable Drawable(Context c, IAttributeSet attrs, string name)
        {
            string value = Raw(attrs, name);
            if (value == null)
            {
                return null;
            }
            if (Color(c, attrs, name) is Color color)
            {
                return new ColorDrawable(color);
            }
            int id = Reference(value);
            return id != 0 && ResourceTable.KindOf(id) is "drawable" or "mipmap" ? c.Resources.GetDrawable(id) : null;
        }
    }
}
