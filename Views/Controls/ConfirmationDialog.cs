/*
 * Shows a modal confirmation with a title, a message and OK/Cancel buttons, and routes the user's
 * choice to two caller-supplied actions. The full constructor stores the texts and actions, and
 * OnCreateView applies them to the inflated layout. The button handlers and the teardown in
 * OnDestroyView share the callback fields: OK clears the cancel action so teardown does not run it
 * afterwards.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    //https://developer.android.com/guide/topics/ui/dialogs#java
    public class ConfirmationDialog : LauncherDialogBase
    {
        ScrollView confirmationDialogView;
        private IconizedButton cancelButton;
        private IconizedButton okButton;
        private readonly string title;
        private readonly string message;
        private readonly string okButtonText;
        private readonly string cancelButtonText;
        private Action confirmationCallback;
        private Action cancelCallback;

        /// <summary>
        /// Parameterless and handle constructors leave every text and callback null, so the layout
        /// keeps its own strings and the cancel button is hidden.
        /// </summary>
        public ConfirmationDialog() : base() { }

        protected ConfirmationDialog(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ConfirmationDialog(string title, string message, string okButtonText, string cancelButtonText, Action confirmationCallback, Action cancelCallback)
        {
            this.title = title;
            this.message = message;
            this.okButtonText = okButtonText;
            this.cancelButtonText = cancelButtonText;
            this.confirmationCallback = confirmationCallback;
            this.cancelCallback = cancelCallback;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // Inflated with attachToRoot false so the dialog machinery, not the container,
                // decides where the view goes.
                confirmationDialogView = (ScrollView)inflater.Inflate(Resource.Layout.ConfirmationDialog, container, false);

                TextView titleTextView = confirmationDialogView.FindViewById<TextView>(Resource.Id.dialogTitle);
                // Null or empty texts leave the layout's own default strings in place.
                if (!String.IsNullOrEmpty(title))
                {
                    titleTextView.Text = title;
                }
                TextView messageTextView = confirmationDialogView.FindViewById<TextView>(Resource.Id.dialogMessage);
                if (!String.IsNullOrEmpty(message))
                {
                    messageTextView.Text = message;
                }

                cancelButton = confirmationDialogView.FindViewById<IconizedButton>(Resource.Id.cancel_button);
                if (!String.IsNullOrEmpty(cancelButtonText))
                {
                    cancelButton.ButtonText = cancelButtonText;
                }

                okButton = confirmationDialogView.FindViewById<IconizedButton>(Resource.Id.ok_button);
                if (!String.IsNullOrEmpty(okButtonText))
                {
                    okButton.ButtonText = okButtonText;
                }

                // Handlers are attached through the helper so that OnDestroyView can detach the
                // same delegates with its matching remove call.
                BaseUtilities.ConfigureAsyncButtonHandlers(cancelButton, CancelButton_Click);
                BaseUtilities.ConfigureAsyncButtonHandlers(okButton, OkButton_Click);

                // Without a confirmation action there is nothing to choose between, so only the OK
                // button is shown.
                if (confirmationCallback == null)
                {
                    cancelButton.Visibility = ViewStates.Gone;
                }

                var layout = confirmationDialogView.FindViewById<RelativeLayout>(Resource.Id.mainDialogLayout);
                // Legacy Windows 10 mode draws square corners (radius 0); otherwise the wide
                // device radius is used.
                var roundness = MainActivity.LauncherSettings.IsLegacyWindows10Mode ? 0 : MainActivity.DeviceConstants.WideRadius;
                BaseUtilities.SetRoundedViewColorAndRadius(layout, ThemeUtilities.WindowColor, roundness, ThemeUtilities.OutlineColor1);

                return confirmationDialogView;
            }
            catch
            {
                // Any failure while building the view returns null instead of a view.
                return null;
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            confirmationCallback?.Invoke();
            // Clearing the cancel action here stops OnDestroyView from invoking it after the user
            // has confirmed.
            cancelCallback = null;
            Dismiss();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            cancelCallback?.Invoke();
            Dismiss();
        }

        /// <summary>
        /// Closing the dialog any way other than OK, for example by dismissing it from outside,
        /// reaches this point with the cancel action still set, so the cancel path runs here.
        /// </summary>
        public override void OnDestroyView()
        {
            cancelCallback?.Invoke();
            BaseUtilities.RemoveButtonHandlers(cancelButton, CancelButton_Click);
            BaseUtilities.RemoveButtonHandlers(okButton, OkButton_Click);
            (cancelButton as Java.Lang.Object)?.Dispose();
            (okButton as Java.Lang.Object)?.Dispose();
            // Dropping the callbacks and views releases whatever the caller's actions captured
            // once the view is gone.
            confirmationCallback = null;
            cancelCallback = null;
            (confirmationDialogView as Java.Lang.Object)?.Dispose();
            confirmationDialogView = null;
            base.OnDestroyView();
        }
    }
}
