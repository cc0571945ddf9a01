/*
 * Builds the Windows 11 style start view: a panel that switches between a grid of pinned tiles and
 * the all apps list, with a grid of recently used apps below it. Setup runs only in Windows 11
 * mode. It creates the recent apps collection before base initialization, wires the selection
 * button, subscribes to five setting events and starts in pinned mode. pinnedAppsDisplayed is the
 * shared mode flag: ChangeAppSelectonState flips it, updates texts and icons, animates the swap
 * and re-applies width and height from LauncherSettings. The app service and settings overrides
 * call the base first, then rebuild or resize the recent app tiles, whose control list and grid
 * layout are kept in step.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Adapters;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class WindowsStartViewLayoutWin11 : WindowsStartViewLayoutBase
    {
        private static readonly string TAG = $"TalmeRexWinX_{typeof(WindowsStartViewLayoutWin11).Name}";

        #region Views

        /// <summary>
        /// Switches between the pinned tiles and the all apps list. Its text names the mode a tap
        /// leads to, and OnFreshAppStatusChange sets its icons.
        /// </summary>
        private IconizedButton appSelectionButton;
        private TextView textViewAppsDescription;
        private LinearLayout appsSelectionLayout;

        #endregion

        #region Properties

        /// <summary>
        /// Holds the same TiledAppControl instances that are child views of recentAppsGridLayout.
        /// InflateNewRecentApp adds to both, and ClearTileAppGrid is given both, so the list and
        /// the grid stay in step.
        /// </summary>
        private List<TiledAppControl> recentAppControlList;
        private GridLayout recentAppsGridLayout;

        #endregion

        #region Fields

        /// <summary>
        /// True while the pinned tiles are shown and false for the all apps list. It starts false,
        /// so the first ChangeAppSelectonState(true) in Initialize is not skipped as an unchanged
        /// state.
        /// </summary>
        private bool pinnedAppsDisplayed;

        #endregion

        #region Constructors

        public WindowsStartViewLayoutWin11(Context context) : base(context) { }
        public WindowsStartViewLayoutWin11(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public WindowsStartViewLayoutWin11(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected WindowsStartViewLayoutWin11(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        #endregion

        #region Initialization

        /// <summary>
        /// This layout looks up its own button before the base looks up its views.
        /// </summary>
        protected override void DefineDisposableObjects()
        {
            appSelectionButton = FindViewById<IconizedButton>(Resource.Id.appSelectionButton);

            base.DefineDisposableObjects();
        }

        protected override void Initialize()
        {
            DefineDisposableObjects();

            // Outside Windows 11 mode only the selection button has been looked up. Nothing else
            // is created, and recentAppControlList stays null.
            if(!MainActivityBase.LauncherSettings.IsWindows11Mode)
                return;

            Log.Info(TAG, $"Inside Initialize");

            #region Collections Initialization

            // Created before base.Initialize because the overrides in this class use
            // recentAppControlList and recentAppsGridLayout, so both must exist before any of them
            // can run.
            recentAppControlList = new();

            recentAppsGridLayout = FindViewById<GridLayout>(Resource.Id.recent_apps_gridLayout);

            #endregion

            base.Initialize();

            #region Pinned App Selection Button


            appSelectionButton.ConfigureAsyncButtonHandlers(OnAppSelectionButtonClickAsync);

            #endregion

            // Must be found before the ChangeAppSelectonState call below, which writes to
            // textViewAppsDescription.
            textViewAppsDescription = FindViewById<TextView>(Resource.Id.textView_apps_description);

            appsSelectionLayout = FindViewById<LinearLayout>(Resource.Id.apps_selection_layout);

            // Dispose removes these same five subscriptions, so the two lists must stay matched.
            MainActivityBase.LauncherSettings.StartViewWin11HeightChanged += LauncherSettings_StartViewWin11HeightChanged;
            MainActivityBase.LauncherSettings.StartViewWin11WidthChanged += LauncherSettings_StartViewWin11WidthChanged;
            MainActivityBase.LauncherSettings.TileWin11WidthChanged += LauncherSettings_TileWidthChanged;
            MainActivityBase.LauncherSettings.AlignWin11AppTrayToStartSettingChanged += LauncherSettings_AlignWin11AppTrayToStartSettingChanged;
            MainActivityBase.LauncherSettings.HideWin11RecentAppsSettingChanged += LauncherSettings_HideWin11RecentAppsSettingChanged;

            // Puts the view in pinned mode, and through that call applies the current width and
            // height.
            ChangeAppSelectonState(true);

            // Applies the current hide-recent-apps setting now instead of waiting for its change
            // event.
            LauncherSettings_HideWin11RecentAppsSettingChanged(null, null);
        }

        /// <summary>
        /// The recent grid is rebuilt only after the base has handled the added or removed apps.
        /// </summary>
        protected override async Task AppService_AppsRemovedOrAddedAsync(object sender, System.EventArgs e)
        {
            await base.AppService_AppsRemovedOrAddedAsync(sender, e);
                        
            InitializeRecentAppsGridView();
        }


        private void LauncherSettings_AlignWin11AppTrayToStartSettingChanged(object sender, System.EventArgs e)
        {
            // The tray is aligned left when AlignWin11AppTrayToStart is set and right otherwise.
            if (MainActivityBase.LauncherSettings.AlignWin11AppTrayToStart)
            {
                AdjustLayoutAlignmentRules(DynamicViewAlignment.Left);
            }
            else
            {
                AdjustLayoutAlignmentRules(DynamicViewAlignment.Right);
            }
        }

        private void LauncherSettings_HideWin11RecentAppsSettingChanged(object sender, System.EventArgs e)
        {
            var mainBackgroundLayout = FindViewById<LinearLayout>(Resource.Id.recent_apps_userControl);
            var optionButtonsLayout = FindViewById<LinearLayout>(Resource.Id.start_view_option_buttons_layout_win11);

            // The recent apps section and the Windows 11 option buttons row are shown or hidden
            // together, based on HideWin11RecentApps.
            mainBackgroundLayout.Visibility = MainActivityBase.LauncherSettings.HideWin11RecentApps ? ViewStates.Gone : ViewStates.Visible;
            optionButtonsLayout.Visibility = mainBackgroundLayout.Visibility;
        }

        protected override void AppService_RecentlyUsedAppsChanged(object sender, System.EventArgs e)
        {
            InitializeRecentAppsGridView();
        }

        private async void OnAppSelectionButtonClickAsync(object sender, System.EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();

            ChangeAppSelectonState(!pinnedAppsDisplayed);
        }

        /// <summary>
        /// Returns early while the button is null, as it is after Dispose. In pinned mode, the all
        /// apps icon goes into MirroredIcon (the mirror resource when right-to-left), and
        /// ButtonIcon shows the fresh apps icon only when FreshAppsAvailable. In all apps mode,
        /// ButtonIcon takes the all apps icon with the opposite resource choice (the mirror
        /// resource when left-to-right), and MirroredIcon is cleared.
        /// </summary>
        protected override void OnFreshAppStatusChange()
        {
            if (appSelectionButton == null)
                return;

            if (pinnedAppsDisplayed)
            {
                var mirroredIconResId = MainActivityBase.DeviceConstants.IsRtl ? Resource.String.Win11StartMenu_AllApps_Mirror : Resource.String.Win11StartMenu_AllApps;

                appSelectionButton.MirroredIcon = MainActivityBase.GetString(mirroredIconResId);

                appSelectionButton.ButtonIcon = FreshAppsAvailable ? MainActivityBase.GetString(Resource.String.FreshAppsIcon) : string.Empty;
            }
            else
            {
                var iconResId = MainActivityBase.DeviceConstants.IsRtl ?  Resource.String.Win11StartMenu_AllApps : Resource.String.Win11StartMenu_AllApps_Mirror;

                appSelectionButton.ButtonIcon = MainActivityBase.GetString(iconResId);
                appSelectionButton.MirroredIcon = string.Empty;
            }
        }

        /// <summary>
        /// Does nothing when the requested mode already holds, and that includes skipping the width
        /// and height re-apply at the end. Otherwise it records the mode, sets the description,
        /// refreshes the icons and sets the button text to the other mode. It then slides the
        /// chosen panel in and re-applies width and then height. Exceptions are logged and not
        /// rethrown, so pinnedAppsDisplayed can be updated while later steps did not run.
        /// </summary>
        public void ChangeAppSelectonState(bool displayPinnedApps)
        {
            try
            {
                if (pinnedAppsDisplayed == displayPinnedApps)
                    return;

                pinnedAppsDisplayed = displayPinnedApps;

                #region Change Apps Description

                var appsDescription = displayPinnedApps ?
                    Resource.String.Win11StartMenu_pinnedApps_Description :
                    Resource.String.Win11StartMenu_recentApps;

                textViewAppsDescription.Text = MainActivityBase.GetString(appsDescription);

                #endregion

                #region Change Small Button

                // Reads pinnedAppsDisplayed, so this call must come after the assignment above.
                OnFreshAppStatusChange();

                #endregion

                #region Change Button Text

                var buttonTextResId = displayPinnedApps ?
                    Resource.String.Win11StartMenu_recentApps : Resource.String.Win11StartMenu_pinnedApps;

                appSelectionButton.ButtonText = MainActivityBase.GetString(buttonTextResId);

                #endregion

                #region Change Animation

                if (displayPinnedApps)
                {
                    MakePinnedAppsVisibleWithAnimation();
                }
                else
                {
                    MakeAllAppsVisibleWithAnimation();
                }

                #endregion

                LauncherSettings_StartViewWin11WidthChanged(null, null);
                LauncherSettings_StartViewWin11HeightChanged(null, null);
            }
            catch (System.Exception exception)
            {
                Log.Error(TAG, $"ChangeAppSelectonState. Exception: {exception}");
            }
        }

        /// <summary>
        /// The start view, the alphabet grid and the tiled apps layout all take
        /// StartViewWin11Width. Both grids then recompute their column counts from that width and
        /// the tile width, so a width change also changes how many tiles fit in each row.
        /// </summary>
        private void LauncherSettings_StartViewWin11WidthChanged(object sender, System.EventArgs e)
        {
            var startViewWidth = MainActivityBase.LauncherSettings.StartViewWin11Width;

            var mainLayout = FindViewById<RelativeLayout>(Resource.Id.start_view_background_layout_win11);

            var layoutParams = mainLayout.LayoutParameters;
            layoutParams.Width = startViewWidth;
            mainLayout.LayoutParameters = layoutParams;

            var layoutParams2 = alphabetGridScrollView.LayoutParameters;

            layoutParams2.Width = startViewWidth;

            alphabetGridScrollView.LayoutParameters = layoutParams2;

            var layoutParams3 = tiledAppsLayout.LayoutParameters;

            layoutParams3.Width = startViewWidth;

            tiledAppsLayout.LayoutParameters = layoutParams3;

            OrganizePinnedAppsGridColumns();

            OrganizeRecentAppsGridColumns();
        }

        /// <summary>
        /// The list and the tiled apps area share the configured height. The alphabet grid gets one
        /// extra WindowThickness, or two when the search view is shown. For example, height 600 and
        /// thickness 40 give 640 with search hidden and 680 with search shown.
        /// </summary>
        private void LauncherSettings_StartViewWin11HeightChanged(object sender, System.EventArgs e)
        {
            var height = MainActivityBase.LauncherSettings.StartViewWin11Height;

            #region Expandable List View

            var expListParams = expandableListView.LayoutParameters;

            expListParams.Height = height;

            expandableListView.LayoutParameters = expListParams;

            #endregion

            #region Tiled Apps Layout

            var tileAppsParams = tiledAppsLayout.LayoutParameters;

            tileAppsParams.Height = height;

            tiledAppsLayout.LayoutParameters = tileAppsParams;

            #endregion

            #region SearchLayout

            var searchLayoutParams = alphabetGridScrollView.LayoutParameters;

            var totalWindowThickness = MainActivityBase.LauncherSettings.HideAppSearchView ?
                                            MainActivityBase.DeviceConstants.WindowThickness :
                                            2 * MainActivityBase.DeviceConstants.WindowThickness;

            searchLayoutParams.Height = height + totalWindowThickness;

            alphabetGridScrollView.LayoutParameters = searchLayoutParams;

            #endregion
        }

        /// <summary>
        /// Without expandNullable, expand is taken from whether the app list is visible. Tiles are
        /// hidden on expand and shown on contract, and the app list is hidden either way. The list
        /// is already Gone when ChangeAppSelectonState(true) runs, so
        /// MakePinnedAppsVisibleWithAnimation finds nothing to swap and leaves the tiled visibility
        /// set here. The call still resets mode, texts and sizes if all apps was the current mode.
        /// </summary>
        public override void ExpandOrContractOptionButtonsPanel(MainActivityBase mainActivity, bool? expandNullable = null)
        {
            try
            {
                var expand = expandNullable ?? appListViewLayout.Visibility == ViewStates.Visible;

                #region Expand or Contract

                tiledAppsLayout.Visibility = expand ? ViewStates.Gone : ViewStates.Visible;
                appListViewLayout.Visibility = ViewStates.Gone;

                #endregion

                #region Reset Mode, Alphabet Bar (after Reset)

                ChangeAppSelectonState(true);

                // The alphabet grid is always hidden, and the alphabet row is shown only when
                // contracting.
                alphabetGridScrollView.Visibility = ViewStates.Gone;
                SetAlphabetRowScrollViewVisibility(!expand);

                #endregion

                #region Search Layout, Small Btn and Description Explorer

                // The search bar follows HideAppSearchView and the selection row is always shown.
                // This undoes what a label press in the list hides.
                searchStartViewAppsLayout.Visibility = MainActivityBase.LauncherSettings.HideAppSearchView ? ViewStates.Gone : ViewStates.Visible;
                appsSelectionLayout.Visibility = ViewStates.Visible;

                #endregion
            }
            catch (System.Exception exception)
            {
                Log.Error(TAG, $"ExpandOrContractOptionButtonsPanel. Exception: {exception}");
            }
        }

        protected override void AppService_HiddenAppsStatusChanged(object sender, System.EventArgs e)
        {
            base.AppService_HiddenAppsStatusChanged(sender, e);

            // Posted to the UI thread with RunOnUiThread because the rebuild adds and removes
            // views.
            MainActivityBase.RunOnUiThread(() => InitializeRecentAppsGridView());
        }

        protected override void AppService_AppLabelChanged(object sender, System.EventArgs e)
        {
            base.AppService_AppLabelChanged(sender, e);

            InitializeRecentAppsGridView();
        }

        protected override void AppService_AppUninstalled(object sender, Data.App.AppPackageEventArgs e)
        {
            base.AppService_AppUninstalled(sender, e);

            // Runs after the base handler. The recent grid is rebuilt only if the package is no
            // longer installed and a recent tile uses it.
            ReconcileRecentAppsOnPotentialUninstall(e.PackageName);
        }

        protected override void LauncherSettings_StartPanelAppSizeChanged(object sender, System.EventArgs e)
        {
            base.LauncherSettings_StartPanelAppSizeChanged(sender, e);

            // Recent tiles are not rebuilt. Each existing control gets the new size in place, and
            // the same happens for the label size below.
            foreach (var tilApp in recentAppControlList)
            {
                tilApp.SetAppSize(MainActivityBase.LauncherSettings.StartPanelAppSize);
            }
        }

        protected override void LauncherSettings_StartPanelAppLabelSizeChanged(object sender, System.EventArgs e)
        {
            base.LauncherSettings_StartPanelAppLabelSizeChanged(sender, e);

            foreach (var tilApp in recentAppControlList)
            {
                tilApp.SetAppLabelSize(MainActivityBase.LauncherSettings.StartPanelAppLabelSize);
            }
        }

        protected override void LauncherSettings_TiledAppsSettingsChanged(object sender, System.EventArgs e)
        {
            base.LauncherSettings_TiledAppsSettingsChanged(sender, e);

            InitializeRecentAppsGridView();
        }

        protected override void ApplyLauncherStyle()
        {
            // The recent grid is rebuilt before the base applies the style.
            InitializeRecentAppsGridView();

            base.ApplyLauncherStyle();
        }

        protected override void ReSetStartViewHeight()
        {
            LauncherSettings_StartViewWin11HeightChanged(null, null);
        }

        protected override void ReSetStartViewWidth()
        {
            LauncherSettings_StartViewWin11WidthChanged(null, null);
        }

        public override async void OnResizeButtonClickAsync(object sender, System.EventArgs e)
        {
            // When initialized, the selection click handler runs first and flips between pinned
            // and all apps, then the base resize runs. Before initialization, only the base resize
            // runs.
            if (initialized)
            {
                OnAppSelectionButtonClickAsync(null, null);
                await Task.Delay(0);
            }

            base.OnResizeButtonClickAsync(sender, e);
        }

        protected override void OnLetterButtonClick(int letterIndex)
        {
            base.OnLetterButtonClick(letterIndex);

            // After a letter is picked, the search bar (unless the setting hides it) and the
            // selection row are shown again and the sizes re-applied. This reverses
            // ExpandableListViewAdapter_OnLabelButtonPressed.
            searchStartViewAppsLayout.Visibility = MainActivityBase.LauncherSettings.HideAppSearchView ? ViewStates.Gone : ViewStates.Visible;
            appsSelectionLayout.Visibility = ViewStates.Visible;

            LauncherSettings_StartViewWin11WidthChanged(null, null);
            LauncherSettings_StartViewWin11HeightChanged(null, null);
        }

        protected override void ExpandableListViewAdapter_OnLabelButtonPressed(object sender, System.EventArgs e)
        {
            base.ExpandableListViewAdapter_OnLabelButtonPressed(sender, e);

            // After the base handles a label press, the search bar and the selection row are
            // hidden, then width and height are re-applied for the changed layout.
            searchStartViewAppsLayout.Visibility = ViewStates.Gone;
            appsSelectionLayout.Visibility = ViewStates.Gone;

            LauncherSettings_StartViewWin11WidthChanged(null, null);
            LauncherSettings_StartViewWin11HeightChanged(null, null);
        }

        #endregion

        #region UI Events

        protected override void InitializeTiledAppsView()
        {
            base.InitializeTiledAppsView();

            // The pinned grid's column count is recomputed from the Windows 11 width each time the
            // tiles are rebuilt.
            OrganizePinnedAppsGridColumns();
        }

        /// <summary>
        /// Clears both the control list and the grid, adds one tile per app returned by
        /// GetUnsecuredRecentlyUsedApps, and then sets the column count. An exception stops the
        /// rebuild partway, leaving only the tiles added so far, and is logged.
        /// </summary>
        private void InitializeRecentAppsGridView()
        {
            try
            {
                Log.Info(TAG, $"Inside InitializeRecentAppsGridView");

                ClearTileAppGrid(recentAppControlList, recentAppsGridLayout);

                var recentApps = MainActivityBase.AppService.GetUnsecuredRecentlyUsedApps();

                foreach (var app in recentApps)
                {
                    InflateNewRecentApp(app);
                }

                #region Set Column Count

                OrganizeRecentAppsGridColumns();

                #endregion
            }
            catch (System.Exception exception)
            {
                Log.Error(TAG, $"InitializeRecentAppsGridView. Exception: {exception}");
            }
        }

        private void InflateNewRecentApp(App app)
        {
            if (app == null)
                return;

            // FindUniqueItem looks for an existing control for this app, so an app that appears
            // twice in the source yields only one tile.
            var matching = AppServiceBase.FindUniqueItem(recentAppControlList, app);

            // Make sure it hasn't been initialized already
            if (matching != null)
                return;

            matching = new(MainActivityBase);

            // The control is set up and flagged as recently used before it is added to the grid
            // and then the list, which keeps the two in step.
            matching.Initialize(app, true);

            matching.IsRecentlyUsedApp = true;

            recentAppsGridLayout.AddView(matching);

            recentAppControlList.Add(matching);
        }

        protected override async Task NotificationDataList_NotificationDataChangedAsync(object sender, Data.App.AppPackageListEventArgs e)
        {
            // Returns without doing any work once IsDisposed is set.
            if (IsDisposed)
                return;

            await base.NotificationDataList_NotificationDataChangedAsync(sender, e);

            // Badge updates are applied only to the recent tiles whose packages are listed in
            // e.PackageNames.
            UpdateBadgeCountFromTiles(recentAppControlList, e.PackageNames);
        }

        protected override void LauncherSettings_TileWidthChanged(object sender, System.EventArgs e)
        {
            // After the base runs, the pinned columns are recomputed, each recent tile is resized,
            // and the recent columns are recomputed from the new tile width.
            base.LauncherSettings_TileWidthChanged(sender, e);

            OrganizePinnedAppsGridColumns();

            UpdatedTilesSizeInList(recentAppControlList);

            OrganizeRecentAppsGridColumns();
        }

        private void OrganizeRecentAppsGridColumns()
        {
            // The column count comes from StartViewWin11Width and GetTileWidth, the same inputs
            // the pinned grid uses below.
            recentAppsGridLayout.OrganizeGridLayoutColumns(MainActivityBase.LauncherSettings.StartViewWin11Width, MainActivityBase.LauncherSettings.GetTileWidth());
        }

        private void OrganizePinnedAppsGridColumns()
        {
            pinnedAppsGridLayout.OrganizeGridLayoutColumns(MainActivityBase.LauncherSettings.StartViewWin11Width, MainActivityBase.LauncherSettings.GetTileWidth());
        }

        /// <summary>
        /// Acts only while the tiles are showing: the app list slides in with SlideLeftAnimation
        /// and the tiles are hidden at once. If the tiles are already hidden, nothing changes.
        /// </summary>
        private void MakeAllAppsVisibleWithAnimation()
        {
            if (tiledAppsLayout.Visibility == ViewStates.Visible)
            {
                ChangeVisibilityWithAnimation(appListViewLayout, ViewStates.Visible, MainActivityBase.SlideLeftAnimation);
                tiledAppsLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The reverse of MakeAllAppsVisibleWithAnimation: only while the app list is showing, the
        /// tiles slide in with SlideRightAnimation and the list is hidden.
        /// </summary>
        private void MakePinnedAppsVisibleWithAnimation()
        {
            if (appListViewLayout.Visibility == ViewStates.Visible)
            {
                ChangeVisibilityWithAnimation(tiledAppsLayout, ViewStates.Visible, MainActivityBase.SlideRightAnimation);
                appListViewLayout.Visibility = ViewStates.Gone;
            }
        }

        protected override void OnSearchKeyPressed()
        {
            // A search key press switches the view to the all apps list.
            ChangeAppSelectonState(false);
        }

        #endregion

        #region WinX Settings Change

        protected override void WinXSettingsChanged(object sender = null, System.EventArgs e = null)
        {
            // Re-applies the tray alignment setting before the base applies the remaining
            // settings.
            LauncherSettings_AlignWin11AppTrayToStartSettingChanged(null, null);

            base.WinXSettingsChanged(sender, e);
        }

        #endregion
        
        #region Event Handlers

        /// <summary>
        /// Does nothing when there are no recent tiles. Otherwise, if the package is not among the
        /// installed apps and any recent tile's package name contains it as a substring, the whole
        /// recent grid is rebuilt on the UI thread instead of removing a single tile.
        /// </summary>
        private void ReconcileRecentAppsOnPotentialUninstall(string packageName)
        {
            #region App Removal

            if (recentAppControlList.Count > 0)
            {
                var appStillInstalled = MainActivityBase.AppService.GetAllInstalledApps().Any(t => t.PackageName == packageName);

                if (!appStillInstalled)
                {
                    var recentAppWithPackageName = recentAppControlList.Where(t => t.PackageName.Contains(packageName)).Count();

                    if (recentAppWithPackageName > 0)
                    {
                        MainActivityBase.RunOnUiThread(() => InitializeRecentAppsGridView());
                    }
                }
            }

            #endregion
        }

        #endregion

        #region IDisposeObject

        /// <summary>
        /// Unsubscribes the five setting events, removes the selection button handler, disposes and
        /// clears the button, and empties the recent grid and list, all before base.Dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                if (MainActivityBase != null && MainActivityBase.LauncherSettings != null)
                {
                    MainActivityBase.LauncherSettings.StartViewWin11HeightChanged -= LauncherSettings_StartViewWin11HeightChanged;
                    MainActivityBase.LauncherSettings.StartViewWin11WidthChanged -= LauncherSettings_StartViewWin11WidthChanged;
                    MainActivityBase.LauncherSettings.TileWin11WidthChanged -= LauncherSettings_TileWidthChanged;
                    MainActivityBase.LauncherSettings.HideWin11RecentAppsSettingChanged -= LauncherSettings_HideWin11RecentAppsSettingChanged;
                    MainActivityBase.LauncherSettings.AlignWin11AppTrayToStartSettingChanged -= LauncherSettings_AlignWin11AppTrayToStartSettingChanged;
                }

                appSelectionButton.RemoveButtonHandlers(OnAppSelectionButtonClickAsync);
                appSelectionButton?.Dispose();
                appSelectionButton = null;

                ClearTileAppGrid(recentAppControlList, recentAppsGridLayout);
                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
