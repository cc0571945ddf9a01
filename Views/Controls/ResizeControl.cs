/*
 * A dialog body that lets the user resize whatever IResizableControl it is given, using four arrow
 * buttons, an optional reset button and a close button. The constructors only inflate the layout,
 * and Initialize must run before any button does anything: it binds the target, looks up the
 * buttons and wires their handlers. Every arrow press goes through OnButtonClicked, which maps a
 * button id to the target's matching arrow method. When the target supports smooth resize, holding
 * an arrow repeats that step every 100 ms through a WeakHandler until the finger lifts or the
 * touch is cancelled. OnDialogDismiss notifies the target, drops it and disposes this control, and
 * disposal unhooks all handlers.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Java.Lang;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Api;

#nullable enable

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class ResizeControl : Android.Widget.LinearLayout, Com.TalmeRex.Launcher.WinX.Utility.IDialogInnerControl
    {
        private static readonly string TAG = "TalmeRexWinX_" + typeof(ResizeControl).Name;

        /// <summary>
        /// Read from the static activity instance on every access, so it follows whichever activity
        /// instance is current.
        /// </summary>
        private MainActivityBase? MainActivity => MainActivityBase.MainActivityInstance;

        /// <summary>
        /// Assigned in Initialize and cleared in OnDialogDismiss, and every arrow and reset action
        /// is sent to it.
        /// </summary>
        private IResizableControl? resizableControl = null;

        /// <summary>
        /// NoButton (-1) means no arrow is held, and OnButtonClicked ignores it because it falls to
        /// the default branch.
        /// </summary>
        private const int NoButton = -1;

        private const int UpButtonId = 1;

        private const int DownButtonId = 2;

        private const int LeftButtonId = 3;

        private const int RightButtonId = 4;

        /// <summary>
        /// Set by a touch down and reset to NoButton on up or cancel, and RecurringCallback reads
        /// it to decide which step to repeat and whether to keep repeating.
        /// </summary>
        private int CurrentButtonPressed { get; set; } 

        /// <summary>
        /// Created only when the target supports smooth resize, and otherwise stays null so the
        /// null-conditional PostDelayed calls do nothing.
        /// </summary>
        WeakHandler? handler = null;

        /// <summary>
        /// With a 100 ms delay, holding an arrow for one second gives the first step at touch down
        /// plus about ten repeated steps.
        /// </summary>
        const int RecurringCallBackTimerInMS = 100;

        private Com.TalmeRex.Launcher.WinX.Views.Controls.RoundedIcon? leftButton;

        private Com.TalmeRex.Launcher.WinX.Views.Controls.RoundedIcon? rightButton;

        private Com.TalmeRex.Launcher.WinX.Views.Controls.RoundedIcon? upButton;
        
        private Com.TalmeRex.Launcher.WinX.Views.Controls.RoundedIcon? downButton;

        private Com.TalmeRex.Launcher.WinX.Views.Controls.RoundedIcon? closeDialogButton;

        private Android.Views.View? resetToDefaultButton;

        /// <summary>
        /// Makes Dispose run its body only once, and makes a RecurringCallback that arrives after
        /// disposal return at once.
        /// </summary>
        private bool isDisposed = false;

        /// <summary>
        /// The constructors only inflate the layout; the button fields stay null until Initialize
        /// looks them up.
        /// </summary>
        public ResizeControl(Context context) : base(context) 
        {
            DrawViews(context);
        }

        public ResizeControl(Context context, IAttributeSet attrs) : base(context, attrs) 
        {
            DrawViews(context);
        }

        public ResizeControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) 
        {
            DrawViews(context);
        }

        /// <summary>
        /// The JNI handle constructor does not inflate the layout.
        /// </summary>
        protected ResizeControl(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        private void DrawViews(Context context)
        {
            // Takes the inflater from the main activity rather than from the context argument, and
            // inflates into this view so the layout's children become this control's children.
            var inflater = (Android.Views.LayoutInflater?)MainActivityBase.MainActivityInstance!.GetSystemService(Context.LayoutInflaterService);
            inflater!.Inflate(Com.TalmeRex.Launcher.WinX.Resource.Layout.ResizeControl, this);
        }

        /// <summary>
        /// Calls OnDialogLaunch on the target before any view is looked up or wired.
        /// </summary>
        public void Initialize(IResizableControl resizableControl)
        {
            Android.Util.Log.Info(TAG, "Inside Initialize");
            this.resizableControl = resizableControl;
            resizableControl.OnDialogLaunch();

            closeDialogButton = FindViewById<Com.TalmeRex.Launcher.WinX.Views.Controls.RoundedIcon>(Com.TalmeRex.Launcher.WinX.Resource.Id.closeDialog2);
            Com.TalmeRex.Launcher.WinX.Utility.BaseUtilities.ConfigureAsyncButtonHandlers(closeDialogButton, OnCloseButtonClicked);

            leftButton = FindViewById<Com.TalmeRex.Launcher.WinX.Views.Controls.RoundedIcon>(Com.TalmeRex.Launcher.WinX.Resource.Id.leftButton2);
            // In right-to-left layouts the left button shows the right-arrow glyph and the right
            // button the left-arrow glyph, but each button still sends its own left or right
            // action.
            int leftButtonIconId = MainActivity!.DeviceConstants!.IsRtl ? Com.TalmeRex.Launcher.WinX.Resource.String.icon_rightArrow : Com.TalmeRex.Launcher.WinX.Resource.String.icon_leftArrow;
            leftButton.ButtonIcon = MainActivity!.GetString(leftButtonIconId);

            rightButton = FindViewById<Com.TalmeRex.Launcher.WinX.Views.Controls.RoundedIcon>(Com.TalmeRex.Launcher.WinX.Resource.Id.rightButton2);
            int rightButtonIconId = MainActivity!.DeviceConstants!.IsRtl ? Com.TalmeRex.Launcher.WinX.Resource.String.icon_leftArrow : Com.TalmeRex.Launcher.WinX.Resource.String.icon_rightArrow;
            rightButton.ButtonIcon = MainActivity!.GetString(rightButtonIconId);

            upButton = FindViewById<Com.TalmeRex.Launcher.WinX.Views.Controls.RoundedIcon>(Com.TalmeRex.Launcher.WinX.Resource.Id.upButton2);
            downButton = FindViewById<Com.TalmeRex.Launcher.WinX.Views.Controls.RoundedIcon>(Com.TalmeRex.Launcher.WinX.Resource.Id.downButton2);

            // Hiding the horizontal buttons does not unhook them; their handlers are still
            // attached below.
            if(!resizableControl!.IsWidthChangeable)
            {
                leftButton.Visibility = Android.Views.ViewStates.Gone;
                rightButton.Visibility = Android.Views.ViewStates.Gone;
            }

            // Touch handlers and the repeat handler are attached only for smooth resize, while
            // Click handlers are attached in every case.
            if(resizableControl.SupportSmoothResize)
            {
                leftButton.Touch += LeftButton_Touch;
                rightButton.Touch += RightButton_Touch;
                upButton.Touch += UpButton_Touch;
                downButton.Touch += DownButton_Touch;
                handler = new Utility.WeakHandler(() => RecurringCallback());
            }

            leftButton.Click += LeftButton_Click;
            rightButton.Click += RightButton_Click;
            upButton.Click += UpButton_Click;
            downButton.Click += DownButton_Click;

            resetToDefaultButton = FindViewById<Android.Views.View>(Com.TalmeRex.Launcher.WinX.Resource.Id.resetToDefaultButton1);
            // The reset button is shown and wired only when the target supports resetting;
            // otherwise it is hidden and has no handler.
            if(resizableControl.SupportsResettingSize)
            {
                resetToDefaultButton.Visibility = Android.Views.ViewStates.Visible;
                resetToDefaultButton.Click += ResetToDefaultButton_Click;
            }
            else
            {
                resetToDefaultButton.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        private void DownButton_Click(object? sender, System.EventArgs e)
        {
            OnButtonClicked(DownButtonId);
        }

        private void UpButton_Click(object? sender, System.EventArgs e)
        {
            OnButtonClicked(UpButtonId);
        }

        private void RightButton_Click(object? sender, System.EventArgs e)
        {
            OnButtonClicked(RightButtonId);
        }

        private void LeftButton_Click(object? sender, System.EventArgs e)
        {
            OnButtonClicked(LeftButtonId);
        }

        private void DownButton_Touch(object? sender, Android.Views.View.TouchEventArgs e)
        {
            OnTouch(DownButtonId, e);
        }

        private void UpButton_Touch(object? sender, Android.Views.View.TouchEventArgs e)
        {
            OnTouch(UpButtonId, e);
        }

        private void RightButton_Touch(object? sender, Android.Views.View.TouchEventArgs e)
        {
            OnTouch(RightButtonId, e);
        }

        private void LeftButton_Touch(object? sender, Android.Views.View.TouchEventArgs e)
        {
            OnTouch(LeftButtonId, e);
        }

        /// <summary>
        /// On Down, one step fires at once and a repeat is scheduled 100 ms later. Up and Cancel
        /// both clear the held button, which stops the repeat chain. Any other action, such as
        /// Move, is ignored.
        /// </summary>
        private void OnTouch(int buttonId, Android.Views.View.TouchEventArgs e)
        {
            switch(e.Event?.Action)
            {
                case Android.Views.MotionEventActions.Down:
                    {
                        CurrentButtonPressed = buttonId;
                        OnButtonClicked(buttonId);
                        handler?.PostDelayed(RecurringCallBackTimerInMS);
                        break;
                    }
                case Android.Views.MotionEventActions.Up:
                case Android.Views.MotionEventActions.Cancel:
                    {
                        CurrentButtonPressed = NoButton;
                        break;
                    }
            }
        }

        /// <summary>
        /// If the finger lifts between two posts, the next callback sees NoButton, does nothing in
        /// OnButtonClicked and does not post again, so the chain ends there.
        /// </summary>
        private void RecurringCallback()
        {
            if(this.isDisposed || this.handler == null)
                return;

            OnButtonClicked(CurrentButtonPressed);

            if(CurrentButtonPressed != NoButton)
                handler!.PostDelayed(RecurringCallBackTimerInMS);
        }

        /// <summary>
        /// Awaits the press effect on the sender before dismissing, so the effect can play before
        /// the control is torn down.
        /// </summary>
        private async void OnCloseButtonClicked(System.Object? sender, System.EventArgs e)
        {
            await Com.TalmeRex.Launcher.WinX.Utility.BaseUtilities.ShowPressEffectAsync((Android.Views.View)sender!);
            OnDialogDismiss();
        }

        /// <summary>
        /// Writes the device default start-view height, start-view width and tile width into the
        /// launcher settings, then calls OnResetSize so the target can apply them.
        /// </summary>
        private void ResetToDefaultButton_Click(object? sender, System.EventArgs e)
        {
            Com.TalmeRex.Launcher.WinX.Data.Settings.LauncherSettings launcherSettings = MainActivity!.LauncherSettings!;
            launcherSettings.SetStartViewHeight(MainActivity!.DeviceConstants!.StartViewDefaultHeight);
            launcherSettings.SetStartViewWidth(MainActivity!.DeviceConstants!.StartViewDefaultWidth);
            launcherSettings.SetTileWidth(MainActivity!.DeviceConstants!.TileControlTileWidth);
            resizableControl!.OnResetSize();
        }

        /// <summary>
        /// Only the four arrow ids reach the target, and any other value, including NoButton,
        /// returns without effect.
        /// </summary>
        private void OnButtonClicked(int buttonId)
        {
            switch(buttonId)
            {
                case UpButtonId:
                {
                    resizableControl!.OnPressUpArrow();
                    break;
                }
                case DownButtonId:
                {
                    resizableControl!.OnPressDownArrow();
                    break;
                }
                case LeftButtonId:
                {
                    resizableControl!.OnPressLeftArrow();
                    break;
                }
                case RightButtonId:
                {
                    resizableControl!.OnPressRightArrow();
                    break;
                }
                default:
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Clears the target before disposing so nothing afterwards can call into it. Any exception
        /// from the target or from disposal is swallowed.
        /// </summary>
        public void OnDialogDismiss()
        {
            try
            {
                resizableControl?.OnDialogDismiss();
                resizableControl = null;
                Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Depends on Initialize having assigned the button fields, because they are dereferenced
        /// with null-forgiving operators. Removing a Touch or reset Click handler that was never
        /// added has no effect.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(this.isDisposed)
                return;
                
            if(disposing)
            {
                Android.Util.Log.Debug(TAG, "Disposing");
                // Disposing and nulling the handler first makes any RecurringCallback that is
                // still pending return early.
                handler?.Dispose();
                handler = null;

                leftButton!.Touch -= LeftButton_Touch;
                rightButton!.Touch -= RightButton_Touch;
                upButton!.Touch -= UpButton_Touch;
                downButton!.Touch -= DownButton_Touch;

                leftButton.Click -= LeftButton_Click;
                rightButton.Click -= RightButton_Click;
                upButton.Click -= UpButton_Click;
                downButton.Click -= DownButton_Click;
                
                resetToDefaultButton!.Click -= ResetToDefaultButton_Click;

                BaseUtilities.RemoveButtonHandlers(closeDialogButton!, OnCloseButtonClicked);

                leftButton?.Dispose();
                rightButton?.Dispose();
                upButton?.Dispose();
                downButton?.Dispose();
                closeDialogButton?.Dispose();

                Android.Util.Log.Debug(TAG, "Disposed");
            }

            this.isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
