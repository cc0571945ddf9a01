// Stand-in for Android.Content of Mono.Android: contexts and intents.
namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
    }

    public class Intent : Java.Lang.Object
    {
        public Intent() { }

        public Intent(string action) => Action = action;

        public string Action { get; set; }
    }
}

namespace Android.Content.PM
{
    public class LauncherActivityInfo : Java.Lang.Object
    {
    }
}

