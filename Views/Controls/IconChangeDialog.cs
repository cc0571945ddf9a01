/*
 * Hosts IconChangeControl inside a dialog with OK and Cancel buttons and reports the user's choice
 * through a callback. OnCreateView inflates the layout and initializes the control with this
 * dialog, so the control can enable or disable OK. OK passes the app, the picked pack name and the
 * fetched bitmap to the callback and then dismisses; Cancel only dismisses. OnDestroyView disposes
 * the control and drops its references.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class IconChangeDialog : LauncherDialogBase
    {
        // Attributes
        private ScrollView IconChangeDialogView;
        private IconChangeControl iconChangeControl;
        private IconizedButton cancelButton;
        private IconizedButton okButton;
        private readonly IAppUniqueInfo appUniqueInfo;
        private Action<IAppUniqueInfo, string, Android.Graphics.Bitmap> iconChangeResultCallback;
        private Android.Content.PM.LauncherActivityInfo launcherActivityInfo;

        // Public methods
        public IconChangeDialog() { }

        /// <summary>
        /// Used by the Android runtime to wrap an existing Java object; fields stay unset.
        /// </summary>
        protected IconChangeDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The callback gets the app, the chosen pack package name and the preview bitmap when OK
        /// is pressed.
        /// </summary>
        public IconChangeDialog(IAppUniqueInfo appUniqueInfo, Android.Content.PM.LauncherActivityInfo launcherActivityInfo, Action<IAppUniqueInfo, string, Android.Graphics.Bitmap> iconChangeResultCallback)
        {
            this.appUniqueInfo = appUniqueInfo;
            this.iconChangeResultCallback = iconChangeResultCallback;
            this.launcherActivityInfo = launcherActivityInfo;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // IconChangeDialogView must be assigned before the control is initialized, because
                // Initialize may call DisableOKButton, which looks the OK button up through this
                // view.
                IconChangeDialogView = (ScrollView)inflater.Inflate(Resource.Layout.IconChangeDialog, container, false);
                this.iconChangeControl = IconChangeDialogView.FindViewById<IconChangeControl>(Resource.Id.iconChangeControl);
                this.iconChangeControl.Initialize(this.appUniqueInfo, this.launcherActivityInfo, this);

                cancelButton = IconChangeDialogView.FindViewById<IconizedButton>(Resource.Id.cancel_button);
                okButton = IconChangeDialogView.FindViewById<IconizedButton>(Resource.Id.ok_button);
                cancelButton.ConfigureAsyncButtonHandlers(CancelButton_Click);
                okButton.ConfigureAsyncButtonHandlers(OkButton_Click);

                var mainDialogLayout = IconChangeDialogView.FindViewById<RelativeLayout>(Resource.Id.mainDialogLayout);
                // Legacy mode gives square corners (radius 0); otherwise the wide radius is used.
                int defaultRoundCornersRadius = MainActivity.LauncherSettings.IsLegacyWindows10Mode == true ? 0 : MainActivity.DeviceConstants.WideRadius;
                mainDialogLayout.SetRoundedViewColorAndRadius(ThemeUtilities.WindowColor, defaultRoundCornersRadius, ThemeUtilities.OutlineColor1);
                return IconChangeDialogView;
            }
            catch
            {
                // Any failure while inflating or wiring up the view yields null instead of
                // propagating.
                return null;
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Either value may be null, for example when no preview was fetched because the
            // preview setting is off.
            this.iconChangeResultCallback?.Invoke(this.appUniqueInfo, iconChangeControl.PickedIconPackPackageName, iconChangeControl.IconBitmapForAppUsingNewIconPack);
            Dismiss();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        public void DisableOKButton()
        {
            // Looks the button up through the root view rather than the okButton field, since the
            // control may call this before that field is assigned.
            this.IconChangeDialogView.FindViewById<IconizedButton>(Resource.Id.ok_button).Enabled = false;
        }

        public void EnableOKButton()
        {
            this.IconChangeDialogView.FindViewById<IconizedButton>(Resource.Id.ok_button).Enabled = true;
        }

        /// <summary>
        /// Disposes the control first so pending fetch results are ignored, then unhooks and
        /// disposes both buttons and drops the callback and view references.
        /// </summary>
        public override void OnDestroyView()
        {
            this.iconChangeControl.OnDismiss();
            this.cancelButton.RemoveButtonHandlers(CancelButton_Click);
            this.cancelButton?.Dispose();
            this.okButton.RemoveButtonHandlers(OkButton_Click);
            this.okButton?.Dispose();
            this.iconChangeResultCallback = null;
            this.launcherActivityInfo = null;
            this.IconChangeDialogView?.Dispose();
            this.IconChangeDialogView = null;
            base.OnDestroyView();
        }
    }
}
