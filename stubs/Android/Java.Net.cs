// Stand-in for Java.Net, Java.Nio.Charset, Java.Security, Java.Interop and Javax.Crypto of
// Mono.Android: URL over HttpClient (the device reaches the host's network), and the types the
// binding and the app name from the other namespaces.
namespace Java.Net
{
    public partial class URL : Java.Lang.Object
    {
        private static readonly HttpClient Client = new();
        private readonly System.Uri uri;

        public URL(string spec)
        {
            if (!System.Uri.TryCreate(spec, UriKind.Absolute, out uri))
            {
                throw new MalformedURLException("no protocol: " + spec);
            }
        }

        public string Protocol => uri.Scheme;

        public string Host => uri.Host;

        public string Path => uri.AbsolutePath;

        public System.IO.Stream OpenStream()
        {
            if (uri.IsFile)
            {
                return System.IO.File.OpenRead(uri.LocalPath);
            }
            try
            {
                // Unlike Java, which streams the body as it arrives, this reads the whole response
                // into memory before returning. Any non-success status becomes a Java IOException
                // carrying HttpClient's message.
                var response = Client.GetAsync(uri).GetAwaiter().GetResult().EnsureSuccessStatusCode();
                var data = new MemoryStream();
                response.Content.ReadAsStream().CopyTo(data);
                data.Position = 0;
                return data;
            }
            catch (HttpRequestException e)
            {
                throw new Java.IO.IOException(e.Message);
            }
        }

        public override string ToString() => uri.OriginalString;
    }

    public partial class MalformedURLException : Java.IO.IOException
    {
        public MalformedURLException(string message) : base(message) { }
    }

    public partial class URISyntaxException : Java.Lang.Exception
    {
        public URISyntaxException(string input, string reason) : base(reason + ": " + input) { }
    }

    public abstract partial class URLConnection : Java.Lang.Object
    {
    }

    public abstract partial class HttpURLConnection : URLConnection
    {
    }
}

namespace Java.Nio.Charset
{
    public abstract partial class Charset : Java.Lang.Object
    {
    }
}

namespace Java.Security
{
    public abstract partial class MessageDigest : Java.Lang.Object
    {
    }
}

namespace Javax.Crypto
{
    public partial class Mac : Java.Lang.Object
    {
    }
}

namespace Java.Interop
{
    public static partial class JavaObjectExtensions
    {
    }
}

namespace Java.Util.Regex
{
    public sealed partial class Pattern : Java.Lang.Object
    {
    }
}
