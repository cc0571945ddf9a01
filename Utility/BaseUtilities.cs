/*
 * Static helpers for the launcher's Android UI: tracking which single dynamic panel is shown,
 * highlighting focused or hovered views, dialogs and toasts, and formatting of dates, sizes,
 * colors and memory figures. They also convert and scale bitmaps and send error or info reports by
 * email. The class keeps static state that every caller shares: the id of the visible panel, a set
 * of highlighted views and a one-slot semaphore for press effects. ConfigureAsyncButtonHandlers
 * subscribes OnFocusChange, which fills the highlighted-view set. UpdateDynamicViewsVisibility
 * reads that set through InFocusView before it swaps panels.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Text.Format;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Views;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Xamarin.Essentials;
using Intent = Android.Content.Intent;
using Object = Java.Lang.Object;
using Uri = Android.Net.Uri;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using ProgressDialog = Com.TalmeRex.Launcher.WinX.Views.Controls.ProgressDialog;
using Orientation = Android.Content.Res.Orientation;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Data.App;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public static class BaseUtilities
    {

        #region All Fields Methods and Constructors

        /// <summary>
        /// Same text as the prefix built into TAG below, exposed so other classes can build
        /// matching log tags.
        /// </summary>
        public const string LogTagPrefix = "TalmeRexWinX_";

        /// <summary>
        /// In a static field initializer the current method is the type's static constructor, so
        /// DeclaringType is BaseUtilities and the tag becomes the prefix followed by
        /// "BaseUtilities".
        /// </summary>
        private static readonly string TAG = "TalmeRexWinX_" + MethodBase.GetCurrentMethod()?.DeclaringType?.Name;

        /// <summary>
        /// One slot, so ShowPressEffectAsync runs its press/unpress pair for only one view at a
        /// time across the whole app.
        /// </summary>
        private static readonly SemaphoreSlim semaphoreSlim = new(1, 1);

        /// <summary>
        /// Views that OnHighlightChange has reported as focused or hovered while storeIt was true.
        /// Unhighlighting a view removes it again.
        /// </summary>
        private static readonly HashSet<View> inFocusViews = new();

        /// <summary>
        /// Id of the dynamic panel that UpdateDynamicViewsVisibility last showed, or null when none
        /// is shown. IsAnyDynamicViewVisible and ResetCurrentVisibleViewId read and clear it.
        /// </summary>
        private static int? currentVisibleViewId = null;

        /// <summary>
        /// Raised by UpdateDynamicViewsVisibility with the requested panel as sender, which is null
        /// when no panel was requested or found.
        /// </summary>
        public static event EventHandler DynamicViewVisibilityChanged;

        public static View InFocusView
        {
            get
            {
                // HashSet enumeration order is not defined, so "last" is whichever element
                // enumerates last, not necessarily the most recently added.
                var retValue = inFocusViews.LastOrDefault();

                // Reading the property empties the set when it holds two or more views, so a
                // second read can return null even though nothing lost focus.
                if (inFocusViews.Count > 1)
                {
                    inFocusViews.Clear();
                }

                return retValue;
            }
        }

        /// <summary>
        /// Color.ParseColor throws on text it cannot parse, such as an empty or malformed string,
        /// and the catch then leaves the badge color unchanged.
        /// </summary>
        public static void SetBadgeColor(this LinearLayout badge, string colorString)
        {
            try
            {
                var color = Color.ParseColor(colorString);

                SetBadgeColor(badge, color);
            }
            catch { }
        }

        public static void SetBadgeColor(this LinearLayout badge, Color color)
        {
            // Mutate gives this badge its own drawable state, so recoloring it does not recolor
            // other views that share the same background resource. The cast requires the badge
            // background to be a GradientDrawable.
            GradientDrawable backgroundGradient = (GradientDrawable) badge.Background.Mutate();
            backgroundGradient.SetColor((int)color);
            badge.Background = backgroundGradient;
        }

        public static ProgressDialog ShowProgressDialog(MainActivityBase mainActivity, Action cancelAction,
            string title, int messageResource, int maxProgressValue)
        {
            // A fixed fragment tag, so every progress dialog is registered with the fragment
            // manager under the same name.
            const string fragmentKey = "progressDialog_fragment";

            ProgressDialog progressDialog =
                new ProgressDialog(title, messageResource, maxProgressValue, cancelAction);

            progressDialog.Show(mainActivity.SupportFragmentManager, fragmentKey);

            return progressDialog;
        }

        public static void SetContentDescription(View view, string content)
        {
            try
            {
                view.ContentDescription = content;
            }
            catch { }
        }

        /// <summary>
        /// Enum.TryParse is case-sensitive and also accepts numeric text. Null, empty or unknown
        /// names fall back to StorageMediaType.None.
        /// </summary>
        public static StorageMediaType GetStorageMediaType(this string storageMediaType)
        {
            if (Enum.TryParse(storageMediaType, out StorageMediaType result))
            {
                return result;
            }

            return StorageMediaType.None;
        }

        public static void ShowAlertDialog(AlertDialog dialog)
        {
            try
            {
                dialog.Show();
            }
            catch
            {}
        }

        public static void UpdateProgressBarProgress(int progressPercentage, ProgressBar progressBar)
        {
            progressBar.Progress = progressPercentage;

            // Only exactly 100 hides the bar. Any other value, including one above 100, leaves it
            // visible.
            progressBar.Visibility = progressPercentage == 100 ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// An empty or null filter matches every app. Otherwise the label is compared with
        /// culture-aware case-insensitive matching and the package name ordinally, so "chr" matches
        /// a package such as com.android.chrome.
        /// </summary>
        public static bool SearchAppsFilterPredicate(this App app, string filterString)
        {
            if (!string.IsNullOrEmpty(filterString))
            {
                if (!((app.Label != null && app.Label.Contains(filterString, StringComparison.CurrentCultureIgnoreCase)) ||
                      (app.PackageName != null && app.PackageName.Contains(filterString, StringComparison.OrdinalIgnoreCase))))
                {
                    return false;
                }
            }

            return true;
        }

        public static int BatteryCharge
        {
            get {
                int retValue = 50;

                try
                {
                    // ChargeLevel is a fraction, so 0.456 becomes 46. If the read throws, the 50
                    // set above is returned.
                    retValue = (int)Math.Round(Battery.ChargeLevel * 100d);
                }
                catch { }

                return retValue;
            }
        }

        public static BatteryState BatteryState
        {
            get
            {
                // Falls back to NotCharging when Battery.State throws.
                BatteryState retValue = Xamarin.Essentials.BatteryState.NotCharging;

                try
                {
                    retValue = Battery.State;
                }
                catch { }

                return retValue;
            }
        }

        public static int TopDesktopPadding { get; set; } = 0;

        public static int LeftDesktopPadding { get; set; } = 0;

        /// <summary>
        /// ContextCompat resolves the color against the context's theme and returns a packed ARGB
        /// int, which is wrapped as a Color.
        /// </summary>
        public static Color ConvertColorResourceToColor(Context context, int colorResource)
        {
            return new Color(ContextCompat.GetColor(context, colorResource));
        }

        public static bool IsAnyDynamicViewVisible()
        {
            return currentVisibleViewId != null;
        }

        public static void ResetCurrentVisibleViewId()
        {
            currentVisibleViewId = null;
        }

        /// <summary>
        /// Keeps at most one dynamic panel open. It hides the recorded panel, then shows, hides or
        /// toggles the requested one, and raises DynamicViewVisibilityChanged when visibility
        /// changed. For example, with panel A open, a call for B hides A and shows B. A second call
        /// for B with show false hides B and sets the recorded id to null. A call with a null id
        /// just hides whatever is open. The return value is the requested panel, or null if it was
        /// not found.
        /// </summary>
        public static View UpdateDynamicViewsVisibility(this MainActivityBase context, int? currentViewId, out bool wasAnythingVisible,
            bool show = false)
        {
            bool raiseEvent = false;
            wasAnythingVisible = false;

            // A destroyed activity has no usable view tree, so the method returns null without
            // touching the recorded id or firing the event.
            if (context.IsDestroyed)
            {
                return null;
            }

            // Handle focus of current visible view
            OnFocusChange(InFocusView, new View.FocusChangeEventArgs(false), true);

            // The OnFocusChange call above removes the highlight from the view that InFocusView
            // reports and drops it from the tracked set before panels change.
            DynamicViewLayoutBase currentView;

            // Hide current visible view
            if (currentVisibleViewId != null)
            {
                // This lookup is not guarded by try, unlike the one for the requested panel below.
                DynamicViewLayoutBase dynamicViewLayout = context.FindViewById<DynamicViewLayoutBase>(currentVisibleViewId.Value);

                // wasAnythingVisible becomes true whenever the recorded panel still exists, even
                // when it is the same panel that is about to be toggled.
                if (dynamicViewLayout != null && !dynamicViewLayout.IsDisposed)
                {
                    wasAnythingVisible = true;

                    // When the requested id equals the recorded one, the panel is left alone here
                    // so the toggle logic below decides its state.
                    if (currentViewId != currentVisibleViewId)
                    {
                        dynamicViewLayout.ChangeVisibilityWithAnimation(ViewStates.Gone);
                        currentVisibleViewId = null;
                        raiseEvent = true;
                    }
                }
            }

            // Show new one. Toggle visibility if the panel is currently visible
            currentView = null;

            if (currentViewId != null)
            {
                try
                {
                    currentView = context.FindViewById<DynamicViewLayoutBase>(currentViewId.Value);
                }
                catch { }

                // If the requested panel is missing or disposed, nothing is shown and the recorded
                // id stays as the first block left it, so a null id after a hide is kept.
                if (currentView != null && !currentView.IsDisposed)
                {
                    raiseEvent = true;
                    // This is the toggle. A visible panel is hidden unless show is true, in which
                    // case it is re-shown and no event is raised because nothing changed.
                    if (currentView.Visibility == ViewStates.Visible)
                    {
                        if (show)
                        {
                            currentView.ChangeVisibilityWithAnimation(ViewStates.Visible);
                            currentVisibleViewId = currentViewId;
                            raiseEvent = false;
                        }
                        else
                        {
                            currentView.ChangeVisibilityWithAnimation(ViewStates.Gone);
                            currentVisibleViewId = null;
                        }
                    }
                    else
                    {
                        currentView.ChangeVisibilityWithAnimation(ViewStates.Visible);
                        currentVisibleViewId = currentViewId;
                    }
                }
            }

            // The keyboard is hidden before listeners run, so handlers see the panel change
            // without an on-screen keyboard still open.
            if (raiseEvent)
            {
                HideSoftKeyboard(context, context.CurrentFocus);

                DynamicViewVisibilityChanged?.Invoke(currentView, new EventArgs());
            }

            // Callers get the requested panel even when it was just toggled to Gone, so they need
            // to check its Visibility rather than assume it is open.
            return currentView;
        }

        /// <summary>
        /// Works only when the view's layout params are RelativeLayout params. Each case first
        /// removes the opposite alignment rule on the same axis, so the view never holds both top
        /// and bottom, or both left and right. Any other taskbar position leaves the rules as they
        /// are.
        /// </summary>
        public static void SetLayoutPositionBasedOnTaskbarPosition(MainActivityBase mainActivity, LinearLayout currentView)
        {
            RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams) currentView.LayoutParameters;

            switch (mainActivity.LauncherSettings.CurrentTaskbarPosition)
            {
                case TaskbarPosition.Bottom:
                    layoutParams.RemoveRule(LayoutRules.AlignParentTop);
                    layoutParams.AddRule(LayoutRules.AlignParentBottom);
                    break;
                case TaskbarPosition.Top:
                    layoutParams.RemoveRule(LayoutRules.AlignParentBottom);
                    layoutParams.AddRule(LayoutRules.AlignParentTop);
                    break;
                case TaskbarPosition.LeftVertical:
                    layoutParams.RemoveRule(LayoutRules.AlignParentRight);
                    layoutParams.AddRule(LayoutRules.AlignParentLeft);
                    break;
                case TaskbarPosition.RightVertical:
                    layoutParams.RemoveRule(LayoutRules.AlignParentLeft);
                    layoutParams.AddRule(LayoutRules.AlignParentRight);
                    break;
            }
        }

        /// <summary>
        /// Only configures the handlers once. Do not use for dynamic buttons or any button whose content changes without recreating the button
        /// </summary>
        /// <param name="button"></param>
        /// <param name="eventHandler"></param>
        public static void ConfigureAsyncButtonHandlers(this View button, EventHandler eventHandler)
        {
            // make sure it has no existing handler and then add it.
            if (!button.HasOnClickListeners)
            {
                // Because of the HasOnClickListeners check, a second call with a different handler
                // adds nothing, and the first handler stays attached.
                button.Click += eventHandler;
            }

            // FocusChanged happens when pressing up and down keys
            button.FocusChange -= OnFocusChange;
            // Removing before adding keeps exactly one OnFocusChange subscription however many
            // times this is called.
            button.FocusChange += OnFocusChange;
        }

        /// <summary>
        /// Both arguments must be non-null. With a null handler, the focus handler also stays
        /// attached.
        /// </summary>
        public static void RemoveButtonHandlers(this View button, EventHandler eventHandler)
        {
            if (button != null && eventHandler != null)
            {
                button.Click -= eventHandler;
                button.FocusChange -= OnFocusChange;
            }
        }

        /// <summary>
        /// Extension on object so it can be used directly as a FocusChange handler. The sender must
        /// be a View, or the cast throws before any guard runs.
        /// </summary>
        public static void OnFocusChange(this object sender, View.FocusChangeEventArgs e)
        {
            OnHighlightChange((View) sender, true, e.HasFocus);
        }

        /// <summary>
        /// The storeIt variant lets a caller change the highlight without touching the tracked set
        /// when it passes false. UpdateDynamicViewsVisibility passes true.
        /// </summary>
        public static void OnFocusChange(this object sender, View.FocusChangeEventArgs e, bool storeIt)
        {
            OnHighlightChange((View) sender, true, e.HasFocus, storeIt);
        }

        /// <summary>
        /// Hover handler that also changes the background color. The NoColorChange variant below
        /// only updates the tracked set.
        /// </summary>
        public static void OnViewHover(this object sender, View.HoverEventArgs e)
        {
            OnHover((View) sender, e, true);
        }

        public static void OnViewHoverNoColorChange(object sender, View.HoverEventArgs e)
        {
            OnHover((View) sender, e, false);
        }

        private static void OnHover(View view, View.HoverEventArgs e, bool colorChange)
        {
            // Only enter and exit events count. Hover-move and any other action are ignored.
            if (e.Event.Action == MotionEventActions.HoverEnter)
            {
                OnHighlightChange(view, colorChange, true);
            }
            else if (e.Event.Action == MotionEventActions.HoverExit)
            {
                OnHighlightChange(view, colorChange, false);
            }
        }

        /// <summary>
        /// A gain of focus applies the HoverEnter background and records the view. A loss applies
        /// HoverExit and forgets it. storeIt false changes only the color. Any failure, including
        /// in color handling, is swallowed.
        /// </summary>
        private static void OnHighlightChange(View view, bool colorChange, bool hasFocus, bool storeIt = true)
        {
            if (view == null)
            {
                return;
            }

            try
            {
                if (hasFocus)
                {
                    if (colorChange)
                    {
                        ModifyBackgroundColor(view, ViewState.HoverEnter);
                    }

                    // do not store the dummy needed views for state changes
                    if (storeIt && !inFocusViews.Contains(view))
                    {
                        inFocusViews.Add(view);
                    }
                }
                else
                {
                    if (colorChange)
                    {
                        ModifyBackgroundColor(view, ViewState.HoverExit);
                    }

                    if (storeIt && inFocusViews.Contains(view))
                    {
                        inFocusViews.Remove(view);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disabled buttons get the theme's dull contrast color, so enabled state and text color
        /// always change together.
        /// </summary>
        public static void ChangeButtonState(TextView button, bool enable)
        {
            button.Enabled = enable;
            button.SetTextColor(enable ? ThemeUtilities.MyTextColor : ThemeUtilities.MyDullTextContrastColor);
        }

        /// <summary>
        /// The keyboard is hidden only when a focused view supplies a window token. The finally
        /// block re-applies full-screen mode every time, because hiding the keyboard can bring back
        /// the system bars.
        /// </summary>
        public static void HideSoftKeyboard(MainActivityBase context, View currentFocus)
        {
            try
            {
                if (currentFocus != null)
                {
                    InputMethodManager imm = (InputMethodManager) context.GetSystemService(Context.InputMethodService);
                    imm.HideSoftInputFromWindow(currentFocus.WindowToken, HideSoftInputFlags.None);
                }
            }
            catch
            {}
            finally
            {
                context.FullScreenImmersive();
            }
        }

        /// <summary>
        /// On a failure the user gets an optional toast, and a benign-exception report including
        /// the URI is always sent.
        /// </summary>
        public static async Task OpenBrowserAsync(this MainActivityBase mainActivity, string uri, bool displayToast = true)
        {
            try
            {
                // SystemPreferred lets the platform choose between a custom tab and the external
                // browser. LaunchAdjacent asks for the adjacent window when the launcher runs apps
                // in multi-screen mode.
                BrowserLaunchOptions options = new BrowserLaunchOptions()
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    Flags = mainActivity.LauncherSettings.LaunchAppsInMultiScreen
                        ? BrowserLaunchFlags.LaunchAdjacent
                        : BrowserLaunchFlags.None
                };

                await Xamarin.Essentials.Browser.OpenAsync(uri, options);
            }
            catch (Exception ex)
            {
                if (displayToast)
                {
                    string error =  string.Format(mainActivity.GetString(Resource.String.couldNotOpenUriErrorFormat), uri);

                    ShowToast(mainActivity, error);
                }

                SendEmailForBenignException(mainActivity, ex, "Uri:" + uri);
            }
        }

        public static void FullScreenImmersive(MainActivityBase mainActivity, Window window)
        {
            try
            {
                // Returns early when there is nothing to hide, meaning the status bar is shown and
                // the navigation bar is shown. Null arguments or settings also return here.
                if (window == null || mainActivity == null
                ||mainActivity.LauncherSettings == null ||
                (!mainActivity.LauncherSettings.HideAndroidStatusBar && mainActivity.LauncherSettings.ShowAndroidNavigationBar))
                {
                    return;
                }

                // API 30 and above use WindowInsetsController, while older versions fall back to
                // the SystemUiVisibility flags.
                if ((int) Build.VERSION.SdkInt >= 30)
                {
                    IWindowInsetsController? windowInsetsController = window.DecorView.WindowInsetsController;

                    // Configure the behavior of the hidden system bars.
                    if (windowInsetsController != null)
                    {
                        // Each bar type is 0 when it should stay visible, so the OR below hides
                        // only the bars the settings ask to hide.
                        var naviationBars = mainActivity.LauncherSettings.ShowAndroidNavigationBar ? 0 : WindowInsets.Type.NavigationBars();
                        var statusBar = mainActivity.LauncherSettings.HideAndroidStatusBar ? WindowInsets.Type.StatusBars() : 0;

                        windowInsetsController.Hide(naviationBars | statusBar);
                        // System bars hidden this way reappear temporarily on a swipe from the
                        // edge and then hide again.
                        windowInsetsController.SystemBarsBehavior = (int)WindowInsetsControllerBehavior.ShowTransientBarsBySwipe;
                    }
                }
                else
                {
                    // The new flags are ORed into the current ones, so this never clears a flag
                    // already set. For example, with the navigation bar shown and the status bar
                    // hidden, the added flags are Fullscreen, LayoutFullscreen and
                    // ImmersiveSticky.
                    int flags = ((int)window.DecorView.SystemUiVisibility
                                 // Hide navigation bars
                                 | (mainActivity.LauncherSettings.ShowAndroidNavigationBar ? 0 : (int)SystemUiFlags.HideNavigation)
                                 // Hide status bars 
                                 | (mainActivity.LauncherSettings.HideAndroidStatusBar
                                     ? ((int) SystemUiFlags.Fullscreen | (int) SystemUiFlags.LayoutFullscreen)
                                     : 0)
                                 // Set flag for Immersive mode on
                                 | (int) SystemUiFlags.ImmersiveSticky);
                    window.DecorView.SystemUiVisibility = (StatusBarVisibility)flags;
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns milliseconds since the Unix epoch: ticks are 100 ns, so dividing the tick
        /// difference by 10000 gives ms. The DateTime Kind is ignored, so a local time gives a
        /// local-based count.
        /// </summary>
        public static long DateTimeInLong(DateTime date)
        {
            //Defining 01/01/1970 as 0
            long l1 = date.Ticks;
            long l2 = new DateTime(1970, 1, 1).Ticks;
            return (l1 - l2) / 10000;
        }

        public static DateTime ConvertLongToDateTime(this long dateNum, bool utc = false)
        {
            // Zero or negative input is treated as "no date" and returns DateTime.MinValue.
            if (dateNum <= 0)
            {
                return DateTime.MinValue;
            }

            //Defining 01/01/1970 as 0
            long l2 = new DateTime(1970, 1, 1).Ticks;

            // The millisecond count is read as UTC, then converted to the device's local zone
            // unless utc is requested.
            DateTime dateTime = new DateTime((l2 + (dateNum*10000)),  DateTimeKind.Utc);

            // return as local
            if (!utc)
            {
                dateTime = dateTime.ToLocalTime();
            }

            return dateTime;
        }

        /// <summary>
        /// Zero returns an empty string. A negative number still goes on and formats
        /// DateTime.MinValue.
        /// </summary>
        public static string DisplayableDateLocalTime(this MainActivityBase mainActivity, long dateNum, string format)
        {
            if (dateNum == 0)
            {
                return string.Empty;
            }


            DateTime dateTime = ConvertLongToDateTime(dateNum); //Converted to Local DateTime

            string retValue = DateTimeToLocalString(mainActivity, dateTime, format);
            return retValue;
        }

        public static string DateTimeToLocalString(MainActivityBase mainActivity, DateTime dateAndTime, string timeFormat)
        {
            string timeString = TimeToLocalString(mainActivity, dateAndTime, "t");
            string dateString = DateToLocalString(mainActivity, dateAndTime, "d");

            // timeFormat is a composite format where {0} is the short date and {1} is the short
            // time. For example, "{0} {1}" puts the date first.
            return string.Format(timeFormat, dateString, timeString);
        }

        /// <summary>
        /// On 24-hour devices the format becomes "HH:mm" for "t" and "HH:mm:ss" for anything else.
        /// Otherwise the format is used with the activity's culture. A null activity or an
        /// exception falls back to the thread's current culture.
        /// </summary>
        public static string TimeToLocalString(MainActivityBase mainActivity, DateTime dateAndTime, string format)
        {
            string toLocalFormat = format;

            try
            {
                if (mainActivity != null)
                {
                    if (DateFormat.Is24HourFormat(mainActivity))
                    {
                        toLocalFormat = format == "t" ? "HH:mm" : "HH:mm:ss";
                    }

                    return dateAndTime.ToString(toLocalFormat, mainActivity.CurrentCulture);
                }
            }
            catch
            {}

            return dateAndTime.ToString(toLocalFormat);
        }

        /// <summary>
        /// If the activity is null or its culture fails, the date is formatted with the thread's
        /// current culture.
        /// </summary>
        public static string DateToLocalString(MainActivityBase mainActivity, DateTime dateAndTime, string format)
        {
            try
            {
                return dateAndTime.ToString(format, mainActivity.CurrentCulture);
            }
            catch
            {}

            return dateAndTime.ToString(format);
        }




        /// <summary>
        /// Key is the name followed by the package name, or by the label when the package name is
        /// null or empty.
        /// </summary>
        public static string GetWindowViewId(string packageName, string name, string label)
        {
            string keyAdditions = string.IsNullOrEmpty(packageName) ? label : packageName;
         return name + keyAdditions;
        }

        /// <summary>
        /// Each unit is used until it reaches 10 of the next one. 1024 gives "1024 Bytes",
        /// 5,000,000 gives 4882 KB (4 MB is under 10), and 20,000,000 gives 19531 KB, 19 MB and 0
        /// GB, so "19 MB". Values are truncated, not rounded.
        /// </summary>
        public static string DisplayableBytes(long sizeInBytes)
        {
            if (sizeInBytes <= 1024)
            {
                return $"{sizeInBytes} Bytes";
            }

            long sizeInKB = sizeInBytes /1024;

            int sizeInMB = (int)(sizeInKB / 1024);

            if (sizeInMB < 10)
            {
                return $"{sizeInKB} KB";
            }

            int sizeInGB = sizeInMB/1024;

            if (sizeInGB < 10)
            {
                return $"{sizeInMB} MB";
            }

            int sizeInTB = sizeInGB / 1024;

            if (sizeInTB < 10)
            {
                return $"{sizeInGB} GB";
            }

            return $"{sizeInTB} TB";
        }

        public static Orientation GetCurrentScreenOrientation(Context context)
        {
            return context.Resources.Configuration.Orientation;
        }

        /// <summary>
        /// Above API 24 the first entry of the locale list is used. API 24 and below use the single
        /// Configuration.Locale.
        /// </summary>
        public static Java.Util.Locale DeviceLocale(MainActivityBase mainActivity)
        {
            if ((int)Build.VERSION.SdkInt > 24)
            {
                return mainActivity.Resources.Configuration.Locales.Get(0);
            }

            return mainActivity.Resources.Configuration.Locale;
        }

        /// <summary>
        /// For dual apps, the display name is in the format of packageName:userId
        /// Specify isCurrentUser to only return the display name if it belongs to the current user
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="isCurrentUser">chek if it belongs to the current user</param>
        /// <param name="userAgentId">agentId to be returned if it does not belong to the current user</param>
        /// <returns></returns>
        public static string ParsePackageNameForDualApps(this string packageName, out bool isCurrentUser, out long userAgentId)
        {
            userAgentId = 0;
            var retValue = packageName;

            // Text without a colon belongs to the current user and comes back unchanged, with
            // userAgentId 0.
            isCurrentUser = string.IsNullOrEmpty(packageName) || !packageName.Contains(':');
           
            try
            {
                if (isCurrentUser)
                {
                    return retValue;
                }

                // For example, "com.example:10" returns "com.example" with userAgentId 10. Only
                // the second segment is parsed, so in "a:b:c" the "c" is ignored.
                var segments = packageName.Split(":", StringSplitOptions.None);

                // If the number fails to parse, the catch keeps the full original text as the
                // result, with userAgentId 0 and isCurrentUser false.
                userAgentId = long.Parse(segments[1], CultureInfo.InvariantCulture);

                retValue = segments[0];
            }
            catch
            { }

            return retValue;
        }

        /// <summary>
        /// Passing the activity's resources lets the drawable use the display density when it sizes
        /// the bitmap.
        /// </summary>
        public static Drawable ConvertBitmapToDrawable(MainActivityBase mainActivity, Bitmap? bitmap)
        {
            if (bitmap == null)
            {
                return null;
            }

            return new BitmapDrawable(mainActivity.Resources, bitmap);
        }

        public static Color GetColorForContactThumbnails(long contactId)
        {
            Color[] colors = BaseConstants.ThumbnailColors;

            // This method ensures that we always get the same color for the same contact.
            long colorIndex = contactId % colors.Length;

            // The remainder picks a stable slot. For example, with 5 colors, contact 7 and contact
            // 12 both get index 2.
            Color color = colors[colorIndex];

            return color;
        }

        /// <summary>
        /// Recomputes how many columns fit and reassigns every child's row and column in order. For
        /// example, a width of 1000 with columns of 240 gives 4 columns, so child 9 goes to row 2,
        /// column 1. A non-positive width or column size does nothing.
        /// </summary>
        public static void OrganizeGridLayoutColumns(this GridLayout gridLayout, int availableWidth, int columnWidth)
        {
            if (availableWidth <= 0 || columnWidth <= 0)
            {
                return;
            }

            int newColumnNumber = availableWidth/columnWidth;

            // At least one column is kept, even when a single column is wider than the available
            // space.
            newColumnNumber = Math.Max(1, newColumnNumber);

            // No work is done when the count is already right, so children keep their current
            // positions.
            if (newColumnNumber == gridLayout.ColumnCount)
            {
                return;
            }

            // set the new column if it is not decreasing
            if (newColumnNumber > gridLayout.ColumnCount)
            {
                // A growing count is set before the children move, and a shrinking count only
                // after the loop. This way the column count is never lower than a column index
                // some child still holds.
                gridLayout.ColumnCount = newColumnNumber;
            }

            int childCount = gridLayout.ChildCount;
            for (int counter = 0; counter < childCount; counter++)
            {
                // Fills rows left to right: column is the remainder and row is the quotient of the
                // child index by the column count.
                int columnCounter = counter % newColumnNumber;
                int rowCounter = counter / newColumnNumber;

                View child = gridLayout.GetChildAt(counter);

                GridLayout.LayoutParams layoutParams = child.LayoutParameters as GridLayout.LayoutParams;

                // reset the columns and rows positions
                layoutParams.ColumnSpec = GridLayout.InvokeSpec(columnCounter);
                layoutParams.RowSpec = GridLayout.InvokeSpec(rowCounter);
                child.LayoutParameters = layoutParams;
            }

            // A relayout is requested because the new specs take effect only on the next layout
            // pass.
            gridLayout.RequestLayout();

            // set the new count
            gridLayout.ColumnCount = newColumnNumber;
        }

        /// <summary>
        /// A negative radius keeps the current corner radius. The stroke is 2 px in strokeColor, or
        /// width 0 when no stroke color is given, which clears any earlier stroke.
        /// </summary>
        public static void SetRoundedViewColorAndRadius(this ViewGroup viewLayout, Color? color, int radius, Color? strokeColor = null)
        {
            try
            {
                // Mutate keeps the change to this view. If the background is missing or is not a
                // GradientDrawable, the calls below throw and the catch applies a flat color
                // instead.
                GradientDrawable backgroundGradient = (GradientDrawable)viewLayout.Background?.Mutate();

                if (color != null)
                {
                    var colorValue = color.Value;
                    backgroundGradient.SetColor((int)colorValue);
                }

                if (radius >= 0)
                {
                    backgroundGradient.SetCornerRadius(radius);
                }

                if (strokeColor != null)
                {
                    backgroundGradient.SetStroke(2, strokeColor.Value);
                }
                else
                {
                    backgroundGradient.SetStroke(0, Color.Transparent);
                }

                viewLayout.Background = backgroundGradient;
            }
            catch
            {
                // As a fallback the background becomes a plain color, which loses the rounded
                // corners and stroke.
                if (color != null && viewLayout != null)
                {
                    viewLayout.SetBackgroundColor(color.Value);
                }
            }
        }

        /// <summary>
        /// The OK action restarts the launcher, and cancel only closes the dialog.
        /// </summary>
        public static void ShowConfirmationDialogForRestartingLauncher(this MainActivityBase mainActivity, int messageResource)
        {
            ShowDialogForConfirmation(mainActivity, () => mainActivity.RestartLauncher(), null,
                Resource.String.power_menu_restartLauncher, messageResource,
                Resource.String.personalize_restartLauncherOkButtonText,
                Resource.String.personalize_restartLauncherCancelButtonText, "");
        }

        /// <summary>
        /// Displays a dialog which essentially asks the user to confirm an action
        /// </summary>
        /// <param name="mainActivity"></param>
        /// <param name="okAction"></param>
        /// <param name="cancelAction">Action to execute when the user clicks on cancel. Action will still be cancelled even if it is null</param>
        /// <param name="titleResource"></param>
        /// <param name="messageResource"></param>
        /// <param name="okButtonResource"></param>
        /// <param name="cancelButtonResource"></param>
        /// <param name="messageString"></param>
        public static void ShowDialogForConfirmation(this MainActivityBase mainActivity, Action okAction, Action cancelAction,
            int titleResource, int messageResource, int okButtonResource = 0, int cancelButtonResource = 0, string messageString = "")
        {
            // The custom ConfirmationDialog fragment is tried first. If showing it throws, a plain
            // AlertDialog with yes and no buttons runs the same actions. Any other failure is
            // swallowed, so the user may see no dialog at all.
            try
            {
                const string fragmentKey = "confirmationDialog_fragment";
                string title = mainActivity.GetString(titleResource);
                // A message resource of 0 or less means the literal messageString is shown. Button
                // resources of 0 give empty button texts.
                string message = messageResource > 0 ? mainActivity.GetString(messageResource) : messageString;
                string okbuttonText = okButtonResource > 0 ? mainActivity.GetString(okButtonResource) : string.Empty;
                string cancelbuttonText = cancelButtonResource > 0 ? mainActivity.GetString(cancelButtonResource) : string.Empty;

                ConfirmationDialog confirmationDialog = new ConfirmationDialog(title, message, okbuttonText, cancelbuttonText, okAction, cancelAction);

                try
                {
                    confirmationDialog.Show(mainActivity.SupportFragmentManager, fragmentKey);
                }
                catch
                {
                    // The fallback dialog ignores the custom button resources and always uses the
                    // yes and no strings.
                    var builder = new AlertDialog.Builder(mainActivity);
                    builder.SetTitle(titleResource);
                    builder.SetMessage(message);
                    builder.SetCancelable(true);
                    builder.SetNegativeButton(Resource.String.no, (s, e) =>
                    {
                        cancelAction?.Invoke();
                    });
                    builder.SetPositiveButton(Resource.String.yes, (s, e) =>
                    {
                        okAction?.Invoke();
                    });
                    ShowAlertDialog(builder.Create());
                }
            }
            catch { }
        }

        public static int GetSystemInt(MainActivityBase mainActivity, string sysetmSetingValue, int mode)
        {
            try
            {
                // The third argument of Settings.System.GetInt is the value returned when the
                // setting is absent, so "mode" works as a default. Any exception gives 0.
                return global::Android.Provider.Settings.System.GetInt(mainActivity.ContentResolver, sysetmSetingValue, mode);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Without a default, the platform throws when the setting is missing, and that also
        /// returns 0.
        /// </summary>
        public static int GetSystemInt(MainActivityBase mainActivity, string sysetmSetingValue)
        {
            try
            {
                return global::Android.Provider.Settings.System.GetInt(mainActivity.ContentResolver, sysetmSetingValue);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// The input is lower-cased, and WPA or PSK is checked before WEP. So
        /// "[WPA2-PSK-CCMP][ESS]" maps to WPA, and a string with none of these words maps to Open.
        /// </summary>
        public static WifiSecurity IsSecure(string capabilities)
        {
            capabilities = capabilities.ToLower();
            if (capabilities.Contains("wpa") || capabilities.Contains("psk"))
            {
                return WifiSecurity.WPA;
            }
            if (capabilities.Contains("wep"))
            {
                return WifiSecurity.WEP;
            }
            return WifiSecurity.Open;
        }

        /// <summary>
        /// The thresholds are in dBm and strict: -85 is Week, -80 and -75 are Medium, and -71 and
        /// above are Good.
        /// </summary>
        public static WifiSignalStrength GetSignalStrength(int rssi)
        {
            if (rssi < -80)
            {
                return WifiSignalStrength.Week;
            }
            if (rssi < -71)
            {
                return WifiSignalStrength.Medium;
            }
            return WifiSignalStrength.Good;
        }

        /// <summary>
        /// Uses the sum of the X and Y distances and needs it to be strictly greater than the
        /// threshold. A move of (3, 4) against a threshold of 7 does not qualify. A null point
        /// gives false.
        /// </summary>
        public static bool IsQualifiedForMotion(Point lastTouchLocation, Point currentTouchLocation, int distanceThresholdForMotion)
        {
            try
            {
                if (currentTouchLocation != null && lastTouchLocation != null)
                {
                    // check that we have performed enough movement to initiate an actual app motion or app tilting along X or Y axis
                    return Math.Abs(currentTouchLocation.X - lastTouchLocation.X) +
                           Math.Abs(currentTouchLocation.Y - lastTouchLocation.Y) > distanceThresholdForMotion;
                }
            }
            catch
            {}

            return false;
        }

        /// <summary>
        /// The threshold is in milliseconds. For example, 500 becomes a half-second TimeSpan.
        /// </summary>
        public static bool IsTimeWithinThreshold(DateTime initialTime, int thresholdInMS, bool isUtc = false)
        {
            TimeSpan currentGapInMs = new TimeSpan(0, 0, 0, 0, thresholdInMS);

            return IsTimeWithinThreshold(initialTime, currentGapInMs, isUtc);
        }

        public static bool IsTimeWithinThreshold(DateTime initialTime, TimeSpan threshholdTimeSpan, bool isUtc = false)
        {
            DateTime currentTime = isUtc ? DateTime.UtcNow : DateTime.Now;

            // initialTime must be in the same kind, local or UTC, as the chosen current time. A
            // future initialTime gives a negative gap, so it always counts as within the
            // threshold.
            bool withinThreshhold = (currentTime - initialTime) < threshholdTimeSpan;

            return withinThreshhold;
        }


        /// <summary>
        /// Resource 0, a negative resource or a null context shows nothing, and lookup errors are
        /// swallowed.
        /// </summary>
        public static void ShowToast(this Context context, int stringResource)
        {
            try
            {
                if (stringResource > 0 && context != null)
                {
                    string message = context.GetString(stringResource);

                    ShowToast(context, message);
                }
            }
            catch { }
        }

        /// <summary>
        /// Null or empty messages are skipped, and the toast always uses the long duration.
        /// </summary>
        public static void ShowToast(this Context context, string message)
        {
            try
            {
                if (!string.IsNullOrEmpty(message))
                {
                    Toast.MakeText(context, message, ToastLength.Long).Show();
                }
            }
            catch { }
        }

        /// <summary>
        /// GetDrawingRect reports local coordinates, offset by any scroll. When they start at (0,
        /// 0) the rectangle is shifted to the view's X and Y in its parent. For example, at X=50
        /// and Y=20 a 100x40 view gives (50, 20, 150, 60). A scrolled view is returned without the
        /// shift.
        /// </summary>
        public static Rect ViewToRectangle(View view)
        {
            int x = (int) view.GetX();
            int y = (int)view.GetY();
            Rect bounds = new Rect();
            view.GetDrawingRect(bounds);

            if (bounds.Left == 0 && bounds.Top == 0)
            {
                bounds.Left = x;
                bounds.Top = y;
                bounds.Right = x + bounds.Right;
                bounds.Bottom = y + bounds.Bottom;
            }

            return bounds;
        }

        #region Custom Actions

        public static void ShowSoftKeyboard(MainActivityBase context, View view)
        {
            try
            {
                // The keyboard is forced open only when the view actually takes focus, so it is
                // never opened without a target.
                if (view.RequestFocus())
                {
                    InputMethodManager imm = (InputMethodManager)context.GetSystemService(Context.InputMethodService);
                    imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
                }
            }
            catch { }
        }

        #endregion

        #region Colors
        /// <summary>
        /// Reads the package version name and parses it as one decimal with an en-US point. "2.15"
        /// gives 2.15, while a name with two points such as "2.1.5" fails and gives 0.
        /// </summary>
        public static decimal GetLauncherCodeVersion(this MainActivityBase mainActivity)
        {
            PackageInfo packageInfo = mainActivity.ApplicationContext.PackageManager.GetPackageInfo(mainActivity.ApplicationContext.PackageName, 0);
            string sVersionName = packageInfo.VersionName;

            bool success = decimal.TryParse(sVersionName, NumberStyles.AllowDecimalPoint, new CultureInfo("en-US"), out decimal lVersionNameNumber);

            return success ? lVersionNameNumber : decimal.Zero;
        }

        /// <summary>
        /// Adds alpha number to exsting.
        /// </summary>
        /// <param name="color"></param>
        /// <param name="alphaNumber"></param>
        /// <returns></returns>
        public static Color AddAlphaToColor(Color color, int alphaNumber)
        {
            // Decompose the HEX colours into its RGBA equivalent
            byte red = color.R;
            byte green = color.G;
            byte blue = color.B;
            // The sum can leave the 0 to 255 range. GetHexColorStringFromRGBA clamps it, so A=200
            // plus 80 gives 255. A Press then Unpress pair returns to the starting alpha only when
            // it started at 175 or below.
            int alpha = color.A + alphaNumber;

            return GetColorFromRGBA(red, green, blue, alpha);
        }


        /// <summary>
        /// Modifies the colour weight. So if you pass 20 as an number, it adds it to the color weight. If -20, subtracts it. Pass byMultiplying to multiply by a number rather than add
        /// </summary>
        /// <param name="color"></param>
        /// <param name="colorWeight"></param>
        /// <param name="byMultiplying"></param>
        /// <returns></returns>
        public static Color ChangeColorWeight(Color color, int colorWeight, bool byMultiplying = false)
        {
            // Decompose the HEX colours into its RGBA equivalent
            int red = byMultiplying ? ((color.R * colorWeight) / 100) : (color.R + colorWeight);
            // With byMultiplying the weight is a percentage, so R=200 at 50 becomes 100. Otherwise
            // it is added, so 200 plus 80 becomes 280 and is clamped to 255. Alpha is kept as it
            // was.
            int green = byMultiplying ? ((color.G * colorWeight) / 100) : (color.G + colorWeight);
            int blue = byMultiplying ? ((color.B * colorWeight) / 100) : (color.B + colorWeight);
            int alpha = color.A;

            return GetColorFromRGBA(red, green, blue, alpha);
        }

        /// <summary>
        /// The channels are turned into a hex string and parsed back into a Color. DarkGray is
        /// returned if parsing throws.
        /// </summary>
        public static Color GetColorFromRGBA(int red, int green, int blue, int alpha, bool skipAlpha = false)
        {
            try
            {
                return Color.ParseColor(GetHexColorStringFromRGBA(red, green, blue, alpha, skipAlpha));
            }
            catch { }

            return Color.DarkGray;
        }

        /// <summary>
        /// Each channel is clamped to 0 to 255 and written as two uppercase hex digits in ARGB
        /// order. For example, (300, -5, 16, 128) becomes "#80FF0010", or "#FF0010" with skipAlpha.
        /// </summary>
        public static string GetHexColorStringFromRGBA(int red, int green, int blue, int alpha, bool skipAlpha)
        {
            red = Math.Max(0, red);
            red = Math.Min(255, red);

            green = Math.Max(0, green);
            green = Math.Min(255, green);

            blue = Math.Max(0, blue);
            blue = Math.Min(255, blue);

            alpha = Math.Max(0, alpha);
            alpha = Math.Min(255, alpha);

            return skipAlpha ? $"#{red:X2}{green:X2}{blue:X2}" : $"#{alpha:X2}{red:X2}{green:X2}{blue:X2}";
        }

        /// <summary>
        /// Alpha is left out by default, giving "#RRGGBB".
        /// </summary>
        public static string GetHexString(this Color color, bool skipAlpha = true)
        {
            byte red = color.R;
            int green = color.G;
            int blue = color.B;
            int alpha = color.A;

            return GetHexColorStringFromRGBA(red, green, blue, alpha, skipAlpha);
        }

        /// <summary>
        /// Reads the string resource through the static MainActivityInstance, which must already be
        /// set. It appends a space and the color to the end, since inserting at Length is the same
        /// as appending.
        /// </summary>
        public static string UpdateIconWithColor(int iconResource, string color)
        {
            string iconResourceString = MainActivityBase.MainActivityInstance.GetString(iconResource);

            return iconResourceString.Insert(iconResourceString.Length, " " + color);
        }
        #endregion


        /// <summary>
        /// Takes memory in MB and converts it to readable text and converts that to a full memory detail
        /// </summary>
        /// <param name="totalMemoryInMB"></param>
        /// <param name="availableMemoryInMB"></param>
        /// <returns></returns>
        public static MemoryDetails ConvertToMemoryDetails(int totalMemoryInMB, int availableMemoryInMB)
        {
            int usedMemoryInMB = totalMemoryInMB - availableMemoryInMB;

            // update fill proceentage
            int fillPercentage = totalMemoryInMB == 0 ? 100 : (usedMemoryInMB * 100) / totalMemoryInMB;

            // The GB switch depends on the total only, so both strings use the same unit. A total
            // of 4096 with 1024 available gives "4.00 GB" and "1.00 GB" with 75% fill, while a
            // total of exactly 1024 stays in MB.
            string totalMemString = totalMemoryInMB > 1024 ? $"{totalMemoryInMB / 1024f:0.00} GB" : $"{totalMemoryInMB} MB";

            string availableMemString = totalMemoryInMB > 1024
                ? $"{availableMemoryInMB / 1024f:0.00} GB"
                : $"{availableMemoryInMB} MB";

            var memoryDetails = new MemoryDetails
            {
                Available = availableMemString,
                Total = totalMemString,
                TotalInMB = totalMemoryInMB,
                AvailableInMB = availableMemoryInMB,
                FillPercentage = fillPercentage
            };

            return memoryDetails;
        }

        /// <summary>
        /// Great fo sending emails about exceptions that were caught but should have been executed successfully
        /// </summary>
        /// <param name="mainActivity"></param>
        /// <param name="ex"></param>
        /// <param name="additionalMessageToLog"></param>
        public static void SendEmailForBenignException(this MainActivityBase mainActivity, Exception ex,
            string additionalMessageToLog)
        {
            // Fixed subject text for every benign report. The exception and hint go through
            // SendEmailForException.
            string emailSubject = "Benign Exception report";

            SendEmailForException(mainActivity, emailSubject, ex, additionalMessageToLog);
        }

        /// <summary>
        /// Great fo sending emails about exceptions that were caught but should have been executed successfully
        /// </summary>
        /// <param name="mainActivity"></param>
        /// <param name="emailSubject"></param>
        /// <param name="ex"></param>
        /// <param name="additionalMessageToLog"></param>
        /// <param name="secondAccount"></param>
        public static void SendEmailForException(MainActivityBase mainActivity, string emailSubject,
            Exception ex, string additionalMessageToLog, bool secondAccount = false)
        {
            try
            {
                // Frame 1 is the direct caller of this method, so calls made through
                // SendEmailForBenignException record that wrapper's name.
                string method = new StackTrace().GetFrame(1).GetMethod().Name;

                string additionalMessage =  !string.IsNullOrEmpty(additionalMessageToLog)
                    ? $" Hint: {additionalMessageToLog}," : string.Empty;

                string mesageToLog = $"Method: {method},{additionalMessage} Error: {ex}";

                // The error is logged locally before the email is attempted, so it appears in the
                // log even if sending fails.
                Log.Error(TAG, $"Error logging in SendEmailForException. Hint: '{mesageToLog}'. Exception: {ex}");

                // The send task is discarded and not awaited, so this returns at once. Any failure
                // inside the task is not seen here.
                Task _ = SendgridEmailService.SendReportEmailAsync(mainActivity, emailSubject, mesageToLog, false, secondAccount);
            }
            catch
            {}
        }

        /// <summary>
        /// Sends info to debug app
        /// </summary>
        /// <param name="mainActivity"></param>
        /// <param name="emailSubject"></param>
        /// <param name="messageToLog"></param>
        /// <param name="usePermanentKey"></param>
        /// <param name="secondAccount"></param>
        public static void SendEmailForInfo(MainActivityBase mainActivity, string emailSubject,
            string messageToLog, bool usePermanentKey, bool secondAccount = false)
        {
            try
            {
                // A null message is sent as an empty string.
                string mesageToLog = !string.IsNullOrEmpty(messageToLog) ? messageToLog : string.Empty;

                Task _ = SendgridEmailService.SendReportEmailAsync(mainActivity, emailSubject, mesageToLog, usePermanentKey, secondAccount);
            }
            catch
            {}
        }

        /// <summary>
        /// The press effect briefly raises the background alpha and then lowers it by the same
        /// amount. The shared semaphore stops two effects from overlapping. Null views are ignored.
        /// </summary>
        public static async Task ShowPressEffectAsync(this View button)
        {
            if (button == null)
            {
                return;
            }

            // The semaphore is released in finally, so an exception during the color change cannot
            // block later press effects.
            await semaphoreSlim.WaitAsync();
            try
            {
                ModifyBackgroundColor(button, ViewState.Press);

                // A 1 ms delay yields once so the pressed color can be drawn before it is undone.
                await Task.Delay(1);

                ModifyBackgroundColor(button, ViewState.Unpress);
            }
            catch
            {}
            finally
            {
                semaphoreSlim.Release();
            }
        }

        public static void ModifyBackgroundColor(this View view, ViewState viewState)
        {
            try
            {
                Color color = view.GetBackgroundColor();
                Color colorToSet;
                // Press and Unpress use a step of 80, while ViewMadeActive and ViewMadeInactive
                // use 100. Any value not equal to one of these four leaves the background as it
                // was.
                switch (viewState)
                {
                    case ViewState.Press:
                        colorToSet = AddAlphaToColor(color, 80);
                        view.SetBackgroundColor(colorToSet);
                        break;

                    case ViewState.ViewMadeActive:
                        colorToSet = AddAlphaToColor(color, 100);
                        view.SetBackgroundColor(colorToSet);
                        break;

                    case ViewState.Unpress:
                        colorToSet = AddAlphaToColor(color, -80);
                        view.SetBackgroundColor(colorToSet);
                        break;

                    case ViewState.ViewMadeInactive:
                        colorToSet = AddAlphaToColor(color, -100);
                        view.SetBackgroundColor(colorToSet);
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// A StateListDrawable gives the bitmap of its current state, which must itself be a
        /// BitmapDrawable. Adaptive icons are drawn into a new bitmap, and every other drawable
        /// type returns null.
        /// </summary>
        public static Bitmap ConvertDrawableToBitmap(this MainActivityBase mainActivity, Drawable drawable)
        {
            if (drawable is StateListDrawable)
            {
                return ((BitmapDrawable)((StateListDrawable)drawable).Current).Bitmap;
            }
            else if (drawable is BitmapDrawable)
            {
                return ((BitmapDrawable)drawable).Bitmap;
            }
            else if (drawable is AdaptiveIconDrawable)
            {
                return CreateBitmapFromAdaptiveIconDrawable(mainActivity, drawable);
            }

            return null;
        }

        /// <summary>
        /// With appendToDesktopFolder, the result is the desktop-folder string, a slash and the
        /// label. Otherwise it is the label alone.
        /// </summary>
        public static string GetFolderAppBreadcrumbPath(MainActivityBase mainActivity, string label, bool appendToDesktopFolder)
        {
            string desktopFolder = mainActivity.GetString(Resource.String.fileExplorer_desktopFolder);

            if (!appendToDesktopFolder)
            {
                return label;
            }

            return $"{desktopFolder}/{label}";
        }

        /// <summary>
        /// Renders the drawable into a new ARGB bitmap at its intrinsic size, or at the device's
        /// default app size when a dimension is 0. scale is fixed at 1, so no resizing happens.
        /// </summary>
        private static Bitmap CreateBitmapFromAdaptiveIconDrawable(MainActivityBase mainActivity, Drawable drawable)
        {
            float scale = 1;
            int width = (drawable.IntrinsicWidth == 0) ? mainActivity.DeviceConstants.AppDefaultSize : drawable.IntrinsicWidth;
            int height = (drawable.IntrinsicHeight == 0) ? mainActivity.DeviceConstants.AppDefaultSize : drawable.IntrinsicHeight;

            Bitmap newBitmap = Bitmap.CreateBitmap((int) (width * scale), (int) (height * scale), Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(newBitmap);

            // The bounds of the drawable must be equal to those of the canvas on which it would be drawn to
            drawable.SetBounds(0, 0, canvas.Width, canvas.Height);

            // Draws the specified layer at full opacity on the canvas newBitmap
            drawable.Draw(canvas);

            return newBitmap;
        }

        /// <summary>
        /// Works as a guard: when the freeze setting is on it shows a toast and returns true so the
        /// caller can skip the layout change. A null activity gives false.
        /// </summary>
        public static bool IsAppLayoutFrozen(this MainActivityBase mainActivity)
        {
            if (mainActivity != null && mainActivity.LauncherSettings.FreezeAppLayout)
            {
                ShowToast(mainActivity, Resource.String.toast_message_layout_frozen);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Asks for confirmation, then removes device-admin rights before requesting the uninstall.
        /// Android does not allow an app to be uninstalled while it is an active device admin.
        /// </summary>
        public static void UninstallLauncher(this MainActivityBase mainActivity)
        {
            ShowDialogForConfirmation(mainActivity, () =>
            {
                mainActivity.DeviceAdminService.DisableActiveAdmin();
                mainActivity.AppService.UninstallApp(mainActivity.PackageName);
            }, null, Resource.String.power_menu_uninstallLauncher, Resource.String.power_menu_uninstallLauncherMessage , Resource.String.Ok, Resource.String.cancel);
        }

        /// <summary>
        /// The Priority and None filters both count as on. Alarms-only and All count as off.
        /// </summary>
        public static bool IsDoNotDisturbModeOn(this NotificationManager notificationManager)
        {
            // if we are allowing notifications through the DoNotDisturb switch then the user has turned on the switch
            // If we are suppressing everything, then the user has turned on the switch
            return notificationManager.CurrentInterruptionFilter == InterruptionFilter.Priority ||
                   notificationManager.CurrentInterruptionFilter == InterruptionFilter.None;
        }

        /// <summary>
        /// Turning on selects Priority, and turning off selects All. Android throws a
        /// SecurityException here without notification-policy access, and nothing in this method
        /// catches it.
        /// </summary>
        public static void UpdateDoNotDisturbMode(NotificationManager notificationManager, bool turnOnDoNotDisturb)
        {
            InterruptionFilter memberToSet = turnOnDoNotDisturb ? InterruptionFilter.Priority : InterruptionFilter.All;
            notificationManager.SetInterruptionFilter(memberToSet);
        }

        /// <summary>
        /// A null or empty bitmap is returned as is. The rotated copy is made with filtering before
        /// the original is optionally recycled.
        /// </summary>
        public static  Bitmap RotateBitmap(Bitmap source, float angle, bool recycleOriginalBitmap)
        {
            if (source == null || source.Width == 0 || source.Height == 0)
            {
                return source;
            }

            var matrix = new Matrix();
            matrix.PostRotate(angle);

            Bitmap newBitmap = Bitmap.CreateBitmap(source, 0, 0, source.Width, source.Height, matrix, true);

            if (recycleOriginalBitmap)
            {
                source.Recycle();
            }

            return newBitmap;
        }

        /// <summary>
        /// Shrinks a bitmap whose longer side is larger than AppMaxSize so that side equals
        /// AppMaxSize. Smaller bitmaps come back unchanged, and a zero-sized one becomes AppMaxSize
        /// square.
        /// </summary>
        public static Bitmap CreateScaledBitmapForAppIcon(MainActivityBase mainActivity, Bitmap bitmap,
            bool recycleOriginalBitmap)
        {
            bool createNewBitmap = false;

            try
            {
                int maxWidthOrHeight = mainActivity.DeviceConstants.AppMaxSize;
                int finalHeight = 0;
                int finalWidth = 0;
                int width = bitmap.Width;
                int height = bitmap.Height;

                if (height == 0 || width == 0)
                {
                    finalWidth = maxWidthOrHeight;
                    finalHeight = maxWidthOrHeight;
                    createNewBitmap = true;
                }
                else if (height > width)
                {
                    // For example, with a 200 wide by 400 tall bitmap and a max of 100, finalWidth
                    // is 100 and finalHeight is 50. Both values are passed below in
                    // height-then-width order, so the result is 50 wide and 100 tall.
                    if (maxWidthOrHeight < height)
                    {
                        createNewBitmap = true;

                        finalWidth = maxWidthOrHeight;
                        finalHeight = (maxWidthOrHeight * width) / height;
                    }
                }
                else
                {
                    if (maxWidthOrHeight < width)
                    {
                        createNewBitmap = true;
                        finalHeight = maxWidthOrHeight;
                        finalWidth = (maxWidthOrHeight * height) / width;
                    }
                }

                // CreateScaledBitmap receives finalHeight as the width and finalWidth as the
                // height, and both branches above set their values with that order in mind.
                return createNewBitmap ? Bitmap.CreateScaledBitmap(bitmap, finalHeight, finalWidth, false) : bitmap;
            }
            finally
            {
                try
                {
                    // The original is recycled only when a new bitmap was made and the caller
                    // asked for it. Otherwise the returned bitmap is the original itself.
                    if (createNewBitmap && recycleOriginalBitmap)
                    {
                        bitmap.Recycle();
                    }
                }
                catch
                { }
            }
        }
        #endregion
    }
}
