/*
 * Builds and runs a Windows-style taskbar as an Android LinearLayout. Initialize looks up the
 * child buttons, tags each one with the id of the dynamic view it opens, and subscribes to app,
 * settings, keyboard, notification, telephony, audio, recycle-bin and window-manager events. A
 * tray of pinned apps is rebuilt from the app service whenever apps are pinned, unhidden or
 * uninstalled, or the recent apps change. A second tray of window pegs mirrors the window manager
 * through a peg-to-window dictionary and a single active peg. Two weak handlers drive timed work:
 * one refreshes the clock and status icons, the other hides the taskbar 3000 ms after a start
 * request when auto-hide is on. Dispose sets isDisposed, which the timed callbacks check, and
 * removes every subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using Android.Util;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using Android.Net.Wifi;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using DateTime = System.DateTime;
using System.Threading.Tasks;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Java.Lang;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Android.Content.PM;
using Android.Net;
using Fragment = AndroidX.Fragment.App.Fragment;
using ConnectivityManager = Android.Net.ConnectivityManager;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Com.TalmeRex.Launcher.WinX.Data.Settings;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    /// <summary>
    /// Implements ITaskbar. Subclasses supply the layout-specific behaviour through the abstract
    /// members declared in the fields region.
    /// </summary>
    public abstract class WindowsTaskBarLayoutBase : LinearLayout, Api.Views.Interfaces.ITaskbar
    {
        #region Fields
        /// <summary>
        /// TAG for logging.
        /// </summary>
        private static readonly string TAG = "TalmeRexWinX_" + typeof(WindowsTaskBarLayoutBase).Name;

        /// <summary>
        /// Member for a weak reference Handler to refresh UI on this Activity.
        /// </summary>
        private WeakHandler handler;

        /// <summary>
        /// Row holding the pinned and recent app controls. Every loop over it casts each child to
        /// PinnedAppControl, so any other kind of child would throw InvalidCastException there.
        /// </summary>
        private LinearLayout appsTray;
        /// <summary>
        /// Time of the last home press that did not complete a double press. OnHomeButtonClick
        /// compares against it and resets it to DateTime.MinValue after a double press, so the next
        /// press starts a new pair.
        /// </summary>
        private DateTime homePageClickTime;
        /// <summary>
        /// Delayed-callback holder for auto-hide. It stays null until late in Initialize, so any
        /// StartHideTaskBarCallbackTimer call made earlier in Initialize does nothing.
        /// </summary>
        private WeakHandler taskbarHideHandler;
        /// <summary>
        /// True while a hide callback is pending. StartHideTaskBarCallbackTimer sets it and
        /// HideTaskBarCallback clears it, so repeated start requests inside the delay post only one
        /// callback.
        /// </summary>
        private bool startingTheHideTaskbarCallback;

        /// <summary>
        /// A container rather than a text view. RefreshBatteryButtonIcon finds the glyph and
        /// percentage text inside it by id, and ResizeButtonsOnTaskbarResize resizes it child by
        /// child.
        /// </summary>
        private LinearLayout batteryButton;
        private Controls.CustomFontTextView volumeButton;
        private Controls.CustomFontTextView wifiButton;
        private Controls.CustomFontTextView bluetoothButton;
        private Controls.CustomFontTextView cellSignalButton;
        /// <summary>
        /// Notification button. Its font-icon text switches between the new-message glyph and the
        /// empty glyph as notifications arrive, are read, or the list empties.
        /// </summary>
        protected Controls.CustomFontTextView quickActionOptionsButton;
        private Controls.CustomFontTextView cortanaButton;
        /// <summary>
        /// Tray of WindowPegControl children, one per window added by the window manager, kept in
        /// step with pegToWindowDictionary.
        /// </summary>
        private LinearLayout windowPegsTrayContainer;
        /// <summary>
        /// The start button exists both as a font glyph and as an image.
        /// LauncherSettings_WindowsStartButtonIconChanged keeps exactly one of the two visible.
        /// </summary>
        protected Controls.CustomFontTextView windowsFontIconButton;
        private Controls.CustomFontTextView contactsButton;
        protected Controls.CustomFontTextView showHiddenTrayButtons;
        protected ImageView windowsIconButton;
        /// <summary>
        /// Clock text. PublishTimeInTimeTray tolerates it being null, which it is until Initialize
        /// finds it.
        /// </summary>
        private TextView timeButton;
        /// <summary>
        /// Set once by Dispose. The two weak-handler callbacks, the notification handler,
        /// OnHomeButtonClick and RefreshTaskBarLiveViews check it, so work posted before disposal
        /// ends without touching released views.
        /// </summary>
        private bool isDisposed = false;

        /// <summary>
        /// Maps each peg in windowPegsTrayContainer to its window. Lookups by peg go straight to
        /// the key; lookups by window scan the entries in FindWindowPegControl. It is null until
        /// Initialize runs.
        /// </summary>
        private Dictionary<Controls.WindowPegControl, IWindowView> pegToWindowDictionary = null;
        /// <summary>
        /// The peg currently drawn as active, or null. It is changed only through
        /// SetActiveWindowPeg, so at most one peg has Active set.
        /// </summary>
        private Controls.WindowPegControl activePegView = null;

        /// <summary>
        /// Hooks the concrete taskbar must supply. Initialize runs the position, thickness and
        /// rounded-corner hooks once with null arguments and also subscribes them, and
        /// WinXSettingsChanged calls the Win11 alignment hook. ValidityCheckForTaskbarPassed gates
        /// keyboard shortcuts and most gestures. ShowTaskbarTemporarily is used by home presses,
        /// gestures and dynamic views, and ToogleTaskbars by the extend gestures.
        /// </summary>
        protected abstract void LauncherSettings_CurrentTaskbarPositionChanged(object sender, EventArgs e);
        protected abstract void LauncherSettings_TaskbarThicknessChanged(object sender, EventArgs e);
        protected abstract void LauncherSettings_LeaveSpaceForRoundedCornersSettingChanged(object sender, EventArgs e);
        protected abstract void LauncherSettings_AlignWin11AppTrayToStartSettingChanged(object sender, EventArgs e);
        protected abstract bool ValidityCheckForTaskbarPassed();
        protected abstract void OnHideTaskBarSettingChanged(object sender, EventArgs e);
        protected abstract void ToogleTaskbars(bool vertical);
        protected abstract void ShowTaskbarTemporarily();
        #endregion
        #region Constructors
        /// <summary>
        /// Standard Android view constructors. None does any setup, so Initialize must be called
        /// once the layout is inflated, because most fields stay null until then.
        /// </summary>
        public WindowsTaskBarLayoutBase(Context context) : base(context)
        {
        }

        public WindowsTaskBarLayoutBase(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WindowsTaskBarLayoutBase(Context context, IAttributeSet attrs,
            int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// Constructor the Xamarin.Android runtime uses to wrap an existing Java instance.
        /// </summary>
        protected WindowsTaskBarLayoutBase(IntPtr javaReference, JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
        }
        #endregion
        #region Implemented Methods
        /// <summary>
        /// Binds the taskbar to the activity and must run once before anything else. Order matters:
        /// child views are looked up before anything touches them, and the refresh handler is
        /// created before its first post. Each settings handler is run once with null arguments
        /// alongside its subscription, so the current settings show immediately rather than after
        /// the next change.
        /// </summary>
        public void Initialize(MainActivityBase mainActivity)
        {
            Log.Info(TAG, "Inside Initialize");
            // MainActivity has to be set first, because PublishTimeInTimeTray and every later step
            // read from it.
            MainActivity = mainActivity;
            timeButton = FindViewById<TextView>(Resource.Id.DateTimeArea);
            // timeButton was assigned on the line above, so the first clock text appears now
            // rather than after the first timer tick.
            PublishTimeInTimeTray();
            pegToWindowDictionary = new Dictionary<Controls.WindowPegControl, Api.Views.Interfaces.IWindowView>();
            windowPegsTrayContainer = FindViewById<LinearLayout>(Resource.Id.iconTray);
            windowsFontIconButton = FindViewById<Controls.CustomFontTextView>(Resource.Id.windowsFontIconButton);
            windowsIconButton = FindViewById<ImageView>(Resource.Id.windowsIconButton);
            cortanaButton = FindViewById<Controls.CustomFontTextView>(Resource.Id.cortanaButton);
            // Needs both start-button views found on the two lines above. It shows the image when
            // a custom start icon bitmap is set and the font glyph otherwise.
            LauncherSettings_WindowsStartButtonIconChanged(null, null);
            batteryButton = FindViewById<LinearLayout>(Resource.Id.batteryButton);
            bluetoothButton = FindViewById<Controls.CustomFontTextView>(Resource.Id.bluetoothButton);
            cellSignalButton = FindViewById<Controls.CustomFontTextView>(Resource.Id.cellButton);
            volumeButton = FindViewById<Controls.CustomFontTextView>(Resource.Id.volumeButton);
            contactsButton = FindViewById<Controls.CustomFontTextView>(Resource.Id.contactsButton);
            wifiButton = FindViewById<Controls.CustomFontTextView>(Resource.Id.wifiButton);

            showHiddenTrayButtons = FindViewById<Controls.CustomFontTextView>(Resource.Id.showHiddenTrayButtons);
            quickActionOptionsButton = FindViewById<Controls.CustomFontTextView>(Resource.Id.quickActionOptionsButton);

            LeftsideContainer = FindViewById<LinearLayout>(Resource.Id.windowsButtonTrayContainer);
            appsTray = FindViewById<LinearLayout>(Resource.Id.appsTray);


            // Each button's Tag holds the resource id of the dynamic view it toggles, and the
            // shared OnButtonClickAsync(object, EventArgs) reads that Tag back as an int. A button
            // wired to that handler without an int Tag would fail inside its try and only log the
            // error. The two start buttons and Bluetooth use their own handlers and carry no Tag.
            windowsFontIconButton.ConfigureAsyncButtonHandlers(OnWindowsButtonClickAsync);
            windowsIconButton.ConfigureAsyncButtonHandlers(OnWindowsButtonClickAsync);
            cortanaButton.Tag = Resource.Id.searchViewLayout;
            cortanaButton.ConfigureAsyncButtonHandlers(OnButtonClickAsync);
            batteryButton.Tag = Resource.Id.batteryViewLayout;
            batteryButton.ConfigureAsyncButtonHandlers(OnButtonClickAsync);
            bluetoothButton.ConfigureAsyncButtonHandlers(OnBluetoothButtonClick);
            cellSignalButton.Tag = Resource.Id.cellSignalViewLayout;
            cellSignalButton.ConfigureAsyncButtonHandlers(OnButtonClickAsync);
            volumeButton.Tag = Resource.Id.volumeViewLayout;
            volumeButton.ConfigureAsyncButtonHandlers(OnButtonClickAsync);
            contactsButton.Tag = Resource.Id.contactsViewLayout;
            contactsButton.ConfigureAsyncButtonHandlers(OnButtonClickAsync);
            wifiButton.Tag = Resource.Id.wifiViewLayout;
            wifiButton.ConfigureAsyncButtonHandlers(OnButtonClickAsync);
            timeButton.Tag = Resource.Id.timeViewLayout;
            timeButton.ConfigureAsyncButtonHandlers(OnButtonClickAsync);
            showHiddenTrayButtons.Tag = Resource.Id.collapsedTrayViewLayout;
            showHiddenTrayButtons.ConfigureAsyncButtonHandlers(OnButtonClickAsync);
            quickActionOptionsButton.Tag = Resource.Id.quickActionViewLayout;
            quickActionOptionsButton.ConfigureAsyncButtonHandlers(OnButtonClickAsync);

            MainActivity.AppService.GetAllInstalledApps();
            MainActivity.FindViewById<TimeViewLayout>(Resource.Id.timeViewLayout).InitializePublic();

            // Callback for the refresh handler. It stops if the taskbar has been disposed;
            // otherwise RefreshTaskBarLiveViews updates the views and reposts it, which forms the
            // repeating refresh. Exceptions are swallowed here.
            Action callback = () =>
            {
                try
                {
                    if (isDisposed)
                        return;
                    RefreshTaskBarLiveViews();
                }
                catch
                {
                }
            };
            this.handler = new WeakHandler(callback);
            // Fills the apps tray from the current pinned apps, and from the recent apps when that
            // setting is on.
            InitializePinnedAppsView();
            MainActivity.AppService.AppsPinned += AppService_AppsPinned;
            MainActivity.AppService.AppUninstalledBackgroundThread += AppService_AppUninstalled;
            MainActivity.AppService.AppUnhiddenOnBackgroundThread += AppService_HiddenAppsStatusChanged;
            MainActivity.AppService.PinnedAppsChanged += AppService_PinnedAppsChanged;
            // Recent-app changes rebuild the same tray as pin changes, but only while recent apps
            // are shown. LauncherSettings_ShowRecentAppsOnTaskbarSettingChanged later adds or
            // removes this subscription.
            if (MainActivity.LauncherSettings.ShowRecentAppsOnTaskbar)
            {
                MainActivity.AppService.RecentlyUsedAppsChanged += AppService_PinnedAppsChanged;
            }

            MainActivity.LauncherSettings.ShowRecentAppsOnTaskbarSettingChanged +=
                LauncherSettings_ShowRecentAppsOnTaskbarSettingChanged;
            MainActivity.LauncherSettings.CurrentTaskbarPositionChanged += LauncherSettings_CurrentTaskbarPositionChanged;

            // The first refresh runs 3000 ms after Initialize, and each refresh then schedules the
            // next one.
            this.handler.PostDelayed(3000);
            // Applies the background colour and the start glyph for the current style and theme.
            // It also calls the Win11 alignment hook.
            WinXSettingsChanged();

            // Registers the keyboard handlers. Dispose passes false to remove the same set.
            AddKeyboardEventsListeners(true);
            AddLauncherSettingsListeners();

            MainActivity.LauncherAudioService.RingerChanged += AudioService_RingerChanged;

            // Created only after AddLauncherSettingsListeners, so a hide-timer start during that
            // call finds this field null and does nothing. The StartHideTaskBarCallbackTimer call
            // at the end of Initialize starts the first countdown.
            taskbarHideHandler = new WeakHandler(() =>
            {
                if (isDisposed)
                    return;
                HideTaskBarCallback();
            });
            BaseUtilities.DynamicViewVisibilityChanged += Utilities_DynamicViewVisibilityChanged;
            MainActivity.TelephoneService.OnPhoneCallStateChanged += TelephoneService_OnPhoneCallStateChanged;
            MainActivity.RecycleBinMappingData.RecycleBinFillStateChanged += RecycleBinMappingData_RecycleBinFillStateChanged;

            MainActivity.NotificationDataList.NotificationDataChangedAsync +=
                NotificationDataList_NotificationDataChangedAsync;
            MainActivity.NotificationDataList.NotificationsRead += NotificationDataList_NotificationRead;

            // Applies the current thickness now, then follows later changes through the
            // subscription.
            LauncherSettings_TaskbarThicknessChanged(null, null);
            MainActivity.LauncherSettings.TaskbarThicknessChanged += LauncherSettings_TaskbarThicknessChanged;
            LauncherSettings_LeaveSpaceForRoundedCornersSettingChanged(null, null);
            MainActivity.LauncherSettings.LeaveSpaceForRoundedCornersSettingChanged +=
                LauncherSettings_LeaveSpaceForRoundedCornersSettingChanged;
            MainActivity.LauncherSettings.LauncherStyleChanged += WinXSettingsChanged;
            MainActivity.LauncherSettings.TaskbarTransparencyChanged += WinXSettingsChanged;
            MainActivity.LauncherSettings.WindowsStartButtonIconChanged += LauncherSettings_WindowsStartButtonIconChanged;
            MainActivity.LauncherSettings.AlignWin11AppTrayToStartSettingChanged += LauncherSettings_AlignWin11AppTrayToStartSettingChanged;
            MainActivity.WindowsManagerBase.WindowViewAdded += WindowsManagerBase_WindowViewAdded;
            MainActivity.WindowsManagerBase.WindowViewRemoved += WindowsManagerBase_WindowViewRemoved;
            MainActivity.WindowsManagerBase.WindowViewMadeActive += WindowsManagerBase_WindowViewMadeActive;
            MainActivity.WindowsManagerBase.WindowViewMadeInactive += WindowsManagerBase_WindowViewMadeInactive;
            MainActivity.WindowsManagerBase.WindowViewIconUpdated += WindowsManagerBase_WindowViewIconUpdated;

            // Applies the current taskbar position once. The subscription made above fires only on
            // later changes.
            LauncherSettings_CurrentTaskbarPositionChanged(null, null);
            StartHideTaskBarCallbackTimer();
            // With null arguments only the notification glyph is set, because badge updates need
            // e. The returned task is not awaited.
            NotificationDataList_NotificationDataChangedAsync(null, null);
        }


        /// <summary>
        /// Reverse lookup from a window to its peg by scanning the dictionary. It returns null for
        /// a null window or for a window that has no peg. If several pegs map to the same window,
        /// the first one found by enumeration is returned.
        /// </summary>
        private Controls.WindowPegControl FindWindowPegControl(IWindowView windowView)
        {
            return windowView == null
                ? null
                : pegToWindowDictionary
                    .Where(p => p.Value == windowView)
                    .Select(p => p.Key)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Updates the peg's icon font and name. Windows with no peg are ignored.
        /// </summary>
        private void WindowsManagerBase_WindowViewIconUpdated(object sender, WindowViewMetadataEventArgs e)
        {
            Controls.WindowPegControl peg = FindWindowPegControl(e.WindowView);

            peg?.UpdateIcon(e.IconFont, e.Name);
        }

        /// <summary>
        /// Activates the window's peg. For a window with no peg this passes null, which removes the
        /// highlight from the previously active peg.
        /// </summary>
        private void WindowsManagerBase_WindowViewMadeActive(object sender, WindowViewEventArgs e)
        {
            Controls.WindowPegControl peg = FindWindowPegControl(e.WindowView);

            SetActiveWindowPeg(peg);
        }

        /// <summary>
        /// Clears the highlight only when the deactivated window's peg is the one marked active. An
        /// inactive event for another window leaves the current highlight alone.
        /// </summary>
        private void WindowsManagerBase_WindowViewMadeInactive(object sender, WindowViewEventArgs e)
        {
            Controls.WindowPegControl peg = FindWindowPegControl(e.WindowView);

            if (peg != null && activePegView == peg)
                SetActiveWindowPeg(null);
        }

        /// <summary>
        /// Removes the peg from both the dictionary and the tray. activePegView is cleared before
        /// Dispose, so the field never points at a disposed control.
        /// </summary>
        private void WindowsManagerBase_WindowViewRemoved(object sender, WindowViewEventArgs e)
        {
            Controls.WindowPegControl peg = FindWindowPegControl(e.WindowView);

            if (peg != null)
            {
                pegToWindowDictionary.Remove(peg);
                windowPegsTrayContainer.RemoveView(peg);

                if (activePegView == peg)
                    SetActiveWindowPeg(null);
                peg.Dispose();
            }
        }

        /// <summary>
        /// Creates a peg for each added window with its icon and name, then registers it in the
        /// dictionary and adds it to the tray. The new peg is not made active here; that waits for
        /// WindowViewMadeActive.
        /// </summary>
        private void WindowsManagerBase_WindowViewAdded(object sender, WindowViewEventArgs e)
        {
            IWindowView windowView = e.WindowView;
            Controls.WindowPegControl peg = new Controls.WindowPegControl(MainActivity);
            peg.Initialize(this, windowView.Icon, windowView.Name);
            pegToWindowDictionary.Add(peg, windowView);
            windowPegsTrayContainer.AddView(peg);
        }

        /// <summary>
        /// A non-null WindowsStartButtonIcon bitmap selects the image view; otherwise the font
        /// glyph is shown. Either way exactly one of the two is visible.
        /// </summary>
        private void LauncherSettings_WindowsStartButtonIconChanged(object sender, EventArgs e)
        {
            if (MainActivity.LauncherSettings.WindowsStartButtonIcon != null)
            {
                windowsFontIconButton.Visibility = ViewStates.Gone;
                windowsIconButton.Visibility = ViewStates.Visible;
                windowsIconButton.SetImageBitmap(MainActivity.LauncherSettings.WindowsStartButtonIcon);
            }
            else
            {
                windowsFontIconButton.Visibility = ViewStates.Visible;
                windowsIconButton.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Adds each newly pinned app with checkRecycleBinIcon true, so a pinned recycle bin shows
        /// its current fill icon right away. Apps already in the tray are skipped by
        /// InflateNewPinnedApp.
        /// </summary>
        private void AppService_AppsPinned(object sender, AppListEventArgs e)
        {
            e.Apps.ForEach(t =>
                InflateNewPinnedApp(t, true));
        }

        /// <summary>
        /// Updates the notification button and the badge counts of the affected pinned apps.
        /// </summary>
        private async Task NotificationDataList_NotificationDataChangedAsync(object sender, AppPackageListEventArgs e)
        {
            // Returns early once the taskbar has been disposed.
            if (isDisposed) { return; }

            // Task.Delay(0) returns an already completed task, so the rest of the method continues
            // synchronously on the calling thread. View changes below are still routed through
            // RunOnUiThread.
            await Task.Delay(0);

            try
            {
                // The glyph shows whether any notification is unread. This also runs when e is
                // null, which is how Initialize sets the first glyph.
                MainActivity.RunOnUiThread(() =>
                {
                    try
                    {
                        quickActionOptionsButton.Text = MainActivity.NotificationDataList.UnreadNotifications
                            ? MainActivity.GetString(Resource.String.windows_notification_message_icon_new_message_icon)
                            : MainActivity.GetString(Resource.String.windows_notification_message_icon_empty);
                    }
                    catch (System.Exception ex)
                    {
                        Log.Error(TAG, $"NotificationDataList_NotificationDataChangedAsync. Exception: {ex}");
                    }
                });

                // For each changed package, every tray control with that package name gets its
                // badge count re-read, because FindMatchingPinnedAppControl ignores Name. The
                // search runs on the calling thread, and only the badge assignment is posted to
                // the UI thread.
                if (e != null)
                {
                    e.PackageNames.ForEach(t =>
                    {
                        List<Controls.PinnedAppControl> resultList = FindMatchingPinnedAppControl(t);
                        if (resultList != null && resultList.Count > 0)
                        {
                            MainActivity.RunOnUiThread(() =>
                            {
                                try
                                {
                                    resultList.ForEach(x =>
                                        x.BadgeCount =
                                            MainActivity.NotificationDataList.GetBadgeCount(x.PackageName, false));
                                }
                                catch (System.Exception ex)
                                {
                                    Log.Error(TAG,
                                        $"NotificationDataList_NotificationDataChangedAsync2. Exception: {ex}");
                                }
                            });
                        }
                    });
                }
            }
            catch (System.Exception ex)
            {
                Log.Error(TAG, $"NotificationDataList_NotificationDataChangedAsync3. Exception: {ex}");
            }

        }

        /// <summary>
        /// Returning true for every non-drop action keeps this view receiving the rest of the drag,
        /// because Android delivers later drag events only to views that accepted the start event.
        /// The drop itself goes to the app service with true as its second argument.
        /// </summary>
        public override bool OnDragEvent(DragEvent e)
        {
            if (e.Action != DragAction.Drop)
                return true;
            return MainActivity.AppService.HandleViewDropForPinnedAppsContainer(e, true);
        }

        /// <summary>
        /// When notifications are marked read, the glyph is reset to empty without checking the
        /// list.
        /// </summary>
        private void NotificationDataList_NotificationRead(object sender, EventArgs e)
        {
            quickActionOptionsButton.Text = MainActivity.GetString(Resource.String.windows_notification_message_icon_empty);
        }

        /// <summary>
        /// The one place that lists the keyboard events. Initialize calls it with true and Dispose
        /// with false, so the subscribe and unsubscribe sets stay identical.
        /// </summary>
        private void AddKeyboardEventsListeners(bool register)
        {
            var keyboardService = MainActivity.KeyboardService;
            if (register)
            {
                keyboardService.BackKeyPressedAsync += KeyboardService_BackKeyPressedAsync;
                keyboardService.Swiped += KeyboardService_Swiped;
                keyboardService.CtrlFClicked += KeyboardService_CtrlFClicked;
                keyboardService.CtrlSClicked += KeyboardService_CtrlSClicked;
                keyboardService.CtrlMClicked += KeyboardService_CtrlMClicked;
                keyboardService.CtrlWClicked += KeyboardService_CtrlWClicked;
                keyboardService.HomeButtonClicked += KeyboardService_HomeButtonClicked;
            }
            else
            {
                keyboardService.BackKeyPressedAsync -= KeyboardService_BackKeyPressedAsync;
                keyboardService.Swiped -= KeyboardService_Swiped;
                keyboardService.CtrlFClicked -= KeyboardService_CtrlFClicked;
                keyboardService.CtrlSClicked -= KeyboardService_CtrlSClicked;
                keyboardService.CtrlMClicked -= KeyboardService_CtrlMClicked;
                keyboardService.CtrlWClicked -= KeyboardService_CtrlWClicked;
                keyboardService.HomeButtonClicked -= KeyboardService_HomeButtonClicked;
            }
        }

        /// <summary>
        /// Each keyboard shortcut handler first asks the subclass whether the taskbar may act now,
        /// and does nothing if it may not.
        /// </summary>
        private void KeyboardService_HomeButtonClicked(object sender, EventArgs e)
        {
            if (!ValidityCheckForTaskbarPassed())
            {
                return;
            }
            OnHomeButtonClick();
        }

        void KeyboardService_CtrlWClicked(object sender, EventArgs e)
        {
            if (!ValidityCheckForTaskbarPassed())
            {
                return;
            }
            // Opens the widget picker through SelectWidget, which itself does nothing while the
            // app layout is frozen.
            SelectWidget();
        }

        private void KeyboardService_CtrlFClicked(object sender, EventArgs e)
        {
            if (!ValidityCheckForTaskbarPassed())
            {
                return;
            }
            // The open of the dynamic view is started but not awaited. OnButtonClickAsync(int)
            // catches and logs its own exceptions.
            OnButtonClickAsync(Resource.Id.searchViewLayout);
        }

        private void KeyboardService_CtrlMClicked(object sender, EventArgs e)
        {
            if (!ValidityCheckForTaskbarPassed())
            {
                return;
            }
            OnButtonClickAsync(Resource.Id.quickActionViewLayout);
        }

        private void KeyboardService_CtrlSClicked(object sender, EventArgs e)
        {
            if (!ValidityCheckForTaskbarPassed())
            {
                return;
            }
            // Opens the same target as the start button: the authenticationButton id in Windows 11
            // mode, otherwise the start menu layout.
            OnButtonClickAsync(MainActivity.LauncherSettings.IsWindows11Mode ?
                Resource.Id.authenticationButton : Resource.Id.windowsStartMenuViewLayout);
        }

        /// <summary>
        /// Each visibility handler is run once with null arguments to apply the current setting,
        /// then subscribed. The collapse handler goes last, so when the tray is collapsed its
        /// hiding overrides the visibilities the individual handlers have just set.
        /// </summary>
        private void AddLauncherSettingsListeners()
        {
            LauncherSettings launcherSettings = MainActivity.LauncherSettings;
            launcherSettings.TransparencyChanged += WinXSettingsChanged;
            launcherSettings.ThemeColorChanged += WinXSettingsChanged;

            OnHideTaskBarSettingChanged(null, null);
            launcherSettings.HideTaskBarSettingChanged += OnHideTaskBarSettingChanged;

            LauncherSettings_HideBatteryButtonSettingChanged(null, null);
            launcherSettings.HideBatteryButtonSettingChanged += LauncherSettings_HideBatteryButtonSettingChanged;

            LauncherSettings_HideCortanaButtonSettingChanged(null, null);
            launcherSettings.HideCortanaButtonSettingChanged += LauncherSettings_HideCortanaButtonSettingChanged;

            LauncherSettings_HideWifiButtonSettingChanged(null, null);
            launcherSettings.HideWifiButtonSettingChanged += LauncherSettings_HideWifiButtonSettingChanged;

            LauncherSettings_HideVolumeButtonSettingChanged(null, null);
            launcherSettings.HideVolumeButtonSettingChanged += LauncherSettings_HideVolumeButtonSettingChanged;

            LauncherSettings_HideContactsButtonSettingChanged(null, null);
            launcherSettings.HideContactsButtonSettingChanged +=
                LauncherSettings_HideContactsButtonSettingChanged;

            LauncherSettings_HideDateTimeButtonSettingChanged(null, null);
            launcherSettings.HideDateTimeButtonSettingChanged += LauncherSettings_HideDateTimeButtonSettingChanged;

            LauncherSettings_ShowBluetoothButtonSettingChanged(null, null);
            launcherSettings.ShowBluetoothButtonSettingChanged += LauncherSettings_ShowBluetoothButtonSettingChanged;

            LauncherSettings_ShowCellSignalButtonSettingChanged(null, null);
            launcherSettings.ShowCellSignalButtonSettingChanged += LauncherSettings_ShowCellSignalButtonSettingChanged;

            LauncherSettings_CollapseSystemTraySettingChanged(null, null);
            launcherSettings.CollapseSystemTraySettingChanged += LauncherSettings_CollapseSystemTraySettingChanged;
        }

        /// <summary>
        /// Rebuilds the tray from scratch. It disposes and removes all controls, adds the recent
        /// apps first when they are enabled, then the pinned apps. Because InflateNewPinnedApp
        /// skips apps already present, an app that is both recent and pinned appears once, flagged
        /// as recent. An exception is logged and leaves the tray partly filled.
        /// </summary>
        private void InitializePinnedAppsView()
        {
            try
            {
                ClearAppsTray();
                List<App> pinnedApps = MainActivity.AppService.GetUnsecuredPinnedApps();
                if (MainActivity.LauncherSettings.ShowRecentAppsOnTaskbar)
                {
                    List<App> recentApps = MainActivity.AppService.GetUnsecuredRecentlyUsedApps();
                    foreach (App app in recentApps)
                    {
                        InflateNewPinnedApp(app, false, true);
                    }
                }
                foreach (App app in pinnedApps)
                {
                    InflateNewPinnedApp(app);
                }
                // Once all controls exist, a recycle bin entry gets its current fill icon in a
                // single pass.
                RecycleBinMappingData_RecycleBinFillStateChanged(null, null);
            }
            catch (System.Exception ex)
            {
                Log.Error(TAG, $"InitializePinnedAppsView. Exception: {ex}");
            }
        }

        /// <summary>
        /// Adds one control unless an equal one already exists, meaning the same package and, when
        /// the app has a Name, the same Name. A null app is ignored. The control is added to the
        /// tray before Initialize is called on it.
        /// </summary>
        private void InflateNewPinnedApp(App app, bool checkRecycleBinIcon = false, bool isRecentlyUsedApp = false)
        {
            if (app == null)
                return;

            Controls.PinnedAppControl child = FindUniquePinnedAppControl(app);

            if (child != null)
            {
                return;
            }

            child = new Controls.PinnedAppControl(MainActivity)
            {
                IsRecentlyUsedApp = isRecentlyUsedApp
            };
            appsTray.AddView(child);
            child.Initialize(app, true);
            // Only single additions ask for this. InitializePinnedAppsView does one recycle-bin
            // pass at the end instead of one per app.
            if (checkRecycleBinIcon)
                RecycleBinMappingData_RecycleBinFillStateChanged(null, null);
        }

        /// <summary>
        /// Removes the handler first, so re-adding it when enabled cannot leave two subscriptions.
        /// It then rebuilds the tray to show or drop the recent apps.
        /// </summary>
        private void LauncherSettings_ShowRecentAppsOnTaskbarSettingChanged(object sender, EventArgs e)
        {
            MainActivity.AppService.RecentlyUsedAppsChanged -= AppService_PinnedAppsChanged;
            if (MainActivity.LauncherSettings.ShowRecentAppsOnTaskbar)
            {
                MainActivity.AppService.RecentlyUsedAppsChanged += AppService_PinnedAppsChanged;
            }
            InitializePinnedAppsView();
        }

        private void AppService_PinnedAppsChanged(object sender, EventArgs e)
        {
            InitializePinnedAppsView();
        }

        /// <summary>
        /// Rebuilds the tray through RunOnUiThread, because Android views may be changed only on
        /// the UI thread. Any exception thrown while posting is swallowed.
        /// </summary>
        private void AppService_HiddenAppsStatusChanged(object sender, EventArgs e)
        {
            try
            {
                MainActivity.RunOnUiThread(() => InitializePinnedAppsView());
            }
            catch { }
        }

        private void AppService_AppUninstalled(object sender, AppPackageEventArgs e)
        {
            ReconcilePinnedAppsOnPotentialUninstall(e.PackageName);
        }

        /// <summary>
        /// Acts only when the tray has controls and the package is missing from the installed-app
        /// list. Matching controls are collected here; on the UI thread they are passed to
        /// RemoveAppsFromDesktopView and the tray is rebuilt. Errors on the UI thread are logged,
        /// and errors on the calling thread are swallowed.
        /// </summary>
        private void ReconcilePinnedAppsOnPotentialUninstall(string packageName)
        {
            try
            {
                if (appsTray.ChildCount > 0)
                {
                    // Re-reads the full installed list and compares package names exactly, so a
                    // package that is still installed keeps its controls.
                    bool stillExists = MainActivity.AppService.GetAllInstalledApps().Any(t => t.PackageName == packageName);
                    if (!stillExists)
                    {
                        List<Controls.PinnedAppControl> appUniqueInfoListToClean = FindMatchingPinnedAppControl(packageName);
                        if (appUniqueInfoListToClean != null && appUniqueInfoListToClean.Count() > 0)
                        {
                            MainActivity.RunOnUiThread(() =>
                            {
                                try
                                {
                                    MainActivity.AppService.RemoveAppsFromDesktopView(appUniqueInfoListToClean);
                                    InitializePinnedAppsView();
                                }
                                catch (System.Exception ex)
                                {
                                    Log.Error(TAG, $"ReconcilePinnedAppsOnPotentialUninstall. Exception: {ex}");
                                }
                            });
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the first control whose package matches and, if the app has a non-empty Name,
        /// whose Name also matches. For example, an app with package p and an empty Name matches
        /// any control of p, while one named "B" skips a control of p named "A". Returns null when
        /// nothing matches.
        /// </summary>
        private Controls.PinnedAppControl FindUniquePinnedAppControl(IAppUniqueInfo appUniqueInfo)
        {
            int childCount = appsTray.ChildCount;
            for (int i = 0; i < childCount; ++i)
            {
                Controls.PinnedAppControl child = (Controls.PinnedAppControl)appsTray.GetChildAt(i);
                if (child.PackageName == appUniqueInfo.PackageName &&
                    (string.IsNullOrEmpty(appUniqueInfo.Name) || child.Name == appUniqueInfo.Name))
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every control whose package name matches, whatever its Name. It returns an
        /// empty list, never null, when none match.
        /// </summary>
        private List<Controls.PinnedAppControl> FindMatchingPinnedAppControl(string packageName)
        {
            List<Controls.PinnedAppControl> matchingAppControlList = new List<PinnedAppControl>();
            int childCount = appsTray.ChildCount;
            for (int i = 0; i < childCount; ++i)
            {
                Controls.PinnedAppControl child = (Controls.PinnedAppControl)appsTray.GetChildAt(i);
                if (child.PackageName == packageName)
                {
                    matchingAppControlList.Add(child);
                }
            }
            return matchingAppControlList;
        }

        /// <summary>
        /// Visible only when the setting is on and the permissions manager reports Bluetooth as
        /// available; &amp;&amp; binds tighter than ?:, so both conditions must hold.
        /// </summary>
        private void LauncherSettings_ShowBluetoothButtonSettingChanged(object sender, EventArgs e)
        {
            bluetoothButton.Visibility = MainActivity.LauncherSettings.ShowBluetoothButton
                && MainActivity.PermissionsManager.IsBluetoothFeatureAvailable() ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Same rule as Bluetooth: the setting must be on and telephony must be available.
        /// </summary>
        private void LauncherSettings_ShowCellSignalButtonSettingChanged(object sender, EventArgs e)
        {
            cellSignalButton.Visibility = MainActivity.LauncherSettings.ShowCellSignalButton
                && MainActivity.PermissionsManager.IsTelephonyFeatureAvailable() ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Updates the visibility of the system tray buttons.
        /// </summary>
        private void LauncherSettings_CollapseSystemTraySettingChanged(object sender, EventArgs e)
        {
            // Collapsed: the expander button is shown and the six status buttons are hidden.
            // Expanded: the expander is hidden and each button's own handler re-applies its
            // setting, so buttons turned off in settings stay hidden. Cortana and the clock are
            // not affected either way.
            if (MainActivity.LauncherSettings.CollapseSystemTray)
            {
                showHiddenTrayButtons.Visibility = ViewStates.Visible;
                cellSignalButton.Visibility = ViewStates.Gone;
                wifiButton.Visibility = ViewStates.Gone;
                volumeButton.Visibility = ViewStates.Gone;
                contactsButton.Visibility = ViewStates.Gone;
                batteryButton.Visibility = ViewStates.Gone;
                bluetoothButton.Visibility = ViewStates.Gone;
            }
            else
            {
                showHiddenTrayButtons.Visibility = ViewStates.Gone;
                LauncherSettings_ShowCellSignalButtonSettingChanged(null, null);
                LauncherSettings_HideWifiButtonSettingChanged(null, null);
                LauncherSettings_HideVolumeButtonSettingChanged(null, null);
                LauncherSettings_HideBatteryButtonSettingChanged(null, null);
                LauncherSettings_ShowBluetoothButtonSettingChanged(null, null);
                LauncherSettings_HideContactsButtonSettingChanged(null, null);
            }
        }

        private void LauncherSettings_HideDateTimeButtonSettingChanged(
            object sender, EventArgs e)
        {
            timeButton.Visibility = MainActivity.LauncherSettings.HideDateTimeButton
                ? ViewStates.Gone : ViewStates.Visible;
        }

        private void LauncherSettings_HideVolumeButtonSettingChanged(
            object sender, EventArgs e)
        {
            volumeButton.Visibility = MainActivity.LauncherSettings.HideVolumeButton
                ? ViewStates.Gone : ViewStates.Visible;
        }

        private void LauncherSettings_HideContactsButtonSettingChanged(
            object sender, EventArgs e)
        {
            contactsButton.Visibility = MainActivity.LauncherSettings.HideContactsButton
                ? ViewStates.Gone : ViewStates.Visible;
        }

        private void LauncherSettings_HideCortanaButtonSettingChanged(
            object sender, EventArgs e)
        {
            cortanaButton.Visibility = MainActivity.LauncherSettings.HideCortanaButton
                ? ViewStates.Gone : ViewStates.Visible;
        }

        private void LauncherSettings_HideWifiButtonSettingChanged(
            object sender, EventArgs e)
        {
            wifiButton.Visibility = MainActivity.LauncherSettings.HideWifiButton
                ? ViewStates.Gone : ViewStates.Visible;
        }

        private void LauncherSettings_HideBatteryButtonSettingChanged(
            object sender, EventArgs e)
        {
            batteryButton.Visibility = MainActivity.LauncherSettings.HideBatteryButton
                ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Runs on style, transparency, theme colour and taskbar transparency changes. For the
        /// start glyph, the Windows11 style picks the dark or the light Win11 glyph by IsDarkMode;
        /// any other style uses the Win10 glyph whatever the dark mode.
        /// </summary>
        private void WinXSettingsChanged(object sender = null, EventArgs e = null)
        {
            // apply currently selected theme color.
            SetBackgroundColor(ThemeUtilities.TaskbarColorWithTransparency);
            int resId = MainActivity.LauncherSettings.LauncherStyle == LauncherStyle.Windows11 ?
                MainActivity.LauncherSettings.IsDarkMode ? Resource.String.windows_10_start_icon_dark_win11
                : Resource.String.windows_10_start_icon_win11
                : Resource.String.windows_10_start_icon_win10;
            windowsFontIconButton.Text = MainActivity.GetString(resId);
            LauncherSettings_AlignWin11AppTrayToStartSettingChanged(null, null);
        }

        /// <summary>
        /// A change in call state can change the cell glyph, so it is refreshed at once instead of
        /// waiting for the timer.
        /// </summary>
        private void TelephoneService_OnPhoneCallStateChanged(object sender, EventArgs e)
        {
            RefreshCellButtonStatusIcon(cellSignalButton, MainActivity);
        }

        /// <summary>
        /// A tray control counts as the recycle bin when its PackageName equals the recycle-bin
        /// folder path. Such controls get the icon resource for the bin's current fill state.
        /// </summary>
        private void RecycleBinMappingData_RecycleBinFillStateChanged(object sender, EventArgs e)
        {
            int childCount = appsTray.ChildCount;
            for (int i = 0; i < childCount; ++i)
            {
                PinnedAppControl child = (PinnedAppControl)appsTray.GetChildAt(i);
                if (child.PackageName == MainActivity.MemoryService.RecycleBinFolderPath)
                {
                    child.SetIconResource(MainActivity.RecycleBinMappingData.RecycleBinIconResource);
                }
            }
        }

        /// <summary>
        /// Periodic refresh driven by the weak handler. It returns without rescheduling if the
        /// taskbar is disposed or the activity or its settings are gone, which ends the loop.
        /// Status icons are skipped while the tray is collapsed, because those buttons are hidden
        /// then.
        /// </summary>
        internal void RefreshTaskBarLiveViews()
        {
            if (isDisposed || MainActivity == null || MainActivity.LauncherSettings == null)
            {
                return;
            }

            // Update the TextView that displays the time and date.
            PublishTimeInTimeTray();
            if (!MainActivity.LauncherSettings.CollapseSystemTray)
            {
                RefreshWifiButtonStatusIcon(wifiButton, MainActivity);
                RefreshCellButtonStatusIcon(cellSignalButton, MainActivity);
                RefreshBatteryButtonIcon(this, MainActivity);
                RefreshVolumeButtonIcon(volumeButton, MainActivity);
            }
            RefreshQuickActionButtonIcon();

            // The next delay is the time to the next whole minute, capped at 20000. At 45 s past
            // the minute it is (60-45)*1000 = 15000, so the clock updates right as the minute
            // changes. At 10 s it would be 50000, so the cap of 20000 applies.
            int interval = (60 - DateTime.Now.Second) * 1000;
            int nextInterval = (interval < 20000) ? interval : 20000;
            if (!isDisposed)
            {
                handler.PostDelayed(nextInterval);
            }
        }

        /// <summary>
        /// Only resets to the empty glyph. A non-empty list leaves whatever glyph the notification
        /// handlers last set.
        /// </summary>
        private void RefreshQuickActionButtonIcon()
        {
            if (MainActivity.NotificationDataList.IsNotificationListEmpty)
                quickActionOptionsButton.Text = MainActivity.GetString(Resource.String.windows_notification_message_icon_empty);
        }

        /// <summary>
        /// Publishes a new time on the TextView in the anchor window.
        /// </summary>
        private void PublishTimeInTimeTray()
        {
            try
            {
                if (timeButton != null)
                {
                    // Two-line text with placeholder 1 on the first line and placeholder 0 on the
                    // second, as filled by DateTimeToLocalString. Any error is swallowed, so the
                    // refresh loop carries on.
                    string format = "{1}\r\n{0}";
                    // update the time text view
                    timeButton.Text = BaseUtilities.DateTimeToLocalString(MainActivity, DateTime.Now, format);
                }
            }
            catch { }
        }

        /// <summary>
        /// Called to refresh the wifi button FontIcon.
        /// </summary>
        public static void RefreshWifiButtonStatusIcon(
            Controls.CustomFontTextView wifiButton,
            MainActivityBase mainActivity)
        {
            // Static and given the button explicitly, so any view holding such a button can call
            // it. On an exception the previous icon text stays.
            try
            {
                wifiButton.Text = Utilities.GetIconTextForWifiSignal(mainActivity);
            }
            catch { }
        }

        /// <summary>
        /// Called to refresh the cell signal button FontIcon.
        /// </summary>
        public static void RefreshCellButtonStatusIcon(
            Controls.CustomFontTextView cellSignalButton,
            MainActivityBase mainActivity)
        {
            // Reads the glyph text from the telephone service; on failure the old glyph is kept.
            try
            {
                string iconText = mainActivity.TelephoneService.GetIconTextForCellSignal();
                cellSignalButton.Text = iconText;
            }
            catch { }
        }

        /// <summary>
        /// Finds the percentage text and the battery glyph by id under parentView, so parentView
        /// must contain both ids; the taskbar passes itself. The text shows the charge as, for
        /// example, 57%, and the glyph resource is chosen from the current charge.
        /// </summary>
        public static void RefreshBatteryButtonIcon(ViewGroup parentView, MainActivityBase mainActivity)
        {
            try
            {
                int batteryPercentage = BaseUtilities.BatteryCharge;
                parentView.FindViewById<TextView>(Resource.Id.batteryIconLevelText).Text = $"{batteryPercentage}%";
                parentView.FindViewById<Controls.CustomFontTextView>(Resource.Id.batteryButtonFontIcon).Text = mainActivity.GetString(Utilities.GetIconResourceForBatteryPercent());
            }
            catch { }
        }

        /// <summary>
        /// Called to refresh the volume button FontIcon.
        /// </summary>
        public static void RefreshVolumeButtonIcon(
            Controls.CustomFontTextView volumeButton,
            MainActivityBase mainActivity)
        {
            try
            {
                // The volume glyph comes from Utilities, and a failure leaves the old glyph.
                string iconText = Utilities.GetIconTextForVolumeButton(mainActivity);
                volumeButton.Text = iconText;
            }
            catch { }
        }

        private void AudioService_RingerChanged(object sender, EventArgs e)
        {
            // Ringer changes update the volume glyph at once rather than on the next timer tick.
            RefreshVolumeButtonIcon(volumeButton, MainActivity);
        }

        /// <summary>
        /// Event handler for the bluetooth button
        /// </summary>
        public static async void OnBluetoothButtonClick(object sender, EventArgs e)
        {
            // Plays the press effect, then opens the Bluetooth settings through the static
            // activity instance rather than this taskbar's MainActivity.
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            QuickActionViewLayout.GoToBluetoothSettings(MainActivityBase.MainActivityInstance);
        }

        /// <summary>
        /// Shared click handler for the tagged buttons: it plays the press effect, then toggles the
        /// dynamic view whose id is in the sender's Tag. It is async void, so no caller can observe
        /// its exceptions; they are caught and logged here.
        /// </summary>
        public static async void OnButtonClickAsync(object sender, EventArgs e)
        {
            try
            {
                View button = (View)sender;
                await BaseUtilities.ShowPressEffectAsync(button);
                await OnButtonClickAsync((int)button.Tag);
            }
            catch (System.Exception ex)
            {
                Log.Error(TAG, $"OnButtonClickAsync. Exception: {ex}");
            }
        }

        /// <summary>
        /// Toggles the dynamic view with viewId through BaseUtilities on the static activity
        /// instance. When the returned view is a DynamicViewLayoutBase, its content is populated
        /// and awaited. A null result skips population.
        /// </summary>
        public static async Task OnButtonClickAsync(int viewId)
        {
            try
            {
                View toggledView = BaseUtilities.UpdateDynamicViewsVisibility(MainActivityBase.MainActivityInstance, viewId, out _, false);
                if (toggledView != null && toggledView is DynamicViewLayoutBase)
                    await ((DynamicViewLayoutBase)toggledView).PopulateViewAsync();
            }
            catch (System.Exception ex)
            {
                Log.Error(TAG, $"OnButtonClickAsync2. Exception: {ex}");
            }
        }

        /// <summary>
        /// Click handler for the start button.
        /// </summary>
        private async void OnWindowsButtonClickAsync(object sender, EventArgs e)
        {
            try
            {
                await BaseUtilities.ShowPressEffectAsync((View)sender);
                // Windows 11 mode targets the authenticationButton id, other modes the start menu
                // layout.
                await OnButtonClickAsync(MainActivity.LauncherSettings.IsWindows11Mode ?
                Resource.Id.authenticationButton : Resource.Id.windowsStartMenuViewLayout);
            }
            catch (System.Exception ex)
            {
                Log.Error(TAG, $"OnWindowsButtonClickAsync. Exception: {ex}");
            }
        }

        /// <summary>
        /// A press within the 400 threshold of the last recorded press counts as a double press: it
        /// shows the desktop, notifies the activity and resets the stored time, so a third press
        /// starts a new pair. A single press only records its time. In both cases any open
        /// IconizedMenu is dismissed and, with auto-hide on, the taskbar is shown for a while.
        /// </summary>
        public void OnHomeButtonClick()
        {
            try
            {
                if (isDisposed)
                    return;

                if (BaseUtilities.IsTimeWithinThreshold(homePageClickTime, 400, false))
                {
                    homePageClickTime = DateTime.MinValue;

                    MainActivity.WindowsManagerBase.ShowDesktop(true, false);
                    MainActivity.OnDoubleClickOnHomeButton();
                }
                else
                {
                    homePageClickTime = DateTime.Now;
                }

                IconizedMenu.DismissCurrentMenu();

                if (MainActivity.LauncherSettings.HideTaskBar)
                {
                    ShowTaskbarTemporarily();
                }
            }
            catch { }
        }

        /// <summary>
        /// Back dismisses any open menu and passes a null view id to UpdateDynamicViewsVisibility.
        /// </summary>
        public void OnAndroidBackButtonClick()
        {
            IconizedMenu.DismissCurrentMenu();
            BaseUtilities.UpdateDynamicViewsVisibility(MainActivity, null, out _, false);
        }

        private async Task KeyboardService_BackKeyPressedAsync(object sender, EventArgs e)
        {
            // Task.Delay(0) completes at once, so the back handling runs synchronously.
            await Task.Delay(0);
            OnAndroidBackButtonClick();
        }

        /// <summary>
        /// The swipe's GestureMotion value indexes SelectedGestures to find the action chosen for
        /// that motion. Actions without a case do nothing.
        /// </summary>
        private void KeyboardService_Swiped(object sender, SwipeEventArgs e)
        {
            GestureMotion swipeAction = e.GestureMotion;
            switch (MainActivity.LauncherSettings.SelectedGestures[(int)swipeAction])
            {
                // Start, search and quick-action gestures pass the validity check, show the
                // taskbar first and then open their view without awaiting it.
                case GestureAction.ClickStartButton:
                    if (!ValidityCheckForTaskbarPassed())
                    {
                        return;
                    }
                    ShowTaskbarTemporarily();
                    OnButtonClickAsync(MainActivity.LauncherSettings.IsWindows11Mode ?
                        Resource.Id.authenticationButton : Resource.Id.windowsStartMenuViewLayout);
                    break;
                // The extend actions skip the validity check, and the subclass toggles the taskbar
                // vertically or horizontally.
                case GestureAction.ExtendTaskBarVertical:
                    ToogleTaskbars(true);
                    break;
                case GestureAction.ExtendTaskBarHorizontal:
                    ToogleTaskbars(false);
                    break;
                case GestureAction.ShowCortanaSearch:
                    if (!ValidityCheckForTaskbarPassed())
                    {
                        return;
                    }
                    ShowTaskbarTemporarily();
                    OnButtonClickAsync(Resource.Id.searchViewLayout);
                    break;
                case GestureAction.ShowAndroidNotificationCenter:
                    if (!ValidityCheckForTaskbarPassed())
                    {
                        return;
                    }

                    // Expands Android's own status bar. The taskbar is not shown for this action.
                    QuickActionViewLayout.ExpandAndroidStatusBar(MainActivity);
                    break;
                case GestureAction.ShowQuickAction:
                    if (!ValidityCheckForTaskbarPassed())
                    {
                        return;
                    }
                    ShowTaskbarTemporarily();
                    OnButtonClickAsync(Resource.Id.quickActionViewLayout);
                    break;
                case GestureAction.OpenPersonalize:
                    if (!ValidityCheckForTaskbarPassed())
                    {
                        return;
                    }
                    // Opens a system Personalize window. The returned task is not awaited.
                    MainActivity.WindowsManagerBase.CreateNewWindowAsync("Personalize", "Personalize",
                        DesktopAffiliation.System, (int)SystemWindowType.PersonalizationActivity);
                    break;
                case GestureAction.DisplayTaskBar:
                    if (!ValidityCheckForTaskbarPassed())
                    {
                        return;
                    }

                    // Only the upward motions reveal the taskbar for this action.
                    if (swipeAction == GestureMotion.SwipeUp ||
                        swipeAction == GestureMotion.TapDownThenSwipeUp)
                    {
                        ShowTaskbarTemporarily();
                    }
                    break;
            }
        }

        /// <summary>
        /// Starts the timer to hide the Taskbar, or shows it while a dynamic view is visible.
        /// </summary>
        private void Utilities_DynamicViewVisibilityChanged(object sender, EventArgs e)
        {
            try
            {
                // Acts only while auto-hide is on and the taskbar is still live.
                if (!isDisposed && MainActivity != null && MainActivity.LauncherSettings.HideTaskBar)
                {
                    // A null sender or a view that is not visible starts the hide countdown. A
                    // view that has become visible keeps the taskbar shown.
                    if (sender == null || ((View)sender).Visibility != ViewStates.Visible)
                    {
                        StartHideTaskBarCallbackTimer();
                    }
                    else
                    {
                        ShowTaskbarTemporarily();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Scales text sizes by the taskbar thickness relative to the device's base button size.
        /// For example, a thickness of 60 with ButtonSize 48 gives 1.25, so a SmallTextSize of 12
        /// becomes 15. Only the battery container passes true, so only its text views get the
        /// button width.
        /// </summary>
        protected void ResizeButtonsOnTaskbarResize()
        {
            int taskbarThickness = MainActivity.LauncherSettings.TaskbarThickness;

            float multFactor = ((float)taskbarThickness / (float)MainActivity.DeviceConstants.ButtonSize);
            float smallTextSize = multFactor * MainActivity.DeviceConstants.SmallTextSize;
            float largeTextSize = multFactor * MainActivity.DeviceConstants.LargeTextSize;

            ResizeTextViewInsideLinearLayout(FindViewById<LinearLayout>(Resource.Id.systemTray), taskbarThickness, largeTextSize, smallTextSize, false);
            LinearLayout clockTray = FindViewById<LinearLayout>(Resource.Id.clockTray);
            ResizeTextViewInsideLinearLayout(batteryButton, taskbarThickness, largeTextSize, smallTextSize, true);
            ResizeTextViewInsideLinearLayout(clockTray, taskbarThickness, largeTextSize, smallTextSize, false);
            ResizeTextViewInsideLinearLayout(appsTray, taskbarThickness, largeTextSize, smallTextSize, false);
            ResizeTextViewInsideLinearLayout(windowPegsTrayContainer, taskbarThickness, largeTextSize, smallTextSize, false);
        }

        /// <summary>
        /// Branches are tried in order and the first matching type wins, so where one type derives
        /// from another the earlier branch decides. Font-icon views get the button width and the
        /// large text size. Images become buttonWidth squares with 17% padding, so 60 gives
        /// (int)10.2 = 10. Plain text views get the small text size, and pins and pegs resize
        /// themselves. Each child's LayoutParameters must be LinearLayout.LayoutParams, or the cast
        /// throws.
        /// </summary>
        public static void ResizeTextViewInsideLinearLayout(LinearLayout container, int buttonWidth, float largeTextSize, float smallTextSize, bool updateTextViewWidth)
        {
            int childCount = container.ChildCount;
            for (int i = 0; i < childCount; ++i)
            {
                View child = container.GetChildAt(i);
                LinearLayout.LayoutParams layoutParams = (LinearLayout.LayoutParams)child.LayoutParameters;
                if (child is CustomFontTextView_batteryPercentage batteryPercentageText)
                {
                    if (updateTextViewWidth)
                        layoutParams.Width = buttonWidth;
                    batteryPercentageText.TextSize = smallTextSize;
                }
                else if (child is CustomFontTextView customFontTextView)
                {
                    layoutParams.Width = buttonWidth;
                    customFontTextView.TextSize = largeTextSize;
                }
                else if (child is ImageView startButtonImage)
                {
                    int padding = (int)(buttonWidth * 0.17);
                    layoutParams.Width = buttonWidth;
                    layoutParams.Height = buttonWidth;
                    startButtonImage.SetPadding(padding, padding, padding, padding);
                    startButtonImage.LayoutParameters = layoutParams;
                }
                else if (child is TextView textView)
                {
                    if (updateTextViewWidth)
                        layoutParams.Width = buttonWidth;
                    textView.TextSize = smallTextSize;
                }
                else if (child is Controls.PinnedAppControl pinnedAppLayout)
                {
                    pinnedAppLayout.SetPinnedAppSize();
                }
                else if (child is Controls.WindowPegControl windowPegLayout)
                {
                    windowPegLayout.ResizeWindowPegControl();
                }
            }
        }

        /// <summary>
        /// Posts one hide callback 3000 ms later, but only if auto-hide is on, the taskbar is
        /// visible, the handler exists and no callback is already pending.
        /// </summary>
        protected void StartHideTaskBarCallbackTimer()
        {
            if (MainActivity != null && MainActivity.LauncherSettings.HideTaskBar && Visibility == ViewStates.Visible &&
                taskbarHideHandler != null && !startingTheHideTaskbarCallback)
            {
                startingTheHideTaskbarCallback = true;
                taskbarHideHandler.PostDelayed(3000);
            }
        }

        /// <summary>
        /// Event callback called when the taskbar hide delayed action is triggered.
        /// </summary>
        void HideTaskBarCallback()
        {
            try
            {
                // The flag is cleared first, so the next start request can post again even when
                // hiding is skipped. The taskbar stays visible if auto-hide was turned off
                // meanwhile or any dynamic view is open, and no new countdown is posted from here.
                startingTheHideTaskbarCallback = false;
                if (MainActivity.LauncherSettings.HideTaskBar && !BaseUtilities.IsAnyDynamicViewVisible())
                {
                    Visibility = ViewStates.Gone;
                }
            }
            catch (System.Exception ex)
            {
                Log.Error(TAG, $"HideTaskBarCallback. Exception: {ex}");
            }
        }

        public void SelectWidget()
        {
            // Does nothing while the app layout is frozen.
            if (BaseUtilities.IsAppLayoutFrozen(MainActivity))
            {
                return;
            }

            // The field is initialized to true and nothing in this class changes it, so the custom
            // widgets view is the branch taken.
            if (UseCustomWidgetPickerDialog)
            {
                View toggledView = BaseUtilities.UpdateDynamicViewsVisibility(
                    MainActivity, Resource.Id.widgetsViewLayout, out _, true);
                // The cast throws if the toggled view is not a DynamicViewLayoutBase. A null
                // result passes the cast and skips population.
                DynamicViewLayoutBase dynamicViewLayoutBase = (DynamicViewLayoutBase)toggledView;
                dynamicViewLayoutBase?.PopulateViewAsync();
            }
            else
            {
                MainActivity.AppWidgetHost.SelectWidgetUsingAndroidDefaultDialog();
            }
        }

        public void ShowContacts()
        {
            // Toggles the contacts view and populates it when it comes back non-null, using the
            // same cast rule as SelectWidget.
            View toggledView = BaseUtilities.UpdateDynamicViewsVisibility(
                MainActivity, Resource.Id.contactsViewLayout, out _, true);
            DynamicViewLayoutBase dynamicViewLayoutBase = (DynamicViewLayoutBase)toggledView;
            dynamicViewLayoutBase?.PopulateViewAsync();
        }

        readonly bool UseCustomWidgetPickerDialog = true;

        /// <summary>
        /// Brings the peg's window to the front. Null or unknown pegs are ignored and errors are
        /// logged.
        /// </summary>
        public void MakeCorrespondingWindowViewVisible(Controls.WindowPegControl windowPegLayout)
        {
            try
            {
                if (windowPegLayout == null)
                {
                    return;
                }

                if (pegToWindowDictionary.ContainsKey(windowPegLayout))
                {
                    IWindowView windowView = pegToWindowDictionary[windowPegLayout];
                    MainActivity.WindowsManagerBase.BringWindowToFront(windowView);
                }
            }
            catch (System.Exception ex)
            {
                Log.Error(TAG, $"MakeCorrespondingWindowViewVisible. Exception: {ex}");
            }
        }

        /// <summary>
        /// Asks the window manager to remove the peg's window. The peg itself leaves the tray only
        /// in WindowsManagerBase_WindowViewRemoved, when the manager raises that event.
        /// </summary>
        public void RemoveView(Controls.WindowPegControl windowPegLayout)
        {
            try
            {
                if (windowPegLayout == null)
                {
                    return;
                }

                if (pegToWindowDictionary.ContainsKey(windowPegLayout))
                {
                    IWindowView windowView = pegToWindowDictionary[windowPegLayout];
                    MainActivity.WindowsManagerBase.RemoveView(windowView);
                }
            }
            catch (System.Exception ex)
            {
                Log.Error(TAG, $"RemoveView. Exception: {ex}");
            }
        }

        /// <summary>
        /// Minimizes the window mapped to the peg. Pegs not in the dictionary are ignored.
        /// </summary>
        public void MinimizeView(Controls.WindowPegControl windowPegLayout)
        {
            if (pegToWindowDictionary.ContainsKey(windowPegLayout))
            {
                IWindowView windowView = pegToWindowDictionary[windowPegLayout];
                MainActivity.WindowsManagerBase.MinimizeView(windowView);
            }
        }

        /// <summary>
        /// The old active peg is turned off before the new one is turned on. Passing the same peg
        /// leaves it active, and passing null leaves no peg active.
        /// </summary>
        public void SetActiveWindowPeg(Controls.WindowPegControl peg)
        {
            if (activePegView != null)
                activePegView.Active = false;

            if (peg != null)
                peg.Active = true;

            activePegView = peg;
        }

        /// <summary>
        /// Runs once; later calls return at once. With disposing true it disposes both weak
        /// handlers, detaches the click handlers and every event subscription made in Initialize
        /// and AddLauncherSettingsListeners, empties and disposes the apps tray, and clears
        /// MainActivity. The base dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }
            // Set before any cleanup, so callbacks that are already posted see it and stop.
            isDisposed = true;

            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                handler?.Dispose();
                handler = null;

                taskbarHideHandler?.Dispose();
                taskbarHideHandler = null;

                windowsFontIconButton.RemoveButtonHandlers(OnWindowsButtonClickAsync);
                windowsIconButton.RemoveButtonHandlers(OnWindowsButtonClickAsync);
                cortanaButton.RemoveButtonHandlers(OnButtonClickAsync);
                batteryButton.RemoveButtonHandlers(OnButtonClickAsync);
                bluetoothButton.RemoveButtonHandlers(OnBluetoothButtonClick);
                cellSignalButton.RemoveButtonHandlers(OnButtonClickAsync);
                volumeButton.RemoveButtonHandlers(OnButtonClickAsync);
                contactsButton.RemoveButtonHandlers(OnButtonClickAsync);
                wifiButton.RemoveButtonHandlers(OnButtonClickAsync);
                timeButton.RemoveButtonHandlers(OnButtonClickAsync);
                showHiddenTrayButtons.RemoveButtonHandlers(OnButtonClickAsync);
                quickActionOptionsButton.RemoveButtonHandlers(OnButtonClickAsync);

                windowsFontIconButton?.Dispose();
                cortanaButton?.Dispose();
                volumeButton?.Dispose();
                bluetoothButton?.Dispose();
                contactsButton?.Dispose();
                cellSignalButton?.Dispose();
                wifiButton?.Dispose();
                quickActionOptionsButton?.Dispose();
                showHiddenTrayButtons?.Dispose();
                FindViewById<Controls.CustomFontTextView>(Resource.Id.batteryButtonFontIcon)?.Dispose();
                FindViewById<Controls.CustomFontTextView>(Resource.Id.batteryIconLevelText)?.Dispose();

                BaseUtilities.DynamicViewVisibilityChanged -= Utilities_DynamicViewVisibilityChanged;

                // Each service is checked for null before its handlers are removed.
                if (MainActivity != null)
                {
                    if (MainActivity.TelephoneService != null)
                    {
                        MainActivity.TelephoneService.OnPhoneCallStateChanged -= TelephoneService_OnPhoneCallStateChanged;
                    }
                    if (MainActivity.AppService != null)
                    {
                        MainActivity.AppService.AppsPinned -= AppService_AppsPinned;
                        MainActivity.AppService.AppUninstalledBackgroundThread -= AppService_AppUninstalled;
                        MainActivity.AppService.AppUnhiddenOnBackgroundThread -= AppService_HiddenAppsStatusChanged;
                        MainActivity.AppService.PinnedAppsChanged -= AppService_PinnedAppsChanged;
                        // Removed whatever the recent-apps setting, because whether it was added
                        // depended on that setting at the time.
                        MainActivity.AppService.RecentlyUsedAppsChanged -= AppService_PinnedAppsChanged;
                    }

                    if (MainActivity.WindowsManagerBase != null)
                    {
                        MainActivity.WindowsManagerBase.WindowViewAdded -= WindowsManagerBase_WindowViewAdded;
                        MainActivity.WindowsManagerBase.WindowViewRemoved -= WindowsManagerBase_WindowViewRemoved;
                        MainActivity.WindowsManagerBase.WindowViewMadeActive -= WindowsManagerBase_WindowViewMadeActive;
                        MainActivity.WindowsManagerBase.WindowViewMadeInactive -= WindowsManagerBase_WindowViewMadeInactive;
                        MainActivity.WindowsManagerBase.WindowViewIconUpdated -= WindowsManagerBase_WindowViewIconUpdated;
                    }

                    LauncherSettings launcherSettings = MainActivity.LauncherSettings;

                    if (launcherSettings != null)
                    {
                        launcherSettings.ShowRecentAppsOnTaskbarSettingChanged -= LauncherSettings_ShowRecentAppsOnTaskbarSettingChanged;
                        launcherSettings.CurrentTaskbarPositionChanged -= LauncherSettings_CurrentTaskbarPositionChanged;
                        launcherSettings.TaskbarThicknessChanged -= LauncherSettings_TaskbarThicknessChanged;
                        launcherSettings.LeaveSpaceForRoundedCornersSettingChanged
                            -= LauncherSettings_LeaveSpaceForRoundedCornersSettingChanged;
                        launcherSettings.LauncherStyleChanged -= WinXSettingsChanged;
                        launcherSettings.TransparencyChanged -= WinXSettingsChanged;
                        launcherSettings.ThemeColorChanged -= WinXSettingsChanged;
                        launcherSettings.HideTaskBarSettingChanged -= OnHideTaskBarSettingChanged;
                        launcherSettings.HideBatteryButtonSettingChanged -= LauncherSettings_HideBatteryButtonSettingChanged;
                        launcherSettings.WindowsStartButtonIconChanged -= LauncherSettings_WindowsStartButtonIconChanged;
                        launcherSettings.HideCortanaButtonSettingChanged -= LauncherSettings_HideCortanaButtonSettingChanged;
                        launcherSettings.HideWifiButtonSettingChanged -= LauncherSettings_HideWifiButtonSettingChanged;
                        launcherSettings.HideVolumeButtonSettingChanged -= LauncherSettings_HideVolumeButtonSettingChanged;
                        launcherSettings.HideContactsButtonSettingChanged -= LauncherSettings_HideContactsButtonSettingChanged;
                        launcherSettings.HideDateTimeButtonSettingChanged -= LauncherSettings_HideDateTimeButtonSettingChanged;
                        launcherSettings.ShowBluetoothButtonSettingChanged -= LauncherSettings_ShowBluetoothButtonSettingChanged;
                        launcherSettings.ShowCellSignalButtonSettingChanged -= LauncherSettings_ShowCellSignalButtonSettingChanged;
                        launcherSettings.CollapseSystemTraySettingChanged -= LauncherSettings_CollapseSystemTraySettingChanged;
                        launcherSettings.AlignWin11AppTrayToStartSettingChanged -= LauncherSettings_AlignWin11AppTrayToStartSettingChanged;
                        MainActivity.LauncherSettings.TaskbarTransparencyChanged -= WinXSettingsChanged;
                    }

                    AddKeyboardEventsListeners(false);

                    if (MainActivity.LauncherAudioService != null)
                    {
                        MainActivity.LauncherAudioService.RingerChanged -= AudioService_RingerChanged;
                    }

                    if (MainActivity.RecycleBinMappingData != null)
                    {
                        MainActivity.RecycleBinMappingData.RecycleBinFillStateChanged -= RecycleBinMappingData_RecycleBinFillStateChanged;
                    }

                    if (MainActivity.NotificationDataList != null)
                    {
                        MainActivity.NotificationDataList.NotificationDataChangedAsync
                            -= NotificationDataList_NotificationDataChangedAsync;
                        MainActivity.NotificationDataList.NotificationsRead -= NotificationDataList_NotificationRead;
                    }
                }

                // Disposes the tray's controls before the tray itself.
                ClearAppsTray();
                appsTray?.Dispose();
                // After this, RefreshTaskBarLiveViews and Utilities_DynamicViewVisibilityChanged
                // return early on their null checks.
                MainActivity = null;
                Log.Debug(TAG, "Disposed");

            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Disposes and then detaches every control in the apps tray. Each rebuild and Dispose use
        /// it.
        /// </summary>
        private void ClearAppsTray()
        {
            appsTray.DisposeAndRemoveChildren();
            appsTray.RemoveAllViews();
        }

        #endregion


        /// <summary>
        /// Start-button area container, found in Initialize and publicly settable.
        /// </summary>
        public LinearLayout LeftsideContainer { get; set; }
        #region Properties
        /// <summary>
        /// Set by Initialize and cleared by Dispose. Most members use it without a null check.
        /// </summary>
        protected MainActivityBase MainActivity { get; set; }

        #endregion
        #region Overrides
        /// <summary>
        /// Only a real change sets the base value and animates. Hiding collapses toward the
        /// taskbar's edge, bottom or top by CurrentTaskbarPosition, and showing slides in from that
        /// edge. A null animation from the activity means no animation.
        /// </summary>
        public override ViewStates Visibility
        {
            get => base.Visibility;
            set
            {
                if (base.Visibility != value)
                {
                    base.Visibility = value;
                    Android.Views.Animations.Animation animation = MainActivity.CollapseToBottomAnimation;
                    if (value == ViewStates.Gone)
                    {
                        animation = MainActivity.LauncherSettings.CurrentTaskbarPosition == TaskbarPosition.Bottom
                            ? MainActivity.CollapseToBottomAnimation
                            : MainActivity.CollapseToTopAnimation;
                    }
                    else
                    {
                        animation = MainActivity.LauncherSettings.CurrentTaskbarPosition == TaskbarPosition.Bottom
                            ? MainActivity.SlideUpBottomAnimation
                            : MainActivity.SlideDownTopAnimation;
                    }
                    if (animation != null)
                    {
                        StartAnimation(animation);
                    }
                }
            }
        }



        #endregion
    }
}
