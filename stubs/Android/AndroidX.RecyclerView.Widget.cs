// Stand-in for AndroidX.RecyclerView.Widget (Xamarin.AndroidX.RecyclerView, not served): a list that
// asks its adapter for a view holder per item (OnCreateViewHolder + OnBindViewHolder) and holds the
// item views as its children. No recycling or scrolling: every item is bound.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;

        private Adapter adapter;

        public RecyclerView(Context context) : base(context) { }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Empty in this stub, so item views are never positioned, whereas the real RecyclerView
        /// lays out its children through its LayoutManager.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        public LayoutManager GetLayoutManager() => layoutManager;

        private LayoutManager layoutManager;

        public virtual void SetLayoutManager(LayoutManager layout)
        {
            layoutManager = layout;
            if (layout != null)
            {
                layout.RecyclerView = this;
            }
        }

        public Adapter GetAdapter() => adapter;

        public virtual void SetAdapter(Adapter newAdapter)
        {
            if (adapter != null)
            {
                adapter.Observers.Remove(this);
            }
            adapter = newAdapter;
            adapter?.Observers.Add(this);
            Populate();
        }

        /// <summary>Creates and binds a holder for every item of the adapter; the item views become the children.</summary>
        internal void Populate()
        {
            RemoveAllViews();
            // Creates and binds a holder for every item at once, unlike the real RecyclerView,
            // which binds only the items in view and recycles holders.
            for (int position = 0; adapter != null && position < adapter.ItemCount; position++)
            {
                ViewHolder holder = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(position));
                adapter.OnBindViewHolder(holder, position);
                AddView(holder.ItemView);
            }
        }

        public abstract partial class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Observers = new List<RecyclerView>();

            protected Adapter() { }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }

            public virtual int GetItemViewType(int position) => 0;

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public void NotifyDataSetChanged() => Observers.ToList().ForEach(r => r.Populate());
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) => ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null");

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public View ItemView { get; }
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView RecyclerView { get; set; }

            protected LayoutManager() { }

            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        }
    }

    /// <summary>Keeps the position scrolled to; every item is laid out, so the first visible one is that position.</summary>
    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        private int scrollPosition;

        public LinearLayoutManager(Context context) { }

        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Only stores the position, which FindFirstVisibleItemPosition then reports clamped to the
        /// item range; the real method scrolls the list.
        /// </summary>
        public virtual void ScrollToPosition(int position) => scrollPosition = position;

        public int FindFirstVisibleItemPosition()
        {
            int count = RecyclerView?.GetAdapter()?.ItemCount ?? 0;
            return count == 0 ? RecyclerView.NoPosition : Math.Clamp(scrollPosition, 0, count - 1);
        }
    }

    public partial class GridLayoutManager : LinearLayoutManager
    {
        /// <summary>
        /// The span count is only stored; nothing lays items out in a grid.
        /// </summary>
        public GridLayoutManager(Context context, int spanCount) : base(context) => SpanCount = spanCount;

        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int SpanCount { get; set; }
    }
}
