/*
 * Builds the Windows 10 style start view on top of WindowsStartViewLayoutBase. It looks up the
 * hamburger button, and only outside Windows 11 mode does it run the base initialization, wire the
 * button to toggle the option buttons panel and subscribe to four launcher setting events. Each
 * settings handler reads the current value from MainActivityBase.LauncherSettings and ignores its
 * event arguments, so ReSetStartViewHeight and ReSetStartViewWidth reuse the handlers with null
 * arguments. Dispose removes the button handler and the same four subscriptions made in
 * Initialize.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Java.Lang;
using System;
using AButton = Android.Widget.Button;
using AndroidX.RecyclerView.Widget;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class WindowsStartViewLayoutWin10 : WindowsStartViewLayoutBase
    {
        private static readonly string TAG = $"TalmeRexWinX_{typeof(WindowsStartViewLayoutWin10).Name}";

        #region Views

        /// <summary>
        /// Toggles the option buttons panel when tapped. It is looked up in
        /// DefineDisposableObjects, and Dispose releases it and sets it to null.
        /// </summary>
        private RibbonHorizontalButtonControl hamburgerButton;

        #endregion

        #region Constructors

        public WindowsStartViewLayoutWin10(Context context) : base(context) { }
        public WindowsStartViewLayoutWin10(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public WindowsStartViewLayoutWin10(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected WindowsStartViewLayoutWin10(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        #endregion

        #region Initialization

        /// <summary>
        /// The base looks up its views first, so base fields are set before this lookup. Initialize
        /// calls this even in Windows 11 mode, so hamburgerButton is assigned whether or not the
        /// rest of setup runs.
        /// </summary>
        protected override void DefineDisposableObjects()
        {
            base.DefineDisposableObjects();

            hamburgerButton = FindViewById<RibbonHorizontalButtonControl>(Resource.Id.hamburgerButton);
        }

        protected override void Initialize()
        {
            DefineDisposableObjects();

            // In Windows 11 mode the rest of setup is skipped. The base is not initialized, the
            // button gets no handler and no setting events are subscribed, so this layout stays
            // inert.
            if (MainActivityBase.LauncherSettings.IsWindows11Mode)
                return;

            Log.Info(TAG, $"Inside Initialize");

            base.Initialize();

            hamburgerButton.ConfigureAsyncButtonHandlers(OnHamburgerButtonClickAsync);

            // Dispose unsubscribes every handler subscribed here, so any new subscription has to
            // be added in both places.
            MainActivityBase.LauncherSettings.StartViewHeightChanged += LauncherSettings_StartViewHeightChanged;
            MainActivityBase.LauncherSettings.StartViewWidthChanged += LauncherSettings_StartViewWidthChanged;
            MainActivityBase.LauncherSettings.TileWidthChanged += LauncherSettings_TileWidthChanged;
            MainActivityBase.LauncherSettings.PinnedAppsColumnsCountChanged += LauncherSettings_PinnedAppsColumnsCountChanged;
        }

        /// <summary>
        /// Waits for the press effect to finish before toggling, so the sender must be a View. No
        /// explicit state is passed, so the panel toggles.
        /// </summary>
        private async void OnHamburgerButtonClickAsync(object sender, System.EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();

            ExpandOrContractOptionButtonsPanel(MainActivityBase);
        }

        /// <summary>
        /// The handler ignores sender and args, so passing null re-applies the current setting.
        /// </summary>
        protected override void ReSetStartViewHeight()
        {
            LauncherSettings_StartViewHeightChanged(null, null);
        }

        protected override void ReSetStartViewWidth()
        {
            LauncherSettings_StartViewWidthChanged(null, null);
        }

        #endregion

        #region Event Handlers

        private void LauncherSettings_PinnedAppsColumnsCountChanged(object sender, System.EventArgs e)
        {
            InitializeTiledAppsView();
        }

        /// <summary>
        /// Without expandNullable, expand is taken from whether the app list is visible, so the
        /// call toggles. A visible list is hidden and the panel widens over its space; a hidden
        /// list is shown and the panel shrinks back to one button width. For example, ButtonSize 48
        /// and StartViewAppListWidth 300 give a 348 wide panel on expand and 48 on contract.
        /// Exceptions are logged and not rethrown.
        /// </summary>
        public override void ExpandOrContractOptionButtonsPanel(MainActivityBase mainActivity, bool? expandNullable = null)
        {
            try
            {
                var expand = expandNullable ?? appListViewLayout.Visibility == ViewStates.Visible;

                appListViewLayout.Visibility = expand ? ViewStates.Gone : ViewStates.Visible;
                // The alphabet grid is hidden in both directions. Only the alphabet row follows
                // the list: it is shown on contract and hidden on expand.
                alphabetGridScrollView.Visibility = ViewStates.Gone;

                SetAlphabetRowScrollViewVisibility(!expand);

                FindViewById<LinearLayout>(Resource.Id.start_view_option_buttons_layout2).Visibility = expand ? ViewStates.Gone : ViewStates.Visible;

                var layoutParams = optionButtonsLayout.LayoutParameters;

                var buttonWidth = mainActivity.DeviceConstants.ButtonSize;
                var appListWidth = mainActivity.DeviceConstants.StartViewAppListWidth;

                layoutParams.Width = expand ?
                    buttonWidth + appListWidth :
                    buttonWidth;

                // The parameters are assigned back so that the view takes the new width.
                optionButtonsLayout.LayoutParameters = layoutParams;
            }
            catch (System.Exception exception)
            {
                Log.Error(TAG, $"ExpandOrContractOptionButtonsPanel. Exception: {exception}");
            }
        }

        /// <summary>
        /// The list loses indexLetterWidth unless the app index is hidden, which leaves room for
        /// the index column. For example, a 400 wide start view with a 30 wide index gives a 370
        /// wide list, while the alphabet grid always spans the full 400.
        /// </summary>
        private void LauncherSettings_StartViewWidthChanged(object sender, System.EventArgs e)
        {
            var startViewWidth = MainActivityBase.LauncherSettings.StartViewWidth;

            var layoutParams = expandableListView.LayoutParameters;

            layoutParams.Width = startViewWidth - (MainActivityBase.LauncherSettings.HideAppIndex ? 0 : indexLetterWidth);

            expandableListView.LayoutParameters = layoutParams;

            var layoutParams2 = alphabetGridScrollView.LayoutParameters;

            layoutParams2.Width = startViewWidth;

            alphabetGridScrollView.LayoutParameters = layoutParams2;
        }

        private void LauncherSettings_StartViewHeightChanged(object sender, System.EventArgs e)
        {
            var height = MainActivityBase.LauncherSettings.StartViewHeight;

            #region Option Buttons Layout

            var optionButtonsParams = optionButtonsLayout.LayoutParameters;

            // Unless the search view is hidden, the option buttons column is taller than the list
            // by WindowThickness plus ControlMargin. For example, height 600 with 40 and 8 gives
            // 648.
            optionButtonsParams.Height = height + (MainActivityBase.LauncherSettings.HideAppSearchView ? 0 : MainActivityBase.DeviceConstants.WindowThickness + MainActivityBase.DeviceConstants.ControlMargin);

            optionButtonsLayout.LayoutParameters = optionButtonsParams;

            #endregion

            #region Expandable List View

            var expListParams = expandableListView.LayoutParameters;

            expListParams.Height = height;

            expandableListView.LayoutParameters = expListParams;

            #endregion
        }

        protected override void OnSearchKeyPressed()
        {
            // Do nothing
        }
                
        protected override void InitializeTiledAppsView()
        {
            // Hidden before the base builds the tiled apps view. A change to the pinned columns
            // count rebuilds through here, so the layout is hidden again each time.
            tiledAppsLayout.Visibility = ViewStates.Gone;

            base.InitializeTiledAppsView();
        }

        protected override void WinXSettingsChanged(object sender = null, System.EventArgs e = null)
        {
            // Left alignment is applied every time, before the base applies the remaining
            // settings.
            AdjustLayoutAlignmentRules(DynamicViewAlignment.Left);

            base.WinXSettingsChanged(sender, e);
        }

        #endregion

        #region IDisposeObject

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                // The click handler is removed before the button is disposed and the field is
                // cleared.
                hamburgerButton.RemoveButtonHandlers(OnHamburgerButtonClickAsync);
                hamburgerButton?.Dispose();

                hamburgerButton = null;

                // Unsubscribing is skipped when the activity or its settings are null. In Windows
                // 11 mode the handlers were never added, and removing them again has no effect in
                // C#.
                if (MainActivityBase != null && MainActivityBase.LauncherSettings != null)
                {
                    MainActivityBase.LauncherSettings.StartViewHeightChanged -= LauncherSettings_StartViewHeightChanged;
                    MainActivityBase.LauncherSettings.StartViewWidthChanged -= LauncherSettings_StartViewWidthChanged;
                    MainActivityBase.LauncherSettings.TileWidthChanged -= LauncherSettings_TileWidthChanged;
                    MainActivityBase.LauncherSettings.PinnedAppsColumnsCountChanged -= LauncherSettings_PinnedAppsColumnsCountChanged;
                }

                Log.Debug(TAG, "Disposed");
            }

            // base.Dispose runs last, after this class has released what it owns. It also runs
            // when disposing is false.
            base.Dispose(disposing);
        }

        #endregion
    }
}
