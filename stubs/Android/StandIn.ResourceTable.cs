// The stand-in device's resource table (what aapt's resources.arsc is on Android): maps the app's
// int resource ids to (kind, name) and back, by reflection over the nested classes of its
// generated Resource class, and finds the resource files that ship with the app.
using System.Reflection;

namespace StandIn
{
    public static partial class ResourceTable
    {
        private const string AppResourceClass = "Com.TalmeRex.Launcher.WinX.Resource";
        private const string ApiResourceClass = "Com.TalmeRex.Launcher.WinX.Api.Resource";

        private static readonly object Gate = new object();
        private static Dictionary<int, (string Kind, string Name)> byId;
        private static Dictionary<(string, string), int> byName;
        private static Type resourceClass;

        /// <summary>The folder of the app's resources (layout, values, drawable...).</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void Use(Type resourceClass)
        {
            lock (Gate)
            {
                ResourceTable.resourceClass = resourceClass;
                byId = null;
                byName = null;
            }
        }

        public static string NameOf(int id) => Table().TryGetValue(id, out var entry) ? entry.Name : null;

        public static string KindOf(int id) => Table().TryGetValue(id, out var entry) ? entry.Kind : null;

        /// <summary>The id of a resource, 0 if there is none (as Resources.GetIdentifier answers).
        /// The kind is Android's ("dimen", "bool", "attr") or the Resource class's ("Dimension").</summary>
        public static int IdOf(string kind, string name)
        {
            Table();
            return byName.TryGetValue((KindName(kind), name.Replace('.', '_')), out int id) ? id : 0;
        }

        /// <summary>The file of a resource in a folder (layout, drawable, menu, xml, font...), or in one
        /// of its qualified variants (layout-land, drawable-hdpi); null if there is none.</summary>
        public static string PathOf(string folder, string name)
        {
            if (name == null || !Directory.Exists(Root))
            {
                return null;
            }
            IEnumerable<string> folders = Directory.GetDirectories(Root)
                .Where(d => Path.GetFileName(d) == folder || Path.GetFileName(d).StartsWith(folder + "-", StringComparison.Ordinal))
                .OrderBy(d => Path.GetFileName(d).Length);
            foreach (string dir in folders)
            {
                string file = Directory.EnumerateFiles(dir, name + ".*").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
                if (file != null)
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>The attribute names of a styleable (Resource.Styleable.x): by the attr ids, or where the
        /// app declares no attr class, by the styleable's index fields (x_name = index).</summary>
        public static string[] AttributeNamesOf(int[] styleable)
        {
            var names = new string[styleable?.Length ?? 0];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = KindOf(styleable[i]) == "attr" ? NameOf(styleable[i]) : null;
            }
            if (names.Contains(null))
            {
                foreach (Type type in Classes().Select(c => c.GetNestedType("Styleable")).Where(t => t != null))
                {
                    FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
                    FieldInfo array = fields.FirstOrDefault(f => ReferenceEquals(f.GetValue(null), styleable));
                    if (array == null)
                    {
                        continue;
                    }
                    foreach (FieldInfo field in fields.Where(f => f.FieldType == typeof(int) && f.Name.StartsWith(array.Name + "_", StringComparison.Ordinal)))
                    {
                        int index = (int)(field.IsLiteral ? field.GetRawConstantValue() : field.GetValue(null));
                        if (index >= 0 && index < names.Length)
                        {
                            names[index] ??= field.Name.Substring(array.Name.Length + 1);
                        }
                    }
                    break;
                }
            }
            return names;
        }

        private static List<Type> Classes()
        {
            var classes = new List<Type>();
            if (resourceClass != null)
            {
                classes.Add(resourceClass);
                return classes;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                classes.AddRange(new[] { assembly.GetType(AppResourceClass), assembly.GetType(ApiResourceClass) }.Where(t => t != null));
            }
            classes.Sort((a, b) => (b.FullName == AppResourceClass).CompareTo(a.FullName == AppResourceClass));
            return classes;
        }

        private static string KindName(string kind) => kind switch
        {
            "Dimension" or "dimension" => "dimen",
            "Boolean" or "boolean" => "bool",
            "Attribute" or "attribute" => "attr",
            _ => kind.ToLowerInvariant(),
        };

        private static Dictionary<int, (string Kind, string Name)> Table()
        {
            lock (Gate)
            {
                if (byId != null)
                {
                    return byId;
                }
                var ids = new Dictionary<int, (string, string)>();
                var names = new Dictionary<(string, string), int>();
                List<Type> classes = Classes();
                foreach (Type type in classes)
                {
                    foreach (Type nested in type.GetNestedTypes(BindingFlags.Public))
                    {
                        if (nested.Name == "Styleable")
                        {
                            continue;
                        }
                        string kind = KindName(nested.Name);
                        foreach (FieldInfo field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                        {
                            if (field.FieldType != typeof(int))
                            {
                                continue;
                            }
                            int id = (int)(field.IsLiteral ? field.GetRawConstantValue() : field.GetValue(null));
                            ids.TryAdd(id, (kind, field.Name));
                            names.TryAdd((kind, field.Name), id);
                        }
                    }
                }
                if (classes.Count == 0)
                {
                    byName = names;
                    return ids; // the app is not loaded yet: look again next time
                }
                byName = names;
                return byId = ids;
            }
        }
    }
}
