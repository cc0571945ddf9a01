/*
 * Keeps the launcher's in-app window views grouped by window type. It decides whether a request
 * needs a new window or can reuse an existing one, and moves windows between the active, minimized
 * and closed states. Subclasses create and remove the views and supply the desktop size. This base
 * keeps at most one active view and raises events when a view is added, removed, made active, made
 * inactive or gets a new icon. Its show-desktop toggle remembers which windows it hid, so that a
 * later call with nothing open can restore them.
 */
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Window;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using Java.Lang.Reflect;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Com.TalmeRex.Launcher.WinX.Api.WindowsManagerBase;

namespace Com.TalmeRex.Launcher.WinX.Api
{
    public abstract class WindowsManagerBase : IDisposable
    {
        private static readonly string TAG = "TalmeRexWinX_" + typeof(WindowsManagerBase).Name;

        public const string PersonalizeWindow = "Personalize";
        public const string HelpPageWindow = "HelpPage";
        public const string FolderWindow = "FolderView";
        public const string MediaViewerWindow = "ImageViewer";

        /// <summary>
        /// Keyed by window type. The constructor adds an empty list for every entry in windowTypes,
        /// so those four keys are always present; any other key makes the indexer in
        /// ShouldCreateNewInstance throw KeyNotFoundException.
        /// </summary>
        protected readonly Dictionary<string, List<IWindowView>> windowsList;
        private readonly IList<string> windowTypes = new List<string>() { PersonalizeWindow, HelpPageWindow, FolderWindow, MediaViewerWindow };
        /// <summary>
        /// Holds the view that was active when the show-desktop toggle hid the open windows. On
        /// restore it is brought to the front last, so it ends up on top and becomes ActiveView
        /// again.
        /// </summary>
        protected IWindowView ActiveWindowBeforeDoubleTap { get; set; }
        /// <summary>
        /// The windows hidden by the show-desktop toggle. After a restore it is replaced with an
        /// empty list, so each set of hidden windows is restored only once.
        /// </summary>
        private List<IWindowView> windowsMinimizedForDesktop = new List<IWindowView>();
        /// <summary>
        /// BringWindowToFront sets this, and MinimizeView clears it when the active view itself is
        /// minimized; nothing here picks a replacement.
        /// </summary>
        protected IWindowView ActiveView { get; set; }

        public abstract int DesktopWidth { get; }

        public abstract int DesktopHeight { get; }

        public delegate void WindowViewMetadataEventHandler(object sender, WindowViewMetadataEventArgs e);
        public event WindowViewMetadataEventHandler WindowViewIconUpdated;

        public delegate void WindowViewEventHandler (object sender, WindowViewEventArgs e);
        public event WindowViewEventHandler WindowViewAdded;
        public event WindowViewEventHandler WindowViewRemoved;
        public event WindowViewEventHandler WindowViewMadeActive;
        public event WindowViewEventHandler WindowViewMadeInactive;

        protected MainActivityBase MainActivity { get; private set; }

        public WindowsManagerBase(MainActivityBase mainActivity)
        {
            MainActivity = mainActivity;
            windowsList = new Dictionary<string, List<IWindowView>>();
            foreach (var windowType in windowTypes)
            {
                windowsList.Add(windowType, new List<IWindowView>());
            }
        }

        public abstract Task CreateNewWindowAsync(string windowType, string windowId, DesktopAffiliation desktopAffiliation, object input);

        /// <summary>
        /// call back.  Called on window close from the window layout
        /// </summary>
        /// <param name="windowsViewLayout"></param>
        public abstract void RemoveView(IWindowView windowsViewLayout);

        /// <summary>
        /// Calls ReOrientWindow on every window of every type. All with a lambda that always
        /// returns true is used only to visit every element.
        /// </summary>
        public void ReorientWindows()
        {
            foreach (List<IWindowView> viewList in windowsList.Values)
            {
                viewList.All(t =>
                {
                    t.ReOrientWindow();
                    return true;
                });
            }
        }

        /// <summary>
        /// Returns true when the type has no windows, or no window's child has this id. It also
        /// returns true when split desktop with desktop affinity is on and the match sits on
        /// another desktop while the request is not Both. Example: both settings on, a match exists
        /// and the request names a different non-Both affiliation, so the result is true and view
        /// still holds that match. When the list is empty, view stays null.
        /// </summary>
        protected bool ShouldCreateNewInstance(string windowType, string windowId, DesktopAffiliation desktopAffiliation, out IWindowView view)
        {
            var list = windowsList[windowType];
            view = null;
            if (list == null || list.Count == 0)
            {
                return true;
            }

            view = list.Find(t => t.ChildWindow != null && t.ChildWindow.WindowViewId == windowId);
            bool multipleDesktopAffiliations = MainActivity.LauncherSettings.UseDesktopAffinityForNativeWindows && MainActivity.LauncherSettings.SplitDesktopView;
            return view == null || (multipleDesktopAffiliations && view.MyDesktopAffiliation != desktopAffiliation && desktopAffiliation != DesktopAffiliation.Both);
        }

        /// <summary>
        /// Brings the window to the front
        /// </summary>
        /// <param name="windowView"></param>
        public void BringWindowToFront(IWindowView windowView)
        {
            try
            {   
                BaseUtilities.UpdateDynamicViewsVisibility(MainActivity, null, out bool _, false);

                if (ActiveView != null)
                {
                    if (ActiveView != windowView)
                    {   // Minimize the last active one.  So we can ensure only one active
                        ActiveView.BringBack();
                    }
                }

                // The view is made Visible before it is raised, so a minimized (Gone) window comes
                // back. ActiveView is updated before the event fires, so handlers calling
                // IsActiveView already see the new window.
                windowView.Visibility = ViewStates.Visible;
                windowView.BringToFront();
                ActiveView = windowView;
                InvokeWindowViewMadeActive(windowView);
            }
            catch (Exception e)
            {
                Log.Error(TAG, $"BringWindowToFront. Exception: {e}");
            }
        }

        public bool IsActiveView(IWindowView shell)
        {
            return shell == ActiveView;
        }

        /// <summary>
        /// Only Gone counts as minimized, matching what MinimizeView sets; Invisible does not
        /// count.
        /// </summary>
        public bool IsViewMinimized(IWindowView shell)
        {
            return shell.Visibility == ViewStates.Gone;
        }

        /// <summary>
        /// Collects the Visible windows of every type. Windows that are Gone or Invisible are left
        /// out, and the result is a new list, empty if nothing is shown.
        /// </summary>
        private List<IWindowView> GetWindowsWhichAreOpen()
        {
            List<IWindowView> openWindows = new List<IWindowView>();   
            foreach (List<IWindowView> viewList in windowsList.Values)
            {
                viewList.ToList().All(t => {
                    if (t.Visibility == ViewStates.Visible)
                    {
                        openWindows.Add(t);
                    }
                    return true;
                });
            }

            return openWindows;
        }

        private void MinimizeOrCloseAllWindows(bool onlyMinimize, bool disableToggle)
        {
            try
            {
                BaseUtilities.UpdateDynamicViewsVisibility(MainActivity, null, out bool _, false);

                // Closing wins when the setting asks for it or the caller passed onlyMinimize
                // false. Otherwise the toggle runs unless LeaveWindowsMinimizedOnHomeButtonPress
                // is set, in which case every window is minimized.
                bool closeOnHomeButtonPress = MainActivity.LauncherSettings.CloseWindowsOnHomeButtonPress || !onlyMinimize;
                if (!closeOnHomeButtonPress && !MainActivity.LauncherSettings.LeaveWindowsMinimizedOnHomeButtonPress)
                {   // Show the desktop
                    List<IWindowView> windowsWhichAreOpen = GetWindowsWhichAreOpen();
                    if (windowsWhichAreOpen.Count > 0)
                    {
                        // Remembers the active view and the open windows before hiding them, so
                        // the next call can restore them.
                        ActiveWindowBeforeDoubleTap = ActiveView;
                        windowsMinimizedForDesktop = windowsWhichAreOpen;
                        foreach (IWindowView windowView in windowsWhichAreOpen)
                        {
                            // Each child window is told before its shell is minimized; this
                            // assumes ChildWindow is non-null for every open window.
                            windowView.ChildWindow.OnMoveBackOrMinimizeShell();
                            MinimizeView(windowView);
                        }
                    }
                    else if (windowsWhichAreOpen != null && !disableToggle)
                    {
                        foreach (IWindowView windowView in windowsMinimizedForDesktop)
                        {   // No windows open, so restore instead of minimizing.
                            BringWindowToFront(windowView);
                        }
                        if (ActiveWindowBeforeDoubleTap != null)
                        {
                            // Each earlier BringWindowToFront sent the previous active view back.
                            // Raising the remembered window last leaves it on top and active.
                            BringWindowToFront(ActiveWindowBeforeDoubleTap);
                        }
                        ActiveWindowBeforeDoubleTap = null;
                        windowsMinimizedForDesktop = new List<IWindowView>();
                    }
                }
                else
                {   
                    foreach (List<IWindowView> viewList in windowsList.Values)
                    {
                        // Iterates a copy of the list, so the loop still works if closing a window
                        // removes it from its list.
                        viewList.ToList().All(t => {
                            if (closeOnHomeButtonPress)
                            {
                                t.CloseView();
                            }
                            else
                            {
                                t.ChildWindow.OnMoveBackOrMinimizeShell();
                                MinimizeView(t); // Close was overridden.  Use minimize instead.
                            }
                            return true;
                        });
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(TAG, $"MinimizeOrCloseAllWindows. Exception: {e}");
            }
        }

        /// <summary>
        /// With the defaults, repeated calls toggle between hiding and restoring windows, subject
        /// to the settings. With onlyMinimize false, every window is always closed.
        /// </summary>
        public void ShowDesktop(bool onlyMinimize = true, bool disableToggle = false)
        {   
            MinimizeOrCloseAllWindows(onlyMinimize, disableToggle);
        }

        /// <summary>
        /// Hides the view with Gone, raises the inactive event and drops ActiveView if it was this
        /// view. Any exception is logged and not rethrown.
        /// </summary>
        public void MinimizeView(IWindowView windowView)
        {
            try
            {   
                windowView.Visibility = ViewStates.Gone;
                InvokeWindowViewMadeInactive(windowView);

                if (ActiveView == windowView)
                {
                    ActiveView = null;
                }
            }
            catch (Exception e)
            {
                Log.Error(TAG, $"MinimizeView. Exception: {e}");
            }
        }

        /// <summary>
        /// Public so window views can report a new icon font or name to listeners such as a
        /// taskbar.
        /// </summary>
        public void InvokeWindowViewIconUpdated(IWindowView windowView, string iconFont, string name)
        {   
            WindowViewIconUpdated?.Invoke(this, new WindowViewMetadataEventArgs(windowView, iconFont, name));
        }

        protected void InvokeWindowViewAdded(IWindowView windowView)
        {
            WindowViewAdded?.Invoke(this, new WindowViewEventArgs(windowView));
        }

        protected void InvokeWindowViewRemoved(IWindowView windowView)
        {
            WindowViewRemoved?.Invoke(this, new WindowViewEventArgs(windowView));
        }

        protected void InvokeWindowViewMadeActive(IWindowView windowView)
        {
            WindowViewMadeActive?.Invoke(this, new WindowViewEventArgs(windowView));
        }

        protected void InvokeWindowViewMadeInactive(IWindowView windowView)
        {
            WindowViewMadeInactive?.Invoke(this, new WindowViewEventArgs(windowView));
        }

        #region IDisposable Support

        private bool disposedValue = false;

        /// <summary>
        /// Only drops the MainActivity reference; window lists and event subscribers stay in place.
        /// disposedValue makes repeat calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {   // Managed
                    MainActivity = null;
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
