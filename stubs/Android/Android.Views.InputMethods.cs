// Stand-in for Android.Views.InputMethods of Mono.Android: the soft keyboard (shown or hidden, no keys)
// and the editor actions of text fields.
using Android.OS;

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        Unspecified = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
        Previous = 7,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    /// <summary>The device's one soft keyboard.</summary>
    public sealed partial class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new();

        private InputMethodManager() { }

        /// <summary>Whether the soft keyboard is on the screen.</summary>
        public bool IsSoftInputShown { get; private set; }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            bool was = IsSoftInputShown;
            IsSoftInputShown = false;
            return was;
        }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            IsSoftInputShown = view != null && view.IsAttachedToWindow;
            return IsSoftInputShown;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsSoftInputShown = !IsSoftInputShown;
    }
}
