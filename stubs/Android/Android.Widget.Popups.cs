// Stand-in for the popups and composite widgets of Android.Widget (Mono.Android): PopupWindow (its
// content is a window of the device while it shows), SearchView (a query field raising the query
// listeners), VideoView and MediaController (playback state, nothing is played).
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Widget
{
    /// <summary>A floating window over the activity. While it shows, its content view is attached as a window of the device.</summary>
    public partial class PopupWindow : Java.Lang.Object
    {
        private static readonly List<PopupWindow> showing = new();
        private ViewRoot root;

        public PopupWindow() { }

        public PopupWindow(Context context) { }

        public PopupWindow(View contentView) : this(contentView, 0, 0) { }

        public PopupWindow(View contentView, int width, int height) : this(contentView, width, height, false) { }

        public PopupWindow(View contentView, int width, int height, bool focusable) => (ContentView, Width, Height, Focusable) = (contentView, width, height, focusable);

        protected PopupWindow(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The popups on the screen now, the latest last.</summary>
        public static IReadOnlyList<PopupWindow> Showing
        {
            get
            {
                lock (showing)
                {
                    return showing.ToList();
                }
            }
        }

        public View ContentView { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public bool Focusable { get; set; }

        public bool Touchable { get; set; } = true;

        public bool OutsideTouchable { get; set; }

        public int AnimationStyle { get; set; } = -1;

        public Drawable Background { get; set; }

        public void SetBackgroundDrawable(Drawable background) => Background = background;

        public bool IsShowing => root != null;

        /// <summary>Where the popup is on the screen.</summary>
        public int X { get; private set; }

        public int Y { get; private set; }

        public event EventHandler DismissEvent;

        public virtual void ShowAsDropDown(View anchor) => ShowAsDropDown(anchor, 0, 0);

        public virtual void ShowAsDropDown(View anchor, int xoff, int yoff)
        {
            int[] location = new int[2];
            anchor.GetLocationOnScreen(location);
            // The popup always goes below the anchor's bottom edge, moved by the offsets.
            // Android's showAsDropDown may shift the popup, or put it above the anchor, when it
            // would not fit on the screen.
            Show(location[0] + xoff, location[1] + anchor.Height + yoff);
        }

        /// <summary>
        /// The parent and the gravity are ignored here, and x and y are taken as the screen
        /// position. Android measures x and y from the edge or center that the gravity chooses.
        /// </summary>
        public virtual void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) => Show(x, y);

        private void Show(int x, int y)
        {
            if (IsShowing || ContentView == null)
            {
                return;
            }
            (X, Y) = (x, y);
            ContentView.LayoutParameters ??= new ViewGroup.LayoutParams(Width == 0 ? ViewGroup.LayoutParams.WrapContent : Width, Height == 0 ? ViewGroup.LayoutParams.WrapContent : Height);
            root = new ViewRoot(ContentView);
            root.Attach();
            lock (showing)
            {
                showing.Add(this);
            }
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }
            root.Detach();
            root = null;
            lock (showing)
            {
                showing.Remove(this);
            }
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A search field: the query is typed into its text field; changes and submits go to the query listeners.</summary>
    public partial class SearchView : LinearLayout
    {
        private readonly EditText queryText;
        private IOnQueryTextListener queryTextListener;

        public SearchView(Context context) : this(context, null) { }

        public SearchView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public SearchView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public SearchView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            queryText = new EditText(context) { Hint = LayoutAttrs.Text(context, attrs, "queryHint") };
            AddView(queryText, new LayoutParams(0, LayoutParams.WrapContent, 1));
            queryText.TextChanged += (s, e) => OnQueryTextChanged();
            queryText.EditorAction += (s, e) => e.Handled = Submit();
        }

        protected SearchView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Query => queryText.Text;

        public void SetQuery(string query, bool submit)
        {
            queryText.Text = query ?? "";
            if (submit && Query.Length > 0)
            {
                Submit();
            }
        }

        public void SetOnQueryTextListener(IOnQueryTextListener listener) => queryTextListener = listener;

        private void OnQueryTextChanged() => queryTextListener?.OnQueryTextChange(Query);

        private bool Submit() => queryTextListener?.OnQueryTextSubmit(Query) ?? false;

        public interface IOnQueryTextListener : IJavaObject
        {
            bool OnQueryTextChange(string newText);

            bool OnQueryTextSubmit(string query);
        }

        public partial class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText) => (Handled, NewText) = (handled, newText);

            public bool Handled { get; set; }

            public string NewText { get; }
        }
    }

    /// <summary>A video played by a MediaPlayer of the device: its file, playing or paused, completion. Nothing is decoded.</summary>
    public partial class VideoView : View
    {
        private Android.Media.MediaPlayer player;
        private Android.Media.MediaPlayer.IOnCompletionListener completionListener;

        public VideoView(Context context) : base(context) { }

        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public VideoView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public VideoView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected VideoView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool IsPlaying => player?.IsPlaying ?? false;

        /// <summary>Opens the video; one that cannot be opened does not play, as Android reports its error to the error listener only.</summary>
        public void SetVideoPath(string path)
        {
            StopPlayback();
            var opened = new Android.Media.MediaPlayer();
            try
            {
                // The player is prepared at once, on the calling thread. Android's VideoView calls
                // prepareAsync and goes on in its prepared callback.
                opened.SetDataSourceAsync(Context, Android.Net.Uri.Parse(path)).Wait();
                opened.Prepare();
            }
            catch (System.Exception e) when (e is IOException or AggregateException or Java.Lang.Exception)
            {
                opened.Release();
                return;
            }
            opened.SetOnCompletionListener(completionListener);
            player = opened;
        }

        public void SetOnCompletionListener(Android.Media.MediaPlayer.IOnCompletionListener listener)
        {
            completionListener = listener;
            player?.SetOnCompletionListener(listener);
        }

        /// <summary>The controller is anchored to this view's parent, as Android's VideoView does it.</summary>
        public void SetMediaController(MediaController controller) => controller?.SetAnchorView(Parent as View ?? this);

        public virtual void Start() => player?.Start();

        public virtual void Pause()
        {
            if (IsPlaying)
            {
                player.Pause();
            }
        }

        public void StopPlayback()
        {
            player?.Release();
            player = null;
        }
    }

    public partial class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context) { }

        public MediaController(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected MediaController(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View Anchor { get; private set; }

        public virtual void SetAnchorView(View view) => Anchor = view;
    }
}
