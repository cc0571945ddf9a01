/*
 * Provides the shared dialog body for resizing the start view, tiles and taskbar. It inflates one
 * layout, wires each arrow button to an id, and sends every press into the virtual
 * OnButtonClicked, which subclasses override to change launcher settings. A touch Down applies one
 * step at once and then repeats every 100 ms through a WeakHandler until Up or Cancel clears
 * CurrentButtonPressed. Callers must run Initialize after construction, because the button fields
 * and the handler stay null until then. Closing raises DialogClosed and then disposes the control,
 * which unhooks every handler and ends the repeat loop.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    /// <summary>
    /// Description:
    /// StartViewResizeControlBase acts as a base for all implementations which deals with handling onclick/ontouch events for 
    /// resizing Windows Services/Apps/Controls
    /// </summary>
    public abstract class StartViewResizeControlBase : LinearLayout, IDialogInnerControl
    {
        private static readonly string TAG = "TalmeRexWinX_" + typeof(StartViewResizeControlBase).Name;

        /// <summary>
        /// Reads the static activity instance on every access instead of caching it, so all resize
        /// math uses whatever instance MainActivityBase holds at that moment.
        /// </summary>
        protected MainActivityBase MainActivity => MainActivityBase.MainActivityInstance;

        private RoundedIcon closeDialogButton;
        /// <summary>
        /// Drives the press-and-hold repeat. It is created at the end of Initialize and set to null
        /// in Dispose, and both OnTouch and RecurringCallback check for that null.
        /// </summary>
        private WeakHandler handler;

        private RoundedIcon upButton;
        private RoundedIcon downButton;

        private RoundedIcon taskBarUpButton;
        private RoundedIcon taskbarDownButton;

        private RoundedIcon leftButton;
        private RoundedIcon rightButton;

        private TextView resetToDefaultButton;

        private RoundedIcon tileLeftButton;
        private RoundedIcon tileRightButton;

        /// <summary>
        /// Id of the button being held, or NoButton once the finger lifts; RecurringCallback reads
        /// it to choose what to apply and whether to reschedule.
        /// </summary>
        private int CurrentButtonPressed { get; set; }

        /// <summary>
        /// These ids are what OnButtonClicked switches on. NoButton matches no case in any switch
        /// shown, so a call with it changes nothing.
        /// </summary>
        private const int NoButton = -1;
        private const int CloseButtonId = 0;
        protected const int UpButtonId = 1;
        protected const int DownButtonId = 2;
        private const int TaskBarUpButtonId = 3;
        private const int TaskBarDownButtonId = 4;
        protected const int LeftButtonId = 5;
        protected const int RightButtonId = 6;
        protected const int TileLeftButtonId = 7;
        protected const int TileRightButtonId = 8;

        //Recurring OnScreenButtonPressed call TimerInterval in Milliseconds
        private const int RecurringCallBackTimerInMS = 100;

        public event EventHandler DialogClosed;

        /// <summary>
        /// Set at the end of Dispose; RecurringCallback checks it so that a pending repeat does
        /// nothing after disposal.
        /// </summary>
        private bool isDisposed;

        public StartViewResizeControlBase(Context context) : base(context)
        {
            DrawViews(context);
        }

        public StartViewResizeControlBase(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public StartViewResizeControlBase(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java object; the layout is not inflated on this
        /// path.
        /// </summary>
        protected StartViewResizeControlBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void DrawViews(Context context)
        {
            LayoutInflater inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;

            inflater.Inflate(Resource.Layout.StartViewResizeControl, this);
        }

        /// <summary>
        /// Looks up every button, sets the arrow icons and subscribes the Touch and Click handlers.
        /// It must run once before Dispose, because Dispose reads all of these fields.
        /// </summary>
        public void Initialize()
        {
            Log.Info(TAG, "Inside Initialize");

            closeDialogButton = FindViewById<RoundedIcon>(Resource.Id.closeDialog1);
            closeDialogButton.ConfigureAsyncButtonHandlers(OnCloseButtonClicked);

            // When IsRtl is true the glyphs swap, so leftButton and tileLeftButton show the right
            // arrow and the right-hand buttons show the left arrow.
            int leftIcon = MainActivity.DeviceConstants.IsRtl ? Resource.String.icon_rightArrow : Resource.String.icon_leftArrow;

            int rightIcon = MainActivity.DeviceConstants.IsRtl ? Resource.String.icon_leftArrow : Resource.String.icon_rightArrow;

            leftButton = FindViewById<RoundedIcon>(Resource.Id.leftButton1);
            leftButton.ButtonIcon = MainActivity.GetString(leftIcon);

            rightButton = FindViewById<RoundedIcon>(Resource.Id.rightButton1);
            rightButton.ButtonIcon = MainActivity.GetString(rightIcon);

            upButton = FindViewById<RoundedIcon>(Resource.Id.upButton1);
            downButton = FindViewById<RoundedIcon>(Resource.Id.downButton1);

            taskBarUpButton = FindViewById<RoundedIcon>(Resource.Id.upButton3);
            taskbarDownButton = FindViewById<RoundedIcon>(Resource.Id.downButton3);

            tileLeftButton = FindViewById<RoundedIcon>(Resource.Id.tileLeftButton);
            tileLeftButton.ButtonIcon = MainActivity.GetString(leftIcon);

            tileRightButton = FindViewById<RoundedIcon>(Resource.Id.tileRightButton);
            tileRightButton.ButtonIcon = MainActivity.GetString(rightIcon);

            tileRightButton.Touch += TileRightButton_Touch;
            tileRightButton.Click += TileRightButton_Click;

            tileLeftButton.Touch += TileLeftButton_Touch;
            tileLeftButton.Click += TileLeftButton_Click;

            taskbarDownButton.Touch += TaskbarDownButton_Touch;
            taskbarDownButton.Click += TaskbarDownButton_Click;

            taskBarUpButton.Touch += TaskBarUpButton_Touch;
            taskBarUpButton.Click += TaskBarUpButton_Click;

            leftButton.Touch += LeftButton_Touch;
            leftButton.Click += LeftButton_Click;

            rightButton.Touch += RightButton_Touch;
            rightButton.Click += RightButton_Click;

            upButton.Touch += UpButton_Touch;
            upButton.Click += UpButton_Click;

            downButton.Touch += DownButton_Touch;
            downButton.Click += DownButton_Click;

            resetToDefaultButton = FindViewById<TextView>(Resource.Id.resetToDefaultButton2);
            resetToDefaultButton.Click += ResetToDefaultButton_Click;

            // Created last; its action is RecurringCallback, which OnTouch and RecurringCallback
            // itself reschedule through PostDelayed.
            handler = new WeakHandler(() => 
            {
                RecurringCallback();
            });
        }

        private void TileRightButton_Touch(object sender, TouchEventArgs e)
        {
            OnTouch(TileRightButtonId, e);
        }

        private void TileRightButton_Click(object sender, EventArgs e)
        {
            OnButtonClicked(MainActivity, TileRightButtonId);
        }

        private void TileLeftButton_Touch(object sender, TouchEventArgs e)
        {
            OnTouch(TileLeftButtonId, e);
        }

        private void TileLeftButton_Click(object sender, EventArgs e)
        {
            OnButtonClicked(MainActivity, TileLeftButtonId);
        }

        private void TaskbarDownButton_Touch(object sender, TouchEventArgs e)
        {
            OnTouch(TaskBarDownButtonId, e);
        }

        private void TaskbarDownButton_Click(object sender, EventArgs e)
        {
            OnButtonClicked(MainActivity, TaskBarDownButtonId);
        }

        private void TaskBarUpButton_Touch(object sender, TouchEventArgs e)
        {
            OnTouch(TaskBarUpButtonId, e);
        }

        private void TaskBarUpButton_Click(object sender, EventArgs e)
        {
            OnButtonClicked(MainActivity, TaskBarUpButtonId);
        }

        private void DownButton_Touch(object sender, TouchEventArgs e)
        {
            OnTouch(DownButtonId, e);
        }

        private void DownButton_Click(object sender, EventArgs e)
        {
            OnButtonClicked(MainActivity, DownButtonId);
        }

        private void UpButton_Touch(object sender, TouchEventArgs e)
        {
            OnTouch(UpButtonId, e);
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            OnButtonClicked(MainActivity, UpButtonId);
        }

        private void RightButton_Click(object sender, EventArgs e)
        {
            OnButtonClicked(MainActivity, RightButtonId);
        }

        private void RightButton_Touch(object sender, TouchEventArgs e)
        {
            OnTouch(RightButtonId, e);
        }

        private void LeftButton_Touch(object sender, TouchEventArgs e)
        {
            OnTouch(LeftButtonId, e);
        }

        private void LeftButton_Click(object sender, EventArgs e)
        {
            OnButtonClicked(MainActivity, LeftButtonId);
        }

        /// <summary>
        /// The press animation is awaited before the dialog is dismissed, so it plays before the
        /// control disposes itself.
        /// </summary>
        private async void OnCloseButtonClicked(object sender, EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();
            OnDialogDismiss();
        }

        /// <summary>
        /// Down records the id, applies one step immediately and asks for the first repeat 100 ms
        /// later. Up and Cancel set NoButton, so the next repeat applies nothing and does not
        /// reschedule. Move is not handled, so sliding within the button keeps the repeat going.
        /// </summary>
        protected void OnTouch(int buttonId, TouchEventArgs e)
        {
            switch (e.Event.Action)
            {
                case MotionEventActions.Down:
                    CurrentButtonPressed = buttonId;
                    OnButtonClicked(MainActivity, buttonId);
                    handler?.PostDelayed(RecurringCallBackTimerInMS);
                    break;

                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    CurrentButtonPressed = NoButton;
                    break;
            }
        }

        /// <summary>
        /// Example: holding Up for 350 ms gives one step on Down and repeat steps at about 100, 200
        /// and 300 ms. The tick at about 400 ms runs after release and calls OnButtonClicked with
        /// NoButton, which changes nothing, and then it stops rescheduling.
        /// </summary>
        private void RecurringCallback()
        {
            if (isDisposed || handler == null)
            {
                return;
            }
            OnButtonClicked(MainActivity, CurrentButtonPressed);
            if (CurrentButtonPressed != NoButton)
            {
                handler.PostDelayed(RecurringCallBackTimerInMS);
            }
        }

        /// <summary>
        /// The base reset restores only the taskbar thickness to ButtonSize. Overrides call this
        /// first and then reset their own sizes.
        /// </summary>
        protected virtual void ResetToDefaultButton_Click(object sender, EventArgs e)
        {
            MainActivity.LauncherSettings.SetTaskBarThickness(MainActivity.DeviceConstants.ButtonSize);
        }

        /// <summary>
        /// The base handles only the taskbar ids, moving thickness by ResizeStep within
        /// TaskBarMinSize and TaskBarMaxSize; any other id leaves settings unchanged. Settings come
        /// from the MainActivity property, not from the mainActivity argument.
        /// </summary>
        protected virtual void OnButtonClicked(MainActivityBase mainActivity, int buttonId)
        {
            var launcherSettings = MainActivity.LauncherSettings;

            switch (buttonId)
            {
                case TaskBarUpButtonId:
                    // Example: thickness 100, step 10 and max 105 give Math.Min(110, 105) = 105,
                    // so further presses stay at the max.
                    launcherSettings.SetTaskBarThickness(Math.Min(launcherSettings.TaskbarThickness + MainActivity.DeviceConstants.ResizeStep, MainActivity.DeviceConstants.TaskBarMaxSize));
                    break;

                case TaskBarDownButtonId:
                    launcherSettings.SetTaskBarThickness(Math.Max(launcherSettings.TaskbarThickness - MainActivity.DeviceConstants.ResizeStep, MainActivity.DeviceConstants.TaskBarMinSize));
                    break;
            }
        }

        /// <summary>
        /// Listeners are told before Dispose runs, so they can still read this control. An
        /// exception from a listener or from Dispose is swallowed, and if a listener throws,
        /// Dispose is skipped.
        /// </summary>
        public void OnDialogDismiss()
        {
            //Inform the listeners that dialog is closed
            try
            {
                DialogClosed?.Invoke(this, EventArgs.Empty);
                Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Repeated calls return early. The handler is nulled first so that RecurringCallback
        /// returns at once from then on, and each subscription made in Initialize is removed before
        /// the child views are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }

            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                handler?.Dispose();
                handler = null;

                leftButton.Touch -= LeftButton_Touch;
                leftButton.Click -= LeftButton_Click;

                rightButton.Touch -= RightButton_Touch;
                rightButton.Click -= RightButton_Click;

                upButton.Touch -= UpButton_Touch;
                upButton.Click -= UpButton_Click;

                downButton.Touch -= DownButton_Touch;
                downButton.Click -= DownButton_Click;

                resetToDefaultButton.Click -= ResetToDefaultButton_Click;

                tileRightButton.Touch -= TileRightButton_Touch;
                tileRightButton.Click -= TileRightButton_Click;

                tileLeftButton.Touch -= TileLeftButton_Touch;
                tileLeftButton.Click -= TileLeftButton_Click;

                taskbarDownButton.Touch -= TaskbarDownButton_Touch;
                taskbarDownButton.Click -= TaskbarDownButton_Click;

                taskBarUpButton.Touch -= TaskBarUpButton_Touch;
                taskBarUpButton.Click -= TaskBarUpButton_Click;

                closeDialogButton.RemoveButtonHandlers(OnCloseButtonClicked);

                leftButton?.Dispose();
                rightButton?.Dispose();
                upButton?.Dispose();
                downButton?.Dispose();
                closeDialogButton?.Dispose();
                resetToDefaultButton?.Dispose();

                tileLeftButton?.Dispose();
                tileRightButton?.Dispose();

                taskbarDownButton?.Dispose();
                taskBarUpButton?.Dispose();

                Log.Debug(TAG, "Disposed");
            }

            // Set even when disposing is false, so any later call returns at the guard.
            isDisposed = true;

            base.Dispose(disposing);
        }
    }
}
