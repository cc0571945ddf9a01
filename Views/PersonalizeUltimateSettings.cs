using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Java.Lang;

namespace Com.TalmeRex.Launcher.WinX.Views;

/// <summary>
/// Settings page with two switches: split desktop view, and desktop affinity for native windows.
/// The second switch depends on the first.
/// </summary>
public class PersonalizeUltimateSettings : PersonalizeSettingsBase
{
    private static readonly string TAG = $"TalmeRexWinX_{nameof(PersonalizeUltimateSettings)}";

    #region Class variables

    private IconizedSwitch splitDesktopViewSwitch, useDesktopAffinityForNativeWindowsSwitch;

    #endregion Class variables

    #region Constructors and helper methods

    /// <summary>
    /// Initializes a new instance of the <see cref="PersonalizeUltimateSettings"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    public PersonalizeUltimateSettings(Context context) : base(context)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PersonalizeUltimateSettings"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="attrs">The attrs.</param>
    public PersonalizeUltimateSettings(Context context, IAttributeSet attrs) : base(context, attrs)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PersonalizeUltimateSettings"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="attrs">The attrs.</param>
    /// <param name="defStyleAttr">The definition style attribute.</param>
    public PersonalizeUltimateSettings(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PersonalizeUltimateSettings"/> class.
    /// </summary>
    /// <param name="javaReference">The java reference.</param>
    /// <param name="transfer">The transfer.</param>
    protected PersonalizeUltimateSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    { }

    /// <summary>
    /// Draws the views.
    /// </summary>
    /// <param name="context">The context.</param>
    protected override void DrawViews(Context context)
    {
        // The base setup runs before this page's layout is inflated into it as a child.
        base.DrawViews(context);
        (context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.personalize_ultimateSettings, this);
        // The page fills its parent in both directions, and its children stack vertically.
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

        splitDesktopViewSwitch = FindViewById<IconizedSwitch>(Resource.Id.personalize_ultimate_splitDesktopView);
        splitDesktopViewSwitch.Checked = MainActivity.LauncherSettings.SplitDesktopView;

        useDesktopAffinityForNativeWindowsSwitch = FindViewById<IconizedSwitch>(Resource.Id.personalize_ultimate_useDesktopAffinityForNativeWindows);
        useDesktopAffinityForNativeWindowsSwitch.Checked = MainActivity.LauncherSettings.UseDesktopAffinityForNativeWindows;

        // Runs the split handler once by hand so the affinity switch's enabled state matches the
        // loaded setting. This also passes the loaded value back to LauncherSettings. Both
        // switches must be found first, since the handler reads both.
        SplitDesktopViewSwitch_CheckedChange(null, null);
        // Handlers are attached only after the initial Checked values are set, so loading the
        // settings does not trigger updates.
        useDesktopAffinityForNativeWindowsSwitch.CheckedChange += UseDesktopAffinityForNativeWindowsSwitch_CheckedChange;
        splitDesktopViewSwitch.CheckedChange += SplitDesktopViewSwitch_CheckedChange;
    }

    #region View events

    /// <summary>
    /// Handles the CheckedChange event of the splitDesktopViewSwitch control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="CompoundButton.CheckedChangeEventArgs"/> instance containing the event data.</param>
    private void SplitDesktopViewSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
    {
        SplitDesktopViewSettingUpdate(MainActivity, splitDesktopViewSwitch);
        // The affinity switch only makes sense with a split desktop view, so it is disabled
        // otherwise. Its checked state and stored value are left as they are.
        useDesktopAffinityForNativeWindowsSwitch.Enabled = splitDesktopViewSwitch.Checked;
    }

    /// <summary>
    /// Handles the CheckedChange event of the useDesktopAffinityForNativeWindowsSwitch control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="CompoundButton.CheckedChangeEventArgs"/> instance containing the event data.</param>
    private void UseDesktopAffinityForNativeWindowsSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
    {
        UseDesktopAffinityForNativeWindowsSettingUpdate(MainActivity, useDesktopAffinityForNativeWindowsSwitch);
    }

    #endregion View events

    /// <summary>
    /// Splits the desktop view setting update.
    /// </summary>
    /// <param name="mainActivity">The main activity.</param>
    /// <param name="splitDesktopViewSwitch">The split desktop view switch.</param>
    public static void SplitDesktopViewSettingUpdate(MainActivity mainActivity, IconizedSwitch splitDesktopViewSwitch)
    {
        var splitDesktopView = splitDesktopViewSwitch.Checked;
        mainActivity.LauncherSettings.UpdateSplitDesktopViewSetting(splitDesktopView);
    }

    /// <summary>
    /// Uses the desktop affinity for native windows setting update.
    /// </summary>
    /// <param name="mainActivity">The main activity.</param>
    /// <param name="useDesktopAffinityForNativeWindowsSwitch">The use desktop affinity for native windows switch.</param>
    public static void UseDesktopAffinityForNativeWindowsSettingUpdate(MainActivity mainActivity, IconizedSwitch useDesktopAffinityForNativeWindowsSwitch)
    {
        var useDesktopAffinityForNativeWindows = useDesktopAffinityForNativeWindowsSwitch.Checked;
        mainActivity.LauncherSettings.UpdateUseDesktopAffinityForNativeWindowsSetting(useDesktopAffinityForNativeWindows);
    }

    /// <summary>
    /// Called when [view closed].
    /// </summary>
    public override void OnViewClosed()
    {
        // Closing the page disposes this view, so the instance must not be reused afterwards.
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
            // Handlers are detached before the switches are disposed, so no change event runs
            // against a disposed switch.
            splitDesktopViewSwitch.CheckedChange -= SplitDesktopViewSwitch_CheckedChange;
            useDesktopAffinityForNativeWindowsSwitch.CheckedChange -= UseDesktopAffinityForNativeWindowsSwitch_CheckedChange;
            splitDesktopViewSwitch?.Dispose();
            useDesktopAffinityForNativeWindowsSwitch?.Dispose();
            Log.Debug(TAG, $"Disposed");
        }

        base.Dispose(disposing);
    }
}
