// Stand-ins for the Org.* Java bindings of Mono.Android (Apache HTTP, JSON, W3C DOM, SAX) that the
// android-query binding names. It names their types only and calls none of their members; the
// stand-in Java VM has no such objects, so these are bare types.
using Android.Runtime;

namespace Org.Apache.Http
{
    public partial interface IHeader : IJavaObject { }

    public partial interface IHttpRequest : IJavaObject { }

    public sealed partial class HttpHost : Java.Lang.Object
    {
        private HttpHost() { }
    }
}

namespace Org.Apache.Http.Cookies
{
    public partial interface ICookie : IJavaObject { }
}

namespace Org.Apache.Http.Protocol
{
    public partial interface IHttpContext : IJavaObject { }
}

namespace Org.Apache.Http.Message
{
    public sealed partial class BasicHeader : Java.Lang.Object, IHeader
    {
        private BasicHeader() { }
    }
}

namespace Org.Apache.Http.Client
{
    public partial interface IHttpClient : IJavaObject { }
}

namespace Org.Apache.Http.Client.Methods
{
    public sealed partial class HttpGet : Java.Lang.Object, IHttpRequest
    {
        private HttpGet() { }
    }
}

namespace Org.Apache.Http.Client.Entity
{
    public sealed partial class UrlEncodedFormEntity : Java.Lang.Object
    {
        private UrlEncodedFormEntity() { }
    }
}

namespace Org.Apache.Http.Impl.Client
{
    public sealed partial class DefaultHttpClient : Java.Lang.Object, Org.Apache.Http.Client.IHttpClient
    {
        private DefaultHttpClient() { }
    }
}

namespace Org.Json
{
    public sealed partial class JSONObject : Java.Lang.Object
    {
        private JSONObject() { }
    }
}

namespace Org.W3c.Dom
{
    public partial interface IElement : IJavaObject { }
}

namespace Org.Xml.Sax
{
    public partial interface IXMLReader : IJavaObject { }
}
