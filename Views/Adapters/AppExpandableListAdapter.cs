/*
 * Backs an expandable list of apps with an optional updated-apps group, an optional recently-used
 * group and one group per starting character, and filters that list by a search string. Each group
 * sits at the same index in three parallel lists: apps, header names and group ids. The Original
 * lists hold the full data. The Filtered lists, which the view reads, either point at the Original
 * lists or hold a result published by the nested AppListFilter. Every update method edits the
 * Original lists, points the Filtered lists back at them and calls NotifyDataSetChanged, which
 * expands each group and raises DataSetChanged. A second adapter highlights the selected row in a
 * spinner's drop-down.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Androidquery;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Java.Interop;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Com.TalmeRex.Launcher.WinX.Views.Adapters;

/// <summary>
/// Declares the event raised when the clear button on the updated-apps header is pressed.
/// </summary>
public interface IOnFreshAppsClearButtonPressed
{
    event EventHandler OnFreshAppsClearButtonPressed;
}

public class AppExpandableListAdapter : BaseExpandableListAdapter, ExpandableListView.IOnGroupClickListener, IFilterable
{
    private static readonly string TAG = "TalmeRexWinX_" + typeof(AppExpandableListAdapter).Name;

    bool isDisposed;

    /// <summary>
    /// Group ids 0 and 1 mark the updated and recently-used groups. Letter groups take ids counting
    /// up from 2, so an id of 2 or more always means a letter group.
    /// </summary>
    public const int UpdatedAppsGroupId = 0;
    const int RecentAppsGroupId = 1;
    const int AllAppsGroupId = 2;
    /// <summary>
    /// Fixes the display order of letter groups: '#' for labels starting with a digit, then A to Z,
    /// then '~' for everything else. These are the keys GetStartCharOfWord returns.
    /// </summary>
    const string AtoZ = "#ABCDEFGHIJKLMNOPQRSTUVWXYZ~";

    public event EventHandler OnFreshAppsClearButtonPressed;
    public event EventHandler OnLabelButtonPressed;
    public event EventHandler DataSetChanged;

    /// <summary>
    /// Resolved from the static instance on every access; used for strings, inflation, settings and
    /// new controls.
    /// </summary>
    MainActivityBase MainActivity => MainActivityBase.MainActivityInstance;

    ExpandableListView parentListView;

    AppListFilter listFilter;

    private readonly Regex alphabetsRegex;
    private readonly Regex numbersRegex;

    /// <summary>
    /// Parallel lists: index i in the apps, names and ids lists describes the same group, so every
    /// insert or removal must touch all three at the same index.
    /// </summary>
    private List<List<App>> OriginalApps { get; set; }
    public List<string> OriginalGroupNames { get; private set; }
    private List<int> OriginalGroupIds { get; set; }
    /// <summary>
    /// The lists the view reads. After any update method they are the same objects as the Original
    /// lists; after a search they hold AppListFilter's result.
    /// </summary>
    private List<List<App>> FilteredApps { get; set; }
    public List<string> FilteredGroupNames { get; private set; }
    private List<int> FilteredGroupIds { get; set; }

    /// <summary>
    /// When false, child controls are created without their image, and GetChildView loads it
    /// afterwards through AQuery.
    /// </summary>
    private readonly bool loadImageRightAway;

    public Filter Filter => listFilter;

    /// <summary>
    /// Filtered names and ids start as the same objects as the Original lists, so GroupCount is 0
    /// until UpdateAllLists runs. OriginalApps and FilteredApps stay null until then, which
    /// GetChildrenCount checks for.
    /// </summary>
    public AppExpandableListAdapter(ExpandableListView parentListView, bool loadImageRightAway = false)
    {
        OriginalGroupNames = new List<string>();
        this.loadImageRightAway = loadImageRightAway;
        FilteredGroupNames = OriginalGroupNames;
        OriginalGroupIds = new List<int>();
        FilteredGroupIds = OriginalGroupIds;
        this.parentListView = parentListView;

        listFilter = new AppListFilter(this);

        // Each regex is tested against a one-character string and accepts only ASCII letters or
        // digits, so a label starting with 'é' falls into the '~' group.
        alphabetsRegex = new Regex("^[a-zA-Z]");
        numbersRegex = new Regex("^[0-9]");
    }

    /// <summary>
    /// Used by the Xamarin.Android runtime to wrap an existing Java object; no field is set here.
    /// </summary>
    protected AppExpandableListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// Rebuilds every group in a fixed order (updated, recently used, then letter groups) and skips
    /// any null or empty input. The caller's updated and recent lists are stored as they are, not
    /// copied. Example: no updated apps, three recent apps, and labels "Maps" and "9Gag" give
    /// [Recent (id 1), '#' (id 2), 'M' (id 3)].
    /// </summary>
    public void UpdateAllLists(List<App> allApps, List<App> recentlyUsedApps, List<App> updatedApps)
    {
        // Invalidates the view before the lists are rebuilt in place.
        NotifyDataSetInvalidated();

        OriginalApps = new List<List<App>>();
        OriginalGroupNames.Clear();
        OriginalGroupIds.Clear();
        if (updatedApps != null && updatedApps.Any())
        {
            OriginalGroupIds.Add(UpdatedAppsGroupId);
            OriginalApps.Add(updatedApps);
            OriginalGroupNames.Add(MainActivity.GetString(Resource.String.startView_updatedApps_Label));
        }
        if (recentlyUsedApps != null && recentlyUsedApps.Any())
        {
            OriginalGroupIds.Add(RecentAppsGroupId);
            OriginalApps.Add(recentlyUsedApps);
            OriginalGroupNames.Add(MainActivity.GetString(Resource.String.startView_recentlyUsedApps_Label));
        }
        if (allApps != null && allApps.Any())
        {
            GroupAllApps(allApps);
        }
        // Pointing Filtered back at Original drops any active search result until the filter runs
        // again.
        FilteredApps = OriginalApps;
        FilteredGroupNames = OriginalGroupNames;
        FilteredGroupIds = OriginalGroupIds;
        NotifyDataSetChanged();
    }

    /// <summary>
    /// A null list only invalidates the view. An empty list removes the recent group. A non-empty
    /// list refills the existing group or inserts a new one.
    /// </summary>
    public void UpdateRecentlyUsedApps(List<App> recentlyUsedApps)
    {
        NotifyDataSetInvalidated();
        if (recentlyUsedApps != null)
        {
            var recentlyUsedAppsGroupId = OriginalGroupIds.IndexOf(RecentAppsGroupId);
            var updatedAppsGroupId = OriginalGroupIds.IndexOf(UpdatedAppsGroupId);
            if (recentlyUsedAppsGroupId == -1)
            {
                if (recentlyUsedApps.Any())
                {
                    // Keeps the recent group right after the updated group. The updated group,
                    // when present, is always at index 0, since UpdateAllLists adds it first and
                    // nothing inserts it anywhere else.
                    int index = (updatedAppsGroupId == -1) ? 0 : 1;
                    OriginalApps.Insert(index, recentlyUsedApps);
                    OriginalGroupNames.Insert(index, MainActivity.GetString(Resource.String.startView_recentlyUsedApps_Label));
                    OriginalGroupIds.Insert(index, RecentAppsGroupId);
                }
            }
            else
            {
                if (recentlyUsedApps.Any())
                {
                    // Refills the stored list object in place, which may be the caller's own list
                    // from an earlier update.
                    var recentlyUsedAppsGroup = OriginalApps[recentlyUsedAppsGroupId];
                    recentlyUsedAppsGroup.Clear();
                    recentlyUsedAppsGroup.AddRange(recentlyUsedApps);
                }
                else
                {
                    // Removes the same index from all three lists so they stay aligned.
                    OriginalGroupNames.RemoveAt(recentlyUsedAppsGroupId);
                    OriginalGroupIds.RemoveAt(recentlyUsedAppsGroupId);
                    OriginalApps.RemoveAt(recentlyUsedAppsGroupId);
                }
            }

            FilteredApps = OriginalApps;
            FilteredGroupNames = OriginalGroupNames;
            FilteredGroupIds = OriginalGroupIds;
            NotifyDataSetChanged();
        }
    }

    /// <summary>
    /// Every data change, including a published filter result, re-expands all groups and raises
    /// DataSetChanged after the base class notifies its observers.
    /// </summary>
    public override void NotifyDataSetChanged()
    {
        base.NotifyDataSetChanged();
        ExpandAllGroupsOnPopulate();
        DataSetChanged?.Invoke(this, new EventArgs());
    }

    /// <summary>
    /// Removes the updated-apps group if it exists. Filtered is reset and the view is notified even
    /// when nothing was removed.
    /// </summary>
    public void RemoveFreshApps()
    {
        NotifyDataSetInvalidated();
        var updatedAppsGroupId = OriginalGroupIds.IndexOf(UpdatedAppsGroupId);
        if (updatedAppsGroupId > -1)
        {
            OriginalGroupNames.RemoveAt(updatedAppsGroupId);
            OriginalGroupIds.RemoveAt(updatedAppsGroupId);
            OriginalApps.RemoveAt(updatedAppsGroupId);
        }
        FilteredApps = OriginalApps;
        FilteredGroupNames = OriginalGroupNames;
        FilteredGroupIds = OriginalGroupIds;
        NotifyDataSetChanged();
    }

    /// <summary>
    /// Buckets apps by first-character key, keeping input order within each bucket, then appends
    /// the non-empty buckets in AtoZ order. Example: "zoom", "Alarm", "7up" and "éclair" give keys
    /// Z, A, # and ~, which become groups '#' (2), 'A' (3), 'Z' (4) and '~' (5).
    /// </summary>
    void GroupAllApps(List<App> allApps)
    {
        var groups = new Dictionary<string, List<App>>();
        foreach (var app in allApps)
        {
            var key = GetStartCharOfWord(app.Label);
            if (groups.ContainsKey(key))
            {
                groups[key].Add(app);
            }
            else
            {
                groups.Add(key, new List<App> { app });
            }
        }

        // Ids continue from 2 and increase only for groups actually added, so they stay
        // consecutive.
        int allAppsGroupId = AllAppsGroupId;
        for (int i = 0; i < AtoZ.Length; i++)
        {
            string groupKey = $"{AtoZ[i]}";
            if (groups.ContainsKey(groupKey))
            {
                OriginalGroupIds.Add(allAppsGroupId++);
                var apps = groups[groupKey];
                OriginalApps.Add(apps);
                OriginalGroupNames.Add(groupKey);
            }
        }
    }

    /// <summary>
    /// Returns the upper-cased first letter, '#' for a leading digit, and '~' for null, blank or
    /// any other first character, or when an exception is thrown.
    /// </summary>
    private string GetStartCharOfWord(string word)
    {
        try
        {
            if (!string.IsNullOrWhiteSpace(word))
            {
                string firstChar = $"{word[0]}";
                if (alphabetsRegex.IsMatch(firstChar))
                {
                    return firstChar.ToUpper();
                }
                else if (numbersRegex.IsMatch(firstChar))
                {
                    return "#";
                }
            }
        }
        catch { }
        return "~";
    }

    /// <summary>
    /// Counts only the groups currently shown, so a search that empties a group also hides its
    /// header.
    /// </summary>
    public override int GroupCount => FilteredGroupNames.Count;

    /// <summary>
    /// Group ids come from FilteredGroupIds; child ids are the child positions.
    /// </summary>
    public override bool HasStableIds => true;

    Filter IFilterable.Filter => listFilter;

    /// <summary>
    /// Items are not exposed as Java objects; GetChildView reads FilteredApps directly.
    /// </summary>
    public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
    {
        return null;
    }

    public override long GetChildId(int groupPosition, int childPosition)
    {
        return childPosition;
    }

    /// <summary>
    /// Returns 0 for a position beyond the shown groups, or before the first update.
    /// </summary>
    public override int GetChildrenCount(int groupPosition)
    {
        if (FilteredApps != null && FilteredApps.Count > groupPosition)
        {
            return FilteredApps[groupPosition].Count;
        }
        return 0;
    }

    /// <summary>
    /// Reuses convertView only when it is the control type this app needs (contact or start-view),
    /// and then calls the lighter InitializeLight. Otherwise it builds a new control with
    /// Initialize. Size and label-size settings are applied only to start-view controls.
    /// </summary>
    public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
    {
        var app = FilteredApps[groupPosition][childPosition];
        AppControlBase view;

        if (app is ContactApp)
        {
            if (convertView is ContactAppControl)
            {
                view = convertView as ContactAppControl;
                view.InitializeLight(app, loadImageRightAway);
            }
            else
            {
                view = new ContactAppControl(MainActivity);
                view.Initialize(app, loadImageRightAway);
            }
        }
        else
        {
            if (convertView is StartViewAppControl)
            {
                view = convertView as StartViewAppControl;
                view.InitializeLight(app, loadImageRightAway);
            }
            else
            {
                view = new StartViewAppControl(MainActivity);
                view.Initialize(app, loadImageRightAway);
            }

            view.SetAppSize(MainActivity.LauncherSettings.StartPanelAppSize);
            view.SetAppLabelSize(MainActivity.LauncherSettings.StartPanelAppLabelSize);
        }

        // When images are not loaded during initialization, AQuery decides whether to postpone the
        // load for this position. If ShouldDelay returns true, LoadImageAsync is not called here.
        if (!loadImageRightAway)
        {
            var q = new AQuery(view);
            if (!q.ShouldDelay(groupPosition, childPosition, false,
                view, parent, "some dummy url"))
            {
                view.LoadImageAsync(app);
            }
        }

        // Re-evaluated on every bind, because a recycled control may previously have shown a row
        // from another group.
        view.IsRecentlyUsedApp = GetGroupId(groupPosition) == RecentAppsGroupId;
        return view;
    }

    public override Java.Lang.Object GetGroup(int groupPosition)
    {
        return null;
    }

    /// <summary>
    /// Positions out of range return 0, which is also the updated-apps id.
    /// </summary>
    public override long GetGroupId(int groupPosition)
    {
        if (FilteredGroupIds.Count > groupPosition)
        {
            return FilteredGroupIds[groupPosition];
        }
        return 0;
    }

    /// <summary>
    /// Recycles convertView as a header. Without one, it inflates the header layout with no parent.
    /// </summary>
    public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
    {
        AppListHeader groupView = null;
        if (convertView != null)
        {
            groupView = convertView as AppListHeader;
        }
        else
        {
            LayoutInflater inflater = (LayoutInflater)MainActivity.GetSystemService(Context.LayoutInflaterService);
            groupView = (AppListHeader) inflater.Inflate(Resource.Layout.AppsListHeader, null, false);
        }

        groupView.Initialize(FilteredGroupNames[groupPosition], (int) GetGroupId(groupPosition));
        // Removing the handler before adding it stops a recycled header from holding it twice, so
        // one press raises the adapter event once.
        groupView.OnClearButtonPressed -= AppListHeader_OnClearButtonPressed;
        groupView.OnClearButtonPressed += AppListHeader_OnClearButtonPressed;
        groupView.OnLabelButtonClicked -= AppHeaderControl_OnLabelButtonClicked;
        groupView.OnLabelButtonClicked += AppHeaderControl_OnLabelButtonClicked;

        return groupView;
    }

    private void AppHeaderControl_OnLabelButtonClicked(object sender, EventArgs e)
    {
        OnLabelButtonPressed?.Invoke(this, new EventArgs());
    }

    private void AppListHeader_OnClearButtonPressed(object sender, EventArgs e)
    {
        OnFreshAppsClearButtonPressed?.Invoke(this, new EventArgs());
    }

    public override bool IsChildSelectable(int groupPosition, int childPosition)
    {
        return true;
    }

    /// <summary>
    /// When registered as the group-click listener, returning true marks the click as handled, so
    /// tapping a header does not collapse its group.
    /// </summary>
    public bool OnGroupClick(ExpandableListView parent, View clickedView, int groupPosition, long id)
    {
        return true;
    }

    /// <summary>
    /// Expands each shown group by position using the list view passed to the constructor.
    /// </summary>
    private void ExpandAllGroupsOnPopulate()
    {
        int groupCount = GroupCount;
        for (int j = 0; j < groupCount; j++)
        {
            parentListView.ExpandGroup(j);
        }
    }

    /// <summary>
    /// Clears all event subscribers and disposes the filter; isDisposed makes repeat calls do
    /// nothing.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (isDisposed) return;

        if (disposing)
        {
            Android.Util.Log.Debug(TAG, "Disposing");

            OnFreshAppsClearButtonPressed = null;
            OnLabelButtonPressed = null;
            DataSetChanged = null;
            parentListView = null;
            listFilter?.Dispose();
            listFilter = null;

            Android.Util.Log.Debug(TAG, "Disposed");
        }
        isDisposed = true;

        base.Dispose(disposing);
    }

    /// <summary>
    /// Android's Filter runs PerformFiltering on a worker thread and PublishResults on the UI
    /// thread. The result passes between them wrapped as a Java object.
    /// </summary>
    public class AppListFilter : Filter
    {
        bool isDisposed;

        AppExpandableListAdapter adapter;
        private readonly object lockObj = new object();

        public AppListFilter(AppExpandableListAdapter adapter)
        {
            this.adapter = adapter;
        }

        protected AppListFilter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// A null or empty constraint returns the Original lists themselves. Otherwise each group
        /// keeps only the apps the search predicate accepts, and groups with no match are dropped
        /// together with their name and id. Any exception leaves the results empty.
        /// </summary>
        protected override Filter.FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
        {
            var filterResults = new Filter.FilterResults();
            try
            {
                if (isDisposed || adapter == null) return filterResults;

                List<List<App>> apps = null;
                List<string> groupHeaders = null;
                List<int> groupIds = null;
                if (constraint == null || constraint.Length() == 0)
                {
                    lock (lockObj)
                    {
                        apps = adapter.OriginalApps;
                        groupHeaders = adapter.OriginalGroupNames;
                        groupIds = adapter.OriginalGroupIds;
                    }
                }
                else if (adapter.OriginalApps.Any())
                {
                    apps = new List<List<App>>();
                    groupHeaders = new List<string>();
                    groupIds = new List<int>();
                    // Example: if the predicate accepts only "Maps", groups Recent [Maps, Chrome]
                    // and 'M' [Maps, Mail] become Recent [Maps] and 'M' [Maps], with their ids
                    // kept.
                    for (int j = 0; j < adapter.OriginalApps.Count; j++)
                    {
                        var filteredApps = adapter.OriginalApps[j].Where((app) => BaseUtilities.SearchAppsFilterPredicate(app, constraint.ToString()));
                        if (filteredApps.Any())
                        {
                            apps.Add(filteredApps.ToList());
                            groupHeaders.Add(adapter.OriginalGroupNames[j]);
                            groupIds.Add(adapter.OriginalGroupIds[j]);
                        }
                    }
                }

                if (apps != null && groupHeaders != null)
                {
                    var filteredResultData = new FilteredResultData
                    {
                        FilteredApps = apps,
                        FilteredGroupNames = groupHeaders,
                        FilteredGroupIds = groupIds
                    };
                    filterResults.Values = filteredResultData.ToJavaObject();
                    // Count is the number of groups, not the number of apps.
                    filterResults.Count = apps.Count;
                }
            }
            catch { }
            finally
            {
                constraint?.Dispose();
            }
            return filterResults;
        }

        /// <summary>
        /// Unwraps the FilteredResultData and swaps it in as the Filtered lists. When there are no
        /// values (no original groups, or an exception while filtering), it only invalidates the
        /// view.
        /// </summary>
        protected override void PublishResults(Java.Lang.ICharSequence constraint, Filter.FilterResults results)
        {
            try
            {
                if (isDisposed || adapter == null) return;

                FilteredResultData filteredResultData = null;
                // The Java wrapper is disposed once its data has been converted back.
                using (var jobj = results.Values)
                {
                    if (jobj != null)
                    {
                        filteredResultData = jobj.ToNetObject<FilteredResultData>();
                    }
                }
                if (filteredResultData != null)
                {
                    adapter.FilteredApps = filteredResultData.FilteredApps;
                    adapter.FilteredGroupNames = filteredResultData.FilteredGroupNames;
                    adapter.FilteredGroupIds = filteredResultData.FilteredGroupIds;
                    adapter.NotifyDataSetChanged();
                }
                else
                {
                    // Reached when filtering produced no values.
                    adapter.NotifyDataSetInvalidated();
                }
            }
            catch { }
            finally
            {
                constraint?.Dispose();
                results?.Dispose();
            }
        }

        /// <summary>
        /// Dropping the adapter reference makes later filter callbacks return early.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (isDisposed) return;

            if (disposing)
            {
                adapter = null;
            }
            isDisposed = true;

            base.Dispose(disposing);
        }
    }
}

/// <summary>
/// A spinner adapter whose drop-down rows come from a custom layout and are tinted by whether they
/// match the spinner's current selection.
/// </summary>
public class CustomSpinnerArrayAdapter : ArrayAdapter<string>
{
    private static readonly string TAG = "TalmeRexWinX_" + typeof(CustomSpinnerArrayAdapter).Name;

    Android.Content.Context context;
    private readonly string[] entries;
    Android.Widget.Spinner spinner;
    bool isDisposed;

    public CustomSpinnerArrayAdapter(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public CustomSpinnerArrayAdapter(Android.Content.Context context, Android.Widget.Spinner spinner, int textViewResourceId, string[] objects) : base(context, textViewResourceId, objects)
    {
        this.context = context;
        entries = objects;
        this.spinner = spinner;
    }

    /// <summary>
    /// Recycles convertView as a TextView. Text comes from the array given to the constructor, so
    /// position must lie within it.
    /// </summary>
    public override View GetDropDownView(int position, View? convertView, ViewGroup parent)
    {
        var inflater = (LayoutInflater) context.GetSystemService(Context.LayoutInflaterService);
        TextView view;
        if (convertView == null)
        {
            view = (TextView) inflater.Inflate(Resource.Layout.CustomSpinnerItem, null);
        }
        else
        {
            view = (TextView) convertView;
        }

        view.Text = entries[position];
        // Only the row at the spinner's selected position gets the lighter contrast color.
        var tintColor = position == spinner.SelectedItemPosition ?
            ThemeUtilities.MyLessDullTextContrastColor : ThemeUtilities.MyDullTextContrastColor;
        view.SetBackgroundColor(tintColor);
        return view;
    }

    /// <summary>
    /// Releases the spinner and context references; isDisposed makes repeat calls do nothing.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (isDisposed) return;

        if (disposing)
        {
            Android.Util.Log.Debug(TAG, "Disposing");

            spinner = null;
            context = null;

            Android.Util.Log.Debug(TAG, "Disposed");
        }
        isDisposed = true;

        base.Dispose(disposing);
    }
}
