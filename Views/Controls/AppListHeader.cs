/*
 * A group header in the app list: it shows a label and, for group 0 only, a dismiss button.
 * Initialize looks both views up in the already-inflated layout and attaches async handlers. Each
 * handler plays a press effect before raising OnLabelButtonClicked or OnClearButtonPressed to
 * subscribers. Dispose removes the handlers and clears both events.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using Java.Lang;
using System;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class AppListHeader : LinearLayout
    {
        private static readonly string TAG = $"TalmeRexWinX_{nameof(AppListHeader)}";
        private IconizedButton dismissbutton;
        private TextView labelId;

        public event EventHandler OnClearButtonPressed;
        public event EventHandler OnLabelButtonClicked;

        public AppListHeader(Context context) : base(context)
        {
        }

        public AppListHeader(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AppListHeader(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AppListHeader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Set by Initialize. Zero is the only value that shows and wires the dismiss button.
        /// </summary>
        public int GroupId { get; private set; }

        /// <summary>
        /// Must run once after the header layout has been inflated, because the views are looked up
        /// inside it. The context is cast to MainActivityBase.
        /// </summary>
        public void Initialize(string label, int groupId)
        {
            var context = (MainActivityBase)this.Context;

            labelId = FindViewById<TextView>(Resource.Id.labelId);
            labelId.Text = label;
            labelId.ConfigureAsyncButtonHandlers(OnLabelClickAsync);

            this.GroupId = groupId;

            dismissbutton = FindViewById<IconizedButton>(Resource.Id.dismissButton);
            if (this.GroupId == 0)
            {
                dismissbutton.Visibility = ViewStates.Visible;
                dismissbutton.ConfigureAsyncButtonHandlers(OnClearButtonClick);
            }
            else
            {
                dismissbutton.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Waits for the press animation to finish before notifying listeners, so the feedback is
        /// visible before any reaction.
        /// </summary>
        private async void OnLabelClickAsync(object sender, System.EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();
            OnLabelButtonClicked?.Invoke(this, new System.EventArgs());
        }

        private async void OnClearButtonClick(object sender, System.EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();
            OnClearButtonPressed?.Invoke(this, new System.EventArgs());
        }

        public bool ShowClearButton
        {
            set
            {
            }
        }

        /// <summary>
        /// Unhooks the button handlers before the button is disposed, and nulls both events so
        /// subscribers are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                labelId.RemoveButtonHandlers(OnLabelClickAsync);
                dismissbutton.RemoveButtonHandlers(OnClearButtonClick);
                dismissbutton?.Dispose();
                this.OnClearButtonPressed = null;
                this.OnLabelButtonClicked = null;
                Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }
    }
}
