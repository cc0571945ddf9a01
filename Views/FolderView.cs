/*
 * Shows a file-explorer window inside the launcher shell. It lists desktop items, local storage,
 * recycle bin entries or OneDrive entries in a RecyclerView, with a breadcrumb bar,
 * back/forward/up buttons, a command ribbon, sortable list headers and storage shortcuts.
 * InitializeWindowAsync must run first: it looks up child views, subscribes to service and
 * settings events, builds the buttons and navigates to the NavigationStep it was given. Each
 * navigation passes through NavigateToNewLocationAsync, which swaps NavigationStep, reloads items
 * through InitializeFolderViewAsync and InitializeAdapter, and then refreshes button state. The
 * shared selectedFiles list drives the status text, ribbon visibility and most commands, and
 * Dispose undoes the event wiring.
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
using AndroidX.RecyclerView.Widget;
using Java.IO;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Adapters;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Xamarin.Essentials;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    /// <summary>
    /// Implements IWindow so the shell can drive back presses and closing, and IFolderView so item
    /// controls and services can query visibility rules, selection and the folder list. Several
    /// public Is...Visible methods take an optional item so a caller can ask about one item instead
    /// of the current selection.
    /// </summary>
    public class FolderView : RelativeLayout, IWindow, IFolderView
    {
        #region Fields

        private TextView emptyFolderMessageTextView;
        private ProgressBar progressBar;
        /// <summary>
        /// One source for the whole window lifetime. Its token is handed out by
        /// GetCancellationToken to paste, restore, OneDrive delete and create calls, and Dispose
        /// calls Cancel on it once.
        /// </summary>
        private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        private RecyclerView appsRecyclerView;
        private BreadCrumbControl breadCrumbControl;
        private LinearLayout navigationButtonsContainer;
        /// <summary>
        /// Created in InitializeWindowAsync. Steps are added only when NavigateToNewLocationAsync
        /// is called with registerNavigation true, so Back, Forward, Refresh and the hardware back
        /// button move through the history without adding to it.
        /// </summary>
        private NavigationManager navigationManager;

        /// <summary>
        /// These values double as the index of each button in FolderNavigationButtonIcons, as the
        /// Tag stored on the button, and as the child index inside navigationButtonsContainer.
        /// UpdateNavigationButtonsVisibility relies on the child index matching these ids.
        /// </summary>
        private const int NavigationButtonId_Back = 0;
        private const int NavigationButtonId_Forward = 1;
        private const int NavigationButtonId_Up = 2;

        /// <summary>
        /// Marks a divider slot in the ribbon order array and has no ButtonData entry. Ids 1 to 21
        /// are the keys of both ribbon dictionaries and the TagId read back in OnRibbonButtonClick.
        /// </summary>
        private const int RibbonDivider = -1;
        private const int RibbonButtonId_Settings = 1;
        private const int RibbonButtonId_Refresh = 2;
        private const int RibbonButtonId_New = 3;
        private const int RibbonButtonId_Rename = 4;
        private const int RibbonButtonId_Delete = 5;
        private const int RibbonButtonId_Cut = 6;
        private const int RibbonButtonId_Copy = 7;
        private const int RibbonButtonId_Paste = 8;
        private const int RibbonButtonId_Pin = 9;
        private const int RibbonButtonId_UnPin = 10;
        private const int RibbonButtonId_Uninstall = 11;
        private const int RibbonButtonId_folderAppsViewStyle = 12;
        private const int RibbonButtonId_CreateDesktopShortcut = 13;
        private const int RibbonButtonId_FindDesktopShortcut = 14;
        private const int RibbonButtonId_Zip = 15;
        private const int RibbonButtonId_Unzip = 16;
        private const int RibbonButtonId_Restore = 17;
        private const int RibbonButtonId_EmptyRecycleBin = 18;
        private const int RibbonButtonId_OriginalLocation = 19;
        private const int RibbonButtonId_Share = 20;
        private const int RibbonButtonId_Signout = 21;

        private ExpandableControl expandableMemoryContainer;
        private LinearLayout nameHeaderLayout;
        private FrameLayout sizeHeaderLayout;
        private FrameLayout dateHeaderLayout;
        private CustomFontTextView nameHeaderSortButton;
        private CustomFontTextView sizeHeaderSortButton;
        private CustomFontTextView dateHeaderSortButton;
        private CustomFontTextView selectAllButton;
        private CustomFontTextView unselectAllButton;
        private TextView bottomBarStatusTextBox;

        /// <summary>
        /// Count of folderApps after the last InitializeAdapter. It feeds the status bar and lets
        /// OnFileCheckedStateChanged tick the header checkbox once every item is selected.
        /// </summary>
        private int totalItemsCount;
        private Dictionary<int, ButtonData> ribbonButtonsDataDictionary;
        private LinearLayout ribbonContainer;
        /// <summary>
        /// Filled once in InitializeRibbonButtons. UpdateRibbonButtonsVisibility and the view-style
        /// helpers index it directly, so every id they use must have been added there.
        /// </summary>
        private Dictionary<int, RibbonButtonControl> ribbonButtonViewDictionary;
        /// <summary>
        /// Kept so OnThemeColorChanged can recolor the dividers, which are plain layouts outside
        /// the dictionary.
        /// </summary>
        private List<LinearLayout> dividersView;
        /// <summary>
        /// Readonly and only cleared or refilled, never replaced. VisibilityAssister hands out this
        /// same instance when no single item is given, so callers see live selection state.
        /// </summary>
        private readonly List<DesktopApp> selectedFiles = new List<DesktopApp>();
        /// <summary>
        /// The items currently shown. It stays null until the first load finishes and is replaced
        /// on each reload or re-sort.
        /// </summary>
        private List<DesktopApp> folderApps;
        private LinearLayout bottomBarContainer;
        private Color mediumGrayColor;
        private LinearLayout navigationStrip;
        private LinearLayout folderViewListHeader;
        /// <summary>
        /// Set by DeleteSelectedItems when the confirmation dialog opens and read by
        /// DeleteSelectedItemsHandlerAsync after the user confirms. Null means the current
        /// selection is used.
        /// </summary>
        private IAppUniqueInfo appUniqueInfoToDelete;
        /// <summary>
        /// Set by RestoreSelectedItems before its dialog and read by
        /// RestoreSelectedItemsHandlerAsync. Null means the current selection is restored.
        /// </summary>
        private IAppUniqueInfo appUniqueInfoToRestore;
        /// <summary>
        /// Changed by the three header click handlers. It is passed to the service on each reload
        /// and to FileExplorerService.Sort when a header click re-sorts the cached list.
        /// </summary>
        private FilesSortOption sortOption;
        private CheckBox headerCheckBox;
        /// <summary>
        /// Remembers the last effective checkbox mode, so a header re-sort rebuilds the adapter
        /// with the same mode that select-all or the setting turned on.
        /// </summary>
        private bool showCheckBoxes;
        private static readonly string TAG = "TalmeRexWinX_" + nameof(FolderView);
        private FolderRecyclerViewAdapter folderedApplistAdapter;
        /// <summary>
        /// Set at the end of Dispose. Async paths check it after their awaits so they do not touch
        /// released views.
        /// </summary>
        private bool isDisposed;
        /// <summary>
        /// Replaced on every adapter rebuild. StoreCurrentScrollPosition and
        /// RestoreCurrentScrollPosition read it, so they do nothing before the first list is shown.
        /// </summary>
        private GridLayoutManager gridLayoutManager;
        #endregion

        /// <summary>
        /// Reads the static activity instance on every access, so every FolderView talks to the
        /// same services and settings.
        /// </summary>
        public MainActivityBase MainActivity
        {
            get
            {
                return MainActivityBase.MainActivityInstance;
            }
        }

        public IWindowView Shell { get; private set; }

        /// <summary>
        /// Empty while no NavigationStep is set, which is the case until InitializeWindowAsync
        /// assigns its input.
        /// </summary>
        public string WindowViewId
        {
            get
            {
                if (this.NavigationStep != null)
                {
                    return this.NavigationStep.WindowViewId;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// True when the breadcrumb path begins with the recycle bin folder name: the name at index
        /// 0 counts, but the same name later in the path does not. It reads NavigationStep
        /// directly, so it needs a step to be set.
        /// </summary>
        public bool IsRecycleBinFolder
        {
            get
            {
                return this.NavigationStep.BreadCrumbPath.IndexOf(MainActivity.FileExplorerService.RecycleBinFolderName) == 0;
            }
        }

        public NavigationStep NavigationStep { get; private set; }

        #region Constructor

        /// <summary>
        /// Each public constructor inflates the layout through DrawViews. The JNI-handle
        /// constructor below does not, because it wraps a Java view that already exists.
        /// </summary>
        public FolderView(Context context) : base(context)
        {
            this.DrawViews(context);
        }

        public FolderView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.DrawViews(context);
        }

        public FolderView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            this.DrawViews(context);
        }
        protected FolderView(global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        /// <summary>
        /// Inflates the FolderView layout with this view as root, so the layout's children become
        /// direct children and FindViewById on this finds them. The window then fills its parent
        /// and does not take focus itself.
        /// </summary>
        private void DrawViews(Context context)
        {
            LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

            layoutInflater.Inflate(Resource.Layout.FolderView, this);

            this.LayoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            this.Focusable = false;
        }

        /// <summary>
        /// Matches the control against selectedFiles through FindUniqueItem, so the answer depends
        /// on whatever identity rule that helper applies, not on object reference.
        /// </summary>
        internal bool IsAppControlSelected(FolderedAppControl appControl)
        {
            return AppServiceBase.FindUniqueItem<DesktopApp>(this.selectedFiles, appControl) != null;
        }

        /// <summary>
        /// The order here matters. The header setup runs while NavigationStep is still null, so the
        /// sort click it triggers stops inside InitializeAdapter without loading anything.
        /// NavigationStep is then set before the ribbon is built, because ribbon visibility reads
        /// its MediaType. The first navigation comes last, once every view it touches exists.
        /// </summary>
        public async Task InitializeWindowAsync(IWindowView shell, string windowId, object input)
        {
            Log.Info(TAG, "Inside InitializeWindowAsync");
            this.Shell = shell;

            this.mediumGrayColor = BaseUtilities.ConvertColorResourceToColor(this.MainActivity, Resource.Color.MediumGray);
            this.navigationManager = new NavigationManager();
            this.bottomBarContainer = this.FindViewById<LinearLayout>(Resource.Id.bottomBarContainer);
            this.bottomBarStatusTextBox = this.FindViewById<TextView>(Resource.Id.bottomBarStatusTextBox);
            this.appsRecyclerView = this.FindViewById<RecyclerView>(Resource.Id.appsRecyclerView);

            InitializeHeaderAndFooter();

            // The input must be a NavigationStep; any other type makes this cast throw, and a null
            // input leaves the step null so the final navigation returns at once.
            this.NavigationStep = (NavigationStep)input;
            this.emptyFolderMessageTextView = this.FindViewById<TextView>(Resource.Id.emptyFolderMessageTextView);
            this.progressBar = this.FindViewById<ProgressBar>(Resource.Id.progressBar);
            // Subscribes to app service, notification, clipboard, file explorer and settings
            // events. Dispose removes the same handlers through the same method.
            this.RegisterOrUnRegisterEvents(true);

            this.Click += FolderRootLayout_Click;

            this.InitializeNavigationButtons();
            this.InitializeRibbonButtons();

            this.breadCrumbControl = this.FindViewById<BreadCrumbControl>(Resource.Id.breadCrumbControl);
            this.breadCrumbControl.BreadcrumbClickedAsync += BreadCrumbControl_BreadcrumbClickedAsync;

            this.selectAllButton = this.FindViewById<CustomFontTextView>(Resource.Id.selectAllButton);
            BaseUtilities.ConfigureAsyncButtonHandlers(this.selectAllButton, OnSelectAllButtonClick);

            this.unselectAllButton = this.FindViewById<CustomFontTextView>(Resource.Id.unselectAllButton);
            BaseUtilities.ConfigureAsyncButtonHandlers(this.unselectAllButton, OnUnselectAllButtonClick);

            // Called directly to paint the initial colors. It has to wait until the ribbon
            // container, navigation strip, list header and dividers all exist, because it colors
            // each of them.
            this.OnThemeColorChanged(null, null);

            // The starting step is registered as the first history entry, so Back stays disabled
            // until the user moves to a second location.
            await NavigateToNewLocationAsync(this.NavigationStep, true, true);            
        }

        /// <summary>
        /// Input changes after creation are ignored; the returned task completes straight away.
        /// </summary>
        public async Task UpdateWindowInputAsync(object input)
        {
            //Do nothing!, Folderview probably wont need this in its lifecycle
            await Task.Delay(0);
        }

        #region Initializing

        /// <summary>
        /// Sets up the sortable list header and the storage shortcuts that appear at the root
        /// level. It is called before NavigationStep is set, so any adapter work it triggers
        /// returns early.
        /// </summary>
        private void InitializeHeaderAndFooter()
        {

            var inflater = (LayoutInflater)this.MainActivity.GetSystemService(Context.LayoutInflaterService);
            
            this.folderViewListHeader = this.FindViewById<LinearLayout>(Resource.Id.folderViewListHeader);
            // Applies the hide-header setting now, using the same handler that later reacts to
            // changes of that setting.
            this.LauncherSettings_HideFileListHeaderSettingChanged(null, null);

            this.expandableMemoryContainer = this.FindViewById<ExpandableControl>(Resource.Id.expandableMemoryContainer);
            this.nameHeaderLayout = this.folderViewListHeader.FindViewById<LinearLayout>(Resource.Id.nameHeaderLayout);
            BaseUtilities.ConfigureAsyncButtonHandlers(this.nameHeaderLayout, OnNameHeaderLayoutClick);
            
            this.sizeHeaderLayout = this.folderViewListHeader.FindViewById<FrameLayout>(Resource.Id.sizeHeaderLayout);
            BaseUtilities.ConfigureAsyncButtonHandlers(this.sizeHeaderLayout, OnSizeHeaderLayoutClick);

            this.dateHeaderLayout = this.folderViewListHeader.FindViewById<FrameLayout>(Resource.Id.dateHeaderLayout);
            BaseUtilities.ConfigureAsyncButtonHandlers(this.dateHeaderLayout, OnDateHeaderLayoutClick);

            this.nameHeaderSortButton = folderViewListHeader.FindViewById<CustomFontTextView>(Resource.Id.nameHeaderSortButton);
            this.sizeHeaderSortButton = folderViewListHeader.FindViewById<CustomFontTextView>(Resource.Id.sizeHeaderSortButton);
            this.dateHeaderSortButton = folderViewListHeader.FindViewById<CustomFontTextView>(Resource.Id.dateHeaderSortButton);
            
            // Sets the initial sort column and arrow icon, and hides the arrows of the other two
            // columns.
            this.OnNameHeaderLayoutClick(null, null);

            this.headerCheckBox = this.folderViewListHeader.FindViewById<CheckBox>(Resource.Id.headerCheckBox);
            this.headerCheckBox.CheckedChange += HeaderCheckBox_CheckedChange;

            this.PopulateMemoryControls();
        }

        /// <summary>
        /// Passes false for updateHeaderCheckbox because the change came from the checkbox itself,
        /// so there is nothing to sync back.
        /// </summary>
        private void HeaderCheckBox_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            this.SelectOrUnselectAll(e.IsChecked, false);
        }

        /// <summary>
        /// Any other current order switches to DateModifiedDescending, and DateModifiedDescending
        /// switches to DateModifiedAscending. So a first click on this column sorts newest first
        /// and a second click reverses it. Passing null to InitializeAdapter re-sorts the cached
        /// list instead of asking the service again. Errors, including those from the press effect,
        /// are swallowed.
        /// </summary>
        private async void OnDateHeaderLayoutClick(object sender, EventArgs e)
        {
            try
            {
                await BaseUtilities.ShowPressEffectAsync((View)sender);
                this.sortOption = this.sortOption != FilesSortOption.DateModifiedDescending ? FilesSortOption.DateModifiedDescending : FilesSortOption.DateModifiedAscending;

                this.nameHeaderSortButton.Visibility = ViewStates.Gone;
                this.sizeHeaderSortButton.Visibility = ViewStates.Gone;
                this.dateHeaderSortButton.Visibility = ViewStates.Visible;
                this.dateHeaderSortButton.Text = GetSortTextIcon(this.MainActivity, this.sortOption);

                this.InitializeAdapter(null, this.showCheckBoxes);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same toggle as the date column: SizeDescending becomes SizeAscending and any other order
        /// becomes SizeDescending. Only the size arrow stays visible, and the cached list is
        /// re-sorted in place.
        /// </summary>
        private async void OnSizeHeaderLayoutClick(object sender, EventArgs e)
        {
            try
            {
                await BaseUtilities.ShowPressEffectAsync((View)sender);
                this.sortOption = this.sortOption == FilesSortOption.SizeDescending ? FilesSortOption.SizeAscending : FilesSortOption.SizeDescending;

                this.nameHeaderSortButton.Visibility = ViewStates.Gone;
                this.sizeHeaderSortButton.Visibility = ViewStates.Visible;
                this.dateHeaderSortButton.Visibility = ViewStates.Gone;
                this.sizeHeaderSortButton.Text = GetSortTextIcon(this.MainActivity, this.sortOption);

                this.InitializeAdapter(null, this.showCheckBoxes);
            }
            catch
            {

            }
        }

        /// <summary>
        /// NameDescending flips to NameAsecending and any other order becomes NameDescending. Only
        /// the name arrow stays visible, and the cached folderApps is re-sorted through
        /// InitializeAdapter.
        /// </summary>
        private async void OnNameHeaderLayoutClick(object sender, EventArgs e)
        {
            try
            {
                await BaseUtilities.ShowPressEffectAsync((View)sender);
                this.sortOption = this.sortOption != FilesSortOption.NameDescending ? FilesSortOption.NameDescending : FilesSortOption.NameAsecending;

                this.nameHeaderSortButton.Visibility = ViewStates.Visible;
                this.sizeHeaderSortButton.Visibility = ViewStates.Gone;
                this.dateHeaderSortButton.Visibility = ViewStates.Gone;
                this.nameHeaderSortButton.Text = GetSortTextIcon(this.MainActivity, this.sortOption);

                this.InitializeAdapter(null, this.showCheckBoxes);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Chooses the arrow glyph from the sort direction alone: any of the three descending
        /// options gives the descending icon, and every other value gives the ascending icon.
        /// </summary>
        private static string GetSortTextIcon(MainActivityBase mainActivity, FilesSortOption sortOption)
        {
            bool isDescending = sortOption == FilesSortOption.DateModifiedDescending || sortOption == FilesSortOption.NameDescending || sortOption == FilesSortOption.SizeDescending;
            return mainActivity.GetString(isDescending ? Resource.String.IconSortDescending : Resource.String.IconSortAscending);
        }

        /// <summary>
        /// The service builds one control per storage location into the container and wires each to
        /// OnMemoryControlClick. RemoveDrivesClickHandlers later unhooks them with the same
        /// handler.
        /// </summary>
        private void PopulateMemoryControls()
        {
            LinearLayout linearLayout = this.FindViewById<LinearLayout>(Resource.Id.memoryControlsContainer);
            this.MainActivity.FileExplorerService.InitializeMemoryControls(linearLayout, OnMemoryControlClick);
        }

        /// <summary>
        /// Creates one square button per icon in FolderNavigationButtonIcons. The loop index
        /// becomes the button's Tag and later its id in IsNavigationButtonEnabled, so the icon
        /// order has to match Back, Forward, Up.
        /// </summary>
        private void InitializeNavigationButtons()
        {
            this.navigationStrip = this.FindViewById<LinearLayout>(Resource.Id.navigationStrip);
            int buttonSize = this.MainActivity.DeviceConstants.ButtonSize;

            this.navigationButtonsContainer = this.FindViewById<LinearLayout>(Resource.Id.navigationButtonsContainer);
            var tooltips = this.MainActivity.Resources.GetTextArray(Resource.Array.folderNavigationButtonTooltips);

            CustomFontTextView previousButton = null;
            int[] buttonIcons = this.MainActivity.DeviceConstants.FolderNavigationButtonIcons;
            for (int i = 0; i < buttonIcons.Length; i++)
            {
                CustomFontTextView navigationButton = new CustomFontTextView(this.MainActivity)
                {
                    Id = View.GenerateViewId(),
                    LayoutParameters = new RelativeLayout.LayoutParams(buttonSize, buttonSize),
                    Gravity = GravityFlags.Center,
                    TextSize = this.MainActivity.DeviceConstants.LargeTextSize,
                    Text = this.MainActivity.GetString(buttonIcons[i]),
                    Focusable = true,
                    Tag = i
                };

                //Set the focus order
                if (previousButton != null)
                {
                    // Chains NextFocusForwardId from each button to the next one, so keyboard or
                    // D-pad focus moves through them in creation order.
                    previousButton.NextFocusForwardId = navigationButton.Id;
                }
                previousButton = navigationButton;

                //Set the tooltip text
                try
                {
                    // If the tooltip array is shorter than the icon array, the index error is
                    // swallowed and that button simply has no tooltip.
                    navigationButton.TooltipText = tooltips[i];
                }
                catch
                {
                }

                //Set the onclick
                BaseUtilities.ConfigureAsyncButtonHandlers(navigationButton, OnNavigationButtonClick);

                this.navigationButtonsContainer.AddView(navigationButton);
            }
        }

        /// <summary>
        /// ribbonItemIds sets the left-to-right order, with a divider slot after New. Every
        /// non-divider id needs an entry in ribbonButtonsDataDictionary, or the lookup below
        /// throws. All buttons start Gone and get their visibility later from
        /// UpdateRibbonButtonsVisibility.
        /// </summary>
        private void InitializeRibbonButtons()
        {
            int[] ribbonItemIds = { RibbonButtonId_folderAppsViewStyle, RibbonButtonId_Settings, RibbonButtonId_Refresh,
                RibbonButtonId_New, RibbonDivider, RibbonButtonId_Rename, RibbonButtonId_Cut,
                RibbonButtonId_Copy, RibbonButtonId_Paste, RibbonButtonId_Zip, RibbonButtonId_Unzip,
                RibbonButtonId_Pin, RibbonButtonId_UnPin, RibbonButtonId_EmptyRecycleBin,
                RibbonButtonId_Delete, RibbonButtonId_OriginalLocation, RibbonButtonId_Restore, RibbonButtonId_Uninstall,
                RibbonButtonId_CreateDesktopShortcut, RibbonButtonId_FindDesktopShortcut, RibbonButtonId_Share, 
                RibbonButtonId_Signout};

            this.ribbonButtonsDataDictionary = new Dictionary<int, ButtonData>();
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Settings, new ButtonData() { Id = RibbonButtonId_Settings, NameResource = Resource.String.ButtonSettings, IconResource = Resource.String.IconSettings });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Refresh, new ButtonData() { Id = RibbonButtonId_Refresh, NameResource = Resource.String.ButtonRefresh, IconResource = Resource.String.IconRefresh });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_New, new ButtonData() { Id = RibbonButtonId_New, NameResource = Resource.String.ButtonNew, IconResource = Resource.String.IconNew });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_folderAppsViewStyle, new ButtonData() { Id = RibbonButtonId_folderAppsViewStyle, NameResource = Resource.String.ButtonFolderAppsViewStyle, IconResource = Resource.String.IconFolderAppsViewStyle });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Rename, new ButtonData() { Id = RibbonButtonId_Rename, NameResource = Resource.String.ButtonRename, IconResource = Resource.String.IconRename });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Cut, new ButtonData() { Id = RibbonButtonId_Cut, NameResource = Resource.String.ButtonCut, IconResource = Resource.String.IconCut });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Copy, new ButtonData() { Id = RibbonButtonId_Copy, NameResource = Resource.String.ButtonCopy, IconResource = Resource.String.IconCopy });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Paste, new ButtonData() { Id = RibbonButtonId_Paste, NameResource = Resource.String.ButtonPaste, IconResource = Resource.String.IconPaste });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Zip, new ButtonData() { Id = RibbonButtonId_Zip, NameResource = Resource.String.ButtonZip, IconResource = Resource.String.IconZip });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Unzip, new ButtonData() { Id = RibbonButtonId_Unzip, NameResource = Resource.String.ButtonUnzip, IconResource = Resource.String.IconUnzip });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Pin, new ButtonData() { Id = RibbonButtonId_Pin, NameResource = Resource.String.ButtonPin, IconResource = Resource.String.IconPinToStart });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_UnPin, new ButtonData() { Id = RibbonButtonId_UnPin, NameResource = Resource.String.ButtonUnpin, IconResource = Resource.String.IconUnpinFromStart });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Delete, new ButtonData() { Id = RibbonButtonId_Delete, NameResource = Resource.String.ButtonDelete, IconResource = Resource.String.IconDelete });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Uninstall, new ButtonData() { Id = RibbonButtonId_Uninstall, NameResource = Resource.String.ButtonUninstall, IconResource = Resource.String.IconUninstall });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_CreateDesktopShortcut, new ButtonData() { Id = RibbonButtonId_CreateDesktopShortcut, NameResource = Resource.String.ButtonCreateDesktopShortcut, IconResource = Resource.String.IconCreateShortcut });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_FindDesktopShortcut, new ButtonData() { Id = RibbonButtonId_FindDesktopShortcut, NameResource = Resource.String.ButtonFindDesktopShortcut, IconResource = Resource.String.IconWindowMode });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Restore, new ButtonData() { Id = RibbonButtonId_Restore, NameResource = Resource.String.ButtonRestore, IconResource = Resource.String.IconRestoreBackup });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_OriginalLocation, new ButtonData() { Id = RibbonButtonId_OriginalLocation, NameResource = Resource.String.ButtonOriginalLocation, IconResource = Resource.String.IconLocation });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_EmptyRecycleBin, new ButtonData() { Id = RibbonButtonId_EmptyRecycleBin, NameResource = Resource.String.ButtonEmptyRecycleBin, IconResource = Resource.String.IconEmptyRecyclebin });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Share, new ButtonData() { Id = RibbonButtonId_Share, NameResource = Resource.String.ButtonShare, IconResource = Resource.String.IconShare });
            ribbonButtonsDataDictionary.Add(RibbonButtonId_Signout, new ButtonData() { Id = RibbonButtonId_Signout, NameResource = Resource.String.ButtonSignOut, IconResource = Resource.String.IconPower });

            this.ribbonContainer = this.FindViewById<LinearLayout>(Resource.Id.ribbonContainer);
            this.ribbonButtonViewDictionary = new Dictionary<int, RibbonButtonControl>();
            this.dividersView = new List<LinearLayout>();
            var themeColorWithTranparency = ThemeUtilities.ThemeColorWithTransparency;
            foreach (int id in ribbonItemIds)
            {
                if (id == RibbonDivider)
                {
                    //Add a divider to the drive container
                    var divider = new LinearLayout(this.MainActivity);
                    // Each divider is a one-pixel-wide layout that fills the ribbon's height,
                    // inset top and bottom by ControlMargin.
                    var params1 = new LinearLayout.LayoutParams(1, LayoutParams.MatchParent);
                    int margin = this.MainActivity.DeviceConstants.ControlMargin;
                    params1.SetMargins(0, margin, 0, margin);
                    divider.SetBackgroundColor(themeColorWithTranparency);
                    this.ribbonContainer.AddView(divider, params1);
                    this.dividersView.Add(divider);
                }
                else
                {
                    ButtonData buttonData = this.ribbonButtonsDataDictionary[id];

                    //Add a button to the drive container
                    var button = new RibbonButtonControl(this.MainActivity)
                    {
                        Orientation = Android.Widget.Orientation.Vertical,
                        ButtonIcon = this.MainActivity.GetString(buttonData.IconResource),
                        Visibility = ViewStates.Gone,
                        Tooltip = this.MainActivity.GetString(buttonData.NameResource),
                        TagId = buttonData.Id
                    };

                    BaseUtilities.ConfigureAsyncButtonHandlers(button, OnRibbonButtonClick);
                    this.ribbonContainer.AddView(button);
                    // Keyed by the same id stored in TagId, so visibility updates and the click
                    // dispatcher refer to the same button.
                    this.ribbonButtonViewDictionary.Add(id, button);
                }
            }

            // Applies the hide-ribbon setting, which also runs the first ribbon visibility pass
            // now that NavigationStep is set.
            this.LauncherSettings_HideFileExplorerRibbonSettingChanged(null, null);
        }

        #endregion

        /// <summary>
        /// Realigns the breadcrumb on each draw so the deepest segments stay in view as the width
        /// changes. Errors from the breadcrumb are ignored so they cannot break drawing.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            try
            {
                if (this.breadCrumbControl != null)
                {
                    this.breadCrumbControl.AlignBreadCrumsToRight();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens a storage root as a new history entry. The control's title goes into the
        /// NavigationStep's breadcrumb slot and RootFolderPath into its folder-name slot, which
        /// InitializeFolderViewAsync passes to the service for listing.
        /// </summary>
        private async void OnMemoryControlClick(object sender, EventArgs e)
        {
            MemoryControl button = (MemoryControl)sender;
            await BaseUtilities.ShowPressEffectAsync(button);

            MemoryControlData memoryControlData = button.MemoryControlData;
            string folderPath = memoryControlData.RootFolderPath;
            StorageMediaType storageMediaType = memoryControlData.StorageMediaType;
            string folderName = memoryControlData.MemoryControlTitle;
            string windowViewId = BaseUtilities.GetWindowViewId(folderPath, storageMediaType.ToString(), null);

            NavigationStep navigationStep = new NavigationStep(storageMediaType, windowViewId, folderName, folderPath);
            await NavigateToNewLocationAsync(navigationStep, true, true);
        }

        /// <summary>
        /// Passes true so the header checkbox is synced to the new unchecked state.
        /// </summary>
        private async void OnUnselectAllButtonClick(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            this.SelectOrUnselectAll(false, true);
        }


        /// <summary>
        /// Passes true so the header checkbox is ticked to match.
        /// </summary>
        private async void OnSelectAllButtonClick(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            this.SelectOrUnselectAll(true, true);
        }

        /// <summary>
        /// Replaces the selection with either nothing or every item in folderApps, then rebuilds
        /// the adapter with checkboxes forced on so each row shows its new state. The scroll
        /// position is saved first so the rebuild returns to the same row. Any error, such as
        /// folderApps still being null, is swallowed.
        /// </summary>
        private void SelectOrUnselectAll(bool selected, bool updateHeaderCheckbox)
        {
            try
            {
                this.selectedFiles.Clear();
                if (selected)
                {
                    this.folderApps.ForEach(file =>
                    {
                        this.selectedFiles.Add(file);
                    });
                }


                this.StoreCurrentScrollPosition();
                this.InitializeAdapter(null, true);

                this.UpdateRibbonButtonsVisibility();

                if (updateHeaderCheckbox)
                {
                    this.ProgrammaticallyUpdateCheckStateOfHeaderCheckbox(selected);
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Detaches the CheckedChange handler while setting the value, so a programmatic change
        /// does not run SelectOrUnselectAll and wipe or fill the selection. Nothing happens when
        /// the box already shows the wanted state.
        /// </summary>
        private void ProgrammaticallyUpdateCheckStateOfHeaderCheckbox(bool selected)
        {

            if (this.headerCheckBox.Checked != selected)
            {
                this.headerCheckBox.CheckedChange -= HeaderCheckBox_CheckedChange;
                this.headerCheckBox.Checked = selected;
                this.headerCheckBox.CheckedChange += HeaderCheckBox_CheckedChange;
            }
        }

        private async void OnNavigationButtonClick(object sender, EventArgs e)
        {
            try
            {
                Android.Views.View button = (View)sender;
                await BaseUtilities.ShowPressEffectAsync(button);
                int buttonId = (int)button.Tag;
                await this.OnNavigationButtonClick(buttonId);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disabled buttons and a disposed window do nothing. Back and Forward pass
        /// registerNavigation false so the history is not changed. Up goes to the parent segment:
        /// for segments A, B, C the index is 1 and the path becomes A/B. With only one segment the
        /// index is null, which leads to the Quick Access root.
        /// </summary>
        private async Task OnNavigationButtonClick(int currentButtonId)
        {
            if (!this.IsNavigationButtonEnabled(currentButtonId) || this.isDisposed)
            {
                return;
            }

            // Saves the scroll position into the step being left, so returning to it later can
            // restore the position.
            this.StoreCurrentScrollPosition();

            switch (currentButtonId)
            {
                case NavigationButtonId_Back:

                    NavigationStep previousStep = this.navigationManager.MoveBack();
                    await this.NavigateToNewLocationAsync(previousStep, false, true);
                    break;
                case NavigationButtonId_Forward:

                    NavigationStep forwardStep = this.navigationManager.MoveForward();
                    await this.NavigateToNewLocationAsync(forwardStep, false, true);
                    break;
                case NavigationButtonId_Up:

                    string[] segments = this.breadCrumbControl.Segments;
                    int? currentSegmentIndex = segments.Length > 1 ? segments.Length - 2 : (int?)null;
                    await OnBredcrumbSegmentChange(currentSegmentIndex);
                    break;
            }
        }

        /// <summary>
        /// Buttons are never hidden, only recolored: enabled ones get the theme text color and
        /// disabled ones medium gray. The child index is used as the button id.
        /// </summary>
        private void UpdateNavigationButtonsVisibility()
        {
            int count = this.navigationButtonsContainer.ChildCount;
            for (int i = 0; i < count; i++)
            {
                Android.Views.View button = this.navigationButtonsContainer.GetChildAt(i);

                if (button != null)
                {
                    var color = ThemeUtilities.MyTextColor;
                    ((TextView)(CustomFontTextView)button).SetTextColor(this.IsNavigationButtonEnabled(i) ? color : this.mediumGrayColor);
                }
            }
        }

        /// <summary>
        /// Up counts as enabled whenever at least one breadcrumb segment exists; from a single
        /// segment it leads to the Quick Access root.
        /// </summary>
        private bool IsNavigationButtonEnabled(int buttenId)
        {
            switch (buttenId)
            {
                case NavigationButtonId_Back:
                    return this.navigationManager.CanMoveBack;
                case NavigationButtonId_Forward:
                    return this.navigationManager.CanMoveForward;
                case NavigationButtonId_Up:
                    string[] segments = this.breadCrumbControl.Segments;
                    return segments != null && segments.Length > 0;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Forwards the clicked segment index to the shared segment navigation used by the Up
        /// button.
        /// </summary>
        private async Task BreadCrumbControl_BreadcrumbClickedAsync(object sender, BreadcrumbClickedEventArgs e)
        {
            await this.OnBredcrumbSegmentChange(e.BreadCrumbSegmentIndex);
        }

        /// <summary>
        /// A null index goes to the Quick Access root with an empty path. Otherwise the path is
        /// rebuilt up to the clicked segment, but clicking the last segment returns early because
        /// it is the folder already shown. For segments Internal, Music, Rock, index 1 opens
        /// Internal/Music and index 2 does nothing.
        /// </summary>
        private async Task OnBredcrumbSegmentChange(int? breadCrumbSegmentIndex)
        {
            var mediaType = this.NavigationStep.MediaType;
            string breadCrumbPath;

            if (!breadCrumbSegmentIndex.HasValue)
            {
                breadCrumbPath = string.Empty;
                mediaType = StorageMediaType.QuickAccess;
            }
            else
            {                
                int segmentIndex = breadCrumbSegmentIndex.Value;
                if (this.breadCrumbControl.Segments.Length == segmentIndex + 1)
                {
                    return;
                }

                string[] fullnavigationPath = this.breadCrumbControl.Segments;
                breadCrumbPath = this.GetNewBreadCrumbPath(fullnavigationPath, segmentIndex);
            }

            string folderName = breadCrumbPath;
            // For Quick Access media types at the first segment, the folder name is cleared so the
            // service treats the target as the top level.
            if (FileExplorerService.AreQuickAccessFilesOrFolders(mediaType) && breadCrumbSegmentIndex == 0)
            {
                folderName = string.Empty;
            }

            string windowViewId = BaseUtilities.GetWindowViewId(breadCrumbPath, mediaType.ToString(), folderName);

            NavigationStep navigationStep = new NavigationStep(mediaType, windowViewId, breadCrumbPath, folderName);
            await this.NavigateToNewLocationAsync(navigationStep, true, true);
        }

        /// <summary>
        /// Joins segments 0 through segmentIndex with "/", with the index capped at the last
        /// segment. For A, B, C: index 1 gives A/B and index 5 gives A/B/C. A negative index or an
        /// empty array gives an empty string.
        /// </summary>
        private string GetNewBreadCrumbPath(string[] fullPath, int segmentIndex)
        {
            int maxIndex = Math.Min(segmentIndex, fullPath.Length - 1);
            if (maxIndex >= 0)
            {
                string newPath = fullPath[0];
                for (int i = 1; i <= maxIndex; i++)
                {
                    newPath = newPath + "/" + fullPath[i];
                }
                return newPath;
            }
            return string.Empty;
        }


        /// <summary>
        /// Only desktop views react. Each package's badge count is written to its control on the UI
        /// thread, but only for rows currently attached to the RecyclerView; rows off screen get
        /// the value when they are bound again.
        /// </summary>
        private async Task NotificationDataList_NotificationDataChangedAsync(object sender, AppPackageListEventArgs e)
        {
            if (this.isDisposed)
            {
                return;
            }
            await Task.Delay(0);
            try
            {
                if (NavigationStep.MediaType == StorageMediaType.Desktop)
                {
                    e.PackageNames.ForEach(t =>
                    {
                        DesktopAppControlBase controlView = FindViewFromApp(new AppUniqueInfo(t));
                        if (controlView != null)
                        {
                            this.MainActivity.RunOnUiThread(() =>
                            {
                                try
                                {
                                    controlView.BadgeCount = this.MainActivity.NotificationDataList.GetBadgeCount(t);
                                }
                                catch
                                {
                                }
                            });
                        }
                    });

                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// A tap on any empty part of the window raises it above other windows.
        /// </summary>
        private void FolderRootLayout_Click(object sender, EventArgs e)
        {
            this.BringThisWindowToFront();
        }

        /// <summary>
        /// Asks the launcher's window manager to raise this window's shell. Errors are ignored so a
        /// failed raise never breaks the click that caused it.
        /// </summary>
        private void BringThisWindowToFront()
        {
            try
            {
                if (this.MainActivity.WindowManager != null)
                {
                    this.MainActivity.WindowsManagerBase.BringWindowToFront(this.Shell);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closes this window when one of the deleted desktop items has the package name that is
        /// derived from this window's id, meaning the folder it shows no longer exists.
        /// </summary>
        private void AppService_DesktopFoldersDeleted(object sender, DesktopAppListEventArgs e)
        {
            if (e.Apps.Any(t => t.PackageName == FileExplorerService.GetPackageNameFromWindowIdForDesktopFolder(this.NavigationStep.MediaType, this.WindowViewId)))
            {
                this.Shell.CloseView();
            }
        }

        /// <summary>
        /// Builds the footer text as total text, then " | " and the selected text only when
        /// something is selected. For example 12 items with 3 selected shows both parts, while 12
        /// with none selected shows only the total.
        /// </summary>
        private void UpdateBottomStatusBarText()
        {

            int selectedObjectsCount = this.selectedFiles.Count;

            string totalCountStatusText = string.Format(this.MainActivity.GetString(Resource.String.BottomStatusBarTotalItemsCount), this.totalItemsCount);
            string separator = selectedObjectsCount > 0 ? " | " : string.Empty;
            string selectedObjectsStatusFormat = this.MainActivity.GetString(Resource.String.BottomStatusBarSelectedItemsOfCount);
            string selectedObjectsStatusText = selectedObjectsCount > 0 ? string.Format(selectedObjectsStatusFormat, selectedObjectsCount) : string.Empty;
            string finalStatusString = totalCountStatusText + separator + selectedObjectsStatusText;

            this.bottomBarStatusTextBox.Text = finalStatusString;
        }

        /// <summary>
        /// This and the next three handlers reload only when the window shows the desktop. Other
        /// media types ignore app changes, because their content does not come from the app
        /// service.
        /// </summary>
        private async Task AppService_AppsRemovedOrAddedAsync(object sender, EventArgs e)
        {
            if (this.NavigationStep.MediaType == StorageMediaType.Desktop)
            {
                await this.InitializeFolderViewAsync();
            }
        }

        private async Task AppService_DesktopAppAddedAsync(object sender, AppListEventArgs e)
        {
            if (this.NavigationStep.MediaType == StorageMediaType.Desktop)
            {
                await this.InitializeFolderViewAsync();
            }
        }

        private async Task AppService_DesktopAppsRemovedAsync(object sender, AppUniqueInfoListEventArgs e)
        {
            if (this.NavigationStep.MediaType == StorageMediaType.Desktop)
            {
                await this.InitializeFolderViewAsync();
            }
        }

        private async Task AppService_DesktopAppChangedAsync(object sender, AppUniqueInfoEventArgs e)
        {
            if (this.NavigationStep.MediaType == StorageMediaType.Desktop)
            {
                await this.InitializeFolderViewAsync();
            }
        }

        /// <summary>
        /// Shows the spinner, hides the list and the empty message, and clears the selection before
        /// awaiting the service, so nothing from the previous folder stays selected. The new list
        /// is fetched with the step's media type, folder name, window id and current sort order,
        /// and InitializeAdapter hides the spinner once a list arrives.
        /// </summary>
        private async Task InitializeFolderViewAsync()
        {
            //Desktop Folderview is populated through notification of change of underlying data from the app service
            this.progressBar.Visibility = ViewStates.Visible;
            this.emptyFolderMessageTextView.Visibility = ViewStates.Gone;
            this.appsRecyclerView.Visibility = ViewStates.Gone;

            this.selectedFiles.Clear();
            this.InitializeAdapter(await this.MainActivity.FileExplorerService.GetListOfFoldersOrFilesAsync(this.NavigationStep.MediaType, this.NavigationStep.FolderName, this.WindowViewId, this.sortOption));
        }

        /// <summary>
        /// Central rebuild of the list. A given list is used as is, while null re-sorts the cached
        /// folderApps with sortOption. showCheckBoxes is combined with the setting and remembered
        /// even when no step is set yet. A new GridLayoutManager and adapter are created each time,
        /// and the old adapter is disposed only after the new one is attached, so the RecyclerView
        /// never holds a disposed adapter.
        /// </summary>
        private void InitializeAdapter(List<DesktopApp> folderApps = null, bool showCheckBoxes = false)
        {
            if (this.isDisposed)
            {
                return;
            }
            showCheckBoxes = showCheckBoxes || this.MainActivity.LauncherSettings.ShowFileExploreCheckBoxes;
            this.showCheckBoxes = showCheckBoxes;

            if (this.NavigationStep == null)
            {
                return;
            }

            if (folderApps != null)
            {
                this.folderApps = folderApps;
            }
            else
            {
                folderApps = FileExplorerService.Sort(this.folderApps, this.sortOption);
                this.folderApps = folderApps;
            }

            // A null list counts as zero items for the status bar.
            this.totalItemsCount = folderApps == null ? 0 : folderApps.Count;
            this.UpdateBottomStatusBarText();

            this.SetWindowLogo();

            var temp = this.folderedApplistAdapter;
            if (folderApps != null)
            {
                // Runs before the rebuild so an empty folder shows its message instead of a blank
                // list.
                this.UpdateEmptyFolderMessageTextView();
                this.appsRecyclerView.Visibility = folderApps.Count > 0 ? ViewStates.Visible : ViewStates.Gone;

                // Grid styles use the column-count setting, and every other style uses one column.
                // A grid setting of 4 gives four columns; list with details gives 1.
                int gridCount = this.MainActivity.LauncherSettings.IsFolderViewStyleGridBased ? this.MainActivity.LauncherSettings.FileExplorerGridViewColumnCount : 1;
                this.gridLayoutManager?.Dispose();
                this.gridLayoutManager = new GridLayoutManager(this.MainActivity, gridCount);
                this.appsRecyclerView.SetLayoutManager(this.gridLayoutManager);

                this.folderedApplistAdapter = new FolderRecyclerViewAdapter(folderApps, this, showCheckBoxes);
                this.appsRecyclerView.SetAdapter(this.folderedApplistAdapter);

                this.appsRecyclerView.Visibility = ViewStates.Visible;
                this.progressBar.Visibility = ViewStates.Gone;

                // Scrolls back to the position stored in the current NavigationStep, which Refresh
                // and history moves keep on the same step object.
                this.RestoreCurrentScrollPosition();
            }

            if (temp != null)
            {
                temp.Dispose();
            }
        }

        /// <summary>
        /// Shows the folder-open icon with the breadcrumb's current folder name in the shell title.
        /// Errors are ignored so a missing shell or breadcrumb does not stop the list rebuild.
        /// </summary>
        private void SetWindowLogo()
        {
            try
            {
                string logo = this.MainActivity.LauncherSettings.FolderOpenIcon;
                this.Shell.SetWindowLogo(logo, this.breadCrumbControl.CurrentFolderName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The message is visible only when the folder is empty. Its text is the recycle bin
        /// description inside the recycle bin and the generic empty-folder text elsewhere.
        /// </summary>
        private void UpdateEmptyFolderMessageTextView()
        {
            this.emptyFolderMessageTextView.Visibility = this.folderApps.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
            int msgResourceId = this.IsRecycleBinFolder ? Resource.String.RecycleBinFolderDescription : Resource.String.EmptyFolderMessage;
            this.emptyFolderMessageTextView.Text = this.MainActivity.GetString(msgResourceId);
        }

        #region Ribbon Button Handlers

        /// <summary>
        /// Runs after the confirmation dialog and acts only inside the recycle bin. It deletes
        /// every item in folderApps, not just the selection, and clears the stored
        /// original-location mapping unless the delete reports Failed. Exceptions show the same
        /// error toast.
        /// </summary>
        private void EmptyRecycleBinHandler()
        {
            if (IsRecycleBinFolder)
            {
                try
                {
                    FileActionState actionState = MainActivity.FileExplorerService.DeleteFilesOrFolders(this.folderApps, this.NavigationStep.MediaType, false);
                    if (actionState == FileActionState.Failed)
                    {
                        BaseUtilities.ShowToast(this.MainActivity, Resource.String.ErrorOnEmptyRecycleBin);
                    }
                    else
                    {
                        MainActivity.RecycleBinMappingData.ClearRecycleBinEntryData();
                    }
                }
                catch
                {
                    BaseUtilities.ShowToast(this.MainActivity, Resource.String.ErrorOnEmptyRecycleBin);
                }
            }
        }

        /// <summary>
        /// Gives the confirmation dialog a void callback. The returned task is not awaited, so this
        /// returns before the restore finishes.
        /// </summary>
        private void RestoreSelectedItemsHandler()
        {
            this.RestoreSelectedItemsHandlerAsync();
        }

        /// <summary>
        /// Works only in the recycle bin under Root media. Each item is put alone on the clipboard
        /// as Cut and pasted into the parent folder of its recorded original path under its
        /// original name. For an original path /storage/x/Docs/a.txt, it is pasted into
        /// /storage/x/Docs as a.txt. Items without a recorded path are placed on the clipboard but
        /// not pasted.
        /// </summary>
        private async Task RestoreSelectedItemsHandlerAsync()
        {
            this.StoreCurrentScrollPosition();

            if (this.NavigationStep.MediaType == StorageMediaType.Root)
            {
                if (IsRecycleBinFolder)
                {
                    try
                    {
                        this.progressBar.Visibility = ViewStates.Visible;
                        // Copied to an array so that a refresh clearing selectedFiles during one
                        // of the awaits below cannot change the collection being looped over.
                        DesktopApp[] folderedApps = this.VisibilityAssister(appUniqueInfoToRestore).ToArray();
                        foreach (var folderedApp in folderedApps)
                        {
                            MainActivity.LauncherClipboardService.SaveToClipboard(new List<DesktopApp>() { folderedApp }, ClipboardExpectedAction.Cut, this.NavigationStep.MediaType);
                            string originalFilePath = MainActivity.RecycleBinMappingData.GetOriginalFilePath(folderedApp.PackageName);
                            if (!string.IsNullOrEmpty(originalFilePath))
                            {
                                var originalIFile = new Java.IO.File(originalFilePath);
                                await MainActivity.LauncherClipboardService.ExecuteDesktopAppPasteAsync(originalIFile.Parent, this.NavigationStep.MediaType, this.GetCancellationToken(), true, false, originalIFile.Name);
                            }
                        }

                        // Raised once after all pastes. This window's own
                        // ConventionalFolderUpdated handler then refreshes the listing.
                        MainActivity.FileExplorerService.InvokeConventionalFolderUpdated();
                    }
                    catch
                    {
                        BaseUtilities.ShowToast(this.MainActivity, Resource.String.ErrorOnEmptyRecycleBin);
                    }
                    finally
                    {
                        if (!this.isDisposed)
                        {
                            this.progressBar.Visibility = ViewStates.Gone;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Drops are handed to the app service together with this view. Every other drag action
        /// returns true so the view keeps receiving the rest of the drag sequence.
        /// </summary>
        public override bool OnDragEvent(DragEvent e)
        {
            if (e.Action == DragAction.Drop)
            {
                return this.MainActivity.AppService.HandleViewDropForFolderView(e, this);
            }
            return true;
        }

        /// <summary>
        /// Void callback for the confirmation dialog; the task it starts is not awaited.
        /// </summary>
        private void DeleteSelectedItemsHandler()
        {
            this.DeleteSelectedItemsHandlerAsync();
        }

        /// <summary>
        /// Three paths. Desktop removes the selected items from the desktop, asking for a
        /// fingerprint first if any of them is secure. Root outside the recycle bin moves the items
        /// into the recycle bin through a Cut and PasteToRecycleBinAsync. Everything else,
        /// including the recycle bin itself and OneDrive, deletes permanently. The scroll position
        /// is saved first so the reload that follows can return to it.
        /// </summary>
        private async Task DeleteSelectedItemsHandlerAsync()
        {
            this.StoreCurrentScrollPosition();
            if (this.NavigationStep.MediaType == StorageMediaType.Desktop)
            {
                if (this.selectedFiles.Any(t => t.IsSecure))
                {
                    this.MainActivity.FingerPrintService.ShowSecurityDialog(this.DeleteDesktopItemsCallBack);
                }
                else
                {
                    this.DeleteDesktopItemsCallBack();
                }
            }
            else if (this.NavigationStep.MediaType == StorageMediaType.Root && !this.IsRecycleBinFolder)
            {
                try
                {
                    this.progressBar.Visibility = ViewStates.Visible;

                    this.SaveSelectedItemsToClipboard(ClipboardExpectedAction.Cut, appUniqueInfoToDelete);
                    await MainActivity.LauncherClipboardService.PasteToRecycleBinAsync();
                }
                catch
                {
                    BaseUtilities.ShowToast(this.MainActivity, Resource.String.ErrorOnEmptyRecycleBin);
                }
                finally
                {
                    if (!this.isDisposed)
                    {
                        this.progressBar.Visibility = ViewStates.Gone;
                    }
                }
            }
            else
            {
                FileActionState result = FileActionState.Canceled;
                List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfoToDelete);
                this.progressBar.Visibility = ViewStates.Visible;

                // OneDrive deletes are followed by an explicit refresh of the current view.
                if (this.NavigationStep.MediaType == StorageMediaType.Onedrive)
                {
                    
                    result = await MainActivity.OneDriveService.DeleteFilesOrFoldersAsync(this.GetCancellationToken(), folderedApps);
                    await this.RefreshCurrentViewAsync();
                }
                else
                {
                    // The recycle bin flag tells the service whether the items being deleted are
                    // recycle bin entries.
                    result = MainActivity.FileExplorerService.DeleteFilesOrFolders(folderedApps, this.NavigationStep.MediaType, this.IsRecycleBinFolder);
                }

                if (result == FileActionState.Failed)
                {
                    BaseUtilities.ShowToast(this.MainActivity, Resource.String.ErrorOnEmptyRecycleBin);
                }

                this.progressBar.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Acts on selectedFiles, then updates the ribbon because the removed items are no longer
        /// valid for the current buttons.
        /// </summary>
        private void DeleteDesktopItemsCallBack()
        {
            this.MainActivity.AppService.RemoveAppsFromDesktopView(this.selectedFiles);
            this.UpdateRibbonButtonsVisibility();
        }

        /// <summary>
        /// Unhooks and disposes each navigation button, then disposes the container and clears the
        /// field, so this can only run once. Dispose calls it during teardown.
        /// </summary>
        private void RemoveNavigationButtonsHandlers()
        {
            int count = this.navigationButtonsContainer.ChildCount;
            for (int i = 0; i < count; i++)
            {
                Android.Views.View button = this.navigationButtonsContainer.GetChildAt(i);
                BaseUtilities.RemoveButtonHandlers(button, OnNavigationButtonClick);
                button.Dispose();
            }
            this.navigationButtonsContainer?.Dispose();
            this.navigationButtonsContainer = null;
        }

        /// <summary>
        /// Walks every ribbon child, dividers included, and unhooks the ribbon click handler before
        /// disposing the child. The container is then released and its field cleared.
        /// </summary>
        private void RemoveRibbonButtonHandlers()
        {
            int count = this.ribbonContainer.ChildCount;
            for (int i = 0; i < count; i++)
            {
                Android.Views.View button = this.ribbonContainer.GetChildAt(i);

                BaseUtilities.RemoveButtonHandlers(button, OnRibbonButtonClick);

                if (button == null)
                {
                    continue;
                }
                button.Dispose();
            }

            this.ribbonContainer?.Dispose();
            this.ribbonContainer = null;
        }

        /// <summary>
        /// Unhooks the storage-location controls created by PopulateMemoryControls and disposes
        /// them along with their container.
        /// </summary>
        private void RemoveDrivesClickHandlers()
        {
            LinearLayout drivesContainer = this.FindViewById<LinearLayout>(Resource.Id.memoryControlsContainer);

            int count = drivesContainer.ChildCount;
            for (int i = 0; i < count; i++)
            {
                Android.Views.View button = drivesContainer.GetChildAt(i);

                BaseUtilities.RemoveButtonHandlers(button, OnMemoryControlClick);

                if (button == null)
                {
                    continue;
                }
                button.Dispose();
            }
            drivesContainer?.Dispose();
        }

        /// <summary>
        /// Returns the live list the adapter shows, not a copy, and null before the first load.
        /// </summary>
        public List<DesktopApp> GetFolderApps()
        {
            return this.folderApps;
        }

        public void ShowProgressBar()
        {
            this.progressBar.Visibility = ViewStates.Visible;
        }

        public void HideProgressBar()
        {
            this.progressBar.Visibility = ViewStates.Gone;
        }

        // File operations started from this window stop when it closes.
        public CancellationToken GetCancellationToken()
        {
            return this.cancellationTokenSource.Token;
        }

        /// <summary>
        /// Stores the first visible adapter position in the current NavigationStep object. The
        /// position survives only as long as that same object is navigated to again, for example by
        /// Refresh or by a history move that returns it.
        /// </summary>
        private void StoreCurrentScrollPosition()
        {
            if (this.NavigationStep != null && !this.isDisposed && this.gridLayoutManager != null)
            {
                this.NavigationStep.ScrollPosition = this.gridLayoutManager.FindFirstVisibleItemPosition();
            }
        }
        /// <summary>
        /// Scrolls the new layout manager to the position stored on the current step; it does
        /// nothing before a layout manager exists.
        /// </summary>
        private void RestoreCurrentScrollPosition()
        {
            if (this.NavigationStep != null && !this.isDisposed && this.gridLayoutManager != null)
            {
                this.gridLayoutManager.ScrollToPosition(this.NavigationStep.ScrollPosition);
            }
        }

        /// <summary>
        /// The header checkbox is cleared and the old step's scroll position saved before
        /// NavigationStep is replaced. Then the breadcrumb is rebuilt, the step is recorded in
        /// history if requested, and items are loaded. The disposed check after the load stops UI
        /// updates on a window closed mid-load.
        /// </summary>
        private async Task NavigateToNewLocationAsync(NavigationStep navigationStep, bool registerNavigation, bool bringToFocus = true)
        {
            if (this.isDisposed || navigationStep == null)
            {
                return;
            }

            this.ProgrammaticallyUpdateCheckStateOfHeaderCheckbox(false);
            this.StoreCurrentScrollPosition();

            this.NavigationStep = navigationStep;

            try
            {
                this.breadCrumbControl.Initialize(navigationStep.BreadCrumbPath);
                if (registerNavigation)
                {
                    this.navigationManager.AddNavigationStep(navigationStep);
                }

                await this.InitializeFolderViewAsync();

                if (this.isDisposed)
                {
                    return;
                }

                this.UpdateVisualElementsOnNavigationChange(bringToFocus);
            }
            catch (PermissionException)
            {
                try
                {
                    string message = string.Format(this.MainActivity.GetString(Resource.String.UnauthorizedAccess), navigationStep.BreadCrumbPath);
                    BaseUtilities.ShowToast(this.MainActivity, message);
                    await Task.Delay(1000);
                    await this.OnNavigationButtonClick(NavigationButtonId_Up);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// The storage shortcuts show only at the top level, where the breadcrumb path is empty.
        /// The footer handler runs last because its padding depends on the shortcut container
        /// visibility set just above.
        /// </summary>
        private void UpdateVisualElementsOnNavigationChange(bool bringToFocus)
        {
            if (string.IsNullOrEmpty(this.NavigationStep.BreadCrumbPath))
            {
                this.expandableMemoryContainer.Visibility = ViewStates.Visible;
            }
            else
            {
                this.expandableMemoryContainer.Visibility = ViewStates.Gone;
            }

            this.UpdateNavigationButtonsVisibility();
            this.UpdateBottomCheckBoxButtonsVisibility();
            this.UpdateRibbonButtonsVisibility();
            if (bringToFocus)
            {
                this.BringThisWindowToFront();
            }
            this.LauncherSettings_HideFilesFooterSettingChanged(null, null);
        }

        /// <summary>
        /// When the ribbon setting is hidden nothing is updated, so buttons keep their last
        /// visibility inside the hidden container. Otherwise Settings and Refresh are always shown
        /// and every other button follows its rule for the current selection and media type. The
        /// list header's size and date columns are also updated here.
        /// </summary>
        private void UpdateRibbonButtonsVisibility()
        {
            if (!this.MainActivity.LauncherSettings.HideFileExplorerRibbon)
            {

                this.ribbonButtonViewDictionary[RibbonButtonId_Settings].Visibility = ViewStates.Visible;
                this.ribbonButtonViewDictionary[RibbonButtonId_Refresh].Visibility = ViewStates.Visible;

                this.ribbonButtonViewDictionary[RibbonButtonId_Cut].Visibility = this.IsCutButtonVisible() ? ViewStates.Visible : ViewStates.Gone;
                this.ribbonButtonViewDictionary[RibbonButtonId_Copy].Visibility = this.IsCopyButtonVisible() ? ViewStates.Visible : ViewStates.Gone;
                this.ribbonButtonViewDictionary[RibbonButtonId_Delete].Visibility = this.IsDeleteButtonVisible() ? ViewStates.Visible : ViewStates.Gone;

                this.ribbonButtonViewDictionary[RibbonButtonId_Restore].Visibility = IsRestoreBackButtonVisible() ? ViewStates.Visible : ViewStates.Gone;
                this.ribbonButtonViewDictionary[RibbonButtonId_OriginalLocation].Visibility = this.IsOriginalLocationButtonVisible() ? ViewStates.Visible : ViewStates.Gone;
                this.ribbonButtonViewDictionary[RibbonButtonId_EmptyRecycleBin].Visibility = this.IsEmptyRecyclebinButtonVisible() ? ViewStates.Visible : ViewStates.Gone;

                this.ribbonButtonViewDictionary[RibbonButtonId_Paste].Visibility = this.IsPasteButtonVisible() ? ViewStates.Visible : ViewStates.Gone;
                this.ribbonButtonViewDictionary[RibbonButtonId_Rename].Visibility = this.IsRenameButtonVisible() ? ViewStates.Visible : ViewStates.Gone;
                this.UpdateCreateButtonsZipAndUnZipButtonVisibility(out bool createButtonVisibility, out bool zipButtonVisibility, out bool unzipButtonVisibility);

                this.ribbonButtonViewDictionary[RibbonButtonId_New].Visibility = createButtonVisibility ? ViewStates.Visible : ViewStates.Gone;
                this.ribbonButtonViewDictionary[RibbonButtonId_Zip].Visibility = zipButtonVisibility ? ViewStates.Visible : ViewStates.Gone;
                this.ribbonButtonViewDictionary[RibbonButtonId_Unzip].Visibility = unzipButtonVisibility ? ViewStates.Visible : ViewStates.Gone;

                this.UpdatePinButtonVisibility();
                this.UpdateUnPinButtonVisibility();
                this.UpdateUninstallButtonVisibility();
                this.UpdateFolderAppsViewStyleButtonView();
                this.UpdateDesktopShortcutsButtonVisibility(out bool createShortcutButtonVisibility, out bool findShortcutButtonVisibility);
                this.ribbonButtonViewDictionary[RibbonButtonId_CreateDesktopShortcut].Visibility = createShortcutButtonVisibility ? ViewStates.Visible : ViewStates.Gone;
                this.ribbonButtonViewDictionary[RibbonButtonId_FindDesktopShortcut].Visibility = findShortcutButtonVisibility ? ViewStates.Visible : ViewStates.Gone;

                this.ribbonButtonViewDictionary[RibbonButtonId_Share].Visibility = this.IsShareButtonVisible() ? ViewStates.Visible : ViewStates.Gone;
                this.ribbonButtonViewDictionary[RibbonButtonId_Signout].Visibility = this.IsSignoutButtonVisible() ? ViewStates.Visible : ViewStates.Gone;

                this.UpdateFilesListHeaderColumnsVisibility();
            }
        }

        /// <summary>
        /// Both outputs stay false in the recycle bin or unless exactly one item is considered.
        /// With one item, Find is offered if the app service reports it already on the desktop,
        /// otherwise Create.
        /// </summary>
        public void UpdateDesktopShortcutsButtonVisibility(out bool createShortcutButtonVisibility, out bool findShortcutButtonVisibility, IAppUniqueInfo appUniqueInfo = null)
        {
            createShortcutButtonVisibility = false;
            findShortcutButtonVisibility = false;
            List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);
            if (this.IsRecycleBinFolder || folderedApps.Count != 1)
            {
                return;
            }
            else if (this.MainActivity.AppService.IsAppOnDesktop(folderedApps[0]))
            {
                findShortcutButtonVisibility = true;
                return;
            }
            createShortcutButtonVisibility = true;
        }

        /// <summary>
        /// Size and date columns appear only in the ListWithDetails style, because the other styles
        /// show no such details.
        /// </summary>
        private void UpdateFilesListHeaderColumnsVisibility()
        {
            if (this.MainActivity.LauncherSettings.SelectedFolderAppsViewStyle == FolderAppsViewStyle.ListWithDetails)
            {
                this.sizeHeaderLayout.Visibility = ViewStates.Visible;
                this.dateHeaderLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                this.sizeHeaderLayout.Visibility = ViewStates.Gone;
                this.dateHeaderLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// All three are false in the recycle bin. On the desktop only New can appear. Under Root,
        /// New needs a writable folder; with exactly one item, Zip is offered for a folder and
        /// Unzip for a label containing ".zip" anywhere, such as photos.zip. OneDrive offers New
        /// only, and other media types offer nothing.
        /// </summary>
        public void UpdateCreateButtonsZipAndUnZipButtonVisibility(out bool createButtonVisible, out bool zipButtonVisible, out bool unzipButtonVisible, IAppUniqueInfo appUniqueInfo = null)
        {
            createButtonVisible = false;
            zipButtonVisible = false;
            unzipButtonVisible = false;

            if (this.IsRecycleBinFolder)
            {
                return;
            }

            if (this.NavigationStep.MediaType == StorageMediaType.Desktop)
            {
                if (!Guid.TryParse(FileExplorerService.GetPackageNameFromWindowIdForDesktopFolder(StorageMediaType.Desktop, this.NavigationStep.WindowViewId), out Guid l))
                {
                    //Means its not root zero desktop folder. So the new button should be  visible
                    createButtonVisible = true;
                    return;
                }                 
            }
            else if (this.NavigationStep.MediaType == StorageMediaType.Root)
            {
                if (this.MainActivity.FileExplorerService.CanWriteToConventionFolder(this.NavigationStep.BreadCrumbPath))
                {
                    createButtonVisible = true;
                    List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);

                    if (folderedApps.Count == 1)
                    {
                        if (folderedApps[0].AppType == AppType.RootFolder)
                        {
                            zipButtonVisible = true;
                            return;
                        }
                        else if (folderedApps[0].Label.Contains(".zip"))
                        {
                            unzipButtonVisible = true;
                            return;
                        }
                    }
                }
            }
            else if (this.NavigationStep.MediaType == StorageMediaType.Onedrive)
            {
                createButtonVisible = true;
                zipButtonVisible = false;
                unzipButtonVisible = false;
            }
        }

        /// <summary>
        /// Needs exactly one item inside the recycle bin, since only one original location can be
        /// shown.
        /// </summary>
        public bool IsOriginalLocationButtonVisible(IAppUniqueInfo appUniqueInfo = null)
        {
            List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);
            return folderedApps.Count == 1 && this.IsRecycleBinFolder;
        }

        /// <summary>
        /// Any number of items above zero inside the recycle bin.
        /// </summary>
        public bool IsRestoreBackButtonVisible(IAppUniqueInfo appUniqueInfo = null)
        {
            List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);
            return folderedApps.Count > 0 && this.IsRecycleBinFolder;
        }

        /// <summary>
        /// Based on the whole folder, not the selection: visible when the recycle bin has at least
        /// one entry.
        /// </summary>
        public bool IsEmptyRecyclebinButtonVisible()
        {
            return this.folderApps != null && this.folderApps.Count > 0 && this.IsRecycleBinFolder;
        }

        /// <summary>
        /// Needs at least one item. Desktop and OneDrive always allow it. Root allows it only when
        /// the service reports the folder writable. Media-related types allow it only when the
        /// first item is a RootFile; the other items are not checked.
        /// </summary>
        public bool IsDeleteButtonVisible(IAppUniqueInfo appUniqueInfo = null)
        {
            List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);
            if (folderedApps.Count == 0)
            {
                return false;
            }
            if (this.NavigationStep.MediaType == StorageMediaType.Desktop || this.NavigationStep.MediaType == StorageMediaType.Onedrive)
            {
                return true;
            }
            else if (this.NavigationStep.MediaType == StorageMediaType.Root)
            {
                return this.MainActivity.FileExplorerService.CanWriteToConventionFolder(this.NavigationStep.BreadCrumbPath);
            }
            else if (FileExplorerService.IsMediaRelatedFoldersOrFiles(this.NavigationStep.MediaType) && (folderedApps[0].AppType == AppType.RootFile))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs exactly one item in Internal, Root or OneDrive storage whose label MimeHelper
        /// reports as an image.
        /// </summary>
        public bool IsSetAsWallpaperButtonVisible(IAppUniqueInfo appUniqueInfo = null)
        {
            List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);
            if (folderedApps.Count != 1)
            {
                return false;
            }
            if (this.NavigationStep.MediaType == StorageMediaType.Internal || this.NavigationStep.MediaType == StorageMediaType.Root || this.NavigationStep.MediaType == StorageMediaType.Onedrive)
            {
                if (MimeHelper.IsImageFile(folderedApps[0].Label))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Inside OneDrive it depends only on being signed in. Elsewhere it needs a signed-in user
        /// and exactly one item that is a FileExplorerApp from OneDrive storage; any other item
        /// type gives false.
        /// </summary>
        public bool IsSignoutButtonVisible(IAppUniqueInfo appUniqueInfo = null)
        {
            List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);
            bool isSignedIn = this.MainActivity.OneDriveService.IsUserSignedIn();
            if (this.NavigationStep.MediaType == StorageMediaType.Onedrive)
            {
                return isSignedIn;
            }
            else if (folderedApps != null && folderedApps.Count == 1 && isSignedIn)
            {
                return (folderedApps[0] as FileExplorerApp)?.StorageMediaType == StorageMediaType.Onedrive;
            }
            return false;
        }

        /// <summary>
        /// Never offered in the recycle bin or with nothing chosen. Desktop, Root and OneDrive
        /// allow any item; media-related types require the first item to be a RootFile.
        /// </summary>
        public bool IsShareButtonVisible(IAppUniqueInfo appUniqueInfo = null)
        {
            if (this.IsRecycleBinFolder)
            {
                return false;
            }
            List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);
            if (folderedApps.Count == 0)
            {
                return false;
            }
            if (this.NavigationStep.MediaType == StorageMediaType.Desktop || this.NavigationStep.MediaType == StorageMediaType.Root || this.NavigationStep.MediaType == StorageMediaType.Onedrive)
            {
                return true;
            }
            else if (FileExplorerService.IsMediaRelatedFoldersOrFiles(this.NavigationStep.MediaType) && folderedApps[0].AppType == AppType.RootFile)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs exactly one item outside the recycle bin. On the desktop only apps, shortcuts,
        /// widgets and folders qualify. Root depends on folder write access, OneDrive always allows
        /// it, and other media types never do.
        /// </summary>
        public bool IsRenameButtonVisible(IAppUniqueInfo appUniqueInfo = null)
        {
            if (this.IsRecycleBinFolder)
            {
                return false;
            }

            if (this.VisibilityAssister(appUniqueInfo).Count != 1)
            {
                return false;
            }

            if (this.NavigationStep.MediaType == StorageMediaType.Desktop)
            {
                var app = this.VisibilityAssister(appUniqueInfo)[0];
                return app.AppType == AppType.RootApp || app.AppType == AppType.Shortcut || app.AppType == AppType.Widget || app.AppType == AppType.Folder;
            }
            else if (this.NavigationStep.MediaType == StorageMediaType.Root)
            {
                return this.MainActivity.FileExplorerService.CanWriteToConventionFolder(this.NavigationStep.BreadCrumbPath);
            }
            else if (this.NavigationStep.MediaType == StorageMediaType.Onedrive)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only Root and OneDrive support copying, and only outside the recycle bin with at least
        /// one item; desktop items are moved with Cut instead.
        /// </summary>
        public bool IsCopyButtonVisible(IAppUniqueInfo appUniqueInfo = null)
        {
            if (this.IsRecycleBinFolder)
            {
                return false;
            }
            List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);
            return (this.NavigationStep.MediaType == StorageMediaType.Root || this.NavigationStep.MediaType == StorageMediaType.Onedrive) && (folderedApps.Count > 0);
        }

        /// <summary>
        /// Desktop allows Cut unless a widget is among the items. Root needs write access to the
        /// current folder, OneDrive needs only a non-empty choice, and other media types never
        /// allow it.
        /// </summary>
        public bool IsCutButtonVisible(IAppUniqueInfo appUniqueInfo = null)
        {
            if (this.IsRecycleBinFolder)
            {
                return false;
            }
            List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);
            if (this.NavigationStep.MediaType == StorageMediaType.Desktop)
            {
                return folderedApps.Count > 0 && !folderedApps.Any(t => t.AppType == AppType.Widget);
            }
            else if (this.NavigationStep.MediaType == StorageMediaType.Root)
            {
                return folderedApps.Count > 0 && this.MainActivity.FileExplorerService.CanWriteToConventionFolder(this.NavigationStep.BreadCrumbPath);
            }
            else if (this.NavigationStep.MediaType == StorageMediaType.Onedrive)
            {
                return folderedApps.Count > 0;
            }
            return false;
        }

        /// <summary>
        /// Needs something on the clipboard and a current folder outside the recycle bin. Allowed
        /// pairs of clipboard source and current view: Desktop to Desktop, OneDrive to OneDrive and
        /// Root to OneDrive always; Root to Root and OneDrive to Root only when the target path is
        /// writable. A breadCrumbPath argument checks a different target folder, but the media type
        /// still comes from the current step.
        /// </summary>
        public bool IsPasteButtonVisible(string breadCrumbPath = null)
        {
            if (breadCrumbPath == null)
            {
                breadCrumbPath = this.NavigationStep.BreadCrumbPath;
            }
            if (this.IsRecycleBinFolder)
            {
                return false;
            }
            if (this.MainActivity.LauncherClipboardService.Apps.Count == 0)
            {
                return false;
            }
            else if (MainActivity.LauncherClipboardService.StorageMediaType == StorageMediaType.Desktop && this.NavigationStep.MediaType == StorageMediaType.Desktop)
            {
                return true;
            }
            else if (MainActivity.LauncherClipboardService.StorageMediaType == StorageMediaType.Onedrive && this.NavigationStep.MediaType == StorageMediaType.Onedrive)
            {
                return true;
            }
            else if (MainActivity.LauncherClipboardService.StorageMediaType == StorageMediaType.Root && this.NavigationStep.MediaType == StorageMediaType.Root)
            {
                return this.MainActivity.FileExplorerService.CanWriteToConventionFolder(breadCrumbPath);
            }
            else if (MainActivity.LauncherClipboardService.StorageMediaType == StorageMediaType.Root && this.NavigationStep.MediaType == StorageMediaType.Onedrive)
            {
                return true;
            }
            else if (MainActivity.LauncherClipboardService.StorageMediaType == StorageMediaType.Onedrive && this.NavigationStep.MediaType == StorageMediaType.Root)
            {
                return this.MainActivity.FileExplorerService.CanWriteToConventionFolder(breadCrumbPath);
            }
            return false;
        }

        /// <summary>
        /// With an item, returns a new list holding that item's entry from folderApps, or an empty
        /// list if it is not there. Without one, returns the live selectedFiles list itself, so
        /// callers must not change it.
        /// </summary>
        private List<DesktopApp> VisibilityAssister(IAppUniqueInfo appUniqueInfo)
        {
            List<DesktopApp> folderedApps;
            if (appUniqueInfo != null)
            {
                folderedApps = new List<DesktopApp>();
                var app = this.GetDesktopApp(appUniqueInfo);
                if (app != null)
                {
                    folderedApps.Add(app);
                }
            }
            else
            {
                folderedApps = this.selectedFiles;
            }

            return folderedApps;

        }

        /// <summary>
        /// Desktop only, with exactly one selected item that is an installed app.
        /// </summary>
        private void UpdateUninstallButtonVisibility()
        {
            this.ribbonButtonViewDictionary[RibbonButtonId_Uninstall].Visibility = this.NavigationStep.MediaType == StorageMediaType.Desktop && this.selectedFiles.Count == 1 && this.selectedFiles.ToList()[0].AppType == AppType.RootApp ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Shown on the desktop when tiles are not locked and at least one selected item is tiled.
        /// A mixed selection makes both Pin and UnPin visible.
        /// </summary>
        private void UpdateUnPinButtonVisibility()
        {
            this.ribbonButtonViewDictionary[RibbonButtonId_UnPin].Visibility = this.NavigationStep.MediaType == StorageMediaType.Desktop &&
                this.selectedFiles.Count > 0 && !this.MainActivity.LauncherSettings.LockTiledApps && this.selectedFiles.Any(t => this.MainActivity.AppService.IsAppTiled(t))
                ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Mirror of UnPin: at least one selected item must not be tiled yet.
        /// </summary>
        private void UpdatePinButtonVisibility()
        {
            this.ribbonButtonViewDictionary[RibbonButtonId_Pin].Visibility = this.NavigationStep.MediaType == StorageMediaType.Desktop &&
                this.selectedFiles.Count > 0 && !this.MainActivity.LauncherSettings.LockTiledApps && this.selectedFiles.Any(t => !this.MainActivity.AppService.IsAppTiled(t))
                ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Both selection buttons follow the same rule and appear only when the folder has at least
        /// one item.
        /// </summary>
        private void UpdateBottomCheckBoxButtonsVisibility()
        {
            bool show = this.folderApps.Count > 0;

            this.selectAllButton.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            this.unselectAllButton.Visibility = this.selectAllButton.Visibility;
        }

        /// <summary>
        /// The press effect plays before the try, then the command is dispatched by TagId. Ribbon
        /// visibility is recomputed after every command because most change the selection or
        /// clipboard. Find shortcut and Settings skip bringing this window forward. Errors are
        /// reported and shown as a common error toast.
        /// </summary>
        private async void OnRibbonButtonClick(object sender, EventArgs e)
        {
            RibbonButtonControl button = (RibbonButtonControl)sender;
            await BaseUtilities.ShowPressEffectAsync(button);
            int buttonId = button.TagId;

            try
            {
                switch (buttonId)
                {
                    case RibbonButtonId_New:
                        this.CreateNew();
                        break;
                    case RibbonButtonId_folderAppsViewStyle:
                        this.ShowFolderAppsViewStyleOptionsMenu();
                        break;
                    case RibbonButtonId_Cut:
                        this.SaveSelectedItemsToClipboard(ClipboardExpectedAction.Cut);
                        break;
                    case RibbonButtonId_Copy:
                        this.SaveSelectedItemsToClipboard(ClipboardExpectedAction.Copy);
                        break;
                    case RibbonButtonId_Paste:
                        // Started without await, so the ribbon update below runs before the paste
                        // completes.
                        this.PasteClipboardItemsAsync();
                        break;
                    case RibbonButtonId_Delete:
                        this.DeleteSelectedItems();
                        break;
                    case RibbonButtonId_Rename:
                        this.RenameSelectedItem();
                        break;
                    case RibbonButtonId_CreateDesktopShortcut:
                        this.CreateDesktopShortcutForSelectedItem();
                        break;
                    case RibbonButtonId_Share:
                        await this.MainActivity.FileExplorerService.ShareAsync(this.selectedFiles.Select(t => (App)t).ToList(), this.NavigationStep.MediaType);
                        break;
                    case RibbonButtonId_Signout:
                        await this.MainActivity.OneDriveService.SignOutUserAsync();
                        break;
                    case RibbonButtonId_FindDesktopShortcut:
                        this.MainActivity.AppService.HighlightDesktopApp(selectedFiles[0]);
                        break;
                    case RibbonButtonId_Uninstall:
                        this.selectedFiles.ForEach(app =>
                        {
                            this.MainActivity.AppService.UninstallApp(app.PackageName);
                        });
                        break;
                    case RibbonButtonId_Settings:
                        this.MainActivity.WindowsManagerBase.CreateNewWindowAsync("Personalize", "Personalize", this.Shell.MyDesktopAffiliation, (object)RibbonButtonId_OriginalLocation);
                        break;
                    case RibbonButtonId_Refresh:
                        await this.RefreshCurrentViewAsync();
                        BaseUtilities.ShowToast(this.MainActivity, Resource.String.RefreshedMessage);
                        break;
                    case RibbonButtonId_Pin:
                        this.MainActivity.AppService.PinApps(this.selectedFiles);
                        break;
                    case RibbonButtonId_UnPin:
                        this.MainActivity.AppService.UnpinApps(this.selectedFiles);
                        break;
                    case RibbonButtonId_Zip:
                    case RibbonButtonId_Unzip:
                        // Both buttons share one service call; the flag is true for Zip and false
                        // for Unzip, applied to the first selected item.
                        this.MainActivity.FileExplorerService.ZipOrUnzipFile(this.selectedFiles[0], buttonId == RibbonButtonId_Zip);
                        break;
                    case RibbonButtonId_Restore:
                        this.RestoreSelectedItems();
                        break;
                    case RibbonButtonId_OriginalLocation:
                        this.DisplayOriginalLocation();
                        break;
                    case RibbonButtonId_EmptyRecycleBin:
                        this.EmptyRecycleBin();
                        break;
                }
                this.UpdateRibbonButtonsVisibility();

                if (buttonId != RibbonButtonId_FindDesktopShortcut && buttonId != RibbonButtonId_Settings)
                {
                    this.BringThisWindowToFront();
                }
            }
            catch (Exception ex)
            {
                BaseUtilities.SendEmailForBenignException(this.MainActivity, ex, string.Format("FolderView.OnRibbonButtonClick, buttonId={0}", buttonId));
                BaseUtilities.ShowToast(this.MainActivity, Resource.String.ErrorCommon);
            }
        }

        /// <summary>
        /// The paste target is the package name derived from this window id, which for non-desktop
        /// media comes from the service's own rule. The spinner is hidden in finally unless the
        /// window closed meanwhile. Only a Success result raises the folder-updated event that
        /// refreshes listings, and exceptions propagate to the caller.
        /// </summary>
        private async Task PasteClipboardItemsAsync()
        {
            FileActionState result = FileActionState.Canceled;
            try
            {
                this.progressBar.Visibility = ViewStates.Visible;
                string packageName = FileExplorerService.GetPackageNameFromWindowIdForDesktopFolder(this.NavigationStep.MediaType, this.NavigationStep.WindowViewId);
                result = await this.MainActivity.LauncherClipboardService.ExecuteDesktopAppPasteAsync(packageName, this.NavigationStep.MediaType);
            }
            finally
            {
                if (!this.isDisposed)
                {
                    this.progressBar.Visibility = ViewStates.Gone;
                }
            }
            if (result == FileActionState.Success)
            {
                this.MainActivity.FileExplorerService.InvokeConventionalFolderUpdated();
            }
        }

        /// <summary>
        /// Puts either the selection or the single given item on the clipboard, tagged with this
        /// view's media type so IsPasteButtonVisible can match source and target.
        /// </summary>
        public void SaveSelectedItemsToClipboard(ClipboardExpectedAction clipboardExpectedAction, IAppUniqueInfo appUniqueInfo = null)
        {
            List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);
            this.MainActivity.LauncherClipboardService.SaveToClipboard(folderedApps, clipboardExpectedAction, this.NavigationStep.MediaType);
        }

        /// <summary>
        /// Remembers the target for the handler that runs after confirmation. Root outside the
        /// recycle bin uses the move-to-recycle-bin wording; every other location uses
        /// delete-forever wording. One item, or none, picks the singular text and two or more pick
        /// the plural.
        /// </summary>
        public void DeleteSelectedItems(IAppUniqueInfo appUniqueInfo = null)
        {
            this.appUniqueInfoToDelete = appUniqueInfo;

            List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);
            int messageResource = -1;

            if (this.NavigationStep.MediaType == StorageMediaType.Root && !this.IsRecycleBinFolder)
            {
                messageResource = folderedApps.Count > 1 ? Resource.String.DeleteMessageFilesOrFolders : Resource.String.DeleteMessageFileOrFolder;
            }
            else
            {
                messageResource = folderedApps.Count > 1 ? Resource.String.FilesDeleteForeverMessage : Resource.String.FileDeleteForeverMessage;
            }

            BaseUtilities.ShowDialogForConfirmation(this.MainActivity, this.DeleteSelectedItemsHandler, null, Resource.String.ConfirmationRequiredTitle, messageResource, 0, 0, "");
        }

        /// <summary>
        /// Looks up the first item's recorded original path and converts it to a breadcrumb path
        /// for display in a dialog. An empty result or an empty choice shows a not-found toast
        /// instead.
        /// </summary>
        public void DisplayOriginalLocation(IAppUniqueInfo appUniqueInfo = null)
        {
            List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);
            int resourceToast = -1;

            if (folderedApps != null && folderedApps.Count > 0)
            {
                string breadCrumbPath = this.MainActivity.RecycleBinMappingData.GetOriginalFilePath(folderedApps[0].PackageName);
                breadCrumbPath = this.MainActivity.FileExplorerService.GetBreadCrumbPathForSystemFolder(StorageMediaType.Root, breadCrumbPath);
                if (!string.IsNullOrEmpty(breadCrumbPath))
                {
                    BaseUtilities.ShowDialogForConfirmation(this.MainActivity, null, null, Resource.String.ButtonOriginalLocation, -1, -1, -1, breadCrumbPath);
                }
                else
                {
                    resourceToast = Resource.String.ErrorOriginalLocationNotFound;
                }
            }
            else
            {
                resourceToast = Resource.String.ErrorOriginalLocationNotFound;
            }

            if (resourceToast != -1)
            {
                BaseUtilities.ShowToast(this.MainActivity, resourceToast);
            }
        }

        /// <summary>
        /// Stores the target for RestoreSelectedItemsHandlerAsync, picks singular or plural
        /// wording, and defers the restore to the confirmation callback.
        /// </summary>
        public void RestoreSelectedItems(IAppUniqueInfo appUniqueInfo = null)
        {
            this.appUniqueInfoToRestore = appUniqueInfo;
            List<DesktopApp> folderedApps = this.VisibilityAssister(appUniqueInfo);

            int messageResource = -1;
            messageResource = folderedApps.Count > 1 ? Resource.String.RestoreFilesMessage : Resource.String.RestoreFileMessage;

            BaseUtilities.ShowDialogForConfirmation(this.MainActivity, this.RestoreSelectedItemsHandler, null, Resource.String.RestoreFileTitle, messageResource, 0, 0, "");
        }

        /// <summary>
        /// Confirmation comes first; EmptyRecycleBinHandler does the deletion only after the user
        /// agrees.
        /// </summary>
        public void EmptyRecycleBin()
        {
            int messageResource = Resource.String.EmptyRecyclebinMessage;
            BaseUtilities.ShowDialogForConfirmation(this.MainActivity, this.EmptyRecycleBinHandler, null, Resource.String.OngoingEmptyRecycleBinDescription, messageResource, 0, 0, "");
        }

        /// <summary>
        /// Hides the menu entry for the style already in use, so the menu lists only styles the
        /// user can switch to. The handler is shared with the New menu and tells entries apart by
        /// item id.
        /// </summary>
        private void ShowFolderAppsViewStyleOptionsMenu()
        {
            RibbonButtonControl button = ribbonButtonViewDictionary[RibbonButtonId_folderAppsViewStyle];

            IconizedMenu popup = new IconizedMenu(this.MainActivity, button);
            popup.SetMenuItemClickedEventHandler(this.OnMenuItemClicked);
            popup.Inflate(Resource.Menu.FolderView_FolderViewStyle, null);
            switch (this.MainActivity.LauncherSettings.SelectedFolderAppsViewStyle)
            {
                case FolderAppsViewStyle.Grid:
                    popup.HideMenuItem(Resource.Id.gridViewMediumIcons);
                    break;
                case FolderAppsViewStyle.ListWithDetails:
                    popup.HideMenuItem(Resource.Id.listViewWithDetails);
                    break;
                case FolderAppsViewStyle.GridSmallIcons:
                    popup.HideMenuItem(Resource.Id.gridViewSmallIcons);
                    break;
                case FolderAppsViewStyle.GridMediumIcons:
                    popup.HideMenuItem(Resource.Id.gridViewMediumIconsCommon);
                    break;
                case FolderAppsViewStyle.GridLargeIcons:
                    popup.HideMenuItem(Resource.Id.gridViewLargeIconsCommon);
                    break;
            }
            popup.Show();
        }

        /// <summary>
        /// Sets the icon and tooltip for the current style. The button is always visible and shown
        /// latched, whatever the selection; tooltip errors are ignored.
        /// </summary>
        private void UpdateFolderAppsViewStyleButtonView()
        {
            RibbonButtonControl button = ribbonButtonViewDictionary[RibbonButtonId_folderAppsViewStyle];
            int icon = 0;
            int tooltip = 0;
            switch (this.MainActivity.LauncherSettings.SelectedFolderAppsViewStyle)
            {
                case FolderAppsViewStyle.Grid:
                    icon = Resource.String.IconFolderAppsGridViewOption;
                    tooltip = Resource.String.FolderAppsGridViewOptions;
                    break;
                case FolderAppsViewStyle.ListWithDetails:
                    icon = Resource.String.IconFolderAppsListWithDetailedViewOption;
                    tooltip = Resource.String.ButtonFolderAppsViewStyle;
                    break;
                case FolderAppsViewStyle.GridSmallIcons:
                    icon = Resource.String.IconFolderAppsGridViewSmallIconOption;
                    tooltip = Resource.String.FolderAppsGridViewSmallIconOptions;
                    break;
                case FolderAppsViewStyle.GridMediumIcons:
                    icon = Resource.String.IconFolderAppsGridViewMediumIconOption;
                    tooltip = Resource.String.FolderAppsGridViewMediumIconOptions;
                    break;
                case FolderAppsViewStyle.GridLargeIcons:
                    icon = Resource.String.IconFolderAppsGridViewLargeIconOption;
                    tooltip = Resource.String.FolderAppsGridViewLargeIconOptions;
                    break;
            }
            button.ButtonIcon = MainActivity.GetString(icon);
            try
            {
                button.TooltipText = this.MainActivity.GetString(tooltip);
            }
            catch
            {
            }

            button.Latched = true;
            button.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Saves the setting first because the adapter rebuild reads it for grid columns. The
        /// refresh is not awaited.
        /// </summary>
        private void ChangeFolderAppsViewStyle(FolderAppsViewStyle folderViewType)
        {
            this.MainActivity.LauncherSettings.UpdateFolderAppsViewStyleSetting(folderViewType);
            this.RefreshCurrentViewAsync();
        }


        /// <summary>
        /// On the desktop a folder is created directly. Root and OneDrive open a menu of file
        /// types, and other media types do nothing.
        /// </summary>
        private void CreateNew()
        {
            if (this.NavigationStep.MediaType == StorageMediaType.Desktop)
            {
                this.MainActivity.AppService.CreateNewFolder();
            }
            else if (this.NavigationStep.MediaType == StorageMediaType.Root || this.NavigationStep.MediaType == StorageMediaType.Onedrive)
            {
                RibbonButtonControl button = ribbonButtonViewDictionary[RibbonButtonId_New];

                IconizedMenu popup = new IconizedMenu(this.MainActivity, button);
                popup.SetMenuItemClickedEventHandler(this.OnMenuItemClicked);
                popup.Inflate(Resource.Menu.FilesInternal_New, null);
                popup.Show();
            }
        }

        /// <summary>
        /// View-style entries change the style and return. Create entries map to a CreateOption.
        /// Any other id falls through with CreateOption.None and is still passed to the create
        /// call.
        /// </summary>
        private void OnMenuItemClicked(object sender, EventArgs e)
        {
            PopupMenuItemControl item = (PopupMenuItemControl)sender;
            CreateOption createOption = CreateOption.None;
            switch (item.ItemId)
            {
                case Resource.Id.createNewFile:
                    createOption = CreateOption.CreateFile;
                    break;
                case Resource.Id.createNewDocument:
                    createOption = CreateOption.CreateTxt;
                    break;
                case Resource.Id.createNewSpreadsheet:
                    createOption = CreateOption.CreateXls;
                    break;
                case Resource.Id.createNewFolder:
                    createOption = CreateOption.CreateFolder;
                    break;
                case Resource.Id.createNewPresentation:
                    createOption = CreateOption.CreatePpt;
                    break;
                case Resource.Id.gridViewMediumIcons:
                    this.ChangeFolderAppsViewStyle(FolderAppsViewStyle.Grid);
                    return;
                case Resource.Id.listViewWithDetails:
                    this.ChangeFolderAppsViewStyle(FolderAppsViewStyle.ListWithDetails);
                    return;
                case Resource.Id.gridViewSmallIcons:
                    this.ChangeFolderAppsViewStyle(FolderAppsViewStyle.GridSmallIcons);
                    return;
                case Resource.Id.gridViewMediumIconsCommon:
                    this.ChangeFolderAppsViewStyle(FolderAppsViewStyle.GridMediumIcons);
                    return;
                case Resource.Id.gridViewLargeIconsCommon:
                    this.ChangeFolderAppsViewStyle(FolderAppsViewStyle.GridLargeIcons);
                    return;
                default:
                    break;
            }

            this.CreateNewFileOrFolderAsync(this.NavigationStep.MediaType, this.NavigationStep.FolderName, createOption);
        }

        /// <summary>
        /// Only OneDrive refreshes here after a successful create; other media types do not refresh
        /// in this method.
        /// </summary>
        private async Task CreateNewFileOrFolderAsync(StorageMediaType mediaType, string relativePath, CreateOption createType)
        {
            FileActionState result = await this.MainActivity.FileExplorerService.CreateNewFileOrFolderAsync(this.GetCancellationToken(), mediaType, relativePath, createType);
            if (mediaType == StorageMediaType.Onedrive && result == FileActionState.Success)
            {
                await this.RefreshCurrentViewAsync();
            }
        }

        /// <summary>
        /// Renaming goes through the row's own control, so it only works if the first selected item
        /// is currently attached to the RecyclerView; if it has scrolled off screen, nothing
        /// happens.
        /// </summary>
        private void RenameSelectedItem()
        {
            DesktopAppControlBase selectedView = this.FindViewFromApp(this.selectedFiles[0]);
            if (selectedView != null)
            {
                selectedView.RenameFolderOrFile();
            }
        }

        /// <summary>
        /// Same on-screen rule as rename: the shortcut is built from the item's row control, which
        /// must be attached.
        /// </summary>
        private void CreateDesktopShortcutForSelectedItem()
        {
            DesktopAppControlBase selectedView = this.FindViewFromApp(this.selectedFiles[0]);
            if (selectedView != null)
            {
                this.MainActivity.AppService.CreateDesktopShortcut(selectedView);
            }
        }

        /// <summary>
        /// Searches only the rows currently attached to the RecyclerView. A row matches on package
        /// name, and also on name unless the wanted name is empty.
        /// </summary>
        private DesktopAppControlBase FindViewFromApp(IAppUniqueInfo appUniqueInfo)
        {
            int count = this.appsRecyclerView.ChildCount;
            for (int i = 0; i < count; i++)
            {
                Android.Views.View child = this.appsRecyclerView.GetChildAt(i);
                if (child is DesktopAppControlBase)
                {
                    DesktopAppControlBase foundAppControl = (child as DesktopAppControlBase);
                    if (foundAppControl.PackageName == appUniqueInfo.PackageName)
                    {
                        if (string.IsNullOrEmpty(appUniqueInfo.Name) || foundAppControl.Name == appUniqueInfo.Name)
                        {
                            return foundAppControl;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reloads the same NavigationStep object without a new history entry, so the stored scroll
        /// position comes back after the reload.
        /// </summary>
        private async Task RefreshCurrentViewAsync(bool bringToFocus = true)
        {
            await this.NavigateToNewLocationAsync(this.NavigationStep, false, bringToFocus);
        }

        #endregion

        /// <summary>
        /// Called by a row when its checkbox changes. Checking adds the matching folder item once
        /// and ticks the header when the selection reaches the total, for example the fifth of
        /// five. Unchecking removes every entry with that package name, and name if given, and
        /// unticks the header. The status text and ribbon are refreshed either way.
        /// </summary>
        public void OnFileCheckedStateChanged(FolderedAppControl appControl)
        {
            if (appControl.Checked)
            {
                var config = this.GetDesktopApp(appControl);
                if (config != null
                    && AppServiceBase.FindUniqueItem<DesktopApp>(this.selectedFiles, appControl) == null)
                {
                    this.selectedFiles.Add(config);
                }
                if (this.selectedFiles.Count == this.totalItemsCount)
                {
                    this.ProgrammaticallyUpdateCheckStateOfHeaderCheckbox(true);
                }
            }
            else
            {
                this.selectedFiles.RemoveAll(t => t.PackageName == appControl.PackageName && (string.IsNullOrEmpty(appControl.Name) || t.Name == appControl.Name));
                this.ProgrammaticallyUpdateCheckStateOfHeaderCheckbox(false);
            }

            this.UpdateBottomStatusBarText();
            this.UpdateRibbonButtonsVisibility();
        }

        /// <summary>
        /// Returns null for a null argument or when the item is not in folderApps.
        /// </summary>
        private DesktopApp GetDesktopApp(IAppUniqueInfo appUniqueInfo)
        {
            if (appUniqueInfo != null)
            {
                return AppServiceBase.FindUniqueItem<DesktopApp>(this.folderApps, appUniqueInfo);
            }
            return null;
        }

        /// <summary>
        /// File-explorer rows bring their own media type and use their package name as the folder
        /// name. Desktop paths are built from the breadcrumb: segments Desktop and Games plus label
        /// Puzzles give Desktop/Games/Puzzles, and with no segments the path is just the label.
        /// Other media types ask the service for the path, and the navigation is started without
        /// await.
        /// </summary>
        public void OnFolderClicked(FolderedAppControl appControl)
        {
            string folderName = appControl.Label;
            var mediaType = this.NavigationStep.MediaType;
            if (appControl is FileExplorerAppControl)
            {
                mediaType = ((FileExplorerAppControl)appControl).StorageMediaType;
                folderName = appControl.PackageName;
            }

            string path = string.Empty;

            if (mediaType == StorageMediaType.Desktop)
            {
                path = this.breadCrumbControl.Segments.Length > 0
                    ? this.breadCrumbControl.Segments.Aggregate((a, b) => a + "/" + b) + "/" + appControl.Label : appControl.Label;
            }
            else
            {
                path = this.MainActivity.FileExplorerService.GetBreadCrumbPathForSystemFolder(mediaType, appControl.PackageName);
            }

            string windowViewId = BaseUtilities.GetWindowViewId(appControl.PackageName, mediaType.ToString(), appControl.Label);

            this.NavigateToNewLocationAsync(new NavigationStep(mediaType, windowViewId, path, folderName), true, true);
        }

        /// <summary>
        /// Refreshes without raising the window, so background folder changes do not steal focus.
        /// </summary>
        private async void FileExplorerService_ConventionalFolderCreatedAsync(object sender, EventArgs e)
        {
            await this.RefreshCurrentViewAsync(false);
        }

        /// <summary>
        /// Clipboard contents decide Paste visibility, so the ribbon is recomputed on every change.
        /// </summary>
        private void ClipboardService_OnClipboardDataChanged(object sender, EventArgs e)
        {
            this.UpdateRibbonButtonsVisibility();
        }

        /// <summary>
        /// The column count only matters for grid styles, so list styles skip the refresh.
        /// </summary>
        private void LauncherSettings_FileExplorerGridViewColumnCountChanged(object sender, EventArgs e)
        {
            if (this.MainActivity.LauncherSettings.IsFolderViewStyleGridBased)
            {
                this.RefreshCurrentViewAsync(false);
            }
        }

        /// <summary>
        /// Quick Access shortcut settings change only the top-level list, so the service's root
        /// list is reset before reloading.
        /// </summary>
        private void LauncherSettings_HideShortcutSettingChanged(object sender, EventArgs e)
        {
            if (this.NavigationStep.MediaType == StorageMediaType.QuickAccess)
            {
                this.MainActivity.FileExplorerService.ResetRootLevelFolderList();
                this.RefreshCurrentViewAsync(false);
            }
        }

        /// <summary>
        /// Outline color is applied to the title and bottom strips and to the ribbon dividers, and
        /// the window gradients to the ribbon, navigation strip and list header.
        /// InitializeWindowAsync calls it directly as well.
        /// </summary>
        private void OnThemeColorChanged(object sender, EventArgs e)
        {
            this.FindViewById<LinearLayout>(Resource.Id.titleStrip1).SetBackgroundColor(ThemeUtilities.OutlineColor1);
            this.FindViewById<LinearLayout>(Resource.Id.titleStrip2).SetBackgroundColor(ThemeUtilities.OutlineColor1);
            this.FindViewById<LinearLayout>(Resource.Id.titleStrip4).SetBackgroundColor(ThemeUtilities.OutlineColor1);
            this.FindViewById<LinearLayout>(Resource.Id.bottomBarStrip).SetBackgroundColor(ThemeUtilities.OutlineColor1);
            if (this.dividersView != null)
            {
                this.dividersView.ForEach(t =>
                {
                    t.SetBackgroundColor(ThemeUtilities.OutlineColor1);
                });
            }

            this.ribbonContainer.SetBackgroundColor(ThemeUtilities.WindowColorGradient1);
            this.navigationStrip.SetBackgroundColor(ThemeUtilities.WindowColorGradient1);
            this.folderViewListHeader.SetBackgroundColor(ThemeUtilities.WindowColorGradient2);
        }

        /// <summary>
        /// Uses the history only: with a previous step it navigates there without adding history
        /// and reports the press as handled; otherwise it returns false so the shell can handle the
        /// press.
        /// </summary>
        async Task<bool> IWindow.TryToActOnBackbuttonPressAsync()
        {
            NavigationStep step = this.navigationManager.MoveBack();
            if (step != null)
            {
                await this.NavigateToNewLocationAsync(step, false);
                return true;
            }
            return false;
        }

        void IWindow.OnMoveBackOrMinimizeShell()
        {

        }

        /// <summary>
        /// Rebuilds with false, so checkboxes stay visible only if the setting is on; checkboxes
        /// forced on earlier by select-all are dropped.
        /// </summary>
        private void LauncherSettings_ShowFileExploreCheckBoxesSettingChanged(object sender, EventArgs e)
        {
            this.InitializeAdapter(null, false);
        }

        /// <summary>
        /// If ButtonSize were 48, a visible footer with hidden shortcuts gives the list 48 bottom
        /// padding so its last rows clear the footer, while visible shortcuts or a hidden footer
        /// give 0. The shortcut container gets the same 48 bottom padding unless the footer is
        /// hidden, and ControlMargin on both sides.
        /// </summary>
        private void LauncherSettings_HideFilesFooterSettingChanged(object sender, EventArgs e)
        {
            //Hide bottom bar
            this.bottomBarContainer.Visibility = this.MainActivity.LauncherSettings.HideFilesFooter ? ViewStates.Gone : ViewStates.Visible;

            //Set recycleview bottom padding above expandable memory container
            int margin = (this.expandableMemoryContainer.Visibility == ViewStates.Visible || this.MainActivity.LauncherSettings.HideFilesFooter) ? 0 : this.MainActivity.DeviceConstants.ButtonSize;
            this.appsRecyclerView.SetPaddingRelative(0, 0, 0, margin);

            //Set expandable memory container paddings
            int paddingY = this.MainActivity.LauncherSettings.HideFilesFooter ? 0 : this.MainActivity.DeviceConstants.ButtonSize;
            int paddingX = this.MainActivity.DeviceConstants.ControlMargin;
            this.expandableMemoryContainer.SetPaddingRelative(paddingX, 0, paddingX, paddingY);
        }

        /// <summary>
        /// Shows or hides the whole sortable header row from the setting.
        /// </summary>
        private void LauncherSettings_HideFileListHeaderSettingChanged(object sender, EventArgs e)
        {
            this.folderViewListHeader.Visibility = this.MainActivity.LauncherSettings.HideFileListHeader ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// The ribbon visibility pass runs after the container visibility changes, so the buttons
        /// are brought up to date once the ribbon is shown again.
        /// </summary>
        private void LauncherSettings_HideFileExplorerRibbonSettingChanged(object sender, EventArgs e)
        {
            this.ribbonContainer.Visibility = this.MainActivity.LauncherSettings.HideFileExplorerRibbon ? ViewStates.Gone : ViewStates.Visible;
            this.UpdateRibbonButtonsVisibility();
        }

        /// <summary>
        /// The two branches must list the same events with the same handlers, because removal works
        /// only with the delegate that was added. Theme and transparency changes share one handler.
        /// </summary>
        private void RegisterOrUnRegisterEvents(bool register)
        {
            if (register)
            {
                this.MainActivity.AppService.DesktopFoldersOrShortcutsDeleted += this.AppService_DesktopFoldersDeleted;
                this.MainActivity.AppService.AppsRemovedOrAddedAsync += this.AppService_AppsRemovedOrAddedAsync;
                this.MainActivity.NotificationDataList.NotificationDataChangedAsync += this.NotificationDataList_NotificationDataChangedAsync;
                this.MainActivity.AppService.DesktopAppsRemovedAsync += this.AppService_DesktopAppsRemovedAsync;
                this.MainActivity.AppService.DesktopAppChangedAsync += this.AppService_DesktopAppChangedAsync;
                this.MainActivity.AppService.DesktopAppsAddedAsync += this.AppService_DesktopAppAddedAsync;

                this.MainActivity.LauncherSettings.ThemeColorChanged += this.OnThemeColorChanged;
                this.MainActivity.LauncherSettings.TransparencyChanged += this.OnThemeColorChanged;
                this.MainActivity.LauncherClipboardService.OnClipboardDataChanged += this.ClipboardService_OnClipboardDataChanged;
                this.MainActivity.FileExplorerService.ConventionalFolderUpdated += this.FileExplorerService_ConventionalFolderCreatedAsync;
                this.MainActivity.LauncherSettings.HideFileExplorerRibbonSettingChanged += this.LauncherSettings_HideFileExplorerRibbonSettingChanged;
                this.MainActivity.LauncherSettings.HideFileListHeaderSettingChanged += this.LauncherSettings_HideFileListHeaderSettingChanged;
                this.MainActivity.LauncherSettings.ShowFileExploreCheckBoxesSettingChanged += this.LauncherSettings_ShowFileExploreCheckBoxesSettingChanged;
                this.MainActivity.LauncherSettings.HideFilesFooterSettingChanged += this.LauncherSettings_HideFilesFooterSettingChanged;
                this.MainActivity.LauncherSettings.FileExplorerQuickAccessShortcutSettingChanged += this.LauncherSettings_HideShortcutSettingChanged;
                this.MainActivity.LauncherSettings.FileExplorerGridViewColumnCountChanged += LauncherSettings_FileExplorerGridViewColumnCountChanged;
            }
            else
            {
                this.MainActivity.AppService.DesktopFoldersOrShortcutsDeleted -= this.AppService_DesktopFoldersDeleted;
                this.MainActivity.AppService.AppsRemovedOrAddedAsync -= this.AppService_AppsRemovedOrAddedAsync;
                this.MainActivity.NotificationDataList.NotificationDataChangedAsync -= this.NotificationDataList_NotificationDataChangedAsync;
                this.MainActivity.AppService.DesktopAppsRemovedAsync -= this.AppService_DesktopAppsRemovedAsync;
                this.MainActivity.AppService.DesktopAppChangedAsync -= this.AppService_DesktopAppChangedAsync;
                this.MainActivity.AppService.DesktopAppsAddedAsync -= this.AppService_DesktopAppAddedAsync;

                this.MainActivity.LauncherSettings.ThemeColorChanged -= this.OnThemeColorChanged;
                this.MainActivity.LauncherSettings.TransparencyChanged -= this.OnThemeColorChanged;
                this.MainActivity.LauncherClipboardService.OnClipboardDataChanged -= this.ClipboardService_OnClipboardDataChanged;
                this.MainActivity.FileExplorerService.ConventionalFolderUpdated -= this.FileExplorerService_ConventionalFolderCreatedAsync;
                this.MainActivity.LauncherSettings.HideFileExplorerRibbonSettingChanged -= this.LauncherSettings_HideFileExplorerRibbonSettingChanged;
                this.MainActivity.LauncherSettings.HideFileListHeaderSettingChanged -= this.LauncherSettings_HideFileListHeaderSettingChanged;
                this.MainActivity.LauncherSettings.ShowFileExploreCheckBoxesSettingChanged -= this.LauncherSettings_ShowFileExploreCheckBoxesSettingChanged;
                this.MainActivity.LauncherSettings.HideFilesFooterSettingChanged -= this.LauncherSettings_HideFilesFooterSettingChanged;
                this.MainActivity.LauncherSettings.FileExplorerQuickAccessShortcutSettingChanged -= this.LauncherSettings_HideShortcutSettingChanged;
                this.MainActivity.LauncherSettings.FileExplorerGridViewColumnCountChanged -= LauncherSettings_FileExplorerGridViewColumnCountChanged;
            }
        }

        /// <summary>
        /// Closing the shell disposes this view, which releases its subscriptions and child views.
        /// </summary>
        public void OnViewClosed()
        {
            this.Dispose();
        }
        /// <summary>
        /// Runs once: isDisposed stops repeat calls and is set even when disposing is false. Events
        /// are unsubscribed before the token is cancelled, so no service callback can start new
        /// work during teardown. The adapter is detached from the RecyclerView before it is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.isDisposed)
            {
                return;
            }
            if (disposing)
            {
                //Necessary to remove the reference to window service so the user service is released from memory
                this.Shell = null;

                this.RegisterOrUnRegisterEvents(false);
                this.cancellationTokenSource.Cancel();

                if (this.breadCrumbControl != null)
                {
                    this.breadCrumbControl.BreadcrumbClickedAsync -= BreadCrumbControl_BreadcrumbClickedAsync;
                    this.breadCrumbControl.Dispose();
                }

                this.Click -= this.FolderRootLayout_Click;

                this.headerCheckBox.CheckedChange -= HeaderCheckBox_CheckedChange;
                this.headerCheckBox.Dispose();

                BaseUtilities.RemoveButtonHandlers(this.selectAllButton, this.OnSelectAllButtonClick);
                BaseUtilities.RemoveButtonHandlers(this.unselectAllButton, this.OnUnselectAllButtonClick);
                BaseUtilities.RemoveButtonHandlers(this.nameHeaderLayout, this.OnNameHeaderLayoutClick);
                BaseUtilities.RemoveButtonHandlers(this.sizeHeaderLayout, this.OnSizeHeaderLayoutClick);
                BaseUtilities.RemoveButtonHandlers(this.dateHeaderLayout, this.OnDateHeaderLayoutClick);

                this.RemoveNavigationButtonsHandlers();
                this.RemoveRibbonButtonHandlers();
                this.RemoveDrivesClickHandlers();

                LinearLayout memoryControlsContainer = this.FindViewById<LinearLayout>(Resource.Id.memoryControlsContainer);
                if (memoryControlsContainer != null)
                {
                    memoryControlsContainer.DisposeAndRemoveChildren(true);
                }

                this.expandableMemoryContainer.Dispose();
                this.progressBar?.Dispose();

                this.gridLayoutManager?.Dispose();

                this.appsRecyclerView.SetAdapter(null);
                this.folderedApplistAdapter?.Dispose();
                this.appsRecyclerView?.Dispose();

                this.selectAllButton?.Dispose();
                this.unselectAllButton?.Dispose();

                this.nameHeaderSortButton?.Dispose();
                this.dateHeaderSortButton?.Dispose();
                this.sizeHeaderSortButton?.Dispose();
                this.nameHeaderLayout?.Dispose();
                this.sizeHeaderLayout?.Dispose();
                this.dateHeaderLayout?.Dispose();

                
            }

            this.isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
