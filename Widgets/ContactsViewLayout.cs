/*
 * Shows a contacts panel on the launcher: a searchable, expandable list of contacts grouped by
 * name, a vertical bar of index letters, a full letter grid, and buttons to refresh, add, show
 * favorites and resize. Initialize finds the child views, wires the button, search and touch
 * handlers, and subscribes to settings and contact-change events. OneTimePopulationWorkAsync then
 * clears the search and starts the first load. UpdateExpandableListViewDataAsync loads contacts
 * only while contactListInitialized is false, so every reload path clears that flag first. Adapter
 * data changes rebuild the index bar, and the adapter's label button swaps the list for the letter
 * grid until a letter is picked.
 */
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
using System.Threading.Tasks;
using ResizeControl = Com.TalmeRex.Launcher.WinX.Views.Controls.ResizeControl;

namespace Com.TalmeRex.Launcher.WinX.Widgets
{
    /// <summary>
    /// Besides the base view behaviour, this class is its own search listener, the target of the
    /// resize dialog, and the touch listener for the vertical letter bar.
    /// </summary>
    public class ContactsViewLayout : DynamicViewLayoutBase,
        SearchView.IOnQueryTextListener,
        IResizableControl,
        View.IOnTouchListener
    {
        // Constructors

        #region Constructors

        public ContactsViewLayout(Context context) : base(context)
        {
        }

        public ContactsViewLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ContactsViewLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context,
            attrs, defStyleAttr)
        {
        }

        protected ContactsViewLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        #endregion

        // Properties

        #region Properties

        SearchView searchApps;

        /// <summary>
        /// Created in InitializeAdapter. It also acts as the group click listener and supplies
        /// FilteredGroupNames, which PopulateAlphabetLayout turns into letter buttons.
        /// </summary>
        AppExpandableListAdapter expandableListViewAdapter;
        /// <summary>
        /// Chooses which contacts GetAllContactsAsync returns. OnFavoriteContactsButtonClicked
        /// toggles it between AllContacts and FavoriteContacts.
        /// </summary>
        ContactsDisplayFlag currentContactsDisplayFlag;
        /// <summary>
        /// Both values come from device constants in Initialize. Every arrow-press resize moves a
        /// dimension by sizeChangeStep and never lets it fall below minContactsViewSize.
        /// </summary>
        int minContactsViewSize, sizeChangeStep;
        ExpandableListView expandableListView;
        ScrollView alphabetGridScrollView;
        ScrollView alphabetRowScrollView;
        GridLayout alphabetGridLayout;
        GridLayout alphabetRowLayout;
        LinearLayout contactsListViewContainer;

        /// <summary>
        /// indexLetterHeight sets the height of each button in the letter bar, and OnTouch divides
        /// the touch Y by it to find a group, so the two must stay in step.
        /// </summary>
        int indexLetterHeight, indexLetterWidth;
        /// <summary>
        /// The group index chosen last during a touch drag. OnTouch skips repeat jumps while the
        /// finger stays on one letter and resets the value to -1 when the finger lifts.
        /// </summary>
        int earlierGroupIndex;
        LinearLayout contactsSerachViewLayout;
        /// <summary>
        /// Gate for UpdateExpandableListViewDataAsync: contacts are fetched only while this is
        /// false, and it becomes true after a load succeeds.
        /// </summary>
        bool contactListInitialized;

        RibbonButtonControl favoriteContactsButton;
        ProgressBar contactsLoadingProgress;
        TextView emptyContactsMessageTextView;

        /// <summary>
        /// True when the last load returned null or no contacts. The finally block of the load uses
        /// it to choose between the search bar and the empty message.
        /// </summary>
        bool noApps;

        /// <summary>
        /// Recreated on each resize-button press. The earlier instance is disposed first, and
        /// OnDialogDismiss and Dispose dispose it too.
        /// </summary>
        ResizeControl resizeControl;
        TransparentDialogFragment dialogFrag;

        CustomFontTextView addNewContactButton;
        CustomFontTextView refreshContactButton;
        CustomFontTextView resizeButton;

        #endregion

        // Initialization

        #region Initialization

        protected override void Initialize()
        {
            // The list, search and grid views are found before base.Initialize runs, and this
            // class's WinXSettingsChanged reads the list view and the search layout.
            Log.Info(TAG, "Inside Initialize");
            InitializeExpandableListView();

            base.Initialize();

            favoriteContactsButton = FindViewById<RibbonButtonControl>(Resource.Id.favoriteContactsButton);
            favoriteContactsButton.ConfigureAsyncButtonHandlers(OnFavoriteContactsButtonClicked);

            // Copied once here. Later changes to these device constants do not reach the resize
            // arrows.
            minContactsViewSize = MainActivityBase.DeviceConstants.MinContactsViewSize;
            sizeChangeStep = MainActivityBase.DeviceConstants.ResizeStep;

            // Initialize handlers for components
            searchApps = FindViewById<SearchView>(Resource.Id.searchContacts);
            searchApps.SetOnQueryTextListener(this);
            resizeButton = FindViewById<CustomFontTextView>(Resource.Id.contactsViewResizeButton);
            contactsLoadingProgress = FindViewById<ProgressBar>(Resource.Id.contactsLoadingProgress);
            emptyContactsMessageTextView = FindViewById<TextView>(Resource.Id.emptyContactsMessageTextView);

            resizeButton.ConfigureAsyncButtonHandlers(OnResizeButtonClicked);

            addNewContactButton = FindViewById<CustomFontTextView>(Resource.Id.addNewContactButton);
            addNewContactButton.ConfigureAsyncButtonHandlers(OnAddNewContactButtonClicked);

            refreshContactButton = FindViewById<CustomFontTextView>(Resource.Id.refreshContactButton);
            refreshContactButton.ConfigureAsyncButtonHandlers(OnRefreshContactButtonClicked);

            // The adapter needs expandableListView, which InitializeExpandableListView set above.
            InitializeAdapter();

            // Must run before the first PopulateAlphabetLayout or OnTouch, since both read
            // indexLetterHeight. On a fresh field it is 0, and OnTouch would divide by it.
            InitializeIndexLetterHeight();
            indexLetterWidth = MainActivityBase.DeviceConstants.XXWideMargin;

            // These subscriptions are removed in Dispose, so the settings object and the contacts
            // service do not keep calling a disposed view.
            MainActivityBase.LauncherSettings.MakeAppIndexFontSmallSettingChanged +=
                LauncherSettings_MakeAppIndexFontSmallSettingChanged;
            MainActivityBase.ContactsService.ContactChangedAsync += ContactsService_ContactChangedAsync;
        }

        private void InitializeExpandableListView()
        {
            // Get the search layout.
            contactsSerachViewLayout = FindViewById<LinearLayout>(Resource.Id.contactsSearchViewLayout);

            // Initialize the expandable list handler for apps. In addition, also initializes group level 
            // event handlers.
            expandableListView = FindViewById<ExpandableListView>(Resource.Id.contactsExpandableListView);

            // Initialize the scroll view handler
            alphabetGridScrollView =
                FindViewById<ScrollView>(Resource.Id.contactsAlphabetGridScrollView);

            // Initialize the horizontal scroll view for vertical alphabets.
            alphabetRowScrollView =
                FindViewById<ScrollView>(Resource.Id.contactsAlphabetRowScrollView);

            // Initialize the grid layout for alphabet buttons.
            alphabetGridLayout = FindViewById<GridLayout>(Resource.Id.contactsAlphabetGridLayout);

            // Initialize the grid layout for alphabet buttons.
            alphabetRowLayout = FindViewById<GridLayout>(Resource.Id.contactsAlphabetRowLayout);

            // Initialize the contacts list view container.
            contactsListViewContainer =
                FindViewById<LinearLayout>(Resource.Id.contactsListViewContainer);

            // Register a touch handle for the alphabetRowLayout
            alphabetRowLayout.SetOnTouchListener(this);
        }

        /// <summary>
        /// If construction or wiring throws, the error is reported and the adapter may stay null.
        /// ExecuteSearch swallows the failure, and PopulateAlphabetLayout catches and logs it.
        /// </summary>
        private void InitializeAdapter()
        {
            try
            {
                expandableListViewAdapter = new AppExpandableListAdapter(expandableListView, false);
                expandableListView.SetOnGroupClickListener(expandableListViewAdapter);
                expandableListView.SetAdapter(expandableListViewAdapter);
                expandableListViewAdapter.DataSetChanged += ExpandableListViewAdapter_DataSetChanged;
                expandableListViewAdapter.OnLabelButtonPressed += ExpandableListViewAdapter_OnLabelButtonPressed;
            }
            catch (Exception ex)
            {
                MainActivityBase.SendEmailForBenignException(ex,
                    "ContactsViewLayout.InitializeAdapter. Investigate");
            }
        }

        private void InitializeIndexLetterHeight()
        {
            // The small-font setting swaps the per-letter height for the wide margin. This changes
            // both the button height in the bar and the touch-to-group mapping.
            indexLetterHeight = MainActivityBase.LauncherSettings.MakeAppIndexFontSmall
                ? MainActivityBase.DeviceConstants.WideMargin
                : MainActivityBase.DeviceConstants.IndexLetterHeight;
        }

        /// <summary>
        /// Recomputes the letter height, then rebuilds only the vertical bar (organizeColumns
        /// false) so its buttons match the new height and text size.
        /// </summary>
        private void LauncherSettings_MakeAppIndexFontSmallSettingChanged(object sender, EventArgs e)
        {
            InitializeIndexLetterHeight();
            PopulateAlphabetLayout(alphabetRowLayout, false);
        }

        private async Task ContactsService_ContactChangedAsync(object sender, EventArgs e)
        {
            // Task.Delay(0) finishes at once; it only gives the method an await.
            await Task.Delay(0);
            ScrollbarPosition scrollbarPos = expandableListView.VerticalScrollbarPosition;

            // Reuses the refresh path, which clears contactListInitialized and reloads. The
            // handler is async void, so control comes back here at its first await, not when the
            // reload ends.
            OnRefreshContactButtonClicked(null, null);

            // Puts back the scrollbar position value read before the refresh.
            expandableListView.VerticalScrollbarPosition = scrollbarPos;
            return;
        }

        /// <summary>
        /// Fires when the adapter's data changes, for example after UpdateAllLists or a filter, so
        /// the bar lists only the groups currently visible.
        /// </summary>
        private void ExpandableListViewAdapter_DataSetChanged(object sender, EventArgs e)
        {
            PopulateAlphabetLayout(alphabetRowLayout, false);
        }

        #endregion

        // Overrides

        #region Overrides

        protected override int RecurringIntervalInMilliSeconds => 0; // No repeats

        /// <summary>
        /// Runs once to populate the widget. It clears any leftover query without submitting it,
        /// shows the list instead of the letter grid, and starts the load.
        /// </summary>
        protected override async Task OneTimePopulationWorkAsync()
        {
            Log.Info(TAG, "Inside OneTimePopulationWorkAsync");
            await Task.Delay(0);

            searchApps.SetQuery(string.Empty, false);
            HideAlphabetGrid();
            // Not awaited, so this method returns while contacts are still loading. Loading
            // visibility is handled inside the load itself.
            UpdateExpandableListViewDataAsync();
        }

        /// <summary>
        /// With RecurringIntervalInMilliSeconds at 0, this always reports that no further run is
        /// needed.
        /// </summary>
        protected override async Task<bool> RecurringPopulationWorkAsync()
        {
            await Task.Delay(0);

            // Returning false as no repeat.
            return false;
        }

        /// <summary>
        /// Every keystroke filters the adapter at once; submit does the same filtering.
        /// </summary>
        bool SearchView.IOnQueryTextListener.OnQueryTextChange(string newText)
        {
            return ExecuteSearch(newText);
        }

        bool SearchView.IOnQueryTextListener.OnQueryTextSubmit(string query)
        {
            return ExecuteSearch(query);
        }

        /// <summary>
        /// Passes the query to the adapter's filter. Errors, such as a null adapter, are swallowed.
        /// Returning false tells SearchView the listener did not fully handle the event.
        /// </summary>
        bool ExecuteSearch(string query)
        {
            try
            {
                expandableListViewAdapter.Filter.InvokeFilter(query);
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Applies the bottom-left alignment before the base handler, then copies the stored
        /// contacts view size onto the list and restyles the panel and the search bar.
        /// </summary>
        protected override void WinXSettingsChanged(object sender, EventArgs e)
        {
            AdjustLayoutAlignmentRules(DynamicViewAlignment.BottomLeft);
            base.WinXSettingsChanged(sender, e);

            LauncherSettings settings = MainActivityBase.LauncherSettings;
            ViewGroup.LayoutParams expListParams = expandableListView.LayoutParameters;
            expListParams.Height = settings.ContactsViewHeight;
            expListParams.Width = settings.ContactsViewWidth;
            expandableListView.LayoutParameters = expListParams;

            // Legacy Windows 10 mode gives square corners (radius 0) to both the panel and the
            // search bar.
            int cornerRadius = settings.IsLegacyWindows10Mode ? 0 : MainActivityBase.DeviceConstants.NarrowRadius;
            int strokeRadius = settings.IsLegacyWindows10Mode ? 0 : MainActivityBase.DeviceConstants.WideRadius;

            // The panel takes strokeRadius as its corner radius, and the search bar below takes
            // cornerRadius.
            BaseUtilities.SetRoundedViewColorAndRadius(this,
                ThemeUtilities.WindowColor,
                strokeRadius,
                ThemeUtilities.OutlineColor1);

            // The search bar has no outline in normal dark mode. In light mode, or when super-dark
            // mode is on, it uses the first outline color.
            Color? searchViewStrokeColor =
                !settings.IsSuperDarkModeActive && settings.IsDarkMode ? (Color?)null : ThemeUtilities.OutlineColor1;

            BaseUtilities.SetRoundedViewColorAndRadius(contactsSerachViewLayout,
                ThemeUtilities.WindowContentColor,
                cornerRadius,
                searchViewStrokeColor);
        }

        #endregion

        // Widget-specific methods

        #region Widget-specific Methods

        async Task UpdateExpandableListViewDataAsync()
        {
            // Does nothing unless contactListInitialized is false, which the refresh, favorites
            // and contact-change paths all set before calling.
            try
            {
                if (!contactListInitialized)
                {
                    // Without the contacts write permission it returns at once. The finally block
                    // still runs and sets visibility from the noApps value left by an earlier
                    // load.
                    if (!MainActivityBase.PermissionsManager.CheckContactsWritePermission())
                    {
                        return;
                    }

                    // While loading, only the progress bar shows.
                    contactsSerachViewLayout.Visibility = ViewStates.Gone;
                    emptyContactsMessageTextView.Visibility = ViewStates.Gone;
                    contactsLoadingProgress.Visibility = ViewStates.Visible;

                    List<Data.App.App> allContacts =
                        await MainActivityBase.ContactsService.GetAllContactsAsync(currentContactsDisplayFlag);
                    noApps = allContacts == null || allContacts.Count == 0;

                    // Replaces the adapter's lists with the fetched contacts, passing null for the
                    // other two arguments.
                    expandableListViewAdapter.UpdateAllLists(allContacts, null, null);

                    contactListInitialized = true;
                    // Resubmits the current query text so the filter is applied again to the new
                    // data.
                    searchApps.SetQuery(searchApps.Query, true);
                }
            }
            catch { }
            finally
            {
                // The await above can finish after the view has been disposed, so the views are
                // touched only while it is still alive.
                if (!IsDisposed)
                {
                    contactsSerachViewLayout.Visibility = noApps ? ViewStates.Gone : ViewStates.Visible;
                    emptyContactsMessageTextView.Visibility = noApps ? ViewStates.Visible : ViewStates.Gone;
                    contactsLoadingProgress.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Reloads contacts. The grid is hidden and the gate flag cleared first, because the load
        /// does nothing while contactListInitialized is true.
        /// </summary>
        public async void OnRefreshContactButtonClicked(object sender, EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();

            HideAlphabetGrid();
            contactListInitialized = false;
            await UpdateExpandableListViewDataAsync();
        }

        /// <summary>
        /// Shows the press effect and asks the contacts service to add a contact. Any exception is
        /// logged and not rethrown.
        /// </summary>
        public async void OnAddNewContactButtonClicked(object sender, EventArgs e)
        {
            try
            {
                await ((View)sender).ShowPressEffectAsync();
                MainActivityBase.ContactsService.AddContact();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"OnAddNewContactButtonClicked. Exception: {ex}");
            }
        }

        /// <summary>
        /// Toggles between all and favorite contacts and latches the button to match. A flag with
        /// any other value is left unchanged, but the list still reloads.
        /// </summary>
        public async void OnFavoriteContactsButtonClicked(object sender, EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();

            switch (currentContactsDisplayFlag)
            {
                case ContactsDisplayFlag.AllContacts:
                    currentContactsDisplayFlag = ContactsDisplayFlag.FavoriteContacts;
                    favoriteContactsButton.Latched = true;
                    break;
                case ContactsDisplayFlag.FavoriteContacts:
                    currentContactsDisplayFlag = ContactsDisplayFlag.AllContacts;
                    favoriteContactsButton.Latched = false;
                    break;
            }

            HideAlphabetGrid();

            contactListInitialized = false;
            await UpdateExpandableListViewDataAsync();
        }

        /// <summary>
        /// Opens the resize dialog. A new ResizeControl is built each time, wrapped in a
        /// transparent dialog fragment, and given this view as its IResizableControl before the
        /// fragment is shown.
        /// </summary>
        public async void OnResizeButtonClicked(object sender, EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();

            try
            {
                HideAlphabetGrid();

                string tag = "ContactsViewViewResize_fragment";

                resizeControl?.Dispose();
                resizeControl = new ResizeControl(MainActivityBase);

                dialogFrag = new TransparentDialogFragment(resizeControl);

                resizeControl.Initialize(this);

                dialogFrag.Show(MainActivityBase.SupportFragmentManager, tag);
            }
            catch (Exception ex)
            {
                // If any step fails, the user gets a toast saying resize is unavailable and the
                // error is reported.
                BaseUtilities.ShowToast(MainActivityBase, Resource.String.resize_unavailable);
                MainActivityBase.SendEmailForBenignException(ex, "Error during ContactsViewResizeButtonClick");
            }
        }

        /// <summary>
        /// Brings back the normal list state: search bar, list container and letter bar are shown,
        /// and the letter grid is hidden.
        /// </summary>
        void HideAlphabetGrid()
        {
            contactsSerachViewLayout.Visibility = ViewStates.Visible;
            contactsListViewContainer.Visibility = ViewStates.Visible;

            SetAlphabetRowScrollViewVisibility(true);
            alphabetGridScrollView.Visibility = ViewStates.Gone;
        }

        #endregion

        // Alphabet Row and Grid logic

        #region Alphabet Row and Grid Logic

        bool View.IOnTouchListener.OnTouch(View v, MotionEvent e)
        {
            // Down and Move map the finger's Y inside the letter bar to a group index and jump to
            // it only when the index changes. Up clears the last index so the next press on the
            // same letter jumps again.
            switch (e.Action)
            {
                case MotionEventActions.Down:
                case MotionEventActions.Move:
                    // Integer division by the letter height. For example, with indexLetterHeight
                    // 40, a touch at Y 130 gives (int)3.25 = 3, the fourth group.
                    int groupIndex = (int)(e.GetY() / indexLetterHeight);
                    if (groupIndex != earlierGroupIndex)
                    {
                        OnLetterButtonClickAsync(groupIndex);
                    }

                    earlierGroupIndex = groupIndex;
                    break;
                case MotionEventActions.Up:
                    earlierGroupIndex = -1;
                    break;
            }

            // Returns true to consume every touch event, so the bar keeps getting the Move and Up
            // events of the gesture.
            return true;
        }

        /// <summary>
        /// Rebuilds one letter layout from the adapter's filtered group names. organizeColumns true
        /// builds the clickable letter grid with button-sized cells; false builds the vertical bar
        /// sized by the index letter width and height, which is driven by touch.
        /// </summary>
        void PopulateAlphabetLayout(GridLayout gridLayout, bool organizeColumns)
        {
            try
            {
                DeviceConstants dc = MainActivityBase.DeviceConstants;

                // The old buttons lose their handlers and are disposed before RemoveAllViews
                // detaches them.
                DisposeExistingAlphabetRowButtons(gridLayout);

                gridLayout.RemoveAllViews();
                List<string> filteredGroupNames = expandableListViewAdapter.FilteredGroupNames;
                int count = filteredGroupNames.Count;
                int tinyMargin = MainActivityBase.DeviceConstants.TinyMargin;
                int columnWidth = organizeColumns ? dc.ButtonSize : indexLetterWidth;
                int columnHeight = organizeColumns ? dc.ButtonSize : indexLetterHeight;
                int textSize = organizeColumns
                    ? dc.MediumTextSize
                    : MainActivityBase.LauncherSettings.MakeAppIndexFontSmall
                        ? dc.TinyTextSize
                        : dc.SmallTextSize;

                string missingNameStr = MainActivityBase.GetString(Resource.String.missing_name);
                string hashStr = MainActivityBase.GetString(Resource.String.hash);
                // Each button's Tag is the group's index in filteredGroupNames. Skipped names
                // leave gaps, so a tag can be larger than the button's position in the layout.
                for (int i = 0; i < count; i++)
                {
                    string groupName = filteredGroupNames[i];
                    // One-character names become buttons as they are. A longer name gets a button
                    // only if it equals the missing-name or hash resource string, and is then
                    // shown as the uncategorized or three-digit string. Any other longer name gets
                    // no button.
                    if (groupName.Length > 1)
                    {
                        if (groupName == missingNameStr)
                        {
                            groupName = MainActivityBase.GetString(Resource.String.uncategorized);
                        }
                        else if (groupName == hashStr)
                        {
                            groupName = MainActivityBase.GetString(Resource.String.three_digit);
                        }
                        else
                        {
                            continue;
                        }
                    }

                    CustomFontTextView2 button = new CustomFontTextView2(MainActivityBase)
                    { Text = groupName, TextSize = textSize, Tag = i };

                    // The button is added first so that LayoutParameters exists, then its size is
                    // changed and assigned back.
                    gridLayout.AddView(button);
                    ViewGroup.LayoutParams indexLayoutParams = button.LayoutParameters;
                    indexLayoutParams.Width = columnWidth;
                    indexLayoutParams.Height = columnHeight;

                    button.Gravity = GravityFlags.Center;

                    button.LayoutParameters = indexLayoutParams;
                    button.Tag = i;

                    // Only grid buttons get click handlers. The vertical bar is handled by OnTouch
                    // on its parent layout.
                    if (organizeColumns)
                    {
                        button.ConfigureAsyncButtonHandlers(OnLetterButtonClickAsync);
                    }
                }

                if (organizeColumns)
                {
                    // Columns are laid out across the contacts width plus one column. The grid's
                    // scroll view is widened by indexLetterWidth in
                    // ExpandableListViewAdapter_OnLabelButtonPressed.
                    int width = MainActivityBase.LauncherSettings.ContactsViewWidth + columnWidth;
                    BaseUtilities.OrganizeGridLayoutColumns(gridLayout, width, columnWidth);
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"PopulateAlphabetLayout. Exception: {ex}");
            }
        }

        /// <summary>
        /// Click handler for grid buttons: after the press effect, it jumps to the group stored in
        /// the button's Tag.
        /// </summary>
        public async void OnLetterButtonClickAsync(object sender, EventArgs e)
        {
            View button = (View)sender;
            await button.ShowPressEffectAsync();

            OnLetterButtonClickAsync((int)button.Tag);
        }

        /// <summary>
        /// Closes the letter grid, restores the list, search bar and letter bar, then selects the
        /// group. The vertical bar's touch handler also uses this path.
        /// </summary>
        public void OnLetterButtonClickAsync(int groupIndex)
        {
            // Hide Letter Grid
            alphabetGridScrollView.Visibility = ViewStates.Gone;

            // Show Expandable List
            contactsListViewContainer.Visibility = ViewStates.Visible;

            // Show search view
            contactsSerachViewLayout.Visibility = ViewStates.Visible;

            // Show the alphabet bar
            SetAlphabetRowScrollViewVisibility(true);

            expandableListView.SetSelectedGroup(groupIndex);
        }

        void SetAlphabetRowScrollViewVisibility(bool visible)
        {
            SetAlphabetRowScrollViewVisibility(alphabetRowScrollView, visible);
        }

        /// <summary>
        /// Triggered by the adapter's label button. It swaps the list view for a full letter grid,
        /// sized to the stored contacts height and width plus one index column, and rebuilds the
        /// grid's buttons.
        /// </summary>
        void ExpandableListViewAdapter_OnLabelButtonPressed(object sender, EventArgs e)
        {
            // Hide the search view
            contactsSerachViewLayout.Visibility = ViewStates.Gone;

            // Hide the expandableList view container
            contactsListViewContainer.Visibility = ViewStates.Gone;

            // Hide the alphabet bar
            SetAlphabetRowScrollViewVisibility(false);

            // Show the grid of alphabets
            alphabetGridScrollView.Visibility = ViewStates.Visible;

            ViewGroup.LayoutParams layoutParams = alphabetGridScrollView.LayoutParameters;
            layoutParams.Height = MainActivityBase.LauncherSettings.ContactsViewHeight;
            layoutParams.Width = MainActivityBase.LauncherSettings.ContactsViewWidth + indexLetterWidth;
            alphabetGridScrollView.LayoutParameters = layoutParams;

            PopulateAlphabetLayout(alphabetGridLayout, true);
        }

        static void SetAlphabetRowScrollViewVisibility(ScrollView scrollView, bool visible)
        {
            scrollView.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }

        #endregion

        // Resizable Control

        #region Resizable Control

        bool IResizableControl.SupportSmoothResize => true;
        /// <summary>
        /// The resize dialog may change width as well as height, and may reset the size to
        /// defaults.
        /// </summary>
        bool IResizableControl.IsWidthChangeable => true;
        bool IResizableControl.SupportsResettingSize => true;

        void IResizableControl.OnDialogLaunch() { }

        /// <summary>
        /// Dismisses the fragment and disposes the control. The resizeControl field keeps its
        /// reference until the next resize or Dispose.
        /// </summary>
        void IResizableControl.OnDialogDismiss()
        {
            dialogFrag.Dismiss();
            resizeControl?.Dispose();
        }

        /// <summary>
        /// Down arrow shrinks the height by one step, clamped to the minimum. For example, with
        /// minimum 300, height 320 and step 50, 320 - 50 = 270, which is raised to 300. The new
        /// value is applied to the list and saved in settings.
        /// </summary>
        public void OnPressDownArrow()
        {
            try
            {
                ViewGroup.LayoutParams expListParams = expandableListView.LayoutParameters;
                int newHeight = Math.Max(minContactsViewSize,
                    MainActivityBase.LauncherSettings.ContactsViewHeight - sizeChangeStep);
                expListParams.Height = newHeight;
                expandableListView.LayoutParameters = expListParams;

                MainActivityBase.LauncherSettings.UpdateContactsViewHeight(newHeight);
            }
            catch { }
        }

        /// <summary>
        /// Left arrow adds one step to the stored width, then applies it and saves it, like the
        /// height handlers.
        /// </summary>
        public void OnPressLeftArrow()
        {
            try
            {
                ViewGroup.LayoutParams expListParams = expandableListView.LayoutParameters;
                int newWidth = Math.Max(minContactsViewSize,
                    MainActivityBase.LauncherSettings.ContactsViewWidth + sizeChangeStep);
                expListParams.Width = newWidth;
                expandableListView.LayoutParameters = expListParams;
                MainActivityBase.LauncherSettings.UpdateContactsViewWidth(newWidth);
            }
            catch { }
        }

        /// <summary>
        /// Right arrow takes one step off the stored width. Math.Max keeps it at or above
        /// minContactsViewSize.
        /// </summary>
        public void OnPressRightArrow()
        {
            try
            {
                ViewGroup.LayoutParams expListParams = expandableListView.LayoutParameters;
                int newWidth = Math.Max(minContactsViewSize,
                    MainActivityBase.LauncherSettings.ContactsViewWidth - sizeChangeStep);
                expListParams.Width = newWidth;
                expandableListView.LayoutParameters = expListParams;
                MainActivityBase.LauncherSettings.UpdateContactsViewWidth(newWidth);
            }
            catch { }
        }

        /// <summary>
        /// Up arrow adds one step to the stored height. Only the lower bound is enforced here.
        /// </summary>
        public void OnPressUpArrow()
        {
            try
            {
                ViewGroup.LayoutParams expListParams = expandableListView.LayoutParameters;
                int newHeight = Math.Max(minContactsViewSize,
                    MainActivityBase.LauncherSettings.ContactsViewHeight + sizeChangeStep);
                expListParams.Height = newHeight;
                expandableListView.LayoutParameters = expListParams;
                MainActivityBase.LauncherSettings.UpdateContactsViewHeight(newHeight);
            }
            catch { }
        }

        /// <summary>
        /// Restores the device's default height and width on the list and saves both to settings.
        /// </summary>
        public void OnResetSize()
        {
            try
            {
                int newHeight = MainActivityBase.DeviceConstants.DefaultContactsViewHeight;
                int newWidth = MainActivityBase.DeviceConstants.DefaultContactsViewWidth;

                ViewGroup.LayoutParams expListParams = expandableListView.LayoutParameters;
                expListParams.Height = newHeight;
                expListParams.Width = newWidth;
                expandableListView.LayoutParameters = expListParams;
                MainActivityBase.LauncherSettings.UpdateContactsViewHeight(newHeight);
                MainActivityBase.LauncherSettings.UpdateContactsViewWidth(newWidth);
            }
            catch { }
        }

        #endregion

        // Disposal

        #region Disposal

        protected override void Dispose(bool disposing)
        {
            // Guards against a second disposal, since several members would already be disposed or
            // null.
            if (IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                Log.Debug(TAG, $"Disposing");

                resizeControl?.Dispose();

                // Handlers are removed before the buttons are disposed, so no disposed view stays
                // attached to the async button wiring.
                favoriteContactsButton.RemoveButtonHandlers(OnFavoriteContactsButtonClicked);
                resizeButton.RemoveButtonHandlers(OnResizeButtonClicked);
                addNewContactButton.RemoveButtonHandlers(OnAddNewContactButtonClicked);
                refreshContactButton.RemoveButtonHandlers(OnRefreshContactButtonClicked);

                addNewContactButton?.Dispose();
                refreshContactButton?.Dispose();
                resizeButton?.Dispose();

                searchApps?.SetOnQueryTextListener(null);
                searchApps?.Dispose();

                // Both letter layouts hold buttons created in code, and each has a letter-click
                // handler that must be removed.
                DisposeExistingAlphabetRowButtons(alphabetRowLayout);
                DisposeExistingAlphabetRowButtons(alphabetGridLayout);

                if (MainActivityBase != null && MainActivityBase.LauncherSettings != null)
                {
                    MainActivityBase.LauncherSettings.MakeAppIndexFontSmallSettingChanged -=
                        LauncherSettings_MakeAppIndexFontSmallSettingChanged;
                }

                if (MainActivityBase != null && MainActivityBase.ContactsService != null)
                {
                    MainActivityBase.ContactsService.ContactChangedAsync -=
                        ContactsService_ContactChangedAsync;
                }

                // The list is emptied and detached from its adapter before the adapter is
                // disposed, so the list no longer points at a disposed adapter.
                if (expandableListView != null)
                {
                    expandableListView.DisposeAndRemoveChildren();
                    expandableListView.SetAdapter(null);
                    expandableListView.OnItemClickListener = null;
                    expandableListViewAdapter?.Dispose();
                    expandableListViewAdapter = null;
                    expandableListView.Dispose();
                }

                favoriteContactsButton?.Dispose();

                Log.Debug(TAG, $"Disposed");
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Removes the letter-click handler from each child and disposes it, but leaves the
        /// children in the layout. PopulateAlphabetLayout calls RemoveAllViews right after this.
        /// </summary>
        void DisposeExistingAlphabetRowButtons(GridLayout gridLayout)
        {
            if (gridLayout == null)
            {
                return;
            }

            int nChild = gridLayout.ChildCount;
            for (int i = 0; i < nChild; i++)
            {
                View childView = gridLayout.GetChildAt(i);
                childView.RemoveButtonHandlers(OnLetterButtonClickAsync);
                childView.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Hides any inherited TAG, so this class's log entries carry its own name.
        /// </summary>
        private static new readonly string TAG = $"TalmeRexWinX_{nameof(ContactsViewLayout)}";
    }
}
