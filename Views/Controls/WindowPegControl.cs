/*
 * A square taskbar button that stands for one window. The constructors only inflate the layout.
 * Initialize must then be called to bind the activity and taskbar, find the icon view, set the
 * icon and tooltip, attach the click handler and size the button. A click waits for the press
 * animation, then asks the taskbar to show the window if it is inactive or to minimize it if it is
 * active. Setting Active only changes the background.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using static Android.Views.View;
using static Com.TalmeRex.Launcher.WinX.MainActivityBase;
using LayoutParams = Android.Widget.LinearLayout.LayoutParams;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    //
    // This class contains implementation of a peg which represents a window in the launcher
    //
    public class WindowPegControl : LinearLayout
    {
        private static readonly string TAG =
                "TalmeRexWinX_" + typeof(WindowPegControl).Name;

        //Ui
        private CustomFontTextView windowPegIcon;

        //Reference to Activity
        private MainActivityBase mainActivity;
        /// <summary>
        /// Calls through it use ?., so after disposal clears it clicks do nothing.
        /// </summary>
        private ITaskbar taskbar;

        //Variables
        private bool isActive;

        public bool Active
        {
            get { return this.isActive; }
            set
            {
                // The flag is stored before the background changes, so OnWindowPegClick sees the
                // new state.
                this.isActive = value;

                if (this.isActive)
                {
                    this.ModifyBackgroundColor(ViewState.ViewMadeActive);
                }
                else
                {
                    this.ModifyBackgroundColor(ViewState.ViewMadeInactive);
                }
            }
        }

        #region Constructor

        public WindowPegControl(Context context) : base(context)
        {
            DrawViews(context);
        }

        public WindowPegControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public WindowPegControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        protected WindowPegControl(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion Constructor

        #region Private Methods

        private void DrawViews(Context context)
        {
            LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            layoutInflater.Inflate(Resource.Layout.WindowPegControl, this);
            // Width and height here are replaced by ResizeWindowPegControl during Initialize.
            LayoutParameters = new LayoutParams(LayoutParams.WrapContent, LayoutParams.MatchParent);

            Focusable = true;
        }

        public void Initialize(ITaskbar taskbar, string icon, string title)
        {
            Log.Info(TAG, "Inside Initialize");

            //References to Activity and Apps
            this.mainActivity = (MainActivityBase)Context;
            this.taskbar = taskbar;

            // The icon view is looked up here, not in DrawViews, so UpdateIcon and
            // ResizeWindowPegControl need Initialize to have run first.
            windowPegIcon = FindViewById<CustomFontTextView>(Resource.Id.windowPegIcon);

            // UIs
            UpdateIcon(icon, title);
            SetGravity(GravityFlags.Center);

            // Dispose removes a new delegate for the same method and target; C# treats it as equal
            // to this one.
            this.ConfigureAsyncButtonHandlers(new EventHandler(Button_ClickAsync));

            this.ResizeWindowPegControl();
        }

        private async void Button_ClickAsync(object sender, EventArgs e)
        {
            // Wait for the click animation to finish
            await ((View)sender).ShowPressEffectAsync();

            OnWindowPegClick();
        }

        public void ResizeWindowPegControl()
        {
            int narrowSide = mainActivity.LauncherSettings.TaskbarThickness;

            // Text size scales the large text size by the ratio of taskbar thickness to the button
            // size. Example: thickness 48, button size 40 and large size 20 give 24.
            float textSize = (float)narrowSide / (float)mainActivity.DeviceConstants.ButtonSize * mainActivity.DeviceConstants.LargeTextSize;

            // Both sides use the taskbar thickness, so the peg is square.
            this.LayoutParameters.Width = narrowSide;
            this.LayoutParameters.Height = narrowSide;
            windowPegIcon.TextSize = textSize;
        }

        public void UpdateIcon(string iconText, string title)
        {
            // A null or empty icon leaves the current icon unchanged.
            if (!string.IsNullOrEmpty(iconText))
            {
                windowPegIcon.Text = iconText;
            }

            try
            {
                // A failure while setting the tooltip is ignored and leaves the icon update in
                // place.
                TooltipText = title;
            }
            catch { }
        }

        /// <summary>
        /// Handles a click on the window peg
        /// </summary>
        private void OnWindowPegClick()
        {
            //If status is not active then showview
            if (!Active)
            {
                // Maximize the window
                taskbar?.MakeCorrespondingWindowViewVisible(this);
            }
            else
            {
                // Minimize the window
                taskbar?.MinimizeView(this);
            }
        }

        #endregion Private Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                this.RemoveButtonHandlers(new EventHandler(Button_ClickAsync));

                taskbar = null;

                windowPegIcon?.Dispose();

                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }
    }
}
