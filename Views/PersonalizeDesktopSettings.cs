/*
 * Builds the desktop personalization panel of the launcher settings. It inflates a layout, binds
 * its seek bars, switches and step buttons to values read from the launcher settings, and writes
 * each user change straight back to those settings. InitializeView reads the current values and
 * sets every control to match before it attaches the handlers, so these first assignments are not
 * saved again. Each step button follows one pattern: compute a new value from the current setting,
 * store it, then call a refresh method that rewrites the label and enables or disables the buttons
 * at the range limits. When the panel closes, Dispose detaches the handlers and releases the child
 * views.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Widget;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Java.Lang;
using Xamarin.Essentials;
using Color = Android.Graphics.Color;
using Orientation = Android.Content.Res.Orientation;

namespace Com.TalmeRex.Launcher.WinX.Views;

/// <summary>
/// Acts as its own seek bar listener. Both grid bars share this one callback and are told apart by
/// the Tag strings set in InitializeView.
/// </summary>
public class PersonalizeDesktopSettings : PersonalizeSettingsBase, SeekBar.IOnSeekBarChangeListener
{
    public PersonalizeDesktopSettings(Context context) : base(context)
    {
    }

    public PersonalizeDesktopSettings(Context context, IAttributeSet? attrs) : base(context, attrs)
    {
    }

    public PersonalizeDesktopSettings(Context context, IAttributeSet? attrs,
        int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
    }

    /// <summary>
    /// Constructor used by the Xamarin runtime when it wraps an existing Java peer; it only
    /// forwards to the base.
    /// </summary>
    protected PersonalizeDesktopSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
        transfer)
    {
    }

    /// <summary>
    /// Inflates personalize_desktop_settings directly into this view, passing this as the root. The
    /// FindViewById lookups in InitializeView depend on this layout being inflated first.
    /// </summary>
    protected override void DrawViews(Context context)
    {
        base.DrawViews(context);
        ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)!).Inflate(
            Resource.Layout.personalize_desktop_settings, this);
        // The panel fills its parent in both directions and stacks its inflated children
        // vertically.
        LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
            ViewGroup.LayoutParams.MatchParent);
        Orientation = global::Android.Widget.Orientation.Vertical;
    }

    /// <summary>
    /// Binds every control to its stored value. Each control is given its state before its handler
    /// is attached, which keeps the initial load from writing back to the settings.
    /// </summary>
    protected override void InitializeView()
    {
        Log.Info(TAG, "Inside InitializeView");
        // Both bars share one range: progress 0 maps to minCells, and Max is the span between the
        // two limits. For example, if the resources gave 3 and 8, Max would be 5 and a stored
        // count of 5 would show as progress 2.
        minCells = Context!.Resources!.GetInteger(Resource.Integer.cell_count_min);
        maxCells = Context!.Resources!.GetInteger(Resource.Integer.cell_count_max);

        gridXCellCountView = FindViewById<TextView>(Resource.Id.gridXCellCountView)!;
        gridYCellCountView = FindViewById<TextView>(Resource.Id.gridYCellCountView)!;
        gridXCellCountBar = FindViewById<AppCompatSeekBar>(Resource.Id.gridXCellCountBar)!;
        gridYCellCountBar = FindViewById<AppCompatSeekBar>(Resource.Id.gridYCellCountBar)!;

        // The label is written from the stored count, then Tag, Max and Progress are set. The
        // listener is attached last, so setting Progress here does not reach OnProgressChanged and
        // re-save the same value.
        SetGridXCellCount(LauncherSettings.CellsCountX);
        gridXCellCountBar.Tag = GridXCellCountBarTag;
        gridXCellCountBar.Max = maxCells - minCells;
        gridXCellCountBar.Progress = LauncherSettings.CellsCountX - minCells;
        gridXCellCountBar.SetOnSeekBarChangeListener(this);

        SetGridYCellCount(LauncherSettings.CellsCountY);
        gridYCellCountBar.Tag = GridYCellCountBarTag;
        gridYCellCountBar.Max = maxCells - minCells;
        gridYCellCountBar.Progress = LauncherSettings.CellsCountY - minCells;
        gridYCellCountBar.SetOnSeekBarChangeListener(this);

        // Decides whether the add-shortcut button is shown, based on what is already on the
        // desktop.
        InitializeAddThisPCButton();

        showDesktopFoldersLabelSwitch = FindViewById<IconizedSwitch>(Resource.Id.showDesktopFoldersLabelSwitch)!;
        // The switches use positive wording, while several settings store the negation. Hide*
        // values are therefore inverted here on load and again in each handler.
        // ShowAndroidNavigationBar and DarkAppLabels are stored as they are shown.
        showDesktopFoldersLabelSwitch.Checked = !LauncherSettings.HideDesktopFoldersLabel;
        showDesktopFoldersLabelSwitch.CheckedChange += ShowDesktopFoldersLabelSwitch_CheckedChange;

        showDesktopAppsLabelSwitch = FindViewById<IconizedSwitch>(Resource.Id.showDesktopAppsLabelSwitch)!;
        showDesktopAppsLabelSwitch.Checked = !LauncherSettings.HideDesktopAppsLabel;
        showDesktopAppsLabelSwitch.CheckedChange += ShowDesktopAppsLabelSwitch_CheckedChange;

        showAndroidStatusBarSwitch = FindViewById<IconizedSwitch>(Resource.Id.showAndroidStatusBarSwitch)!;
        showAndroidStatusBarSwitch.Checked = !LauncherSettings.HideAndroidStatusBar;
        showAndroidStatusBarSwitch.CheckedChange += ShowAndroidStatusBarSwitch_CheckedChange;

        showAndroidNavigationBarSwitch = FindViewById<IconizedSwitch>(Resource.Id.showAndroidNavigationBarSwitch)!;
        showAndroidNavigationBarSwitch.Checked = LauncherSettings.ShowAndroidNavigationBar;
        showAndroidNavigationBarSwitch.CheckedChange += ShowAndroidNavigationBarSwitch_CheckedChange;

        moveAppLabelOnReorientationSwitch = FindViewById<IconizedSwitch>(Resource.Id.moveAppLabelOnReorientationSwitch)!;
        // On means the label may move when the orientation changes, which is the inverse of
        // KeepLabelAlwaysBelowIcon.
        moveAppLabelOnReorientationSwitch.Checked = !LauncherSettings.KeepLabelAlwaysBelowIcon;
        moveAppLabelOnReorientationSwitch.CheckedChange += MoveAppLabelOnReorientationSwitch_CheckedChange;

        darkAppLabelsSwitch = FindViewById<IconizedSwitch>(Resource.Id.darkAppLabelsSwitch)!;
        darkAppLabelsSwitch.Checked = LauncherSettings.DarkAppLabels;
        darkAppLabelsSwitch.CheckedChange += DarkAppLabelsSwitch_CheckedChange;

        showPageMarkerSwitch = FindViewById<IconizedSwitch>(Resource.Id.showPageMarkerSwitch)!;
        showPageMarkerSwitch.Checked = !LauncherSettings.HidePageMarker;
        showPageMarkerSwitch.CheckedChange += ShowPageMarkerSwitch_CheckedChange;

        statusBarsChangeSection = FindViewById<ExpandableControl>(Resource.Id.statusBarsChangeSection)!;
        // The status bar section is drawn transparent with a rounded outline in the theme's
        // outline color, and it starts expanded.
        statusBarsChangeSection.SetRoundedViewColorAndRadius(Color.Transparent, MainActivity.DeviceConstants.ControlMargin, ThemeUtilities.OutlineColor1);
        statusBarsChangeSection.Expand = true;

        // The four step-button groups each bind their views, refresh their label and enabled
        // state, and only then attach click handlers.
        InitializeScreenInitialMarginSetting();
        InitializeAppSizeSettings();
        InitializeAppLabelSizeSettings();
        InitializeDefaultDesktopSettings();
    }

    /// <summary>
    /// Each switch handler reads the switch's current Checked value rather than the event args and
    /// saves it at once. Nothing is batched or held back for later.
    /// </summary>
    private void ShowPageMarkerSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
    {
        LauncherSettings.UpdateHidePageMarkerSetting(!showPageMarkerSwitch.Checked);
    }

    private void DarkAppLabelsSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
    {
        LauncherSettings.UpdateDarkAppLabelsSetting(darkAppLabelsSwitch.Checked);
    }

    private void MoveAppLabelOnReorientationSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
    {
        LauncherSettings.UpdateKeepLabelAlwaysBelowIconSetting(!moveAppLabelOnReorientationSwitch.Checked);
    }

    private void ShowAndroidNavigationBarSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
    {
        LauncherSettings.UpdateShowAndroidNavigationBarSetting(showAndroidNavigationBarSwitch.Checked);
    }

    /// <summary>
    /// The setting is stored first and then read back. The restart prompt appears only when the
    /// status bar is turned back on; turning it off shows no prompt.
    /// </summary>
    private void ShowAndroidStatusBarSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
    {
        LauncherSettings.UpdateHideAndroidStatusBarSetting(!showAndroidStatusBarSwitch.Checked);
        if (!LauncherSettings.HideAndroidStatusBar)
        {
            MainActivity.ShowConfirmationDialogForRestartingLauncher(Resource.String.restartMessageForShowStatusBar);
        }
    }

    private void ShowDesktopAppsLabelSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
    {
        LauncherSettings.UpdateHideDesktopAppsLabelSetting(!showDesktopAppsLabelSwitch.Checked);
    }

    private void ShowDesktopFoldersLabelSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
    {
        LauncherSettings.UpdateHideDesktopFoldersLabelSetting(!showDesktopFoldersLabelSwitch.Checked);
    }

    /// <summary>
    /// Hides the add-shortcut button when the desktop already holds an entry with this package-name
    /// key, so the shortcut cannot be added twice from this panel.
    /// </summary>
    private void InitializeAddThisPCButton()
    {
        addThisPCShortCut = FindViewById<IconizedButton>(Resource.Id.addThisPCShortCut)!;

        // This is a linear scan over the desktop apps. The same literal key is written as
        // PackageName in AddThisPCShortCut_Click, so the two strings must stay identical for this
        // check to match.
        bool isThisPCAddedToDesktop =
            MainActivity.AppService.GetDesktopApps().Any(t => t.PackageName == "{F67CAE96-D637-4048-819C-34C51DED1E9F}");

        addThisPCShortCut.Visibility = isThisPCAddedToDesktop ? ViewStates.Gone : ViewStates.Visible;

        addThisPCShortCut.ConfigureAsyncButtonHandlers(AddThisPCShortCut_Click);
    }

    /// <summary>
    /// Builds a file-explorer entry labelled with the file explorer service's This PC folder name
    /// and adds it to the desktop as a one-item list, passing null as the second argument.
    /// </summary>
    private void AddThisPCShortCut_Click(object? sender, EventArgs e)
    {
        App app = new()
        {
            Label = MainActivity.FileExplorerService.ThisPCFolderName,
            PackageName = "{F67CAE96-D637-4048-819C-34C51DED1E9F}",
            AppType = AppType.FileExplorer,
            IconResource = Resource.Drawable.icon_this_pc
        };

        // The toast is shown after the add call returns, so it follows whatever
        // AddAppsToDesktopView did.
        MainActivity.AppService.AddAppsToDesktopView(new List<App> { app }, null);

        MainActivity.ShowToast(Resource.String.addFileExplorerShortcutSuccessMessage);

        // Hides the button right after adding, which matches what InitializeAddThisPCButton would
        // decide on the next load.
        addThisPCShortCut.Visibility = ViewStates.Gone;
    }

    /// <summary>
    /// Substitutes the count into the gridCountX resource format. The Y version below does the same
    /// with gridCountY.
    /// </summary>
    private void SetGridXCellCount(int cellCount)
    {
        gridXCellCountView.Text = string.Format(Context!.GetString(Resource.String.gridCountX), cellCount);
    }

    private void SetGridYCellCount(int cellCount)
    {
        gridYCellCountView.Text = string.Format(Context!.GetString(Resource.String.gridCountY), cellCount);
    }

    /// <summary>
    /// Binds the default-desktop label and its two step buttons. The refresh runs before the click
    /// handlers are attached, so the buttons start enabled or disabled to match the stored index.
    /// </summary>
    private void InitializeDefaultDesktopSettings()
    {
        defaultDesktopTextView = FindViewById<TextView>(Resource.Id.defaultDesktopSetting)!;
        increaseDefaultDesktopButton = FindViewById<IconizedButton>(Resource.Id.increaseDefaultDesktopButton)!;
        decreaseDefaultDesktopButton = FindViewById<IconizedButton>(Resource.Id.decreaseDefaultDesktopButton)!;

        UpdateDefaultDesktopSettingsButtonsVisibility();

        increaseDefaultDesktopButton.ConfigureAsyncButtonHandlers(IncreaseDefaultDesktopButton_Click);
        decreaseDefaultDesktopButton.ConfigureAsyncButtonHandlers(DecreaseDefaultDesktopButton_Click);
    }

    /// <summary>
    /// Binds the screen margin text and its increase, decrease and reset buttons, then refreshes
    /// them against the stored margin.
    /// </summary>
    private void InitializeScreenInitialMarginSetting()
    {
        screenInitialMarginText = FindViewById<TextView>(Resource.Id.screenInitialMarginText)!;
        increaseScreenInitialMarginButton =
            FindViewById<IconizedButton>(Resource.Id.increaseScreenInitialMarginButton)!;
        decreaseScreenInitialMarginButton =
            FindViewById<IconizedButton>(Resource.Id.decreaseScreenInitialMarginButton)!;
        screenInitialMarginResetButton = FindViewById<IconizedButton>(Resource.Id.screenInitialMarginReset)!;

        UpdateScreenInitialMarginSettingButtonsVisibility();

        increaseScreenInitialMarginButton.ConfigureAsyncButtonHandlers(IncreaseScreenInitialMarginButton_Click);
        decreaseScreenInitialMarginButton.ConfigureAsyncButtonHandlers(DecreaseScreenInitialMarginButton_Click);
        screenInitialMarginResetButton.ConfigureAsyncButtonHandlers(ScreenInitialMarginResetButton_Click);
    }

    /// <summary>
    /// Binds the app icon size controls. The same refresh is reused after every click on them.
    /// </summary>
    private void InitializeAppSizeSettings()
    {
        increaseAppSizeButton = FindViewById<IconizedButton>(Resource.Id.increaseAppSizeButton)!;
        decreaseAppSizeButton = FindViewById<IconizedButton>(Resource.Id.decreaseAppSizeButton)!;
        iconSizeTextView = FindViewById<TextView>(Resource.Id.iconSizeText)!;
        appSizeReset = FindViewById<IconizedButton>(Resource.Id.appSizeReset)!;

        UpdateAppSizeButtonsVisibility();

        increaseAppSizeButton.ConfigureAsyncButtonHandlers(IncreaseAppSizeButton_Click);
        decreaseAppSizeButton.ConfigureAsyncButtonHandlers(DecreaseAppSizeButton_Click);
        appSizeReset.ConfigureAsyncButtonHandlers(AppSizeReset_Click);
    }

    /// <summary>
    /// Reset restores DeviceConstants.DefaultDesktopPadding, the same value at which the refresh
    /// method disables the reset button.
    /// </summary>
    private void ScreenInitialMarginResetButton_Click(object? sender, EventArgs e)
    {
        int defaultScreenInitialMargin = MainActivity.DeviceConstants.DefaultDesktopPadding;
        MainActivity.LauncherSettings.SetScreenInitialMargin(defaultScreenInitialMargin);
        UpdateScreenInitialMarginSettingButtonsVisibility();
    }

    /// <summary>
    /// The margin steps by DeviceConstants.AppSizeIncrement. The value is not clamped here; the
    /// range is kept only by the refresh method disabling this button.
    /// </summary>
    private void DecreaseScreenInitialMarginButton_Click(object? sender, EventArgs e)
    {
        int desiredScreenInitialMargin =
            MainActivity.LauncherSettings.ScreenInitialMargin - MainActivity.DeviceConstants.AppSizeIncrement;
        MainActivity.LauncherSettings.SetScreenInitialMargin(desiredScreenInitialMargin);
        UpdateScreenInitialMarginSettingButtonsVisibility();
    }

    /// <summary>
    /// Adds one AppSizeIncrement to the margin, then refreshes the text and buttons.
    /// </summary>
    private void IncreaseScreenInitialMarginButton_Click(object? sender, EventArgs e)
    {
        int desiredScreenInitialMargin =
            MainActivity.LauncherSettings.ScreenInitialMargin + MainActivity.DeviceConstants.AppSizeIncrement;
        MainActivity.LauncherSettings.SetScreenInitialMargin(desiredScreenInitialMargin);
        UpdateScreenInitialMarginSettingButtonsVisibility();
    }

    /// <summary>
    /// DefaultDesktop is a zero-based index and one press moves it by one. The refresh method
    /// disables the buttons at 0 and at 2.
    /// </summary>
    private void DecreaseDefaultDesktopButton_Click(object? sender, EventArgs e)
    {
        int desiredDefaultDesktop = MainActivity.LauncherSettings.DefaultDesktop - 1;
        MainActivity.LauncherSettings.SetDefaultDesktopSetting(desiredDefaultDesktop);
        UpdateDefaultDesktopSettingsButtonsVisibility();
    }

    private void IncreaseDefaultDesktopButton_Click(object? sender, EventArgs e)
    {
        int desiredDefaultDesktop = MainActivity.LauncherSettings.DefaultDesktop + 1;
        MainActivity.LauncherSettings.SetDefaultDesktopSetting(desiredDefaultDesktop);
        UpdateDefaultDesktopSettingsButtonsVisibility();
    }

    /// <summary>
    /// Icon size moves one AppSizeIncrement per press. Nothing here clamps the result; the refresh
    /// method disables this button once the size reaches AppMinSize.
    /// </summary>
    private void DecreaseAppSizeButton_Click(object? sender, EventArgs e)
    {
        int desiredAppSize = MainActivity.LauncherSettings.DesktopAppSize - MainActivity.DeviceConstants.AppSizeIncrement;
        MainActivity.LauncherSettings.SetDesktopAppSize(desiredAppSize);
        UpdateAppSizeButtonsVisibility();
    }

    private void IncreaseAppSizeButton_Click(object? sender, EventArgs e)
    {
        int desiredAppSize = MainActivity.LauncherSettings.DesktopAppSize + MainActivity.DeviceConstants.AppSizeIncrement;
        MainActivity.LauncherSettings.SetDesktopAppSize(desiredAppSize);
        UpdateAppSizeButtonsVisibility();
    }

    /// <summary>
    /// Sets the icon size back to DeviceConstants.AppDefaultSize. After this the refresh disables
    /// the reset button, since the size then equals the default.
    /// </summary>
    private void AppSizeReset_Click(object? sender, EventArgs e)
    {
        int appDefaultSize = MainActivity.DeviceConstants.AppDefaultSize;
        MainActivity.LauncherSettings.SetDesktopAppSize(appDefaultSize);
        UpdateAppSizeButtonsVisibility();
    }

    /// <summary>
    /// Binds the label size controls the same way as the icon size controls, with their own limits
    /// from DeviceConstants.
    /// </summary>
    private void InitializeAppLabelSizeSettings()
    {
        increaseAppLabelSizeButton = FindViewById<IconizedButton>(Resource.Id.increaseAppLabelSizeButton)!;
        decreaseAppLabelSizeButton = FindViewById<IconizedButton>(Resource.Id.decreaseAppLabelSizeButton)!;
        appLabelSizeReset = FindViewById<IconizedButton>(Resource.Id.appLabelSizeReset)!;
        iconLabelSizeTextView = FindViewById<TextView>(Resource.Id.iconLabelSizeText)!;

        UpdateAppLabelSizeButtonsVisibility();

        increaseAppLabelSizeButton.ConfigureAsyncButtonHandlers(IncreaseAppLabelSizeButton_Click);
        decreaseAppLabelSizeButton.ConfigureAsyncButtonHandlers(DecreaseAppLabelSizeButton_Click);
        appLabelSizeReset.ConfigureAsyncButtonHandlers(AppLabelSizeReset_Click);
    }

    /// <summary>
    /// Label size also steps by AppSizeIncrement, the same increment used for icon size and margin.
    /// </summary>
    private void DecreaseAppLabelSizeButton_Click(object? sender, EventArgs e)
    {
        int desiredAppLabelSize =
            MainActivity.LauncherSettings.DesktopAppLabelSize - MainActivity.DeviceConstants.AppSizeIncrement;
        MainActivity.LauncherSettings.SetDesktopAppLabelSize(desiredAppLabelSize);
        UpdateAppLabelSizeButtonsVisibility();
    }

    private void IncreaseAppLabelSizeButton_Click(object? sender, EventArgs e)
    {
        int desiredAppLabelSize =
            MainActivity.LauncherSettings.DesktopAppLabelSize + MainActivity.DeviceConstants.AppSizeIncrement;
        MainActivity.LauncherSettings.SetDesktopAppLabelSize(desiredAppLabelSize);
        UpdateAppLabelSizeButtonsVisibility();
    }

    /// <summary>
    /// Resets the label size to AppLabelDefaultSize, which is also the value that disables this
    /// reset button.
    /// </summary>
    private void AppLabelSizeReset_Click(object? sender, EventArgs e)
    {
        int appDefaultSize = MainActivity.DeviceConstants.AppLabelDefaultSize;
        MainActivity.LauncherSettings.SetDesktopAppLabelSize(appDefaultSize);
        UpdateAppLabelSizeButtonsVisibility();
    }

    /// <summary>
    /// Sets the label text and the Enabled state of the buttons; Visibility is left unchanged. The
    /// index is shown plus one, so 0, 1 and 2 read as 1, 2 and 3. Decrease is enabled above 0 and
    /// increase below 2, so pressing only these buttons keeps the index within 0 to 2.
    /// </summary>
    private void UpdateDefaultDesktopSettingsButtonsVisibility()
    {
        int defaultDesktop = MainActivity.LauncherSettings.DefaultDesktop;
        defaultDesktopTextView.Text =
            string.Format(Context!.GetString(Resource.String.dsCurrentDefaultDesktopText), defaultDesktop + 1);
        decreaseDefaultDesktopButton.Enabled = defaultDesktop > 0;
        increaseDefaultDesktopButton.Enabled = defaultDesktop < 2;
    }

    /// <summary>
    /// Decrease stays enabled while the margin is above a quarter of DefaultDesktopPadding, and
    /// increase while it is below four times AppMaxSize. For example, with a padding of 16,
    /// decrease turns off at 4 or less. Because each press moves by AppSizeIncrement, the last
    /// press can pass a bound by up to one step before the button turns off.
    /// </summary>
    private void UpdateScreenInitialMarginSettingButtonsVisibility()
    {
        int screenInitialMargin = MainActivity.LauncherSettings.ScreenInitialMargin;
        screenInitialMarginText.Text =
            string.Format(Context!.GetString(Resource.String.desktopInitialMarginDp), screenInitialMargin);
        decreaseScreenInitialMarginButton.Enabled = screenInitialMargin > MainActivity.DeviceConstants.DefaultDesktopPadding / 4;
        increaseScreenInitialMarginButton.Enabled = screenInitialMargin < MainActivity.DeviceConstants.AppMaxSize * 4;
        screenInitialMarginResetButton.Enabled = screenInitialMargin != MainActivity.DeviceConstants.DefaultDesktopPadding;
    }

    /// <summary>
    /// Decrease and increase are enabled only strictly inside AppMinSize and AppMaxSize. Reset is
    /// enabled only when the size differs from AppDefaultSize.
    /// </summary>
    private void UpdateAppSizeButtonsVisibility()
    {
        int desktopAppSize = MainActivity.LauncherSettings.DesktopAppSize;
        iconSizeTextView.Text = string.Format(Context!.GetString(Resource.String.custAppIconSizeText), desktopAppSize);
        decreaseAppSizeButton.Enabled = desktopAppSize > MainActivity.DeviceConstants.AppMinSize;
        increaseAppSizeButton.Enabled = desktopAppSize < MainActivity.DeviceConstants.AppMaxSize;
        appSizeReset.Enabled = desktopAppSize != MainActivity.DeviceConstants.AppDefaultSize;
    }

    /// <summary>
    /// Same rules as for icon size, using the label limits AppLabelMinSize, AppLabelMaxSize and
    /// AppLabelDefaultSize.
    /// </summary>
    private void UpdateAppLabelSizeButtonsVisibility()
    {
        int desktopAppLabelSize = MainActivity.LauncherSettings.DesktopAppLabelSize;
        iconLabelSizeTextView.Text =
            string.Format(Context!.GetString(Resource.String.appLabelDefaultSizeText), desktopAppLabelSize);
        decreaseAppLabelSizeButton.Enabled = desktopAppLabelSize > MainActivity.DeviceConstants.AppLabelMinSize;
        increaseAppLabelSizeButton.Enabled = desktopAppLabelSize < MainActivity.DeviceConstants.AppLabelMaxSize;
        appLabelSizeReset.Enabled = desktopAppLabelSize != MainActivity.DeviceConstants.AppLabelDefaultSize;
    }


    #region Cleanup

    /// <summary>
    /// Log tag shared by the Info and Debug messages in this class.
    /// </summary>
    static readonly string TAG = $"TalmeRexWinX_{nameof(PersonalizeDesktopSettings)}";

    /// <summary>
    /// These strings are stored in each bar's Tag and compared in OnProgressChanged, so they must
    /// stay distinct.
    /// </summary>
    const string GridXCellCountBarTag = "GridX";
    const string GridYCellCountBarTag = "GridY";
    TextView gridXCellCountView = null!, gridYCellCountView = null!, iconSizeTextView = null!, iconLabelSizeTextView = null!;
    AppCompatSeekBar gridXCellCountBar = null!, gridYCellCountBar = null!;
    /// <summary>
    /// Read from integer resources in InitializeView. They convert between bar progress and cell
    /// counts in both directions.
    /// </summary>
    int minCells, maxCells;
    IconizedButton increaseAppSizeButton = null!;
    IconizedButton addThisPCShortCut = null!;
    IconizedButton decreaseAppSizeButton = null!;
    IconizedButton increaseAppLabelSizeButton = null!;
    IconizedButton decreaseAppLabelSizeButton = null!;
    IconizedButton appLabelSizeReset = null!, appSizeReset = null!;
    IconizedSwitch showDesktopFoldersLabelSwitch = null!, showDesktopAppsLabelSwitch = null!;
    IconizedSwitch showAndroidStatusBarSwitch = null!, showAndroidNavigationBarSwitch = null!;
    IconizedSwitch moveAppLabelOnReorientationSwitch = null!, darkAppLabelsSwitch = null!;
    TextView defaultDesktopTextView = null!;
    IconizedButton increaseDefaultDesktopButton = null!, decreaseDefaultDesktopButton = null!;
    ExpandableControl statusBarsChangeSection = null!;
    TextView screenInitialMarginText = null!;
    IconizedButton increaseScreenInitialMarginButton = null!, decreaseScreenInitialMarginButton = null!, screenInitialMarginResetButton = null!;
    IconizedSwitch showPageMarkerSwitch = null!;

    /// <summary>
    /// Closing the panel releases it through the parameterless Dispose, which for a
    /// Java.Lang.Object runs the Dispose(bool) override below with disposing true.
    /// </summary>
    public override void OnViewClosed()
    {
        base.Dispose();
    }

    /// <summary>
    /// Managed cleanup runs only when disposing is true. Handlers and listeners are detached before
    /// the matching views are disposed later in this block.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Log.Debug(TAG, "Disposing");

            decreaseAppLabelSizeButton.RemoveButtonHandlers(DecreaseAppLabelSizeButton_Click);

            // Clearing the listeners stops the bars from calling back into this object once it is
            // being torn down.
            gridXCellCountBar.SetOnSeekBarChangeListener(null);
            gridYCellCountBar.SetOnSeekBarChangeListener(null);

            showDesktopFoldersLabelSwitch.CheckedChange -= ShowDesktopFoldersLabelSwitch_CheckedChange;
            showDesktopAppsLabelSwitch.CheckedChange -= ShowDesktopAppsLabelSwitch_CheckedChange;
            showAndroidStatusBarSwitch.CheckedChange -= ShowAndroidStatusBarSwitch_CheckedChange;
            showAndroidNavigationBarSwitch.CheckedChange -= ShowAndroidNavigationBarSwitch_CheckedChange;
            moveAppLabelOnReorientationSwitch.CheckedChange -= MoveAppLabelOnReorientationSwitch_CheckedChange;
            darkAppLabelsSwitch.CheckedChange -= DarkAppLabelsSwitch_CheckedChange;
            showPageMarkerSwitch.CheckedChange -= ShowPageMarkerSwitch_CheckedChange;

            addThisPCShortCut.RemoveButtonHandlers(AddThisPCShortCut_Click);

            increaseAppSizeButton.RemoveButtonHandlers(IncreaseAppSizeButton_Click);
            decreaseAppSizeButton.RemoveButtonHandlers(DecreaseAppSizeButton_Click);

            increaseAppLabelSizeButton.RemoveButtonHandlers(IncreaseAppLabelSizeButton_Click);
            appLabelSizeReset.RemoveButtonHandlers(AppLabelSizeReset_Click);

            increaseDefaultDesktopButton.RemoveButtonHandlers(IncreaseDefaultDesktopButton_Click);
            decreaseDefaultDesktopButton.RemoveButtonHandlers(DecreaseDefaultDesktopButton_Click);
            // These two buttons are disposed right after their handlers are removed; the remaining
            // views are disposed together further down.
            increaseDefaultDesktopButton?.Dispose();
            decreaseDefaultDesktopButton?.Dispose();

            appSizeReset.RemoveButtonHandlers(AppSizeReset_Click);

            increaseScreenInitialMarginButton.RemoveButtonHandlers(IncreaseScreenInitialMarginButton_Click);
            decreaseScreenInitialMarginButton.RemoveButtonHandlers(DecreaseScreenInitialMarginButton_Click);
            screenInitialMarginResetButton.RemoveButtonHandlers(ScreenInitialMarginResetButton_Click);
            increaseScreenInitialMarginButton?.Dispose();
            decreaseScreenInitialMarginButton?.Dispose();
            screenInitialMarginResetButton?.Dispose();

            appLabelSizeReset?.Dispose();
            appSizeReset?.Dispose();
            gridXCellCountBar?.Dispose();
            gridYCellCountBar?.Dispose();
            increaseAppSizeButton?.Dispose();
            addThisPCShortCut?.Dispose();
            decreaseAppSizeButton?.Dispose();
            increaseAppLabelSizeButton?.Dispose();
            decreaseAppLabelSizeButton?.Dispose();
            showDesktopFoldersLabelSwitch?.Dispose();
            showDesktopAppsLabelSwitch?.Dispose();
            // The expandable section is released through its own DisposeAndRemoveChildren method
            // rather than a plain Dispose.
            statusBarsChangeSection?.DisposeAndRemoveChildren(true);
            moveAppLabelOnReorientationSwitch?.Dispose();
            darkAppLabelsSwitch?.Dispose();
            showPageMarkerSwitch?.Dispose();
            // The keyboard setting control has no field, so it is looked up again by id in order
            // to dispose it.
            FindViewById<KeyboardSettingControl>(Resource.Id.keyboardSetting)?.Dispose();

            Log.Debug(TAG, "Disposed");
        }

        // The base dispose runs in both cases, after the managed cleanup when disposing is true.
        base.Dispose(disposing);
    }

    #endregion
    #region SeekBarChangeListener Methodes

    /// <summary>
    /// Shared callback for both grid bars. The Tag picks the axis, and adding minCells turns
    /// progress back into a count that is stored and then shown. For example, progress 2 with
    /// minCells 3 stores 5. fromUser is not checked, so any change to Progress after the listener
    /// is attached is also saved. A bar with any other tag is ignored.
    /// </summary>
    void SeekBar.IOnSeekBarChangeListener.OnProgressChanged(SeekBar? seekBar, int progress, bool fromUser)
    {
        string tag = (string)seekBar!.Tag;

        if (tag == GridXCellCountBarTag)
        {
            int colCount = progress + minCells;
            LauncherSettings.SetGridCellsCountX(colCount);
            SetGridXCellCount(colCount);
        }
        else if (tag == GridYCellCountBarTag)
        {
            int rowCount = progress + minCells;
            LauncherSettings.SetGridCellsCountY(rowCount);
            SetGridYCellCount(rowCount);
        }
    }

    /// <summary>
    /// Start and stop of tracking are not used. Every progress change is saved as it happens, not
    /// when the touch ends.
    /// </summary>
    void SeekBar.IOnSeekBarChangeListener.OnStartTrackingTouch(SeekBar? seekBar)
    {
    }

    void SeekBar.IOnSeekBarChangeListener.OnStopTrackingTouch(SeekBar? seekBar)
    {
    }

    #endregion
}
