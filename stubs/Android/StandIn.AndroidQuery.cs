// Stand-in for the android-query Java library (com.androidquery), which no registry serves: the part that
// the binding in Com/Androidquery calls (AQuery's constructor on a view, and AbstractAQuery.shouldDelay for
// a row of a list), run in the stand-in Java VM (StandIn.JavaVM).
using System.Runtime.CompilerServices;
using Android.Views;
using Android.Widget;

namespace StandIn.AndroidQuery
{
    /// <summary>com.androidquery.AQuery: queries on the views under a root view.</summary>
    internal sealed class AQuery : AbstractAQuery
    {
        public AQuery(View root) : base(root) { }
    }

    /// <summary>com.androidquery.AbstractAQuery, where AQuery's queries are declared.</summary>
    internal abstract class AbstractAQuery
    {
        // The library's memory cache of images by URL: it holds the images loaded through it, and the launcher loads none.
        private static readonly HashSet<string> memoryCache = new();
        private static readonly ConditionalWeakTable<AbsListView, ListScroll> lists = new();

        private readonly View root;

        protected AbstractAQuery(View root) => this.root = root;

        /// <summary>
        /// Whether to put off loading a row's image: yes while the list that holds the row is flung and the image is not
        /// in memory. The library listens to the list's scrolling for it, and binds the rows again once the list is at rest.
        /// </summary>
        public bool ShouldDelay(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent, string url)
        {
            if (parent is not AbsListView list)
            {
                return false;
            }
            ListScroll scroll = lists.GetValue(list, l => new ListScroll(l));
            if (scroll.State != ScrollState.Fling || memoryCache.Contains(url))
            {
                return false;
            }
            scroll.Delayed = true;
            return true;
        }

        private sealed class ListScroll : Java.Lang.Object, AbsListView.IOnScrollListener
        {
            public ListScroll(AbsListView list) => list.SetOnScrollListener(this);

            public ScrollState State { get; private set; }

            public bool Delayed { get; set; }

            public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount) { }

            public void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
            {
                State = scrollState;
                if (scrollState == ScrollState.Idle && Delayed)
                {
                    Delayed = false;
                    view.InvalidateViews();
                }
            }
        }
    }
}
