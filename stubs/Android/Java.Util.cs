// Stand-in for Java.Util of Mono.Android, over the .NET collections and calendar.
namespace Java.Util
{
    public abstract partial class Calendar : Java.Lang.Object
    {
    }
}
