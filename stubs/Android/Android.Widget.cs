// Stand-in for Android.Widget of Mono.Android: the framework's widgets. Text, checked state, progress,
// images and the listeners are kept and raised; nothing is drawn. Layouts, adapter views and popups are
// in the Android.Widget.*.cs files beside this one.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using StandIn;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public enum LayoutRules
    {
        LeftOf = 0,
        RightOf = 1,
        Above = 2,
        Below = 3,
        AlignBaseline = 4,
        AlignLeft = 5,
        AlignTop = 6,
        AlignRight = 7,
        AlignBottom = 8,
        AlignParentLeft = 9,
        AlignParentTop = 10,
        AlignParentRight = 11,
        AlignParentBottom = 12,
        CenterInParent = 13,
        CenterHorizontal = 14,
        CenterVertical = 15,
        StartOf = 16,
        EndOf = 17,
        AlignStart = 18,
        AlignEnd = 19,
        AlignParentStart = 20,
        AlignParentEnd = 21,
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    /// <summary>A view hierarchy of another process (a notification's or a widget's): a layout of a package.</summary>
    public partial class RemoteViews : Java.Lang.Object
    {
        public RemoteViews(string packageName, int layoutId) => (Package, LayoutId) = (packageName, layoutId);

        public string Package { get; }

        public int LayoutId { get; }

        /// <summary>Inflates the layout; the device holds the layouts of the app's own package only.</summary>
        public View Apply(Context context, ViewGroup parent) => Package == context.PackageName
            ? LayoutInflater.From(context).Inflate(LayoutId, parent, false)
            : throw new Android.Content.Res.Resources.NotFoundException($"Resource ID #0x{LayoutId:x} of package {Package}");
    }

    public partial class TextView : View
    {
        private Java.Lang.ICharSequence text = new Java.Lang.String("");
        private float textSize;
        /// <summary>
        /// This default color is fixed here, whereas Android takes the default text color from the
        /// theme.
        /// </summary>
        private Color textColor = new Color(unchecked((int)0xDE000000));
        private IOnEditorActionListener editorActionListener;
        private EventHandler<EditorActionEventArgs> editorAction;

        public TextView(Context context) : this(context, null) { }

        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            textSize = TypedValue.ApplyDimension(ComplexUnitType.Sp, 14, context.Resources.DisplayMetrics);
            if (attrs == null)
            {
                return;
            }
            text = new Java.Lang.String(LayoutAttrs.Text(context, attrs, "text") ?? "");
            Hint = LayoutAttrs.Text(context, attrs, "hint");
            textSize = LayoutAttrs.Dimension(context, attrs, "textSize", (int)textSize);
            textColor = LayoutAttrs.Color(context, attrs, "textColor") ?? textColor;
            Gravity = WidgetAttrs.Gravity(LayoutAttrs.Raw(attrs, "gravity"), Gravity);
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Text
        {
            get => text?.ToString() ?? "";
            set => SetText(new Java.Lang.String(value ?? ""), BufferType.Normal);
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => text;
            set => SetText(value, BufferType.Normal);
        }

        public virtual void SetText(Java.Lang.ICharSequence value, BufferType type)
        {
            string old = Text;
            text = value ?? new Java.Lang.String("");
            string now = Text;
            // TextChanged is raised here only when the string differs. Android's setText notifies
            // its text watchers on every call, even when the text is the same.
            if (old != now)
            {
                TextChanged?.Invoke(this, new TextChangedEventArgs(now, 0, old.Length, now.Length));
                RequestLayout();
            }
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Hint { get; set; }

        public virtual float TextSize
        {
            get => textSize;
            set => SetTextSize(ComplexUnitType.Sp, value);
        }

        public virtual void SetTextSize(ComplexUnitType unit, float size)
        {
            textSize = TypedValue.ApplyDimension(unit, size, Context.Resources.DisplayMetrics);
            RequestLayout();
        }

        public void SetTextColor(Color color) => textColor = color;

        public int CurrentTextColor => textColor;

        public virtual Typeface Typeface { get; set; } = Typeface.Default;

        public virtual GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;

        public TextUtils.TruncateAt Ellipsize { get; set; }

        public int MaxWidth { get; private set; } = int.MaxValue;

        public virtual void SetMaxWidth(int maxPixels)
        {
            MaxWidth = maxPixels;
            RequestLayout();
        }

        public bool HorizontallyScrolling { get; private set; }

        public virtual void SetHorizontallyScrolling(bool whether) => HorizontallyScrolling = whether;

        public Android.Text.Util.MatchOptions AutoLinkMask { get; set; }

        public Android.Text.Method.ITransformationMethod TransformationMethod { get; set; }

        private Drawable[] compoundDrawables = new Drawable[4];

        public void SetCompoundDrawablesRelative(Drawable start, Drawable top, Drawable end, Drawable bottom)
        {
            compoundDrawables = new[] { start, top, end, bottom };
            RequestLayout();
        }

        public int CompoundDrawablePadding { get; set; }

        /// <summary>The text's size: its longest line at about half an em a character (within MaxWidth), its lines at the font's line height.</summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            string[] lines = Text.Split('\n');
            int count = lines.Length;
            int compound(int i) => compoundDrawables[i] == null ? 0 : System.Math.Max(0, compoundDrawables[i].IntrinsicWidth) + CompoundDrawablePadding;
            // This is an estimate, not Android's font metrics. With a textSize of 14 pixels,
            // "Hello" is ceil(5 × 14 × 0.55) = 39 wide, plus padding and compound drawables. One
            // line is ceil(14 × 1.17) = 17 high, plus padding.
            int width = (int)System.Math.Ceiling(lines.Max(l => l.Length) * textSize * 0.55f) + PaddingLeft + PaddingRight + compound(0) + compound(2);
            int height = (int)System.Math.Ceiling(count * textSize * 1.17f) + PaddingTop + PaddingBottom;
            SetMeasuredDimension(ResolveSize(System.Math.Max(System.Math.Min(width, MaxWidth), SuggestedMinimumWidth), widthMeasureSpec),
                ResolveSize(System.Math.Max(height, SuggestedMinimumHeight), heightMeasureSpec));
        }

        // Editor actions: the keyboard's action key (or Enter) on the field.
        public event EventHandler<EditorActionEventArgs> EditorAction
        {
            add { editorActionListener = null; editorAction += value; }
            remove => editorAction -= value;
        }

        public void SetOnEditorActionListener(IOnEditorActionListener l) => (editorAction, editorActionListener) = (null, l);

        /// <summary>
        /// Only the listeners are raised here. Android's onEditorAction also moves focus for Next
        /// or Previous and hides the keyboard for Done when no listener handles the action.
        /// </summary>
        public virtual void OnEditorAction(ImeAction actionCode) => RaiseEditorAction(actionCode, null);

        private bool RaiseEditorAction(ImeAction action, KeyEvent e)
        {
            bool handled = editorActionListener?.OnEditorAction(this, action, e) ?? false;
            if (editorAction != null)
            {
                var args = new EditorActionEventArgs(true, action, e);
                editorAction(this, args);
                handled |= args.Handled;
            }
            return handled;
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e) =>
            keyCode == Keycode.Enter && (editorActionListener != null || editorAction != null) ? RaiseEditorAction(ImeAction.Unspecified, e) : base.OnKeyDown(keyCode, e);

        public interface IOnEditorActionListener : IJavaObject
        {
            bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e);
        }

        public partial class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) => (Handled, ActionId, Event) = (handled, actionId, e);

            public bool Handled { get; set; }

            public ImeAction ActionId { get; }

            public KeyEvent Event { get; }
        }

        public sealed partial class BufferType : Java.Lang.Object
        {
            private BufferType() { }

            public static BufferType Normal { get; } = new BufferType();
            public static BufferType Spannable { get; } = new BufferType();
            public static BufferType Editable { get; } = new BufferType();
        }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : this(context, null) { }

        public EditText(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Focusable = LayoutAttrs.Bool(context, attrs, "focusable", true);
            FocusableInTouchMode = LayoutAttrs.Bool(context, attrs, "focusableInTouchMode", true);
            Clickable = LayoutAttrs.Bool(context, attrs, "clickable", true);
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int SelectionStart { get; private set; }

        public int SelectionEnd { get; private set; }

        public void SetSelection(int index) => SetSelection(index, index);

        public void SetSelection(int start, int stop)
        {
            int length = Text.Length;
            if (start < 0 || start > length || stop < 0 || stop > length)
            {
                throw new Java.Lang.IndexOutOfBoundsException($"setSpan ({start} ... {stop}) ends beyond length {length}");
            }
            (SelectionStart, SelectionEnd) = (start, stop);
        }

        public override void SetText(Java.Lang.ICharSequence value, BufferType type)
        {
            base.SetText(value, type);
            SelectionStart = SelectionEnd = 0; // the movement method puts the cursor at the start, as Android's setText does
        }
    }

    public partial class Button : TextView
    {
        public Button(Context context) : this(context, null) { }

        public Button(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Clickable = LayoutAttrs.Bool(context, attrs, "clickable", true);
            Focusable = LayoutAttrs.Bool(context, attrs, "focusable", true);
        }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract partial class CompoundButton : Button
    {
        private bool isChecked;
        private IOnCheckedChangeListener checkedChangeListener;
        private EventHandler<CheckedChangeEventArgs> checkedChange;

        public CompoundButton(Context context) : this(context, null) { }

        public CompoundButton(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) =>
            isChecked = LayoutAttrs.Bool(context, attrs, "checked", false);

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                checkedChangeListener?.OnCheckedChanged(this, value);
                checkedChange?.Invoke(this, new CheckedChangeEventArgs(this, value));
                if (value && Parent is RadioGroup group)
                {
                    group.ChildChecked(this);
                }
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            // This always returns true here. Android's CompoundButton.performClick returns what
            // View.performClick returns, which is false when no click listener is set.
            return true;
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange
        {
            add { checkedChangeListener = null; checkedChange += value; }
            remove => checkedChange -= value;
        }

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) => (checkedChange, checkedChangeListener) = (null, listener);

        public interface IOnCheckedChangeListener : IJavaObject
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(CompoundButton buttonView, bool isChecked) => (ButtonView, IsChecked) = (buttonView, isChecked);

            public CompoundButton ButtonView { get; }

            public bool IsChecked { get; }
        }
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public partial class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>A radio button is only checked by a click, never unchecked.</summary>
        public override void Toggle()
        {
            if (!Checked)
            {
                Checked = true;
            }
        }
    }

    public partial class ImageView : View
    {
        public ImageView(Context context) : this(context, null) { }

        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Drawable = LayoutAttrs.Drawable(context, attrs, "src");
            ScaleType scaleType = ScaleType.Of(LayoutAttrs.Raw(attrs, "scaleType"));
            if (scaleType != null)
            {
                SetScaleType(scaleType);
            }
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable { get; private set; }

        public virtual void SetImageDrawable(Drawable drawable)
        {
            Drawable = drawable;
            RequestLayout();
            Invalidate();
        }

        public virtual void SetImageBitmap(Bitmap bm) => SetImageDrawable(bm == null ? null : new BitmapDrawable(Resources, bm));

        public virtual void SetImageResource(int resId) => SetImageDrawable(resId == 0 ? null : Context.GetDrawable(resId));

        public ScaleType GetScaleType() => scaleType;

        private ScaleType scaleType = ScaleType.FitCenter;

        public virtual void SetScaleType(ScaleType scaleType) => this.scaleType = scaleType ?? throw new Java.Lang.NullPointerException();

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(ResolveSize(System.Math.Max(SuggestedMinimumWidth, (Drawable?.IntrinsicWidth ?? 0) + PaddingLeft + PaddingRight), widthMeasureSpec),
                ResolveSize(System.Math.Max(SuggestedMinimumHeight, (Drawable?.IntrinsicHeight ?? 0) + PaddingTop + PaddingBottom), heightMeasureSpec));

        public sealed partial class ScaleType : Java.Lang.Object
        {
            private readonly string name;

            private ScaleType(string name) => this.name = name;

            public static ScaleType Matrix { get; } = new ScaleType("matrix");
            public static ScaleType FitXy { get; } = new ScaleType("fitXY");
            public static ScaleType FitStart { get; } = new ScaleType("fitStart");
            public static ScaleType FitCenter { get; } = new ScaleType("fitCenter");
            public static ScaleType FitEnd { get; } = new ScaleType("fitEnd");
            public static ScaleType Center { get; } = new ScaleType("center");
            public static ScaleType CenterCrop { get; } = new ScaleType("centerCrop");
            public static ScaleType CenterInside { get; } = new ScaleType("centerInside");

            internal static ScaleType Of(string name) =>
                new[] { Matrix, FitXy, FitStart, FitCenter, FitEnd, Center, CenterCrop, CenterInside }.FirstOrDefault(s => s.name == name);

            public override string ToString() => name;
        }
    }

    public partial class ProgressBar : View
    {
        private int progress, max = 100;

        public ProgressBar(Context context) : this(context, null) { }

        public ProgressBar(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            max = LayoutAttrs.Int(context, attrs, "max", max);
            progress = System.Math.Clamp(LayoutAttrs.Int(context, attrs, "progress", 0), 0, max);
            Indeterminate = LayoutAttrs.Bool(context, attrs, "indeterminate", false);
        }

        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool Indeterminate { get; set; }

        public virtual int Max
        {
            get => max;
            set
            {
                max = System.Math.Max(0, value);
                if (progress > max)
                {
                    SetProgress(max, false, false);
                }
            }
        }

        public virtual int Progress
        {
            get => Indeterminate ? 0 : progress;
            set => SetProgress(value, false, false);
        }

        /// <summary>
        /// animate is ignored, so the progress jumps to the new value, whereas Android can animate
        /// the change.
        /// </summary>
        internal void SetProgress(int value, bool animate, bool fromUser)
        {
            value = System.Math.Clamp(value, 0, max);
            if (value != progress)
            {
                progress = value;
                OnProgressRefresh(value, fromUser);
            }
        }

        private protected virtual void OnProgressRefresh(int value, bool fromUser) => Invalidate();
    }

    public partial class SeekBar : ProgressBar
    {
        private IOnSeekBarChangeListener listener;

        public SeekBar(Context context) : this(context, null) { }

        public SeekBar(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public SeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public SeekBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) =>
            Focusable = true;

        protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void SetOnSeekBarChangeListener(IOnSeekBarChangeListener l) => listener = l;

        private protected override void OnProgressRefresh(int value, bool fromUser)
        {
            base.OnProgressRefresh(value, fromUser);
            listener?.OnProgressChanged(this, value, fromUser);
        }

        /// <summary>The user drags the thumb: tracking starts on touch down, the progress follows the finger, tracking stops on release.</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled)
            {
                return false;
            }
            var action = e.ActionMasked;
            // Tracking starts on Down at once. Android's SeekBar inside a scrolling container
            // first waits for the finger to move past the touch slop.
            if (action == MotionEventActions.Down)
            {
                Pressed = true;
                listener?.OnStartTrackingTouch(this);
            }
            int available = Width - PaddingLeft - PaddingRight;
            if (action is MotionEventActions.Down or MotionEventActions.Move or MotionEventActions.Up && available > 0)
            {
                // The finger's x maps left to right across the padded track, even in a
                // right-to-left layout, where Android mirrors it. A Width of 220 with padding of
                // 10 on each side leaves 200, so x = 60 gives 0.25, which is progress 25 of a Max
                // of 100.
                float scale = System.Math.Clamp((e.GetX() - PaddingLeft) / available, 0f, 1f);
                SetProgress((int)System.Math.Round(scale * Max), false, true);
            }
            if (action is MotionEventActions.Up or MotionEventActions.Cancel)
            {
                Pressed = false;
                listener?.OnStopTrackingTouch(this);
            }
            return true;
        }

        public interface IOnSeekBarChangeListener : IJavaObject
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);

            void OnStartTrackingTouch(SeekBar seekBar);

            void OnStopTrackingTouch(SeekBar seekBar);
        }
    }

    /// <summary>A short message on the screen. The device shows the ones shown; <see cref="Shown"/> keeps their texts, latest last.</summary>
    public partial class Toast : Java.Lang.Object
    {
        public static readonly List<string> Shown = new();

        public Toast(Context context) => Context = context;

        public Context Context { get; }

        public string Text { get; set; }

        public ToastLength Duration { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };

        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);

        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);

        public virtual void Show()
        {
            lock (Shown)
            {
                Shown.Add(Text);
            }
        }
    }
}

namespace Android.Text.Util
{
    /// <summary>The kinds of links a text view finds in its text (TextView.AutoLinkMask).</summary>
    [Flags]
    public enum MatchOptions
    {
        WebUrls = 1,
        EmailAddresses = 2,
        PhoneNumbers = 4,
        MapAddresses = 8,
        All = 15,
    }
}

namespace StandIn
{
    /// <summary>Attribute values of the widgets' own android: attributes that LayoutAttrs does not read.</summary>
    internal static class WidgetAttrs
    {
        /// <summary>A gravity such as "center_vertical|end"; <paramref name="defaultValue"/> where there is none.</summary>
        public static GravityFlags Gravity(string value, GravityFlags defaultValue)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }
            if (int.TryParse(value, out int number))
            {
                return (GravityFlags)number;
            }
            GravityFlags flags = GravityFlags.NoGravity;
            foreach (string part in value.Split('|'))
            {
                flags |= Enum.TryParse(part.Replace("_", ""), true, out GravityFlags f) ? f : GravityFlags.NoGravity;
            }
            return flags;
        }
    }
}
