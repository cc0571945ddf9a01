// Stand-in for the layouts of Android.Widget (Mono.Android): LinearLayout, RelativeLayout, FrameLayout,
// GridLayout, ScrollView, HorizontalScrollView, RadioGroup. They measure and place their children by their
// layout params (orientation and weights, relative rules, gravity, grid cells), so that sizes, positions
// and touches are where Android would have them; nothing is drawn.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Views
{
    public partial class View
    {
        public int ScrollX { get; private set; }

        public int ScrollY { get; private set; }

        /// <summary>
        /// Stores the new offsets and invalidates only when they change. Android's View.scrollTo
        /// also calls OnScrollChanged with the new and old offsets, which this stub never does.
        /// </summary>
        public virtual void ScrollTo(int x, int y)
        {
            if (x != ScrollX || y != ScrollY)
            {
                (ScrollX, ScrollY) = (x, y);
                Invalidate();
            }
        }
    }

    public abstract partial class ViewGroup
    {
        /// <summary>Where a child of <paramref name="size"/> goes in <paramref name="free"/> space by gravity bits (1 centre, 5 end, 7 fill).</summary>
        internal static int GravityOffset(int bits, int free) => bits switch { 1 => free / 2, 5 => free, _ => 0 };

        /// <summary>Measures the children one after the other along one axis, as LinearLayout does, sharing what is left by weight.</summary>
        internal void MeasureLinear(int widthMeasureSpec, int heightMeasureSpec, bool vertical)
        {
            int used = 0, cross = 0;
            float totalWeight = 0;
            var weighted = new List<View>();
            foreach (View child in children)
            {
                if (child.Visibility == ViewStates.Gone)
                {
                    continue;
                }
                var m = child.LayoutParameters as MarginLayoutParams;
                float weight = (child.LayoutParameters as Android.Widget.LinearLayout.LayoutParams)?.Weight ?? 0;
                int margins = vertical ? (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0) : (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0);
                if (weight > 0)
                {
                    totalWeight += weight;
                    weighted.Add(child);
                }
                if (weight > 0 && (vertical ? child.LayoutParameters.Height : child.LayoutParameters.Width) == 0)
                {
                    used += margins;
                    continue;
                }
                MeasureChildWithMargins(child, widthMeasureSpec, vertical ? 0 : used, heightMeasureSpec, vertical ? used : 0);
                used += (vertical ? child.MeasuredHeight : child.MeasuredWidth) + margins;
                cross = System.Math.Max(cross, vertical ? child.MeasuredWidth + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0) : child.MeasuredHeight + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0));
            }
            int mainSpec = vertical ? heightMeasureSpec : widthMeasureSpec;
            int padding = vertical ? PaddingTop + PaddingBottom : PaddingLeft + PaddingRight;
            if (totalWeight > 0 && MeasureSpec.GetMode(mainSpec) != MeasureSpecMode.Unspecified)
            {
                int remaining = System.Math.Max(0, MeasureSpec.GetSize(mainSpec) - padding - used);
                foreach (View child in weighted)
                {
                    var lp = (Android.Widget.LinearLayout.LayoutParams)child.LayoutParameters;
                    bool measured = (vertical ? lp.Height : lp.Width) != 0;
                    int before = measured ? (vertical ? child.MeasuredHeight : child.MeasuredWidth) : 0;
                    int share = (int)(remaining * lp.Weight / totalWeight);
                    int main = MeasureSpec.MakeMeasureSpec(before + share, MeasureSpecMode.Exactly);
                    int crossSpec = vertical
                        ? GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight + lp.LeftMargin + lp.RightMargin, lp.Width)
                        : GetChildMeasureSpec(heightMeasureSpec, PaddingTop + PaddingBottom + lp.TopMargin + lp.BottomMargin, lp.Height);
                    child.Measure(vertical ? crossSpec : main, vertical ? main : crossSpec);
                    used += share;
                    cross = System.Math.Max(cross, vertical ? child.MeasuredWidth + lp.LeftMargin + lp.RightMargin : child.MeasuredHeight + lp.TopMargin + lp.BottomMargin);
                }
            }
            int width = (vertical ? cross : used) + PaddingLeft + PaddingRight, height = (vertical ? used : cross) + PaddingTop + PaddingBottom;
            SetMeasuredDimension(ResolveSize(System.Math.Max(width, SuggestedMinimumWidth), widthMeasureSpec), ResolveSize(System.Math.Max(height, SuggestedMinimumHeight), heightMeasureSpec));
        }

        /// <summary>Places the measured children one after the other along one axis, by the group's and their own gravity.</summary>
        internal void LayoutLinear(bool vertical, GravityFlags gravity)
        {
            int innerWidth = Width - PaddingLeft - PaddingRight, innerHeight = Height - PaddingTop - PaddingBottom;
            var shown = children.Where(c => c.Visibility != ViewStates.Gone).ToList();
            int total = shown.Sum(c =>
            {
                var m = c.LayoutParameters as MarginLayoutParams;
                return vertical ? c.MeasuredHeight + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0) : c.MeasuredWidth + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0);
            });
            int pos = vertical ? PaddingTop + GravityOffset(((int)gravity >> 4) & 7, innerHeight - total) : PaddingLeft + GravityOffset((int)gravity & 7, innerWidth - total);
            foreach (View child in shown)
            {
                var m = child.LayoutParameters as MarginLayoutParams;
                int lm = m?.LeftMargin ?? 0, tm = m?.TopMargin ?? 0, rm = m?.RightMargin ?? 0, bm = m?.BottomMargin ?? 0;
                var own = (child.LayoutParameters as Android.Widget.LinearLayout.LayoutParams)?.Gravity ?? GravityFlags.NoGravity;
                int g = (int)(own == GravityFlags.NoGravity ? gravity : own);
                int w = child.MeasuredWidth, h = child.MeasuredHeight;
                if (vertical)
                {
                    int l = PaddingLeft + lm + GravityOffset(g & 7, innerWidth - w - lm - rm);
                    child.Layout(l, pos + tm, l + w, pos + tm + h);
                    pos += tm + h + bm;
                }
                else
                {
                    int t = PaddingTop + tm + GravityOffset((g >> 4) & 7, innerHeight - h - tm - bm);
                    child.Layout(pos + lm, t, pos + lm + w, t + h);
                    pos += lm + w + rm;
                }
            }
        }
    }
}

namespace Android.Widget
{
    public partial class LinearLayout : ViewGroup
    {
        private Orientation orientation;
        private GravityFlags gravity = GravityFlags.Top | GravityFlags.Start;

        public LinearLayout(Context context) : this(context, null) { }

        public LinearLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            orientation = LayoutAttrs.Raw(attrs, "orientation") is "vertical" or "1" ? Orientation.Vertical : Orientation.Horizontal;
            gravity = WidgetAttrs.Gravity(LayoutAttrs.Raw(attrs, "gravity"), gravity);
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Orientation Orientation
        {
            get => orientation;
            set
            {
                orientation = value;
                RequestLayout();
            }
        }

        public virtual void SetGravity(GravityFlags value)
        {
            gravity = value;
            RequestLayout();
        }

        public GravityFlags Gravity { get => gravity; set => SetGravity(value); }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => MeasureLinear(widthMeasureSpec, heightMeasureSpec, orientation == Orientation.Vertical);

        protected override void OnLayout(bool changed, int l, int t, int r, int b) => LayoutLinear(orientation == Orientation.Vertical, gravity);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            new LayoutParams(orientation == Orientation.Vertical ? ViewGroup.LayoutParams.MatchParent : ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p is MarginLayoutParams m ? new LayoutParams(m) : new LayoutParams(p);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new partial class LayoutParams : MarginLayoutParams
        {
            public float Weight;
            public GravityFlags Gravity = GravityFlags.NoGravity;

            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, float weight) : base(width, height) => Weight = weight;

            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }

            public LayoutParams(MarginLayoutParams source) : base(source) { }

            public LayoutParams(LayoutParams source) : base(source) => (Weight, Gravity) = (source.Weight, source.Gravity);

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                Weight = LayoutAttrs.Float(attrs, "layout_weight", 0);
                Gravity = WidgetAttrs.Gravity(LayoutAttrs.Raw(attrs, "layout_gravity"), GravityFlags.NoGravity);
            }

            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        }
    }

    /// <summary>A column of radio buttons, at most one of them checked.</summary>
    public partial class RadioGroup : LinearLayout
    {
        private bool propagating;

        public RadioGroup(Context context) : this(context, null) { }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (LayoutAttrs.Raw(attrs, "orientation") == null)
            {
                Orientation = Orientation.Vertical;
            }
        }

        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);
            if (child is RadioButton { Checked: true } button)
            {
                ChildChecked(button);
            }
        }

        /// <summary>A radio button of the group was checked: the others are unchecked.</summary>
        internal void ChildChecked(CompoundButton button)
        {
            if (propagating)
            {
                return;
            }
            propagating = true;
            foreach (CompoundButton other in children.OfType<RadioButton>().Where(b => b != button && b.Checked))
            {
                other.Checked = false;
            }
            propagating = false;
        }
    }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : this(context, null) { }

        public FrameLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => MeasureAsFrame(widthMeasureSpec, heightMeasureSpec);

        /// <summary>Each child over the others, placed by its layout gravity.</summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int innerWidth = Width - PaddingLeft - PaddingRight, innerHeight = Height - PaddingTop - PaddingBottom;
            foreach (View child in children.Where(c => c.Visibility != ViewStates.Gone))
            {
                var m = child.LayoutParameters as MarginLayoutParams;
                int lm = m?.LeftMargin ?? 0, tm = m?.TopMargin ?? 0, rm = m?.RightMargin ?? 0, bm = m?.BottomMargin ?? 0;
                int g = (int)((child.LayoutParameters as LayoutParams)?.Gravity ?? GravityFlags.NoGravity);
                int w = child.MeasuredWidth, h = child.MeasuredHeight;
                int left = PaddingLeft + lm + GravityOffset(g & 7, innerWidth - w - lm - rm), top = PaddingTop + tm + GravityOffset((g >> 4) & 7, innerHeight - h - tm - bm);
                child.Layout(left, top, left + w, top + h);
            }
        }

        /// <summary>The axis a scroll view scrolls along; its child is as long as it wants along it.</summary>
        private protected virtual Orientation? ScrollAxis => null;

        protected override void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
            var lp = child.LayoutParameters;
            var m = lp as MarginLayoutParams;
            int free = MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            int width = GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0) + widthUsed, lp.Width);
            int height = GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0) + heightUsed, lp.Height);
            child.Measure(ScrollAxis == Orientation.Horizontal ? free : width, ScrollAxis == Orientation.Vertical ? free : height);
        }

        /// <summary>How far a scroll view's content can scroll: its length past the view's own.</summary>
        private protected int ScrollRange
        {
            get
            {
                View child = GetChildAt(0);
                return child == null ? 0 : ScrollAxis == Orientation.Vertical
                    ? System.Math.Max(0, child.Height - (Height - PaddingTop - PaddingBottom))
                    : System.Math.Max(0, child.Width - (Width - PaddingLeft - PaddingRight));
            }
        }

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p is MarginLayoutParams m ? new LayoutParams(m) : new LayoutParams(p);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new partial class LayoutParams : MarginLayoutParams
        {
            public GravityFlags Gravity = GravityFlags.NoGravity;

            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) => Gravity = gravity;

            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }

            public LayoutParams(MarginLayoutParams source) : base(source) { }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) =>
                Gravity = WidgetAttrs.Gravity(LayoutAttrs.Raw(attrs, "layout_gravity"), GravityFlags.NoGravity);

            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        }
    }

    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : this(context, null) { }

        public ScrollView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        private protected override Orientation? ScrollAxis => Orientation.Vertical;

        /// <summary>
        /// Ignores the x argument and clamps only y, to 0..ScrollRange. Android's ScrollView clamps
        /// both offsets against its child's size and does nothing at all when it has no child; here
        /// a childless view still has ScrollY set to 0.
        /// </summary>
        public override void ScrollTo(int x, int y) => base.ScrollTo(ScrollX, System.Math.Clamp(y, 0, ScrollRange));

        /// <summary>
        /// Jumps at once to the top or bottom, leaves focus alone and always returns true.
        /// Android's ScrollView scrolls smoothly when smooth scrolling is on, gives focus to a
        /// focusable view at that edge, and returns false when no scroll was needed.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction)
        {
            ScrollTo(0, direction == FocusSearchDirection.Down ? ScrollRange : 0);
            return true;
        }
    }

    public partial class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : this(context, null) { }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        private protected override Orientation? ScrollAxis => Orientation.Horizontal;

        /// <summary>
        /// Ignores the y argument and clamps only x, to 0..ScrollRange. Android's
        /// HorizontalScrollView clamps both offsets against its child's size and does nothing when
        /// it has no child.
        /// </summary>
        public override void ScrollTo(int x, int y) => base.ScrollTo(System.Math.Clamp(x, 0, ScrollRange), ScrollY);

        /// <summary>
        /// Jumps at once to the left or right end, touches no focus and always returns true.
        /// Android's HorizontalScrollView scrolls smoothly when smooth scrolling is on, moves focus
        /// to a view at that edge, and returns false when nothing had to scroll.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction)
        {
            ScrollTo(direction == FocusSearchDirection.Right ? ScrollRange : 0, 0);
            return true;
        }
    }

    public partial class RelativeLayout : ViewGroup
    {
        public const int True = -1;

        public RelativeLayout(Context context) : this(context, null) { }

        public RelativeLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Measures the children as a frame does, then grows to hold them where their rules put them.</summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            MeasureAsFrame(widthMeasureSpec, heightMeasureSpec);
            var frames = Arrange(MeasuredWidth, MeasuredHeight).Values;
            int right = frames.Select(f => f.R).DefaultIfEmpty(0).Max() + PaddingRight, bottom = frames.Select(f => f.B).DefaultIfEmpty(0).Max() + PaddingBottom;
            SetMeasuredDimension(ResolveSize(System.Math.Max(MeasuredWidth, right), widthMeasureSpec), ResolveSize(System.Math.Max(MeasuredHeight, bottom), heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var (child, f) in Arrange(Width, Height))
            {
                child.Layout(f.L, f.T, f.R, f.B);
            }
        }

        /// <summary>Where each measured child goes by its rules: against the parent's edges or centre, or beside and aligned with a sibling.</summary>
        private Dictionary<View, (int L, int T, int R, int B)> Arrange(int width, int height)
        {
            var placed = new Dictionary<View, (int L, int T, int R, int B)>();
            var placing = new HashSet<View>();

            (int L, int T, int R, int B) Place(View child)
            {
                if (placed.TryGetValue(child, out var frame))
                {
                    return frame;
                }
                placing.Add(child);
                var lp = child.LayoutParameters as LayoutParams;
                var m = child.LayoutParameters as MarginLayoutParams;
                int lm = m?.LeftMargin ?? 0, tm = m?.TopMargin ?? 0, rm = m?.RightMargin ?? 0, bm = m?.BottomMargin ?? 0;
                int w = child.MeasuredWidth, h = child.MeasuredHeight;
                int Rule(LayoutRules rule) => lp?.GetRule(rule) ?? 0;
                (int L, int T, int R, int B, int Lm, int Tm, int Rm, int Bm)? Anchor(LayoutRules rule, LayoutRules other)
                {
                    int id = Rule(rule) != 0 ? Rule(rule) : Rule(other);
                    // A sibling that is still being placed is passed over, so a cycle of rules
                    // quietly loses one of its anchors. Android's RelativeLayout throws an
                    // IllegalStateException for circular dependencies instead.
                    View anchor = id > 0 ? children.FirstOrDefault(c => c.Id == id && c != child && !placing.Contains(c)) : null;
                    if (anchor == null)
                    {
                        return null;
                    }
                    var f = Place(anchor);
                    var am = anchor.LayoutParameters as MarginLayoutParams;
                    return (f.L, f.T, f.R, f.B, am?.LeftMargin ?? 0, am?.TopMargin ?? 0, am?.RightMargin ?? 0, am?.BottomMargin ?? 0);
                }
                int left = PaddingLeft + lm, top = PaddingTop + tm;
                // The first matching horizontal rule alone sets the left edge, and the width stays
                // as measured. Android's RelativeLayout applies a left and a right constraint
                // together and stretches the child between them, for example with both
                // AlignParentLeft and AlignParentRight.
                if (Anchor(LayoutRules.RightOf, LayoutRules.EndOf) is { } ro)
                {
                    left = ro.R + ro.Rm + lm;
                }
                else if (Anchor(LayoutRules.AlignLeft, LayoutRules.AlignStart) is { } al)
                {
                    left = al.L + lm;
                }
                else if (Anchor(LayoutRules.LeftOf, LayoutRules.StartOf) is { } lo)
                {
                    left = lo.L - lo.Lm - rm - w;
                }
                else if (Anchor(LayoutRules.AlignRight, LayoutRules.AlignEnd) is { } ar)
                {
                    left = ar.R - rm - w;
                }
                else if (Rule(LayoutRules.AlignParentRight) != 0 || Rule(LayoutRules.AlignParentEnd) != 0)
                {
                    left = width - PaddingRight - rm - w;
                }
                else if (Rule(LayoutRules.CenterHorizontal) != 0 || Rule(LayoutRules.CenterInParent) != 0)
                {
                    left = (width - w) / 2;
                }
                // The first matching vertical rule alone sets the top edge, and the height stays
                // as measured. Android's RelativeLayout honours a top and a bottom constraint at
                // once and stretches the child to fit between them.
                if (Anchor(LayoutRules.Below, LayoutRules.Below) is { } be)
                {
                    top = be.B + be.Bm + tm;
                }
                else if (Anchor(LayoutRules.AlignTop, LayoutRules.AlignBaseline) is { } at)
                {
                    // When no AlignTop rule is set, AlignBaseline is read as AlignTop, so the top
                    // edges line up. Android instead lines up the text baselines of the child and
                    // its anchor.
                    top = at.T + tm;
                }
                else if (Anchor(LayoutRules.Above, LayoutRules.Above) is { } ab)
                {
                    top = ab.T - ab.Tm - bm - h;
                }
                else if (Anchor(LayoutRules.AlignBottom, LayoutRules.AlignBottom) is { } abo)
                {
                    top = abo.B - bm - h;
                }
                else if (Rule(LayoutRules.AlignParentBottom) != 0)
                {
                    top = height - PaddingBottom - bm - h;
                }
                else if (Rule(LayoutRules.CenterVertical) != 0 || Rule(LayoutRules.CenterInParent) != 0)
                {
                    top = (height - h) / 2;
                }
                placing.Remove(child);
                return placed[child] = (left, top, left + w, top + h);
            }

            foreach (View child in children.Where(c => c.Visibility != ViewStates.Gone))
            {
                Place(child);
            }
            return placed;
        }

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p is MarginLayoutParams m ? new LayoutParams(m) : new LayoutParams(p);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new partial class LayoutParams : MarginLayoutParams
        {
            private readonly int[] rules = new int[Enum.GetValues<LayoutRules>().Length];

            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }

            public LayoutParams(MarginLayoutParams source) : base(source) { }

            public LayoutParams(LayoutParams source) : base(source) => source.rules.CopyTo(rules, 0);

            /// <summary>Reads layout_alignParentTop="true", layout_below="@id/name"... as Android does.</summary>
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                foreach (LayoutRules rule in Enum.GetValues<LayoutRules>())
                {
                    string name = rule.ToString();
                    name = "layout_" + (rule is LayoutRules.LeftOf or LayoutRules.RightOf or LayoutRules.StartOf or LayoutRules.EndOf ? "to" + name : char.ToLowerInvariant(name[0]) + name.Substring(1));
                    string value = LayoutAttrs.Raw(attrs, name);
                    rules[(int)rule] = value == null ? 0 : value.StartsWith('@') ? LayoutAttrs.Reference(value, "id") : LayoutAttrs.Bool(c, attrs, name, false) ? True : 0;
                }
            }

            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public void AddRule(LayoutRules verb) => rules[(int)verb] = True;

            public void AddRule(LayoutRules verb, int subject) => rules[(int)verb] = subject;

            public void RemoveRule(LayoutRules verb) => rules[(int)verb] = 0;

            public int GetRule(LayoutRules verb) => rules[(int)verb];

            public int[] GetRules() => rules;
        }
    }

    public partial class GridLayout : ViewGroup
    {
        public const int Undefined = int.MinValue;

        private int columnCount = Undefined, rowCount = Undefined;

        public GridLayout(Context context) : this(context, null) { }

        public GridLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public GridLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public GridLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            columnCount = LayoutAttrs.Int(context, attrs, "columnCount", Undefined);
            rowCount = LayoutAttrs.Int(context, attrs, "rowCount", Undefined);
        }

        protected GridLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ColumnCount
        {
            get => columnCount;
            set
            {
                columnCount = value;
                RequestLayout();
            }
        }

        public int RowCount
        {
            get => rowCount;
            set
            {
                rowCount = value;
                RequestLayout();
            }
        }

        public static Spec InvokeSpec(int start) => new Spec(start, 1);

        public static Spec InvokeSpec(int start, int size) => new Spec(start, size);

        private readonly List<(View Child, int Row, int Column)> cells = new();
        private int[] columnWidths = Array.Empty<int>(), rowHeights = Array.Empty<int>();

        /// <summary>The cell of each child: its specs where they are set, otherwise the next free one, row by row.</summary>
        private void AssignCells()
        {
            cells.Clear();
            int row = 0, column = 0;
            foreach (View child in children.Where(c => c.Visibility != ViewStates.Gone))
            {
                var lp = child.LayoutParameters as LayoutParams;
                int span = System.Math.Max(1, lp?.ColumnSpec.Size ?? 1);
                if (lp != null && lp.RowSpec.Start != Undefined && lp.RowSpec.Start != row)
                {
                    row = lp.RowSpec.Start;
                    column = 0;
                }
                if (lp != null && lp.ColumnSpec.Start != Undefined)
                {
                    column = lp.ColumnSpec.Start;
                }
                else if (columnCount != Undefined && column + span > columnCount && column > 0)
                {
                    row++;
                    column = 0;
                }
                cells.Add((child, row, column));
                column += span;
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            AssignCells();
            int columns = cells.Count == 0 ? 0 : cells.Max(c => c.Column) + 1, rows = cells.Count == 0 ? 0 : cells.Max(c => c.Row) + 1;
            columnWidths = new int[columns];
            rowHeights = new int[rows];
            foreach (var (child, row, column) in cells)
            {
                MeasureChildWithMargins(child, widthMeasureSpec, 0, heightMeasureSpec, 0);
                var m = child.LayoutParameters as MarginLayoutParams;
                // A child that spans several columns or rows adds its whole width to its first
                // column and its whole height to its first row only. Android's GridLayout spreads
                // a spanning cell's size over every column and row it covers.
                columnWidths[column] = System.Math.Max(columnWidths[column], child.MeasuredWidth + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0));
                rowHeights[row] = System.Math.Max(rowHeights[row], child.MeasuredHeight + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0));
            }
            SetMeasuredDimension(ResolveSize(System.Math.Max(columnWidths.Sum() + PaddingLeft + PaddingRight, SuggestedMinimumWidth), widthMeasureSpec),
                ResolveSize(System.Math.Max(rowHeights.Sum() + PaddingTop + PaddingBottom, SuggestedMinimumHeight), heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var (child, row, column) in cells)
            {
                if (child.Parent != this || row >= rowHeights.Length || column >= columnWidths.Length)
                {
                    continue;
                }
                var m = child.LayoutParameters as MarginLayoutParams;
                int left = PaddingLeft + columnWidths.Take(column).Sum() + (m?.LeftMargin ?? 0), top = PaddingTop + rowHeights.Take(row).Sum() + (m?.TopMargin ?? 0);
                // Each child sits at the top-left of its cell at its measured size. Android's
                // GridLayout aligns and can stretch it within the cell, following the alignment of
                // its row and column specs.
                child.Layout(left, top, left + child.MeasuredWidth, top + child.MeasuredHeight);
            }
        }

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams();

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p is MarginLayoutParams m ? new LayoutParams(m) : new LayoutParams(p);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public partial class Spec : Java.Lang.Object
        {
            internal Spec(int start, int size) => (Start, Size) = (start, size);

            internal int Start { get; }

            internal int Size { get; }
        }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public Spec RowSpec = new Spec(Undefined, 1);
            public Spec ColumnSpec = new Spec(Undefined, 1);

            public LayoutParams() : base(WrapContent, WrapContent) { }

            public LayoutParams(Spec rowSpec, Spec columnSpec) : this() => (RowSpec, ColumnSpec) = (rowSpec, columnSpec);

            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }

            public LayoutParams(MarginLayoutParams source) : base(source) { }

            public LayoutParams(LayoutParams source) : base(source) => (RowSpec, ColumnSpec) = (source.RowSpec, source.ColumnSpec);

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (LayoutAttrs.Raw(attrs, "layout_width") == null)
                {
                    Width = WrapContent;
                }
                if (LayoutAttrs.Raw(attrs, "layout_height") == null)
                {
                    Height = WrapContent;
                }
                RowSpec = new Spec(LayoutAttrs.Int(c, attrs, "layout_row", Undefined), LayoutAttrs.Int(c, attrs, "layout_rowSpan", 1));
                ColumnSpec = new Spec(LayoutAttrs.Int(c, attrs, "layout_column", Undefined), LayoutAttrs.Int(c, attrs, "layout_columnSpan", 1));
            }

            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        }
    }
}
