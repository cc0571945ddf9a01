/*
 * Runs the launcher's home screen: it is registered for the main and Home intents, and it builds
 * the desktop, two taskbars and a window manager on top of the services it creates. OnCreate
 * returns at once; receiver registration and service setup then run on a background task, and the
 * view setup runs on the UI thread only after that task has finished or failed. Alerts from the
 * shared alerts receiver are raised again as this activity's own event. OnDestroy unregisters
 * receivers and disposes views. Dispose repeats those two steps only if the activity was not yet
 * destroyed, and it always disposes the services.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Java.Lang;
using AndroidX.AppCompat.App;
using Com.TalmeRex.Launcher.WinX;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views;
using AAndroid = Android;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX
{
	/// <summary>
	/// The listed ConfigChanges make Android report those changes to the running activity instead
	/// of recreating it, and SingleTask keeps a single task for the home screen.
	/// </summary>
	[Activity(Theme = "@style/AppTheme.Wallpaper", Label = "@string/app_name", Exported = true, MainLauncher = true, LaunchMode = AAndroid.Content.PM.LaunchMode.SingleTask, WindowSoftInputMode = SoftInput.AdjustNothing, StateNotNeeded = true, ClearTaskOnLaunch = true, ConfigurationChanges = AAndroid.Content.PM.ConfigChanges.KeyboardHidden | AAndroid.Content.PM.ConfigChanges.Navigation | AAndroid.Content.PM.ConfigChanges.Orientation | AAndroid.Content.PM.ConfigChanges.ScreenLayout | AAndroid.Content.PM.ConfigChanges.UiMode | AAndroid.Content.PM.ConfigChanges.ScreenSize | AAndroid.Content.PM.ConfigChanges.LayoutDirection)]
	[IntentFilter(new[] { Intent.ActionMain, "android.content.pm.action.CONFIRM_PIN_SHORTCUT" }, Categories = new[] { Intent.CategoryHome, Intent.CategoryDefault })]
	public class MainActivity : MainActivityBase
	{
		#region Constants and variables
		private static readonly string TAG = "TalmeRexWinX_" + typeof(MainActivity).Name;

		private MainLayout mainLayout;
		private DesktopView desktopView;
		private AppChangeReceiver appChangeReceiver;
		private WindowsTaskBarLayoutBase windowsTaskBarHorizontal;
		private WindowsTaskBarLayoutBase windowsTaskBarVertical;

		#endregion

		#region Delegates

		public delegate void SystemAlertsEventHandler(object sender, SystemAlertsEventArgs e);
		#endregion

		#region Events

		public event SystemAlertsEventHandler SystemAlertsReceived;

		#endregion

		// Replaced in OnCreate, so it points at the most recently created activity.
		public static MainActivity MainActivityInstance { get; private set; }
		// Both taskbars are built; the setting is read on every access, so callers always get
		// whichever one is active now.
		public WindowsTaskBarLayoutBase WindowsTaskBar
		{
			get
			{
				if (LauncherSettings.IsTaskbarVertical)
				{
					return windowsTaskBarVertical;
				}
				return windowsTaskBarHorizontal;
			}
		}

		public GooglePlayCoreService GooglePlayCoreService { get; private set; }
		public SystemAlertsReceiver AlertsReceiver { get; private set; }

		#region Methods

		public MainActivity()
		{

		}

		protected MainActivity(IntPtr javaReference, AAndroid.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{

		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			AAndroid.Util.Log.Debug(TAG, "Inside OnCreate.");

			// Any earlier instance still held here is disposed before this one takes its place.
			MainActivityInstance?.Dispose();
			MainActivityInstance = this;

			LocalStorageService = new LocalStorageService(this);
			base.OnCreate(savedInstanceState);

			// This call is not awaited, so OnCreate finishes while the background setup is still
			// running.
			OnCreateAsync();
		}

		private async System.Threading.Tasks.Task OnCreateAsync()
		{
			try
			{
				await OnCreateOnBackgroundThread();
			}
			catch (System.Exception exception)
			{
				AAndroid.Util.Log.Error(TAG, $"OnCreateAsync. Exception: {exception}");
			}
			// Runs after the catch as well, so the layout is still shown when service setup
			// throws.
			OnCreateOnUIThread();
		}

		private async System.Threading.Tasks.Task OnCreateOnBackgroundThread()
		{
			// StartNew runs the work on the thread pool, which keeps receiver registration and
			// service construction off the main thread.
			await System.Threading.Tasks.Task.Factory.StartNew(() =>
			{
				RegisterBroadcastReceivers();
				InitializeServicesOnBackgroundThread();
			});
		}

		protected override void OnCreateOnUIThread()
		{
			// Views may only be touched on the main thread. SetContentView must come before
			// InitializeLayouts, because FindViewById needs the inflated layout.
			RunOnUiThread(() =>
			{
				base.OnCreateOnUIThread();
				FullScreenImmersive();
				SetContentView(Resource.Layout.main);

				InitializeLayouts();
				PopulateLatestFeatureVersion();

				// The builder has no detections turned on, so this replaces any earlier VM policy
				// with an empty one.
				StrictMode.SetVmPolicy(new StrictMode.VmPolicy.Builder().Build());
			});
		}

		protected override void PopulateLatestFeatureVersion()
		{
			LocalStorageService.FeatureVersion = 8;
		}

		protected override void InitializeServicesOnBackgroundThread()
		{
			base.InitializeServicesOnBackgroundThread();
			GooglePlayCoreService = new GooglePlayCoreService(this);

			// The crash-message check runs last, after billing and the notification service have
			// started.
			InitializeStaticServices();
			BillingService = new BillingService();
			StartSystemServices();

			// Check last crash message
			UnhandledExceptionHandler.CheckLastLoadCrashMessageAndAskEmailPermission();
		}

		private void InitializeStaticServices()
		{
			// The services are cached by device size, so a new activity reuses the ones built for
			// the same size. A flag forces a fresh instance, and a new size adds another entry.
			var deviceSize = DeviceConstants.DeviceSize;

			#region AppService

			if (!appServiceBaseCache.ContainsKey(deviceSize) || AppServiceNeedsDisposingBeforeRestart)
			{
				appServiceBaseCache[deviceSize] = new AppService();
			}

			AppService = appServiceBaseCache[deviceSize];
			// Events are registered each time, including on a reused cached instance.
			AppService.RegisterOrUnRegisterEvents(true);

			#endregion

			#region IconPackService

			if (!iconPackServiceCache.ContainsKey(deviceSize) || IconPackServiceNeedsDisposingBeforeRestart)
			{
				iconPackServiceCache[deviceSize] = new WinXIconPackService();
			}

			IconPackService = iconPackServiceCache[deviceSize];
			IconPackService.RegisterOrUnRegisterEvents(true);
			#endregion
		}

		private void StartSystemServices()
		{
			// A failure to start is only logged, so the rest of the background setup continues.
			try
			{
				// Start LauncherNotificationListenerService
				StartService(new Intent(this, typeof(LauncherNotificationListenerService)));
			}
			catch (System.Exception exception)
			{
				AAndroid.Util.Log.Error(TAG, $"StartSystemServices. Exception: {exception}");
			}
		}

		protected override void InitializeLayouts()
		{
			mainLayout = FindViewById<MainLayout>(Resource.Id.layoutMain);

			desktopView = FindViewById<DesktopView>(Resource.Id.desktopView);
			// Initialize is called only on the found view, so a missing layoutMain id would throw
			// here.
			desktopView.Initialize();

			#region WindowsManager

			WindowsManagerBase = new WindowsManager(this);

			#endregion

			#region TaskBar

			// Both orientations are initialized no matter what the setting says, so WindowsTaskBar
			// can switch between them without more setup.
			windowsTaskBarHorizontal = FindViewById<WindowsTaskBarLayoutBase>(Resource.Id.windows_taskbar_horizontal);
			windowsTaskBarHorizontal.Initialize(this);

			windowsTaskBarVertical = FindViewById<WindowsTaskBarLayoutBase>(Resource.Id.windows_taskbar_vertical);
			windowsTaskBarVertical.Initialize(this);

			#endregion

			// The base runs after this class's views and window manager have been assigned.
			base.InitializeLayouts();
		}

		private void RegisterBroadcastReceivers()
		{
			#region AppChangeReceiver

			// The receiver object is kept across calls, but it is registered again on every call.
			if (appChangeReceiver == null)
			{
				appChangeReceiver = new AppChangeReceiver();
			}

			RegisterReceiver(appChangeReceiver, appChangeReceiver.IntentFilter);

			#endregion

			#region SystemAlertsReceiver

			AlertsReceiver ??= new SystemAlertsReceiver();
			RegisterReceiver(AlertsReceiver, AlertsReceiver.IntentFilter);
			AlertsReceiver.SystemAlertsReceived += AlertsReceiver_SystemAlertsReceived;
			#endregion
		}

		// Raised again with the activity as sender, so listeners only need the activity and not
		// the receiver.
		private void AlertsReceiver_SystemAlertsReceived(object sender, SystemAlertsEventArgs e)
		{
			SystemAlertsReceived?.Invoke(this, e);
		}

		protected override void OnPause()
		{
			try
			{
				base.OnPause();

				// Pausing acts like a press of the active taskbar's Home button. Errors are logged
				// and not rethrown.
				if (LauncherSettings.IsTaskbarVertical)
				{
					windowsTaskBarVertical?.OnHomeButtonClick();
				}
				else
				{
					windowsTaskBarHorizontal?.OnHomeButtonClick();
				}
			}
			catch (System.Exception exception)
			{
				AAndroid.Util.Log.Error(TAG, $"OnPause. Exception: {exception}");
			}
		}

		protected override void OnDestroy()
		{
			UnregisterBroadcastReceivers();
			DisposeAllViews();

			base.OnDestroy();
		}

		// Left empty and does not call the base, so no saved view state is restored.
		protected override void OnRestoreInstanceState(Bundle savedInstanceState)
		{
		}

		#region Unregisters and Dispose methods

		private void UnregisterBroadcastReceivers()
		{
			Android.Util.Log.Info(TAG, "Inside UnregisterBroadcastReceivers");

			// Each step has its own try, so one failure (for example, Android throws when
			// unregistering a receiver that is not registered) does not skip the rest.
			try
			{
				UnregisterReceiver(appChangeReceiver);
			}
			catch
			{
				// ignored
			}

			try
			{
				UnregisterReceiver(AlertsReceiver);
			}
			catch
			{
				// ignored
			}

			try
			{
				LauncherWifiService.Unregister();
			}
			catch
			{
				// ignored
			}

			try
			{
				StopService(new Intent(this, typeof(LauncherNotificationListenerService)));
			}
			catch
			{
				// ignored
			}
		}

		protected override void DisposeAllServices()
		{
			Android.Util.Log.Info(TAG, "Inside DisposeAllServices");

			try
			{
				base.DisposeAllServices();

				GooglePlayCoreService?.Dispose();
				GooglePlayCoreService = null;

				// Drops every subscriber of the activity's event before detaching from the
				// receiver.
				SystemAlertsReceived = null;
				AlertsReceiver.SystemAlertsReceived -= AlertsReceiver_SystemAlertsReceived;
				AlertsReceiver?.Dispose();
				AlertsReceiver = null;
			}
			catch (System.Exception exception)
			{
				AAndroid.Util.Log.Error(TAG, $"DisposeAllServices Exception: {exception}");
			}
		}

		protected override void DisposeAllViews()
		{
			try
			{
				Android.Util.Log.Info(TAG, "Inside DisposeAllViews");

				IconizedMenu.DismissCurrentMenu();
				WindowsManagerBase?.ShowDesktop(false, false);

				// Each listed id is looked up in this activity, and ids with no view are skipped.
				// A found view is removed from its parent before it is disposed.
				foreach (int id in Utilities.DynamicViewsList)
				{
					var dynamicView = FindViewById<DynamicViewLayoutBase>(id);
					if (dynamicView != null)
					{
						var viewParent = dynamicView.Parent;
						if (viewParent != null)
						{
							((ViewGroup)viewParent).RemoveView(dynamicView);
						}

						dynamicView.Dispose();
						dynamicView = null;
					}
				}

				// Both taskbars are removed from the horizontal one's parent, so the vertical one
				// is detached only if the horizontal one still has a parent.
				if (windowsTaskBarHorizontal != null)
				{
					var viewParent = windowsTaskBarHorizontal.Parent;
					if (viewParent != null)
					{
						((ViewGroup)viewParent).RemoveView(windowsTaskBarHorizontal);
						((ViewGroup)viewParent).RemoveView(windowsTaskBarVertical);
					}
				}

				windowsTaskBarHorizontal?.Dispose();
				windowsTaskBarHorizontal = null;

				windowsTaskBarVertical?.Dispose();
				windowsTaskBarVertical = null;

				// The base runs after the taskbars are released but before the desktop and main
				// layout are disposed.
				base.DisposeAllViews();

				desktopView?.Dispose();
				mainLayout?.Dispose();
				mainLayout = null;
			}
			catch (System.Exception exception)
			{
				Android.Util.Log.Info(TAG, $"DisposeAllViews Exception: {exception}");
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Android.Util.Log.Info(TAG, "Inside Dispose");

				// When OnDestroy has already run, receivers and views were handled there and are
				// skipped; the services are disposed in both cases.
				if (!isDestroyed)
				{
					UnregisterBroadcastReceivers();
					DisposeAllViews();
				}

				DisposeAllServices();
			}

			base.Dispose(disposing);
		}

		#endregion

		#endregion
	}
}
