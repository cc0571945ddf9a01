// Stand-in for Android.Net of Mono.Android: URIs (android.net.Uri), parsed as Android does.
namespace Android.Net
{
    public partial class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string text;

        private Uri(string text) => this.text = text;

        public static Uri Parse(string uriString) => new(uriString ?? throw new Java.Lang.NullPointerException("uriString"));

        /// <summary>
        /// The path is put in unencoded in this stub, unlike Android, whose file URIs
        /// percent-encode it (a space shows as %20).
        /// </summary>
        public static Uri FromFile(Java.IO.File file) => new("file://" + file.AbsolutePath);

        private int SchemeEnd => text.IndexOf(':') is int i && i > 0 && text.IndexOfAny(new[] { '/', '?', '#' }) is int s && (s < 0 || i < s) ? i : -1;

        public string Scheme => SchemeEnd < 0 ? null : text.Substring(0, SchemeEnd);

        public string SchemeSpecificPart => text.Substring(SchemeEnd + 1).Split('#')[0];

        private string Hierarchical => SchemeEnd >= 0 && text.Substring(SchemeEnd + 1).StartsWith("//") ? text.Substring(SchemeEnd + 3) : null;

        public string Authority => Hierarchical is { } h ? h.Split('/', '?', '#')[0] : null;

        public string Host => Authority?.Split('@').Last().Split(':')[0];

        public string Path
        {
            get
            {
                string rest = Hierarchical is { } h ? h.Substring(Authority.Length) : (SchemeEnd < 0 ? text : null);
                return rest == null ? null : System.Uri.UnescapeDataString(rest.Split('?', '#')[0]);
            }
        }

        public string Query => text.IndexOf('?') is int q && q >= 0 ? System.Uri.UnescapeDataString(text.Substring(q + 1).Split('#')[0]) : null;

        public string Fragment => text.IndexOf('#') is int f && f >= 0 ? System.Uri.UnescapeDataString(text.Substring(f + 1)) : null;

        /// <summary>
        /// The path is decoded before it is split here, so an encoded slash (%2F) splits a segment,
        /// unlike Android, which decodes each segment after splitting.
        /// </summary>
        public IList<string> PathSegments => (Path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);

        public string LastPathSegment => PathSegments.LastOrDefault();

        public static Uri WithAppendedPath(Uri baseUri, string pathSegment) => baseUri.BuildUpon().AppendPath(pathSegment).Build();

        public Builder BuildUpon() => new(text);

        public override bool Equals(object obj) => obj is Uri u && u.text == text;

        public override int GetHashCode() => text.GetHashCode();

        public override string ToString() => text;

        /// <summary>Builds a URI from an existing one: path segments are appended before the query.</summary>
        public sealed partial class Builder : Java.Lang.Object
        {
            private string head;
            private string tail = "";

            public Builder() => head = "";

            internal Builder(string text)
            {
                int cut = text.IndexOfAny(new[] { '?', '#' });
                head = cut < 0 ? text : text.Substring(0, cut);
                tail = cut < 0 ? "" : text.Substring(cut);
            }

            public Builder AppendPath(string newSegment)
            {
                head = head.TrimEnd('/') + "/" + System.Uri.EscapeDataString(newSegment);
                return this;
            }

            public Builder AppendQueryParameter(string key, string value)
            {
                string pair = System.Uri.EscapeDataString(key) + "=" + System.Uri.EscapeDataString(value ?? "");
                int hash = tail.IndexOf('#');
                string query = hash < 0 ? tail : tail.Substring(0, hash), fragment = hash < 0 ? "" : tail.Substring(hash);
                tail = (query.Length == 0 ? "?" + pair : query + "&" + pair) + fragment;
                return this;
            }

            public Uri Build() => new(head + tail);
        }
    }
}
