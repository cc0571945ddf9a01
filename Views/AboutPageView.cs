/*
 * Builds the About panel: Initialize looks up its controls, gives the link-style buttons the
 * hyperlink colour, attaches an async click handler to each button, and fills in a feedback line
 * (launcher version, device size and culture) and a device line (SDK level and stored identifier).
 * Each click handler awaits a press effect and then opens a browser page, the system share sheet,
 * a help window or the uninstall routine; a Ctrl+H event from the keyboard service reaches the
 * same help path. The panel has no recurring work, and Dispose detaches the handlers and the
 * keyboard subscription before disposing the child controls.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Microsoft.Identity.Client;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class AboutPageView : DynamicViewLayoutBase
    {
        /// <summary>
        /// Log tag made from a fixed prefix plus the class name, used by every log call in this
        /// class.
        /// </summary>
        private static readonly string TAG = string.Concat("TalmeRexWinX_", typeof(AboutPageView).Name);

        /// <summary>
        /// Button controls resolved in Initialize and kept so Dispose can remove the same handler
        /// delegates that were attached.
        /// </summary>
        private KeyboardSettingControl reviewButton;
        private KeyboardSettingControl shareLauncherButton;
        private KeyboardSettingControl helpButton;
        private KeyboardSettingControl redditButton;
        /// <summary>
        /// Only shows the device line as its description and has no click handler; it is kept so
        /// Dispose can release it.
        /// </summary>
        private KeyboardSettingControl deviceIdentifierTextView;
        private KeyboardSettingControl facebookButton;
        private KeyboardSettingControl uninstallLauncherButton;

        public AboutPageView(Context context) : base(context)
        {
        }

        public AboutPageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AboutPageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// Used by the Xamarin.Android runtime to wrap an existing Java object; the ownership value
        /// tells the binding who owns the JNI handle.
        /// </summary>
        protected AboutPageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The interval is zero, and RecurringPopulationWorkAsync below does nothing and returns
        /// false.
        /// </summary>
        protected override int RecurringIntervalInMilliSeconds => 0;

        protected override void Initialize()
        {
            Log.Info(TAG, "Inside Initialize");
            // Base initialization runs before any lookup below, since every lookup goes through
            // FindViewById or MainActivityBase.
            base.Initialize();
            this.reviewButton = this.FindViewById<KeyboardSettingControl>(Resource.Id.aboutPageView_reviewApp);
            this.reviewButton.TextColor = base.MainActivityBase.DeviceConstants.HyperLinkColor;
            this.reviewButton.ConfigureAsyncButtonHandlers(this.OnReviewButtonClick);
            // Version tag of code version, device size and culture name; for example, values 120,
            // Large and en-US give "120:Large (en-US)", which is then placed into the localized
            // feedback format string.
            String launcherVersion = String.Format("{0}:{1} ({2})", this.MainActivityBase.GetLauncherCodeVersion(), this.MainActivityBase.DeviceConstants.DeviceSize, this.MainActivityBase.CurrentCulture.Name);
            String weAppreciateYourFeedback = String.Format(this.MainActivityBase.GetString(Resource.String.WeAppreciateYourFeedback), launcherVersion);
            FindViewById<TextView>(Resource.Id.aboutPageView_weAppreciateYourFeedbackTextView).Text = weAppreciateYourFeedback;
            this.deviceIdentifierTextView = FindViewById<KeyboardSettingControl>(Resource.Id.aboutPageViewDeviceIdentifier);
            // The device line joins the numeric SDK level and the stored identifier with a dash;
            // for example, SDK 30 and identifier abc give "30-abc", which is inserted into the
            // localized device-id format.
            this.deviceIdentifierTextView.Description = String.Format(this.MainActivityBase.GetString(Resource.String.deviceInfo_deviceIdNumberIs), String.Format("{0}-{1}", (int)Android.OS.Build.VERSION.SdkInt, this.MainActivityBase.LocalStorageService.GetDeviceIdentifer()));
            this.shareLauncherButton = FindViewById<KeyboardSettingControl>(Resource.Id.aboutPageView_shareLauncher);
            this.shareLauncherButton.ConfigureAsyncButtonHandlers(this.OnShareButtonClick);
            this.helpButton = FindViewById<KeyboardSettingControl>(Resource.Id.aboutPageView_help);
            this.helpButton.ConfigureAsyncButtonHandlers(this.OnHelpButtonClickAsync);
            this.uninstallLauncherButton = FindViewById<KeyboardSettingControl>(Resource.Id.aboutPageView_uninstallLauncher);
            this.uninstallLauncherButton.ConfigureAsyncButtonHandlers(this.OnUninstallLauncherButtonClickAsync);
            // Lets Ctrl+H open help while this panel exists; Dispose removes the same handler so
            // the shared keyboard service stops holding a reference to this view.
            this.MainActivityBase.KeyboardService.CtrlHClicked += this.KeyboardService_CtrlHClicked; ;
            this.InitializeExternalLinks();
        }

        private void InitializeExternalLinks()
        {
            this.redditButton = FindViewById<KeyboardSettingControl>(Resource.Id.aboutPageView_redditButton);
            this.facebookButton = FindViewById<KeyboardSettingControl>(Resource.Id.aboutPageView_facebookButton);
            // The chained assignment gives both external-link buttons the same hyperlink colour as
            // the review button.
            this.redditButton.TextColor = this.facebookButton.TextColor = base.MainActivityBase.DeviceConstants.HyperLinkColor;
            this.redditButton.ConfigureAsyncButtonHandlers(this.OnRedditButtonClick);
            this.facebookButton.ConfigureAsyncButtonHandlers(this.OnFacebookButtonClick);
        }

        /// <summary>
        /// Awaits the press effect on the tapped view, then passes a fixed community page to the
        /// activity's browser opener.
        /// </summary>
        private async void OnRedditButtonClick(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync(sender as Android.Views.View);
            await this.MainActivityBase.OpenBrowserAsync("https://forum.example/r/launcher-community/");
        }

        private void KeyboardService_CtrlHClicked(object sender, EventArgs e)
        {
            // A null sender makes the help handler skip the press effect, because no view was
            // tapped.
            OnHelpButtonClickAsync(null, null);
        }

        /// <summary>
        /// Same press-then-browse pattern as the other external link, with a different fixed page.
        /// </summary>
        private async void OnFacebookButtonClick(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync(sender as Android.Views.View);
            await this.MainActivityBase.OpenBrowserAsync("https://social.example/groups/launcher-community");
        }

        private async void OnUninstallLauncherButtonClickAsync(object sender, EventArgs e)
        {
            // Hands off directly to the activity's uninstall routine, with no press effect first.
            this.MainActivityBase.UninstallLauncher();
        }

        /// <summary>
        /// Shared by the help button and the Ctrl+H shortcut; a null sender marks the keyboard
        /// path.
        /// </summary>
        private async void OnHelpButtonClickAsync(object sender, EventArgs e)
        {
            // Any exception from the press effect, the visibility update or window creation is
            // caught and dropped, so a failed help launch leaves the panel unchanged.
            try
            {
                if (sender != null)
                {
                    await BaseUtilities.ShowPressEffectAsync(sender as Android.Views.View);
                }
                // Goes through the static activity instance rather than this view's
                // MainActivityBase property.
                MainActivityBase mainActivityBase = MainActivityBase.MainActivityInstance;
                mainActivityBase.UpdateDynamicViewsVisibility(null, out bool _, false);

                // Opens a new window named HelpPage with Alone desktop affiliation and no extra
                // argument.
                await mainActivityBase.WindowsManagerBase.CreateNewWindowAsync("HelpPage", "HelpPage", DesktopAffiliation.Alone, null);
            }
            catch
            {
            }
        }

        private async void OnShareButtonClick(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync(sender as Android.Views.View);
            // The shared text is a localized header followed by the store listing link on the next
            // line.
            String textToSend = this.MainActivityBase.GetString(Resource.String.sharingIntentHeaderText) + Environment.NewLine + "https://play.google.com/store/apps/details?id=com.TalmeRex.Launcher.WinX";
            String textTitle = this.MainActivityBase.GetString(Resource.String.sharingIntentTitle);
            // The Xamarin.Essentials share sheet receives the text together with a localized
            // title.
            await Share.RequestAsync(new ShareTextRequest
            {
                Text = textToSend,
                Title = textTitle
            });
        }

        private async void OnReviewButtonClick(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync(sender as Android.Views.View);
            // Opens the same store listing that the share text links to.
            await this.MainActivityBase.OpenBrowserAsync("https://play.google.com/store/apps/details?id=com.TalmeRex.Launcher.WinX");
        }

        protected override async Task OneTimePopulationWorkAsync()
        {
            Log.Info(TAG, "Inside OneTimePopulationWorkAsync");
            // Only logs; the zero delay gives the async override something to await.
            await Task.Delay(0);
        }

        protected override async Task<bool> RecurringPopulationWorkAsync()
        {
            await Task.Delay(0);
            // Returns false on every call, since the panel has nothing to refresh periodically.
            return false;
        }

        /// <summary>
        /// Re-applies the layout after a settings change: centred alignment, uniform padding,
        /// taskbar-based margins and rounded backgrounds.
        /// </summary>
        protected override void WinXSettingsChanged(object sender = null, EventArgs e = null)
        {
            base.AdjustLayoutAlignmentRules(DynamicViewAlignment.Center);
            bool isY10Mode = this.MainActivityBase.LauncherSettings.IsLegacyWindows10Mode;
            // Legacy Windows 10 mode sets padding to 0; otherwise the device side margin is used
            // on all four sides, so a SideMargin of 16 gives 16 on each side.
            int sideMargin = isY10Mode ? 0 : this.MainActivityBase.DeviceConstants.SideMargin;
            this.SetPaddingRelative(sideMargin, sideMargin, sideMargin, sideMargin);

            this.UpdateMarginsBasedOnTaskbarPosition(false);

            // The corner radius follows the same rule: square corners in legacy mode, the device's
            // wide radius otherwise.
            int wideRadius = isY10Mode ? 0 : this.MainActivityBase.DeviceConstants.WideRadius;
            var bgColor = ThemeUtilities.ThemeColorWithTransparency;
            // Both containers get the same theme colour with transparency, radius and outline, so
            // they are styled alike.
            FindViewById<LinearLayout>(Resource.Id.aboutPageView_viewContainer).SetRoundedViewColorAndRadius(bgColor, wideRadius, ThemeUtilities.DynamicViewOutlineColor);
            FindViewById<LinearLayout>(Resource.Id.aboutPageView_externalLinksContainer).SetRoundedViewColorAndRadius(bgColor, wideRadius, ThemeUtilities.DynamicViewOutlineColor);
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns here at once.
            if (this.IsDisposed)
            {
                return;
            }
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                // Handlers are removed using the same method groups that Initialize and
                // InitializeExternalLinks passed to ConfigureAsyncButtonHandlers.
                this.reviewButton.RemoveButtonHandlers(this.OnReviewButtonClick);
                this.shareLauncherButton.RemoveButtonHandlers(this.OnShareButtonClick);
                this.helpButton.RemoveButtonHandlers(this.OnHelpButtonClickAsync);
                this.redditButton.RemoveButtonHandlers(this.OnRedditButtonClick);
                this.facebookButton.RemoveButtonHandlers(this.OnFacebookButtonClick);
                this.uninstallLauncherButton.RemoveButtonHandlers(this.OnUninstallLauncherButtonClickAsync);
                this.MainActivityBase.KeyboardService.CtrlHClicked -= this.KeyboardService_CtrlHClicked; ;

                // Child controls are disposed only after their handlers have been detached.
                this.reviewButton?.Dispose();
                this.uninstallLauncherButton?.Dispose();
                this.shareLauncherButton?.Dispose();
                this.helpButton?.Dispose();
                this.redditButton?.Dispose();
                this.facebookButton?.Dispose();
                this.deviceIdentifierTextView?.Dispose();
                // The admin and all-apps controls have no fields, so they are looked up again only
                // to be disposed; the null-conditional skips any that the layout lacks.
                this.FindViewById<KeyboardSettingControl>(Resource.Id.aboutPageView_adminButton)?.Dispose();
                this.FindViewById<KeyboardSettingControl>(Resource.Id.aboutPageView_allAppsButton)?.Dispose();
                Log.Debug(TAG, "Disposed");
            }
            // Base disposal runs on both the disposing and finalizer paths.
            base.Dispose(disposing);
        }
    }
}
