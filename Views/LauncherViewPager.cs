/*
 * Extends the desktop pager to read raw touches for long presses, taps, double taps and vertical
 * swipes before passing them on to normal paging. On touch down it records the start point and
 * time and schedules a WeakHandler callback 400 ms later. That callback opens the desktop's long
 * click at the start point if the finger is still down, a timing check on the press passes, and
 * movement stayed under the motion threshold. On release the gesture first counts as a click, then
 * is classified as a tap or as a mostly vertical swipe from the left or right half. Initialize
 * must run before touches arrive, since it supplies the activity, the desktop view and the
 * handler.
 */
namespace Com.TalmeRex.Launcher.WinX.Views
{
	using System;
	using Android.Content;
	using Android.Graphics;
	using Android.OS;
	using Android.Runtime;
	using Android.Util;
	using Android.Views;
	using AndroidX.ViewPager.Widget;
	using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
	using Com.TalmeRex.Launcher.WinX.Utility;
	using Com.TalmeRex.Launcher.WinX.Views.Controls;

	public class LauncherViewPager : ViewPager
	{
		private static readonly string TAG = "TalmeRexWinX_" + nameof(LauncherViewPager);
		private MainActivityBase mainActivity;
		private IDesktopView desktopView;
		protected WeakHandler handler;

		/// <summary>
		/// Raw screen coordinates of the last touch down; they are compared with
		/// locationDuringMove, which holds the latest move or release point.
		/// </summary>
		private Point locationBeforeMove;
		private DateTime timeOfClickingDown;
		private bool moveHappened;
		private bool touchDownHappened;
		private Point locationDuringMove;
		/// <summary>
		/// Time of the previous single tap; it is reset to MinValue after a double tap, so a third
		/// tap starts a new pair.
		/// </summary>
		private DateTime tapTime;

		public LauncherViewPager(Context context) : base(context)
		{
		}

		public LauncherViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		protected LauncherViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public void Initialize(MainActivityBase context, IDesktopView desktopView)
		{
			try
			{
				Android.Util.Log.Info(TAG, "Inside Initialize");
				this.mainActivity = context;
				this.desktopView = desktopView;

				this.locationBeforeMove = new Point(0, 0);

				Action callback = new Action(() =>
				{
					this.OnTouchCallback();
				});
				this.handler = new WeakHandler(callback);

				this.mainActivity.KeyboardService.MouseRightClicked += this.MainActivity_MouseRightClicked;

				this.Hover += BaseUtilities.OnViewHoverNoColorChange;
			}
			catch (Exception ex)
			{
				Android.Util.Log.Error(TAG, $"Initialize. Exception: {ex}");
			}
		}

		/// <summary>
		/// A right click while this pager has focus hides the dynamic views and opens the desktop
		/// long click at a point a quarter of the way across and down; for example, widths and
		/// heights of 1600 and 900 give (400, 225).
		/// </summary>
		private void MainActivity_MouseRightClicked(object sender, EventArgs e)
		{
			try
			{
				View inFocusView = BaseUtilities.InFocusView;
				if (inFocusView != null && inFocusView == this)
				{
					BaseUtilities.UpdateDynamicViewsVisibility(this.mainActivity, null, out _, false);
					Point point = new Point(this.desktopView.GetDesktopWidth(true) / 4, this.desktopView.GetDesktopHeight() / 4);
					this.desktopView.OnLongClick(point);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// While an app control may be dragged by touch, interception is refused so the child keeps
		/// the gesture; otherwise the pager decides normally, and an exception from it also yields
		/// false.
		/// </summary>
		public override bool OnInterceptTouchEvent(MotionEvent ev)
		{
			if (!DesktopAppControlBase.CanAppBeMovedWithTouch)
			{
				try
				{
					return base.OnInterceptTouchEvent(ev);
				}
				catch
				{
				}
			}

			return false;
		}

		public override bool OnTouchEvent(MotionEvent e)
		{
			if (e == null)
			{
				return false;
			}

			switch (e.Action)
			{
				case MotionEventActions.Down:
					// Each new press resets the shared drag flag, so this gesture goes through the
					// pager's own handling below.
					DesktopAppControlBase.CanAppBeMovedWithTouch = false;

					// Touch down happened
					this.locationBeforeMove = new Point((int)e.RawX, (int)e.RawY);

					this.timeOfClickingDown = DateTime.Now;
					this.moveHappened = false;
					this.touchDownHappened = true;
					this.desktopView?.UpdateWhereUserTouchedLast((int)e.RawX);

					// Schedules the long-press check 400 ms after the press.
					this.handler?.PostDelayed(400);
					break;

				case MotionEventActions.Move:
					// Moved
					this.moveHappened = true;

					this.locationDuringMove = new Point((int)e.RawX, (int)e.RawY);
					break;

				case MotionEventActions.Up:
					// Released
					this.touchDownHappened = false;

					this.locationDuringMove = new Point((int)e.RawX, (int)e.RawY);
					break;
			}

			// Gesture evaluation and paging run only when no app drag is allowed; an exception
			// falls through to returning false.
			if (!DesktopAppControlBase.CanAppBeMovedWithTouch)
			{
				try
				{
					if (e.Action == MotionEventActions.Up)
					{
						this.EvaluateSwipeUpOrDownOrClick();
					}

					return base.OnTouchEvent(e);
				}
				catch
				{
				}
			}

			return false;
		}

		public void OnClick()
		{
			// Click happened
			try
			{
				BaseUtilities.UpdateDynamicViewsVisibility((MainActivityBase)this.Context, null, out _, false);
				this.desktopView?.MovingAppControl?.CompleteUnfinishedMove();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs as the handler's delayed callback. It fires a long click only if the press has not
		/// been released, the timing check on timeOfClickingDown passes, and any move stayed within
		/// DistanceThresholdForAppMotion of the start point.
		/// </summary>
		private void OnTouchCallback()
		{
			try
			{
				if (this.Adapter == null)
				{
					return;
				}

				bool isTouchStillHappening = !BaseUtilities.IsTimeWithinThreshold(this.timeOfClickingDown, 400, false);
				bool shouldAppStartMoving = this.moveHappened && BaseUtilities.IsQualifiedForMotion(this.locationBeforeMove, this.locationDuringMove, this.mainActivity.DeviceConstants.DistanceThresholdForAppMotion);
				if (this.touchDownHappened && isTouchStillHappening && !shouldAppStartMoving)
				{
					// Make sure point to touchDown didn't happen a long time ago and app didn't move with that touch
					this.desktopView.OnLongClick(this.locationBeforeMove);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// A tap that passes the 400 ms check against the previous tap counts as a double tap;
		/// otherwise it becomes the new first tap.
		/// </summary>
		private void OnTap()
		{
			if (BaseUtilities.IsTimeWithinThreshold(this.tapTime, 400, false))
			{
				this.tapTime = DateTime.MinValue;
				this.ExecuteOnDoubleClick();
			}
			else
			{
				this.tapTime = DateTime.Now;
			}
		}

		/// <summary>
		/// Locks the device only when gestures and lock-on-double-tap are both enabled.
		/// </summary>
		private void ExecuteOnDoubleClick()
		{
			if (this.mainActivity.LauncherSettings.EnableGestures && this.mainActivity.LauncherSettings.LockDeviceOnDoubleTap)
			{
				this.mainActivity.DeviceAdminService.LockDevice();
			}
		}

		/// <summary>
		/// Every release first counts as a click and is then classified. Movement under
		/// MinDistanceToTriggerMove on both axes is a tap. Vertical movement more than three times
		/// the horizontal is a swipe, upward when Y decreased, and anything else is ignored.
		/// Example: start (100, 800) and end (130, 500) give dx 30 and dy -300, so with a threshold
		/// under 300 and a start in the left half this calls OnSwipeUpFromLeft.
		/// </summary>
		private void EvaluateSwipeUpOrDownOrClick()
		{
			try
			{
				this.OnClick();

				if (this.locationDuringMove == null || this.locationBeforeMove == null || !this.mainActivity.LauncherSettings.EnableGestures || this.Adapter == null)
				{
					return;
				}

				if (this.desktopView == null)
				{
					return;
				}

				// Compute the desktopView width and react to gestures
				int desktopWidth = this.desktopView.GetDesktopWidth(true);

				int gestureHorizontalDistance = this.locationDuringMove.X - this.locationBeforeMove.X;

				int startPointX = this.locationBeforeMove.X;
				// With a split desktop and desktop affinity, a start beyond one desktop's width is
				// shifted back by that width so the half test applies within the second desktop;
				// for example, width 1000 and x 1700 become 700, in the right half.
				if (this.mainActivity.LauncherSettings.SplitDesktopView && this.mainActivity.LauncherSettings.UseDesktopAffinityForNativeWindows)
				{
					if (startPointX > desktopWidth)
					{
						// It was the right half desktop, need adjustment
						startPointX -= desktopWidth;
					}
				}

				bool wasStartPointInLeftHalf = startPointX < (desktopWidth / 2);

				int gestureVerticalDistance = this.locationDuringMove.Y - this.locationBeforeMove.Y;

				int minSwipeDistance = this.mainActivity.DeviceConstants.MinDistanceToTriggerMove;
				if (Math.Abs(gestureHorizontalDistance) < minSwipeDistance && Math.Abs(gestureVerticalDistance) < minSwipeDistance)
				{
					this.OnTap();
				}
				else if (Math.Abs(gestureVerticalDistance) > (3 * Math.Abs(gestureHorizontalDistance)))
				{
					if (gestureVerticalDistance < 0)
					{
						if (wasStartPointInLeftHalf)
						{
							this.mainActivity.KeyboardService.OnSwipeUpFromLeft();
						}
						else
						{
							this.mainActivity.KeyboardService.OnSwipeUpFromRight();
						}
					}
					else
					{
						if (wasStartPointInLeftHalf)
						{
							this.mainActivity.KeyboardService.OnSwipeDownFromLeft();
						}
						else
						{
							this.mainActivity.KeyboardService.OnSwipeDownFromRight();
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Unsubscribes from the keyboard service and hover, drops the references and stops the
		/// handler; mainActivity from Initialize must still be set here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Android.Util.Log.Debug(TAG, "Disposing");
				this.mainActivity.KeyboardService.MouseRightClicked -= this.MainActivity_MouseRightClicked;
				this.Hover -= BaseUtilities.OnViewHoverNoColorChange;
				this.desktopView = null;
				this.mainActivity = null;
				this.handler?.Dispose();
				this.handler = null;
				Android.Util.Log.Debug(TAG, "Disposed");
			}

			base.Dispose(disposing);
		}
	}
}
