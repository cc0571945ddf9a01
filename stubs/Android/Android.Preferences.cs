// Stand-in for Android.Preferences of Mono.Android: the android-query binding imports the
// namespace and uses none of its types.
namespace Android.Preferences
{
    public static partial class PreferenceManager
    {
    }
}
