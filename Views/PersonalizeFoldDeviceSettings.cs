using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Java.Lang;

namespace Com.TalmeRex.Launcher.WinX.Views;

/// <summary>
/// Settings page for foldable devices. Switches are loaded from settings first and their handlers
/// are attached last, so loading values never writes them back.
/// </summary>
public class PersonalizeFoldDeviceSettings : PersonalizeSettingsBase
{
    private static readonly string TAG = $"TalmeRexWinX_{nameof(PersonalizeFoldDeviceSettings)}";

    #region Class variables

    private IconizedSwitch enableFrontScreenIndependenceSwitch;
    private KeyboardSettingControl foldHingeStatus;
    private IconizedSwitch launchAppsInMultiScreenSwitch;
    private IconizedSwitch launchAppsInMultiTaskSwitch;
    private KeyboardSettingControl multiTaskDisclaimer;
    private IconizedSwitch useDesktopAffinityForNativeWindowsSwitch;
    private IconizedSwitch splitDesktopViewSwitch;
    private ExpandableControl splitDesktopViewSection;
    private DemoAppControl surfaceDuoShowcaseVideo;

    #endregion Class variables

    #region Constructors and helper methods

    /// <summary>
    /// Initializes a new instance of the <see cref="PersonalizeFoldDeviceSettings"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    public PersonalizeFoldDeviceSettings(Context context) : base(context)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PersonalizeFoldDeviceSettings"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="attrs">The attrs.</param>
    public PersonalizeFoldDeviceSettings(Context context, IAttributeSet attrs) : base(context, attrs)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PersonalizeFoldDeviceSettings"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="attrs">The attrs.</param>
    /// <param name="defStyleAttr">The definition style attribute.</param>
    public PersonalizeFoldDeviceSettings(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PersonalizeFoldDeviceSettings"/> class.
    /// </summary>
    /// <param name="javaReference">The java reference.</param>
    /// <param name="transfer">The transfer.</param>
    protected PersonalizeFoldDeviceSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    { }

    /// <summary>
    /// Draws the views.
    /// </summary>
    /// <param name="context">The context.</param>
    protected override void DrawViews(Context context)
    {
        // The base drawing runs first, and the layout is then inflated into this view as the
        // parent.
        base.DrawViews(context);
        (context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.personalize_surfaceDuoSettings, this);
        // Fills the parent in both directions. The page's own orientation is set separately below.
        LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        Orientation = Orientation.Vertical;
    }

    #endregion Constructors and helper methods

    /// <summary>
    /// Initializes the view.
    /// </summary>
    protected override void InitializeView()
    {
        Log.Info(TAG, "Inside InitializeView");

        surfaceDuoShowcaseVideo = FindViewById<DemoAppControl>(Resource.Id.personalize_surfaceDuo_showcaseVideo);
        // Takes the second walkthrough video, so that list needs at least two entries.
        surfaceDuoShowcaseVideo.Initialize(MainActivity.AppService.WalkthroughVideoApps[1], true);

        enableFrontScreenIndependenceSwitch = FindViewById<IconizedSwitch>(Resource.Id.personalize_surfaceDuo_frontScreenIndependence);
        // No handler is attached yet, so this assignment only shows the stored value and saves
        // nothing.
        enableFrontScreenIndependenceSwitch.Checked = MainActivity.LauncherAgnosticSettings.EnableFrontScreenIndependence;

        foldHingeStatus = FindViewById<KeyboardSettingControl>(Resource.Id.personalize_surfaceDuo_foldHingeStatus);
        // Fills the hinge status text once on open. The handler ignores both arguments, so nulls
        // are fine here.
        FoldingDeviceService_FoldAngleChanged(null, null);

        launchAppsInMultiScreenSwitch = FindViewById<IconizedSwitch>(Resource.Id.personalize_surfaceDuo_launchAppInMultiScreen);
        launchAppsInMultiScreenSwitch.Checked = MainActivity.LauncherSettings.LaunchAppsInMultiScreen;

        splitDesktopViewSwitch = FindViewById<IconizedSwitch>(Resource.Id.personalize_surfaceDuo_splitDesktopView);
        splitDesktopViewSwitch.Checked = MainActivity.LauncherSettings.SplitDesktopView;

        launchAppsInMultiTaskSwitch = FindViewById<IconizedSwitch>(Resource.Id.personalize_surfaceDuo_launchAppsInMultiTask);
        launchAppsInMultiTaskSwitch.Checked = MainActivity.LauncherSettings.LaunchAppsInMultiTask;

        multiTaskDisclaimer = FindViewById<KeyboardSettingControl>(Resource.Id.personalize_surfaceDuo_multiTaskDisclaimer);

        useDesktopAffinityForNativeWindowsSwitch = FindViewById<IconizedSwitch>(Resource.Id.personalize_surfaceDuo_useDesktopAffinityForNativeWindows);
        useDesktopAffinityForNativeWindowsSwitch.Checked = MainActivity.LauncherSettings.UseDesktopAffinityForNativeWindows;

        splitDesktopViewSection = FindViewById<ExpandableControl>(Resource.Id.personalize_surfaceDuo_splitDesktopViewSectionToggle);
        splitDesktopViewSection.SetRoundedViewColorAndRadius(Color.Transparent, MainActivity.DeviceConstants.ControlMargin, ThemeUtilities.OutlineColor1);
        // The split desktop section starts expanded.
        splitDesktopViewSection.Expand = true;

        // Runs the handlers once to sync dependent visibility and enabled state. They read only
        // the switches and ignore their arguments. This must come after every FindViewById above,
        // because they touch the multi-task disclaimer and the affinity switch. The multi-screen
        // handler also re-saves the current value.
        LaunchAppsInMultiScreenSwitch_CheckedChange(null, null);
        SplitDesktopViewSwitch_CheckedChange(null, null);
        // Attached only after all initial Checked values are set, so those assignments don't
        // trigger setting updates.
        RegisterOrUnRegisterEvents(true);
    }

    #region View events

    /// <summary>
    /// Handles the CheckedChange event of the splitDesktopViewSwitch control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="CompoundButton.CheckedChangeEventArgs"/> instance containing the event data.</param>
    private void SplitDesktopViewSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
    {
        PersonalizeUltimateSettings.SplitDesktopViewSettingUpdate(MainActivity, splitDesktopViewSwitch);
        // The native-window affinity option is usable only while split desktop view is on.
        useDesktopAffinityForNativeWindowsSwitch.Enabled = splitDesktopViewSwitch.Checked;
    }

    /// <summary>
    /// Handles the CheckedChange event of the useDesktopAffinityForNativeWindowsSwitch control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="CompoundButton.CheckedChangeEventArgs"/> instance containing the event data.</param>
    private void UseDesktopAffinityForNativeWindowsSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
    {
        PersonalizeUltimateSettings.UseDesktopAffinityForNativeWindowsSettingUpdate(MainActivity, useDesktopAffinityForNativeWindowsSwitch);
    }

    /// <summary>
    /// Handles the CheckedChange event of the launchAppsInMultiTaskSwitch control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="CompoundButton.CheckedChangeEventArgs"/> instance containing the event data.</param>
    private void LaunchAppsInMultiTaskSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
    {
        LauncherSettings.UpdateLaunchAppsInMultiTaskSetting(launchAppsInMultiTaskSwitch.Checked);
    }

    /// <summary>
    /// Handles the CheckedChange event of the LaunchAppsInMultiScreenSwitch control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="CompoundButton.CheckedChangeEventArgs"/> instance containing the event data.</param>
    private void LaunchAppsInMultiScreenSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
    {
        LauncherSettings.UpdateLaunchAppsInMultiScreenSetting(launchAppsInMultiScreenSwitch.Checked);

        // A hidden multi-screen switch counts as off, even if it is checked.
        bool isMultiScreenChecked = launchAppsInMultiScreenSwitch.Visibility == ViewStates.Visible && launchAppsInMultiScreenSwitch.Checked;
        // The multi-task switch and its disclaimer are shown or hidden together.
        launchAppsInMultiTaskSwitch.Visibility = multiTaskDisclaimer.Visibility = isMultiScreenChecked ? ViewStates.Visible : ViewStates.Gone;
    }

    /// <summary>
    /// Handles the CheckedChange event of the enableFrontScreenIndependenceSwitch control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="CompoundButton.CheckedChangeEventArgs"/> instance containing the event data.</param>
    private void EnableFrontScreenIndependenceSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
    {
        PersonalizePremiumSettings.UpdateEnableFrontScreenIndependenceSetting(MainActivity, enableFrontScreenIndependenceSwitch);
    }

    /// <summary>
    /// Folding device service fold angle changed.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private void FoldingDeviceService_FoldAngleChanged(object sender, System.EventArgs e)
    {
        // -1 means no matching text. Any fold status not listed below leaves the current text
        // unchanged.
        var resId = -1;
        switch (MainActivity.LauncherAgnosticSettings.DeviceFoldStatusSetting)
        {
            case DeviceFoldStatus.FoldClosed:
                resId = Resource.String.personalize_foldDevice_foldClosed;
                break;
            case DeviceFoldStatus.FoldFullyOpen:
                resId = Resource.String.personalize_foldDevice_foldFullyOpen;
                break;
            case DeviceFoldStatus.FoldHalfOpen:
                resId = Resource.String.personalize_foldDevice_foldHalfOpen;
                break;
        }

        if (resId > -1)
        {
            // Overwrites the text only for a known status, so an unknown status keeps the last
            // value shown.
            foldHingeStatus.Shortcut = MainActivity.GetString(resId);
        }
    }

    /// <summary>
    /// Registers the or un register events.
    /// </summary>
    /// <param name="register">if set to <c>true</c> [register].</param>
    private void RegisterOrUnRegisterEvents(bool register)
    {
        if (register)
        {
            enableFrontScreenIndependenceSwitch.CheckedChange += EnableFrontScreenIndependenceSwitch_CheckedChange;
            launchAppsInMultiScreenSwitch.CheckedChange += LaunchAppsInMultiScreenSwitch_CheckedChange;
            launchAppsInMultiTaskSwitch.CheckedChange += LaunchAppsInMultiTaskSwitch_CheckedChange;
            splitDesktopViewSwitch.CheckedChange += SplitDesktopViewSwitch_CheckedChange;

            // The fold-angle event and the affinity switch handler are attached only when a
            // folding device service exists. Without it, toggling the affinity switch is not saved
            // from this page.
            if (MainActivity.FoldingDeviceService != null)
            {
                MainActivity.FoldingDeviceService.FoldAngleChanged += FoldingDeviceService_FoldAngleChanged;
                useDesktopAffinityForNativeWindowsSwitch.CheckedChange += UseDesktopAffinityForNativeWindowsSwitch_CheckedChange;
            }
        }
        else
        {
            enableFrontScreenIndependenceSwitch.CheckedChange -= EnableFrontScreenIndependenceSwitch_CheckedChange;
            launchAppsInMultiScreenSwitch.CheckedChange -= LaunchAppsInMultiScreenSwitch_CheckedChange;
            launchAppsInMultiTaskSwitch.CheckedChange -= LaunchAppsInMultiTaskSwitch_CheckedChange;
            splitDesktopViewSwitch.CheckedChange -= SplitDesktopViewSwitch_CheckedChange;

            // Same condition as registration, so both branches stay symmetric. Keep the two checks
            // in step.
            if (MainActivity.FoldingDeviceService != null)
            {
                MainActivity.FoldingDeviceService.FoldAngleChanged -= FoldingDeviceService_FoldAngleChanged;
                useDesktopAffinityForNativeWindowsSwitch.CheckedChange -= UseDesktopAffinityForNativeWindowsSwitch_CheckedChange;
            }
        }
    }

    #endregion View events

    /// <summary>
    /// Called when [view closed].
    /// </summary>
    public override void OnViewClosed()
    {
        // Handlers are detached before disposal so no event reaches disposed views. This matters
        // most for the service's fold-angle event, which can fire after this page is gone.
        RegisterOrUnRegisterEvents(false);
        Dispose();
    }

    /// <summary>
    /// this function releases an unmanaged object.
    /// </summary>
    /// <param name="disposing">Whether the reference of managed objects should be released or not.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Log.Debug(TAG, $"Disposing");
            enableFrontScreenIndependenceSwitch?.Dispose();
            foldHingeStatus?.Dispose();
            launchAppsInMultiScreenSwitch?.Dispose();
            launchAppsInMultiTaskSwitch?.Dispose();
            surfaceDuoShowcaseVideo?.Dispose();
            // No null check here, so InitializeView must have run before disposal.
            splitDesktopViewSection.DisposeAndRemoveChildren(true);
            Log.Debug(TAG, $"Disposed");
        }

        // The base class is disposed last, after this page's own controls.
        base.Dispose(disposing);
    }
}
