// Stand-in for Android.Content of Mono.Android: contexts and intents.
namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
    }

    public partial class Intent : Java.Lang.Object
    {
        public Intent() { }

        public Intent(string action) => Action = action;

        public string Action { get; set; }
    }
}

namespace Android.Content.PM
{
    public partial class LauncherActivityInfo : Java.Lang.Object
    {
    }
}

