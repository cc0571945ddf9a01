/*
 * Turns raw key events and touchpad swipe callbacks from the activity into launcher-level events.
 * OnKeyDown checks its cases in order: back and gamepad B/Y first, then Ctrl chords built from the
 * remembered previous key, then buttons treated as a right click, gamepad A/X activation and
 * keyboard Escape. OnKeyUp forgets the remembered key when that same key is released. The
 * remembered key also expires through PreviousKeyPressed's time check, with Keycode.A standing for
 * "no key".
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using AndroidX.Fragment.App;
using AndroidX.Core.View;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Google.Android.Material.BottomSheet;
using Java.Util.Regex;
using Xamarin.Essentials;
using Google.Android.Material.Tabs;
using AndroidX.ViewPager.Widget;
using Java.Interop;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    /// <summary>
    /// Every public event is optional; a key action that has no subscriber does nothing, yet the
    /// key is still reported as consumed.
    /// </summary>
    public class KeyboardService : IDisposable
    {
        #region Constructor & Destructor

        /// <summary>
        /// Only stores the activity; the events stay empty until other code subscribes.
        /// </summary>
        public KeyboardService(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
        }

        #endregion

        #region Touchpad Events

        /// <summary>
        /// The four swipe methods only forward the gesture kind through Swiped.
        /// </summary>
        public void OnSwipeUpFromLeft()
        {
            Swiped?.Invoke(this, new SwipeEventArgs(GestureMotion.SwipeUpFromLeft));
        }

        public void OnSwipeUpFromRight()
        {
            Swiped?.Invoke(this, new SwipeEventArgs(GestureMotion.SwipeUpFromRight));
        }

        public void OnSwipeDownFromLeft()
        {
            Swiped?.Invoke(this, new SwipeEventArgs(GestureMotion.SwipeDownFromLeft));
        }

        public void OnSwipeDownFromRight()
        {
            Swiped?.Invoke(this, new SwipeEventArgs(GestureMotion.SwipeDownFromRight));
        }

        /// <summary>
        /// Returning true marks the key as consumed. The back branch runs before the chord check,
        /// so Back never takes part in a chord.
        /// </summary>
        public bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // BACK KEY
            if ((keyCode == Keycode.Back && e.RepeatCount == 0 && e.Source != InputSourceType.Mouse) 
                || (keyCode == Keycode.ButtonB || keyCode == Keycode.ButtonY))
            {
                bool isVisibilityUpdated;
                // The back event is raised only when UpdateDynamicViewsVisibility reports that it
                // changed nothing. The async handler's Task is not awaited.
                BaseUtilities.UpdateDynamicViewsVisibility(mainActivity, null, out isVisibilityUpdated, false);
                if (!isVisibilityUpdated)
                {
                    BackKeyPressedAsync?.Invoke(this, new EventArgs());
                }

                // Stop the event from bubbling up
                return true;
            }

            var handled = false;

            // Control key chording
            if (PreviousKeyPressed == Keycode.CtrlLeft || PreviousKeyPressed == Keycode.CtrlRight)
            {
                // PreviousKeyPressed reads as Keycode.A once the stored key is stale. Example:
                // Ctrl down stores CtrlLeft; F pressed within the threshold raises CtrlFClicked.
                // Because handled keys return before PreviousKeyPressed is set, a following S
                // while Ctrl is still remembered also fires.
                switch (keyCode)
                {
                    case Keycode.F:
                        //  Search
                        CtrlFClicked?.Invoke(this, new EventArgs());
                        handled = true;
                        break;
                    case Keycode.S:
                        //  Settings
                        CtrlSClicked?.Invoke(this, new EventArgs());
                        handled = true;
                        break;
                    case Keycode.M:
                        // Map - My Computer
                        CtrlMClicked?.Invoke(this, new EventArgs());
                        handled = true;
                        break;
                    case Keycode.P:
                        //  People - Contacts
                        CtrlPClicked?.Invoke(this, new EventArgs());
                        handled = true;
                        break;
                    case Keycode.H:
                        // Hero - Recent Apps
                        CtrlHClicked?.Invoke(this, new EventArgs());
                        handled = true;
                        break;
                    case Keycode.I:
                        //  Info - System Information
                        CtrlIClicked?.Invoke(this, new EventArgs());
                        handled = true;
                        break;
                    case Keycode.W:
                        // Web - Browser
                        CtrlWClicked?.Invoke(this, new EventArgs());
                        handled = true;
                        break;

                    case Keycode.T:
                        //  Add Shortcut
                        mainActivity.AppService.AddShortcut();
                        handled = true;
                        break;
                    case Keycode.N:
                        // New - Create New Folder
                        mainActivity.AppService.CreateNewFolder();
                        handled = true;
                        break;
                    case Keycode.DpadRight:
                        //  Shift Active Desktop Right
                        DesktopRightShiftRequested?.Invoke(this, new EventArgs());
                        handled = true;
                        break;
                    case Keycode.DpadLeft:
                        //  Shift Active Desktop Left
                        DesktopLeftShiftRequested?.Invoke(this, new EventArgs());
                        handled = true;
                        break;
                }
            }

            if (handled)
            {
                return true;
            }

            // Any unhandled key, including Ctrl itself, becomes the remembered key and restarts
            // its timer.
            PreviousKeyPressed = keyCode;


            // RIGHT MOUSE BUTTON
            if ((keyCode == Keycode.Back && e.Source == InputSourceType.Mouse) ||
                (keyCode == Keycode.ButtonL1 || keyCode == Keycode.ButtonL2) ||
                (keyCode == Keycode.ButtonR1 || keyCode == Keycode.ButtonR2) ||
                (keyCode == Keycode.ButtonThumbl || keyCode == Keycode.ButtonThumbr))
            {
                // Dismiss any IconizedMenu because Android handles it automatically [DismissCurrentMenu() does nothing at that time] but created a new one, so we need to make sure ALL menus are gone.
                IconizedMenu.DismissCurrentMenu();
                MouseRightClicked?.Invoke(this, new EventArgs());

                // Stop the event from bubbling up
                return true;
            }

            if (keyCode == Keycode.ButtonA || keyCode == Keycode.ButtonX)
            {
                // Dismiss any IconizedMenu because Android handles it automatically [DismissCurrentMenu() does nothing at that time] but created a new one, so we need to make sure ALL menus are gone.
                IconizedMenu.DismissCurrentMenu();

                // When no view has focus, nothing is clicked, but the key is still consumed.
                BaseUtilities.InFocusView?.CallOnClick();

                return true;
            }

            // Keyboard Windows Key
            if (keyCode == Keycode.Escape && e.Source == InputSourceType.Keyboard)
            {
                // Only Escape that comes from a keyboard source is treated as the home action.
                HomeButtonClicked?.Invoke(this, new EventArgs());

                // Stop the event from bubbling up
                return true;
            }

            return false;
        }

        /// <summary>
        /// Releasing the remembered key resets it to the Keycode.A sentinel and consumes the
        /// key-up. For example, after Ctrl down, F down and up, then Ctrl up, the chord state is
        /// cleared. Releasing any other key returns false.
        /// </summary>
        public bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            // Control key chording
            if (PreviousKeyPressed == keyCode)
            {
                PreviousKeyPressed = Keycode.A;
                return true;
            }

            return false;
        }

        #endregion

        #region Props & private members

        /// <summary>
        /// Keycode.A acts as "no pending key"; no chord branch tests for A.
        /// </summary>
        private Keycode previousKeyPressed = Keycode.A;
        private DateTime keyClickTime;

        private Keycode PreviousKeyPressed
        {
            get
            {
                // The threshold 2400 is passed to IsTimeWithinThreshold along with the time of the
                // last store; outside it, the getter reports Keycode.A.
                var isWithinPreventKeyPressDuration = BaseUtilities.IsTimeWithinThreshold(keyClickTime, 2400);
                return isWithinPreventKeyPressDuration ? previousKeyPressed : Keycode.A;
            }
            set
            {
                previousKeyPressed = value;
                // Each store restarts the expiry window.
                keyClickTime = DateTime.Now;
            }
        }

        public event EventHandlerAsync BackKeyPressedAsync;
        public event EventHandler? DesktopRightShiftRequested;
        public event EventHandler? DesktopLeftShiftRequested;
        public event SwipeEventHandler Swiped;
        public event EventHandler? MouseRightClicked;
        public event EventHandler? HomeButtonClicked;
        public event EventHandler? CtrlFClicked;
        public event EventHandler? CtrlHClicked;
        public event EventHandler? CtrlIClicked;
        public event EventHandler? CtrlMClicked;
        public event EventHandler? CtrlPClicked;
        public event EventHandler? CtrlSClicked;
        public event EventHandler? CtrlWClicked;

        /// <summary>
        /// The async handler type lets subscribers return a Task, which OnKeyDown discards.
        /// </summary>
        public delegate Task EventHandlerAsync(object sender, EventArgs e);
        public delegate void SwipeEventHandler(object sender, SwipeEventArgs e);
        private MainActivityBase mainActivity;
        private bool disposedValue;
        #endregion

        // This code added to correctly implement the disposable pattern.
        #region Dispose

        protected virtual void Dispose(bool disposing)
        {
            // Clears the back, desktop shift, swipe and right-click subscribers and releases the
            // activity reference. The disposedValue guard makes repeated calls do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    BackKeyPressedAsync = null;
                    DesktopRightShiftRequested = null;
                    DesktopLeftShiftRequested = null;
                    Swiped = null;
                    MouseRightClicked = null;
                    mainActivity = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
