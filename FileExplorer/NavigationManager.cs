using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Com.TalmeRex.Launcher.WinX.FileExplorer
{
    /// <summary>
    /// Browser-style history for one window. Steps after the current index are the forward history.
    /// </summary>
    public class NavigationManager
    {
        /// <summary>
        /// A property that is used to determine
        /// if the user can navigate back from the current folder
        /// inside the active window. Returns false if the user
        /// is in the first navigation step, true if otherwise.
        /// </summary>
        public bool CanMoveBack => currentNavigationStepIndex > 0;

        /// <summary>
        /// A property that is used to determine
        /// if the user can navigate forward from the current folder
        /// inside the active window. Returns false if the user
        /// is in the last navigation step, true if otherwise.
        /// </summary>
        public bool CanMoveForward => currentNavigationStepIndex < navigationChain.Count - 1;

        /// <summary>
        /// This method is used to determine the new folder path
        /// to which the user is navigating backwards to.
        /// </summary>
        /// <returns>An instance of <see cref="NavigationStep" /> if the user
        /// can move back, null if otherwise.</returns>
        public NavigationStep MoveBack()
        {
            if (CanMoveBack)
            {
                // The index is decremented before indexing, so the returned step becomes the new
                // current one.
                currentNavigationStepIndex--;
                return navigationChain[currentNavigationStepIndex];
            }
            return null;
        }

        /// <summary>
        /// This method is used to determine the new folder path
        /// to which the user is navigating forwards to.
        /// </summary>
        /// <returns>An instance of <see cref="NavigationStep" /> if the user
        /// can move forward, null if otherwise.</returns>
        public NavigationStep MoveForward()
        {
            if (CanMoveForward)
            {
                currentNavigationStepIndex++;
                return navigationChain[currentNavigationStepIndex];
            }
            return null;
        }

        /// <summary>
        /// Method that is used to add a navigation step to the <see cref="NavigationManager"/>
        /// that is welded to the active search window.
        /// </summary>
        /// <param name="navigationStep">The navigation step to add</param>
        public void AddNavigationStep(NavigationStep navigationStep)
        {
            // Adding a step after moving back discards the forward history. For example, with A,
            // B, C and the current index at A, adding D leaves A, D.
            if (navigationChain.Count > 0)
            {
                int startIndex = currentNavigationStepIndex + 1;
                int count = navigationChain.Count - startIndex;
                navigationChain.RemoveRange(startIndex, count);
            }
            bool shouldAdd = true;
            // After truncation, the last step is the current one. A step with the same
            // BreadCrumbPath is not added again; the index stays where it was, but the forward
            // history is already gone. navigationStep must not be null once the chain has entries.
            if (navigationChain.Count > 0)
                shouldAdd = navigationChain[navigationChain.Count - 1].BreadCrumbPath != navigationStep.BreadCrumbPath;
            if (shouldAdd)
            {
                navigationChain.Add(navigationStep);
                currentNavigationStepIndex = navigationChain.Count - 1;
            }
        }
        private List<NavigationStep> navigationChain = new List<NavigationStep>();
        /// <summary>
        /// -1 means the chain is empty. In that state both CanMoveBack and CanMoveForward are
        /// false.
        /// </summary>
        private int currentNavigationStepIndex = -1;
    }
}
