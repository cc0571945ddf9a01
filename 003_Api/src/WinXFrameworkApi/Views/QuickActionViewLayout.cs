namespace Com.TalmeRex.Launcher.WinX.Views
{
	using System;
	using System.Linq;
	using System.Threading.Tasks;
	using Android.Content;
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
	/// Android's own status bar and Bluetooth settings for the taskbar.
	/// </summary>
	public class QuickActionViewLayout : DynamicViewLayoutBase, IResizableControl
	{
		private static readonly string TAG = "TalmeRexWinX_" + nameof(QuickActionViewLayout);

		private ResizeControl resizeControl;
		private TransparentDialogFragment dialogFrag;

		public QuickActionViewLayout(Context context) : base(context) { }
		public QuickActionViewLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public QuickActionViewLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected QuickActionViewLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		protected override int RecurringIntervalInMilliSeconds => 0;

		protected override Task OneTimePopulationWorkAsync()
		{
			Log.Info(TAG, "Inside OneTimePopulationWorkAsync");
			SetNotificationHeight(MainActivityBase.LauncherSettings.NotificationHeight);
			MainActivityBase.NotificationDataList.NotificationDataChangedAsync -= NotificationDataList_NotificationDataChangedAsync;
			MainActivityBase.NotificationDataList.NotificationDataChangedAsync += NotificationDataList_NotificationDataChangedAsync;
			ShowNotifications();
			MainActivityBase.NotificationDataList.MarkNotificationsRead();
			return Task.CompletedTask;
		}

		private void ShowNotifications()
		{
			FindViewById<ListView>(Resource.Id.notificationsList).Adapter = new NotificationListAdapter(MainActivityBase.NotificationDataList.NotificationDictionary.Values.ToList());
		}

		private Task NotificationDataList_NotificationDataChangedAsync(object sender, AppPackageListEventArgs e)
		{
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
			return Task.FromResult(false);
		}

		#region Android settings
		/// <summary>Pulls down Android's notification shade (a hidden StatusBarManager method, reached by reflection).</summary>
		public static void ExpandAndroidStatusBar(MainActivityBase mainActivity)
		{
			try
			{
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
				resizeControl?.Dispose();
				resizeControl = new ResizeControl(MainActivityBase);
				dialogFrag = new TransparentDialogFragment(resizeControl);
				resizeControl.Initialize(this);
				dialogFrag.Show(MainActivityBase.SupportFragmentManager, "QuickActionViewResize_fragment");
			}
			catch (Exception ex)
			{
				BaseUtilities.ShowToast(MainActivityBase, Resource.String.resize_unavailable);
				BaseUtilities.SendEmailForBenignException(MainActivityBase, ex, "Error during QuickActionViewResizeButtonClick");
			}
		}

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

		public void OnResetSize() => ChangeNotificationHeight(MainActivityBase.DeviceConstants.DefaultNotificationHeight - MainActivityBase.LauncherSettings.NotificationHeight);

		private void ChangeNotificationHeight(int change)
		{
			try
			{
				int newHeight = Math.Max(MainActivityBase.DeviceConstants.MinNotificationHeight, MainActivityBase.LauncherSettings.NotificationHeight + change);
				SetNotificationHeight(newHeight);
				MainActivityBase.LauncherSettings.UpdateNotificationHeight(newHeight);
			}
			catch { }
		}

		private void SetNotificationHeight(int height)
		{
			ViewGroup.LayoutParams layoutParams = LayoutParameters;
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
