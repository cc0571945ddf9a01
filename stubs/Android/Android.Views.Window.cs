// Stand-in for the window part of Android.Views of Mono.Android: an activity's or dialog's window
// with its decor view (the root of the attached view tree), the window manager and the system bars.
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views.InputMethods;

namespace Android.Views
{
    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LowProfile = 1,
        HideNavigation = 2,
        Fullscreen = 4,
        LayoutStable = 256,
        LayoutHideNavigation = 512,
        LayoutFullscreen = 1024,
        Immersive = 2048,
        ImmersiveSticky = 4096,
    }

    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1,
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        AdjustResize = 16,
        AdjustPan = 32,
        AdjustNothing = 48,
    }

    public enum WindowInsetsControllerBehavior
    {
        Default = 1,
        ShowTransientBarsBySwipe = 2,
    }

    public partial class WindowInsets : Java.Lang.Object
    {
        public static partial class Type
        {
            public static int StatusBars() => 1;

            public static int NavigationBars() => 2;
        }
    }

    public interface IWindowInsetsController : IJavaObject
    {
        int SystemBarsBehavior { get; set; }

        void Hide(int types);

        void Show(int types);
    }

    /// <summary>
    /// This interface has no members in this stub, unlike Android's window manager, which adds,
    /// updates and removes views in windows of their own and gives the default display.
    /// </summary>
    public interface IWindowManager : IJavaObject
    {
    }

    public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
    }

    public partial class View
    {
        private StatusBarVisibility systemUiVisibility;

        public StatusBarVisibility SystemUiVisibility
        {
            get => systemUiVisibility;
            set
            {
                systemUiVisibility = value;
                if (RootView is Window.WindowDecorView decor)
                {
                    decor.Window.ApplySystemUiFlags((SystemUiFlags)(int)value);
                }
            }
        }

        public IWindowInsetsController WindowInsetsController => (RootView as Window.WindowDecorView)?.Window.InsetsController;

        public Android.OS.IBinder WindowToken => (RootView as Window.WindowDecorView)?.Window.Token;
    }

    /// <summary>A window of the device: its decor holds the content view and is attached while the window is shown.</summary>
    public partial class Window : Java.Lang.Object
    {
        private ViewRoot viewRoot;

        internal Window(Context context)
        {
            Context = context;
            Decor = new WindowDecorView(context, this);
        }

        public Context Context { get; }

        public View DecorView => Decor;

        internal WindowDecorView Decor { get; }

        internal Android.OS.IBinder Token { get; } = new Android.OS.Binder();

        internal InsetsControllerImpl InsetsController { get; } = new InsetsControllerImpl();

        /// <summary>The system bars (WindowInsets.Type) that the window hides.</summary>
        public int HiddenSystemBars => InsetsController.Hidden;

        public bool IsShown => viewRoot != null;

        public void SetContentView(View view) => SetContentView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

        public void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            // The content view becomes a direct child of the decor in this stub, while Android's
            // window puts it inside a content frame within the decor (the view with
            // android.R.id.content), so its parent differs.
            Decor.RemoveAllViews();
            Decor.AddView(view, @params);
        }

        public void SetContentView(int layoutResID)
        {
            Decor.RemoveAllViews();
            new LayoutInflater(Context).Inflate(layoutResID, Decor, true);
        }

        public View FindViewById(int id) => Decor.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => Decor.FindViewById<T>(id);

        public View CurrentFocus => View.focused != null && View.focused.RootView == Decor ? View.focused : null;

        /// <summary>Shows the window: its decor is attached (OnAttachedToWindow) and laid out on the UI thread.</summary>
        internal void Show()
        {
            if (viewRoot == null)
            {
                viewRoot = new ViewRoot(Decor);
                viewRoot.Attach();
            }
        }

        /// <summary>Removes the window from the screen: its views are detached.</summary>
        internal void Hide()
        {
            viewRoot?.Detach();
            viewRoot = null;
        }

        internal void ApplySystemUiFlags(SystemUiFlags flags)
        {
            int hide = ((flags & SystemUiFlags.Fullscreen) != 0 ? WindowInsets.Type.StatusBars() : 0) | ((flags & SystemUiFlags.HideNavigation) != 0 ? WindowInsets.Type.NavigationBars() : 0);
            InsetsController.Show(~hide & 3);
            InsetsController.Hide(hide);
        }

        internal sealed class InsetsControllerImpl : Java.Lang.Object, IWindowInsetsController
        {
            public int Hidden { get; private set; }

            public int SystemBarsBehavior { get; set; } = (int)WindowInsetsControllerBehavior.Default;

            public void Hide(int types) => Hidden |= types;

            public void Show(int types) => Hidden &= ~types;
        }

        /// <summary>The root of a window's view tree; it lays out its content as a FrameLayout does.</summary>
        internal sealed class WindowDecorView : ViewGroup
        {
            public WindowDecorView(Context context, Window window) : base(context) => Window = window;

            public Window Window { get; }

            protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new MarginLayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);

            public override ViewGroup.LayoutParams GenerateLayoutParams(Android.Util.IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);

            protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => MeasureAsFrame(widthMeasureSpec, heightMeasureSpec);

            protected override void OnLayout(bool changed, int l, int t, int r, int b) => LayoutAsFrame();
        }
    }

    internal sealed partial class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
    }

    /// <summary>Registers the view system's services with the device.</summary>
    internal static class ViewServices
    {
        [ModuleInitializer]
        internal static void Register()
        {
            StandIn.Device.Services[Context.LayoutInflaterService] = c => new LayoutInflater(c);
            StandIn.Device.Services[Context.WindowService] = _ => new WindowManagerImpl();
            StandIn.Device.Services[Context.InputMethodService] = _ => InputMethodManager.Instance;
        }
    }
}
