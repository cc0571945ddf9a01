// Stand-in for Android.Text (with .Method, .Format and .Util) of Mono.Android: text change events,
// spanned and editable text, ellipsizing, transformation methods and the device's time format.
namespace Android.Text
{
    public partial interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public partial interface IEditable : ISpanned
    {
    }

    public partial class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }

    public static partial class Html
    {
        public partial interface ITagHandler : Android.Runtime.IJavaObject
        {
            void HandleTag(bool opening, string tag, IEditable output, Org.Xml.Sax.IXMLReader xmlReader);
        }
    }

    public static partial class TextUtils
    {
        public sealed partial class TruncateAt : Java.Lang.Object
        {
            private readonly string name;

            private TruncateAt(string name) => this.name = name;

            public static TruncateAt Start { get; } = new TruncateAt("START");
            public static TruncateAt Middle { get; } = new TruncateAt("MIDDLE");
            public static TruncateAt End { get; } = new TruncateAt("END");
            public static TruncateAt Marquee { get; } = new TruncateAt("MARQUEE");

            public override string ToString() => name;
        }
    }
}

namespace Android.Text.Method
{
    public partial interface ITransformationMethod : Android.Runtime.IJavaObject
    {
        Java.Lang.ICharSequence GetTransformationFormatted(Java.Lang.ICharSequence source, Android.Views.View view);
    }

    /// <summary>Shows each character of the text as a dot, as a password field does.</summary>
    public partial class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();

        /// <summary>
        /// Builds a fixed string of dots from the source's length at call time, whereas Android's
        /// method returns a view of the source that follows later edits and may briefly show the
        /// last character typed.
        /// </summary>
        public Java.Lang.ICharSequence GetTransformationFormatted(Java.Lang.ICharSequence source, Android.Views.View view) => new Java.Lang.String(new string('\u2022', source?.Length() ?? 0));
    }
}

namespace Android.Text.Format
{
    public partial class DateFormat : Java.Lang.Object
    {
        public static bool Is24HourFormat(Android.Content.Context context) => StandIn.Device.Config.Use24HourFormat;
    }
}

namespace Android.Text.Util
{
    public static partial class Linkify
    {
    }
}

namespace StandIn
{
    public sealed partial class DeviceConfig
    {
        /// <summary>The user's time format setting (DateFormat.Is24HourFormat).</summary>
        public bool Use24HourFormat { get; set; }
    }
}
