using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    /// <summary>
    /// Implements swipe left/right functionality for a View.
    /// </summary>
    public class SwipableEditText : EditText
    {
        private static readonly string TAG = "TalmeRexWinX_" + typeof(SwipableEditText).Name;

        private MainActivityBase mainActivity;

        public event EventHandler OnSwipeLeft;
        public event EventHandler OnSwipeRight;

        private readonly int minDistanceToTriggerMove;

        private float firstTouchX;
        private float firstTouchY;

        public SwipableEditText(Context context) : this(context, null, 0)
        {
        }

        public SwipableEditText(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public SwipableEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            // The context must be a MainActivityBase, or this cast throws InvalidCastException.
            mainActivity = (MainActivityBase)context;

            //For Edit Text Controls Minimum Move/Swipe Distance has to be more than a normal 
            //control, because user needs to slide over the Edit Text control to select the text
            //in it. Hence swipe detection has to detect that it is a real Swipe Left/Right
            minDistanceToTriggerMove = mainActivity.DeviceConstants.MinDistanceToTriggerMove * 5;

            Focusable = true;
        }

        protected SwipableEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override bool OnTouchEvent(MotionEvent ev)
        {
            // The base handler runs first so cursor placement and text selection still work. Its
            // result is returned unchanged, so a swipe never consumes the event.
            bool ret = base.OnTouchEvent(ev);

            // Masking strips the pointer index bits, so multi-touch down and up codes still match
            // the cases below.
            var action = ev.Action & MotionEventActions.Mask;

            switch (action)
            {
                case MotionEventActions.Down:
                    mainActivity.UpdateDynamicViewsVisibility(null, out _, false);

                    firstTouchX = ev.GetX();
                    firstTouchY = ev.GetY();
                    break;

                // Intermediate moves are ignored; only the down and up points decide a swipe.
                case MotionEventActions.Move:
                    break;

                case MotionEventActions.Up:
                    float x2 = ev.GetX();
                    float y2 = ev.GetY();

                    // For example, a down at (400, 200) and an up at (100, 250) give deltaX -300
                    // and deltaY 50. That is horizontal, so it counts as a left swipe once 300
                    // exceeds the threshold.
                    float deltaX = x2 - firstTouchX;
                    float deltaY = y2 - firstTouchY;

                    //Trigger Swipe Left/Right only if it is more of a movement along horizontal axis
                    if (Math.Abs(deltaX) > Math.Abs(deltaY) && Math.Abs(deltaX) > minDistanceToTriggerMove)
                    {
                        if (deltaX < 0)
                        {
                            OnSwipeLeft?.Invoke(this, new EventArgs());
                        }
                        else
                        {
                            OnSwipeRight?.Invoke(this, new EventArgs());
                        }
                    }
                    break;
            }

            return ret;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                // Clearing the events drops references to subscribers so they are not kept alive
                // by this view.
                OnSwipeRight = null;
                OnSwipeLeft = null;

                mainActivity = null;

                Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }
    }
}
