/*
 * Builds and drives a Start panel: a greeting header, a grid of pinned app tiles, an expandable
 * app list with a letter index, a search box and a row of ribbon buttons. Initialize finds the
 * child views, wires button handlers and subscribes to launcher settings, app service,
 * notification and keyboard events. Each handler then reloads the list through
 * UpdateExpandableListViewData, rebuilds or patches the tiles, or shows or hides a view. The tile
 * grid and tiledAppControlList are kept in step: InflateNewTiledApp adds to both and
 * ClearTileAppGrid clears both. Letter cells and touches on the index row map to group indexes of
 * the adapter's filtered groups, and choosing one scrolls the list to that group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Views.Adapters;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Services;
using AndroidX.AppCompat.App;
using Com.TalmeRex.Launcher.WinX.Data.App;
using AndroidX.Fragment.App;
using Com.TalmeRex.Launcher.WinX.Api;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    /// <summary>
    /// Abstract base for Start panel layouts. Subclasses decide how height and width are
    /// recomputed, how the option buttons panel opens or closes, and what follows a search
    /// keystroke. The class is its own touch listener for the letter index row and its own query
    /// listener for the search box.
    /// </summary>
    public abstract class WindowsStartViewLayoutBase : DynamicViewLayoutBase, Android.Views.View.IOnTouchListener, SearchView.IOnQueryTextListener
    {
        /// <summary>
        /// Log tag shared by the instance methods and by the static button handlers below.
        /// </summary>
        private static readonly String TAG = "TalmeRexWinX_" + typeof(WindowsStartViewLayoutBase).Name;

        /// <summary>
        /// Width in pixels of each cell in the letter index row; Initialize sets it from the
        /// device's extra-wide margin.
        /// </summary>
        protected int indexLetterWidth;
        /// <summary>
        /// Height of each cell in the letter index row. OnTouch divides the touch Y by this value,
        /// so it has to match the height PopulateAlphabetLayout gives each row cell, and it must be
        /// set before any touch arrives.
        /// </summary>
        private int indexLetterHeight;

        private GridLayout alphabetGridLayout;
        private GridLayout alphabetRowLayout;
        protected LinearLayout optionButtonsLayout;
        protected ScrollView alphabetGridScrollView;
        protected ScrollView alphabetRowScrollView;
        protected LinearLayout appListViewLayout;
        protected ExpandableListView expandableListView;
        protected GridLayout pinnedAppsGridLayout;
        protected LinearLayout tiledAppsLayout;
        protected LinearLayout searchStartViewAppsLayout;

        private AppExpandableListAdapter expandableListViewAdapter;
        private SearchView startViewAppsSearchBox;
        /// <summary>
        /// Mirrors the TiledAppControl children of pinnedAppsGridLayout. Badge, color, size and
        /// recycle bin icon updates all find their tiles through this list, so a tile added to the
        /// grid but not to the list would never be updated.
        /// </summary>
        private List<TiledAppControl> tiledAppControlList;

        /// <summary>
        /// Resize control shown inside dialogFrag. It is replaced each time the resize button is
        /// pressed and disposed when its dialog closes.
        /// </summary>
        private StartViewResizeControlBase startViewResizeControl;
        TransparentDialogFragment dialogFrag;

        RibbonHorizontalButtonControl paymentButton;
        RibbonHorizontalButtonControl imagesButton;
        RibbonHorizontalButtonControl powerButton;
        RibbonHorizontalButtonControl personalizeButton;
        RibbonHorizontalButtonControl settingsButton;
        RibbonHorizontalButtonControl resizeButton;

        ImageView userIcon;
        TextView userNameView;
        CustomFontTextView editUserInfoIcon;
        LinearLayout userInfoLayout;
        /// <summary>
        /// Time the greeting was last built. GetUserGreetingsFormatResource stamps it, and
        /// SetUserName reads it to skip rebuilding inside its threshold.
        /// </summary>
        DateTime dateTimeWhenUserNameWasLastCalculated;

        /// <summary>
        /// Called during list setup and whenever something that affects the panel's height changes,
        /// such as the search box being hidden.
        /// </summary>
        protected abstract void ReSetStartViewHeight();

        /// <summary>
        /// Called during list setup and whenever the letter index column is shown or hidden,
        /// because that column takes horizontal space.
        /// </summary>
        protected abstract void ReSetStartViewWidth();

        /// <summary>
        /// This class passes false before it shows the resize dialog and on every one-time
        /// population pass; how a null value is handled is up to the subclass.
        /// </summary>
        public abstract void ExpandOrContractOptionButtonsPanel(MainActivityBase MainActivity, bool? expandNullable);

        /// <summary>
        /// Invoked by ExecuteSearch after each filter update, for keystrokes and for submits alike.
        /// </summary>
        protected abstract void OnSearchKeyPressed();

        /// <summary>
        /// A zero interval goes with RecurringPopulationWorkAsync, which does no work.
        /// </summary>
        protected override int RecurringIntervalInMilliSeconds => 0;

        /// <summary>
        /// Group index last jumped to during the current touch on the letter row. The value -1
        /// means no touch is in progress, so the next Down always causes a jump.
        /// </summary>
        private int earlierGroupIndex = -1;

        public WindowsStartViewLayoutBase(Context context) : base(context)
        {

        }

        public WindowsStartViewLayoutBase(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public WindowsStartViewLayoutBase(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        /// <summary>
        /// JNI constructor that the Android binding layer uses when it wraps an existing Java
        /// object; it does no setup of its own.
        /// </summary>
        protected WindowsStartViewLayoutBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Assigns the six ribbon buttons. Initialize attaches handlers to these buttons and sets
        /// the visibility of the payment and settings buttons, so the fields must be assigned
        /// before Initialize runs or those calls hit null.
        /// </summary>
        protected virtual void DefineDisposableObjects()
        {
            paymentButton = FindViewById<RibbonHorizontalButtonControl>(Resource.Id.pay_star_panel_button);
            imagesButton = FindViewById<RibbonHorizontalButtonControl>(Resource.Id.images_start_panel_button);
            powerButton = FindViewById<RibbonHorizontalButtonControl>(Resource.Id.power_start_panel_button);
            personalizeButton = FindViewById<RibbonHorizontalButtonControl>(Resource.Id.personalize_start_panel_button);
            settingsButton = FindViewById<RibbonHorizontalButtonControl>(Resource.Id.settings_start_panel_button);
            resizeButton = FindViewById<RibbonHorizontalButtonControl>(Resource.Id.resize_start_panel_button);
        }

        /// <summary>
        /// Runs once; the initialized guard makes later calls return at once. base.Initialize runs
        /// first. Fields are then set before anything reads them: tiledAppControlList and
        /// indexLetterHeight exist before InitializeExpandableListView and ApplyLauncherStyle build
        /// tiles and letter cells, and searchStartViewAppsLayout is found before ApplyLauncherStyle
        /// rounds its corners.
        /// </summary>
        protected override void Initialize()
        {
            if (initialized)
            {
                return;
            }

            Log.Info(TAG, "Inside Initialize");
            base.Initialize();


            userIcon = FindViewById<ImageView>(Resource.Id.user_icon);
            userNameView = FindViewById<TextView>(Resource.Id.user_name);
            editUserInfoIcon = FindViewById<CustomFontTextView>(Resource.Id.edit_userInfo);
            // The edit icon opens the Personalize window. SetUserIconAndName then fills in the
            // header and hides it if the profile is hidden in settings.
            BaseUtilities.ConfigureAsyncButtonHandlers(editUserInfoIcon, OnEditUserInfoButtonClickAsync);
            SetUserIconAndName();

            tiledAppControlList = new List<TiledAppControl>();

            // The cell height depends on the small index font setting; the width is always the
            // extra-wide margin.
            InitializeIndexLetterHeight();
            indexLetterWidth = MainActivityBase.DeviceConstants.XXWideMargin;

            optionButtonsLayout = FindViewById<LinearLayout>(Resource.Id.option_buttons_layout);

            // This event is raised off the UI thread, so its handler posts the list refresh with
            // RunOnUiThread.
            MainActivityBase.AppService.AppUninstalledBackgroundThread += AppService_AppUninstalled;

            tiledAppsLayout = FindViewById<LinearLayout>(Resource.Id.tiled_apps_layout);
            pinnedAppsGridLayout = FindViewById<GridLayout>(Resource.Id.pinned_apps_grid);
            startViewAppsSearchBox = FindViewById<SearchView>(Resource.Id.start_view_apps_search_box);
            // This view receives both text changes and submits, and each one runs ExecuteSearch.
            startViewAppsSearchBox.SetOnQueryTextListener(this);

            BaseUtilities.ConfigureAsyncButtonHandlers(paymentButton, OnPaymentButtonClickAsync);
            BaseUtilities.ConfigureAsyncButtonHandlers(imagesButton, OnImagesButtonClickAsync);
            BaseUtilities.ConfigureAsyncButtonHandlers(powerButton, OnPowerButtonClickAsync);
            BaseUtilities.ConfigureAsyncButtonHandlers(personalizeButton, OnPersonalizeButtonClickAsync);
            BaseUtilities.ConfigureAsyncButtonHandlers(settingsButton, OnSettingsButtonClick);

            var tileColor = ThemeUtilities.TileColor;

            BaseUtilities.ConfigureAsyncButtonHandlers(resizeButton, OnResizeButtonClickAsync);

            searchStartViewAppsLayout = FindViewById<LinearLayout>(Resource.Id.search_start_view_apps_layout);

            // Both tile color settings go to the same handler, which repaints every tile with the
            // current theme tile color.
            MainActivityBase.LauncherSettings.DoNotShowTilesInThemeColorSettingChanged += LauncherSettings_TilesColorChanged;
            MainActivityBase.LauncherSettings.TilesColorChanged += LauncherSettings_TilesColorChanged;

            MainActivityBase.AppService.AppsTiled += AppService_AppsTiled;
            MainActivityBase.NotificationDataList.NotificationDataChangedAsync += NotificationDataList_NotificationDataChangedAsync;
            MainActivityBase.AppService.AppsRemovedOrAddedAsync += AppService_AppsRemovedOrAddedAsync;
            MainActivityBase.AppService.AppUnhiddenOnBackgroundThread += AppService_HiddenAppsStatusChanged;
            MainActivityBase.AppService.TiledAppsChanged += AppService_TiledAppsChanged;
            MainActivityBase.LauncherSettings.PinnedAppsLabelHideSettingChanged += LauncherSettings_TiledAppsSettingsChanged;
            MainActivityBase.LauncherSettings.HideUserProfileSettingChanged += LauncherSettings_HideUserProfileSettingChanged;
            MainActivityBase.LauncherSettings.HideAppSearchViewSettingChanged += LauncherSettings_HideAppSearchViewSettingChanged;
            MainActivityBase.LauncherSettings.HideAppIndexSettingChanged += LauncherSettings_HideAppIndexSettingChanged;
            MainActivityBase.LauncherSettings.MakeAppIndexFontSmallSettingChanged += LauncherSettings_MakeAppIndexFontSmallSettingChanged;
            MainActivityBase.RecycleBinMappingData.RecycleBinFillStateChanged += RecycleBinMappingData_RecycleBinFillStateChanged;
            MainActivityBase.LauncherSettings.StartPanelAppSizeChanged += LauncherSettings_StartPanelAppSizeChanged;
            MainActivityBase.LauncherSettings.HideSubscriptionButtonOnTaskbarSettingChanged += LauncherSettings_HideSubscriptionButtonOnTaskbarSettingChanged;
            MainActivityBase.LauncherSettings.HideAndroidSettingsButtonSettingChanged += LauncherSettings_HideAndroidSettingsButtonSettingChanged;
            MainActivityBase.LauncherSettings.StartPanelAppLabelSizeChanged += LauncherSettings_StartPanelAppLabelSizeChanged;
            MainActivityBase.AppService.RecentlyUsedAppsChanged += AppService_RecentlyUsedAppsChanged;
            MainActivityBase.AppService.AppLabelChanged += AppService_AppLabelChanged;
            MainActivityBase.LauncherAgnosticSettings.UserProfileNameChanged += LauncherAgnosticSettings_UserProfileNameChanged;
            MainActivityBase.LauncherAgnosticSettings.UserProfileIconChanged += LauncherAgnosticSettings_UserProfileIconChanged;

            MainActivityBase.KeyboardService.CtrlPClicked += KeyboardService_CtrlPClicked;
            MainActivityBase.KeyboardService.CtrlIClicked += KeyboardService_CtrlIClicked;

            // The list and letter layouts have to exist before ApplyLauncherStyle fills the
            // adapter through UpdateExpandableListViewData.
            InitializeExpandableListView();
            ApplyLauncherStyle();

            // Calling these handlers with null arguments applies the current setting values once
            // at startup; they read only the settings, never their arguments.
            LauncherSettings_HideAppSearchViewSettingChanged(null, null);
            LauncherSettings_HideSubscriptionButtonOnTaskbarSettingChanged(null, null);
            LauncherSettings_HideAndroidSettingsButtonSettingChanged(null, null);
        }

        private void KeyboardService_CtrlPClicked(object sender, EventArgs e)
        {
            OnPersonalizeButtonClickAsync(null, null);
        }

        private void KeyboardService_CtrlIClicked(object sender, EventArgs e)
        {
            OnSettingsButtonClick(null, null);
        }

        /// <summary>
        /// The layout is looked up here because the hide-profile handler called right after reads
        /// it; the icon and name are filled in next.
        /// </summary>
        private void SetUserIconAndName()
        {
            userInfoLayout = FindViewById<LinearLayout>(Resource.Id.user_info_layout);
            LauncherSettings_HideUserProfileSettingChanged(null, null);
            SetUserIcon();
            SetUserName();
        }

        /// <summary>
        /// Uses the saved profile bitmap when there is one, and the bundled default picture
        /// otherwise.
        /// </summary>
        private void SetUserIcon()
        {
            var profileIcon = MainActivityBase.LauncherAgnosticSettings.UserProfileIcon;
            if (profileIcon != null)
            {
                userIcon.SetImageBitmap(profileIcon);
            }
            else
            {
                userIcon.SetImageResource(Resource.Drawable.userProfilePic);
            }
        }

        /// <summary>
        /// Builds the greeting from a time-dependent format and the profile name. It returns early
        /// while IsTimeWithinThreshold accepts the last stamp against 60000. The stamp changes only
        /// when a greeting is actually built.
        /// </summary>
        private void SetUserName()
        {
            if (BaseUtilities.IsTimeWithinThreshold(dateTimeWhenUserNameWasLastCalculated, 60000, false))
            {
                return;
            }

            var userName = MainActivityBase.LauncherAgnosticSettings.UserProfileName;


            if (string.IsNullOrEmpty(userName))
            {
                userName = MainActivityBase.GetString(Resource.String.userName_text);
            }

            // The format gets the user name as its single argument through string.Format. A null
            // or empty profile name is first replaced with the default name string.
            userNameView.Text = string.Format(MainActivityBase.GetString(GetUserGreetingsFormatResource()), userName);
        }

        /// <summary>
        /// Picks a greeting format by checking, in this order, the fixed month and day pairs of the
        /// holiday formats, then weekends, then hour bands, so a holiday beats a weekend and a
        /// weekend beats the time of day. The hour bands are: hours 0 to 3 night, 4 to 11 morning,
        /// 12 to 17 afternoon, 18 to 22 evening, and 23 night. For example, a weekday at 17:59
        /// gives afternoon and at 18:00 gives evening, while a Saturday at 09:00 gives the weekend
        /// format.
        /// </summary>
        private int GetUserGreetingsFormatResource()
        {
            // Assigning the field here is a side effect: every call restarts the throttle that
            // SetUserName checks.
            var now = dateTimeWhenUserNameWasLastCalculated = DateTime.Now;

            if (now.Month == 1 && now.Day == 1)
            {
                return Resource.String.userGreetings_happyNewYearFormat;
            }

            if (now.Month == 2 && now.Day == 14)
            {
                return Resource.String.userGreetings_happyValentinesDayFormat;
            }

            if (now.Month == 10 && now.Day == 31)
            {
                return Resource.String.userGreetings_happyHalloweenFormat;
            }

            if (now.Month == 12 && now.Day == 24)
            {
                return Resource.String.userGreetings_merryChristmasEveFormat;
            }

            if (now.Month == 12 && now.Day == 25)
            {
                return Resource.String.userGreetings_merryChristmasFormat;
            }

            if (now.DayOfWeek == DayOfWeek.Saturday || now.DayOfWeek == DayOfWeek.Sunday)
            {
                return Resource.String.userGreetings_goodWeekendFormat;
            }

            if (now.Hour < 4)
            {
                return Resource.String.userGreetings_goodNightFormat;
            }

            if (now.Hour < 12)
            {
                return Resource.String.userGreetings_goodMorningFormat;
            }

            if (now.Hour < 18)
            {
                return Resource.String.userGreetings_goodAfternoonFormat;
            }

            if (now.Hour < 23)
            {
                return Resource.String.userGreetings_goodEveningFormat;
            }

            return Resource.String.userGreetings_goodNightFormat;
        }

        /// <summary>
        /// Adds a tile for each newly tiled app. InflateNewTiledApp skips apps that already have a
        /// tile, and the true flag refreshes the recycle bin icon after each addition.
        /// </summary>
        private void AppService_AppsTiled(object sender, AppListEventArgs e)
        {
            e.Apps.ForEach(t => InflateNewTiledApp(t, true));
        }

        /// <summary>
        /// The small-font setting swaps the cell height for the wide margin. Callers must rebuild
        /// the letter row afterwards for the change to show.
        /// </summary>
        private void InitializeIndexLetterHeight()
        {
            indexLetterHeight = MainActivityBase.LauncherSettings.MakeAppIndexFontSmall ? MainActivityBase.DeviceConstants.WideMargin : MainActivityBase.DeviceConstants.IndexLetterHeight;
        }

        /// <summary>
        /// Reloads the list data so the adapter redraws its items, then resizes each existing tile
        /// in place instead of rebuilding the grid.
        /// </summary>
        protected virtual void LauncherSettings_StartPanelAppSizeChanged(object sender, EventArgs e)
        {
            UpdateExpandableListViewData();

            foreach (var tile in tiledAppControlList)
            {
                tile.SetAppSize(MainActivityBase.LauncherSettings.StartPanelAppSize);
            }
        }

        private void LauncherSettings_HideAndroidSettingsButtonSettingChanged(object sender, EventArgs e)
        {
            settingsButton.Visibility = MainActivityBase.LauncherSettings.HideAndroidSettingsButton ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Shows or hides the payment ribbon button according to the start panel subscription
        /// button setting.
        /// </summary>
        private void LauncherSettings_HideSubscriptionButtonOnTaskbarSettingChanged(object sender, EventArgs e)
        {
            paymentButton.Visibility = MainActivityBase.LauncherSettings.HideSubscriptionButtonOnStartPanel ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Same pattern as the app size change: the list is reloaded, then every existing tile gets
        /// the new label size.
        /// </summary>
        protected virtual void LauncherSettings_StartPanelAppLabelSizeChanged(object sender, EventArgs e)
        {
            UpdateExpandableListViewData();

            foreach (var tile in tiledAppControlList)
            {
                tile.SetAppLabelSize(MainActivityBase.LauncherSettings.StartPanelAppLabelSize);
            }
        }

        /// <summary>
        /// Rebuilds the tile grid, reloads the list data and rounds the search box background.
        /// Corners are square (radius 0) in legacy Windows 10 mode and use the narrow radius
        /// otherwise. Initialize calls this once, and subclasses may extend it.
        /// </summary>
        protected virtual void ApplyLauncherStyle()
        {
            InitializeTiledAppsView();

            var settings = MainActivityBase.LauncherSettings;
            UpdateExpandableListViewData();

            var radius = settings.IsLegacyWindows10Mode ? 0 : MainActivityBase.DeviceConstants.NarrowRadius;
            BaseUtilities.SetRoundedViewColorAndRadius(searchStartViewAppsLayout, ThemeUtilities.SearchViewBackgroundColor, radius);
        }

        /// <summary>
        /// Passes in the list layout's current visibility, so the index row stays hidden while the
        /// letter grid replaces the list. The width is reset afterwards because the index column
        /// takes horizontal space.
        /// </summary>
        private void LauncherSettings_HideAppIndexSettingChanged(object sender, EventArgs e)
        {
            SetAlphabetRowScrollViewVisibility(appListViewLayout.Visibility == ViewStates.Visible);
            ReSetStartViewWidth();
        }

        /// <summary>
        /// Order matters here: the new height must be stored before the row is rebuilt, because
        /// PopulateAlphabetLayout sizes the cells from indexLetterHeight and OnTouch divides by it.
        /// </summary>
        private void LauncherSettings_MakeAppIndexFontSmallSettingChanged(object sender, EventArgs e)
        {
            InitializeIndexLetterHeight();
            PopulateAlphabetLayout(alphabetRowLayout, false);
        }

        /// <summary>
        /// Instance shortcut that passes this view's activity and index row to the static overload.
        /// </summary>
        protected void SetAlphabetRowScrollViewVisibility(bool visible)
        {
            SetAlphabetRowScrollViewVisibility(MainActivityBase, alphabetRowScrollView, visible);
        }

        /// <summary>
        /// The row is shown only when the caller asks for it and the hide-index setting is off; if
        /// HideAppIndex is true, the row is Gone whatever was requested. Any exception is logged
        /// instead of thrown.
        /// </summary>
        private static void SetAlphabetRowScrollViewVisibility(MainActivityBase mainActivityBase, ScrollView scrollView, bool visible)
        {
            try
            {
                scrollView.Visibility = (visible && !mainActivityBase.LauncherSettings.HideAppIndex) ? ViewStates.Visible : ViewStates.Gone;
            }
            catch (Exception e)
            {
                Log.Error(TAG, $"{nameof(SetAlphabetRowScrollViewVisibility)}. Exception: {e}");
            }
        }

        private void LauncherAgnosticSettings_UserProfileIconChanged(object sender, EventArgs e)
        {
            SetUserIcon();
        }

        /// <summary>
        /// Resets the stamp to default before calling SetUserName, so its throttle compares against
        /// that value instead of the last greeting time.
        /// </summary>
        private void LauncherAgnosticSettings_UserProfileNameChanged(object sender, EventArgs e)
        {
            dateTimeWhenUserNameWasLastCalculated = default;
            SetUserName();
        }

        protected virtual void AppService_AppLabelChanged(object sender, EventArgs e)
        {
            UpdateExpandableListViewData();
        }

        private void LauncherSettings_HideUserProfileSettingChanged(object sender, EventArgs e)
        {
            userInfoLayout.Visibility = MainActivityBase.LauncherSettings.HideUserProfile ? ViewStates.Gone : ViewStates.Visible;
        }

        private void LauncherSettings_HideAppSearchViewSettingChanged(object sender, EventArgs e)
        {
            searchStartViewAppsLayout.Visibility = MainActivityBase.LauncherSettings.HideAppSearchView ? ViewStates.Gone : ViewStates.Visible;
            ReSetStartViewHeight();
        }

        /// <summary>
        /// Only the recently used group is pushed to the adapter; the other groups keep their
        /// current data.
        /// </summary>
        protected virtual void AppService_RecentlyUsedAppsChanged(object sender, EventArgs e)
        {
            expandableListViewAdapter.UpdateRecentlyUsedApps(MainActivityBase.AppService.GetUnsecuredRecentlyUsedApps());
        }

        protected virtual void LauncherSettings_TileWidthChanged(object sender, EventArgs e)
        {
            UpdatedTilesSizeInList(tiledAppControlList);
        }

        /// <summary>
        /// Sets each tile's layout to the size from TiledAppControl.GetSizeOfTile, using X as width
        /// and Y as height. The size is computed once for the whole list. A null or empty list
        /// returns before the size lookup. Assigning LayoutParameters again is what makes Android
        /// lay the tile out once more.
        /// </summary>
        protected void UpdatedTilesSizeInList(List<TiledAppControl> tilesList)
        {
            if (tilesList == null || tilesList.Count == 0)
            {
                return;
            }

            var tileSize = TiledAppControl.GetSizeOfTile(MainActivityBase);
            foreach (var tile in tilesList)
            {
                var tileView = tile as View;
                var lp = tileView.LayoutParameters;
                lp.Width = tileSize.X;
                lp.Height = tileSize.Y;
                tileView.LayoutParameters = lp;
            }
        }

        /// <summary>
        /// Only a tile whose package name equals the recycle bin folder path is changed; it gets
        /// the icon resource for the bin's current fill state.
        /// </summary>
        private void RecycleBinMappingData_RecycleBinFillStateChanged(object sender, EventArgs e)
        {
            foreach (var tile in tiledAppControlList)
            {
                if (tile.PackageName == MainActivityBase.MemoryService.RecycleBinFolderPath)
                {
                    tile.SetIconResource(MainActivityBase.RecycleBinMappingData.RecycleBinIconResource);
                }
            }
        }

        /// <summary>
        /// Every drag action except Drop returns true, which on Android keeps the view receiving
        /// the rest of the drag. For a drop, the result is whatever the app service's pinned-apps
        /// drop handler returns.
        /// </summary>
        public override bool OnDragEvent(DragEvent e)
        {
            return e.Action != DragAction.Drop || MainActivityBase.AppService.HandleViewDropForPinnedAppsContainer(e, false);
        }

        protected virtual void LauncherSettings_TiledAppsSettingsChanged(object sender, EventArgs e)
        {
            InitializeTiledAppsView();
        }

        /// <summary>
        /// Rebuilds the pinned grid from scratch. It disposes and clears the current tiles, applies
        /// the column count from settings, inflates a tile for each tiled app, then refreshes the
        /// recycle bin icon once for the whole batch, which is why each tile is added with false.
        /// Exceptions are logged.
        /// </summary>
        protected virtual void InitializeTiledAppsView()
        {
            Log.Info(TAG, "Inside InitializeTiledAppsView");
            try
            {
                ClearTileAppGrid(tiledAppControlList, pinnedAppsGridLayout);

                pinnedAppsGridLayout.ColumnCount = MainActivityBase.LauncherSettings.TiledAppsColumnsCount;

                var apps = MainActivityBase.AppService.GetUnsecuredTiledApps();

                foreach (var app in apps)
                {
                    InflateNewTiledApp(app, false);
                }

                RecycleBinMappingData_RecycleBinFillStateChanged(null, null);
            }
            catch (Exception e)
            {
                Log.Error(TAG, $"{nameof(InitializeTiledAppsView)}. Exception: {e}");
            }
        }

        private void AppService_TiledAppsChanged(object sender, EventArgs e)
        {
            InitializeTiledAppsView();
        }

        /// <summary>
        /// Task.Delay(0) returns a task that has already completed, so the await does not yield and
        /// the list and tile rebuild run synchronously on the caller's thread.
        /// </summary>
        protected virtual async Task AppService_AppsRemovedOrAddedAsync(object sender, EventArgs e)
        {
            await Task.Delay(0);
            UpdateExpandableListViewData();
            InitializeTiledAppsView();
        }

        /// <summary>
        /// This event is raised on a background thread, so both the list refresh and the tile
        /// rebuild are posted to the UI thread.
        /// </summary>
        protected virtual void AppService_HiddenAppsStatusChanged(object sender, EventArgs e)
        {
            MainActivityBase.RunOnUiThread(() =>
            {
                UpdateExpandableListViewData();
                InitializeTiledAppsView();
            });
        }

        /// <summary>
        /// The list refresh is posted to the UI thread. The reconciliation check runs on the
        /// calling thread and posts only its view changes.
        /// </summary>
        protected virtual void AppService_AppUninstalled(object sender, AppPackageEventArgs e)
        {
            MainActivityBase.RunOnUiThread(() => { UpdateExpandableListViewData(); });
            ReconcileTiledAppsOnPotentialUninstall(e.PackageName);
        }

        private void ReconcileTiledAppsOnPotentialUninstall(string packageName)
        {
            //Schedule a reconciliation of the Package on the screen. Only if this app is not present in the installed apps list do we need to take action
            //Block added to take into account the scenario when, for some reason, an app remains as a tile after it has been uninstalled.
            //We need to remove this from the start view.
            if (tiledAppControlList.Count > 0 && !MainActivityBase.AppService.GetAllInstalledApps().Any(t => t.PackageName == packageName))
            {
                // Tiles are picked by a substring match on PackageName, so a tile whose name
                // merely contains the uninstalled package name is picked too. The query is
                // deferred: Count evaluates it here, and the app service enumerates it again later
                // on the UI thread.
                var appUniqueInfoListToClean = tiledAppControlList.Where(t => t.PackageName.Contains(packageName));
                if (appUniqueInfoListToClean.Count() > 0)
                {
                    MainActivityBase.RunOnUiThread(() =>
                    {
                        // The tiles are removed through the app service, then the grid is rebuilt
                        // from the app service's updated list of tiled apps.
                        MainActivityBase.AppService.RemoveAppsFromDesktopView(appUniqueInfoListToClean);
                        InitializeTiledAppsView();
                    });
                }
            }
        }

        /// <summary>
        /// Reads the theme tile color once and applies it to every tile.
        /// </summary>
        private void LauncherSettings_TilesColorChanged(object sender, EventArgs e)
        {
            var themeTileColor = ThemeUtilities.TileColor;
            foreach (var tile in tiledAppControlList)
            {
                tile.SetTileBackgroundColor(themeTileColor);
            }
        }

        /// <summary>
        /// Opens the Personalize window, anchored on the right in right-to-left layouts and on the
        /// left otherwise. The call that creates the window is not awaited.
        /// </summary>
        private async void OnEditUserInfoButtonClickAsync(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);

#pragma warning disable XA5109 // Type maybe not used
            var parentDesktopAffiliation = MainActivityBase.DeviceConstants.IsRtl ? DesktopAffiliation.Right : DesktopAffiliation.Left;
#pragma warning restore XA5109 // Type maybe not used

            MainActivityBase.WindowsManagerBase.CreateNewWindowAsync("Personalize", "Personalize", parentDesktopAffiliation, 5);
        }

        /// <summary>
        /// The static handlers reach the activity through MainActivityInstance because they have no
        /// instance to read MainActivityBase from.
        /// </summary>
        public static async void OnPaymentButtonClickAsync(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            MainActivityBase.MainActivityInstance.BillingService.ShowPaymentDialog();
        }

        /// <summary>
        /// Opens a folder window of recent images. The window id is built from the header text, the
        /// image media type and an empty query, and the same values seed the first NavigationStep.
        /// Other dynamic views are hidden before the window is created.
        /// </summary>
        public static async void OnImagesButtonClickAsync(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);

            var mainActivity = MainActivityBase.MainActivityInstance;
            var mediaType = StorageMediaType.Image;
            var imagesFolderHeaderText = mainActivity.GetString(Resource.String.recent_images_header);
            var query = string.Empty;
#pragma warning disable XA5103 // Potential resource leak due to exceptions
            var navigationToken = BaseUtilities.GetWindowViewId(imagesFolderHeaderText, mediaType.ToString(), query);

            BaseUtilities.UpdateDynamicViewsVisibility(mainActivity, null, out _, false);
            var navigationStep = new NavigationStep(mediaType, navigationToken, imagesFolderHeaderText, query);
            var parentDesktopAffiliation = mainActivity.DeviceConstants.IsRtl ? DesktopAffiliation.Right : DesktopAffiliation.Left;
            await mainActivity.WindowsManagerBase.CreateNewWindowAsync("FolderView", navigationToken, parentDesktopAffiliation, navigationStep);
#pragma warning restore XA5103 // Potential resource leak due to exceptions
        }

        /// <summary>
        /// Shows a popup menu of power actions. The click handler is attached before the menu is
        /// inflated, and items whose system intents are missing on the device are hidden before
        /// Show. Any exception, including one from the press effect, is logged.
        /// </summary>
        public static async void OnPowerButtonClickAsync(object sender, EventArgs e)
        {
            try
            {
                var button = (View)sender;
                await BaseUtilities.ShowPressEffectAsync(button);

                var mainActivity = MainActivityBase.MainActivityInstance;
                var menu = new IconizedMenu(mainActivity, button);
                menu.SetMenuItemClickedEventHandler((r, t) =>
                {
                    switch (((PopupMenuItemControl)r).ItemId)
                    {
                        case Resource.Id.menu_restart_launcher:
                            mainActivity.RestartLauncher();
                            break;
                        case Resource.Id.menu_lock_device:
                            mainActivity.DeviceAdminService.LockDevice();
                            break;
                        case Resource.Id.menu_airplaneMode:
                            mainActivity.LauncherWifiService.LaunchAirplanModeSettings();
                            break;
                        case Resource.Id.menu_hideDesktopGrid:
                            BaseUtilities.UpdateDynamicViewsVisibility(MainActivityBase.MainActivityInstance, Resource.Id.desktop_layout, out _, false);
                            break;
                        // If the permission check fails, this item does nothing more. Otherwise Do
                        // Not Disturb is switched through the system NotificationManager with
                        // true.
                        case Resource.Id.menu_doNotDisturb:
                            if (!mainActivity.PermissionsManager.CheckDontDisurbPermission(requestCode: (int)RequestCode.AccessPriorityModeSettings))
                            {
                                return;
                            }

                            BaseUtilities.UpdateDoNotDisturbMode((Android.App.NotificationManager)mainActivity.GetSystemService(Context.NotificationService), true);
                            break;

                        case Resource.Id.menu_changeLauncher:
                            mainActivity.TryStartActivityForResult(mainActivity.PermissionsManager.ChangeLauncherIntent, requestCode: 0, errorMessageResource: Resource.String.settings_not_found, "OnPowerButtonClick.menu_changeLauncher", true);
                            break;  
                    }
                });

                menu.Inflate(Resource.Menu.power_menu);

                if (!mainActivity.PermissionsManager.DoesChangeLauncherIntentExistOnDevice())
                {
                    menu.HideMenuItem(Resource.Id.menu_changeLauncher);
                }

                if (!mainActivity.PermissionsManager.DoesWirelessIntentExistOnDevice())
                {
                    menu.HideMenuItem(Resource.Id.menu_airplaneMode);
                }

                if (!mainActivity.PermissionsManager.DoesDoNotDisturbIntentExistOnDevice())
                {
                    menu.HideMenuItem(Resource.Id.menu_doNotDisturb);
                }

                menu.Show();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(OnPowerButtonClickAsync)}. Exception: {ex}");
            }
        }

        /// <summary>
        /// The sender is null when this is reached through Ctrl+P, so the press effect is skipped.
        /// The window is anchored on the right when the layout is right-to-left or the taskbar is
        /// on the right, and on the left otherwise.
        /// </summary>
        private async void OnPersonalizeButtonClickAsync(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    await BaseUtilities.ShowPressEffectAsync((View)sender);
                }

                var mainActivity = MainActivityBase.MainActivityInstance;
                var desktopAffiliation = mainActivity.DeviceConstants.IsRtl || mainActivity.LauncherSettings.CurrentTaskbarPosition == TaskbarPosition.Right ? DesktopAffiliation.Right : DesktopAffiliation.Left;
                //Make desktop visibility false before creating the dialog so that the placement of the windows is not calculated against desktop. 
                //It creates a mess when we drag from source windows
                //Additionally, we anyways hide everything including desktop when the dialog opens
                BaseUtilities.UpdateDynamicViewsVisibility(mainActivity, null, out _, false);

                await mainActivity.WindowsManagerBase.CreateNewWindowAsync("Personalize", "Personalize", desktopAffiliation, null);
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(OnPersonalizeButtonClickAsync)}. Exception: {ex}");
            }
        }

        /// <summary>
        /// Shows the resize dialog. OnPopulateView asks for a launcher restart if the view is not
        /// initialized, and the method then stops. Otherwise it closes the option panel, disposes
        /// any earlier resize control, and builds the Windows 11 control in Windows 11 mode or the
        /// Windows 10 control in any other mode. Failures show a toast and send a benign-exception
        /// report.
        /// </summary>
        public virtual async void OnResizeButtonClickAsync(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            OnPopulateView();
            if (!initialized)
            {
                return;
            }

            await Task.Delay(0);

            try
            {
                ExpandOrContractOptionButtonsPanel(MainActivityBase, false);
                var dialogFragTag = "startViewResize_fragment";

                // Disposing the old control first also detaches its close handler, so the old
                // control cannot dismiss the new fragment stored in dialogFrag.
                DisposeResizeControl();

                startViewResizeControl = !MainActivityBase.LauncherSettings.IsWindows11Mode ? new StartViewWin10ResizeControl(MainActivityBase) : new StartViewWin11ResizeControl(MainActivityBase);
                dialogFrag = new TransparentDialogFragment(startViewResizeControl);

                // The control is initialized and its close event attached before the fragment is
                // shown.
                startViewResizeControl.Initialize();
                startViewResizeControl.DialogClosed += StartViewResizeControl_DialogClosed;
                dialogFrag.Show(MainActivityBase.SupportFragmentManager, dialogFragTag);
            }
            catch (Exception ex)
            {
                BaseUtilities.ShowToast(MainActivityBase, Resource.String.exception_settings_cannot_show);
                BaseUtilities.SendEmailForBenignException(MainActivityBase, ex, "Error during OnResizeButtonClick");
            }
        }

        /// <summary>
        /// Does nothing once this view is disposed. Otherwise it dismisses the fragment and
        /// disposes the control, ignoring any error.
        /// </summary>
        private void StartViewResizeControl_DialogClosed(object sender, EventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                dialogFrag.Dismiss();
                DisposeResizeControl();
            }
            catch { }
        }

        /// <summary>
        /// Detaches the close handler before disposing, so the control no longer calls back into
        /// this view. The field keeps its reference after disposal.
        /// </summary>
        private void DisposeResizeControl()
        {
            if (startViewResizeControl != null)
            {
                startViewResizeControl.DialogClosed -= StartViewResizeControl_DialogClosed;
                startViewResizeControl?.Dispose();
            }
        }

        /// <summary>
        /// The sender is null when this is reached through Ctrl+I. The method hides other dynamic
        /// views, then starts the Android system settings screen, passing the settings-not-found
        /// message as the error resource.
        /// </summary>
        private async void OnSettingsButtonClick(object sender, EventArgs e)
        {
            if (sender != null)
            {
                await BaseUtilities.ShowPressEffectAsync((View)sender);
            }

            var mainActivity = MainActivityBase.MainActivityInstance;
            BaseUtilities.UpdateDynamicViewsVisibility(mainActivity, null, out _, false);
            var settingsIntent = new Intent("android.settings.SETTINGS");
            mainActivity.TryStartActivityForResult(settingsIntent, requestCode: 0, errorMessageResource: Resource.String.settings_not_found, "OnSettingsButtonClick", true);
        }

        /// <summary>
        /// Skipped after disposal. The completed Task.Delay(0) does not yield, so tile lookup runs
        /// on the raising thread and only the badge changes are posted to the UI thread.
        /// </summary>
        protected virtual async Task NotificationDataList_NotificationDataChangedAsync(object sender, AppPackageListEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }

            await Task.Delay(0);
            UpdateBadgeCountFromTiles(tiledAppControlList, e.PackageNames);
        }

        /// <summary>
        /// For each changed package, finds the matching tile through an AppUniqueInfo built from
        /// the package name with null as the second argument, then posts a badge refresh read from
        /// the notification list. Packages with no tile are skipped. Errors are swallowed both in
        /// the loop and inside each posted action.
        /// </summary>
        protected void UpdateBadgeCountFromTiles(List<TiledAppControl> tiles, List<string> packagesWithBadgeCountChange)
        {
            try
            {
                packagesWithBadgeCountChange.ForEach(t =>
                {
                    var tile = AppServiceBase.FindUniqueItem(tiles, new AppUniqueInfo(t, null));
                    if (tile != null)
                    {
                        MainActivityBase.RunOnUiThread(() =>
                        {
                            try
                            {
                                tile.BadgeCount = MainActivityBase.NotificationDataList.GetBadgeCount(t, false);
                            }
                            catch { }
                        });
                    }
                });
            }
            catch { }
        }

        /// <summary>
        /// Adds a tile for one app unless the app is null or a tile for it already exists, so
        /// repeated tiling events create no duplicates. Outside Windows 11 mode it also shows the
        /// tiles section. The grid and the list are updated together. The recycle bin icon is
        /// refreshed only when asked, because bulk rebuilds refresh it once at the end.
        /// </summary>
        private void InflateNewTiledApp(App app, bool checkRecycleBinIcon = false)
        {
            if (app == null)
            {
                return;
            }

            var tileApp = AppServiceBase.FindUniqueItem(tiledAppControlList, app);
            if (tileApp != null)
            {
                return;
            }

            tileApp = new TiledAppControl(MainActivityBase);
            tileApp.Initialize(app, true);

            if (!MainActivityBase.LauncherSettings.IsWindows11Mode)
            {
                tiledAppsLayout.Visibility = ViewStates.Visible;
            }

            pinnedAppsGridLayout.AddView(tileApp);
            tiledAppControlList.Add(tileApp);

            if (checkRecycleBinIcon)
            {
                RecycleBinMappingData_RecycleBinFillStateChanged(null, null);
            }
        }

        /// <summary>
        /// Finds the list and both letter layouts, resets height and width, and attaches the
        /// adapter. The adapter's DataSetChanged event rebuilds the letter row, so the row follows
        /// the filtered groups after every data or filter change.
        /// </summary>
        private void InitializeExpandableListView()
        {
            alphabetGridScrollView = FindViewById<ScrollView>(Resource.Id.alphabet_grid_scrollview);
            alphabetRowScrollView = FindViewById<ScrollView>(Resource.Id.alphabet_row_scrollview);
            alphabetGridLayout = FindViewById<GridLayout>(Resource.Id.alphabet_grid_layout);
            alphabetRowLayout = FindViewById<GridLayout>(Resource.Id.alphabet_row_layout);
            alphabetRowLayout.SetOnTouchListener(this);

            appListViewLayout = FindViewById<LinearLayout>(Resource.Id.app_list_view_layout);
            expandableListView = FindViewById<ExpandableListView>(Resource.Id.start_view_apps_list_view);

            ReSetStartViewHeight();
            ReSetStartViewWidth();

            // The adapter also serves as the list's group click listener.
            expandableListViewAdapter = new AppExpandableListAdapter(expandableListView, false);
            expandableListView.SetAdapter(expandableListViewAdapter);
            expandableListView.SetOnGroupClickListener(expandableListViewAdapter);

            expandableListViewAdapter.OnFreshAppsClearButtonPressed += Adapter_OnFreshAppsClearButtonPressed;
            expandableListViewAdapter.OnLabelButtonPressed += ExpandableListViewAdapter_OnLabelButtonPressed;
            expandableListViewAdapter.DataSetChanged += ExpandableListViewAdapter_DataSetChanged;
        }

        private void ExpandableListViewAdapter_DataSetChanged(object sender, EventArgs e)
        {
            PopulateAlphabetLayout(alphabetRowLayout, false);
        }

        /// <summary>
        /// Reloads all apps, recently used apps and fresh apps into the adapter; in Windows 11 mode
        /// the recently used list is passed as null. FreshAppsAvailable is set and the subclass
        /// hook runs before the adapter update. Exceptions are swallowed, which leaves the earlier
        /// data in place.
        /// </summary>
        private void UpdateExpandableListViewData()
        {
            try
            {
                var allAppsList = MainActivityBase.AppService.GetUnsecuredAppPackages();
                var recentlyUsedAppsList = MainActivityBase.LauncherSettings.IsWindows11Mode ? null : MainActivityBase.AppService.GetUnsecuredRecentlyUsedApps();
                var freshAppsList = MainActivityBase.AppService.GetUnsecuredFreshApps();

                FreshAppsAvailable = freshAppsList.Count > 0;
                OnFreshAppStatusChange();

                expandableListViewAdapter.UpdateAllLists(allAppsList, recentlyUsedAppsList, freshAppsList);
            }
            catch { }
        }

        /// <summary>
        /// Hook for subclasses, called whenever FreshAppsAvailable has just been set.
        /// </summary>
        protected virtual void OnFreshAppStatusChange() { }

        /// <summary>
        /// Making the panel visible scrolls the list back to its top if it was scrolled down.
        /// Hiding the panel, or showing it with the list already at the top, leaves the position
        /// unchanged.
        /// </summary>
        public override ViewStates Visibility
        {
            get => base.Visibility;
            set
            {
                if (value == ViewStates.Visible && expandableListView != null && expandableListView.FirstVisiblePosition > 0)
                {
                    expandableListView.SetSelectionFromTop(0, 0);
                }

                base.Visibility = value;
            }
        }

        /// <summary>
        /// True when the last refresh found fresh apps; set to false when the user clears them.
        /// </summary>
        public bool FreshAppsAvailable { get; private set; }

        /// <summary>
        /// Replaces the list with the full letter grid. The list and index row are hidden, and the
        /// grid is shown and filled with clickable letter buttons arranged in columns.
        /// OnLetterButtonClick switches back.
        /// </summary>
        protected virtual void ExpandableListViewAdapter_OnLabelButtonPressed(object sender, EventArgs e)
        {
            appListViewLayout.Visibility = ViewStates.Gone;
            SetAlphabetRowScrollViewVisibility(false);
            alphabetGridScrollView.Visibility = ViewStates.Visible;
            PopulateAlphabetLayout(alphabetGridLayout, true);
        }

        /// <summary>
        /// Fills a grid with one cell for each index entry in the adapter's filtered group names,
        /// after disposing and removing its existing children. With organizeColumns true it builds
        /// clickable, button-sized cells arranged in columns. With false it builds narrow index row
        /// cells, indexLetterWidth by indexLetterHeight, which OnTouch drives instead.
        /// </summary>
        private void PopulateAlphabetLayout(GridLayout gridLayout, bool organizeColumns)
        {
            try
            {
                var deviceConstants = MainActivityBase.DeviceConstants;
                DisposeExistingAlphabetRowButtons(gridLayout);
                gridLayout.RemoveAllViews();

                var groupNames = expandableListViewAdapter.FilteredGroupNames;
                var childCount = groupNames.Count;
                var margin = MainActivityBase.DeviceConstants.TinyMargin;
                var width = organizeColumns ? deviceConstants.ButtonSize : indexLetterWidth;
                var height = organizeColumns ? deviceConstants.ButtonSize : indexLetterHeight;
                // Text size is medium in the grid; in the row it is tiny when the small index font
                // setting is on and small otherwise.
                var textSize = organizeColumns ? deviceConstants.MediumTextSize : MainActivityBase.LauncherSettings.MakeAppIndexFontSmall ? deviceConstants.TinyTextSize : deviceConstants.SmallTextSize;
                var recentlyUsedLabelText = MainActivityBase.GetString(Resource.String.recently_used_header);
                var newlyInstalledLabelText = MainActivityBase.GetString(Resource.String.fresh_apps_header);
                for (var i = 0; i < childCount; i++)
                {
                    var groupName = groupNames[i];
                    // Single-character group names are letters and kept as they are. Longer names
                    // are kept only for the recently used and fresh apps headers, each replaced by
                    // its short label; any other multi-character group gets no cell.
                    if (groupName.Length > 1)
                    {
                        if (groupName == recentlyUsedLabelText)
                        {
                            groupName = MainActivityBase.GetString(Resource.String.recently_used_label);
                        }
                        else if (groupName == newlyInstalledLabelText)
                        {
                            groupName = MainActivityBase.GetString(Resource.String.new_apps_label);
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // Tag holds the group index i, not the cell's position, so tapping a cell
                    // selects the right group even when skipped groups make the two differ. For
                    // example, if group 0 is a skipped long name, the first cell's tag is 1.
                    var childView = new CustomFontTextView2(MainActivityBase) { Text = groupName, TextSize = textSize, Tag = i };
                    gridLayout.AddView(childView);

                    var param = childView.LayoutParameters;
                    param.Width = width;
                    param.Height = height;
                    childView.Gravity = GravityFlags.Center;
                    childView.LayoutParameters = param;
                    childView.Tag = i;
                    if (organizeColumns)
                    {
                        BaseUtilities.ConfigureAsyncButtonHandlers(childView, OnLetterButtonClickAsync);
                    }
                }

                // Columns are fitted to the start view width plus a tiny margin on each side.
                if (organizeColumns)
                {
                    var desktopWidth = MainActivityBase.LauncherSettings.GetStartViewWidth() + 2 * margin;
                    BaseUtilities.OrganizeGridLayoutColumns(gridLayout, desktopWidth, width);
                }
            }
            catch (Exception e)
            {
                Log.Error(TAG, $"{nameof(PopulateAlphabetLayout)}. Exception: {e}");
            }
        }

        /// <summary>
        /// Maps a touch on the letter row to a group by its vertical position: the Y offset divided
        /// by indexLetterHeight, truncated. With a height of 40 pixels, Y 95 gives index 2. Down
        /// and Move jump only when the index differs from the last one, so sliding within a cell
        /// does not repeat the jump, and Up resets it to -1. Returning true consumes each event, so
        /// the whole gesture comes to this listener.
        /// </summary>
        bool Android.Views.View.IOnTouchListener.OnTouch(View v, MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                case MotionEventActions.Move:
                    var groupIndex = (int)e.GetY() / indexLetterHeight;
                    if (groupIndex != earlierGroupIndex)
                    {
                        OnLetterButtonClick(groupIndex);
                    }

                    earlierGroupIndex = groupIndex;
                    break;
                case MotionEventActions.Up:
                    earlierGroupIndex = -1;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Letter buttons in the grid carry their group index in Tag.
        /// </summary>
        private async void OnLetterButtonClickAsync(object sender, EventArgs e)
        {
            var button = (View)sender;
            await BaseUtilities.ShowPressEffectAsync(button);
            OnLetterButtonClick((int)button.Tag);
        }

        /// <summary>
        /// Hides the letter grid, shows the list and the index row (still subject to the hide-index
        /// setting), then selects the group at letterIndex.
        /// </summary>
        protected virtual void OnLetterButtonClick(int letterIndex)
        {
            alphabetGridScrollView.Visibility = ViewStates.Gone;
            appListViewLayout.Visibility = ViewStates.Visible;
            SetAlphabetRowScrollViewVisibility(true);
            expandableListView.SetSelectedGroup(letterIndex);
        }

        /// <summary>
        /// Clears fresh apps in both the app service and the adapter, then sets FreshAppsAvailable
        /// to false and runs the subclass hook. Errors are logged.
        /// </summary>
        private void Adapter_OnFreshAppsClearButtonPressed(object sender, EventArgs e)
        {
            try
            {
                MainActivityBase.AppService.ClearFreshlyInstalledApps();
                expandableListViewAdapter.RemoveFreshApps();
                FreshAppsAvailable = false;
                OnFreshAppStatusChange();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(Adapter_OnFreshAppsClearButtonPressed)}. Exception: {ex}");
            }
        }

        /// <summary>
        /// Runs only after initialization. It clears the search query without submitting it, closes
        /// the option panel and refreshes the greeting, which SetUserName's throttle may skip.
        /// </summary>
        protected override async Task OneTimePopulationWorkAsync()
        {
            Log.Info(TAG, "Inside OneTimePopulationWorkAsync");
            if (initialized)
            {
                await Task.Delay(0);
                startViewAppsSearchBox.SetQuery(String.Empty, false);
                ExpandOrContractOptionButtonsPanel(MainActivityBase, false);
                SetUserName();
            }
        }

        /// <summary>
        /// Asks for a launcher restart when the view is populated before it is initialized;
        /// otherwise it does nothing.
        /// </summary>
        protected override void OnPopulateView()
        {
            if (!initialized)
            {
                BaseUtilities.ShowConfirmationDialogForRestartingLauncher(MainActivityBase, Resource.String.view_not_initialized);
            }
        }

        /// <summary>
        /// No recurring work: it completes at once and returns false.
        /// </summary>
        protected override async Task<bool> RecurringPopulationWorkAsync()
        {
            await Task.Delay(0);
            return false;
        }

        bool SearchView.IOnQueryTextListener.OnQueryTextChange(string newText)
        {
            return ExecuteSearch(newText);
        }

        bool SearchView.IOnQueryTextListener.OnQueryTextSubmit(string query)
        {
            return ExecuteSearch(query);
        }

        /// <summary>
        /// Text changes and submits both filter the adapter and then notify the subclass. Returning
        /// false tells SearchView the listener did not fully handle the event, so SearchView keeps
        /// its default behavior. Exceptions from filtering or from the subclass are swallowed.
        /// </summary>
        private bool ExecuteSearch(string query)
        {
            try
            {
                expandableListViewAdapter.Filter.InvokeFilter(query);
                OnSearchKeyPressed();
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Runs once per view. When disposing, it removes the ribbon and edit handlers and disposes
        /// the header views and buttons. It then unsubscribes the service and settings events, with
        /// a null check on each service. Adapter events are detached before the adapter and list
        /// are disposed. Finally it disposes letter cells, tiles and any resize control, and calls
        /// base disposal last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                BaseUtilities.RemoveButtonHandlers(paymentButton, OnPaymentButtonClickAsync);
                BaseUtilities.RemoveButtonHandlers(imagesButton, OnImagesButtonClickAsync);
                BaseUtilities.RemoveButtonHandlers(powerButton, OnPowerButtonClickAsync);
                BaseUtilities.RemoveButtonHandlers(personalizeButton, OnPersonalizeButtonClickAsync);
                BaseUtilities.RemoveButtonHandlers(settingsButton, OnSettingsButtonClick);
                BaseUtilities.RemoveButtonHandlers(resizeButton, OnResizeButtonClickAsync);
                BaseUtilities.RemoveButtonHandlers(editUserInfoIcon, OnEditUserInfoButtonClickAsync);
                // The header views are disposed through new lookups by id instead of through the
                // fields that hold them.
                FindViewById<ImageView>(Resource.Id.user_icon)?.Dispose();
                FindViewById<TextView>(Resource.Id.user_name)?.Dispose();
                FindViewById<CustomFontTextView>(Resource.Id.edit_userInfo)?.Dispose();

                paymentButton?.Dispose();
                imagesButton?.Dispose();
                powerButton?.Dispose();
                personalizeButton?.Dispose();
                settingsButton?.Dispose();
                resizeButton?.Dispose();

                if (MainActivityBase != null && MainActivityBase.LauncherSettings != null)
                {
                    MainActivityBase.LauncherSettings.DoNotShowTilesInThemeColorSettingChanged -= LauncherSettings_TilesColorChanged;
                    MainActivityBase.LauncherSettings.TilesColorChanged -= LauncherSettings_TilesColorChanged;
                    MainActivityBase.LauncherSettings.PinnedAppsLabelHideSettingChanged -= LauncherSettings_TiledAppsSettingsChanged;
                    MainActivityBase.LauncherSettings.HideUserProfileSettingChanged -= LauncherSettings_HideUserProfileSettingChanged;
                    MainActivityBase.LauncherSettings.HideAppSearchViewSettingChanged -= LauncherSettings_HideAppSearchViewSettingChanged;
                    MainActivityBase.LauncherSettings.HideAppIndexSettingChanged -= LauncherSettings_HideAppIndexSettingChanged;
                    MainActivityBase.LauncherSettings.MakeAppIndexFontSmallSettingChanged -= LauncherSettings_MakeAppIndexFontSmallSettingChanged;
                    MainActivityBase.LauncherSettings.StartPanelAppLabelSizeChanged -= LauncherSettings_StartPanelAppLabelSizeChanged;
                    MainActivityBase.LauncherSettings.StartPanelAppSizeChanged -= LauncherSettings_StartPanelAppSizeChanged;
                    MainActivityBase.LauncherSettings.HideSubscriptionButtonOnTaskbarSettingChanged -= LauncherSettings_HideSubscriptionButtonOnTaskbarSettingChanged;
                    MainActivityBase.LauncherSettings.HideAndroidSettingsButtonSettingChanged -= LauncherSettings_HideAndroidSettingsButtonSettingChanged;
                }

                if (MainActivityBase != null && MainActivityBase.LauncherAgnosticSettings != null)
                {
                    MainActivityBase.LauncherAgnosticSettings.UserProfileNameChanged -= LauncherAgnosticSettings_UserProfileNameChanged;
                    MainActivityBase.LauncherAgnosticSettings.UserProfileIconChanged -= LauncherAgnosticSettings_UserProfileIconChanged;
                }

                if (MainActivityBase != null && MainActivityBase.KeyboardService != null)
                {
                    MainActivityBase.KeyboardService.CtrlPClicked -= KeyboardService_CtrlPClicked;
                    MainActivityBase.KeyboardService.CtrlIClicked -= KeyboardService_CtrlIClicked;
                }

                if (MainActivityBase != null && MainActivityBase.AppService != null)
                {
                    MainActivityBase.AppService.AppUninstalledBackgroundThread -= AppService_AppUninstalled;
                    MainActivityBase.AppService.AppsTiled -= AppService_AppsTiled;
                    MainActivityBase.AppService.AppsRemovedOrAddedAsync -= AppService_AppsRemovedOrAddedAsync;
                    MainActivityBase.AppService.AppUnhiddenOnBackgroundThread -= AppService_HiddenAppsStatusChanged;
                    MainActivityBase.AppService.TiledAppsChanged -= AppService_TiledAppsChanged;
                    MainActivityBase.RecycleBinMappingData.RecycleBinFillStateChanged -= RecycleBinMappingData_RecycleBinFillStateChanged;
                    MainActivityBase.AppService.RecentlyUsedAppsChanged -= AppService_RecentlyUsedAppsChanged;
                    MainActivityBase.AppService.AppLabelChanged -= AppService_AppLabelChanged;
                }

                if (MainActivityBase != null && MainActivityBase.NotificationDataList != null)
                {
                    MainActivityBase.NotificationDataList.NotificationDataChangedAsync -= NotificationDataList_NotificationDataChangedAsync;
                }

                if (startViewResizeControl != null)
                {
                    startViewResizeControl.DialogClosed -= StartViewResizeControl_DialogClosed;
                }

                if (expandableListView != null)
                {
                    expandableListViewAdapter.OnFreshAppsClearButtonPressed -= Adapter_OnFreshAppsClearButtonPressed;
                    expandableListViewAdapter.OnLabelButtonPressed -= ExpandableListViewAdapter_OnLabelButtonPressed;
                    expandableListViewAdapter.DataSetChanged -= ExpandableListViewAdapter_DataSetChanged;
                    // Children are disposed and the adapter is detached from the list before the
                    // adapter itself is disposed.
                    expandableListView.DisposeAndRemoveChildren(false);
                    expandableListView.SetAdapter(null);
                    expandableListView.OnItemClickListener = null;
                    expandableListViewAdapter?.Dispose();
                    expandableListViewAdapter = null;
                    expandableListView?.Dispose();
                }

                startViewAppsSearchBox?.SetOnQueryTextListener(null);
                startViewAppsSearchBox?.Dispose();

                // Both letter layouts lose their click handlers and have their cells disposed; the
                // cells are not removed from the layouts here.
                DisposeExistingAlphabetRowButtons(alphabetGridLayout);
                DisposeExistingAlphabetRowButtons(alphabetRowLayout);

                ClearTileAppGrid(tiledAppControlList, pinnedAppsGridLayout);
                DisposeResizeControl();

                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Removes the letter click handler from each child and disposes it, but leaves the
        /// children in the layout; PopulateAlphabetLayout calls RemoveAllViews right afterwards.
        /// The child count is read once before the loop. A null layout is ignored.
        /// </summary>
        private void DisposeExistingAlphabetRowButtons(GridLayout gridLayout)
        {
            if (gridLayout == null)
            {
                return;
            }

            var viewCount = gridLayout.ChildCount;

            for (var i = 0; i < viewCount; i++)
            {
                var button = gridLayout.GetChildAt(i);
                BaseUtilities.RemoveButtonHandlers(button, OnLetterButtonClickAsync);
                button.Dispose();
            }
        }

        /// <summary>
        /// Detaches every view from the grid, disposes each tracked tile and empties the list, so
        /// the grid and the list stay in step. If either argument is null, nothing happens.
        /// </summary>
        protected static void ClearTileAppGrid(List<TiledAppControl> tilesList, GridLayout tilesGrid)
        {
            if (tilesGrid == null || tilesList == null)
            {
                return;
            }

            tilesGrid.RemoveAllViews();

            foreach (var tile in tilesList)
            {
                tile.Dispose();
            }

            tilesList.Clear();
        }
    }
}
