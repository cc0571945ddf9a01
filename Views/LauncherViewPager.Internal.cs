/*
 * Turns raw touches on the launcher's paged desktop into launcher gestures. On Down the pager
 * records the position and time and posts OnTouchCallback through WeakHandler after 400 ms. If the
 * finger is still down then and has not moved past the motion threshold, the callback calls
 * DesktopView.OnLongClick. On Up, EvaluateSwipeUpOrDownOrClick finishes any pending app move and
 * compares the Down and last positions: a small movement counts as a tap, two close taps may lock
 * the device, and a mostly vertical movement becomes a swipe sent to the keyboard service, split
 * by the left or right half of the desktop. A mouse right-click while the pager has focus acts as
 * a long click near the top-left area. Both touch overrides step aside while
 * DesktopAppControlBase.CanAppBeMovedWithTouch is set, so icon drags can finish.
 */
namespace Com.TalmeRex.Launcher.WinX.Views
{
    using Android.Content;
    using Android.Graphics;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using AndroidX.ViewPager.Widget;
    using Com.TalmeRex.Launcher.WinX.Utility;
    using Com.TalmeRex.Launcher.WinX.Views.Controls;
    using System;
    using static Android.Views.View;

    internal class LauncherViewPager : ViewPager
    {
        #region Member Variables

        private static readonly string TAG = "TalmeRexWinX_" + typeof(LauncherViewPager).Name;

        private MainActivity mainActivity;
        private DesktopView desktopView;

        /// <summary>
        /// Created in Initialize around OnTouchCallback and re-armed with PostDelayed on every
        /// Down.
        /// </summary>
        protected WeakHandler handler;
        /// <summary>
        /// Raw screen coordinates of the latest Down, the reference point for long press, tap and
        /// swipe checks.
        /// </summary>
        private Point locationBeforeMove;
        private DateTime timeOfClickingDown;

        /// <summary>
        /// Reset on each Down and set by Move; a true value lets the motion check below cancel a
        /// long press.
        /// </summary>
        private bool moveHappened = false;
        /// <summary>
        /// Cleared on Up, so a delayed callback that fires after the finger lifts does nothing.
        /// </summary>
        private bool touchDownHappened = false;
        /// <summary>
        /// Last Move or Up position; null until the first Move or Up, which the swipe evaluation
        /// checks.
        /// </summary>
        private Point locationDuringMove;
        /// <summary>
        /// Time of the last single tap; reset to MinValue after a double tap, so a third tap starts
        /// a new pair.
        /// </summary>
        private DateTime tapTime;

        #endregion

        #region Properties

        /// <summary>
        /// Looked up lazily from the activity on first read. OnTouchEvent uses the backing field
        /// directly, so its update is skipped until this getter has run once.
        /// </summary>
        private DesktopView DesktopView
        {
            get
            {
                if (desktopView == null)
                {
                    desktopView = mainActivity.FindViewById<DesktopView>(Resource.Id.desktopView);
                }

                return desktopView;
            }
            set
            {
                desktopView = value;
            }
        }

        #endregion

        #region Overrides

        public LauncherViewPager(Context context)
            : base(context)
        {
            Initialize(context);
        }

        public LauncherViewPager(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize(context);
        }

        /// <summary>
        /// The JNI constructor does not call Initialize, so mainActivity and handler stay unset on
        /// this path.
        /// </summary>
        protected LauncherViewPager(System.IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        private void Initialize(Context context)
        {
            try
            {
                Log.Info(TAG, $"Inside {nameof(Initialize)}");
                // The context must be a MainActivity; a failed cast is caught and logged, leaving
                // the remaining setup undone.
                mainActivity = (MainActivity)context;
                locationBeforeMove = new Point(0, 0);

                void callback() => OnTouchCallback();
                this.handler = new WeakHandler(callback);
                mainActivity.KeyboardService.MouseRightClicked += MainActivity_MouseRightClicked;
                Hover += BaseUtilities.OnViewHoverNoColorChange;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(Initialize)}. Exception: {ex}");
            }
        }

        private void MainActivity_MouseRightClicked(object sender, EventArgs e)
        {
            try
            {
                Android.Views.View view = BaseUtilities.InFocusView;
                // Reacts only when this pager is the focused view, not when another view has
                // focus.
                if (view != null && view == this)
                {
                    BaseUtilities.UpdateDynamicViewsVisibility(
                        mainActivity,
                        visibility: false);

                    // Take action on the edge
                    Point edge = new Point()
                    {
                        X = DesktopView.GetDesktopWidth(true) / 4,
                        Y = DesktopView.GetDesktopHeight() / 4
                    };

                    // Call on long click
                    DesktopView.OnLongClick(edge);
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Public Methods

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // Returning false leaves the event with the child app control that is being dragged.
            if (DesktopAppControlBase.CanAppBeMovedWithTouch)
            {
                // When user is interacting with desktop view icons, prevent the pager from intercepting
                // this so that drag and drop of app controls can finish naturally since HandleTouchEvents
                // for the desktop app control was already called and had flipped the flag off.
                return false;
            }

            bool ret;
            try
            {
                // Any exception from the base pager is treated as not intercepting.
                ret = base.OnInterceptTouchEvent(ev);
            }
            catch
            {
                ret = false;
            }

            return ret;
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
                    // Every new touch clears the static flag; only an app control that sets it
                    // again makes the check below yield.
                    DesktopAppControlBase.CanAppBeMovedWithTouch = false;
                    locationBeforeMove = new Point((int)e.RawX, (int)e.RawY);
                    timeOfClickingDown = DateTime.Now;
                    moveHappened = false;
                    touchDownHappened = true;

                    desktopView?.UpdateWhereUserTouchedLast((int)e.RawX);
                    // Arms the long-press check; OnTouchCallback decides later whether it really
                    // was a long press.
                    handler?.PostDelayed(400);
                    break;

                case MotionEventActions.Move:
                    moveHappened = true;
                    locationDuringMove = new Point((int)e.RawX, (int)e.RawY);
                    break;

                case MotionEventActions.Up:
                    touchDownHappened = false;
                    locationDuringMove = new Point((int)e.RawX, (int)e.RawY);

                    break;
            }

            if (DesktopAppControlBase.CanAppBeMovedWithTouch)
            {
                // When user is interacting with desktop view icons, prevent the pager from intercepting
                // this so that drag and drop of app controls can finish naturally since HandleTouchEvents
                // for the desktop app control was already called and had flipped the flag off.
                return false;
            }

            try
            {
                // Gestures are evaluated on Up before the base pager sees the event, so page
                // scrolling still proceeds afterwards.
                if (e.Action == MotionEventActions.Up)
                {
                    EvaluateSwipeUpOrDownOrClick();
                }

                // Any exception from the base handler falls through to return false.
                return base.OnTouchEvent(e);
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Runs on every Up, swipes included: it hides the dynamic views and finishes any app
        /// control move left half done.
        /// </summary>
        public void OnClick()
        {
            try
            {
                BaseUtilities.UpdateDynamicViewsVisibility((MainActivity)Context, visibility: false);

                if (DesktopView != null &&
                    DesktopView.MovingAppControl != null)
                {
                    DesktopView.MovingAppControl.CompleteUnfinishedMove();
                }
            }
            catch
            {
            }
        }

        private void OnTouchCallback()
        {
            try
            {
                if (Adapter == null)
                {
                    return;
                }

                // Check long touch
                const int delayTime400Milliseconds = 400;
                bool timedOut = !BaseUtilities.IsTimeWithinThreshold(
                    timeOfClickingDown,
                    delayTime400Milliseconds);

                // Only movement beyond DistanceThresholdForAppMotion counts, so small finger
                // jitter does not cancel a long press.
                bool motionOccured = moveHappened && BaseUtilities.IsQualifiedForMotion(
                    locationBeforeMove,
                    locationDuringMove,
                    mainActivity.DeviceConstants.DistanceThresholdForAppMotion);

                // All three must hold: the finger is still down, the threshold time has passed,
                // and there has been no real motion.
                if (touchDownHappened &&
                    timedOut &&
                    (!motionOccured))
                {
                    DesktopView.OnLongClick(locationBeforeMove);
                }
            }
            catch
            {
            }
        }

        private void OnTap()
        {
            // A second tap within the 400 threshold counts as a double tap; otherwise the time is
            // stored for the next tap.
            if (BaseUtilities.IsTimeWithinThreshold(tapTime, 400))
            {
                tapTime = DateTime.MinValue;
                ExecuteOnDoubleClick();
            }
            else
            {
                tapTime = DateTime.Now;
            }
        }

        private void ExecuteOnDoubleClick()
        {
            // Locking needs both gestures enabled and the double-tap lock option on.
            if (mainActivity.LauncherSettings.EnableGestures &&
                mainActivity.LauncherSettings.LockDeviceOnDoubleTap)
            {
                mainActivity.DeviceAdminService.LockDevice();
            }
        }

        private void EvaluateSwipeUpOrDownOrClick()
        {
            try
            {
                // Called before the settings check, so a pending move is completed even when
                // gestures are disabled.
                OnClick();
                if (locationDuringMove == null ||
                    locationBeforeMove == null ||
                    (!mainActivity.LauncherSettings.EnableGestures) ||
                    Adapter == null)
                {
                    return;
                }

                if (DesktopView == null)
                {
                    return;
                }

                // Determine if gesture was done on first or second desktop
                int desktopWidth = DesktopView.GetDesktopWidth(true);
                int diffX = locationDuringMove.X - locationBeforeMove.X;

                int originalX = locationBeforeMove.X;
                // With a split desktop, an X beyond the first desktop is shifted back onto it. For
                // example, with width 1000, X 1300 becomes 300, which is under 500 and so counts
                // as the left side.
                if (mainActivity.LauncherSettings.SplitDesktopView &&
                    mainActivity.LauncherSettings.UseDesktopAffinityForNativeWindows &&
                    (originalX > desktopWidth))
                {
                    originalX -= desktopWidth;
                }

                bool isLeftSide = originalX < (desktopWidth / 2);

                int diffY = locationDuringMove.Y - locationBeforeMove.Y;
                int minDistance = mainActivity.DeviceConstants.MinDistanceToTriggerMove;
                // Both offsets under the minimum make a tap. For example, with a minimum of 20,
                // offsets of 5 and 8 count as a tap.
                if ((System.Math.Abs(diffX) < minDistance) &&
                    (System.Math.Abs(diffY) < minDistance))
                {
                    OnTap();
                }
                else if (System.Math.Abs(diffY) > (3 * System.Math.Abs(diffX)))
                {
                    if (diffY < 0)
                    {
                        if (isLeftSide)
                        {
                            mainActivity.KeyboardService.OnSwipeUpFromLeft();
                        }
                        else
                        {
                            mainActivity.KeyboardService.OnSwipeUpFromRight();
                        }
                    }
                    else
                    {
                        if (isLeftSide)
                        {
                            mainActivity.KeyboardService.OnSwipeDownFromLeft();
                        }
                        else
                        {
                            mainActivity.KeyboardService.OnSwipeDownFromRight();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                // Handlers are detached before mainActivity is cleared, because the unsubscribe
                // needs the activity.
                mainActivity.KeyboardService.MouseRightClicked -= MainActivity_MouseRightClicked;
                Hover -= BaseUtilities.OnViewHoverNoColorChange;

                DesktopView = null;
                mainActivity = null;
                handler?.Dispose();
                handler = null;

                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }
    }
}
