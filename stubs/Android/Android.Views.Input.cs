// Stand-in for the input part of Android.Views of Mono.Android: motion, key and drag events with
// their enums, gravity, and the drag-and-drop session that the device's input drops.
using Android.Content;
using Android.Views;

namespace Android.Views
{
    [Flags]
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4,
        PointerDown = 5,
        PointerUp = 6,
        HoverMove = 7,
        Scroll = 8,
        HoverEnter = 9,
        HoverExit = 10,
        ButtonPress = 11,
        ButtonRelease = 12,
        Mask = 255,
        PointerIdShift = 8,
        PointerIdMask = 65280,
    }

    [Flags]
    public enum MotionEventButtonState
    {
        Primary = 1,
        Secondary = 2,
    }

    [Flags]
    public enum Edge
    {
        Top = 1,
        Bottom = 2,
        Left = 4,
        Right = 8,
    }

    [Flags]
    public enum MotionEventFlags
    {
        WindowIsObscured = 1,
    }

    [Flags]
    public enum MetaKeyStates
    {
        None = 0,
        ShiftOn = 1,
        AltOn = 2,
        CtrlOn = 4096,
    }

    public enum InputSourceType
    {
        Unknown = 0,
        Keyboard = 257,
        Dpad = 513,
        Gamepad = 1025,
        Touchscreen = 4098,
        Mouse = 8194,
        Joystick = 16777232,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
        Multiple = 2,
    }

    public enum Keycode
    {
        Unknown = 0,
        Home = 3,
        Back = 4,
        DpadUp = 19,
        DpadDown = 20,
        DpadLeft = 21,
        DpadRight = 22,
        DpadCenter = 23,
        A = 29, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        AltLeft = 57,
        AltRight = 58,
        ShiftLeft = 59,
        ShiftRight = 60,
        Tab = 61,
        Space = 62,
        Enter = 66,
        Del = 67,
        Menu = 82,
        ButtonA = 96,
        ButtonB = 97,
        ButtonX = 99,
        ButtonY = 100,
        ButtonL1 = 102,
        ButtonR1 = 103,
        ButtonL2 = 104,
        ButtonR2 = 105,
        ButtonThumbl = 106,
        ButtonThumbr = 107,
        Escape = 111,
        CtrlLeft = 113,
        CtrlRight = 114,
    }

    public enum DragAction
    {
        Started = 1,
        Location = 2,
        Drop = 3,
        Ended = 4,
        Entered = 5,
        Exited = 6,
    }

    public enum FocusSearchDirection
    {
        Backward = 1,
        Forward = 2,
        Left = 17,
        Up = 33,
        Right = 66,
        Down = 130,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        FillHorizontal = 7,
        CenterVertical = 16,
        Center = 17,
        Top = 48,
        Bottom = 80,
        FillVertical = 112,
        Fill = 119,
        Start = 8388611,
        End = 8388613,
    }

    /// <summary>A touch: one pointer, or several (a pinch); pointer 0 is the one GetX/GetY and RawX/RawY read.</summary>
    public sealed partial class MotionEvent : Java.Lang.Object
    {
        private int[] ids = { 0 };
        private float[] xs = { 0 }, ys = { 0 };

        private MotionEvent() { }

        public MotionEventActions Action { get; set; }

        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;

        public int ActionIndex => ((int)Action & (int)MotionEventActions.PointerIdMask) >> (int)MotionEventActions.PointerIdShift;

        public long DownTime { get; private set; }

        public long EventTime { get; private set; }

        public MetaKeyStates MetaState { get; private set; }

        public int PointerCount => ids.Length;

        /// <summary>Where the touch is on the screen; GetX/GetY are relative to the view receiving it.</summary>
        public float RawX { get; private set; }

        public float RawY { get; private set; }

        public float GetX() => xs[0];

        public float GetY() => ys[0];

        public float GetX(int pointerIndex) => xs[pointerIndex];

        public float GetY(int pointerIndex) => ys[pointerIndex];

        public int GetPointerId(int pointerIndex) => ids[pointerIndex];

        public int FindPointerIndex(int pointerId) => Array.IndexOf(ids, pointerId);

        public void OffsetLocation(float deltaX, float deltaY)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                xs[i] += deltaX;
                ys[i] += deltaY;
            }
        }

        public void SetLocation(float x, float y) => OffsetLocation(x - xs[0], y - ys[0]);

        /// <summary>
        /// Does nothing in this stub. On Android, Recycle returns the event to a pool of events for
        /// reuse.
        /// </summary>
        public void Recycle() { }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState) =>
            new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, xs = new[] { x }, ys = new[] { y }, RawX = x, RawY = y, MetaState = metaState };

        /// <summary>A touch of several pointers, their ids and their places (in the receiving view's coordinates, as on the screen).</summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, int pointerCount, PointerProperties[] pointerProperties, PointerCoords[] pointerCoords,
            MetaKeyStates metaState, MotionEventButtonState buttonState, float xPrecision, float yPrecision, int deviceId, Edge edgeFlags, InputSourceType source, MotionEventFlags flags) =>
            new MotionEvent
            {
                DownTime = downTime, EventTime = eventTime, Action = action, MetaState = metaState,
                ids = pointerProperties.Take(pointerCount).Select(p => p.Id).ToArray(),
                xs = pointerCoords.Take(pointerCount).Select(c => c.X).ToArray(),
                ys = pointerCoords.Take(pointerCount).Select(c => c.Y).ToArray(),
                RawX = pointerCoords[0].X, RawY = pointerCoords[0].Y,
            };

        public static MotionEvent Obtain(MotionEvent other)
        {
            var e = (MotionEvent)other.MemberwiseClone();
            (e.ids, e.xs, e.ys) = ((int[])other.ids.Clone(), (float[])other.xs.Clone(), (float[])other.ys.Clone());
            return e;
        }

        internal static MotionEvent Obtain(MotionEvent other, MotionEventActions action)
        {
            MotionEvent e = Obtain(other);
            e.Action = action;
            return e;
        }

        public sealed partial class PointerProperties : Java.Lang.Object
        {
            public int Id { get; set; }

            public int ToolType { get; set; }
        }

        public sealed partial class PointerCoords : Java.Lang.Object
        {
            public float X { get; set; }

            public float Y { get; set; }
        }
    }

    public partial class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) : this(Environment.TickCount64, Environment.TickCount64, action, code, 0, MetaKeyStates.None) { }

        public KeyEvent(long downTime, long eventTime, KeyEventActions action, Keycode code, int repeat, MetaKeyStates metaState) =>
            (DownTime, EventTime, Action, KeyCode, RepeatCount, MetaState) = (downTime, eventTime, action, code, repeat, metaState);

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }

        public int RepeatCount { get; }

        public MetaKeyStates MetaState { get; }

        public long DownTime { get; }

        public long EventTime { get; }

        /// <summary>The device the key came from; the device's input sets it (Android leaves it unknown for made events).</summary>
        public InputSourceType Source { get; set; }

        public bool IsCtrlPressed => (MetaState & MetaKeyStates.CtrlOn) != 0;

        public bool IsShiftPressed => (MetaState & MetaKeyStates.ShiftOn) != 0;

        public bool IsAltPressed => (MetaState & MetaKeyStates.AltOn) != 0;
    }

    public partial class DragEvent : Java.Lang.Object
    {
        private readonly float x, y;

        internal DragEvent(DragAction action, float x, float y, ClipData clipData, Java.Lang.Object localState, bool result) =>
            (Action, this.x, this.y, ClipData, LocalState, Result) = (action, x, y, clipData, localState, result);

        public DragAction Action { get; }

        public ClipData ClipData { get; }

        public ClipDescription ClipDescription => Action == DragAction.Ended ? null : ClipData?.Description;

        public Java.Lang.Object LocalState { get; }

        public bool Result { get; }

        public float GetX() => x;

        public float GetY() => y;
    }

    public partial class ViewConfiguration : Java.Lang.Object
    {
        public static int LongPressTimeout => 400;

        public static int TapTimeout => 100;

        public static int DoubleTapTimeout => 300;

        private float density;

        public static ViewConfiguration Get(Android.Content.Context context) => new ViewConfiguration { density = context.Resources.DisplayMetrics.Density };

        // Android's touch slop, 8 dp
        public int ScaledTouchSlop => (int)(8 * density + 0.5f);
    }
}

namespace StandIn
{
    /// <summary>
    /// The drag and drop in progress. StartDragAndDrop begins it (every attached view hears
    /// DragAction.Started); the device's input ends it by dropping on a view or by cancelling.
    /// </summary>
    public static partial class Drag
    {
        private static List<View> listeners;
        private static ClipData data;
        private static Java.Lang.Object localState;

        public static bool IsActive => listeners != null;

        public static View Source { get; private set; }

        /// <summary>Whether the view answered the drag's Started event (it hears the rest of the drag).</summary>
        public static bool Accepts(View view) => IsActive && listeners.Contains(view);

        internal static bool Start(View source, ClipData clipData, Java.Lang.Object state)
        {
            if (IsActive)
            {
                return false;
            }
            (Source, data, localState, listeners) = (source, clipData, state, new List<View>());
            var started = new DragEvent(DragAction.Started, 0, 0, clipData, state, false);
            foreach (View view in ViewRoot.AttachedViews().ToList())
            {
                if (view.Visibility == ViewStates.Visible && view.DispatchDragEvent(started))
                {
                    listeners.Add(view);
                }
            }
            return true;
        }

        /// <summary>
        /// Drops on <paramref name="target"/> at (x, y) in its coordinates: it hears Entered, Location and
        /// Drop if it accepted the drag; then every view that accepted it hears Ended. The drop's result.
        /// </summary>
        public static bool Drop(View target, float x, float y)
        {
            if (!IsActive)
            {
                return false;
            }
            bool result = false;
            if (target != null && listeners.Contains(target))
            {
                target.DispatchDragEvent(new DragEvent(DragAction.Entered, x, y, null, localState, false));
                target.DispatchDragEvent(new DragEvent(DragAction.Location, x, y, null, localState, false));
                result = target.DispatchDragEvent(new DragEvent(DragAction.Drop, x, y, data, localState, false));
            }
            End(result);
            return result;
        }

        /// <summary>Releases the drag where no view accepts it.</summary>
        public static void Cancel() => End(false);

        private static void End(bool result)
        {
            if (!IsActive)
            {
                return;
            }
            List<View> heard = listeners;
            listeners = null;
            Source = null;
            var ended = new DragEvent(DragAction.Ended, 0, 0, null, localState, result);
            foreach (View view in heard)
            {
                view.DispatchDragEvent(ended);
            }
        }
    }
}

namespace Android.Views
{
    /// <summary>Detects two-finger scaling: the span between the pointers, and its ratio to the span the listener last took.</summary>
    public partial class ScaleGestureDetector : Java.Lang.Object
    {
        private readonly IOnScaleGestureListener listener;
        private float previousSpan, currentSpan;

        public ScaleGestureDetector(Context context, IOnScaleGestureListener listener) => this.listener = listener;

        public bool IsInProgress { get; private set; }

        public float ScaleFactor => previousSpan > 0 ? currentSpan / previousSpan : 1f;

        public float CurrentSpan => currentSpan;

        public float PreviousSpan => previousSpan;

        public float FocusX { get; private set; }

        public float FocusY { get; private set; }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            var action = e.ActionMasked;
            // the pointers still down: a pointer going up counts no more
            var pointers = Enumerable.Range(0, e.PointerCount).Where(i => !(action is MotionEventActions.PointerUp or MotionEventActions.Up && i == e.ActionIndex)).ToList();
            if (pointers.Count > 0)
            {
                (FocusX, FocusY) = (pointers.Average(i => e.GetX(i)), pointers.Average(i => e.GetY(i)));
            }
            if (IsInProgress && (pointers.Count < 2 || action is MotionEventActions.Up or MotionEventActions.Cancel or MotionEventActions.PointerDown))
            {
                IsInProgress = false;
                listener.OnScaleEnd(this);
            }
            if (pointers.Count < 2 || action == MotionEventActions.Cancel)
            {
                return true;
            }
            float spanX = 2 * pointers.Average(i => Math.Abs(e.GetX(i) - FocusX)), spanY = 2 * pointers.Average(i => Math.Abs(e.GetY(i) - FocusY));
            currentSpan = (float)Math.Sqrt(spanX * spanX + spanY * spanY);
            // With two or more pointers down, this stub starts a gesture at once, at whatever span
            // they have. Android's detector first waits for a minimum span and for the span to
            // change by more than its slop before it calls OnScaleBegin.
            if (!IsInProgress)
            {
                previousSpan = currentSpan;
                IsInProgress = listener.OnScaleBegin(this);
            }
            else if (action == MotionEventActions.Move && listener.OnScale(this))
            {
                previousSpan = currentSpan;
            }
            return true;
        }

        public interface IOnScaleGestureListener : Android.Runtime.IJavaObject
        {
            bool OnScale(ScaleGestureDetector detector);

            bool OnScaleBegin(ScaleGestureDetector detector);

            void OnScaleEnd(ScaleGestureDetector detector);
        }

        public partial class SimpleOnScaleGestureListener : Java.Lang.Object, IOnScaleGestureListener
        {
            public virtual bool OnScale(ScaleGestureDetector detector) => false;

            public virtual bool OnScaleBegin(ScaleGestureDetector detector) => true;

            public virtual void OnScaleEnd(ScaleGestureDetector detector) { }
        }
    }
}
