// Stand-in for the adapter views and adapters of Android.Widget (Mono.Android): ListView,
// ExpandableListView and Spinner ask their adapter for their item views when it is set and whenever it
// notifies a change (on the UI thread, as Android's next layout does), reuse the old ones as convert
// views, and hold them as children; item clicks, group clicks and selections are raised. Filter runs
// PerformFiltering and PublishResults on the UI thread. A list scrolls under a vertical drag and is
// flung when released fast; each row that scrolls into sight is bound again.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }

        bool HasStableIds { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public interface IExpandableListAdapter : IJavaObject
    {
        int GroupCount { get; }

        bool HasStableIds { get; }

        int GetChildrenCount(int groupPosition);

        Java.Lang.Object GetGroup(int groupPosition);

        Java.Lang.Object GetChild(int groupPosition, int childPosition);

        long GetGroupId(int groupPosition);

        long GetChildId(int groupPosition, int childPosition);

        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);

        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);

        bool IsChildSelectable(int groupPosition, int childPosition);
    }

    public interface IFilterable : IJavaObject
    {
        Filter Filter { get; }
    }

    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal readonly List<AdapterView> observers = new();

        public BaseAdapter() { }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }

        public virtual bool HasStableIds => false;

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);

        public virtual void NotifyDataSetChanged() => observers.ToList().ForEach(o => o.OnDataSetChanged());

        /// <summary>
        /// Invalidation is handled the same as a change here, so the views are asked for again from
        /// the adapter. On Android, an invalidated adapter instead makes the adapter view drop its
        /// items and selection as if it were empty.
        /// </summary>
        public virtual void NotifyDataSetInvalidated() => observers.ToList().ForEach(o => o.OnDataSetChanged());
    }

    /// <summary>An adapter over a list of items, shown in the text view of a layout resource.</summary>
    public partial class ArrayAdapter : BaseAdapter, IFilterable
    {
        private readonly int resource;
        private List<object> items;
        private Filter filter;

        public ArrayAdapter(Context context, int resource) : this(context, resource, Enumerable.Empty<object>()) { }

        /// <summary>The adapter keeps a copy of the items, as Xamarin's hands Java a copy of a .NET list.</summary>
        private protected ArrayAdapter(Context context, int resource, IEnumerable<object> items) => (Context, this.resource, this.items) = (context, resource, items.ToList());

        protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }

        public override int Count => items?.Count ?? 0;

        public override Java.Lang.Object GetItem(int position) => items[position] switch
        {
            Java.Lang.Object o => o,
            null => null,
            var other => new Java.Lang.String(other.ToString()),
        };

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? LayoutInflater.From(Context).Inflate(resource, parent, false);
            if (view is not TextView text)
            {
                throw new Java.Lang.IllegalStateException("ArrayAdapter requires the resource ID to be a TextView");
            }
            text.Text = items[position]?.ToString() ?? "";
            return view;
        }

        /// <summary>
        /// Only the current item list is emptied. After a filter has run, the filter's saved
        /// unfiltered list stays as it was, whereas Android's clear empties that unfiltered list.
        /// </summary>
        public void Clear()
        {
            items.Clear();
            NotifyDataSetChanged();
        }

        public virtual Filter Filter => filter ??= new ArrayFilter(this);

        /// <summary>Keeps the items whose text, or one of its words, starts with the prefix (case-insensitive).</summary>
        private sealed class ArrayFilter : Filter
        {
            private readonly ArrayAdapter adapter;
            private List<object> original;

            public ArrayFilter(ArrayAdapter adapter) => this.adapter = adapter;

            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                original ??= adapter.items;
                string prefix = constraint?.ToString().ToLowerInvariant() ?? "";
                var kept = original.Where(i => prefix.Length == 0 || $" {i}".ToLowerInvariant().Contains(" " + prefix)).ToList();
                return new FilterResults { Count = kept.Count, Values = new Holder(kept) };
            }

            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                adapter.items = ((Holder)results.Values).Items;
                if (results.Count > 0)
                {
                    adapter.NotifyDataSetChanged();
                }
                else
                {
                    adapter.NotifyDataSetInvalidated();
                }
            }

            private sealed class Holder : Java.Lang.Object
            {
                public Holder(List<object> items) => Items = items;

                public List<object> Items { get; }
            }
        }
    }

    public partial class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId) { }

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, objects.Cast<object>()) { }

        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, objects.Cast<object>()) { }

        protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract partial class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        internal readonly List<AdapterView> observers = new();

        public BaseExpandableListAdapter() { }

        protected BaseExpandableListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int GroupCount { get; }

        public abstract bool HasStableIds { get; }

        public abstract int GetChildrenCount(int groupPosition);

        public abstract Java.Lang.Object GetGroup(int groupPosition);

        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);

        public abstract long GetGroupId(int groupPosition);

        public abstract long GetChildId(int groupPosition, int childPosition);

        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);

        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);

        public abstract bool IsChildSelectable(int groupPosition, int childPosition);

        public virtual void NotifyDataSetChanged() => observers.ToList().ForEach(o => o.OnDataSetChanged());

        public virtual void NotifyDataSetInvalidated() => observers.ToList().ForEach(o => o.OnDataSetChanged());
    }

    public abstract partial class Filter : Java.Lang.Object
    {
        public Filter() { }

        protected Filter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);

        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);

        public void InvokeFilter(string constraint) => InvokeFilter(constraint == null ? null : new Java.Lang.String(constraint));

        /// <summary>Filters on the UI thread, after what is queued there: PerformFiltering, then PublishResults.</summary>
        public void InvokeFilter(Java.Lang.ICharSequence constraint) =>
            new Handler(Looper.MainLooper).Post(() => PublishResults(constraint, PerformFiltering(constraint) ?? new FilterResults()));

        public partial class FilterResults : Java.Lang.Object
        {
            public int Count { get; set; }

            public Java.Lang.Object Values { get; set; }
        }
    }

    public abstract partial class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        private bool populatePending;
        private protected object adapter;
        private IOnItemClickListener itemClickListener;
        private EventHandler<ItemClickEventArgs> itemClick;
        private IOnItemSelectedListener itemSelectedListener;

        public AdapterView(Context context) : base(context) { }

        public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public AdapterView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        private static List<AdapterView> ObserversOf(object adapter) => adapter switch
        {
            BaseAdapter a => a.observers,
            BaseExpandableListAdapter e => e.observers,
            _ => null,
        };

        /// <summary>Sets the adapter; the item views are asked for afresh, none is reused.</summary>
        private protected void AttachAdapter(object value)
        {
            ObserversOf(adapter)?.Remove(this);
            adapter = value;
            ObserversOf(adapter)?.Add(this);
            RemoveAllViews();
            OnDataSetChanged();
        }

        /// <summary>The adapter's data changed: the item views are asked for again on the UI thread.</summary>
        internal void OnDataSetChanged()
        {
            if (!populatePending)
            {
                populatePending = true;
                Post(() =>
                {
                    populatePending = false;
                    if (!IsDisposed)
                    {
                        Populate();
                    }
                });
            }
        }

        /// <summary>Asks the adapter for every item view, passing the old ones as convert views, and holds them as children.</summary>
        private protected abstract void Populate();

        /// <summary>Replaces the children by the views made by <paramref name="make"/> from a convert view of the old ones.</summary>
        private protected void Refill(int count, Func<int, View, View> make, Func<int, View, bool> fits = null)
        {
            var scrap = children.ToList();
            RemoveAllViews();
            for (int i = 0; i < count; i++)
            {
                View old = scrap.FirstOrDefault(v => fits?.Invoke(i, v) ?? true);
                scrap.Remove(old);
                View view = make(i, old);
                if (view == null)
                {
                    continue;
                }
                (view.Parent as ViewGroup)?.RemoveView(view);
                AddView(view);
            }
        }

        public virtual int Count => (adapter as IAdapter)?.Count ?? 0;

        public int SelectedItemPosition { get; private protected set; } = InvalidPosition;

        private protected long GetItemIdAtPosition(int position) => position < 0 || position >= Count ? long.MinValue : (adapter as IAdapter)?.GetItemId(position) ?? long.MinValue;

        public IOnItemClickListener OnItemClickListener { get => itemClickListener; set => (itemClick, itemClickListener) = (null, value); }

        public event EventHandler<ItemClickEventArgs> ItemClick
        {
            add { itemClickListener = null; itemClick += value; }
            remove => itemClick -= value;
        }

        public IOnItemSelectedListener OnItemSelectedListener { get => itemSelectedListener; set => itemSelectedListener = value; }

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            if (itemClickListener == null && itemClick == null)
            {
                return false;
            }
            itemClickListener?.OnItemClick(this, view, position, id);
            itemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        private protected void RaiseItemSelected(View view, int position)
        {
            if (position == InvalidPosition)
            {
                itemSelectedListener?.OnNothingSelected(this);
                return;
            }
            itemSelectedListener?.OnItemSelected(this, view, position, GetItemIdAtPosition(position));
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => MeasureLinear(widthMeasureSpec, heightMeasureSpec, true);

        protected override void OnLayout(bool changed, int l, int t, int r, int b) => LayoutLinear(true, GravityFlags.Top | GravityFlags.Start);

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);

        protected override void Dispose(bool disposing)
        {
            ObserversOf(adapter)?.Remove(this);
            base.Dispose(disposing);
        }

        public interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public interface IOnItemSelectedListener : IJavaObject
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);

            void OnNothingSelected(AdapterView parent);
        }

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) => (Parent, View, Position, Id) = (parent, view, position, id);

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }

    }

    public abstract partial class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        public AdapterView(Context context) : base(context) { }

        public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public AdapterView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual T Adapter { get => adapter as T; set => AttachAdapter(value); }
    }

    public enum ScrollState
    {
        Idle = 0,
        TouchScroll = 1,
        Fling = 2,
    }

    public abstract partial class AbsListView : AdapterView<IListAdapter>
    {
        private IOnScrollListener scrollListener;
        private float downY, lastY, velocity;
        private bool scrolling;
        private ScrollState scrollState;

        public AbsListView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// This stub never calls the listener's OnScroll, only OnScrollStateChanged. Android calls
        /// OnScroll as the list scrolls and after layout.
        /// </summary>
        public void SetOnScrollListener(IOnScrollListener l) => scrollListener = l;

        /// <summary>Every row is bound again.</summary>
        public void InvalidateViews() => OnDataSetChanged();

        /// <summary>Each row takes its own height, however tall the list is; the rows past its end are scrolled to.</summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            MeasureLinear(widthMeasureSpec, MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), true);
            SetMeasuredDimension(MeasuredWidth, ResolveSize(MeasuredHeight, heightMeasureSpec));
        }

        /// <summary>The row view for a position, made from a convert view.</summary>
        private protected abstract View Bind(int position, View convertView);

        // A vertical drag past the touch slop (8 dp) scrolls the rows, taking the touch from them; released faster than
        // 50 dp/s the list is flung: it scrolls on, a frame each 16 ms, slowing by a twentieth a frame, until it is that
        // slow or at an end. The scroll listener hears each change of state.
        private protected bool TouchScrolls(MotionEvent e)
        {
            float density = Resources.DisplayMetrics.Density;
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    (downY, lastY, scrolling) = (e.RawY, e.RawY, false);
                    ChangeScrollState(ScrollState.Idle);
                    break;
                case MotionEventActions.Move:
                    if (!scrolling && Math.Abs(e.RawY - downY) > 8 * density)
                    {
                        scrolling = true;
                        ChangeScrollState(ScrollState.TouchScroll);
                    }
                    if (scrolling)
                    {
                        ScrollRows((int)(lastY - e.RawY));
                        lastY = e.RawY;
                    }
                    break;
                case MotionEventActions.Up or MotionEventActions.Cancel when scrolling:
                    scrolling = false;
                    velocity = (downY - e.RawY) * 1000f / Math.Max(1, e.EventTime - e.DownTime);
                    bool fling = e.ActionMasked == MotionEventActions.Up && Math.Abs(velocity) > 50 * density;
                    ChangeScrollState(fling ? ScrollState.Fling : ScrollState.Idle);
                    if (fling)
                    {
                        PostDelayed(FlingFrame, 16);
                    }
                    return true;
            }
            return scrolling;
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev) => TouchScrolls(ev);

        private void FlingFrame()
        {
            if (scrollState != ScrollState.Fling)
            {
                return;
            }
            int before = ScrollY;
            ScrollRows((int)(velocity * 16 / 1000));
            velocity *= 0.95f;
            if (ScrollY == before || Math.Abs(velocity) < 50 * Resources.DisplayMetrics.Density)
            {
                ChangeScrollState(ScrollState.Idle);
            }
            else
            {
                PostDelayed(FlingFrame, 16);
            }
        }

        private void ChangeScrollState(ScrollState state)
        {
            if (state != scrollState)
            {
                scrollState = state;
                scrollListener?.OnScrollStateChanged(this, state);
            }
        }

        /// <summary>
        /// Scrolling here moves the view's own scroll offset, so ScrollY follows the list.
        /// Android's ListView instead moves its children and leaves ScrollY at zero.
        /// </summary>
        private void ScrollRows(int dy)
        {
            int before = ScrollY, range = Math.Max(0, (children.LastOrDefault()?.Bottom ?? 0) + PaddingBottom - Height);
            ScrollTo(0, Math.Clamp(before + dy, 0, range));
            for (int i = 0; i < children.Count; i++)
            {
                View row = children[i];
                if ((row.Bottom <= before || row.Top >= before + Height) && row.Bottom > ScrollY && row.Top < ScrollY + Height && Bind(i, row) is View view && view != row)
                {
                    RemoveViewAt(i);
                    AddView(view, i);
                }
            }
        }

        public interface IOnScrollListener : IJavaObject
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);

            void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
        }
    }

    public partial class ListView : AbsListView
    {
        private View touched;

        public ListView(Context context) : this(context, null) { }

        public ListView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public ListView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Every item gets a view, and each view stays a child. Android's ListView makes views only
        /// for the rows in sight and recycles the ones that scroll away.
        /// </summary>
        private protected override void Populate() => Refill(Adapter?.Count ?? 0, Bind);

        private protected override View Bind(int position, View convertView) => Adapter.GetView(position, convertView, this);

        /// <summary>A row tapped that does not take the touch itself is an item click of the list.</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (TouchScrolls(e))
            {
                touched = null;
                return true;
            }
            View under = children.LastOrDefault(c => c.Visibility == ViewStates.Visible && e.GetX() >= c.Left && e.GetX() < c.Right && e.GetY() + ScrollY >= c.Top && e.GetY() + ScrollY < c.Bottom);
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    touched = under;
                    return Enabled;
                case MotionEventActions.Up:
                    if (touched != null && touched == under)
                    {
                        ItemTapped(under, IndexOfChild(under));
                    }
                    touched = null;
                    return true;
                case MotionEventActions.Cancel:
                    touched = null;
                    return true;
            }
            return Enabled;
        }

        private protected virtual void ItemTapped(View view, int position) => PerformItemClick(view, position, GetItemIdAtPosition(position));

        /// <summary>The first row not scrolled out of sight above the list.</summary>
        public int FirstVisiblePosition => System.Math.Max(0, children.FindIndex(c => c.Bottom > ScrollY));

        public void SetSelectionFromTop(int position, int y)
        {
            if (GetChildAt(position) is View row)
            {
                ScrollTo(0, row.Top - y);
            }
        }
    }

    public partial class ExpandableListView : ListView
    {
        private readonly HashSet<int> expanded = new();
        private readonly List<(int Group, int Child)> rows = new();
        private HashSet<View> groupViews = new();
        private IOnGroupClickListener groupClickListener;

        public ExpandableListView(Context context) : base(context) { }

        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ExpandableListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public ExpandableListView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected ExpandableListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IExpandableListAdapter ExpandableListAdapter => adapter as IExpandableListAdapter;

        public void SetAdapter(IExpandableListAdapter value)
        {
            expanded.Clear();
            AttachAdapter(value);
        }

        public override int Count => rows.Count;

        public void SetOnGroupClickListener(IOnGroupClickListener onGroupClickListener) => groupClickListener = onGroupClickListener;

        public bool IsGroupExpanded(int groupPosition) => expanded.Contains(groupPosition);

        public bool ExpandGroup(int groupPosition) => ExpandGroup(groupPosition, false);

        public bool ExpandGroup(int groupPosition, bool animate)
        {
            bool changed = groupPosition >= 0 && groupPosition < (ExpandableListAdapter?.GroupCount ?? 0) && expanded.Add(groupPosition);
            if (changed)
            {
                OnDataSetChanged();
            }
            return changed;
        }

        public bool CollapseGroup(int groupPosition)
        {
            bool changed = expanded.Remove(groupPosition);
            if (changed)
            {
                OnDataSetChanged();
            }
            return changed;
        }

        public void SetSelectedGroup(int groupPosition)
        {
            int row = rows.IndexOf((groupPosition, -1));
            if (row >= 0)
            {
                SelectedItemPosition = row;
                ScrollTo(0, GetChildAt(row)?.Top ?? 0);
            }
        }

        /// <summary>A group's header, then its children where it is expanded; group and child views are reused only as their own kind.</summary>
        private protected override void Populate()
        {
            var list = ExpandableListAdapter;
            rows.Clear();
            var wereGroups = groupViews;
            groupViews = new();
            for (int g = 0; g < (list?.GroupCount ?? 0); g++)
            {
                rows.Add((g, -1));
                for (int c = 0; expanded.Contains(g) && c < list.GetChildrenCount(g); c++)
                {
                    rows.Add((g, c));
                }
            }
            Refill(rows.Count, Bind, (i, v) => wereGroups.Contains(v) == rows[i].Child < 0);
        }

        private protected override View Bind(int position, View convertView)
        {
            var list = ExpandableListAdapter;
            var (g, c) = rows[position];
            View view = c < 0 ? list.GetGroupView(g, expanded.Contains(g), convertView, this) : list.GetChildView(g, c, c == list.GetChildrenCount(g) - 1, convertView, this);
            if (c < 0 && view != null)
            {
                groupViews.Add(view);
            }
            return view;
        }

        private protected override void ItemTapped(View view, int position)
        {
            var (group, child) = rows[position];
            // A tap on a child row raises nothing in this stub. Android hands such a tap to an
            // OnChildClickListener, which this stub has no way to set.
            if (child >= 0)
            {
                return;
            }
            bool handled = groupClickListener?.OnGroupClick(this, view, group, ExpandableListAdapter.GetGroupId(group)) ?? false;
            if (!handled && !CollapseGroup(group))
            {
                ExpandGroup(group);
            }
        }

        public interface IOnGroupClickListener : IJavaObject
        {
            bool OnGroupClick(ExpandableListView parent, View clickedView, int groupPosition, long id);
        }
    }

    public abstract partial class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        public AbsSpinner(Context context) : base(context) { }

        public AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        private int notifiedPosition = InvalidPosition;

        public override ISpinnerAdapter Adapter
        {
            get => base.Adapter;
            set
            {
                SelectedItemPosition = value?.Count > 0 ? 0 : InvalidPosition;
                base.Adapter = value;
            }
        }

        public virtual void SetSelection(int position) => SetSelection(position, false);

        /// <summary>Selects the item; the spinner shows its view, and the selection listeners hear of it on the UI thread, as after Android's next layout.</summary>
        public virtual void SetSelection(int position, bool animate)
        {
            if (position >= 0 && position < Count && position != SelectedItemPosition)
            {
                SelectedItemPosition = position;
                OnDataSetChanged();
            }
        }

        /// <summary>Shows the selected item's view only, and tells the listeners of a new selection.</summary>
        private protected override void Populate()
        {
            var list = Adapter;
            if (SelectedItemPosition >= (list?.Count ?? 0) || (SelectedItemPosition < 0 && list?.Count > 0))
            {
                SelectedItemPosition = list?.Count > 0 ? 0 : InvalidPosition;
            }
            int selected = SelectedItemPosition;
            Refill(selected < 0 ? 0 : 1, (i, old) => list.GetView(selected, old, this));
            if (selected != notifiedPosition)
            {
                notifiedPosition = selected;
                RaiseItemSelected(GetChildAt(0), selected);
            }
        }
    }

    public partial class Spinner : AbsSpinner
    {
        public Spinner(Context context) : this(context, null) { }

        public Spinner(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) =>
            Clickable = LayoutAttrs.Bool(context, attrs, "clickable", true);

        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Opens the drop-down: a popup with the adapter's drop-down views; tapping one selects it and closes the popup.</summary>
        public override bool PerformClick()
        {
            if (base.PerformClick() || Adapter is not { Count: > 0 } list)
            {
                return true;
            }
            var items = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            var popup = new PopupWindow(items, Width, LayoutParams.WrapContent, true);
            for (int i = 0; i < list.Count; i++)
            {
                int position = i;
                View view = list.GetDropDownView(i, null, items);
                view.Click += (s, a) =>
                {
                    SetSelection(position);
                    popup.Dismiss();
                };
                items.AddView(view);
            }
            popup.ShowAsDropDown(this);
            return true;
        }
    }
}
