/*
 * Abstract base for the launcher's main activity: it owns the shared services, ties them to the
 * Android lifecycle and tears them down again. OnCreate records the instance statically, sets the
 * culture and exception handler, and builds the services the rest depend on (settings, device
 * constants, widget host). The remaining services are built by the virtual
 * InitializeServicesOnBackgroundThread, which relies on the settings created in OnCreate. App and
 * icon-pack services live in static caches keyed by device size, so they survive Recreate;
 * per-size flags decide whether teardown disposes them or only unregisters their events. Activity
 * launches go through Try helpers that turn failures into toasts and optional error emails.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using AndroidX.AppCompat.App;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Widgets;
using Java.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Environment = Android.OS.Environment;
using Exception = System.Exception;
using File = Java.IO.File;
using Path = System.IO.Path;
using Thread = Java.Lang.Thread;
using Uri = Android.Net.Uri;

namespace Com.TalmeRex.Launcher.WinX
{
    public abstract class MainActivityBase : AppCompatActivity
    {
        private static readonly string TAG = $"TalmeRexWinX_{nameof(MainActivityBase)}";

        /// <summary>
        /// Static reference to the most recently created instance, assigned at the start of
        /// OnCreate; after Recreate it points at the new activity.
        /// </summary>
        public static MainActivityBase MainActivityInstance { get; private set; }

        public delegate void ActivityResultEventHandler(object sender, ActivityResultEventArgs e);

        /// <summary>
        /// Raised from OnActivityResult with the request code, result code and data, so components
        /// can receive results without overriding the activity; cleared in DisposeAllServices.
        /// </summary>
        public event ActivityResultEventHandler ActivityResultCalled;

        /// <summary>
        /// Raised only through OnDoubleClickOnHomeButton and cleared in DisposeAllServices.
        /// </summary>
        public event EventHandler DoubleClickOnHomeButton;

        /// <summary>
        /// Static, so cached services outlive the activity across Recreate, and keyed by
        /// DeviceConstants.DeviceSize, so each device size keeps its own instance; the dispose
        /// helpers remove entries when flagged.
        /// </summary>
        protected static readonly Dictionary<int, IconPackService> iconPackServiceCache = new Dictionary<int, IconPackService>();
        protected static readonly Dictionary<int, AppServiceBase> appServiceBaseCache = new Dictionary<int, AppServiceBase>();
        protected bool isDestroyed = false;
        /// <summary>
        /// Per-device-size flags telling the dispose helpers to drop the cached service instead of
        /// keeping it; a size with no entry counts as false.
        /// </summary>
        private static readonly Dictionary<int, bool> appServiceNeedsDisposingBeforeRestart = new Dictionary<int, bool>();
        private static readonly Dictionary<int, bool> iconPackServiceNeedsDisposingBeforeRestart = new Dictionary<int, bool>();

        /// <summary>
        /// Reads and writes the flag for the current DeviceConstants.DeviceSize, so DeviceConstants
        /// must be non-null on both paths; the getter returns false for a size that was never
        /// marked.
        /// </summary>
        public bool AppServiceNeedsDisposingBeforeRestart
        {
            protected get
            {
                var deviceSize = DeviceConstants.DeviceSize;
                if (!appServiceNeedsDisposingBeforeRestart.ContainsKey(deviceSize))
                {
                    return false;
                }
                return appServiceNeedsDisposingBeforeRestart[deviceSize];
            }
            set
            {
                var deviceSize = DeviceConstants.DeviceSize;
                appServiceNeedsDisposingBeforeRestart[deviceSize] = value;
            }
        }

        /// <summary>
        /// Same per-size flag scheme as AppServiceNeedsDisposingBeforeRestart, applied to the
        /// icon-pack cache.
        /// </summary>
        public bool IconPackServiceNeedsDisposingBeforeRestart
        {

            protected get
            {
                var deviceSize = DeviceConstants.DeviceSize;
                if (!iconPackServiceNeedsDisposingBeforeRestart.ContainsKey(deviceSize))
                {
                    return false;
                }
                return iconPackServiceNeedsDisposingBeforeRestart[deviceSize];
            }
            set
            {
                var deviceSize = DeviceConstants.DeviceSize;
                iconPackServiceNeedsDisposingBeforeRestart[deviceSize] = value;
            }
        }

        public CultureInfo CurrentCulture { get; private set; }

        public Animation SlideUpBottomAnimation { get; private set; }
        public Animation CollapseToBottomAnimation { get; private set; }
        public Animation SlideRightAnimation { get; private set; }
        public Animation SlideLeftAnimation { get; private set; }
        public Animation ShakeAnimation { get; private set; }
        public Animation CollapseToTopAnimation { get; private set; }
        public Animation SlideDownTopAnimation { get; private set; }
        public Animation CollapseToLeftAnimation { get; private set; }
        public Animation CollapseToRightAnimation { get; private set; }
        public OneDriveService OneDriveService { get; private set; }
        public FileExplorerService FileExplorerService { get; private set; }
        public CustomFontService CustomFontService { get; private set; }
        public DeviceConstants DeviceConstants { get; private set; }
        /// <summary>
        /// Protected setter: derived classes must assign it before this class's OnCreate runs,
        /// because InitializeServices reads it immediately and a null value throws there.
        /// </summary>
        public LocalStorageServiceBase LocalStorageService { get; protected set; }
        public LauncherSettings LauncherSettings { get; private set; }
        public RecycleBinSerializableData RecycleBinMappingData { get; private set; }
        public NotificationSerializableData NotificationDataList { get; private set; }
        public MemoryService MemoryService { get; private set; }
        public DeviceAdminService DeviceAdminService { get; private set; }

        public IBillingService BillingService { get; protected set; }
        public AppServiceBase AppService { get; protected set; }
        public PermissionsManager PermissionsManager { get; private set; }
        public ContactsService ContactsService { get; private set; }
        public TelephoneService TelephoneService { get; private set; }
        public KeyboardService KeyboardService { get; private set; }
        public FTPService FTPService { get; private set; }
        public LauncherWifiService LauncherWifiService { get; private set; }
        public LauncherAudioService LauncherAudioService { get; private set; }
        public SecurityService FingerPrintService { get; private set; }
        public LauncherClipboardService LauncherClipboardService { get; private set; }
        public WindowsManagerBase WindowsManagerBase { get; protected set; }
        public IconPackService IconPackService { get; protected set; }

        public WinXWallpaperService WinXWallpaperService { get; private set; }
        public LauncherAppWidgetHost AppWidgetHost { get; private set; }
        public LauncherAgnosticSettings LauncherAgnosticSettings { get; private set; }
        public FoldingDeviceService FoldingDeviceService { get; private set; }

        protected abstract void PopulateLatestFeatureVersion();

        public MainActivityBase()
        {
        }

        /// <summary>
        /// Constructor used by the Xamarin runtime when wrapping an existing Java object; the
        /// handle and ownership go straight to the base.
        /// </summary>
        protected MainActivityBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Android.Util.Log.Debug(TAG, "Inside OnCreate");
            // Set before anything else runs, so the static reference is valid for the rest of
            // creation.
            MainActivityInstance = this;

            SetCurrentCulture();

            SetUncaughtExceptionHandler();

            global::Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            // Runs before base.OnCreate, so the widget host, settings and device constants already
            // exist during base creation.
            InitializeServices();
            base.OnCreate(savedInstanceState);
            // Xamarin.Essentials initializes its platform helpers from this activity and the saved
            // state, after base creation.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
        }

        /// <summary>
        /// Creates the services the rest depend on: widget host, settings loaded through
        /// LocalStorageService, fonts, device constants and folding-device support. Each event
        /// subscription stores a reference to this activity inside LauncherSettings until
        /// DisposeAllServices removes it.
        /// </summary>
        private void InitializeServices()
        {
            AppWidgetHost = new LauncherAppWidgetHost(this, Resource.Id.APPWIDGET_HOST_ID);
            // Called only for its side effect; the returned value is discarded.
            LocalStorageService.GetDateOfInstallInUtc();
            LauncherAgnosticSettings = LauncherAgnosticSettings.GetInstance(LocalStorageService);
            CustomFontService = new CustomFontService(this);
            DeviceConstants = new DeviceConstants(this);
            LauncherSettings = LauncherSettings.GetInstance(LocalStorageService);
            LauncherSettings.ShowAndroidNavigationBarSettingChanged += LauncherSettings_ShowAndroidNavigationBarSettingChanged;
            LauncherSettings.DisableAnimationsSettingChanged += LauncherSettings_DisableAnimationsSettingChanged;
            FoldingDeviceService = new FoldingDeviceService(this);
        }

        /// <summary>
        /// Reloads or disposes the animations whenever the setting flips, using the current
        /// DisableAnimations value.
        /// </summary>
        private void LauncherSettings_DisableAnimationsSettingChanged(object sender, System.EventArgs e)
        {
            DefineAnimations();
        }

        /// <summary>
        /// DefineAnimations runs first and reads LauncherSettings, so InitializeServices must
        /// already have run; the theme is applied last, after every service here exists.
        /// </summary>
        protected virtual void InitializeServicesOnBackgroundThread()
        {
            DefineAnimations();
            RecycleBinMappingData = RecycleBinSerializableData.GetInstance(this, LocalStorageService);
            NotificationDataList = NotificationSerializableData.GetInstance(this, LocalStorageService);
            OneDriveService = new OneDriveService(this);
            FileExplorerService = new FileExplorerService(this);
            MemoryService = new MemoryService(this);
            PermissionsManager = new PermissionsManager(this);
            LauncherClipboardService = new LauncherClipboardService(this);
            WinXWallpaperService = new WinXWallpaperService(this);
            ContactsService = new ContactsService(this);
            LauncherWifiService = new LauncherWifiService(this);
            LauncherAudioService = new LauncherAudioService(this);
            FingerPrintService = new SecurityService(this);
            DeviceAdminService = new DeviceAdminService(this);
            KeyboardService = new KeyboardService(this);
            FTPService = new FTPService(this);
            ThemeUtilities.OnActivityCreateSetTheme(this);
        }

        protected virtual void InitializeLayouts()
        {
        }

        protected virtual void OnCreateOnUIThread()
        {
            // Uses AppService, which derived classes must assign before this runs, to handle
            // shortcut pinning for the launching intent.
            AppService.ProcessShortcutPinning(Intent);
            TelephoneService = new TelephoneService();
        }

        private void LauncherSettings_ShowAndroidNavigationBarSettingChanged(object sender, EventArgs e)
        {
            FullScreenImmersive();
        }

        private void SetUncaughtExceptionHandler()
        {
            UnhandledExceptionHandler = new ExceptionHandler(this);
        }

        protected ExceptionHandler UnhandledExceptionHandler;

        /// <summary>
        /// Reapplies immersive full-screen to the current window; called on every start and
        /// whenever the navigation-bar setting changes.
        /// </summary>
        public void FullScreenImmersive()
        {
            BaseUtilities.FullScreenImmersive(this, Window);
        }

        /// <summary>
        /// Marks every device size present in the app-service cache, so the next teardown disposes
        /// cached services rather than keeping them. Sizes found only in the icon-pack cache are
        /// not marked. Example: with cache keys {1, 2}, calling (true, false) sets both app flags
        /// to true and both icon-pack flags to false.
        /// </summary>
        public void AllStaticServicesNeedsDisposingBeforeRestartForAllScreens(bool disposeAppService = true, bool disposeIconPackService = true)
        {
            foreach (var deviceSize in appServiceBaseCache.Keys)
            {
                appServiceNeedsDisposingBeforeRestart[deviceSize] = disposeAppService;
                iconPackServiceNeedsDisposingBeforeRestart[deviceSize] = disposeIconPackService;
            }
        }

        /// <summary>
        /// Clears the remembered visible view, then Recreate destroys and rebuilds the activity;
        /// static caches survive, so whether services are reused depends on the
        /// NeedsDisposingBeforeRestart flags.
        /// </summary>
        public void RestartLauncher()
        {
            BaseUtilities.ResetCurrentVisibleViewId();
            Recreate();
        }

        protected void SetCurrentCulture()
        {
            try
            {
                var deviceLocale = BaseUtilities.DeviceLocale(this);
                var deviceLocaleString = deviceLocale.ToLanguageTag();
                // Java locales can report Indonesian with the legacy code "in", which .NET
                // cultures do not accept; for example "in-ID" becomes "id-ID". Replace changes
                // every "in-" occurrence in the tag.
                deviceLocaleString = deviceLocaleString.Replace("in-", "id-");
                // If the tag is rejected, the exception is swallowed and CurrentCulture keeps its
                // previous value, which is null on first creation.
                CurrentCulture = CultureInfo.CreateSpecificCulture(deviceLocaleString);

                // Each calendar type is constructed and the instance discarded; if one throws, the
                // later ones are skipped and the catch swallows the error.
                _ = new System.Globalization.ChineseLunisolarCalendar();
                _ = new System.Globalization.HebrewCalendar();
                _ = new System.Globalization.HijriCalendar();
                _ = new System.Globalization.JapaneseCalendar();
                _ = new System.Globalization.JapaneseLunisolarCalendar();
                _ = new System.Globalization.KoreanCalendar();
                _ = new System.Globalization.KoreanLunisolarCalendar();
                _ = new System.Globalization.PersianCalendar();
                _ = new System.Globalization.TaiwanCalendar();
                _ = new System.Globalization.TaiwanLunisolarCalendar();
                _ = new System.Globalization.ThaiBuddhistCalendar();
                _ = new System.Globalization.UmAlQuraCalendar();
            }
            catch
            {

            }
        }

        /// <summary>
        /// With animations enabled, all nine are loaded fresh from resources. When animations are
        /// disabled or dispose is true, each is disposed and set to null, so callers must
        /// null-check. Example: dispose true with animations enabled loads the set and then
        /// immediately disposes it, ending with all nine null.
        /// </summary>
        public void DefineAnimations(bool dispose = false)
        {
            if (!LauncherSettings.DisableAnimations)
            {
                SlideUpBottomAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.slide_up);
                SlideRightAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.slide_right);
                SlideLeftAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.slide_left);
                SlideDownTopAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.slide_down_top);
                CollapseToTopAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.collapse_to_top);
                CollapseToBottomAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.collapse_to_bottom);
                CollapseToLeftAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.collapse_to_left);
                CollapseToRightAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.collapse_to_right);
                ShakeAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.shake_app);
            }
            if (LauncherSettings.DisableAnimations || dispose)
            {
                SlideUpBottomAnimation?.Dispose();
                SlideUpBottomAnimation = null;
                SlideRightAnimation?.Dispose();
                SlideRightAnimation = null;
                SlideLeftAnimation?.Dispose();
                SlideLeftAnimation = null;
                SlideDownTopAnimation?.Dispose();
                SlideDownTopAnimation = null;
                CollapseToTopAnimation?.Dispose();
                CollapseToTopAnimation = null;
                CollapseToBottomAnimation?.Dispose();
                CollapseToBottomAnimation = null;
                CollapseToLeftAnimation?.Dispose();
                CollapseToLeftAnimation = null;
                CollapseToRightAnimation?.Dispose();
                CollapseToRightAnimation = null;
                ShakeAnimation?.Dispose();
                ShakeAnimation = null;
            }
        }

        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            try
            {
                // KeyboardService gets the key first, and base handling runs only when it returns
                // false; any exception, including a null KeyboardService, is logged and the key is
                // reported unhandled.
                return KeyboardService.OnKeyDown(keyCode, e) || base.OnKeyDown(keyCode, e);
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error(TAG, $"OnKeyDown. Exception: {ex}");
            }
            return false;
        }

        public override bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            try
            {
                // Same order and error handling as OnKeyDown, for key releases.
                return KeyboardService.OnKeyUp(keyCode, e) || base.OnKeyUp(keyCode, e);
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error(TAG, $"OnKeyUp. Exception: {ex}");
            }
            return false;
        }

        /// <summary>
        /// When flagged, removes this size's cached app service and disposes it, then clears the
        /// flag so later restarts keep the cache by default. Otherwise the cached instance stays in
        /// the static cache and is only unsubscribed from events.
        /// </summary>
        private void DisposeAppService()
        {
            if (AppServiceNeedsDisposingBeforeRestart)
            {
                var deviceSize = DeviceConstants.DeviceSize;
                if (appServiceBaseCache.ContainsKey(deviceSize))
                {
                    var appService = appServiceBaseCache[deviceSize];
                    appServiceBaseCache.Remove(deviceSize);
                    appService.Dispose();
                }
                AppServiceNeedsDisposingBeforeRestart = false;
            }
            else
            {
                AppService.RegisterOrUnRegisterEvents(false);
            }
        }

        /// <summary>
        /// Same scheme as DisposeAppService, applied to the icon-pack cache.
        /// </summary>
        private void DisposeIconPackService()
        {
            if (IconPackServiceNeedsDisposingBeforeRestart)
            {
                var deviceSize = DeviceConstants.DeviceSize;
                if (iconPackServiceCache.ContainsKey(deviceSize))
                {
                    var iconPackService = iconPackServiceCache[deviceSize];
                    iconPackServiceCache.Remove(deviceSize);
                    iconPackService.Dispose();
                }
                IconPackServiceNeedsDisposingBeforeRestart = false;
            }
            else
            {
                IconPackService.RegisterOrUnRegisterEvents(false);
            }
        }

        /// <summary>
        /// Tears down in a fixed order: subscribers and settings handlers first, then animations,
        /// then each service. Several services are disposed without null checks, so this assumes
        /// both InitializeServicesOnBackgroundThread and OnCreateOnUIThread have completed.
        /// </summary>
        protected virtual void DisposeAllServices()
        {
            ActivityResultCalled = null;
            DoubleClickOnHomeButton = null;
            LocalStorageService = null;
            LauncherSettings.ShowAndroidNavigationBarSettingChanged -= LauncherSettings_ShowAndroidNavigationBarSettingChanged;
            LauncherSettings.DisableAnimationsSettingChanged -= LauncherSettings_DisableAnimationsSettingChanged;
            DefineAnimations(true);
            OneDriveService.Dispose();
            OneDriveService = null;
            FTPService.Dispose();
            FTPService = null;
            FileExplorerService.Dispose();
            FileExplorerService = null;
            MemoryService.Dispose();
            MemoryService = null;
            // Both dispose helpers read the per-size flags through DeviceConstants.DeviceSize, so
            // they must run before DeviceConstants is nulled below.
            DisposeAppService();
            DisposeIconPackService();
            // Clears the current size's flag again; it must stay above the next line, because the
            // setter reads DeviceConstants.
            AppServiceNeedsDisposingBeforeRestart = false;
            DeviceConstants = null;
            PermissionsManager.Dispose();
            PermissionsManager = null;
            RecycleBinMappingData = null;
            NotificationDataList = null;
            DeviceAdminService.Dispose();
            DeviceAdminService = null;
            LauncherClipboardService.Dispose();
            LauncherClipboardService = null;
            WinXWallpaperService.Dispose();
            WinXWallpaperService = null;
            ContactsService.Dispose();
            ContactsService = null;
            TelephoneService.Dispose();
            TelephoneService = null;
            LauncherWifiService.Dispose();
            LauncherWifiService = null;
            LauncherAudioService.Dispose();
            LauncherAudioService = null;
            FingerPrintService.Dispose();
            FingerPrintService = null;
            // Listening stops before disposal, matching the StartListening calls in OnStart.
            AppWidgetHost?.StopListening();
            AppWidgetHost?.Dispose();
            AppWidgetHost = null;
            FoldingDeviceService?.StopListening();
            FoldingDeviceService?.Dispose();
            FoldingDeviceService = null;
            UnhandledExceptionHandler.Dispose();
            UnhandledExceptionHandler = null;
            BillingService?.Dispose();
            BillingService = null;
            CustomFontService?.Dispose();
            CustomFontService = null;
            LauncherSettings = null;
            LauncherAgnosticSettings = null;
            LocalStorageService?.Dispose();
            LocalStorageService = null;
            KeyboardService?.Dispose();
            KeyboardService = null;

        }

        protected virtual void DisposeAllViews()
        {
            WindowsManagerBase?.Dispose();
            WindowsManagerBase = null;
        }

        /// <summary>
        /// Widget-host and folding-device listening are paired with OnStop, so they are active only
        /// between start and stop.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            AppWidgetHost?.StartListening();
            FoldingDeviceService?.StartListening();
            FullScreenImmersive();
            // ActivityStarted fires after immersive mode has been reapplied.
            ActivityStarted?.Invoke(this, new EventArgs());
        }

        protected override void OnStop()
        {
            base.OnStop();
            AppWidgetHost?.StopListening();
            FoldingDeviceService?.StopListening();
            ActivityStopped?.Invoke(this, new EventArgs());
        }

        protected override void OnDestroy()
        {
            try
            {
                base.OnDestroy();
            }
            catch
            {
            }
            // Set even when base.OnDestroy throws, because that exception is swallowed.
            isDestroyed = true;
        }

        public void OnDoubleClickOnHomeButton()
        {
            DoubleClickOnHomeButton?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// Every result goes to every ActivityResultCalled subscriber, so each subscriber must
        /// filter by requestCode itself.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            ActivityResultCalled?.Invoke(this, new ActivityResultEventArgs(requestCode, resultCode, data));
        }

        public event EventHandler ActivityStarted;
        public event EventHandler ActivityStopped;

        /// <summary>
        /// Returns true once StartActivityForResult returns without throwing. On failure it logs,
        /// shows a toast only when errorMessageResource is given, and by default sends an error
        /// email, unlike TryStartActivity, whose default is false.
        /// </summary>
        public bool TryStartActivityForResult(Intent intent, int requestCode = 0, int? errorMessageResource = null, string additionalMessageToLog = null, bool sendEmailForError = true)
        {
            Android.Util.Log.Info(TAG, $"Inside TryStartActivityForResult. Intent: {intent}");
            try
            {
                StartActivityForResult(intent, requestCode);
                return true;
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error(TAG, $"TryStartActivityForResult. Exception: {ex}");
                if (errorMessageResource != null)
                {
                    BaseUtilities.ShowToast(this, errorMessageResource.Value);;
                }
                if (sendEmailForError)
                {
                    BaseUtilities.SendEmailForBenignException(this, ex, additionalMessageToLog);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true only when intent is non-null and StartActivity succeeds; a null intent
        /// returns false with no toast or email, because exception stays null. Failures are stored
        /// in exception so the toast and email steps at the end handle them in one place.
        /// </summary>
        public bool TryStartActivity(Intent intent, int? errorMessageResource = null, string additionalMessageToLog = null, bool sendEmailForError = false)
        {
            Android.Util.Log.Info(TAG, $"Inside TryStartActivity. Intent: {intent}");
            Exception exception = null;
            try
            {
                if (intent != null)
                {
                    StartActivity(intent);
                    return true;
                }
            }
            catch (Java.Lang.SecurityException ex)
            {
                Android.Util.Log.Error(TAG, $"TryStartActivity. SecurityException: {ex}");
                // Security failures are sorted by message text. For phone and storage permissions,
                // a missing grant gets a specific permission toast and skips the generic handling;
                // if the permission is held, the failure is passed on as unexpected.
                if (ex.Message.Contains("android.permission.CALL_PHONE"))
                {
                    if (!PermissionsManager.CheckPhoneCallPermission())
                    {
                        var permissionName = string.Format(GetString(Resource.String.permissionErrorFormat), "'Make and manage phone calls'");
                        BaseUtilities.ShowToast(this, permissionName);
                    }
                    else
                    {
                        exception = ex;
                    }
                }
                else if (ex.Message.Contains("android.permission.WRITE_EXTERNAL_STORAGE")
                    || ex.Message.Contains("android.permission.READ_EXTERNAL_STORAGE"))
                {
                    if (!PermissionsManager.CheckWriteStoragePermission())
                    {
                        var permissionName = string.Format(GetString(Resource.String.permissionErrorFormat), "'Storage'");
                        BaseUtilities.ShowToast(this, permissionName);
                    }
                    else
                    {
                        exception = ex;
                    }
                }
                else if (ex.Message.Contains("android.permission.DEVICE_POWER"))
                {
                    var permissionName = string.Format(GetString(Resource.String.permissionErrorFormat), "'Device Power'");
                    BaseUtilities.ShowToast(this, permissionName);
                }
                else if (ex.Message.Contains("com.huawei.contacts.permission.CHOOSE_SUBSCRIPTION_HUAWEI"))
                {
                    BaseUtilities.ShowToast(this, string.Format(GetString(Resource.String.permissionErrorFormat), "com.huawei.contacts.permission.CHOOSE_SUBSCRIPTION_HUAWEI"));
                }
                else
                {
                    exception = ex;
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error(TAG, $"TryStartActivity. Exception: {ex}");
                exception = ex;
            }
            // Example: a storage SecurityException while the storage permission is missing shows
            // only the permission toast; with the permission granted and errorMessageResource set,
            // the generic toast is shown instead.
            if (exception != null && errorMessageResource != null)
            {
                BaseUtilities.ShowToast(this, errorMessageResource.Value);
            }
            if (exception != null && sendEmailForError)
            {
                BaseUtilities.SendEmailForBenignException(this, exception, additionalMessageToLog);
            }
            // Reached only when the start failed or the intent was null.
            return false;
        }
    }
}
