/*
 * Shows a panel listing the device's installed app widget providers, sorted by label and filtered
 * as the user types in a search box. Initialize finds the search box, list and close and resize
 * buttons and attaches their listeners. OneTimePopulationWorkAsync clears the query and rebuilds
 * the list adapter, and query text then flows to that adapter's filter. The resize button opens a
 * dialog holding a ResizeControl bound to this view; that control calls back through the
 * IResizableControl arrow and reset methods. Those methods change the view's LayoutParameters and
 * store the new size in LauncherSettings, which WinXSettingsChanged reads back when it reapplies
 * layout.
 */
using Android.Appwidget;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views;
using Com.TalmeRex.Launcher.WinX.Views.Adapters;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Widgets
{
    public class WidgetsPickerLayout : DynamicViewLayoutBase, SearchView.IOnQueryTextListener, IResizableControl
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(WidgetsPickerLayout);

        private SearchView searchTextView;
        private ListView resultListView;
        private IList<LauncherAppWidgetInfo> widgetInfoList;
        private WidgetsFilterableAdapter filteredAdapter;
        /// <summary>
        /// Lower bound for both width and height in the arrow handlers, taken from
        /// DeviceConstants.MinSearchViewSize in Initialize.
        /// </summary>
        private int minWidgetsPickerViewSize;
        /// <summary>
        /// Number of pixels each arrow press adds to or removes from the width or height.
        /// </summary>
        private int sizeChangeStep;
        private ResizeControl resizeControl;
        /// <summary>
        /// Kept so OnDialogDismiss can dismiss the same fragment that OnResizeButtonClicked showed.
        /// </summary>
        private TransparentDialogFragment dialogFrag;
        private CustomFontTextView closeButton;
        private CustomFontTextView resizeButton;

        public WidgetsPickerLayout(Context context) : base(context) { }
        public WidgetsPickerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WidgetsPickerLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected WidgetsPickerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void Initialize()
        {
            Log.Info(TAG, "Initialize");
            base.Initialize();
            minWidgetsPickerViewSize = MainActivityBase.DeviceConstants.MinSearchViewSize;
            sizeChangeStep = MainActivityBase.DeviceConstants.ResizeStep;

            searchTextView = FindViewById<SearchView>(Resource.Id.widgetSearchView);
            searchTextView.SetOnQueryTextListener(this);
            resultListView = FindViewById<ListView>(Resource.Id.widgetsListView);
            closeButton = FindViewById<CustomFontTextView>(Resource.Id.widgetsCloseCustomTextView);
            resizeButton = FindViewById<CustomFontTextView>(Resource.Id.widgetsResizeCustomTextView);

            BaseUtilities.ConfigureAsyncButtonHandlers(resizeButton, OnResizeButtonClicked);
            BaseUtilities.ConfigureAsyncButtonHandlers(closeButton, CloseButton_Click);
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Closes the picker by updating dynamic view visibility with a null target and false,
            // discarding the out result.
            BaseUtilities.UpdateDynamicViewsVisibility(MainActivityBase, null, out _, false);
        }

        #region Populate Items
        private void InitializeAdapter()
        {
            Log.Info(TAG, "Initialize");

            try
            {
                // Rebuilt from scratch on each call, so widgets installed or removed since the
                // last population show up.
                widgetInfoList = new List<LauncherAppWidgetInfo>();
                foreach (var widget in MainActivityBase.AppWidgetHost.GetInstalledProviders())
                { widgetInfoList.Add(new LauncherAppWidgetInfo(MainActivityBase, widget)); }
                // Sorts by Label with the default string comparer, giving the order the list and
                // filter start from.
                widgetInfoList = widgetInfoList.OrderBy(t => t.Label).ToList();

                // The old adapter is kept aside and disposed only after the list view has been
                // switched to the new one, so the list never points at a disposed adapter.
                var existingAdapter = filteredAdapter;
                DisposeExistingWidgetListChildren();
                filteredAdapter = new WidgetsFilterableAdapter(MainActivityBase, Resource.Layout.widget_picker_cell, widgetInfoList);
                // The same adapter object serves as both item click listener and data source, so
                // widget taps are handled by the adapter.
                resultListView.OnItemClickListener = filteredAdapter;
                resultListView.Adapter = filteredAdapter;
                existingAdapter?.Dispose();
            }
            catch (Exception e)
            {
                // A failure here is logged and reported, and the list keeps whatever adapter it
                // had when the exception was thrown.
                Log.Error(TAG, $"Initialize: Exception: {e}");
                BaseUtilities.SendEmailForBenignException(MainActivityBase, e, "WidgetPickerLayout.InitializeAdapter. Investigate");
            }
        }

        /// <summary>
        /// An interval of 0 together with RecurringPopulationWorkAsync returning false means the
        /// picker does no periodic refresh; its content changes only on one-time population.
        /// </summary>
        protected override int RecurringIntervalInMilliSeconds => 0;

        /// <summary>
        /// These flags tell the resize dialog that the picker resizes smoothly, allows width
        /// changes and supports OnResetSize.
        /// </summary>
        bool IResizableControl.SupportSmoothResize => true;

        bool IResizableControl.IsWidthChangeable => true;

        bool IResizableControl.SupportsResettingSize => true;

        protected async override Task OneTimePopulationWorkAsync()
        {
            Log.Info(TAG, "Inside OneTimePopulationWorkAsync");
            // Clears the previous search first; passing false avoids a submit, and if the text
            // change fires before the first adapter exists OnQueryTextChange skips it through its
            // null check.
            searchTextView.SetQuery(string.Empty, false);
            InitializeAdapter();
            await Task.Delay(0);
        }

        protected async override Task<bool> RecurringPopulationWorkAsync() { await Task.Delay(0); return false; }
        #endregion

        #region Query filtering Methods

        public bool OnQueryTextChange(String newText)
        {
            // Every keystroke re-filters the adapter; any exception from the filter is swallowed
            // so typing never crashes the launcher. Returning false leaves the SearchView's
            // default handling in place.
            try { filteredAdapter?.Filter.InvokeFilter(newText); } catch { }
            return false;
        }

        public bool OnQueryTextSubmit(String query)
        {
            // Filters only when at least one label contains the query, ignoring case; for labels
            // "Clock" and "Calendar", "cal" matches Calendar while "xyz" leaves the list as the
            // last text change filtered it.
            if (widgetInfoList.Any(widgetInfo => widgetInfo.Label.Contains(query, StringComparison.OrdinalIgnoreCase)))
            {
                filteredAdapter.Filter.InvokeFilter(query);
            }
            return false;
        }

        #endregion

        #region Support methods
        protected override void WinXSettingsChanged(object sender = null, System.EventArgs e = null)
        {
            AdjustLayoutAlignmentRules(DynamicViewAlignment.BottomLeft);
            base.WinXSettingsChanged(sender, e);

            // Width and height come from the stored settings, so sizes saved by the arrow and
            // reset handlers are reapplied here.
            var viewLayout = LayoutParameters;
            var winXSettings = MainActivityBase.LauncherSettings;
            viewLayout.Height = winXSettings.WidgetViewHeight;
            viewLayout.Width = winXSettings.WidgetViewWidth;
            this.LayoutParameters = viewLayout;

            var allAppsView = FindViewById<LinearLayout>(Resource.Id.widgetsAllAppsLauncherView);
            // Legacy Windows 10 mode gives square corners on both layers; otherwise the panel
            // itself gets WideRadius and the inner all-apps area gets NarrowRadius.
            var outerRadius = winXSettings.IsLegacyWindows10Mode ? 0 : MainActivityBase.DeviceConstants.NarrowRadius;
            var innerRadius = winXSettings.IsLegacyWindows10Mode ? 0 : MainActivityBase.DeviceConstants.WideRadius;

            BaseUtilities.SetRoundedViewColorAndRadius(this, ThemeUtilities.WindowColor, innerRadius, ThemeUtilities.OutlineColor1);
            // The inner area gets an outline in super dark mode or light mode; in plain dark mode
            // null is passed instead of an outline color.
            BaseUtilities.SetRoundedViewColorAndRadius(allAppsView, ThemeUtilities.WindowContentColor, outerRadius, winXSettings.IsSuperDarkModeActive || !winXSettings.IsDarkMode ? ThemeUtilities.OutlineColor1 : (Color?)null);

        }

        private async void OnResizeButtonClicked(object sender, EventArgs e)
        {
            // The press effect is awaited before the dialog opens; as an async void event handler,
            // errors after this point are handled only by the catch below.
            await BaseUtilities.ShowPressEffectAsync((View)sender);

            try
            {
                string fragmentTag = "WidgetsPickerViewResize_fragment";
                // Any earlier ResizeControl is disposed before a new one replaces it, so repeated
                // clicks do not leave old controls alive.
                resizeControl?.Dispose();
                resizeControl = new ResizeControl(MainActivityBase);
                dialogFrag = new TransparentDialogFragment(resizeControl);
                // Initialize(this) makes this view the target whose IResizableControl methods the
                // control calls.
                resizeControl.Initialize(this);
                dialogFrag.Show(MainActivityBase.SupportFragmentManager, fragmentTag);
            }
            catch (Exception bex)
            {
                BaseUtilities.ShowToast(MainActivityBase, LocalizationUtilities.BetterLuck);
                BaseUtilities.SendEmailForBenignException(MainActivityBase, bex, "Error during WidgetViewResizeButtonClick");
            }
        }

        #endregion

        #region IResizableControl Members

        void IResizableControl.OnDialogLaunch()
        {
        }
        void IResizableControl.OnDialogDismiss()
        {
            // Dismisses the fragment shown in OnResizeButtonClicked, then releases the control it
            // hosted.
            dialogFrag.Dismiss();
            resizeControl?.Dispose();
        }

        public void OnPressDownArrow()
        {
            try
            {
                var layout = this.LayoutParameters;
                // Shrinks the height by one step but never below the minimum: with height 400,
                // step 20 and minimum 300 the result is 380, and from 310 it is Math.Max(300, 290)
                // = 300. There is no upper bound.
                var newHeight = Math.Max(minWidgetsPickerViewSize, MainActivityBase.LauncherSettings.WidgetViewHeight - sizeChangeStep);
                layout.Height = newHeight;
                this.LayoutParameters = layout;

                // The new height is saved so the next press and WinXSettingsChanged start from it,
                // since the step is computed from the stored value rather than the current layout.
                MainActivityBase.LauncherSettings.UpdateWidgetViewHeight(newHeight);
            }
            catch { }
        }
        public void OnPressLeftArrow()
        {
            try
            {
                var layout = this.LayoutParameters;
                // The left arrow widens the panel by one step, mirroring the right arrow, which
                // narrows it.
                var newWidth = Math.Max(minWidgetsPickerViewSize, MainActivityBase.LauncherSettings.WidgetViewWidth + sizeChangeStep);
                layout.Width = newWidth;
                this.LayoutParameters = layout;

                MainActivityBase.LauncherSettings.UpdateWidgetViewWidth(newWidth);
            }
            catch { }
        }
        public void OnPressRightArrow()
        {
            try
            {
                var layout = this.LayoutParameters;
                // Narrows by one step, clamped at the minimum in the same way as the down arrow.
                var newWidth = Math.Max(minWidgetsPickerViewSize, MainActivityBase.LauncherSettings.WidgetViewWidth - sizeChangeStep);
                layout.Width = newWidth;
                this.LayoutParameters = layout;

                MainActivityBase.LauncherSettings.UpdateWidgetViewWidth(newWidth);
            }
            catch { }
        }
        public void OnPressUpArrow()
        {
            try
            {
                var layout = this.LayoutParameters;
                // Grows the height by one step; only the minimum is enforced, so repeated presses
                // keep increasing it.
                var newHeight = Math.Max(minWidgetsPickerViewSize, MainActivityBase.LauncherSettings.WidgetViewHeight + sizeChangeStep);
                layout.Height = newHeight;
                this.LayoutParameters = layout;

                MainActivityBase.LauncherSettings.UpdateWidgetViewHeight(newHeight);
            }
            catch { }
        }

        public void OnResetSize()
        {
            try
            {
                var layout = this.LayoutParameters;
                // Both dimensions return to the device defaults in a single LayoutParameters
                // assignment and are then saved to settings.
                var defaultHeight = MainActivityBase.DeviceConstants.DefaultWidgetViewHeight;
                layout.Height = defaultHeight;
                var defaultWidth = MainActivityBase.DeviceConstants.DefaultWidgetViewWidth;
                layout.Width = defaultWidth;
                this.LayoutParameters = layout;

                MainActivityBase.LauncherSettings.UpdateWidgetViewHeight(defaultHeight);
                MainActivityBase.LauncherSettings.UpdateWidgetViewWidth(defaultWidth);
            }
            catch { }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (IsDisposed) return;

            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                resizeControl?.Dispose();

                // The query listener is cleared before the search view is disposed so no text
                // change reaches this object during teardown.
                searchTextView?.SetOnQueryTextListener(null);
                searchTextView?.Dispose();

                // Handlers are removed with the same methods used in Initialize so the buttons no
                // longer reference this view.
                BaseUtilities.RemoveButtonHandlers(resizeButton, OnResizeButtonClicked);
                BaseUtilities.RemoveButtonHandlers(closeButton, CloseButton_Click);
                closeButton?.Dispose();
                resizeButton?.Dispose();

                DisposeExistingWidgetListChildren();
                // The adapter is detached from the list before it is disposed, and the list is
                // disposed last.
                resultListView.Adapter = null;
                filteredAdapter?.Dispose();
                resultListView?.Dispose();

                Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }
        private void DisposeExistingWidgetListChildren()
        {
            resultListView.DisposeAndRemoveChildren(false);
        }
    }
}
