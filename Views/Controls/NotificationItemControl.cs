/*
 * Renders one app's grouped notification entry. A header row shows the icon, app name, combined
 * title and content text, time and badge count, plus an optional progress bar, remote content
 * view, contextual action buttons and large icon. An expandable list holds the group's other
 * notifications. InitializeAsync must run once the layout is in place, because it finds child
 * views by id and stores the summary NotificationData that PackageName and the click, close and
 * expand handlers read. Tapping the header sends the content intent, or launches the app when
 * there is none or sending throws. The close button and OnDismiss remove the package's data from
 * the activity's NotificationDataList. The expanded flag holds the expansion state, ToggleView
 * rebuilds the child rows on each expand, and once isDisposed is set, ToggleView, Collapse and
 * Dispose return at once.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Resource = Com.TalmeRex.Launcher.WinX.Resource;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class NotificationItemControl : LinearLayout
    {
        /// <summary>
        /// Read from the static activity instance on each access instead of keeping a reference.
        /// </summary>
        private MainActivityBase MainActivity
        {
            get
            {
                return MainActivityBase.MainActivityInstance;
            }
        }
        /// <summary>
        /// Summary for the whole group; its Notifications list supplies the child rows, with its
        /// first entry skipped.
        /// </summary>
        private NotificationData notificationDataSummary;

        private static readonly string TAG = "TalmeRexWinX_" + typeof(NotificationItemControl).Name;
        /// <summary>
        /// False means collapsed; only ToggleView(toggle: true) flips it.
        /// </summary>
        private bool expanded;
        private LinearLayout childNotificationsContainer;
        private CustomFontTextView expandContractButton;
        private CustomFontTextView closeButton;

        /// <summary>
        /// Set by InitializeAsync and reused for every child row built on expand.
        /// </summary>
        private Bitmap bitmapIcon;
        private string appLabel;
        private bool isAppHidden;
        private bool isDisposed;

        /// <summary>
        /// Valid only after InitializeAsync has stored the summary.
        /// </summary>
        public string PackageName
        {
            get { return notificationDataSummary.PackageName; }
        }

        public NotificationItemControl(Context context) : base(context)
        {
        }

        public NotificationItemControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public NotificationItemControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected NotificationItemControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Same removal as the close button, but with the activity passed in and no press effect.
        /// </summary>
        public void OnDismiss(MainActivityBase mainActivity)
        {
            mainActivity.NotificationDataList.RemoveNotificationData(notificationDataSummary.PackageName);
        }

        /// <summary>
        /// Close button - removes the notification data of this package
        /// </summary>
        private async void OnCloseButtonClickedAsync(object sender, EventArgs e)
        {
            // The press animation is awaited first, so the data is removed only after it finishes.
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            MainActivity.NotificationDataList.RemoveNotificationData(notificationDataSummary.PackageName);
        }

        private async void OnExpandContractButtonClickedAsync(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            // Passing true flips the expanded state before the view is redrawn.
            ToggleView(toggle: true);
        }

        public void NotificationItemControl_Click(object sender, EventArgs e)
        {
            OnNotificationClick(MainActivity, notificationDataSummary);
        }

        /// <summary>
        /// Falls back to launching the app by package name when there is no content intent or
        /// sending it threw.
        /// </summary>
        public static void OnNotificationClick(MainActivityBase mainActivity, NotificationData notificationData)
        {
            if (notificationData.ContentIntent == null || !TryExecutingPendingIntent(mainActivity, notificationData.ContentIntent, notificationData))
            {
                mainActivity.AppService.LaunchApp(string.Empty, notificationData.PackageName);
            }
        }

        public async Task InitializeAsync(NotificationData notificationDataSummary)
        {
            this.notificationDataSummary = notificationDataSummary;

            LinearLayout notificationFirstRow = FindViewById<LinearLayout>(Resource.Id.notificationFirstRow);
            childNotificationsContainer = FindViewById<LinearLayout>(Resource.Id.childNotificationsContainer);

            ImageView appIconView = FindViewById<ImageView>(Resource.Id.icon1);
            CustomFontTextView iconTextView = FindViewById<CustomFontTextView>(Resource.Id.iconText1);
            // The app is matched by package name alone; when no installed app matches, the result
            // is null and the icon and label fall back below.
            App appMatchingPackageName = AppServiceBase.FindUniqueItem(MainActivity.AppService.GetAllInstalledApps(), new AppUniqueInfo(notificationDataSummary.PackageName, null));
            isAppHidden = MainActivity.AppService.IsCurrentAppHidden(notificationDataSummary.PackageName);

            LinearLayout actionButtonsContainer = FindViewById<LinearLayout>(Resource.Id.actionButtonsContainer);
            // The containers and the content label are cleared before filling, so a reinitialized
            // control keeps no views from an earlier notification.
            actionButtonsContainer.RemoveAllViews();

            LinearLayout remoteViewContainer = FindViewById<LinearLayout>(Resource.Id.remoteViewContainer1);
            remoteViewContainer.RemoveAllViews();

            LinearLayout largeBitmapContainer = FindViewById<LinearLayout>(Resource.Id.largeBitmapContainer);
            largeBitmapContainer.RemoveAllViews();

            TextView contentLabel = FindViewById<TextView>(Resource.Id.contentLabel1);
            contentLabel.Text = string.Empty;

            if (!isAppHidden)
            {
                // The header click is wired only for apps that are not hidden, so tapping a hidden
                // app's header does nothing.
                notificationFirstRow.Click += NotificationItemControl_Click;
                this.bitmapIcon = appMatchingPackageName != null ? BaseUtilities.ConvertDrawableToBitmap(MainActivity, await MainActivity.AppService.LoadIcon(appMatchingPackageName)) : null;
                // With no matching app, the last dotted part of the package name is used, e.g.
                // "com.example.mail" gives "mail".
                this.appLabel = appMatchingPackageName != null ? appMatchingPackageName.Label : notificationDataSummary.PackageName.Split('.').Last();
                // SetAppIcon prefers the notification's small icon over the app icon.
                SetAppIcon(appIconView, bitmapIcon, notificationDataSummary.SmallIcon);
                FindViewById<TextView>(Resource.Id.appNameLabel1).Text = this.appLabel;
                string content = GetContent(notificationDataSummary);
                contentLabel.Text = content;
                iconTextView.Visibility = ViewStates.Gone;

                if (notificationDataSummary.IsProgressEvent)
                {
                    ProgressBar progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar1);
                    progressBar.Visibility = Android.Views.ViewStates.Visible;
                    progressBar.Max = notificationDataSummary.ProgressMax;
                    progressBar.Progress = notificationDataSummary.Progress;
                    progressBar.Indeterminate = notificationDataSummary.ProgressIsIndeterminate;
                }

                // The remote view and action buttons go into the containers cleared above.
                ApplyRemoteViewToViewGroup(notificationDataSummary.ContentRemoteView, MainActivity, remoteViewContainer);

                AddContextualButtons(notificationDataSummary.ContextualActions, notificationDataSummary.PackageName, MainActivity, actionButtonsContainer);

                if (notificationDataSummary.LargeIcon != null)
                {
                    ImageView largeBitmapView = new ImageView(MainActivity);
                    largeBitmapView.SetScaleType(ImageView.ScaleType.FitXy);
                    largeBitmapView.SetImageBitmap(notificationDataSummary.LargeIcon);
                    largeBitmapView.SetPaddingRelative(MainActivity.DeviceConstants.ControlMargin, 0, 0, 0);
                    largeBitmapContainer.AddView(largeBitmapView);
                }
            }
            else
            {
                // For hidden apps, only a placeholder label, the time and the badge are shown.
                appIconView.Visibility = Android.Views.ViewStates.Gone;
                iconTextView.Visibility = Android.Views.ViewStates.Visible;
                this.appLabel = this.MainActivity.GetString(Resource.String.notification_hiddenApp);
                FindViewById<TextView>(Resource.Id.appNameLabel1).Text = this.appLabel;
            }

            // The format keeps only the placeholder with index 1 from the values
            // DisplayableDateLocalTime fills in.
            string dateTimeFormat = "{1}";
            string time = BaseUtilities.DisplayableDateLocalTime(MainActivity, notificationDataSummary.When, dateTimeFormat);
            FindViewById<TextView>(Resource.Id.timeLabel1).Text = time;

            BaseUtilities.SetBadgeColor(FindViewById<LinearLayout>(Resource.Id.badgeIcon1), ThemeUtilities.UnpressedButtonColor);
            FindViewById<TextView>(Resource.Id.badgeText1).Text = notificationDataSummary.GetBadgeCountText();

            expandContractButton = FindViewById<CustomFontTextView>(Resource.Id.expandContractButton1);
            // The expand button is shown only when the badge count is above 1, since a single
            // notification has no child rows.
            expandContractButton.Visibility = notificationDataSummary.GetBadgeCount() <= 1 ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
            BaseUtilities.ConfigureAsyncButtonHandlers(expandContractButton, OnExpandContractButtonClickedAsync);

            closeButton = FindViewById<CustomFontTextView>(Resource.Id.closeButton1);
            BaseUtilities.ConfigureAsyncButtonHandlers(closeButton, OnCloseButtonClickedAsync);

            // Passing false redraws the current state without flipping it; on first initialization
            // expanded is false, so the child container is cleared and hidden.
            ToggleView(toggle: false);
        }

        public static void AddContextualButtons(IList<Notification.Action> actions, string notificationPackageName, MainActivityBase mainActivity, ViewGroup parentViewGroup)
        {
            // Nothing is added when the package name is empty or the action list is null or empty.
            if (!string.IsNullOrEmpty(notificationPackageName) && actions != null && actions.Count > 0)
            {
                foreach (Notification.Action action in actions)
                {
                    // A button that fails to build comes back null and is skipped.
                    ViewGroup view = GenerateActionButton(mainActivity, action, notificationPackageName);
                    if (view != null)
                    {
                        parentViewGroup.AddView(view);
                    }
                }
            }
        }

        public static void ApplyRemoteViewToViewGroup(RemoteViews remoteView, Context context, ViewGroup parentViewGroup)
        {
            if (remoteView != null)
            {
                // Apply inflates the remote layout in this process; any exception is swallowed and
                // the container stays empty.
                try
                {
                    View childView = remoteView.Apply(context, parentViewGroup);
                    parentViewGroup.AddView(childView);
                }
                catch { }
            }
        }

        public static ViewGroup GenerateActionButton(MainActivityBase MainActivity, Notification.Action action, string packageName)
        {
            try
            {
                PendingIntent actionIntent = action.ActionIntent;
                // Inflated without a parent, so the layout params of the XML root are not applied
                // here.
                ViewGroup view = (ViewGroup)MainActivity.LayoutInflater.Inflate(Resource.Layout.notification_action, null);
                TextView actionTextView = view.FindViewById<TextView>(Resource.Id.action_text);
                if (actionTextView != null)
                {
                    // A null title throws here, and the catch below then returns null, so the
                    // button is dropped.
                    actionTextView.Text = action.Title.ToString();
                    actionTextView.SetTextColor(ThemeUtilities.MyTextColor);
                }
                ImageView actionImageView = view.FindViewById<ImageView>(Resource.Id.action_image);
                if (actionImageView != null)
                {
                    // The action icon is tinted with the theme text color so it matches the label.
                    Bitmap bitmapImage = CreateColoredBitmap(MainActivity, action.Icon, ThemeUtilities.MyTextColor, packageName);
                    if (bitmapImage != null)
                    {
                        actionImageView.SetImageBitmap(bitmapImage);
                    }
                }

                if (actionIntent != null)
                {
                    // The handler captures actionIntent and ignores the result of sending it.
                    view.Click += (object sender, EventArgs e) =>
                    {
                        TryExecutingPendingIntent(MainActivity, actionIntent);
                    };
                }

                return view;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false only when sending throws; a null intent still yields true.
        /// </summary>
        private static bool TryExecutingPendingIntent(MainActivityBase mainActivity, PendingIntent intent, NotificationData notificationData = null)
        {
            try
            {
                if (intent != null)
                {
                    intent.Send();
                    // Only content taps pass notification data, so after a successful send that
                    // notification is queued for removal in the background; action buttons remove
                    // nothing.
                    if (notificationData != null)
                    {
                        NotificationSerializableData notificationDataList = mainActivity.NotificationDataList;
                        notificationDataList.ProcessNotificationDataInBackground(new List<NotificationDataAndAction>() { new NotificationDataAndAction() { NotificationData = notificationData, NotificationAction = NotificationAction.Removed } }, true);
                    }
                }
                return true;
            }
            catch
            {

            }
            return false;
        }

        public static void SetAppIcon(ImageView appIconView, Bitmap appIconBitmap, Bitmap smallIcon)
        {
            try
            {
                if (appIconView == null || (smallIcon == null && appIconBitmap == null))
                {
                    return;
                }
                // The small icon wins when both icons are present.
                if (smallIcon != null)
                {
                    appIconView.SetImageBitmap(smallIcon);
                }
                else
                {
                    appIconView.SetImageBitmap(appIconBitmap);
                }
            }
            catch
            {

            }
        }

        public static Bitmap CreateColoredBitmap(MainActivityBase MainActivity, Icon icon, Color? color, string notificationPackageName, double scale = 1)
        {
            try
            {
                if (icon == null)
                {
                    return null;
                }

                // The icon is loaded through the posting app's package context so its resources
                // resolve against that app.
                Context remotePackageContext = MainActivity.CreatePackageContext(notificationPackageName, PackageContextFlags.IgnoreSecurity);
                Drawable drawable = icon.LoadDrawable(remotePackageContext);
                if (drawable != null)
                {
                    // Example: a 48×48 drawable at scale 1.5 gives a 72×72 bitmap, with the cast
                    // truncating fractions. A drawable with no intrinsic size reports -1,
                    // CreateBitmap throws, and the catch returns null.
                    int width = (int)(drawable.IntrinsicWidth * scale);
                    int height = (int)(drawable.IntrinsicHeight * scale);
                    Bitmap bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
                    drawable.SetBounds(0, 0, width, height);
                    if (color != null)
                    {
                        // Mutate keeps the tint off the drawable shared by other users of the same
                        // resource; SrcIn keeps the icon's alpha shape and fills it with the
                        // color.
                        drawable.Mutate().SetColorFilter(new PorterDuffColorFilter((Color)color, PorterDuff.Mode.SrcIn));
                    }
                    drawable.Draw(new Canvas(bitmap));
                    return bitmap;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Example: Title "New message", Content "Hello." and Text "Hello" give "New message :
        /// Hello.". The trimmed "Hello" from Text is already contained, so Text is skipped.
        /// </summary>
        public static string GetContent(NotificationData notificationData)
        {
            string content = string.Empty;
            if (!string.IsNullOrEmpty(notificationData.Title))
            {
                content = notificationData.Title;
            }
            // Trim strips only leading and trailing commas, periods and colons for the containment
            // check; the untrimmed string is what gets appended.
            if (!string.IsNullOrEmpty(notificationData.Content) && !content.Contains(notificationData.Content.Trim(',', '.', ':')))
            {
                if (!string.IsNullOrEmpty(content))
                {
                    content += " : ";
                }
                content += notificationData.Content;
            }
            if (!string.IsNullOrEmpty(notificationData.Text) && !content.Contains(notificationData.Text.Trim(',', '.', ':')))
            {
                if (!string.IsNullOrEmpty(content))
                {
                    content += " : ";
                }
                content += notificationData.Text;
            }
            return content;
        }

        private void InitializeChildNotificationsContainer(MainActivityBase MainActivity)
        {
            try
            {
                if (isDisposed)
                {
                    return;
                }

                childNotificationsContainer.RemoveAllViews();
                // appLabel is null until InitializeAsync sets it, so no rows are built before
                // initialization.
                if (string.IsNullOrEmpty(appLabel))
                {
                    return;
                }
                bool first = true;
                // The loop variable shadows the field; each entry after the first becomes a row
                // with the cached icon, label and hidden flag.
                foreach (NotificationData notificationDataSummary in notificationDataSummary.Notifications)
                {
                    if (first)
                    {
                        first = false;
                        continue;
                    }
                    NotificationItemRowControl view = new NotificationItemRowControl(MainActivity);
                    view.Initialize(notificationDataSummary, bitmapIcon, appLabel, isAppHidden);
                    childNotificationsContainer.AddView(view);
                }
            }
            catch
            {
            }
        }

        public void ToggleView(bool toggle)
        {
            if (isDisposed)
            {
                return;
            }

            if (toggle)
            {
                expanded = !expanded;
            }
            // The control's own context is cast here, so it must have been created with a
            // MainActivityBase.
            MainActivityBase mainActivity = (MainActivityBase)Context;
            ViewStates visibility = ViewStates.Visible;
            // Expanded shows a down chevron; collapsed points left in right-to-left layouts and
            // right otherwise.
            expandContractButton.Text = Context.GetString(expanded ? Resource.String.icon_cheveronDown : mainActivity.DeviceConstants.IsRtl ? Resource.String.icon_chevronLeft : Resource.String.icon_chevronRight);
            int tooltipStringReferenceId = expanded ? Resource.String.windowsView_shrink : Resource.String.windowsView_expand;
            // Any exception from setting the tooltip is ignored so the rest of the toggle still
            // runs.
            try
            {
                expandContractButton.TooltipText = MainActivity.GetString(tooltipStringReferenceId);
            }
            catch { }
            // Rows are rebuilt from scratch on every expand and removed on every collapse.
            if (expanded)
            {
                InitializeChildNotificationsContainer(mainActivity);
            }
            else
            {
                childNotificationsContainer.RemoveAllViews();
                visibility = ViewStates.Gone;
            }
            childNotificationsContainer.Visibility = visibility;
        }

        public void Collapse()
        {
            if (isDisposed)
            {
                return;
            }
            // Only an expanded control is toggled, so calling Collapse on a collapsed one never
            // expands it.
            if (!expanded)
            {
                return;
            }
            ToggleView(toggle: true);
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose skips handler removal and the base call.
            if (isDisposed)
            {
                return;
            }
            if (disposing)
            {
                // Handlers are detached before the buttons are disposed.
                BaseUtilities.RemoveButtonHandlers(expandContractButton, OnExpandContractButtonClickedAsync);
                BaseUtilities.RemoveButtonHandlers(closeButton, OnCloseButtonClickedAsync);
                expandContractButton?.Dispose();
                closeButton?.Dispose();
            }
            // Set for both the disposing and the finalizer paths, so later ToggleView and Collapse
            // calls return at once.
            isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
