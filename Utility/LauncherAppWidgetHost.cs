using System;
using System.Collections.Generic;
using Android.Appwidget;
using Android.Content;
using Android.Util;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    /// <summary>
    /// The launcher's widget host: binds the widgets the user picks (asking for the bind permission and running the
    /// widget's configuration screen where needed), hands them to the desktop and creates their views.
    /// A widget on the desktop is an app whose package name is its provider's package and its widget id.
    /// </summary>
    public class LauncherAppWidgetHost : AppWidgetHost
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(LauncherAppWidgetHost);
        /// <summary>
        /// Package names read "provider.pkg#42"; the id is parsed after the last '#', so a '#'
        /// earlier does not matter.
        /// </summary>
        private const char WidgetIdSeparator = '#';

        private readonly MainActivityBase mainActivity;
        private readonly AppWidgetManager appWidgetManager;
        /// <summary>
        /// -1 means no widget is waiting for the bind permission.
        /// </summary>
        private int widgetIdWaitingForBindPermission = -1;

        public LauncherAppWidgetHost(MainActivityBase mainActivity, int hostId) : base(mainActivity, hostId)
        {
            this.mainActivity = mainActivity;
            appWidgetManager = AppWidgetManager.GetInstance(mainActivity);
        }

        #region Picking and adding widgets
        public IEnumerable<AppWidgetProviderInfo> GetInstalledProviders()
        {
            return appWidgetManager.InstalledProviders;
        }

        /// <summary>Lets the user pick a widget in Android's own picker; the result comes to AppService (request 600).</summary>
        public void SelectWidgetUsingAndroidDefaultDialog()
        {
            // The id is allocated before the picker opens, so it must be freed when the picker
            // cannot start.
            int widgetId = AllocateAppWidgetId();
            var pickIntent = new Intent(AppWidgetManager.ActionAppwidgetPick);
            pickIntent.PutExtra(AppWidgetManager.ExtraAppwidgetId, widgetId);
            if (!mainActivity.TryStartActivityForResult(pickIntent, ActivityRequestCodes.PICK_APPWIDGET, Resource.String.widgetCreationErrorMessage, nameof(SelectWidgetUsingAndroidDefaultDialog)))
            {
                DeleteAppWidgetId(widgetId);
            }
        }

        /// <summary>A widget picked in Android's picker (already bound).</summary>
        public void AddPickedWidget(Intent data)
        {
            // A missing result or extra gives -1, which ConfigureOrAddWidget reports as a failure.
            ConfigureOrAddWidget(data?.GetIntExtra(AppWidgetManager.ExtraAppwidgetId, -1) ?? -1);
        }

        /// <summary>A widget the user allowed the launcher to bind (request 1300).</summary>
        public void AddWidget(Intent data)
        {
            // If the result carries no id, the stored one is used; it is reset first so a later
            // request starts clean.
            int widgetId = data?.GetIntExtra(AppWidgetManager.ExtraAppwidgetId, widgetIdWaitingForBindPermission) ?? widgetIdWaitingForBindPermission;
            widgetIdWaitingForBindPermission = -1;
            ConfigureOrAddWidget(widgetId);
        }

        /// <summary>A widget picked in the launcher's own widgets picker: binds it, asking the user for the permission if needed.</summary>
        public void AddWidget(LauncherAppWidgetInfo widgetInfo)
        {
            int widgetId = AllocateAppWidgetId();
            ComponentName provider = widgetInfo.AppWidgetProviderInfo.Provider;
            // This succeeds without asking only when the launcher already may bind widgets;
            // otherwise the user is asked by the bind screen.
            if (appWidgetManager.BindAppWidgetIdIfAllowed(widgetId, provider))
            {
                ConfigureOrAddWidget(widgetId);
                return;
            }

            // Stored before the bind screen starts, so AddWidget(Intent) can recover the id when
            // the result lacks it.
            widgetIdWaitingForBindPermission = widgetId;
            var bindIntent = new Intent(AppWidgetManager.ActionAppwidgetBind);
            bindIntent.PutExtra(AppWidgetManager.ExtraAppwidgetId, widgetId);
            bindIntent.PutExtra(AppWidgetManager.ExtraAppwidgetProvider, provider);
            if (!mainActivity.TryStartActivityForResult(bindIntent, ActivityRequestCodes.REQUEST_BIND_APPWIDGET, Resource.String.widgetCreationErrorMessage, nameof(AddWidget)))
            {
                widgetIdWaitingForBindPermission = -1;
                DeleteAppWidgetId(widgetId);
            }
        }

        /// <summary>Runs the widget's configuration screen if it has one (AppService adds it after, request 900), else adds it to the desktop.</summary>
        private void ConfigureOrAddWidget(int widgetId)
        {
            // A null info means nothing is bound to the id; -1 is never looked up.
            AppWidgetProviderInfo info = widgetId == -1 ? null : appWidgetManager.GetAppWidgetInfo(widgetId);
            if (info == null)
            {
                Log.Error(TAG, $"{nameof(ConfigureOrAddWidget)}. No widget bound to id {widgetId}");
                // -1 was never allocated, so only a real id is freed.
                if (widgetId != -1)
                {
                    DeleteAppWidgetId(widgetId);
                }
                BaseUtilities.ShowToast(mainActivity, Resource.String.widgetCreationErrorMessage);
                return;
            }

            // With a configuration screen, the widget reaches the desktop only after that screen
            // returns.
            if (info.Configure != null)
            {
                var configureIntent = new Intent(AppWidgetManager.ActionAppwidgetConfigure);
                configureIntent.SetComponent(info.Configure);
                configureIntent.PutExtra(AppWidgetManager.ExtraAppwidgetId, widgetId);
                if (!mainActivity.TryStartActivityForResult(configureIntent, ActivityRequestCodes.CONFIGURE_APPWIDGET, Resource.String.appwidget_not_configurable, nameof(ConfigureOrAddWidget)))
                {
                    DeleteAppWidgetId(widgetId);
                }
                return;
            }

            mainActivity.AppService.AddAppWidgetToDesktopView(widgetId);
        }
        #endregion

        #region Widget ids and views
        public string GetWidgetPackageName(int widgetId)
        {
            // With no known provider the name becomes "widget#42", which still parses back to 42.
            string providerPackage = appWidgetManager.GetAppWidgetInfo(widgetId)?.Provider?.PackageName ?? "widget";
            return $"{providerPackage}{WidgetIdSeparator}{widgetId}";
        }

        /// <summary>The widget id a desktop widget's package name holds; -1 if it holds none.</summary>
        public int GetWidgetIdFromPackageName(string packageName)
        {
            int separator = packageName?.LastIndexOf(WidgetIdSeparator) ?? -1;
            // Examples: "a.b#17" gives 17; null, no '#' or a non-numeric tail gives -1.
            return separator >= 0 && int.TryParse(packageName.Substring(separator + 1), out int widgetId) ? widgetId : -1;
        }

        /// <summary>The view of a desktop widget; null when its widget is no longer bound (e.g. its app was removed).</summary>
        public LauncherAppWidgetHostView CreateView(string packageName)
        {
            int widgetId = GetWidgetIdFromPackageName(packageName);
            AppWidgetProviderInfo info = widgetId == -1 ? null : appWidgetManager.GetAppWidgetInfo(widgetId);
            if (info == null)
            {
                Log.Error(TAG, $"{nameof(CreateView)}. No widget bound for {packageName}");
                return null;
            }
            // The cast holds because OnCreateView always builds a LauncherAppWidgetHostView.
            return (LauncherAppWidgetHostView)CreateView(mainActivity, widgetId, info);
        }

        protected override AppWidgetHostView OnCreateView(Context context, int appWidgetId, AppWidgetProviderInfo appWidget)
        {
            return new LauncherAppWidgetHostView(context);
        }
        #endregion
    }

    /// <summary>A widget's view on the desktop: a long press on it goes to its desktop control (menu, moving, resizing).</summary>
    public class LauncherAppWidgetHostView : AppWidgetHostView
    {
        /// <summary>
        /// The widget's own views take the touches, so the host posts its own long-press check
        /// while intercepting.
        /// </summary>
        private readonly Action checkForLongPress;
        private bool hasPerformedLongPress;
        private float downX, downY;
        private readonly int touchSlop;

        public LauncherAppWidgetHostView(Context context) : base(context)
        {
            // When the desktop control handles the long click, the next intercept call takes the
            // gesture from the widget.
            checkForLongPress = () => hasPerformedLongPress = DesktopAppControl?.PerformLongClick() ?? false;
            touchSlop = ViewConfiguration.Get(context).ScaledTouchSlop;
        }

        public DesktopAppControl DesktopAppControl { get; set; }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            switch (ev.Action)
            {
                case MotionEventActions.Down:
                    hasPerformedLongPress = false;
                    downX = ev.GetX();
                    downY = ev.GetY();
                    PostDelayed(checkForLongPress, ViewConfiguration.LongPressTimeout);
                    break;
                case MotionEventActions.Move:
                    // Movement beyond the touch slop counts as a drag or scroll and cancels the
                    // pending long press.
                    if (Math.Abs(ev.GetX() - downX) > touchSlop || Math.Abs(ev.GetY() - downY) > touchSlop)
                    {
                        RemoveCallbacks(checkForLongPress);
                    }
                    break;
                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    RemoveCallbacks(checkForLongPress);
                    break;
            }
            // True only after the long press fired; the rest of the gesture then goes to this
            // view, not the widget.
            return hasPerformedLongPress;
        }

        public override void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
        {
            // A child that claims the gesture, such as a scrolling list, cancels the pending long
            // press.
            if (disallowIntercept)
            {
                RemoveCallbacks(checkForLongPress);
            }
            base.RequestDisallowInterceptTouchEvent(disallowIntercept);
        }
    }
}
