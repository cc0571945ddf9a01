// Stand-in for Android.Views of Mono.Android: the view tree. State is kept, events and listeners are
// raised by the device's input, sizes come from layout params and the device's screen; nothing is drawn.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Java.Lang;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 0x40000000,
        AtMost = int.MinValue,
    }

    public enum SoundEffects
    {
        Click = 0,
        NavigationLeft = 1,
        NavigationUp = 2,
        NavigationRight = 3,
        NavigationDown = 4,
    }

    public enum ScrollbarPosition
    {
        Default = 0,
        Left = 1,
        Right = 2,
    }

    public enum TextAlignment
    {
        Inherit = 0,
        Gravity = 1,
        TextStart = 2,
        TextEnd = 3,
        Center = 4,
        ViewStart = 5,
        ViewEnd = 6,
    }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
    }

    public partial class View : Java.Lang.Object
    {
        public const int NoId = -1;
        private static int nextGeneratedId = 1;
        private static Handler uiHandler;
        internal static View focused;

        internal ViewGroup parent;
        internal ViewRoot root;
        private ViewStates visibility;
        private ViewGroup.LayoutParams layoutParams;
        private int left, top, right, bottom;
        internal bool enabled = true;
        private bool selected, activated, pressed, longPressed;
        private Java.Lang.Object tag;
        private Dictionary<int, Java.Lang.Object> keyedTags;

        public View(Context context) => Context = context;

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) => LayoutInflater.ApplyViewAttributes(this, attrs);

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }

        public Resources Resources => Context?.Resources;

        public virtual int Id { get; set; } = NoId;

        public virtual Java.Lang.Object Tag { get => tag; set => tag = value; }

        public Java.Lang.Object GetTag(int key) => keyedTags != null && keyedTags.TryGetValue(key, out var value) ? value : null;

        /// <summary>
        /// Any key is accepted in this stub. Android's setTag(int, Object) throws
        /// IllegalArgumentException for a key that is not an application resource id.
        /// </summary>
        public void SetTag(int key, Java.Lang.Object value) => (keyedTags ??= new())[key] = value;

        /// <summary>
        /// Starting from 1, the first call here returns 2, and ids keep growing without limit.
        /// Android returns 1 first and wraps back to 1 once the next id would pass 0x00FFFFFF.
        /// </summary>
        public static int GenerateViewId() => Interlocked.Increment(ref nextGeneratedId);

        public IViewParent Parent => parent;

        public View RootView
        {
            get
            {
                View view = this;
                while (view.parent != null)
                {
                    view = view.parent;
                }
                return view;
            }
        }

        public bool IsAttachedToWindow => root != null;

        public virtual ViewStates Visibility
        {
            get => visibility;
            set
            {
                if (visibility == value)
                {
                    return;
                }
                bool layoutChanges = visibility == ViewStates.Gone || value == ViewStates.Gone;
                visibility = value;
                if (value != ViewStates.Visible && IsFocused)
                {
                    ClearFocus();
                }
                // In this stub only this view gets OnVisibilityChanged. Android dispatches the
                // change through the whole subtree, so each descendant's OnVisibilityChanged also
                // runs, with this view as changedView.
                OnVisibilityChanged(this, value);
                if (layoutChanges)
                {
                    RequestLayout();
                }
            }
        }

        public bool IsShown
        {
            get
            {
                for (View view = this; view != null; view = view.parent)
                {
                    if (view.visibility != ViewStates.Visible)
                    {
                        return false;
                    }
                }
                return root != null;
            }
        }

        public virtual bool Enabled { get => enabled; set => enabled = value; }

        public virtual bool Selected
        {
            get => selected;
            set
            {
                selected = value;
                if (this is ViewGroup group)
                {
                    foreach (View child in group.children)
                    {
                        child.Selected = value;
                    }
                }
            }
        }

        public virtual bool Activated
        {
            get => activated;
            set
            {
                activated = value;
                if (this is ViewGroup group)
                {
                    foreach (View child in group.children)
                    {
                        child.Activated = value;
                    }
                }
            }
        }

        public virtual bool Pressed { get => pressed; set => pressed = value; }

        public virtual bool Focusable { get; set; }

        public virtual bool FocusableInTouchMode { get; set; }

        public virtual bool Clickable { get; set; }

        public virtual bool LongClickable { get; set; }

        public virtual float Alpha { get; set; } = 1f;

        public virtual float Rotation { get; set; }

        public virtual float ScaleX { get; set; } = 1f;

        public virtual float ScaleY { get; set; } = 1f;

        public virtual float TranslationX { get; set; }

        public virtual float TranslationY { get; set; }

        public float GetX() => left + TranslationX;

        public float GetY() => top + TranslationY;

        public void SetX(float x) => TranslationX = x - left;

        public void SetY(float y) => TranslationY = y - top;

        public int Left { get => left; set => SetFrame(value, top, right, bottom); }

        public int Top { get => top; set => SetFrame(left, value, right, bottom); }

        public int Right { get => right; set => SetFrame(left, top, value, bottom); }

        public int Bottom { get => bottom; set => SetFrame(left, top, right, value); }

        public int Width => right - left;

        public int Height => bottom - top;

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        /// <summary>
        /// Setting the minimum size here does not request a layout. Android's setMinimumWidth and
        /// setMinimumHeight call requestLayout.
        /// </summary>
        public int MinimumWidth { get; set; }

        public int MinimumHeight { get; set; }

        protected virtual int SuggestedMinimumWidth => System.Math.Max(MinimumWidth, Background?.IntrinsicWidth ?? 0);

        protected virtual int SuggestedMinimumHeight => System.Math.Max(MinimumHeight, Background?.IntrinsicHeight ?? 0);

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            if (PaddingLeft != left || PaddingTop != top || PaddingRight != right || PaddingBottom != bottom)
            {
                (PaddingLeft, PaddingTop, PaddingRight, PaddingBottom) = (left, top, right, bottom);
                RequestLayout();
            }
        }

        public virtual void SetPaddingRelative(int start, int top, int end, int bottom) => SetPadding(start, top, end, bottom);

        public virtual ViewGroup.LayoutParams LayoutParameters
        {
            get => layoutParams;
            set
            {
                layoutParams = value ?? throw new NullPointerException("Layout parameters cannot be null");
                RequestLayout();
            }
        }

        internal void SetLayoutParamsQuietly(ViewGroup.LayoutParams value) => layoutParams = value;

        public virtual Drawable Background { get; set; }

        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public virtual void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Context.Resources.GetDrawable(resid);

        [Obsolete]
        public void SetBackgroundDrawable(Drawable background) => Background = background;

        public string TooltipText { get; set; }

        public virtual TextAlignment TextAlignment { get; set; } = TextAlignment.Gravity;

        public virtual int NextFocusForwardId { get; set; } = NoId;

        public virtual ScrollbarPosition VerticalScrollbarPosition { get; set; }

        public virtual void RefreshDrawableState() => Invalidate();

        public virtual void BringToFront() => parent?.BringChildToFront(this);

        public string ContentDescription { get; set; }

        // Searching the tree
        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public View FindViewWithTag(Java.Lang.Object tag) => tag == null ? null : FindViewWithTagTraversal(tag);

        internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag) => tag.Equals(this.tag) ? this : null;

        // The UI thread
        private static Handler UiHandler => uiHandler ??= new Handler(Looper.MainLooper);

        /// <summary>
        /// The action goes straight to the main looper even while the view is detached. Android's
        /// View.post holds actions of a detached view in a queue and runs them only once the view
        /// is attached to a window.
        /// </summary>
        public bool Post(Action action) => UiHandler.Post(action);

        public bool Post(IRunnable action) => UiHandler.Post(action);

        public bool PostDelayed(Action action, long delayMillis) => UiHandler.PostDelayed(action, delayMillis);

        public bool PostDelayed(IRunnable action, long delayMillis) => UiHandler.PostDelayed(action, delayMillis);

        public bool RemoveCallbacks(Action action)
        {
            UiHandler.RemoveCallbacks(action);
            return true;
        }

        public bool RemoveCallbacks(IRunnable action)
        {
            UiHandler.RemoveCallbacks(action);
            return true;
        }

        public Handler Handler => root != null ? UiHandler : null;

        // Measure, layout and drawing. A traversal of the attached tree runs on the UI thread after a change.
        public virtual void RequestLayout()
        {
            LayoutRequested = true;
            if (parent != null)
            {
                parent.RequestLayout();
            }
            else
            {
                root?.Schedule();
            }
        }

        internal bool LayoutRequested { get; set; } = true;

        public virtual void Invalidate()
        {
            for (View v = this; v != null; v = v.parent)
            {
                v.Invalidated = true; // the window redraws what lies on the way to it
            }
            RootView.root?.Schedule();
        }

        internal bool Invalidated { get; set; } = true;

        /// <summary>
        /// This stub does not check that OnMeasure called SetMeasuredDimension. Android's measure
        /// throws IllegalStateException when an override forgets to, and also skips OnMeasure when
        /// the spec and layout flags are unchanged.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(GetDefaultSize(SuggestedMinimumWidth, widthMeasureSpec), GetDefaultSize(SuggestedMinimumHeight, heightMeasureSpec));

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) => (MeasuredWidth, MeasuredHeight) = (measuredWidth, measuredHeight);

        public static int GetDefaultSize(int size, int measureSpec) => MeasureSpec.GetMode(measureSpec) == MeasureSpecMode.Unspecified ? size : MeasureSpec.GetSize(measureSpec);

        public static int ResolveSize(int size, int measureSpec) => MeasureSpec.GetMode(measureSpec) switch
        {
            MeasureSpecMode.Exactly => MeasureSpec.GetSize(measureSpec),
            MeasureSpecMode.AtMost => System.Math.Min(size, MeasureSpec.GetSize(measureSpec)),
            _ => size,
        };

        public void Layout(int l, int t, int r, int b)
        {
            bool changed = SetFrame(l, t, r, b);
            // OnLayout runs on every call here. Android calls onLayout only when the frame changed
            // or a layout was requested.
            OnLayout(changed, l, t, r, b);
            LayoutRequested = false;
        }

        private bool SetFrame(int l, int t, int r, int b)
        {
            if (l == left && t == top && r == right && b == bottom)
            {
                return false;
            }
            int oldWidth = Width, oldHeight = Height;
            (left, top, right, bottom) = (l, t, r, b);
            if (oldWidth != Width || oldHeight != Height)
            {
                OnSizeChanged(Width, Height, oldWidth, oldHeight);
                Invalidated = true;
            }
            return true;
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }

        public virtual void Draw(Canvas canvas)
        {
            Background?.Draw(canvas);
            OnDraw(canvas);
            DispatchDraw(canvas);
        }

        protected virtual void OnDraw(Canvas canvas) { }

        protected virtual void DispatchDraw(Canvas canvas) { }

        /// <summary>
        /// This stub offsets the rect by the translation. Android's getDrawingRect offsets it by
        /// the view's scroll position (mScrollX, mScrollY) and ignores translation.
        /// </summary>
        public void GetDrawingRect(Rect outRect) => outRect.Set((int)TranslationX, (int)TranslationY, (int)TranslationX + Width, (int)TranslationY + Height);

        /// <summary>
        /// The sum covers each view's left/top plus translation up to the root. Android also
        /// subtracts each parent's scroll offset, applies scale and rotation, and adds the window's
        /// position on the screen, none of which this stub does.
        /// </summary>
        public void GetLocationOnScreen(int[] location)
        {
            float x = 0, y = 0;
            for (View view = this; view != null; view = view.parent)
            {
                x += view.GetX();
                y += view.GetY();
            }
            location[0] = (int)x;
            location[1] = (int)y;
        }

        // Window attachment and inflation
        internal void DispatchAttachedToWindow(ViewRoot viewRoot)
        {
            root = viewRoot;
            OnAttachedToWindow();
            if (this is ViewGroup group)
            {
                foreach (View child in group.children.ToArray())
                {
                    child.DispatchAttachedToWindow(viewRoot);
                }
            }
        }

        internal void DispatchDetachedFromWindow()
        {
            ClearFocus();
            if (this is ViewGroup group)
            {
                foreach (View child in group.children.ToArray())
                {
                    child.DispatchDetachedFromWindow();
                }
            }
            OnDetachedFromWindow();
            root = null;
        }

        protected virtual void OnAttachedToWindow() { }

        protected virtual void OnDetachedFromWindow() { }

        protected virtual void OnFinishInflate() { }

        internal void FinishInflate() => OnFinishInflate();

        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility) { }

        // Focus
        public bool IsFocused => focused == this;

        public virtual bool HasFocus => focused != null && (focused == this || (this is ViewGroup && focused.IsDescendantOf(this)));

        private bool IsDescendantOf(View ancestor)
        {
            for (View view = parent; view != null; view = view.parent)
            {
                if (view == ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        public bool RequestFocus() => RequestFocus(FocusSearchDirection.Down);

        public virtual bool RequestFocus(FocusSearchDirection direction)
        {
            // This stub does not check Enabled or touch mode, and it keeps one focused view shared
            // by all windows. Android's requestFocus refuses a disabled view, and refuses a view
            // without FocusableInTouchMode while in touch mode, and it tracks focus per window.
            if (!Focusable || visibility != ViewStates.Visible)
            {
                return this is ViewGroup group && group.children.Any(c => c.RequestFocus(direction));
            }
            if (focused != this)
            {
                View old = focused;
                focused = this;
                old?.OnFocusChanged(false, direction, null);
                OnFocusChanged(true, direction, null);
            }
            return true;
        }

        public virtual void ClearFocus()
        {
            if (focused == this)
            {
                focused = null;
                OnFocusChanged(false, FocusSearchDirection.Forward, null);
            }
        }

        protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            focusChange?.Invoke(this, new FocusChangeEventArgs(gainFocus));
        }

        // Listeners and events. As in Xamarin, setting a listener replaces the event's handlers and adding
        // a handler replaces the listener.
        private IOnClickListener clickListener;
        private EventHandler click;
        private IOnLongClickListener longClickListener;
        private EventHandler<LongClickEventArgs> longClick;
        private IOnTouchListener touchListener;
        private EventHandler<TouchEventArgs> touch;
        private EventHandler<DragEventArgs> drag;
        private EventHandler<HoverEventArgs> hover;
        private EventHandler<FocusChangeEventArgs> focusChange;
        private EventHandler<KeyEventArgs> keyPress;

        public event EventHandler Click { add { clickListener = null; click += value; Clickable = true; } remove => click -= value; }

        public event EventHandler<LongClickEventArgs> LongClick { add { longClickListener = null; longClick += value; LongClickable = true; } remove => longClick -= value; }

        public event EventHandler<TouchEventArgs> Touch { add { touchListener = null; touch += value; } remove => touch -= value; }

        public event EventHandler<DragEventArgs> Drag { add => drag += value; remove => drag -= value; }

        public event EventHandler<HoverEventArgs> Hover { add => hover += value; remove => hover -= value; }

        public event EventHandler<FocusChangeEventArgs> FocusChange { add => focusChange += value; remove => focusChange -= value; }

        public event EventHandler<KeyEventArgs> KeyPress { add => keyPress += value; remove => keyPress -= value; }

        public void SetOnClickListener(IOnClickListener l)
        {
            click = null;
            clickListener = l;
            Clickable |= l != null;
        }

        public void SetOnLongClickListener(IOnLongClickListener l)
        {
            longClick = null;
            longClickListener = l;
            LongClickable |= l != null;
        }

        public void SetOnTouchListener(IOnTouchListener l) => (touch, touchListener) = (null, l);

        public bool HasOnClickListeners => clickListener != null || click != null;

        public virtual bool PerformClick()
        {
            if (clickListener == null && click == null)
            {
                return false;
            }
            PlaySoundEffect(SoundEffects.Click);
            clickListener?.OnClick(this);
            click?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public virtual bool CallOnClick()
        {
            if (clickListener == null && click == null)
            {
                return false;
            }
            clickListener?.OnClick(this);
            click?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>The sound effects the view played (SoundEffects), the latest last; the device plays nothing.</summary>
        internal static readonly List<SoundEffects> PlayedSounds = new();

        public void PlaySoundEffect(SoundEffects soundConstant)
        {
            if (SoundEffectsEnabled && root != null)
            {
                PlayedSounds.Add(soundConstant);
            }
        }

        public bool SoundEffectsEnabled { get; set; } = true;

        public virtual bool PerformLongClick()
        {
            // When nothing handles the long click, this stub returns false. Android then tries to
            // show a tooltip or the context menu, and it performs haptic feedback on a handled
            // long click.
            bool handled = longClickListener?.OnLongClick(this) ?? false;
            if (longClick != null)
            {
                var args = new LongClickEventArgs(true);
                longClick(this, args);
                handled |= args.Handled;
            }
            return handled;
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (enabled && (touchListener != null || touch != null))
            {
                bool handled = touchListener?.OnTouch(this, e) ?? false;
                if (touch != null)
                {
                    var args = new TouchEventArgs(true, e);
                    touch(this, args);
                    handled |= args.Handled;
                }
                if (handled)
                {
                    return true;
                }
            }
            return OnTouchEvent(e);
        }

        /// <summary>Clicks on release, long-clicks when held for the long-press timeout.</summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            bool clickable = Clickable || LongClickable;
            if (!enabled || !clickable)
            {
                return clickable;
            }
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    Pressed = true;
                    longPressed = false;
                    if (LongClickable)
                    {
                        PostDelayed(CheckLongPress, ViewConfiguration.LongPressTimeout);
                    }
                    break;
                case MotionEventActions.Move:
                    // The press is cancelled as soon as the pointer leaves the exact bounds.
                    // Android allows the system's touch slop around the view before cancelling.
                    if (e.GetX() < 0 || e.GetY() < 0 || e.GetX() >= Width || e.GetY() >= Height)
                    {
                        CancelPress();
                    }
                    break;
                case MotionEventActions.Up:
                    if (Pressed)
                    {
                        CancelPress();
                        if (!longPressed)
                        {
                            // The click runs synchronously within the up event here. Android posts
                            // its click to the UI thread and performs it directly only if the post
                            // fails.
                            PerformClick();
                        }
                    }
                    break;
                case MotionEventActions.Cancel:
                    CancelPress();
                    break;
            }
            return true;
        }

        private void CheckLongPress()
        {
            if (Pressed)
            {
                longPressed = PerformLongClick();
            }
        }

        private void CancelPress()
        {
            Pressed = false;
            RemoveCallbacks(CheckLongPress);
        }

        /// <summary>Hover (and other pointer events that are not touches) from the device's mouse.</summary>
        public virtual bool DispatchGenericMotionEvent(MotionEvent e) =>
            e.ActionMasked is MotionEventActions.HoverEnter or MotionEventActions.HoverMove or MotionEventActions.HoverExit && DispatchHoverEvent(e);

        protected virtual bool DispatchHoverEvent(MotionEvent e)
        {
            if (enabled && hover != null)
            {
                var args = new HoverEventArgs(true, e);
                hover(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }
            return OnHoverEvent(e);
        }

        public virtual bool OnHoverEvent(MotionEvent e) => false;

        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (enabled && keyPress != null)
            {
                var args = new KeyEventArgs(true, e.KeyCode, e);
                keyPress(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }
            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            if (keyCode is Keycode.Enter or Keycode.DpadCenter && enabled && (Clickable || LongClickable))
            {
                return PerformClick();
            }
            return false;
        }

        // Drag and drop: the drag runs until the device drops it (StandIn.Drag).
        public bool StartDragAndDrop(ClipData data, DragShadowBuilder shadowBuilder, Java.Lang.Object myLocalState, int flags) =>
            root != null && StandIn.Drag.Start(this, data, myLocalState);

        public virtual bool DispatchDragEvent(DragEvent e)
        {
            if (enabled && drag != null)
            {
                var args = new DragEventArgs(true, e);
                drag(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }
            return OnDragEvent(e);
        }

        public virtual bool OnDragEvent(DragEvent e) => false;

        public partial class DragShadowBuilder : Java.Lang.Object
        {
            public DragShadowBuilder() { }

            public DragShadowBuilder(View view) => View = view;

            public View View { get; }

            public virtual void OnProvideShadowMetrics(Point outShadowSize, Point outShadowTouchPoint) { }

            public virtual void OnDrawShadow(Canvas canvas) { }
        }

        public static partial class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;

            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xC0000000));

            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
        }

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnLongClickListener : IJavaObject
        {
            bool OnLongClick(View v);
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public partial class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) => Handled = handled;

            public bool Handled { get; set; }
        }

        public partial class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) => (Handled, Event) = (handled, e);

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        public partial class HoverEventArgs : EventArgs
        {
            public HoverEventArgs(bool handled, MotionEvent e) => (Handled, Event) = (handled, e);

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        public partial class DragEventArgs : EventArgs
        {
            public DragEventArgs(bool handled, DragEvent e) => (Handled, Event) = (handled, e);

            public bool Handled { get; set; }

            public DragEvent Event { get; }
        }

        public partial class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) => (Handled, KeyCode, Event) = (handled, keyCode, e);

            public bool Handled { get; set; }

            public Keycode KeyCode { get; }

            public KeyEvent Event { get; }
        }

        public partial class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) => HasFocus = hasFocus;

            public bool HasFocus { get; }
        }
    }

    public abstract partial class ViewGroup : View, IViewParent
    {
        internal readonly List<View> children = new();
        private bool disallowIntercept;

        public ViewGroup(Context context) : base(context) { }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public int IndexOfChild(View child) => children.IndexOf(child);

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index) =>
            AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams() ?? throw new IllegalArgumentException("generateDefaultLayoutParams() cannot return null"));

        public virtual void AddView(View child, int width, int height)
        {
            var lp = GenerateDefaultLayoutParams();
            lp.Width = width;
            lp.Height = height;
            AddView(child, -1, lp);
        }

        public virtual void AddView(View child, ViewGroup.LayoutParams @params) => AddView(child, -1, @params);

        public virtual void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            if (child.parent != null)
            {
                throw new IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            if (!CheckLayoutParams(@params))
            {
                @params = GenerateLayoutParams(@params);
            }
            child.SetLayoutParamsQuietly(@params);
            children.Insert(index < 0 || index > children.Count ? children.Count : index, child);
            child.parent = this;
            OnViewAdded(child);
            if (root != null)
            {
                child.DispatchAttachedToWindow(root);
            }
            RequestLayout();
        }

        protected virtual bool CheckLayoutParams(ViewGroup.LayoutParams p) => p != null;

        protected virtual ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        protected virtual ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p;

        public virtual ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public virtual void OnViewAdded(View child) { }

        public virtual void RemoveView(View view)
        {
            int index = children.IndexOf(view);
            if (index >= 0)
            {
                RemoveViewAt(index);
            }
        }

        public virtual void RemoveViewAt(int index)
        {
            View child = children[index];
            if (child.root != null)
            {
                child.DispatchDetachedFromWindow();
            }
            children.RemoveAt(index);
            child.parent = null;
            RequestLayout();
        }

        public virtual void RemoveAllViews()
        {
            for (int i = children.Count - 1; i >= 0; i--)
            {
                RemoveViewAt(i);
            }
        }

        public virtual void BringChildToFront(View child)
        {
            if (children.Remove(child))
            {
                children.Add(child);
                RequestLayout();
                Invalidate();
            }
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
            {
                return this;
            }
            foreach (View child in children)
            {
                View found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
        {
            if (tag.Equals(Tag))
            {
                return this;
            }
            foreach (View child in children)
            {
                View found = child.FindViewWithTagTraversal(tag);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // Touch: the group may intercept; otherwise the topmost visible child under the point gets it first.
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
        {
            this.disallowIntercept = disallowIntercept;
            parent?.RequestDisallowInterceptTouchEvent(disallowIntercept);
        }

        private View touchTarget;

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            var action = e.ActionMasked;
            if (action == MotionEventActions.Down)
            {
                touchTarget = null;
                disallowIntercept = false;
            }
            bool intercepted = (action == MotionEventActions.Down || touchTarget != null) && !disallowIntercept && OnInterceptTouchEvent(e);
            if (intercepted && touchTarget != null)
            {
                using (var cancel = MotionEvent.Obtain(e, MotionEventActions.Cancel))
                {
                    DispatchToChild(touchTarget, cancel);
                }
                touchTarget = null;
                return true;
            }
            if (!intercepted)
            {
                if (action == MotionEventActions.Down)
                {
                    for (int i = children.Count - 1; i >= 0; i--)
                    {
                        View child = children[i];
                        if (child.Visibility == ViewStates.Visible && IsUnder(child, e.GetX(), e.GetY()) && DispatchToChild(child, e))
                        {
                            touchTarget = child;
                            return true;
                        }
                    }
                }
                else if (touchTarget != null)
                {
                    bool handled = DispatchToChild(touchTarget, e);
                    if (action is MotionEventActions.Up or MotionEventActions.Cancel)
                    {
                        touchTarget = null;
                    }
                    return handled;
                }
            }
            return base.DispatchTouchEvent(e);
        }

        private bool IsUnder(View child, float x, float y) =>
            x + ScrollX >= child.GetX() && x + ScrollX < child.GetX() + child.Width && y + ScrollY >= child.GetY() && y + ScrollY < child.GetY() + child.Height;

        private bool DispatchToChild(View child, MotionEvent e)
        {
            float dx = child.GetX() - ScrollX, dy = child.GetY() - ScrollY;
            e.OffsetLocation(-dx, -dy);
            try
            {
                return child.DispatchTouchEvent(e);
            }
            finally
            {
                e.OffsetLocation(dx, dy);
            }
        }

        public override bool DispatchGenericMotionEvent(MotionEvent e)
        {
            for (int i = children.Count - 1; i >= 0; i--)
            {
                View child = children[i];
                if (child.Visibility == ViewStates.Visible && IsUnder(child, e.GetX(), e.GetY()))
                {
                    float dx = child.GetX(), dy = child.GetY();
                    e.OffsetLocation(-dx, -dy);
                    bool handled = child.DispatchGenericMotionEvent(e);
                    e.OffsetLocation(dx, dy);
                    if (handled)
                    {
                        return true;
                    }
                }
            }
            return base.DispatchGenericMotionEvent(e);
        }

        public override bool DispatchKeyEvent(KeyEvent e)
        {
            View target = focused != null && focused != this && focused.IsDescendantOfGroup(this) ? focused : null;
            return target != null ? target.DispatchKeyEvent(e) : base.DispatchKeyEvent(e);
        }

        protected override void DispatchDraw(Canvas canvas)
        {
            foreach (View child in children.ToArray())
            {
                if (child.Visibility == ViewStates.Visible)
                {
                    child.Draw(canvas);
                }
            }
        }

        protected abstract override void OnLayout(bool changed, int l, int t, int r, int b);

        // Measuring children, as Android does it.
        public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
        {
            var specMode = MeasureSpec.GetMode(spec);
            int size = System.Math.Max(0, MeasureSpec.GetSize(spec) - padding);
            if (childDimension >= 0)
            {
                return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            }
            if (childDimension == LayoutParams.MatchParent)
            {
                // An unspecified parent spec gives the child size 0 in this stub. Android, unless
                // the app targets an old platform level, passes the parent's remaining size along
                // with the unspecified mode.
                return specMode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, specMode);
            }
            return specMode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.AtMost);
        }

        protected virtual void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
            var lp = child.LayoutParameters;
            var m = lp as MarginLayoutParams;
            child.Measure(GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0) + widthUsed, lp.Width),
                GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0) + heightUsed, lp.Height));
        }

        /// <summary>
        /// Measures the children and itself the way a FrameLayout does: children over each other,
        /// the group as large as its largest child (with margins and padding) within the spec.
        /// For the stand-in layouts whose own rules (rows, relative rules) are not modelled.
        /// </summary>
        internal void MeasureAsFrame(int widthMeasureSpec, int heightMeasureSpec)
        {
            int maxWidth = 0, maxHeight = 0;
            foreach (View child in children)
            {
                if (child.Visibility == ViewStates.Gone)
                {
                    continue;
                }
                MeasureChildWithMargins(child, widthMeasureSpec, 0, heightMeasureSpec, 0);
                var m = child.LayoutParameters as MarginLayoutParams;
                maxWidth = System.Math.Max(maxWidth, child.MeasuredWidth + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0));
                maxHeight = System.Math.Max(maxHeight, child.MeasuredHeight + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0));
            }
            maxWidth = System.Math.Max(maxWidth + PaddingLeft + PaddingRight, SuggestedMinimumWidth);
            maxHeight = System.Math.Max(maxHeight + PaddingTop + PaddingBottom, SuggestedMinimumHeight);
            SetMeasuredDimension(ResolveSize(maxWidth, widthMeasureSpec), ResolveSize(maxHeight, heightMeasureSpec));
        }

        /// <summary>Places each child at the group's padding plus its margins, at its measured size.</summary>
        internal void LayoutAsFrame()
        {
            foreach (View child in children)
            {
                if (child.Visibility == ViewStates.Gone)
                {
                    continue;
                }
                var m = child.LayoutParameters as MarginLayoutParams;
                int l = PaddingLeft + (m?.LeftMargin ?? 0), t = PaddingTop + (m?.TopMargin ?? 0);
                child.Layout(l, t, l + child.MeasuredWidth, t + child.MeasuredHeight);
            }
        }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public int Width;
            public int Height;

            public LayoutParams(int width, int height) => (Width, Height) = (width, height);

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }

            /// <summary>
            /// A missing layout_width or layout_height becomes wrap_content in this stub, through
            /// the default of LayoutInflater.Dimension. Android's constructor throws instead,
            /// asking for the attribute to be supplied.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) => (Width, Height) = (LayoutInflater.Dimension(c, attrs, "layout_width"), LayoutInflater.Dimension(c, attrs, "layout_height"));

            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public int LeftMargin;
            public int TopMargin;
            public int RightMargin;
            public int BottomMargin;

            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m)
                {
                    SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
                }
            }

            public MarginLayoutParams(MarginLayoutParams source) : this((LayoutParams)source) { }

            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                int all = LayoutInflater.Dimension(c, attrs, "layout_margin", int.MinValue);
                int Margin(string name, string relative) => all != int.MinValue ? all : LayoutInflater.Dimension(c, attrs, relative, LayoutInflater.Dimension(c, attrs, name, 0));
                int horizontal = LayoutInflater.Dimension(c, attrs, "layout_marginHorizontal", int.MinValue);
                int vertical = LayoutInflater.Dimension(c, attrs, "layout_marginVertical", int.MinValue);
                SetMargins(horizontal != int.MinValue && all == int.MinValue ? horizontal : Margin("layout_marginLeft", "layout_marginStart"),
                    vertical != int.MinValue && all == int.MinValue ? vertical : Margin("layout_marginTop", "layout_marginTop"),
                    horizontal != int.MinValue && all == int.MinValue ? horizontal : Margin("layout_marginRight", "layout_marginEnd"),
                    vertical != int.MinValue && all == int.MinValue ? vertical : Margin("layout_marginBottom", "layout_marginBottom"));
            }

            protected MarginLayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            /// <summary>
            /// Start and end alias left and right in this stub. Android keeps separate start and
            /// end margins and resolves them against the layout direction, so they differ in
            /// right-to-left layouts.
            /// </summary>
            public int MarginStart { get => LeftMargin; set => LeftMargin = value; }

            public int MarginEnd { get => RightMargin; set => RightMargin = value; }

            public void SetMargins(int left, int top, int right, int bottom) => (LeftMargin, TopMargin, RightMargin, BottomMargin) = (left, top, right, bottom);
        }
    }

    internal static class ViewGroupExtensions
    {
        public static bool IsDescendantOfGroup(this View view, ViewGroup group)
        {
            for (IViewParent p = view.Parent; p != null; p = p.Parent)
            {
                if (p == group)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// The root of an attached view tree (a window's decor): runs the measure/layout traversal and
    /// the draw pass on the UI thread after changes, with the device's screen as the window's size.
    /// </summary>
    internal sealed class ViewRoot
    {
        private readonly View view;
        private bool scheduled;

        public ViewRoot(View view, int width = -1, int height = -1) => (this.view, Width, Height) = (view, width, height);

        public int Width { get; set; }

        public int Height { get; set; }

        private static readonly List<ViewRoot> attached = new();

        public View View => view;

        public void Attach()
        {
            attached.Add(this);
            view.DispatchAttachedToWindow(this);
            Schedule();
        }

        public void Detach()
        {
            attached.Remove(this);
            view.DispatchDetachedFromWindow();
        }

        /// <summary>Every view of every attached window, parents before their children.</summary>
        public static IEnumerable<View> AttachedViews()
        {
            var stack = new Stack<View>(attached.Select(r => r.view).Reverse());
            while (stack.Count > 0)
            {
                View v = stack.Pop();
                yield return v;
                if (v is ViewGroup g)
                {
                    for (int i = g.children.Count - 1; i >= 0; i--)
                    {
                        stack.Push(g.children[i]);
                    }
                }
            }
        }

        public void Schedule()
        {
            if (!scheduled)
            {
                scheduled = true;
                new Handler(Looper.MainLooper).Post(Traverse);
            }
        }

        public void Traverse()
        {
            scheduled = false;
            if (view.root != this)
            {
                return;
            }
            int w = Width >= 0 ? Width : StandIn.Device.Config.ScreenWidth;
            int h = Height >= 0 ? Height : StandIn.Device.Config.ScreenHeight;
            if (view.LayoutRequested)
            {
                var lp = view.LayoutParameters;
                view.Measure(ViewGroup.GetChildMeasureSpec(View.MeasureSpec.MakeMeasureSpec(w, MeasureSpecMode.Exactly), 0, lp?.Width ?? ViewGroup.LayoutParams.MatchParent),
                    ViewGroup.GetChildMeasureSpec(View.MeasureSpec.MakeMeasureSpec(h, MeasureSpecMode.Exactly), 0, lp?.Height ?? ViewGroup.LayoutParams.MatchParent));
                view.Layout(0, 0, view.MeasuredWidth, view.MeasuredHeight);
                ClearLayoutRequests(view);
            }
            if (view.Invalidated && view.Visibility == ViewStates.Visible)
            {
                ClearInvalidated(view);
                view.Draw(new Canvas(view.Width, view.Height));
            }
        }

        private static void ClearLayoutRequests(View v)
        {
            v.LayoutRequested = false;
            if (v is ViewGroup g)
            {
                g.children.ForEach(ClearLayoutRequests);
            }
        }

        private static void ClearInvalidated(View v)
        {
            v.Invalidated = false;
            if (v is ViewGroup g)
            {
                g.children.ForEach(ClearInvalidated);
            }
        }
    }
}
