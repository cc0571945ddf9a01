// Stand-in for Android.Views of Mono.Android: the view tree. State is kept; nothing is drawn.
namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
    }

    public abstract partial class ViewGroup : View
    {
    }
}
