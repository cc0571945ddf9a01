// Stand-in for AndroidX.ViewPager2 (Xamarin.AndroidX.ViewPager2, not served): a pager over a
// RecyclerView adapter that shows its current page as its child (a FragmentStateAdapter's fragment,
// created and added through the fragment manager) and tells its callbacks which page is selected.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager2.Adapter;

namespace AndroidX.ViewPager2.Widget
{
    using Fragment = AndroidX.Fragment.App.Fragment;
    using FragmentManager = AndroidX.Fragment.App.FragmentManager;
    using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

    public sealed partial class ViewPager2 : ViewGroup
    {
        private readonly List<OnPageChangeCallback> callbacks = new List<OnPageChangeCallback>();
        private RecyclerView.Adapter adapter;
        private Fragment currentFragment;
        private bool firstLayoutPending;

        public ViewPager2(Context context) : base(context) { }

        public ViewPager2(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ViewPager2(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        /// <summary>The page fills the pager, as a ViewPager2 page (match_parent) does.</summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            for (int i = 0; i < ChildCount; i++)
            {
                GetChildAt(i).Measure(MeasureSpec.MakeMeasureSpec(MeasuredWidth, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(MeasuredHeight, MeasureSpecMode.Exactly));
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            for (int i = 0; i < ChildCount; i++)
            {
                GetChildAt(i).Layout(0, 0, r - l, b - t);
            }
        }

        public int CurrentItem { get; private set; }

        /// <summary>
        /// Only stored: this stub handles no touch, so the page never changes by swiping, whatever
        /// the value.
        /// </summary>
        public bool UserInputEnabled { get; set; } = true;

        /// <summary>Setting an adapter shows its page; at the next layout (a UI-thread turn) the page is reported selected.</summary>
        public RecyclerView.Adapter Adapter
        {
            get => adapter;
            set
            {
                ClearPage();
                // The pager does not join the adapter's observers, so NotifyDataSetChanged leaves
                // the shown page as it is, whereas ViewPager2 rebinds its pages on data changes.
                adapter = value;
                CurrentItem = 0;
                ShowPage();
                if (adapter != null && adapter.ItemCount > 0)
                {
                    firstLayoutPending = true;
                    Post(() =>
                    {
                        if (firstLayoutPending && adapter == value)
                        {
                            firstLayoutPending = false;
                            Dispatch(CurrentItem);
                        }
                    });
                }
            }
        }

        public void RegisterOnPageChangeCallback(OnPageChangeCallback callback) => callbacks.Add(callback);

        public void UnregisterOnPageChangeCallback(OnPageChangeCallback callback) => callbacks.Remove(callback);

        /// <summary>
        /// smoothScroll is ignored and no scroll state is ever reported; the page is swapped at
        /// once, where ViewPager2 animates a smooth change and reports its scroll states.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.ItemCount <= 0)
            {
                return;
            }
            item = Math.Clamp(item, 0, adapter.ItemCount - 1);
            if (item == CurrentItem)
            {
                return;
            }
            firstLayoutPending = false;
            ClearPage();
            CurrentItem = item;
            ShowPage();
            Dispatch(item);
        }

        private void Dispatch(int item)
        {
            foreach (OnPageChangeCallback callback in callbacks.ToList())
            {
                callback.OnPageSelected(item);
                callback.OnPageScrolled(item, 0, 0);
            }
        }

        /// <summary>
        /// Only the current page exists, as this pager's single child; ViewPager2 hosts its pages
        /// in an internal RecyclerView.
        /// </summary>
        private void ShowPage()
        {
            if (adapter is FragmentStateAdapter fragments && adapter.ItemCount > 0)
            {
                currentFragment = fragments.CreateFragment(CurrentItem);
                fragments.FragmentManager.AddNow(currentFragment, this, "f" + CurrentItem);
            }
            else if (adapter != null && adapter.ItemCount > 0)
            {
                RecyclerView.ViewHolder holder = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(CurrentItem));
                adapter.OnBindViewHolder(holder, CurrentItem);
                AddView(holder.ItemView);
            }
        }

        private void ClearPage()
        {
            if (currentFragment != null && adapter is FragmentStateAdapter fragments)
            {
                fragments.FragmentManager.RemoveNow(currentFragment);
            }
            currentFragment = null;
            RemoveAllViews();
        }

        public abstract partial class OnPageChangeCallback : Java.Lang.Object
        {
            protected OnPageChangeCallback() { }

            protected OnPageChangeCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public virtual void OnPageScrollStateChanged(int state) { }

            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }

            public virtual void OnPageSelected(int position) { }
        }
    }
}

namespace AndroidX.ViewPager2.Adapter
{
    using Fragment = AndroidX.Fragment.App.Fragment;
    using FragmentManager = AndroidX.Fragment.App.FragmentManager;
    using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

    /// <summary>An adapter of pages that are fragments, each made by CreateFragment and added through the fragment manager.</summary>
    public abstract partial class FragmentStateAdapter : RecyclerView.Adapter
    {
        protected FragmentStateAdapter(FragmentManager fragmentManager, AndroidX.Lifecycle.Lifecycle lifecycle)
        {
            FragmentManager = fragmentManager;
            Lifecycle = lifecycle;
        }

        protected FragmentStateAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal FragmentManager FragmentManager { get; }

        internal AndroidX.Lifecycle.Lifecycle Lifecycle { get; }

        public abstract Fragment CreateFragment(int position);

        public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) => new FragmentViewHolder(new View(parent.Context));

        public sealed override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) { }
    }

    public sealed partial class FragmentViewHolder : RecyclerView.ViewHolder
    {
        internal FragmentViewHolder(View itemView) : base(itemView) { }
    }
}
