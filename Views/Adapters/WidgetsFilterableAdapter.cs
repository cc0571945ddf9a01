/*
 * Shows widget previews in a list and narrows them by a text query. FilteredWidgetInfoList drives
 * Count and GetView. OriginalWidgetInfoList is copied from the filtered list on the first
 * filtering pass and then serves as the source for every later query. AppListFilter matches in
 * PerformFiltering and passes the hits as Java objects in FilterResults. PublishResults converts
 * them back, replaces the filtered list and notifies the view. Disposing the adapter disposes the
 * filter, which then ignores further calls.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Widgets;
using Com.TalmeRex.Launcher.WinX.Widgets;
using Java.Lang;
using System.Linq;
using static Android.Widget.Filter;

namespace Com.TalmeRex.Launcher.WinX.Views.Adapters
{
    public class WidgetsFilterableAdapter : ArrayAdapter<LauncherAppWidgetInfo>, IFilterable, AdapterView.IOnItemClickListener
    {
        private static readonly new string TAG = "TalmeRexWinX_" + typeof(WidgetsFilterableAdapter).Name;
        private bool isDisposed = false;

        private AppListFilter listFilter;

        /// <summary>
        /// Null until the first filtering pass fills it with a copy of the then-current filtered
        /// list.
        /// </summary>
        private IList<LauncherAppWidgetInfo> OriginalWidgetInfoList { get; set; }
        private IList<LauncherAppWidgetInfo> FilteredWidgetInfoList { get; set; }

        public WidgetsFilterableAdapter(Context context, int resourceId, IList<LauncherAppWidgetInfo> widgetInfoList) : base(context, resourceId, widgetInfoList)
        {
            this.listFilter = new AppListFilter(this);
            // The constructor list is used directly as the initial filtered list, so the first
            // filtering pass copies exactly it into the original list.
            this.FilteredWidgetInfoList = widgetInfoList;
        }

        protected WidgetsFilterableAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override int Count => FilteredWidgetInfoList.Count;

        public override Filter Filter => this.listFilter;
        public override View GetView(int position, View appView, ViewGroup parent)
        {
            if (position >= this.FilteredWidgetInfoList.Count) //can happen with persistent filter after external app removal (both from hide or uninstalled)
            {
                // Clamped to the last item: with a count of 5 and position 6, item 4 is shown.
                position = this.FilteredWidgetInfoList.Count - 1;
            }

            WidgetPreviewControl widgetPreviewControl;
            // A recycled control gets only the lighter InitializeLight pass for the new item; a
            // new control gets the full Initialize.
            if (appView != null)
            {
                widgetPreviewControl = (WidgetPreviewControl)appView;
                widgetPreviewControl.InitializeLight(this.FilteredWidgetInfoList[position]);
            }
            else
            {
                // Context is cast to MainActivity, so the adapter must be built with that activity
                // as its context.
                widgetPreviewControl = new WidgetPreviewControl((MainActivity)base.Context);
                widgetPreviewControl.Initialize(this.FilteredWidgetInfoList[position]);
            }
            return widgetPreviewControl;
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            if (view is Controls.AppControlBase appControl)
            {
                appControl.OnClick(appControl);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (this.isDisposed)
            {
                return;
            }

            if (disposing)
            {
                Android.Util.Log.Debug(TAG, "Disposing");

                this.listFilter?.Dispose();
                this.listFilter = null;

                Android.Util.Log.Debug(TAG, "Disposed");
            }

            this.isDisposed = true;

            base.Dispose (disposing);
        }
        /// <summary>
        /// Android runs PerformFiltering on a worker thread and PublishResults on the UI thread;
        /// both touch the adapter's lists, and lockObj guards the one-time copy and the reads of
        /// the original list.
        /// </summary>
        public class AppListFilter : Filter
        {
            private bool isDisposed = false;

            private WidgetsFilterableAdapter adapter;

            private readonly object lockObj = new();

            public AppListFilter(WidgetsFilterableAdapter adapter)
            {
                this.adapter = adapter;
            }

            protected AppListFilter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                FilterResults results = new();

                try
                {
                    // After disposal, or without an adapter, an empty FilterResults is returned.
                    if (this.isDisposed || this.adapter == null)
                    {
                        return results;
                    }

                    if (this.adapter.OriginalWidgetInfoList == null) //this is to assure when changing apps, the result always will be the original list
                    {
                        lock (this.lockObj)
                        {
                            // Select(t => t).ToList() builds a new list, so later replacement of
                            // FilteredWidgetInfoList does not change the original.
                            this.adapter.OriginalWidgetInfoList = this.adapter.FilteredWidgetInfoList.Select(t => t).ToList();
                        }
                    }

                    // A null or empty query restores the full original list.
                    if (constraint == null || constraint.Length() == 0)
                    {
                        lock (this.lockObj)
                        {
                            results.Values = Java.Lang.Object.FromArray(this.adapter.OriginalWidgetInfoList.Select(r => r.ToJavaObject()).ToArray());
                            results.Count = this.adapter.OriginalWidgetInfoList.Count;
                        }

                        return results;
                    }
                    else
                    {
                        List<LauncherAppWidgetInfo> filteredList = new();

                        if (this.adapter.OriginalWidgetInfoList.Any())
                        {
                            // A widget matches when its label contains the query, ignoring case
                            // under the current culture, or its package name contains it, ignoring
                            // case ordinally; e.g. the query "clock" matches the label "World
                            // Clock".
                            filteredList.AddRange(this.adapter.OriginalWidgetInfoList.Where(widgetInfo => widgetInfo.Label.Contains(constraint.ToString(), StringComparison.CurrentCultureIgnoreCase) || widgetInfo.PackageName.Contains(constraint.ToString(), StringComparison.OrdinalIgnoreCase)));
                        }

                        // Items are wrapped as Java objects because FilterResults.Values holds a
                        // Java object, which PublishResults unwraps with ToNetObject.
                        results.Values = Java.Lang.Object.FromArray(filteredList.Select(r => r.ToJavaObject()).ToArray());
                        results.Count = filteredList.Count;
                    }
                }
                catch { }
                finally
                {
                    // Any exception during matching is swallowed, leaving the results as built so
                    // far, and the constraint's wrapper is released either way.
                    constraint?.Dispose();
                }

                return results;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                try
                {
                    if (this.isDisposed || this.adapter == null)
                    {
                        return;
                    }

                    using Java.Lang.Object filteredResults = results.Values;
                    // Null Values leaves an empty filtered list, so Count becomes zero.
                    if (results.Values != null)
                    {
                        var filteredList = filteredResults.ToArray<Java.Lang.Object>().Select(a => a.ToNetObject<LauncherAppWidgetInfo>()).ToList();
                        this.adapter.FilteredWidgetInfoList = filteredList.ToList();
                    }
                    else
                    {
                        this.adapter.FilteredWidgetInfoList = new List<LauncherAppWidgetInfo>();
                    }

                    // An empty result invalidates the data set, while any match notifies a change
                    // so the list redraws with the new Count.
                    if (results.Count > 0)
                    {
                        this.adapter.NotifyDataSetChanged();
                    }
                    else
                    {
                        this.adapter.NotifyDataSetInvalidated();
                    }
                }
                catch { }
                finally
                {
                    constraint?.Dispose();
                    results?.Dispose();
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (this.isDisposed)
                {
                    return;
                }

                if (disposing)
                {
                    // With the adapter reference dropped, both filter callbacks return early from
                    // now on.
                    this.adapter = null;
                }

                this.isDisposed = true;
                base.Dispose(disposing);
            }
        }
    }
}
