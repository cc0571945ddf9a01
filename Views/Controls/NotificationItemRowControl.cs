/*
 * Renders one notification as a row in a vertical LinearLayout. Each public constructor inflates
 * the row's child views, and Initialize fills them from a NotificationData: the time, content
 * text, app icon and name, remote view, contextual buttons and large icon, with most of the
 * rendering handed to NotificationItemControl helpers. Rows for hidden apps show only the time and
 * a close button. The close button queues a Removed action for the stored notification on the main
 * activity's notification list. Tapping the row forwards to
 * NotificationItemControl.OnNotificationClick, and Dispose detaches both handlers once.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using System.Collections.Generic;
using static Com.TalmeRex.Launcher.WinX.Utility.BaseUtilities;
using Resource = Com.TalmeRex.Launcher.WinX.Resource;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    /// <summary>
    /// Notification item control for notification center
    /// </summary>
    public class NotificationItemRowControl : LinearLayout
    {
        /// <summary>
        /// Resolved from the static MainActivityBase.MainActivityInstance on every access, not from
        /// this view's Context.
        /// </summary>
        private MainActivityBase MainActivity => MainActivityBase.MainActivityInstance;
        /// <summary>
        /// Set by Initialize, and read by both the close and click handlers, so they act on the
        /// notification passed in last.
        /// </summary>
        private NotificationData notificationData;
        private CustomFontTextView closeButton;
        /// <summary>
        /// Lets handlers that fire after disposal return early, and makes Dispose run its cleanup
        /// only once.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Each public constructor inflates the children. The JNI constructor below does not.
        /// </summary>
        public NotificationItemRowControl(Context context) : base(context) => DrawViews(context);

        public NotificationItemRowControl(Context context, IAttributeSet attrs) : base(context, attrs) => DrawViews(context);

        public NotificationItemRowControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) => DrawViews(context);

        /// <summary>
        /// Used when it is called from Xml.
        /// </summary>
        protected NotificationItemRowControl(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        private void DrawViews(Context context)
        {
            var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Inflating with this as the root attaches the layout's views as children, so the
            // FindViewById calls in Initialize find them.
            layoutInflater.Inflate(Resource.Layout.NotificationItemRowControl, this);

            Orientation = Orientation.Vertical;
        }

        public void Initialize(NotificationData notificationData, Android.Graphics.Bitmap bitmapIcon, string appLabel, bool isHiddenApp)
        {
            // A composite format that uses only argument index 1 of whatever values
            // DisplayableDateLocalTime formats.
            var format = "{1}";
            this.notificationData = notificationData;

            var when = BaseUtilities.DisplayableDateLocalTime(MainActivity, notificationData.When, format);
            FindViewById<TextView>(Resource.Id.timeLabel2).Text = when;

            var actionButtonsContainer = FindViewById<LinearLayout>(Resource.Id.actionButtonsContainer2);
            // The containers and content are cleared first, so initializing a reused row does not
            // leave old buttons, remote views or images beside the new ones.
            actionButtonsContainer.RemoveAllViews();

            var remoteViewContainer = FindViewById<LinearLayout>(Resource.Id.remoteViewContainer2);
            remoteViewContainer.RemoveAllViews();

            var largeBitmapContainer = FindViewById<LinearLayout>(Resource.Id.largeBitmapContainer2);
            largeBitmapContainer.RemoveAllViews();

            var contentLabel = FindViewById<TextView>(Resource.Id.contentLabel2);
            contentLabel.Text = string.Empty;

            // A hidden app keeps the cleared containers and empty content, and its row gets no
            // click handler.
            if (!isHiddenApp)
            {
                // Only rows of visible apps respond to taps. Dispose removes this subscription.
                Click += NotificationRowItemControl_Click;

                var content = NotificationItemControl.GetContent(notificationData);
                contentLabel.Text = content;

                NotificationItemControl.SetAppIcon(FindViewById<ImageView>(Resource.Id.icon2), bitmapIcon, notificationData.SmallIcon);
                FindViewById<TextView>(Resource.Id.appNameLabel2).Text = appLabel;

                NotificationItemControl.ApplyRemoteViewToViewGroup(notificationData.ContentRemoteView, MainActivity, remoteViewContainer);
                NotificationItemControl.AddContextualButtons(notificationData.ContextualActions, notificationData.PackageName, MainActivity, actionButtonsContainer);

                // The container was cleared above, so at most one large image is present after
                // this call.
                if (notificationData.LargeIcon != null)
                {
                    var imageView = new ImageView(MainActivity);
                    imageView.SetScaleType(ImageView.ScaleType.FitXy);
                    imageView.SetImageBitmap(notificationData.LargeIcon);
                    // Relative start padding separates the image from the content by ControlMargin
                    // on the correct side in both left-to-right and right-to-left layouts.
                    imageView.SetPaddingRelative(MainActivity.DeviceConstants.ControlMargin, 0, 0, 0);

                    largeBitmapContainer.AddView(imageView);
                }
            }

            // The close button is wired for hidden and visible apps alike.
            closeButton = FindViewById<CustomFontTextView>(Resource.Id.closeButton2);
            BaseUtilities.ConfigureAsyncButtonHandlers(closeButton, OnCloseButtonClickedAsync);
        }

        private async void OnCloseButtonClickedAsync(object sender, EventArgs e)
        {
            if (isDisposed) return;

            // The press effect finishes before the removal is queued, so the feedback plays first.
            await BaseUtilities.ShowPressEffectAsync(sender as View);

            var notificationSerializableData = MainActivity.NotificationDataList;

            var dataList = new List<NotificationDataAndAction>();
            dataList.Add(new NotificationDataAndAction
            {
                NotificationData = notificationData,
                NotificationAction = Utility.NotificationAction.Removed
            });

            // The row does not remove itself. Removal goes through the notification list's
            // background processing with a one-item list.
            notificationSerializableData.ProcessNotificationDataInBackground(dataList, true);
        }

        public void NotificationRowItemControl_Click(object sender, EventArgs e)
        {
            if (isDisposed) return;
            // Context is cast with as, so a context that is not a MainActivityBase is passed on as
            // null.
            NotificationItemControl.OnNotificationClick(Context as MainActivityBase, notificationData);
        }

        protected override void Dispose(bool disposing)
        {
            if (isDisposed) return;

            if (disposing)
            {
                // Handlers are detached before closeButton is disposed, so the button no longer
                // refers to this row.
                BaseUtilities.RemoveButtonHandlers(closeButton, OnCloseButtonClickedAsync);
                Click -= NotificationRowItemControl_Click;

                closeButton?.Dispose();
            }

            // Set before base.Dispose, so any handler that arrives later returns at its isDisposed
            // check.
            isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
