// The stand-in device's content providers, reached through ContentResolver: contacts and calendars
// (answered from, and changed in, the device's configuration) and the media store (the picture,
// video and music files under the device's external storage), and the documents provider that serves
// the files picked in a document picker. Selections of the forms
// "column = ?" and "column IN (?, ...)" joined by AND, and "column ASC|DESC" orders are understood.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Database;
using StandIn;
using Uri = Android.Net.Uri;

namespace Android.Content
{
    public partial class ContentResolver
    {
        public ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            ContentTable table = ContentTable.For(uri, write: false);
            if (table == null)
            {
                return null;
            }
            List<object[]> rows = table.Rows.Where(table.Where(selection, selectionArgs)).ToList();
            table.Sort(rows, sortOrder);
            string[] columns = projection ?? table.Columns;
            int[] map = columns.Select(c => Array.IndexOf(table.Columns, c) is int i && i >= 0 ? i : throw new Java.Lang.IllegalArgumentException("Invalid column " + c)).ToArray();
            return new TableCursor(columns, rows.Select(r => map.Select(i => r[i]).ToArray()).ToList());
        }

        public int Update(Uri uri, ContentValues values, string where, string[] selectionArgs)
        {
            ContentTable table = ContentTable.For(uri, write: true);
            // An authority or path that this stub does not serve gives 0 rows changed here.
            // Android's ContentResolver.update throws IllegalArgumentException when no provider
            // answers the URI.
            List<object[]> rows = table?.Rows.Where(table.Where(where, selectionArgs)).ToList() ?? new();
            rows.ForEach(r => table.Update(r, values));
            return rows.Count;
        }

        public int Delete(Uri uri, string where, string[] selectionArgs)
        {
            ContentTable table = ContentTable.For(uri, write: true);
            // An unserved URI deletes nothing and returns 0 in this stub. Android's
            // ContentResolver.delete throws IllegalArgumentException when no provider answers the
            // URI.
            List<object[]> rows = table?.Rows.Where(table.Where(where, selectionArgs)).ToList() ?? new();
            rows.ForEach(table.Delete);
            return rows.Count;
        }

        /// <summary>The file a file:// URI or a media store content:// URI names.</summary>
        public Android.Content.Res.AssetFileDescriptor OpenAssetFileDescriptor(Uri uri, string mode) => MediaFiles.PathOf(uri) is { } file && File.Exists(file) ? new Android.Content.Res.AssetFileDescriptor(file) : throw new FileNotFoundException("No content provider file for " + uri);

        public System.IO.Stream OpenInputStream(Uri uri) => MediaFiles.PathOf(uri) is { } file && File.Exists(file) ? File.OpenRead(file) : throw new FileNotFoundException("No content provider file for " + uri);

        /// <summary>A picture's thumbnail, fitted into the size; IOException for what the device cannot decode.</summary>
        public Android.Graphics.Bitmap LoadThumbnail(Uri uri, Android.Util.Size size, Android.OS.CancellationSignal signal)
        {
            Android.Graphics.Bitmap bitmap = MediaFiles.PathOf(uri) is { } file ? Android.Graphics.BitmapFactory.DecodeFile(file) : null;
            if (bitmap == null)
            {
                throw new IOException("No thumbnail for " + uri);
            }
            float scale = Math.Min(1f, Math.Min((float)size.Width / bitmap.Width, (float)size.Height / bitmap.Height));
            return scale < 1 ? Android.Graphics.Bitmap.CreateScaledBitmap(bitmap, Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale)), true) : bitmap;
        }
    }
}

namespace Android.Content
{
    // Minimal, until the owner of Android.Content ("app") declares it: then these members move there.
    public sealed partial class ContentValues : Java.Lang.Object
    {
        private readonly Dictionary<string, Java.Lang.Object> values = new();

        /// <summary>
        /// Only the int overload exists in this stub. Android's ContentValues also has Put
        /// overloads for strings, longs, booleans, doubles, byte arrays and more.
        /// </summary>
        public void Put(string key, int value) => values[key] = value;

        public ICollection<string> KeySet() => values.Keys;

        public Java.Lang.Object Get(string key) => values.GetValueOrDefault(key);
    }
}

namespace Android.OS
{
    // Minimal, until the owner of Android.OS ("app") declares it.
    public sealed partial class CancellationSignal : Java.Lang.Object
    {
    }
}

namespace StandIn
{
    /// <summary>One provider's table as the URI selects it: its columns, rows, and how a change of a row reaches the device.</summary>
    internal sealed class ContentTable
    {
        public string[] Columns { get; private init; }
        public List<object[]> Rows { get; private init; }
        /// <summary>
        /// The calendars, events and instances tables set no update or delete delegate, so any
        /// change to them throws IllegalArgumentException here. Android's calendar provider accepts
        /// writes to its calendars and events tables from a caller with WRITE_CALENDAR.
        /// </summary>
        private Action<object[], ContentValues> update = (_, _) => throw new Java.Lang.IllegalArgumentException("The stand-in provider cannot change this table");
        private Action<object[]> delete = _ => throw new Java.Lang.IllegalArgumentException("The stand-in provider cannot change this table");

        public void Update(object[] row, ContentValues values) => update(row, values);

        public void Delete(object[] row) => delete(row);

        private static void Require(string permission)
        {
            if (!Device.IsGranted(permission))
            {
                throw new Java.Lang.SecurityException("Permission Denial: requires " + permission);
            }
        }

        public static ContentTable For(Uri uri, bool write)
        {
            IList<string> path = uri.PathSegments;
            string first = path.FirstOrDefault();
            switch (uri.Authority)
            {
                case "com.android.contacts" when first == "contacts":
                    Require(write ? "android.permission.WRITE_CONTACTS" : "android.permission.READ_CONTACTS");
                    return Contacts(path);
                case "com.android.calendar" when first is "calendars" or "events" or "instances":
                    Require(write ? "android.permission.WRITE_CALENDAR" : "android.permission.READ_CALENDAR");
                    return Calendar(path);
                case "media" when path.Count >= 3 && path[0] == "external" && path[2] == "media" && MediaFiles.Kinds.ContainsKey(path[1]):
                    return Media(path);
                default:
                    return null;
            }
        }

        private static ContentTable Contacts(IList<string> path)
        {
            Func<ContactConfig, bool> match = path.Count switch
            {
                1 => _ => true,
                2 => c => c.Id.ToString(CultureInfo.InvariantCulture) == path[1],
                _ when path[1] == "lookup" => c => (c.LookupKey ?? c.Id.ToString(CultureInfo.InvariantCulture)) == path[2],
                _ => _ => false,
            };
            List<ContactConfig> contacts = Device.Config.Contacts.Where(match).ToList();
            return new ContentTable
            {
                Columns = new[] { "_id", "lookup", "display_name", "starred", "photo_thumb_uri" },
                Rows = contacts.Select(c => new object[] { c.Id, c.LookupKey ?? c.Id.ToString(CultureInfo.InvariantCulture), c.Name, c.Starred ? 1 : 0, c.PhotoUri, c }).ToList(),
                update = (row, values) =>
                {
                    var contact = (ContactConfig)row[^1];
                    foreach (string key in values.KeySet())
                    {
                        switch (key)
                        {
                            case "starred": contact.Starred = values.Get(key)?.ToString() == "1"; break;
                            case "display_name": contact.Name = values.Get(key)?.ToString(); break;
                            default: throw new Java.Lang.IllegalArgumentException("Invalid column " + key);
                        }
                    }
                },
                delete = row => Device.Config.Contacts.Remove((ContactConfig)row[^1]),
            };
        }

        private static ContentTable Calendar(IList<string> path)
        {
            List<CalendarConfig> calendars = Device.Config.Calendars;
            string NameOf(long id) => calendars.FirstOrDefault(c => c.Id == id)?.Name;
            long Millis(DateTime t) => new DateTimeOffset(DateTime.SpecifyKind(t, DateTimeKind.Utc)).ToUnixTimeMilliseconds();
            // Julian day of the instant: in the device's time zone for timed events, in UTC for all-day ones, as the calendar provider counts.
            long Day(DateTime t, bool allDay) => Math.DivRem(Millis(t) + (allDay ? 0 : Java.Util.TimeZone.Default.GetOffset(Millis(t))), 86400000L).Quotient + 2440588;
            if (path[0] == "calendars")
            {
                return new ContentTable
                {
                    Columns = new[] { "_id", "calendar_displayName", "account_name", "account_type", "calendar_color" },
                    Rows = calendars.Where(c => path.Count == 1 || c.Id.ToString(CultureInfo.InvariantCulture) == path[1])
                        .Select(c => new object[] { c.Id, c.Name, c.AccountName, c.AccountType, c.Color }).ToList(),
                };
            }
            IEnumerable<EventConfig> events = Device.Config.Events;
            if (path[0] == "events")
            {
                return new ContentTable
                {
                    Columns = new[] { "_id", "calendar_id", "calendar_displayName", "title", "dtstart", "dtend", "allDay", "eventColor" },
                    Rows = events.Where(e => path.Count == 1 || e.Id.ToString(CultureInfo.InvariantCulture) == path[1])
                        .Select(e => new object[] { e.Id, e.CalendarId, NameOf(e.CalendarId), e.Title, Millis(e.Begin), Millis(e.End), e.AllDay ? 1 : 0, e.Color }).ToList(),
                };
            }
            if (path.Count < 4 || path[1] != "when" || !long.TryParse(path[2], out long begin) || !long.TryParse(path[3], out long end))
            {
                throw new Java.Lang.IllegalArgumentException("Unknown URI: instances need /when/begin/end");
            }
            return new ContentTable
            {
                Columns = new[] { "_id", "event_id", "calendar_id", "calendar_displayName", "title", "begin", "end", "allDay", "eventColor", "startDay", "endDay" },
                Rows = events.Where(e => Millis(e.Begin) <= end && Millis(e.End) >= begin).OrderBy(e => e.Begin)
                    .Select(e => new object[] { e.Id, e.Id, e.CalendarId, NameOf(e.CalendarId), e.Title, Millis(e.Begin), Millis(e.End), e.AllDay ? 1 : 0, e.Color, Day(e.Begin, e.AllDay), Day(e.End, e.AllDay) }).ToList(),
            };
        }

        private static ContentTable Media(IList<string> path)
        {
            var rows = new List<object[]>();
            foreach (string file in MediaFiles.All(path[1]))
            {
                var info = new FileInfo(file);
                long id = MediaFiles.IdOf(file), modified = new DateTimeOffset(info.LastWriteTimeUtc).ToUnixTimeMilliseconds();
                if (path.Count == 3 || path[3] == id.ToString(CultureInfo.InvariantCulture))
                {
                    rows.Add(new object[] { id, info.Name, file, info.Length, modified, modified / 1000, modified / 1000, info.Directory.Name, MediaFiles.MimeOf(file) });
                }
            }
            return new ContentTable
            {
                Columns = new[] { "_id", "_display_name", "_data", "_size", "datetaken", "date_added", "date_modified", "bucket_display_name", "mime_type" },
                Rows = rows,
                delete = row => File.Delete((string)row[2]),
            };
        }

        private static string Text(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);

        public Func<object[], bool> Where(string selection, string[] args)
        {
            if (string.IsNullOrWhiteSpace(selection))
            {
                return _ => true;
            }
            int next = 0;
            var tests = new List<Func<object[], bool>>();
            foreach (string term in Regex.Split(selection.Trim(), @"\s+AND\s+", RegexOptions.IgnoreCase))
            {
                Match m = Regex.Match(term.Trim(), @"^\(?\s*(\w+)\s*(=|IN)\s*\(?(.*?)\)?\s*\)?$", RegexOptions.IgnoreCase);
                int column = m.Success ? Array.IndexOf(Columns, m.Groups[1].Value) : -1;
                if (column < 0)
                {
                    // Only "column = ?" and "column IN (...)" terms joined by AND are accepted
                    // here, with values compared as text. OR, LIKE, comparisons or any other SQL
                    // throw IllegalArgumentException. Android's SQLite-backed providers take any
                    // WHERE clause.
                    throw new Java.Lang.IllegalArgumentException("The stand-in provider does not understand the selection: " + selection);
                }
                var values = m.Groups[3].Value.Split(',').Select(v => v.Trim()).Select(v => v == "?" ? args[next++] : v.Trim('\'')).ToHashSet();
                tests.Add(row => values.Contains(Text(row[column])));
            }
            return row => tests.All(t => t(row));
        }

        public void Sort(List<object[]> rows, string sortOrder)
        {
            // Only comma-separated "column [ASC|DESC]" terms are read here. Any word after the
            // second, such as a COLLATE clause, is ignored, and an expression in place of a column
            // throws. Android's SQLite-backed providers take any ORDER BY clause.
            foreach (string term in (sortOrder ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Reverse())
            {
                string[] words = term.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                int column = Array.IndexOf(Columns, words[0]);
                if (column < 0)
                {
                    throw new Java.Lang.IllegalArgumentException("No such column to sort by: " + words[0]);
                }
                int sign = words.Length > 1 && words[1].Equals("DESC", StringComparison.OrdinalIgnoreCase) ? -1 : 1;
                List<object[]> sorted = rows.Order(Comparer<object[]>.Create((a, b) => sign * Compare(a[column], b[column]))).ToList();
                rows.Clear();
                rows.AddRange(sorted);
            }
        }

        private static int Compare(object a, object b) => a == null || b == null ? (a == null ? 0 : 1) - (b == null ? 0 : 1)
            : a is string || b is string ? string.CompareOrdinal(Text(a), Text(b))
            : Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
    }

    public static partial class Device
    {
        /// <summary>The documents provider that serves the files picked in the Files app (answer ok FILE): each a content URI of its own.</summary>
        internal const string PickedAuthority = "com.android.providers.downloads.documents";

        private static readonly List<string> picked = new();

        /// <summary>The content URI a document picker hands back for a file: the provider serves the file under it.</summary>
        public static Uri Pick(string file)
        {
            lock (picked)
            {
                picked.Add(file);
                return Uri.Parse($"content://{PickedAuthority}/document/{picked.Count - 1}");
            }
        }

        internal static string Picked(int n)
        {
            lock (picked)
            {
                return n < picked.Count ? picked[n] : null;
            }
        }
    }

    /// <summary>The media files under external storage (not the apps' private Android folder), and what the player needs of them.</summary>
    internal static class MediaFiles
    {
        public static readonly Dictionary<string, string[]> Kinds = new()
        {
            ["images"] = new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".webp", ".heic" },
            ["video"] = new[] { ".mp4", ".3gp", ".mkv", ".webm", ".avi", ".mov" },
            ["audio"] = new[] { ".mp3", ".wav", ".ogg", ".m4a", ".aac", ".flac", ".amr" },
        };

        private static string Root => Device.Folder("sdcard");

        /// <summary>"images", "video" or "audio" for a media file in the store; null for another file.</summary>
        public static string KindOf(string file)
        {
            string relative = Path.GetRelativePath(Root, file);
            return relative.StartsWith("..") || relative.StartsWith("Android" + Path.DirectorySeparatorChar) || !File.Exists(file) ? null
                : Kinds.FirstOrDefault(k => k.Value.Contains(Path.GetExtension(file).ToLowerInvariant())).Key;
        }

        public static IEnumerable<string> All(string kind) => Directory.EnumerateFiles(Root, "*", SearchOption.AllDirectories).Where(f => KindOf(f) == kind);

        /// <summary>A stable id: a hash of the file's place under external storage.</summary>
        public static long IdOf(string file)
        {
            uint hash = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(Path.GetRelativePath(Root, file)))
            {
                hash = (hash ^ b) * 16777619;
            }
            return hash & 0x7FFFFFFF;
        }

        public static string Find(string kind, long id) => All(kind).FirstOrDefault(f => IdOf(f) == id);

        public static string MimeOf(string file)
        {
            string ext = Path.GetExtension(file).TrimStart('.').ToLowerInvariant();
            string kind = Kinds.First(k => k.Value.Contains("." + ext)).Key;
            return (kind == "images" ? "image" : kind) + "/" + ext switch { "jpg" => "jpeg", "mp3" => "mpeg", "3gp" => "3gpp", "mov" => "quicktime", _ => ext };
        }

        /// <summary>The file a URI names: file:// and plain paths, the media store's and the picked documents' content:// URIs.</summary>
        public static string PathOf(Uri uri)
        {
            IList<string> path = uri.PathSegments;
            return uri.Scheme switch
            {
                null or "file" => uri.Path,
                "content" when uri.Authority == "media" && path.Count == 4 && MediaFiles.Kinds.ContainsKey(path[1]) && long.TryParse(path[3], out long id) => Find(path[1], id),
                "content" when uri.Authority == Device.PickedAuthority && path.Count == 2 && int.TryParse(path[1], out int n) => Device.Picked(n),
                _ => null,
            };
        }

        /// <summary>Milliseconds of a WAV file (from its header) or a constant-bitrate MP3 file (from its first frame); 0 where unknown.</summary>
        public static int DurationOf(string file)
        {
            using var stream = File.OpenRead(file);
            var head = new byte[Math.Min(stream.Length, 1 << 16)];
            stream.ReadExactly(head);
            string Tag(int at) => at + 4 <= head.Length ? Encoding.ASCII.GetString(head, at, 4) : "";
            if (Tag(0) == "RIFF" && Tag(8) == "WAVE")
            {
                int byteRate = 0;
                for (int at = 12, size; at + 8 <= head.Length && (size = BitConverter.ToInt32(head, at + 4)) is >= 0 and < (1 << 30); at += 8 + size + (size & 1))
                {
                    if (Tag(at) == "fmt " && at + 20 <= head.Length)
                    {
                        byteRate = BitConverter.ToInt32(head, at + 16);
                    }
                    else if (Tag(at) == "data")
                    {
                        return byteRate > 0 ? (int)(BitConverter.ToUInt32(head, at + 4) * 1000L / byteRate) : 0;
                    }
                }
                return 0;
            }
            int start = head.Length >= 10 && Encoding.ASCII.GetString(head, 0, 3) == "ID3" ? 10 + (head[6] << 21 | head[7] << 14 | head[8] << 7 | head[9]) : 0;
            for (int at = start; at + 3 < head.Length; at++)
            {
                if (head[at] == 0xFF && (head[at + 1] & 0xE6) == 0xE2)
                {
                    int[] rates = (head[at + 1] & 0x18) == 0x18
                        ? new[] { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 0 }
                        : new[] { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160, 0 };
                    int kbps = rates[head[at + 2] >> 4];
                    return kbps == 0 ? 0 : (int)((stream.Length - at) * 8 / kbps);
                }
            }
            return 0;
        }
    }
}
