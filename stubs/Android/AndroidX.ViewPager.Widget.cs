// Stand-in for AndroidX.ViewPager.Widget (Xamarin.AndroidX.ViewPager, not served): a pager that
// asks its PagerAdapter for the current page and its neighbours (InstantiateItem, DestroyItem) and
// tells its listeners which page is selected.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.ViewPager.Widget
{
    public partial class ViewPager : ViewGroup
    {
        private const int OffscreenPageLimit = 1;

        private readonly Dictionary<int, Java.Lang.Object> items = new Dictionary<int, Java.Lang.Object>();
        private readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        private PagerAdapter adapter;

        public ViewPager(Context context) : base(context) { }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        // Each page as wide as the pager times its page width, side by side; the scroll to the current page is
        // folded into the pages' positions.
        private IEnumerable<(int Position, View Page)> Pages() =>
            items.SelectMany(i => Enumerable.Range(0, ChildCount).Select(GetChildAt).Where(v => adapter.IsViewFromObject(v, i.Value)).Select(v => (i.Key, v)));

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            foreach (var (position, page) in Pages())
            {
                page.Measure(MeasureSpec.MakeMeasureSpec((int)(MeasuredWidth * adapter.GetPageWidth(position)), MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(MeasuredHeight, MeasureSpecMode.Exactly));
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var (position, page) in Pages())
            {
                int left = (int)((position - CurrentItem) * (r - l) * adapter.GetPageWidth(position));
                page.Layout(left, 0, left + page.MeasuredWidth, b - t);
            }
        }

        public int CurrentItem { get; private set; }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.Pagers.Remove(this);
                    foreach (var (position, item) in items)
                    {
                        adapter.DestroyItem(this, position, item);
                    }
                    items.Clear();
                }
                adapter = value;
                CurrentItem = 0;
                if (adapter != null)
                {
                    adapter.Pagers.Add(this);
                    Populate();
                }
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        // A horizontal drag past the paging slop (16 dp) takes the touch from the pages; on release a fling
        // (25 dp at 400 dp/s) or a drag past half the width settles on the neighbouring page.
        private float downX, downY;
        private bool dragging;

        private bool StartsDrag(MotionEvent e)
        {
            float dx = Math.Abs(e.RawX - downX), slop = 16 * Resources.DisplayMetrics.Density;
            if (!dragging && dx > slop && dx * 0.5f > Math.Abs(e.RawY - downY))
            {
                dragging = true;
                (Parent as ViewGroup)?.RequestDisallowInterceptTouchEvent(true);
                listeners.ToList().ForEach(l => l.OnPageScrollStateChanged(1));
            }
            return dragging;
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (ev.ActionMasked == MotionEventActions.Down)
            {
                (downX, downY, dragging) = (ev.RawX, ev.RawY, false);
            }
            return ev.ActionMasked == MotionEventActions.Move ? StartsDrag(ev) : dragging;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (adapter == null || adapter.Count == 0)
            {
                return false;
            }
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    (downX, downY, dragging) = (e.RawX, e.RawY, false);
                    break;
                case MotionEventActions.Move:
                    StartsDrag(e);
                    break;
                case MotionEventActions.Up or MotionEventActions.Cancel when dragging:
                    float dx = e.RawX - downX, density = Resources.DisplayMetrics.Density;
                    // Velocity is the average over the whole gesture, from down to release; the
                    // real ViewPager measures it with a VelocityTracker, so a drag that slows
                    // before release counts differently.
                    float velocity = dx * 1000f / Math.Max(1, e.EventTime - e.DownTime);
                    bool turn = e.ActionMasked == MotionEventActions.Up && (Math.Abs(dx) > 25 * density && Math.Abs(velocity) > 400 * density || Math.Abs(dx) > Width / 2f);
                    dragging = false;
                    SetCurrentItem(turn ? CurrentItem - Math.Sign(dx) : CurrentItem, true);
                    // The state goes from dragging (1) straight to idle (0), with no settling (2)
                    // in between, since the page jumps without the animated settle the real pager
                    // performs.
                    listeners.ToList().ForEach(l => l.OnPageScrollStateChanged(0));
                    break;
            }
            return true;
        }

        /// <summary>
        /// smoothScroll is ignored: the page changes at once and OnPageScrolled is sent a single
        /// time with zero offset, where the real pager animates and reports offsets as it scrolls.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count <= 0)
            {
                return;
            }
            item = Math.Clamp(item, 0, adapter.Count - 1);
            if (item == CurrentItem && items.Count != 0)
            {
                return;
            }
            bool selected = item != CurrentItem;
            CurrentItem = item;
            Populate();
            foreach (IOnPageChangeListener listener in listeners.ToList())
            {
                if (selected)
                {
                    listener.OnPageSelected(item);
                }
                listener.OnPageScrolled(item, 0, 0);
            }
        }

        /// <summary>Destroys the pages that left the window around the current one, instantiates those that entered it.</summary>
        internal void Populate()
        {
            if (adapter == null)
            {
                return;
            }
            int count = adapter.Count;
            foreach (var (position, item) in items.ToList())
            {
                int now = adapter.GetItemPosition(item);
                // Only PositionNone is handled; an item whose GetItemPosition gives a new index
                // keeps its old key here, while the real ViewPager moves it to that index.
                if (now == PagerAdapter.PositionNone || position >= count || Math.Abs(position - CurrentItem) > OffscreenPageLimit)
                {
                    items.Remove(position);
                    adapter.DestroyItem(this, position, item);
                }
            }
            int before = CurrentItem;
            CurrentItem = count == 0 ? 0 : Math.Clamp(CurrentItem, 0, count - 1);
            for (int position = Math.Max(0, CurrentItem - OffscreenPageLimit); position < Math.Min(count, CurrentItem + OffscreenPageLimit + 1); position++)
            {
                if (!items.ContainsKey(position))
                {
                    items[position] = adapter.InstantiateItem(this, position);
                }
            }
            RequestLayout();
            if (before != CurrentItem)
            {
                listeners.ToList().ForEach(l => l.OnPageSelected(CurrentItem));
            }
        }

        public partial interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);

            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

            void OnPageSelected(int position);
        }
    }

    public abstract partial class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        internal readonly List<ViewPager> Pagers = new List<ViewPager>();

        protected PagerAdapter() { }

        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

        public abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);

        public abstract void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object);

        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public virtual float GetPageWidth(int position) => 1f;

        public virtual void NotifyDataSetChanged() => Pagers.ToList().ForEach(p => p.Populate());
    }
}
