/*
 * Builds the body of the icon change dialog: the user either picks an installed icon pack for one
 * app or switches to choosing a custom image. Initialize must run after inflation; it caches the
 * app's stored pack and bitmap, finds the views, fills the pack radio list and starts a preview
 * fetch. Each pack click updates PickedIconPackPackageName, decides whether the owning dialog's OK
 * button may be used, and refetches the preview on a BackgroundWorker. Controls stay disabled
 * while a fetch runs. The dialog reads PickedIconPackPackageName and
 * IconBitmapForAppUsingNewIconPack when OK is pressed and disposes this control through OnDismiss.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class IconChangeControl : LinearLayout
    {
        // Attributes
        private IAppUniqueInfo appUniqueInfo;
        /// <summary>
        /// Source of the app label for the preview and passed to the icon pack service when a
        /// bitmap is fetched.
        /// </summary>
        private LauncherActivityInfo launcherActivityInfo;
        /// <summary>
        /// Owning dialog, used to enable or disable its OK button and to dismiss it; cleared on
        /// dispose.
        /// </summary>
        private IconChangeDialog iconChangeDialog;
        /// <summary>
        /// Pack and bitmap already stored for this app, or null when it has no custom metadata.
        /// They seed the initial selection, let DoWork skip a fetch, and protect the stored bitmap
        /// from being recycled.
        /// </summary>
        private string initialIconPackPackageName;
        private Bitmap initialIconPackBitmap;
        //Assets
        private RadioGroup iconPacksRadioGroup;
        /// <summary>
        /// Shows either the memory warning or the no-operational-pack warning, chosen in
        /// Initialize.
        /// </summary>
        private TextView warningTextView;
        private LinearLayout previewIconContainer;
        private RadioGroup iconChangeOptionsRadioGroup;
        /// <summary>
        /// Shown only while the icon pack option is checked; the image button is shown otherwise.
        /// </summary>
        private LinearLayout iconPackIconChangeConfigContainer;
        private ProgressBar iconPackListLoadingProgress;
        private IconizedSwitch showAppIconPreviewSwitch;
        private IList<IconPackApp> iconPackApps;
        /// <summary>
        /// Radio button whose package matches the pack picked when the list is built; stays null if
        /// no installed pack matches.
        /// </summary>
        private RadioButton selectedRadioButton;
        private RadioButton manualIconChangeRadioButton;
        private RadioButton iconPackIconChangeRadioButton;
        private IconizedButton selectAppIconFromImage;
        private IconizedButton iconPackSettingsButton;
        private IconizedButton appsCustomizationSettingsButton;
        private PreviewAppControl previewAppView;
        /// <summary>
        /// Set by Dispose and checked by the worker completion handler, which can run after the
        /// dialog has closed.
        /// </summary>
        private bool isDisposed;
        /// <summary>
        /// Combined with the idle state in ChangeActiveStateOfButtons: OK is enabled only when no
        /// fetch runs and this is true. Starts true, becomes false when no icon pack service is
        /// operational or the user re-picks the pack in use or the stored one.
        /// </summary>
        private bool isOKButtonAllowed = true;


        // Derived properties
        protected MainActivityBase mainActivity => MainActivityBase.MainActivityInstance;

        // New properties
        public string PickedIconPackPackageName { get; private set; }
        /// <summary>
        /// Bitmap from the last completed preview fetch, handed to the dialog's callback on OK. It
        /// stays null until a fetch succeeds and is reset whenever a different pack is clicked.
        /// </summary>
        public Bitmap IconBitmapForAppUsingNewIconPack { get; private set; }

        // Public methods
        public IconChangeControl(Context context) : base(context)
        {
            // Each layout-facing constructor only inflates; views are looked up later in
            // Initialize, which callers must invoke.
            DrawViews();
        }

        public IconChangeControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews();
        }

        public IconChangeControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews();
        }

        /// <summary>
        /// Used by the Android runtime to wrap an existing Java object; it neither inflates nor
        /// initializes.
        /// </summary>
        protected IconChangeControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Private methods
        private void DrawViews()
        {
            var layoutInflater = (LayoutInflater)mainActivity.GetSystemService(Context.LayoutInflaterService);
            // Inflates the control's layout with this control as its parent.
            layoutInflater.Inflate(Resource.Layout.IconChangeControl, this);
        }

        /// <summary>
        /// Order matters here: the progress bar and both option radio buttons must be found before
        /// RefreshIconPacksRadioButtonsView and FetchBitmapDetailsInBackground. That is because the
        /// fetch shows the progress bar and ChangeActiveStateOfButtons toggles those buttons.
        /// </summary>
        public void Initialize(IAppUniqueInfo appUniqueInfo, LauncherActivityInfo launcherActivityInfo, IconChangeDialog iconChangeDialog)
        {
            this.appUniqueInfo = appUniqueInfo;
            this.launcherActivityInfo = launcherActivityInfo;
            this.iconChangeDialog = iconChangeDialog;

            // A null lookup leaves both initial values null, so the pack in use becomes the
            // starting pick.
            var storedAppCustomMetadata = mainActivity.AppService.GetAppsCustomMetadata().GetAppCustomMetadata(this.appUniqueInfo);
            this.initialIconPackPackageName = storedAppCustomMetadata?.IconPackPackageName;
            this.initialIconPackBitmap = storedAppCustomMetadata?.IconBitmap;
            this.iconPacksRadioGroup = FindViewById<RadioGroup>(Resource.Id.iconPacksRadioGroup);
            this.warningTextView = FindViewById<TextView>(Resource.Id.warningTextView);
            this.previewIconContainer = FindViewById<LinearLayout>(Resource.Id.previewIconContainer);
            // Legacy mode gives square corners (radius 0); otherwise the device's narrow radius is
            // used.
            int defaultRoundCornersRadius = mainActivity.LauncherSettings.IsLegacyWindows10Mode == true ? 0 : mainActivity.DeviceConstants.NarrowRadius;
            this.previewIconContainer.SetRoundedViewColorAndRadius(ThemeUtilities.WindowColorGradient2, defaultRoundCornersRadius, ThemeUtilities.OutlineColor1);
            this.iconChangeOptionsRadioGroup = FindViewById<RadioGroup>(Resource.Id.iconChangeOptionsRadioGroup);
            this.selectAppIconFromImage = FindViewById<IconizedButton>(Resource.Id.selectAppIconFromImage);
            this.iconPackSettingsButton = FindViewById<IconizedButton>(Resource.Id.iconPackSettingsButton);
            this.iconPackSettingsButton.ConfigureAsyncButtonHandlers(IconPackSettingsButton_Click);

            // Without an operational icon pack service the option group is hidden, a button to its
            // settings is shown, and OK is blocked for the rest of this control's life unless a
            // pack click re-allows it.
            if (mainActivity.IconPackService.IsOperational)
            {
                this.warningTextView.Text = mainActivity.GetString(Resource.String.iconChangeControl_memoryWarningText);
                this.iconPackSettingsButton.Visibility = ViewStates.Gone;
                this.iconChangeOptionsRadioGroup.Visibility = ViewStates.Visible;
            }
            else
            {
                this.warningTextView.Text = mainActivity.GetString(Resource.String.iconChangeControl_noIconpackOperationalWarningText);
                this.iconPackSettingsButton.Visibility = ViewStates.Visible;
                this.iconChangeOptionsRadioGroup.Visibility = ViewStates.Gone;
                this.isOKButtonAllowed = false;
                this.iconChangeDialog.DisableOKButton();
            }

            InitializeTopRadioButtons();

            this.iconPackListLoadingProgress = FindViewById<ProgressBar>(Resource.Id.iconPackListLoadingProgress);
            this.showAppIconPreviewSwitch = FindViewById<IconizedSwitch>(Resource.Id.showAppIconPreviewSwitch);
            this.showAppIconPreviewSwitch.CheckedChange += ShowAppIconPreviewSwitch_CheckedChange;
            // Assigning Checked after subscribing means a change from the layout's default state
            // goes through the handler, which stores the setting and shows or refetches the
            // preview.
            this.showAppIconPreviewSwitch.Checked = mainActivity.LauncherSettings.ShowAppIconPreview;

            this.appsCustomizationSettingsButton = FindViewById<IconizedButton>(Resource.Id.appsCustomizationSettingsButton);
            this.appsCustomizationSettingsButton.ConfigureAsyncButtonHandlers(AppsCustomizationSettingsButton_Click);

            RefreshIconPacksRadioButtonsView();
            RegisterOrUnRegisterEvents(true);
            // Starts the first preview for the pack chosen by RefreshIconPacksRadioButtonsView.
            FetchBitmapDetailsInBackground();
        }

        /// <summary>
        /// Persists the switch to launcher settings first, because FetchBitmapDetailsInBackground
        /// reads the stored setting, not the switch, to decide whether to run.
        /// </summary>
        private void ShowAppIconPreviewSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            mainActivity.LauncherSettings.UpdateShowAppIconPreviewSetting(this.showAppIconPreviewSwitch.Checked);
            if (this.showAppIconPreviewSwitch.Checked == false)
            {
                this.previewIconContainer.Visibility = ViewStates.Gone;
                return;
            }

            FetchBitmapDetailsInBackground();
        }

        /// <summary>
        /// Both settings buttons close this dialog before opening the Personalize window on their
        /// own sub-view.
        /// </summary>
        private void AppsCustomizationSettingsButton_Click(object sender, EventArgs e)
        {
            this.iconChangeDialog.Dismiss();
            mainActivity.WindowsManagerBase.CreateNewWindowAsync("Personalize", "Personalize", DesktopAffiliation.None, (int)WindowDisplaySubView.PersonalizeMenuView);
        }

        private void IconPackSettingsButton_Click(object sender, EventArgs e)
        {
            this.iconChangeDialog.Dismiss();
            mainActivity.WindowsManagerBase.CreateNewWindowAsync("Personalize", "Personalize", DesktopAffiliation.None, (int)WindowDisplaySubView.IconPackSettingsMenuView);
        }

        /// <summary>
        /// The icon pack option starts checked, and calling the click handler with null senders
        /// applies its visibility rules before any handler is attached.
        /// </summary>
        private void InitializeTopRadioButtons()
        {
            this.manualIconChangeRadioButton = FindViewById<RadioButton>(Resource.Id.manualIconChangeRadioButton);
            this.iconPackIconChangeRadioButton = FindViewById<RadioButton>(Resource.Id.iconPackIconChangeRadioButton);
            this.manualIconChangeRadioButton.SetTextColor(ThemeUtilities.MyTextColor);
            this.iconPackIconChangeRadioButton.SetTextColor(ThemeUtilities.MyTextColor);
            this.iconPackIconChangeConfigContainer = FindViewById<LinearLayout>(Resource.Id.iconPackIconChangeConfigContainer);

            this.iconPackIconChangeRadioButton.Checked = true;
            OnIconChangeRadioButtonClick(null, null);

            this.iconPackIconChangeRadioButton.ConfigureAsyncButtonHandlers(OnIconChangeRadioButtonClick);
            this.manualIconChangeRadioButton.ConfigureAsyncButtonHandlers(OnIconChangeRadioButtonClick);

            this.selectAppIconFromImage = FindViewById<IconizedButton>(Resource.Id.selectAppIconFromImage);
            this.selectAppIconFromImage.ConfigureAsyncButtonHandlers(SelectAppIconFromImage_Click);
        }

        /// <summary>
        /// The app is recorded on the icon pack service before image selection starts with the
        /// custom image request code.
        /// </summary>
        private void SelectAppIconFromImage_Click(object sender, EventArgs e)
        {
            mainActivity.IconPackService.CurrentAppUniqueInfoForIconChange = appUniqueInfo;
            mainActivity.WinXWallpaperService.SelectImage((int)RequestCode.AppIconChangeFromCustomImage);
        }

        /// <summary>
        /// Sender is null only for the direct call during initialization; a real click checks the
        /// clicked button explicitly. If neither option is checked, visibilities are left
        /// unchanged.
        /// </summary>
        private void OnIconChangeRadioButtonClick(object sender, EventArgs e)
        {
            if (sender != null)
            {
                ((RadioButton)sender).Checked = true;
            }

            if (iconPackIconChangeRadioButton.Checked == true)
            {
                this.iconPackIconChangeConfigContainer.Visibility = ViewStates.Visible;
                this.selectAppIconFromImage.Visibility = ViewStates.Gone;
            }

            if (manualIconChangeRadioButton.Checked == true)
            {
                this.selectAppIconFromImage.Visibility = ViewStates.Visible;
                this.iconPackIconChangeConfigContainer.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Rebuilds the pack list from scratch and picks the pack to select. Example: with no
        /// stored pack for the app, and "B" in use, the pick becomes "B", B's button is checked and
        /// also tinted as in use. With stored pack "A", A is checked and B is only tinted.
        /// </summary>
        private void RefreshIconPacksRadioButtonsView()
        {
            this.iconPackApps = mainActivity.IconPackService.LoadInstalledIconPacks();
            // Clears earlier buttons so the list never holds duplicates and
            // ChangeActiveStateOfButtons sees only pack radio buttons.
            this.iconPacksRadioGroup.RemoveAllViews();
            this.PickedIconPackPackageName = this.initialIconPackPackageName;
            if (string.IsNullOrEmpty(this.PickedIconPackPackageName))
            {
                this.PickedIconPackPackageName = mainActivity.IconPackService.IconPackPackageNameInUse;
            }
            RadioButton iconPackRadioButtonInUse = null;
            foreach (var iconPackApp in this.iconPackApps)
            {
                var radioButtonWithIconPack = CreateRadioButtonAndAddToRadioGroup(iconPackApp);
                if (iconPackApp.PackageName == this.PickedIconPackPackageName)
                {
                    this.selectedRadioButton = radioButtonWithIconPack;
                }
                if (iconPackApp.PackageName == mainActivity.IconPackService.IconPackPackageNameInUse)
                {
                    iconPackRadioButtonInUse = radioButtonWithIconPack;
                }
            }
            if (this.selectedRadioButton != null)
            {
                this.selectedRadioButton.Checked = true;
            }
            if (iconPackRadioButtonInUse != null)
            {
                iconPackRadioButtonInUse.SetBackgroundColor(ThemeUtilities.WindowColorGradient2);
            }
        }

        /// <summary>
        /// The package name is kept in Tag, which IconPackRadioButton_Click reads back to know
        /// which pack was chosen.
        /// </summary>
        private RadioButton CreateRadioButtonAndAddToRadioGroup(IconPackApp iconPackApp)
        {
            var iconButton = new RadioButton(mainActivity)
            {
                Text = iconPackApp.Label,
                LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent),
                Tag = iconPackApp.PackageName,
                TextAlignment = TextAlignment.ViewStart
            };

            iconButton.SetTextColor(ThemeUtilities.MyTextColor);
            var drawable = iconPackApp.Icon;
            if (drawable != null)
            {
                int appSize = mainActivity.DeviceConstants.AppSize;
                // Bounds must be set before SetCompoundDrawablesRelative, which draws the drawable
                // at its existing bounds; this sizes the pack icon to one app icon square.
                drawable.SetBounds(0, 0, appSize, appSize);

                iconButton.SetCompoundDrawablesRelative(drawable, null, null, null);

                iconButton.CompoundDrawablePadding = mainActivity.DeviceConstants.TinyMargin;
            }
            var smallPadding = mainActivity.DeviceConstants.TinyMargin;
            iconButton.SetPaddingRelative(0, smallPadding, 0, smallPadding);
            iconButton.ConfigureAsyncButtonHandlers(IconPackRadioButton_Click);
            iconPacksRadioGroup.AddView(iconButton);
            return iconButton;
        }

        /// <summary>
        /// Decides whether OK may be used. Example: stored pack "A", pack in use "B". Clicking "C"
        /// drops the old preview bitmap and allows OK. Clicking "A" or "B" blocks OK, since
        /// applying it would change nothing.
        /// </summary>
        private void IconPackRadioButton_Click(object sender, EventArgs e)
        {
            RadioButton clickedRadioButton = (RadioButton)sender;
            clickedRadioButton.Checked = true;
            this.PickedIconPackPackageName = (string)clickedRadioButton.Tag;

            if (this.PickedIconPackPackageName != mainActivity.IconPackService.IconPackPackageNameInUse && this.PickedIconPackPackageName != this.initialIconPackPackageName)
            {
                //Invalidate the older bitmap instance as a new one needs to be fetched
                if (IconBitmapForAppUsingNewIconPack != this.initialIconPackBitmap)
                {
                    IconBitmapForAppUsingNewIconPack?.Recycle();
                }
                IconBitmapForAppUsingNewIconPack = null;

                //select another icon pack
                this.isOKButtonAllowed = true;
                iconChangeDialog.EnableOKButton();
            }
            else
            {
                //select the same icon pack
                this.isOKButtonAllowed = false;
                iconChangeDialog.DisableOKButton();
            }

            // The enable/disable here is overridden at once by ChangeActiveStateOfButtons(false)
            // and settled again when the fetch completes.
            FetchBitmapDetailsInBackground();
        }

        /// <summary>
        /// Public so callers outside the control can force a refresh. It does nothing while the
        /// preview setting is off, leaving the previous bitmap and the OK button state as they
        /// were.
        /// </summary>
        public void FetchBitmapDetailsInBackground()
        {
            if (mainActivity.LauncherSettings.ShowAppIconPreview == false)
            {
                return;
            }

            this.iconPackListLoadingProgress.Visibility = ViewStates.Visible;
            this.previewIconContainer.Visibility = ViewStates.Gone;
            // Old preview views are removed and the container hidden until the completion handler
            // shows the new result or an error text.
            this.previewIconContainer.RemoveAllViews();

            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += BackgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
            ChangeActiveStateOfButtons(false);
            // The picked package name is passed as the worker argument, so DoWork uses the value
            // current at start even if the user's pick changes later.
            backgroundWorker.RunWorkerAsync(this.PickedIconPackPackageName);
        }

        /// <summary>
        /// Runs on a background thread. The stored bitmap is reused when the requested pack is the
        /// stored one, which avoids asking the icon pack service again. A null result is handled by
        /// the completion handler.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string packageNameToFetchIconPackPackageName = (string)e.Argument;
            if (packageNameToFetchIconPackPackageName == initialIconPackPackageName && this.initialIconPackBitmap != null)
            {
                e.Result = this.initialIconPackBitmap;
                return;
            }

            var iconBitmap = mainActivity.IconPackService.FetchBitmapFromIconPack(packageNameToFetchIconPackPackageName, appUniqueInfo, launcherActivityInfo);
            e.Result = iconBitmap;
        }

        /// <summary>
        /// The isDisposed check stops work on views already torn down when the dialog closed during
        /// a fetch.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (this.isDisposed == true)
                {
                    return;
                }

                this.iconPackListLoadingProgress.Visibility = ViewStates.Gone;

                // The toast is shown first. Reading e.Result after a worker error or cancellation
                // throws, so such a run ends in the catch.
                if (e.Cancelled == true || e.Error != null)
                {
                    mainActivity.ShowToast(Resource.String.errorMessage_actionFailed);
                }

                if (e.Result != null)
                {
                    // A non-null result is always a Bitmap, since DoWork stores only bitmaps.
                    SetIconBitmapAndSetPreviewFromNewBitmap((Bitmap)e.Result);
                }
                else
                {
                    //Show Error message
                    var errorTextView = new TextView(mainActivity) { Text = mainActivity.GetString(Resource.String.iconChangeControl_errorFetchingBitmap) };
                    var defaultMargin = mainActivity.DeviceConstants.ControlMargin;
                    errorTextView.SetPaddingRelative(defaultMargin, defaultMargin, defaultMargin, defaultMargin);
                    errorTextView.Gravity = GravityFlags.Center;
                    this.previewIconContainer.AddView(errorTextView);
                }
            }
            catch
            {
                // After this return the finally block still runs, so the container is shown and
                // the buttons are re-enabled even after a failed fetch.
                return;
            }
            finally
            {
                if (this.isDisposed == false)
                {
                    this.previewIconContainer.Visibility = ViewStates.Visible;
                    ChangeActiveStateOfButtons(true);
                }
            }
        }

        /// <summary>
        /// The new bitmap becomes the one handed to the dialog on OK. The previous preview control
        /// is disposed before its replacement is built from the app's package, name and label.
        /// </summary>
        private void SetIconBitmapAndSetPreviewFromNewBitmap(Bitmap bitmap)
        {
            this.previewIconContainer.RemoveAllViews();
            IconBitmapForAppUsingNewIconPack = bitmap;
            this.previewAppView?.Dispose();

            this.previewAppView = new PreviewAppControl(mainActivity);
            var app = new App
            {
                PackageName = this.appUniqueInfo.PackageName,
                Name = this.appUniqueInfo.Name,
                AppType = AppType.App,
                Label = this.launcherActivityInfo.Label
            };
            previewAppView.Initialize(app, this.IconBitmapForAppUsingNewIconPack, false);
            this.previewIconContainer.AddView(previewAppView);
        }

        /// <summary>
        /// Disables every pack radio button and both option buttons while a fetch runs, so the pick
        /// cannot change under it. OK is re-enabled only when leaving that state and
        /// isOKButtonAllowed is true.
        /// </summary>
        private void ChangeActiveStateOfButtons(bool enabled)
        {
            int childCount = this.iconPacksRadioGroup.ChildCount;
            for (int x = 0; x < childCount; x++)
            {
                // The cast relies on RefreshIconPacksRadioButtonsView having filled the group only
                // with pack radio buttons.
                RadioButton button = (RadioButton)this.iconPacksRadioGroup.GetChildAt(x);
                button.Enabled = enabled;
            }
            this.manualIconChangeRadioButton.Enabled = enabled;
            this.iconPackIconChangeRadioButton.Enabled = enabled;

            if (enabled == true && this.isOKButtonAllowed == true)
            {
                iconChangeDialog.EnableOKButton();
            }
            else
            {
                iconChangeDialog.DisableOKButton();
            }
        }

        private void RegisterOrUnRegisterEvents(bool register)
        {
        }

        /// <summary>
        /// Called by the dialog when its view is destroyed; disposal unhooks handlers and marks the
        /// control disposed for any pending fetch.
        /// </summary>
        public void OnDismiss()
        {
            this.Dispose();
        }

        private void RemoveIconPackRadioButtonsEventHandlers()
        {
            int childCount = this.iconPacksRadioGroup.ChildCount;
            for (int x = 0; x < childCount; x++)
            {
                var childView = this.iconPacksRadioGroup.GetChildAt(x);
                childView.RemoveButtonHandlers(IconPackRadioButton_Click);
            }
        }

        /// <summary>
        /// Guarded so repeated calls do nothing. Handlers are removed before the views they are
        /// attached to are disposed, and isDisposed is set even on the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (isDisposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                RegisterOrUnRegisterEvents(false);
                this.iconChangeDialog = null;
                this.iconPackSettingsButton.RemoveButtonHandlers(IconPackSettingsButton_Click);
                this.showAppIconPreviewSwitch.CheckedChange -= ShowAppIconPreviewSwitch_CheckedChange;
                this.appsCustomizationSettingsButton.RemoveButtonHandlers(AppsCustomizationSettingsButton_Click);
                this.iconPackIconChangeRadioButton.RemoveButtonHandlers(OnIconChangeRadioButtonClick);
                this.manualIconChangeRadioButton.RemoveButtonHandlers(OnIconChangeRadioButtonClick);
                this.selectAppIconFromImage.RemoveButtonHandlers(SelectAppIconFromImage_Click);
                RemoveIconPackRadioButtonsEventHandlers();

                this.iconPackSettingsButton?.Dispose();
                this.showAppIconPreviewSwitch?.Dispose();
                this.appsCustomizationSettingsButton?.Dispose();
                this.selectAppIconFromImage?.Dispose();
                this.previewAppView?.Dispose();
                this.previewIconContainer?.Dispose();
            }

            isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
