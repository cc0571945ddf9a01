/*
 * Shows a round-cornered dialog fragment with a title, a message taken from a string resource, a
 * horizontal progress bar and an optional stop button. Callers build it with the four-argument
 * constructor and call UpdateProgress as work advances. The stop button runs the cancel callback
 * and then dismisses. OnDismiss detaches the button handler, releases the views and sets
 * isDismissed, after which UpdateProgress and Dismiss do nothing.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using static Com.TalmeRex.Launcher.WinX.Utility.BaseUtilities;
using Resource = Com.TalmeRex.Launcher.WinX.Resource;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    /// <summary>
    /// Represents a round cornered horizontal progress dialog similar to UWP apps WITH progress.
    /// </summary>
    public class ProgressDialog : LauncherDialogBase
    {
        /// <summary>
        /// Leaves the title null, the message resource 0, max 0 and no callback.
        /// </summary>
        public ProgressDialog()
        {
        }

        protected ProgressDialog(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// maxValue becomes the bar's Max, and later progress uses the same scale. For example, Max
        /// 200 with progress 50 fills a quarter of the bar.
        /// </summary>
        public ProgressDialog(string title, int messageResource, int maxValue, Action cancelCallback)
        {
            this.title = title;
            this.messageResource = messageResource;
            this.cancelCallback = cancelCallback;
            this.maxValue = maxValue;
        }

        private ScrollView progressDialogView;
        private ProgressBar progressDialogProgressBar;
        private bool isDismissed;
        private IconizedButton stopProgressButton;
        private readonly string title;
        private readonly int messageResource;
        private Action cancelCallback;
        private readonly int maxValue;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Uses the main activity's inflater in place of the one passed in.
            inflater = (LayoutInflater)MainActivityBase.MainActivityInstance.GetSystemService(Context.LayoutInflaterService);
            // attachToRoot is false because the fragment itself returns the view to its container.
            progressDialogView = (ScrollView)inflater.Inflate(Resource.Layout.ProgressDialog, container, false);

            var titleLabel = progressDialogView.FindViewById<TextView>(Resource.Id.progressDialogTitle);

            // A null or empty title keeps the layout's default title text.
            if (!string.IsNullOrEmpty(title))
            {
                titleLabel.Text = title;
            }

            progressDialogView.FindViewById<TextView>(Resource.Id.dialogMessage).Text = MainActivity.GetString(messageResource);
            progressDialogProgressBar = progressDialogView.FindViewById<ProgressBar>(Resource.Id.progressDialogProgressBar);
            progressDialogProgressBar.Max = maxValue;

            stopProgressButton = progressDialogView.FindViewById<IconizedButton>(Resource.Id.stop_button);
            stopProgressButton.Click += StopProgressButton_Click;

            if (cancelCallback == null)
            {
                // Without a callback the button is hidden, although its handler is still attached.
                stopProgressButton.Visibility = ViewStates.Gone;
            }

            var layout = progressDialogView.FindViewById<RelativeLayout>(Resource.Id.progressDialogLayout);

            // Legacy Windows 10 mode uses square corners, and otherwise corners use WideRadius.
            var radius = MainActivity.LauncherSettings.IsLegacyWindows10Mode ? 0 : MainActivity.DeviceConstants.WideRadius;
            BaseUtilities.SetRoundedViewColorAndRadius(layout, Utility.ThemeUtilities.WindowColor, radius, Utility.ThemeUtilities.OutlineColor1);

            return progressDialogView;
        }

        private void StopProgressButton_Click(object sender, EventArgs e)
        {
            // The callback runs before the dialog closes.
            cancelCallback?.Invoke();
            Dismiss();
        }

        public void UpdateProgress(int progress)
        {
            // The null check covers calls made before OnCreateView has created the bar.
            if (!isDismissed && progressDialogProgressBar != null)
            {
                progressDialogProgressBar.Progress = progress;
            }
        }

        public override void Dismiss()
        {
            // Exceptions from base.Dismiss are swallowed, so Dismiss never throws to the caller.
            try
            {
                if (!isDismissed)
                {
                    base.Dismiss();
                }
            }
            catch
            {
            }
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            stopProgressButton.Click -= StopProgressButton_Click;
            stopProgressButton?.Dispose();
            stopProgressButton = null;

            // Clearing the callback means it cannot run again after dismissal.
            cancelCallback = null;

            progressDialogView?.Dispose();
            progressDialogView = null;

            // Set before base.OnDismiss, so later UpdateProgress and Dismiss calls are ignored.
            isDismissed = true;
            base.OnDismiss(dialog);
        }
    }
}
