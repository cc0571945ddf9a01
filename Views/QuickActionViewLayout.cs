/*
 * Builds the action-centre panel on DynamicViewLayoutBase. Its one-time work sets the panel height
 * from settings, draws the quick-action grid, binds the notification list and subscribes to
 * notification changes. When the list is empty and the hide setting is on, it hides the dynamic
 * views instead. Quick actions are integers indexing QuickActionNames, and
 * LauncherSettings.SelectedQuickActions holds the chosen ones in display order. The grid is
 * rebuilt from that list after every edit, add, removal or collapse. A tile tap runs its action
 * unless edit mode is on, in which case the tap removes the tile. Through IResizableControl a
 * ResizeControl dialog changes only the height, clamped to a minimum and saved to settings.
 */
namespace Com.TalmeRex.Launcher.WinX.Views
{
	using System;
	using System.Linq;
	using System.Threading.Tasks;
	using Android.Content;
	using Android.Hardware.Camera2;
	using Android.Provider;
	using Android.Runtime;
	using Android.Util;
	using Android.Views;
	using Android.Widget;
	using Com.TalmeRex.Launcher.WinX.Data.App;
	using Com.TalmeRex.Launcher.WinX.Utility;
	using Com.TalmeRex.Launcher.WinX.Views.Adapters;
	using Com.TalmeRex.Launcher.WinX.Views.Controls;

	/// <summary>
	/// The action centre: the notifications over the quick actions. Its notification area can be resized
	/// (the height is kept in LauncherSettings.NotificationHeight); opening it marks them read. It also opens
	/// Android's own status bar and Bluetooth settings for the taskbar. The quick actions shown are
	/// LauncherSettings.SelectedQuickActions, numbered 1 to 17 as QuickActionNames lists them.
	/// </summary>
	public class QuickActionViewLayout : DynamicViewLayoutBase, IResizableControl
	{
		private static readonly string TAG = "TalmeRexWinX_" + nameof(QuickActionViewLayout);

		/// <summary>
		/// Entry 0 is a placeholder so that each action number indexes its label directly. The
		/// switch in RunQuickActionAsync uses the same numbering, so inserting a label here would
		/// shift the meaning of every stored action.
		/// </summary>
		private static readonly int[] QuickActionNames =
		{
			0, Resource.String.quick_action_autoAdjustBrightness, Resource.String.quick_action_bluetooth, Resource.String.quick_action_brightness,
			Resource.String.quick_action_cell_signal, Resource.String.quick_action_contacts, Resource.String.quick_action_doNotDisturb,
			Resource.String.quick_action_flashlight, Resource.String.quick_action_languages, Resource.String.quick_action_memory,
			Resource.String.quick_action_mobileData, Resource.String.quick_action_mobile_hotspot, Resource.String.quick_action_nfc,
			Resource.String.quick_action_notificationSettings, Resource.String.quick_action_rotaionLock,
			Resource.String.quick_action_showAndroidStatusBar, Resource.String.quick_action_switch_launcher, Resource.String.gpsLocationLabel
		};

		/// <summary>
		/// Created for each resize session in OnResizeButtonClicked and disposed when the dialog
		/// closes or the view is disposed.
		/// </summary>
		private ResizeControl resizeControl;
		private TransparentDialogFragment dialogFrag;
		private GridLayout quickActionGridLayout;
		private GridLayout addQuickActionsLayout;
		private TextView editQuickActionsButton;
		private CustomFontTextView collapseExpandButton;
		/// <summary>
		/// Kept only in memory, so every new layout instance starts out of edit mode.
		/// </summary>
		private bool editMode;
		/// <summary>
		/// Holds only the torch state this view last set. It starts false, so the first tap always
		/// asks for the torch to turn on.
		/// </summary>
		private bool isFlashlightOn;

		public QuickActionViewLayout(Context context) : base(context) { }
		public QuickActionViewLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public QuickActionViewLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected QuickActionViewLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		protected override int RecurringIntervalInMilliSeconds => 0;

		protected override void Initialize()
		{
			base.Initialize();
			quickActionGridLayout = FindViewById<GridLayout>(Resource.Id.quickActionGridLayout);
			addQuickActionsLayout = FindViewById<GridLayout>(Resource.Id.add_quickActions_layout);
			editQuickActionsButton = FindViewById<TextView>(Resource.Id.editQuickActionsButton);
			collapseExpandButton = FindViewById<CustomFontTextView>(Resource.Id.collapseExpandButton);
			// ShowQuickActions uses the fields found above, so they must be assigned before any
			// population work runs.
			editQuickActionsButton.ConfigureAsyncButtonHandlers(OnEditQuickActionsButtonClick);
			collapseExpandButton.ConfigureAsyncButtonHandlers(OnCollapseExpandButtonClick);
			FindViewById(Resource.Id.addQuickActionsButton).ConfigureAsyncButtonHandlers(OnAddQuickActionsButtonClick);
			FindViewById(Resource.Id.quickActionOptions).ConfigureAsyncButtonHandlers(OnQuickActionOptionsClick);
			FindViewById(Resource.Id.clearNotificationsButton).ConfigureAsyncButtonHandlers(OnClearAllButtonClick);
		}

		protected override Task OneTimePopulationWorkAsync()
		{
			Log.Info(TAG, "Inside OneTimePopulationWorkAsync");
			// When hiding on empty applies, the panel is hidden before anything is drawn or
			// subscribed, and the notifications are not marked read.
			if (MainActivityBase.LauncherSettings.HideNotificationCenterWhenEmpty && MainActivityBase.NotificationDataList.IsNotificationListEmpty)
			{
				MainActivityBase.UpdateDynamicViewsVisibility(null, out _, false);
				return Task.CompletedTask;
			}
			SetNotificationHeight(MainActivityBase.LauncherSettings.NotificationHeight);
			ShowQuickActions();
			// Unsubscribing first keeps a repeated population from attaching the handler twice.
			MainActivityBase.NotificationDataList.NotificationDataChangedAsync -= NotificationDataList_NotificationDataChangedAsync;
			MainActivityBase.NotificationDataList.NotificationDataChangedAsync += NotificationDataList_NotificationDataChangedAsync;
			ShowNotifications();
			MainActivityBase.NotificationDataList.MarkNotificationsRead();
			return Task.CompletedTask;
		}

		private void ShowNotifications()
		{
			// Each call builds a new adapter over a snapshot list of the dictionary's values.
			// Later changes appear only when this is called again.
			FindViewById<ListView>(Resource.Id.notificationsList).Adapter = new NotificationListAdapter(MainActivityBase.NotificationDataList.NotificationDictionary.Values.ToList());
		}

		private Task NotificationDataList_NotificationDataChangedAsync(object sender, AppPackageListEventArgs e)
		{
			// The rebuild is posted to the UI thread, where views may be touched. The check skips
			// a view that has been disposed or hidden in the meantime.
			MainActivityBase.RunOnUiThread(() =>
			{
				if (!IsDisposed && Visibility == ViewStates.Visible)
				{
					ShowNotifications();
				}
			});
			return Task.CompletedTask;
		}

		protected override Task<bool> RecurringPopulationWorkAsync()
		{
			// Returning false with a zero interval leaves this view no periodic work. It updates
			// only through the one-time work and the change event.
			return Task.FromResult(false);
		}

		private async void OnClearAllButtonClick(object sender, EventArgs e)
		{
			await ((View)sender).ShowPressEffectAsync();
			MainActivityBase.NotificationDataList.ClearNotificationDataList();
		}

		#region Quick actions
		/// <summary>The selected quick actions in the grid (their first row only while collapsed); the add list is closed.</summary>
		private void ShowQuickActions()
		{
			var launcherSettings = MainActivityBase.LauncherSettings;
			quickActionGridLayout.RemoveAllViews();
			// While collapsed, only the first ColumnCount actions show, which is one grid row. For
			// example, with 4 columns and 7 selected actions, the first 4 show.
			foreach (int action in launcherSettings.QuickActionCollapsed ? launcherSettings.SelectedQuickActions.Take(quickActionGridLayout.ColumnCount) : launcherSettings.SelectedQuickActions)
			{
				quickActionGridLayout.AddView(CreateQuickActionTile(action, editMode, OnQuickActionTileClick));
			}
			// The chevron points up while collapsed and down while expanded.
			collapseExpandButton.Text = MainActivityBase.GetString(launcherSettings.QuickActionCollapsed ? Resource.String.icon_cheveronUp : Resource.String.icon_cheveronDown);
			editQuickActionsButton.Text = MainActivityBase.GetString(editMode ? Resource.String.quick_action_done_edit_quickActions : Resource.String.quick_action_editQuickActions);
			// Every rebuild also clears and hides the add list, so adding an action or toggling a
			// mode closes it.
			addQuickActionsLayout.RemoveAllViews();
			addQuickActionsLayout.Visibility = ViewStates.Gone;
		}

		private CompoundButtonControl CreateQuickActionTile(int action, bool removable, EventHandler onClick)
		{
			// Tag carries the action number, which the click handlers read back with (int)Tag.
			var tile = new CompoundButtonControl(MainActivityBase) { ButtonText = MainActivityBase.GetString(QuickActionNames[action]), EditMode = removable, Tag = action };
			tile.ConfigureAsyncButtonHandlers(onClick);
			return tile;
		}

		private async void OnEditQuickActionsButtonClick(object sender, EventArgs e)
		{
			await ((View)sender).ShowPressEffectAsync();
			// Not persisted. Rebuilding creates the tiles again with the new EditMode.
			editMode = !editMode;
			ShowQuickActions();
		}

		private async void OnCollapseExpandButtonClick(object sender, EventArgs e)
		{
			await ((View)sender).ShowPressEffectAsync();
			// The collapsed state is saved in settings and survives new instances, unlike edit
			// mode.
			MainActivityBase.LauncherSettings.UpdateQuickActionCollapsedSetting(!MainActivityBase.LauncherSettings.QuickActionCollapsed);
			ShowQuickActions();
		}

		/// <summary>Lists the quick actions that are not selected, to add one.</summary>
		private async void OnAddQuickActionsButtonClick(object sender, EventArgs e)
		{
			await ((View)sender).ShowPressEffectAsync();
			addQuickActionsLayout.RemoveAllViews();
			// Starts at 1 to skip the placeholder. Already selected actions are left out, so none
			// can be added twice.
			for (int action = 1; action < QuickActionNames.Length; action++)
			{
				if (!MainActivityBase.LauncherSettings.SelectedQuickActions.Contains(action))
				{
					addQuickActionsLayout.AddView(CreateQuickActionTile(action, false, OnAddQuickActionClick));
				}
			}
			addQuickActionsLayout.Visibility = ViewStates.Visible;
		}

		private void OnAddQuickActionClick(object sender, EventArgs e)
		{
			// Appends to the end, so a newly added action appears last in the grid.
			MainActivityBase.LauncherSettings.SetSelectedQuickActions(MainActivityBase.LauncherSettings.SelectedQuickActions.Append((int)((View)sender).Tag).ToList());
			ShowQuickActions();
		}

		private async void OnQuickActionTileClick(object sender, EventArgs e)
		{
			var tile = (View)sender;
			await tile.ShowPressEffectAsync();
			int action = (int)tile.Tag;
			if (editMode)
			{
				// Removes every occurrence of the action and saves the shorter list.
				MainActivityBase.LauncherSettings.SetSelectedQuickActions(MainActivityBase.LauncherSettings.SelectedQuickActions.Where(a => a != action).ToList());
				ShowQuickActions();
				return;
			}

			// Any exception from an action is logged and shown as one generic toast, for example
			// when the device reports no camera id for the flashlight.
			try
			{
				await RunQuickActionAsync(action);
			}
			catch (Exception ex)
			{
				Log.Error(TAG, $"OnQuickActionTileClick {action}. Exception: {ex}");
				BaseUtilities.ShowToast(MainActivityBase, Resource.String.quick_action_errorMessage);
			}
		}

		private async Task RunQuickActionAsync(int action)
		{
			var mainActivity = MainActivityBase;
			switch (action)
			{
				case 1: // automatic brightness
					if (mainActivity.PermissionsManager.CheckSystemWritePermission())
					{
						// Reads the brightness mode with manual as the default, then writes the
						// opposite mode. This is skipped when CheckSystemWritePermission returns
						// false.
						bool automatic = Settings.System.GetInt(mainActivity.ContentResolver, Settings.System.ScreenBrightnessMode, Settings.System.ScreenBrightnessModeManual) == Settings.System.ScreenBrightnessModeAutomatic;
						Settings.System.PutInt(mainActivity.ContentResolver, Settings.System.ScreenBrightnessMode, automatic ? Settings.System.ScreenBrightnessModeManual : Settings.System.ScreenBrightnessModeAutomatic);
					}
					break;
				case 2:
					GoToBluetoothSettings(mainActivity);
					break;
				case 3: // brightness, in steps of a quarter: 25, 50, 75, 100%
					if (mainActivity.PermissionsManager.CheckSystemWritePermission())
					{
						// Rounds the current percentage to the nearest quarter and steps to the
						// next quarter, wrapping from 100 to 25. For 60%: (60+12)/25 = 2, 2%4+1 =
						// 3, giving 75%. For 100%: 112/25 = 4, 4%4+1 = 1, giving 25%.
						int percentage = ((Utilities.GetScreenBrightnessPercentage(mainActivity) + 12) / 25 % 4 + 1) * 25;
						// Scales the percentage to the device's maximum with integer maths. For
						// example, 75 of a maximum of 255 gives 19125/100 = 191.
						Settings.System.PutInt(mainActivity.ContentResolver, Settings.System.ScreenBrightness, percentage * mainActivity.LauncherSettings.GetBrightnessMaxScore() / 100);
					}
					break;
				case 4:
					// Several actions reuse the taskbar's button handling by passing the id of the
					// matching taskbar view.
					await WindowsTaskBarLayoutBase.OnButtonClickAsync(Resource.Id.cellSignalViewLayout);
					break;
				case 5:
					await WindowsTaskBarLayoutBase.OnButtonClickAsync(Resource.Id.contactsViewLayout);
					break;
				case 6: // do not disturb
					if (mainActivity.PermissionsManager.CheckDontDisurbPermission((int)RequestCode.AccessPriorityModeSettings))
					{
						var notificationManager = (NotificationManager)mainActivity.GetSystemService(Context.NotificationService);
						// Flips do-not-disturb from its current state, then tells the audio
						// service that the ringer setting changed.
						BaseUtilities.UpdateDoNotDisturbMode(notificationManager, !notificationManager.IsDoNotDisturbModeOn());
						mainActivity.LauncherAudioService.OnRingerSettingChanged();
					}
					break;
				case 7: // flashlight
					var cameraManager = (CameraManager)mainActivity.GetSystemService(Context.CameraService);
					// Uses the first camera id. The flag flips only after SetTorchMode returns, so
					// a thrown error leaves it as it was.
					cameraManager.SetTorchMode(cameraManager.GetCameraIdList()[0], !isFlashlightOn);
					isFlashlightOn = !isFlashlightOn;
					break;
				case 8:
					await WindowsTaskBarLayoutBase.OnButtonClickAsync(Resource.Id.languagesView);
					break;
				case 9:
					await WindowsTaskBarLayoutBase.OnButtonClickAsync(Resource.Id.memoryView);
					break;
				case 10: // mobile data
					mainActivity.TryStartActivity(new Intent(Settings.ActionDataRoamingSettings), Resource.String.quick_action_errorMessage);
					break;
				case 11: // mobile hotspot
					// Targets the tethering screen by the explicit component name of the Settings
					// app, since no action constant is used here.
					mainActivity.TryStartActivity(new Intent().SetComponent(new ComponentName("com.android.settings", "com.android.settings.TetherSettings")), Resource.String.quick_action_errorMessage);
					break;
				case 12:
					mainActivity.TryStartActivity(new Intent(Settings.ActionNfcSettings), Resource.String.quick_action_errorMessage);
					break;
				case 13: // the Notifications page of Personalize
					// Hides the dynamic views before the Personalize window opens on its
					// notifications page.
					mainActivity.UpdateDynamicViewsVisibility(null, out _, false);
					await mainActivity.WindowsManagerBase.CreateNewWindowAsync("Personalize", "Personalize", DesktopAffiliation.Main, ButtonId.SETTINGS_NOTIFICATIONS);
					break;
				case 14: // rotation lock: Android's auto-rotate off
					if (mainActivity.PermissionsManager.CheckSystemWritePermission())
					{
						// AccelerometerRotation 1 means auto-rotate is on, and 1 is the default
						// when the value is absent. Writing 0 turns it off, which locks rotation.
						bool autoRotate = Settings.System.GetInt(mainActivity.ContentResolver, Settings.System.AccelerometerRotation, 1) == 1;
						Settings.System.PutInt(mainActivity.ContentResolver, Settings.System.AccelerometerRotation, autoRotate ? 0 : 1);
					}
					break;
				case 15:
					ExpandAndroidStatusBar(mainActivity);
					break;
				case 16: // the chooser of the default launcher, as DefaultLauncherManager opens it
					mainActivity.TryStartActivityForResult(mainActivity.PermissionsManager.ChangeLauncherIntent, 0, Resource.String.quick_action_errorMessage, "QuickActionViewLayout.switch_launcher", true);
					break;
				case 17:
					await WindowsTaskBarLayoutBase.OnButtonClickAsync(Resource.Id.locationView);
					break;
			}
		}

		/// <summary>The options menu: About (and Help from there).</summary>
		private async void OnQuickActionOptionsClick(object sender, EventArgs e)
		{
			await ((View)sender).ShowPressEffectAsync();
			var menu = new IconizedMenu(MainActivityBase, (View)sender);
			// Only the About item is handled. Any other item does nothing here.
			menu.SetMenuItemClickedEventHandler(async (r, t) =>
			{
				if (((PopupMenuItemControl)r).ItemId == Resource.Id.menu_aboutPage)
				{
					await WindowsTaskBarLayoutBase.OnButtonClickAsync(Resource.Id.aboutPageView);
				}
			});
			menu.Inflate(Resource.Menu.quickAction_menu);
			menu.Show();
		}
		#endregion

		#region Android settings
		/// <summary>Pulls down Android's notification shade (a hidden StatusBarManager method, reached by reflection).</summary>
		public static void ExpandAndroidStatusBar(MainActivityBase mainActivity)
		{
			try
			{
				// The statusbar service object is a StatusBarManager, and expandNotificationsPanel
				// is invoked on it by Java reflection with no arguments. Any failure, such as the
				// method being absent, ends in the toast below.
				Java.Lang.Object statusBarService = (Java.Lang.Object)mainActivity.GetSystemService("statusbar");
				Java.Lang.Class statusBarManager = Java.Lang.Class.ForName("android.app.StatusBarManager");
				statusBarManager.GetMethod("expandNotificationsPanel").Invoke(statusBarService);
			}
			catch (Exception ex)
			{
				Log.Error(TAG, $"ExpandAndroidStatusBar. Exception: {ex}");
				BaseUtilities.ShowToast(mainActivity, Resource.String.quick_action_errorMessage);
			}
		}

		public static void GoToBluetoothSettings(MainActivityBase mainActivity)
		{
			mainActivity.TryStartActivity(new Intent(Settings.ActionBluetoothSettings), Resource.String.quick_action_errorMessage);
		}
		#endregion

		#region Resizable Control
		public async void OnResizeButtonClicked(object sender, EventArgs e)
		{
			await ((View)sender).ShowPressEffectAsync();

			try
			{
				// Any earlier control is disposed before a new one is made, so repeated taps leave
				// only one live control.
				resizeControl?.Dispose();
				resizeControl = new ResizeControl(MainActivityBase);
				dialogFrag = new TransparentDialogFragment(resizeControl);
				// The control is given this view as its target after the fragment wraps it and
				// before the fragment is shown.
				resizeControl.Initialize(this);
				dialogFrag.Show(MainActivityBase.SupportFragmentManager, "QuickActionViewResize_fragment");
			}
			catch (Exception ex)
			{
				BaseUtilities.ShowToast(MainActivityBase, Resource.String.resize_unavailable);
				BaseUtilities.SendEmailForBenignException(MainActivityBase, ex, "Error during QuickActionViewResizeButtonClick");
			}
		}

		/// <summary>
		/// Only the height can change, which is why the left and right arrow handlers are empty.
		/// </summary>
		bool IResizableControl.SupportSmoothResize => true;
		bool IResizableControl.IsWidthChangeable => false;
		bool IResizableControl.SupportsResettingSize => true;

		void IResizableControl.OnDialogLaunch() { }

		void IResizableControl.OnDialogDismiss()
		{
			dialogFrag.Dismiss();
			resizeControl?.Dispose();
		}

		public void OnPressUpArrow() => ChangeNotificationHeight(MainActivityBase.DeviceConstants.ResizeStep);

		public void OnPressDownArrow() => ChangeNotificationHeight(-MainActivityBase.DeviceConstants.ResizeStep);

		public void OnPressLeftArrow() { }

		public void OnPressRightArrow() { }

		/// <summary>
		/// Passes the difference to the default, so the reset goes through the same clamp and save.
		/// For example, a stored 900 with a default of 600 gives a change of -300.
		/// </summary>
		public void OnResetSize() => ChangeNotificationHeight(MainActivityBase.DeviceConstants.DefaultNotificationHeight - MainActivityBase.LauncherSettings.NotificationHeight);

		private void ChangeNotificationHeight(int change)
		{
			try
			{
				// Only a lower bound applies. For example, with a minimum of 200, a stored 250 and
				// a step of -100, the result is 200, not 150.
				int newHeight = Math.Max(MainActivityBase.DeviceConstants.MinNotificationHeight, MainActivityBase.LauncherSettings.NotificationHeight + change);
				SetNotificationHeight(newHeight);
				MainActivityBase.LauncherSettings.UpdateNotificationHeight(newHeight);
			}
			catch { }
		}

		private void SetNotificationHeight(int height)
		{
			ViewGroup.LayoutParams layoutParams = LayoutParameters;
			// Skipped while the view has no layout params yet or for a non-positive height.
			// Reassigning LayoutParameters makes the new height take effect.
			if (layoutParams != null && height > 0)
			{
				layoutParams.Height = height;
				LayoutParameters = layoutParams;
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Log.Debug(TAG, "Disposing");
				// The activity or its list may already be gone during disposal, so the unsubscribe
				// is guarded.
				if (MainActivityBase?.NotificationDataList != null)
				{
					MainActivityBase.NotificationDataList.NotificationDataChangedAsync -= NotificationDataList_NotificationDataChangedAsync;
				}
				resizeControl?.Dispose();
				resizeControl = null;
				Log.Debug(TAG, "Disposed");
			}
			base.Dispose(disposing);
		}
	}
}
