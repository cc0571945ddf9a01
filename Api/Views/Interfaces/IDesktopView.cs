/*
 * Contract for the desktop surface that app controls call back into. It reports cell and desktop
 * sizes, navigates between desktops by integer id, takes drag and long-click input, and checks or
 * claims grid space. MovingAppControl is settable shared state that holds the control currently
 * being moved.
 */
using Android.Graphics;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces
{
    public interface IDesktopView
    {
        DesktopAppControl MovingAppControl { get; set; }
        int GetCellWidth();
        int GetCellHeight();
        void GoToDesktop(int desktopId, bool forceNavigate = true);
        void OnLongClick(Point currentLocation);
        void UpdateWhereUserTouchedLast(int rawXTouched);
        bool OnDragEvent(DragEvent e);
        int GetDesktopWidth(bool useDesktopAffinity = true);
        int GetTaskbarThickness();
        int GetDesktopHeight();
        int CountOfApps(int desktopId);
        bool TryUpdateAppDesktopId(DesktopAppControl baseDesktopAppView,
            int oldDesktopId,
            int newDesktopId,
            bool persistToStorage,
            bool incrementDesktopIdIfNeeded);
        void ChangeGridMarksVisibility(bool visible);
        DesktopAffiliation GetDesktopAffiliation(int desktopId);
        bool IsInScrollMode();
        /// <summary>
        /// Besides its bool result, this hands back a second answer through the out flag, so
        /// callers get two decisions from one call and must read both.
        /// </summary>
        bool ValidateSurrpoundingLocationsForEmptySpaceAndSetIt(
            DesktopAppControl desktopAppControl,
            int newGridX,
            int newGridY,
            out bool disposeAppControlAfterMove);

        /// <summary>
        /// This function is used to find an empty space on the Desktop.
        /// </summary>
        bool IsRectangularSpaceAvailable(
            int x,
            int y,
            int spanX,
            int spanY,
            int desktopId,
            IAppUniqueInfo appUniqueInfoToIgnore,
            out DesktopAppControl appView);
    }
}
