/*
 * Builds a settings view where the user manages hidden apps, fingerprint protection for them, and
 * per-app label and icon-pack customizations. DrawViews inflates the layout into this view, and
 * InitializeView then looks up its children, fills the hidden-app list, and builds two checkable
 * lists of PreviewAppControl rows from the app service's custom metadata. Checkbox events keep two
 * counters that enable each list's reset button, and the reset handlers remove checked rows from
 * the metadata and the layout. Actions guarded by fingerprint go through
 * FingerPrintService.ShowSecurityDialog with a callback, and OnViewClosed unsubscribes from
 * service events before disposing.
 */
namespace Com.TalmeRex.Launcher.WinX.Views;

using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Adapters;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Java.Lang;
using Boolean = System.Boolean;
using Console = System.Console;
using Enum = System.Enum;
using Exception = System.Exception;
using Object = System.Object;
using String = System.String;

public class PersonalizeAppsSettings : PersonalizeSettingsBase
{
    private ListView hiddenAppsListView;
    private HiddenAppListAdapter hiddenAppListAdapter;
    private TextView hiddenAppsMessageView;
    private LinearLayout customizedLabelsAppManageHeaderLayout;
    private TextView customizedLabelsAppNotFoundMessageTextView;
    private LinearLayout appLabelCustomizationsListLayout;
    private LinearLayout customizedIconPacksAppManageHeaderLayout;
    private TextView customizedIconPacksAppNotFoundMessageTextView;
    private LinearLayout appIconPackCustomizationsListLayout;
    private IconizedSwitch enableFingerprintProtectionSwitch;
    private IconizedButton showHiddenAppsButton;
    private IconizedButton labelResetAllButton;
    private IconizedButton iconPacksResetAllButton;
    /// <summary>
    /// Running count of checked rows in the label list; labelResetAllButton is enabled only while
    /// it is above zero. It restarts at zero when the list is rebuilt, on reset and on
    /// unselect-all.
    /// </summary>
    private int customLabelAppCheckedCount = 0;
    /// <summary>
    /// Same role as customLabelAppCheckedCount, but for the icon-pack list and
    /// iconPacksResetAllButton.
    /// </summary>
    private int customIconPackAppCheckedCount = 0;
    private ExpandableControl appLabelsCustomizationsExpandableControl;
    private CustomFontTextView unSelectAllLabeledAppsButton;
    private CustomFontTextView selectAllLabeledAppsButton;
    private ExpandableControl appIconPacksCustomizationsExpandableControl;
    private CustomFontTextView unSelectAllIconPacksAppsButton;
    private CustomFontTextView selectAllIconPacksAppsButton;
    private static readonly string TAG = $"TalmeRexWinX_{nameof(PersonalizeAppsSettings)}";
    /// <summary>
    /// These ids are stored in each button's Tag so one OnButtonClicked handler can tell the six
    /// buttons apart; the six values must stay distinct.
    /// </summary>
    private const int ButtonId_unselectAllCustomLabeledApps = 1;
    private const int ButtonId_selectAllCustomLabeledApps = 2;
    private const int ButtonId_resetSelectedCustomLabeledApps = 3;
    private const int ButtonId_unselectAllCustomIconPackedApps = 4;
    private const int ButtonId_selectAllCustomIconPackedApps = 5;
    private const int ButtonId_resetSelectedCustomIconPackedApps = 6;

    public PersonalizeAppsSettings(Context context) : base(context)
    {
    }

    public PersonalizeAppsSettings(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public PersonalizeAppsSettings(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
        defStyleAttr)
    {
    }

    /// <summary>
    /// JNI constructor that the Android binding uses when it wraps an existing Java peer; it takes
    /// over the given handle with the stated ownership.
    /// </summary>
    protected PersonalizeAppsSettings(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
        javaReference, transfer)
    {
    }

    protected override void DrawViews(Context context)
    {
        base.DrawViews(context);

        // Draw the view.
        LayoutInflater? inflater = (LayoutInflater?)context.GetSystemService(Context.LayoutInflaterService);
        // Inflating with this as the root attaches the layout's views as children, which lets the
        // FindViewById calls in InitializeView find them.
        inflater!.Inflate(Resource.Layout.personalisation_settings_app_view, this);
        // Fills the parent in both directions and stacks the inflated sections vertically.
        LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        Orientation = Orientation.Vertical;
    }

    /// <summary>
    ///     Initializes the apps personalization view
    /// </summary>
    protected override void InitializeView()
    {
        Log.Info(TAG, "Inside InitializeView");

        // Relies on the layout inflated in DrawViews; the non-null assertions assume every id
        // exists in personalisation_settings_app_view.
        this.hiddenAppsMessageView = FindViewById<TextView>(Resource.Id.hidden_apps_message_view)!;
        this.hiddenAppsListView = FindViewById<ListView>(Resource.Id.hidden_apps_list_view)!;
        this.enableFingerprintProtectionSwitch = FindViewById<IconizedSwitch>(Resource.Id.fingerprint_switch)!;
        this.showHiddenAppsButton = FindViewById<IconizedButton>(Resource.Id.show_hidden_apps_button)!;

        this.RefreshHiddenAppListView();
        BaseUtilities.ConfigureAsyncButtonHandlers(this.showHiddenAppsButton, ShowHiddenAppsButton_Click);

        // The handler is attached before UpdateControlsBasedOnLauncherSetting sets Checked. If
        // that changes the switch, the handler runs but returns at once because the switch then
        // matches the setting, so no security dialog appears.
        this.enableFingerprintProtectionSwitch.CheckedChange +=
            EnableFingerprintProtectionSwitch_CheckedChange;
        this.UpdateControlsBasedOnLauncherSetting();

        // These six views must be assigned before ChangeBackgroundColorForHeaderRows and the two
        // list builders below, which all read them.
        this.customizedLabelsAppManageHeaderLayout =
            this.FindViewById<LinearLayout>(Resource.Id.customized_labels_app_manage_header_layout)!;
        this.customizedLabelsAppNotFoundMessageTextView =
            this.FindViewById<TextView>(Resource.Id.customized_labels_app_not_found_message_text_view)!;
        this.appLabelCustomizationsListLayout =
            this.FindViewById<LinearLayout>(Resource.Id.app_label_customizations_list_layout)!;

        this.customizedIconPacksAppManageHeaderLayout =
            this.FindViewById<LinearLayout>(Resource.Id.customized_icon_packs_app_manage_header_layout)!;
        this.customizedIconPacksAppNotFoundMessageTextView =
            this.FindViewById<TextView>(Resource.Id.customized_icon_packes_app_not_found_message_text_view)!;
        this.appIconPackCustomizationsListLayout =
            this.FindViewById<LinearLayout>(Resource.Id.app_icon_pack_customizations_list_layout)!;

        this.ChangeBackgroundColorForHeaderRows();

        this.InitializeAppWithCustomizedLabelsList();
        this.InitializeAppWithCustomizedIconPacksList();
        // Subscribed last because the handlers rebuild the lists and recolour the headers, so
        // every field they touch must already be set.
        this.RegisterOrUnRegisterEvents(true);
    }

    private void ShowHiddenAppsButton_Click(Object? sender, EventArgs e)
    {
        // The hidden list is revealed only when the security dialog calls OnShowAppsButtonCallBack
        // after the user passes the check.
        this.MainActivity.FingerPrintService.ShowSecurityDialog(OnShowAppsButtonCallBack);
    }

    private void ChangeBackgroundColorForHeaderRows()
    {
        // Called at start-up and again on every ThemeColorChanged event, so the header rows follow
        // the current theme colour.
        this.customizedLabelsAppManageHeaderLayout?.SetBackgroundColor(ThemeUtilities.WindowColorGradient2);
        this.customizedIconPacksAppManageHeaderLayout?.SetBackgroundColor(ThemeUtilities.WindowColorGradient2);
    }

    /// <summary>
    ///     Initializes the list of app withs customized labels
    /// </summary>
    private void InitializeAppWithCustomizedLabelsList()
    {
        // Any exception while rebuilding is caught and ignored, so a failure leaves only the rows
        // added before it.
        try
        {
            this.appLabelsCustomizationsExpandableControl =
                FindViewById<ExpandableControl>(Resource.Id.app_label_customizations_expandable_control)!;

            this.unSelectAllLabeledAppsButton = FindViewById<CustomFontTextView>(Resource.Id.button_unselect_all)!;
            this.unSelectAllLabeledAppsButton.Tag = ButtonId_unselectAllCustomLabeledApps;
            BaseUtilities.ConfigureAsyncButtonHandlers(this.unSelectAllLabeledAppsButton, OnButtonClicked);

            this.selectAllLabeledAppsButton = FindViewById<CustomFontTextView>(Resource.Id.button_select_all)!;
            this.selectAllLabeledAppsButton.Tag = ButtonId_selectAllCustomLabeledApps;
            BaseUtilities.ConfigureAsyncButtonHandlers(this.selectAllLabeledAppsButton, OnButtonClicked);

            this.labelResetAllButton = FindViewById<IconizedButton>(Resource.Id.reset_all_button)!;
            // The list is rebuilt from scratch below, so the checked count restarts at zero and
            // the reset button starts disabled to match.
            this.customLabelAppCheckedCount = 0;
            this.labelResetAllButton.Enabled = false;
            this.labelResetAllButton.Tag = ButtonId_resetSelectedCustomLabeledApps;
            BaseUtilities.ConfigureAsyncButtonHandlers(this.labelResetAllButton, OnButtonClicked);

            // Clears the rows of any earlier build, since this method runs again whenever an app
            // label changes.
            this.appLabelCustomizationsListLayout!.RemoveAllViews();
            // Keeps only metadata entries with a non-empty custom Label. The query is deferred, so
            // Count() and the foreach each enumerate the dictionary values.
            IEnumerable<AppCustomMetadata> appsWithCustomizedLabels = this.MainActivity.AppService
                .GetAppsCustomMetadata().AppCustomMetadataDictionary.Values.Where(t =>
                    !String.IsNullOrEmpty(t.Label));
            if (appsWithCustomizedLabels.Count() > 0)
            {
                foreach (AppCustomMetadata appWithCustomizedLabel in appsWithCustomizedLabels)
                {
                    var label = String.IsNullOrEmpty(appWithCustomizedLabel.Label)
                        ? appWithCustomizedLabel.LauncherActivityInfo!.Label
                        : appWithCustomizedLabel.Label;
                    // Builds a temporary desktop App from the metadata only to feed the preview
                    // row; it carries the package, name, resolved label and activity info.
                    App? desktopApp = new App
                    {
                        PackageName = appWithCustomizedLabel.PackageName,
                        AppType = AppType.DesktopApp,
                        Name = appWithCustomizedLabel.Name,
                        Label = label,
                        LauncherActivityInfo = appWithCustomizedLabel.LauncherActivityInfo,
                    };
                    PreviewAppControl? previewAppControl = new PreviewAppControl(this.MainActivity);

                    previewAppControl.Initialize(desktopApp, true);
                    this.appLabelCustomizationsListLayout.AddView(previewAppControl);

                    // Each checkbox toggle adjusts customLabelAppCheckedCount through this
                    // handler.
                    previewAppControl.CheckBoxCheckedStateChanged +=
                        this.AppLabelCustomizationControl_CheckBoxCheckedStateChanged;
                }
            }

            // Visibility is decided from the metadata again, not from the rows just added.
            this.UpdateCustomizedLabelOfAppControlVisibility();
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    ///     Updates the visibility status of customized labels.
    /// </summary>
    private void UpdateCustomizedLabelOfAppControlVisibility()
    {
        // If any metadata entry has a non-empty Label, the header and list are shown and the
        // not-found message is hidden. Otherwise the reverse applies, for example after a reset
        // removes the last custom label.
        if (this.MainActivity.AppService.GetAppsCustomMetadata().AppCustomMetadataDictionary.Values.Any(t =>
                !String.IsNullOrEmpty(t.Label)))
        {
            this.customizedLabelsAppManageHeaderLayout!.Visibility = ViewStates.Visible;
            this.customizedLabelsAppNotFoundMessageTextView!.Visibility = ViewStates.Gone;
            this.appLabelCustomizationsListLayout!.Visibility = ViewStates.Visible;
        }
        else
        {
            this.customizedLabelsAppManageHeaderLayout!.Visibility = ViewStates.Gone;
            this.customizedLabelsAppNotFoundMessageTextView!.Visibility = ViewStates.Visible;
            this.appLabelCustomizationsListLayout!.Visibility = ViewStates.Gone;
        }
    }

    /// <summary>
    ///     Initializes the list of app withs customized icon packs
    /// </summary>
    private void InitializeAppWithCustomizedIconPacksList()
    {
        try
        {
            this.appIconPacksCustomizationsExpandableControl =
                this.FindViewById<ExpandableControl>(Resource.Id.app_icon_packs_customizations_expandable_control)!;

            this.unSelectAllIconPacksAppsButton = FindViewById<CustomFontTextView>(Resource.Id.button_unselect_all_icon_packs)!;
            this.unSelectAllIconPacksAppsButton.Tag = ButtonId_unselectAllCustomIconPackedApps;
            BaseUtilities.ConfigureAsyncButtonHandlers(this.unSelectAllIconPacksAppsButton, OnButtonClicked);

            this.selectAllIconPacksAppsButton = FindViewById<CustomFontTextView>(Resource.Id.button_select_all_icon_packs)!;
            this.selectAllIconPacksAppsButton.Tag = ButtonId_selectAllCustomIconPackedApps;
            BaseUtilities.ConfigureAsyncButtonHandlers(this.selectAllIconPacksAppsButton, OnButtonClicked);

            this.iconPacksResetAllButton = FindViewById<IconizedButton>(Resource.Id.reset_all_icon_packs_button)!;
            this.customIconPackAppCheckedCount = 0;
            this.iconPacksResetAllButton.Enabled = false;
            this.iconPacksResetAllButton.Tag = ButtonId_resetSelectedCustomIconPackedApps;
            BaseUtilities.ConfigureAsyncButtonHandlers(this.iconPacksResetAllButton, OnButtonClicked);


            this.appIconPackCustomizationsListLayout!.RemoveAllViews();
            // Selects apps by a non-empty IconPackPackageName, so these entries may have no custom
            // label.
            IEnumerable<AppCustomMetadata> appsWithCustomizedIconPacks = this.MainActivity.AppService
                .GetAppsCustomMetadata().AppCustomMetadataDictionary.Values.Where(t =>
                    !String.IsNullOrEmpty(t.IconPackPackageName));
            if (appsWithCustomizedIconPacks.Count() > 0)
            {
                foreach (AppCustomMetadata appWithCustomizedLabel in appsWithCustomizedIconPacks)
                {
                    // For an app that has an icon pack but no custom label, the row shows the
                    // launcher activity's own label. When a custom label exists, it is shown
                    // instead.
                    var label = String.IsNullOrEmpty(appWithCustomizedLabel.Label)
                        ? appWithCustomizedLabel.LauncherActivityInfo!.Label
                        : appWithCustomizedLabel.Label;
                    App? desktopApp = new App
                    {
                        PackageName = appWithCustomizedLabel.PackageName,
                        AppType = AppType.DesktopApp,
                        Name = appWithCustomizedLabel.Name,
                        Label = label,
                        LauncherActivityInfo = appWithCustomizedLabel.LauncherActivityInfo,
                    };
                    PreviewAppControl? previewAppControl = new PreviewAppControl(this.MainActivity);

                    previewAppControl.Initialize(desktopApp, true);
                    this.appIconPackCustomizationsListLayout.AddView(previewAppControl);

                    // Checkbox toggles here feed customIconPackAppCheckedCount instead of the
                    // label counter.
                    previewAppControl.CheckBoxCheckedStateChanged +=
                        this.AppIconCustomizationControl_CheckBoxCheckedStateChanged;
                }
            }
            
            this.UpdateCustomizedIconPacksOfAppControlVisibility();
        }
        catch
        {
            // ignored
        }
    }

    void AppLabelCustomizationControl_CheckBoxCheckedStateChanged(Object? sender,
        CompoundButton.CheckedChangeEventArgs e)
    {
        // Adds one per check and subtracts one per uncheck. For example, checking two rows gives
        // 2, unchecking one gives 1 (button still enabled), and unchecking the other gives 0,
        // which disables the button.
        this.customLabelAppCheckedCount += e.IsChecked ? 1 : -1;
        this.labelResetAllButton!.Enabled = this.customLabelAppCheckedCount > 0;
    }

    void AppIconCustomizationControl_CheckBoxCheckedStateChanged(Object? sender,
        CompoundButton.CheckedChangeEventArgs e)
    {
        // Same counting as the label list, applied to the icon-pack reset button.
        this.customIconPackAppCheckedCount += e.IsChecked ? 1 : -1;
        this.iconPacksResetAllButton!.Enabled = this.customIconPackAppCheckedCount > 0;
    }

    /// <summary>
    ///     Updates the visibility status of customized icon packs.
    /// </summary>
    private void UpdateCustomizedIconPacksOfAppControlVisibility()
    {
        if (this.MainActivity.AppService.GetAppsCustomMetadata().AppCustomMetadataDictionary.Values.Any(t =>
                !String.IsNullOrEmpty(t.IconPackPackageName)))
        {
            this.customizedIconPacksAppManageHeaderLayout!.Visibility = ViewStates.Visible;
            this.customizedIconPacksAppNotFoundMessageTextView!.Visibility = ViewStates.Gone;
            this.appIconPackCustomizationsListLayout!.Visibility = ViewStates.Visible;
        }
        else
        {
            this.customizedIconPacksAppManageHeaderLayout!.Visibility = ViewStates.Gone;
            this.customizedIconPacksAppNotFoundMessageTextView!.Visibility = ViewStates.Visible;
            this.appIconPackCustomizationsListLayout!.Visibility = ViewStates.Gone;
        }
    }

    /// <summary>
    /// Parameterless wrapper so the confirmation dialog can call the shared reset with iconPack
    /// false.
    /// </summary>
    void ResetLabelCustomizationHandler()
    {
        this.ResetCustomizationHandler(false);
    }

    /// <summary>
    /// Parameterless wrapper for the confirmation dialog that resets the icon-pack list.
    /// </summary>
    void ResetIconPackCustomizationHandler()
    {
        this.ResetCustomizationHandler(true);
    }

    /// <summary>
    /// Removes every checked row of one list. It collects the checked controls, then for each one
    /// detaches the checkbox handler, removes its customization through AppService, removes the
    /// view and disposes it. Afterwards it updates the section visibility.
    /// </summary>
    void ResetCustomizationHandler(Boolean iconPack)
    {
        if (iconPack)
        {
            // Every checked row is about to be removed, so no checked rows remain and the count
            // goes back to zero.
            this.customIconPackAppCheckedCount = 0;
        }
        else
        {
            this.customLabelAppCheckedCount = 0;
        }

        // Looks up the same list layout by id that the matching field points to.
        LinearLayout? appCustomizationsListLayout = iconPack
            ? FindViewById<LinearLayout>(Resource.Id.app_icon_pack_customizations_list_layout)
            : FindViewById<LinearLayout>(Resource.Id.app_label_customizations_list_layout);
        Int32 childCount = appCustomizationsListLayout!.ChildCount;
        List<PreviewAppControl> checkedAppControlsToRemove = new List<PreviewAppControl>();
        // Checked rows are collected first and removed afterwards, so the layout is not changed
        // while it is being walked by index.
        for (int i = childCount - 1; i >= 0; i--)
        {
            PreviewAppControl? currentControl =
                (PreviewAppControl)appCustomizationsListLayout.GetChildAt(i)!;
            if (currentControl.Checked)
            {
                checkedAppControlsToRemove.Add(currentControl);
            }
        }

        checkedAppControlsToRemove.ForEach(t =>
        {
            if (iconPack)
            {
                // Detached before disposal so the disposed control no longer calls back into this
                // view.
                t.CheckBoxCheckedStateChanged -= AppIconCustomizationControl_CheckBoxCheckedStateChanged;
                this.MainActivity.AppService.RemoveIconPackToCustomMetadata(t);
            }
            else
            {
                t.CheckBoxCheckedStateChanged -= AppLabelCustomizationControl_CheckBoxCheckedStateChanged;
                this.MainActivity.AppService.RemoveLabelToCustomMetadata(t);
            }

            appCustomizationsListLayout.RemoveView(t);
            t.Dispose();
        });

        // An icon-pack reset marks both the app and icon-pack services for disposal and asks the
        // user to restart the launcher. A label reset only refreshes visibility.
        if (iconPack)
        {
            this.UpdateCustomizedIconPacksOfAppControlVisibility();
            this.MainActivity.AppServiceNeedsDisposingBeforeRestart = true;
            this.MainActivity.IconPackServiceNeedsDisposingBeforeRestart = true;
            BaseUtilities.ShowConfirmationDialogForRestartingLauncher(this.MainActivity,
                Resource.String.restart_launcher_message_for_personalize_app_ui);
        }
        else
        {
            this.UpdateCustomizedLabelOfAppControlVisibility();
        }
    }

    private async void OnButtonClicked(Object? sender, EventArgs e)
    {
        View? button = (sender as View)!;
        // The press effect is awaited before the action runs, then the Tag id set at
        // initialization picks the branch.
        await BaseUtilities.ShowPressEffectAsync(button);
        Int32 buttonId = (Int32)button.Tag!;

        switch (buttonId)
        {
            // Select-all and unselect-all share one loop that sets every row's Checked to true
            // only for select-all. Only unselect-all forces the counter to zero; after select-all
            // the counter reflects whatever the rows' checkbox events report.
            case ButtonId_unselectAllCustomLabeledApps or ButtonId_selectAllCustomLabeledApps:
            {
                LinearLayout? appLabelCustomizationsListLayout =
                    this.FindViewById<LinearLayout>(Resource.Id.app_label_customizations_list_layout);
                Int32 childCount = appLabelCustomizationsListLayout!.ChildCount;
                for (int i = 0; i < childCount; i++)
                {
                    ((PreviewAppControl)appLabelCustomizationsListLayout.GetChildAt(i)!)
                        .Checked = buttonId == ButtonId_selectAllCustomLabeledApps;
                }

                if (buttonId == ButtonId_unselectAllCustomLabeledApps)
                {
                    this.customLabelAppCheckedCount = 0;
                }
            }
                break;

            // Reset asks for confirmation first; ResetLabelCustomizationHandler runs only when the
            // user confirms, and no callback is passed for the other choice.
            case ButtonId_resetSelectedCustomLabeledApps:
            {
                Int32 messageId = Resource.String.reset_all_app;
                BaseUtilities.ShowDialogForConfirmation(this.MainActivity!,
                    ResetLabelCustomizationHandler, null,
                    Resource.String.title_alert_confirmation, messageId, 0, 0, "");
            }
                break;

            // Same select/unselect logic applied to the icon-pack list and its counter.
            case ButtonId_unselectAllCustomIconPackedApps or ButtonId_selectAllCustomIconPackedApps:
            {
                LinearLayout? appLabelCustomizationsListLayout =
                    this.FindViewById<LinearLayout>(Resource.Id.app_icon_pack_customizations_list_layout);
                Int32 childCount = appLabelCustomizationsListLayout!.ChildCount;
                for (int i = 0; i < childCount; i++)
                {
                    ((PreviewAppControl)appLabelCustomizationsListLayout.GetChildAt(i)!)
                        .Checked = buttonId == ButtonId_selectAllCustomIconPackedApps;
                }

                if (buttonId == ButtonId_unselectAllCustomIconPackedApps)
                {
                    this.customIconPackAppCheckedCount = 0;
                }
            }
                break;
            
            case ButtonId_resetSelectedCustomIconPackedApps:
            {
                Int32 messageId = Resource.String.reset_all_app_icon_pack;
                // This flag is set before the confirmation dialog appears, so it is set whether or
                // not the user confirms.
                this.MainActivity.AppServiceNeedsDisposingBeforeRestart = true;
                BaseUtilities.ShowDialogForConfirmation(this.MainActivity,
                    this.ResetIconPackCustomizationHandler, null,
                    Resource.String.title_alert_confirmation, messageId, 0, 0, "");
            }
                break;
        }
    }

    /// <summary>
    ///     Refresh the list of hidden apps
    /// </summary>
    private void RefreshHiddenAppListView()
    {
        try
        {
            List<App>? hiddenApps = this.MainActivity.AppService.GetAllHiddenApps();
            // The message depends on the list size. For example, zero hidden apps shows the
            // no-hidden-apps text, and one or more shows the general hidden-apps message.
            Int32 hiddenAppsMessageResource = hiddenApps.Count > 0
                ? Resource.String.hidden_apps_message
                : Resource.String.hidden_apps_message_no_hidden_apps;
            this.hiddenAppsMessageView!.Text = this.MainActivity!.GetString(hiddenAppsMessageResource);

            // A new adapter is attached before the old one is disposed, so the list view never
            // points at a disposed adapter.
            HiddenAppListAdapter? oldAdapter = hiddenAppListAdapter;
            this.hiddenAppListAdapter = new HiddenAppListAdapter(this.MainActivity,
                Resource.Layout.settings_hidden_app_list_view_cell,
                hiddenApps);
            this.hiddenAppsListView!.Adapter = this.hiddenAppListAdapter;
            oldAdapter?.Dispose();
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    ///     Action to do when a new app gets hidden
    /// </summary>
    private void AppService_HiddenAppsStatusChanged(Object? sender, EventArgs e)
    {
        try
        {
            // UI work is posted with RunOnUiThread because Android views may only be changed on
            // the UI thread.
            this.MainActivity.RunOnUiThread(() => { this.RefreshHiddenAppListView(); });
        }
        catch
        {
            // ignored
        }
    }

    private void OnShowAppsButtonCallBack()
    {
        // Runs after the security check passes; it swaps the reveal button for the message and the
        // list.
        this.showHiddenAppsButton!.Visibility = ViewStates.Gone;
        this.hiddenAppsMessageView!.Visibility = ViewStates.Visible;
        this.hiddenAppsListView!.Visibility = ViewStates.Visible;
    }

    /// <summary>
    ///     Register events
    /// </summary>
    /// <param name="register">If <c>true</c>, the events are registered, otherwise removed.</param>
    private void RegisterOrUnRegisterEvents(Boolean register)
    {
        // Both branches must name the same handlers so a later call with false undoes exactly what
        // true added. The cast to WinXIconPackService is needed to reach AppIconPackChanged.
        if (register)
        {
            // Unhiding and uninstalling both change the hidden-app set, so they share one refresh
            // handler.
            this.MainActivity.AppService.AppUnhiddenOnBackgroundThread += AppService_HiddenAppsStatusChanged;
            this.MainActivity.AppService.AppUninstalledBackgroundThread +=
                AppService_HiddenAppsStatusChanged;
            this.MainActivity.AppService.AppLabelChanged += AppService_AppLabelChanged;
            ((WinXIconPackService)this.MainActivity.IconPackService!).AppIconPackChanged +=
                IconPackService_AppIconPackChanged;
            this.MainActivity.LauncherSettings.ThemeColorChanged += LauncherSettings_ThemeColorChanged;
        }
        else
        {
            this.MainActivity.AppService.AppUnhiddenOnBackgroundThread -= AppService_HiddenAppsStatusChanged;
            this.MainActivity.AppService.AppUninstalledBackgroundThread -=
                AppService_HiddenAppsStatusChanged;
            this.MainActivity.AppService.AppLabelChanged -= AppService_AppLabelChanged;
            ((WinXIconPackService)this.MainActivity.IconPackService!).AppIconPackChanged -=
                IconPackService_AppIconPackChanged;
            this.MainActivity.LauncherSettings.ThemeColorChanged -= LauncherSettings_ThemeColorChanged;
        }
    }

    private void LauncherSettings_ThemeColorChanged(Object? sender, EventArgs e)
    {
        this.ChangeBackgroundColorForHeaderRows();
    }

    void AppService_AppLabelChanged(Object? sender, EventArgs e)
    {
        // Both lists are rebuilt because icon-pack rows also display the app label.
        this.InitializeAppWithCustomizedLabelsList();
        this.InitializeAppWithCustomizedIconPacksList();
    }

    void IconPackService_AppIconPackChanged(Object? sender, EventArgs e)
    {
        // An icon-pack change only affects the icon-pack list, so only that one is rebuilt.
        this.InitializeAppWithCustomizedIconPacksList();
    }

    private void EnableFingerprintProtectionSwitch_CheckedChange(Object? sender,
        CompoundButton.CheckedChangeEventArgs e)
    {
        Boolean newValue = this.enableFingerprintProtectionSwitch!.Checked;
        // Returns when the switch already matches the setting. This covers programmatic changes,
        // including the revert two lines below.
        if (this.LauncherSettings!.ProtectHiddenApps == newValue) return;

        // The switch is put back at once and the setting changes only in the callback after the
        // check passes. For example, with protection off, turning the switch on opens the dialog
        // and resets the switch to off; that reset re-enters this handler, which returns because
        // off matches the setting.
        this.MainActivity.FingerPrintService.ShowSecurityDialog(ToggleFingerprintProtectionCallBack);
        this.enableFingerprintProtectionSwitch.Checked = !newValue;
    }

    private void ToggleFingerprintProtectionCallBack()
    {
        // Toggles the stored setting rather than copying the switch state, which was already
        // reverted. UpdateControlsBasedOnLauncherSetting then moves the switch to the new value.
        this.LauncherSettings!.UpdateProtectHiddenAppsSetting(!this.LauncherSettings.ProtectHiddenApps);
        this.UpdateControlsBasedOnLauncherSetting();
    }

    /// <summary>
    ///     Update controls based on Launcher Settings
    /// </summary>
    private void UpdateControlsBasedOnLauncherSetting()
    {
        // With protection on, the list is Invisible, so it still takes up space, and the message
        // is Gone until the reveal callback runs. Without protection, the message and list are
        // shown directly and the reveal button is hidden.
        if (this.LauncherSettings!.ProtectHiddenApps)
        {
            this.enableFingerprintProtectionSwitch!.Checked = true;
            this.showHiddenAppsButton!.Visibility = ViewStates.Visible;
            this.hiddenAppsMessageView!.Visibility = ViewStates.Gone;
            this.hiddenAppsListView!.Visibility = ViewStates.Invisible;
        }
        else
        {
            this.enableFingerprintProtectionSwitch!.Checked = false;
            this.showHiddenAppsButton!.Visibility = ViewStates.Gone;
            this.hiddenAppsMessageView!.Visibility = ViewStates.Visible;
            this.hiddenAppsListView!.Visibility = ViewStates.Visible;
        }
    }

    public override void OnViewClosed()
    {
        // Events are unsubscribed before disposal so the services stop calling handlers on a
        // disposed view.
        this.RegisterOrUnRegisterEvents(false);
        this.Dispose();
    }

    protected override void Dispose(Boolean disposing)
    {
        if (disposing)
        {
            Log.Debug(TAG, "Disposing");

            // Remove button handlers
            BaseUtilities.RemoveButtonHandlers(this.unSelectAllLabeledAppsButton!, this.OnButtonClicked);
            // Detaches the same handlers attached in InitializeView and the two list builders.
            BaseUtilities.RemoveButtonHandlers(this.selectAllLabeledAppsButton!, this.OnButtonClicked);
            BaseUtilities.RemoveButtonHandlers(this.labelResetAllButton!, this.OnButtonClicked);
            BaseUtilities.RemoveButtonHandlers(this.unSelectAllIconPacksAppsButton!, this.OnButtonClicked);
            BaseUtilities.RemoveButtonHandlers(this.selectAllIconPacksAppsButton!, this.OnButtonClicked);
            BaseUtilities.RemoveButtonHandlers(this.iconPacksResetAllButton!, this.OnButtonClicked);
            this.enableFingerprintProtectionSwitch!.CheckedChange -=
                this.EnableFingerprintProtectionSwitch_CheckedChange;
            BaseUtilities.RemoveButtonHandlers(this.showHiddenAppsButton!, this.ShowHiddenAppsButton_Click);

            // Handles the label and icon-pack lists in turn, detaching each row's handler and
            // disposing the rows.
            this.RemoveCustomizationAppsHandlersOnDispose(true);
            this.RemoveCustomizationAppsHandlersOnDispose(false);

            // Dispose of the controls.
            this.unSelectAllLabeledAppsButton?.Dispose();
            this.selectAllLabeledAppsButton?.Dispose();
            this.unSelectAllIconPacksAppsButton?.Dispose();
            this.selectAllIconPacksAppsButton?.Dispose();
            this.labelResetAllButton?.Dispose();
            this.iconPacksResetAllButton?.Dispose();
            this.showHiddenAppsButton?.Dispose();
            this.enableFingerprintProtectionSwitch?.Dispose();
            
            // Dispose of reused views.
            this.hiddenAppsListView?.DisposeAndRemoveChildren();
            // The adapter is detached from the list view before the adapter itself is disposed.
            this.hiddenAppsListView!.Adapter = null;
            this.hiddenAppListAdapter?.Dispose();
            this.hiddenAppsListView?.Dispose();
            
            // Dispose the expandable controls.
            this.appLabelsCustomizationsExpandableControl?.Dispose();
            this.appIconPacksCustomizationsExpandableControl?.Dispose();

            Log.Debug(TAG, "Disposed");
        }

        // Call base class implementation.
        base.Dispose(disposing);
    }

    /// <summary>
    /// Walks from the last child to the first, because each pass removes the current child and
    /// would otherwise shift the indices still to be visited. For example, with three rows it
    /// removes index 2, then 1, then 0.
    /// </summary>
    private void RemoveCustomizationAppsHandlersOnDispose(Boolean iconPack)
    {
        LinearLayout? appCustomizationsListLayout = iconPack
            ? FindViewById<LinearLayout>(Resource.Id.app_icon_pack_customizations_list_layout)
            : FindViewById<LinearLayout>(Resource.Id.app_label_customizations_list_layout);
        Int32 childCount = appCustomizationsListLayout!.ChildCount;
        for (int i = childCount - 1; i >= 0; i--)
        {
            PreviewAppControl? currentControl =
                (PreviewAppControl)appCustomizationsListLayout.GetChildAt(i)!;

            // Picks the handler that matches the list being cleared, as registered by the
            // corresponding builder.
            currentControl.CheckBoxCheckedStateChanged -= iconPack
                ? this.AppIconCustomizationControl_CheckBoxCheckedStateChanged
                : this.AppLabelCustomizationControl_CheckBoxCheckedStateChanged;
            appCustomizationsListLayout.RemoveView(currentControl);
            currentControl.Dispose();
        }

        // After its rows are gone, the list layout itself is disposed.
        appCustomizationsListLayout.Dispose();
    }
}
