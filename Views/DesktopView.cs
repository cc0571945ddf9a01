/*
 * Runs the launcher's paged desktop: a RelativeLayout that hosts a pager of DesktopPageLayout
 * pages, places app, folder and widget controls on a grid of cells on them, and keeps them in step
 * with settings and service events. The constructors only inflate the layout. Initialize must run
 * next, because almost every member reads settings through MainActivity, which only it sets. State
 * is shared through appViewList (every top-level control), viewPages (indexed by desktop id),
 * TotalDesktopCount (whose setter rebuilds the page dots and refreshes the adapter) and the static
 * ActiveDesktopId. The nested DesktopPagerAdapter reads viewPages and TotalDesktopCount straight
 * from this view to feed the pager.
 */
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.ViewPager.Widget;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using System.Threading.Tasks;
using static AndroidX.ViewPager.Widget.ViewPager;
using static Com.TalmeRex.Launcher.WinX.Services.AppServiceBase;
using Orientation = Android.Widget.Orientation;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    /// <summary>
    /// Acts as its own page-change listener: InflateAllApps registers it with the pager, so
    /// OnPageSelected keeps ActiveDesktopId and the dot colours current.
    /// </summary>
    public class DesktopView : RelativeLayout, IDesktopView, IOnPageChangeListener
    {
        #region Fields

        /// <summary>
        /// Null until ChangeGridMarksVisibility first draws the marks. ClearMarksViewList sets it
        /// back to null, so the next request redraws them with the current paddings and cell sizes.
        /// </summary>
        private List<CustomFontTextView> gridMarksViewList;
        private static readonly string TAG = $"TalmeRexWinX_{nameof(DesktopView)}";
        /// <summary>
        /// Backing field only; assign through TotalDesktopCount so the dots and the adapter are
        /// updated too.
        /// </summary>
        private int totalDesktopCount;
        /// <summary>
        /// Read once in Initialize. When true, two adjacent desktops count as shown together, which
        /// changes GoToDesktop, GetVisibleDesktops and FindDesktopToAddNewAppTo.
        /// </summary>
        private bool splitDesktopView;
        /// <summary>
        /// Holds the controls placed directly on a desktop across all pages. A control that is
        /// dropped into a folder is taken out of it. Grid occupancy checks and settings changes
        /// read only this list.
        /// </summary>
        private List<DesktopAppControl> appViewList;
        /// <summary>
        /// lastHeight and lastWidth hold the size last acted on by a non-forced
        /// CheckAppsRotationCallback. Both start at 0.
        /// </summary>
        private int lastHeight = 0;
        private int lastWidth = 0;
        /// <summary>
        /// Stamped on every pager scroll-state change; IsInScrollMode measures from it.
        /// </summary>
        private DateTime pageScrollTime;

        private LauncherViewPager viewPager;
        private bool isDisposed;

        private LinearLayout pagerDotIndicatorLayout;
        private List<ImageView> dotsIndicatorsList;
        private DesktopPagerAdapter pagerAdapter;
        /// <summary>
        /// The index is the desktop id and matches each page's PageIndex. GetOrCreatePage only
        /// appends to it. Trimming empty desktops lowers TotalDesktopCount but leaves the page
        /// objects here, and the adapter hides them through Count.
        /// </summary>
        private List<DesktopPageLayout> viewPages;
        /// <summary>
        /// Number of desktops laid side by side. It divides the widths and sets each page's share
        /// of the pager. Stays 1 until Initialize reads the setting.
        /// </summary>
        private int desktopCountsOnTheScreen = 1;
        /// <summary>
        /// handler runs RecurringCallback. checkAppsRotationHandler delays orientation checks; it
        /// gets a new runnable on each CheckAppsRotation call.
        /// </summary>
        private WeakHandler handler;
        private WeakHandler checkAppsRotationHandler;
        private DefaultLauncherManager defaultLauncherManager;

        #endregion

        #region Properties

        private MainActivity MainActivity { get; set; }
        /// <summary>
        /// Static, so it is shared by every instance. Initialize resets it to 0 and OnPageSelected
        /// sets it to the selected page index.
        /// </summary>
        public static int ActiveDesktopId { get; private set; }
        /// <summary>
        /// Tells which half of a split screen saw the last touch or drag. It decides where new apps
        /// land and which side a Personalize window opens on.
        /// </summary>
        public bool WasLeftDesktopTouchedLast { get; private set; }
        public DesktopAppControl MovingAppControl { get; set; }
        /// <summary>
        /// Set by the first RecurringCallback run and cleared when the activity stops. It keeps
        /// Initialize and ActivityStarted from starting a second chain of callbacks.
        /// </summary>
        public bool RecurringCallbackRunning { get; private set; }

        /// <summary>
        /// The setter has side effects in a fixed order: the dot views are reconciled first, then
        /// the adapter is told its Count changed. For example, with 2 desktops, GetOrCreatePage(3)
        /// sets the count to 4, adds two dots and lets the pager show four pages.
        /// </summary>
        private int TotalDesktopCount
        {
            get
            {
                return totalDesktopCount;
            }
            set
            {
                totalDesktopCount = value;
                PopulatePagerDocIndicators();
                pagerAdapter?.NotifyDataSetChanged();
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Every public constructor inflates the layout and creates the empty page list. No
        /// settings are read here because MainActivity is not yet set.
        /// </summary>
        public DesktopView(Context context) : base(context)
        {
            DrawViews(context);
        }

        public DesktopView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public DesktopView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        /// <summary>
        /// Used when wrapping an existing Java object. It inflates nothing and leaves viewPages
        /// unset.
        /// </summary>
        protected DesktopView(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The order matters. MainActivity must be set first because everything reads it, and
        /// RegisterOrUnregisterEvents does nothing while it is null. The handler must exist before
        /// RecurringCallback, which returns at once without it. InflateAllApps runs last, once the
        /// settings and events are in place. If Context is not a MainActivity the cast throws, and
        /// the error is only logged.
        /// </summary>
        public void Initialize()
        {
            try
            {
                MainActivity = (MainActivity)Context;
                Log.Info(TAG, "Inside Initialize");
                ActiveDesktopId = 0;
                splitDesktopView = MainActivity.LauncherSettings.SplitDesktopView;
                desktopCountsOnTheScreen = MainActivity.LauncherSettings.DesktopCountsOnTheScreen;
                RegisterOrUnregisterEvents(true);
                // Read before DoThingsOnStartupOfApp runs, so the background decision below uses
                // the value as it stood on entry.
                bool askedQuestionAboutLauncherChange = MainActivity.LocalStorageService.AskedQuestionAboutLauncherChange;

                DoThingsOnStartupOfApp();

                handler = new WeakHandler(() => RecurringCallback());
                // Starts with no runnable; CheckAppsRotation installs one each time it posts.
                checkAppsRotationHandler = new WeakHandler(null);

                if (!RecurringCallbackRunning)
                {
                    RecurringCallback();
                }

                // The background is applied now only if the question was never asked or the
                // background is a solid colour; otherwise the current background is left alone.
                // The task is not awaited.
                if (!askedQuestionAboutLauncherChange ||
                    MainActivity.LauncherSettings.DesktopBackgroundType == DesktopBackgroundType.SolidColor)
                {
                    SetDesktopBackgroundAsync();
                }

                InflateAllApps();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(Initialize)}. {nameof(Exception)}: {ex}");
            }
        }

        /// <summary>
        /// Gives the width of one desktop. Padding is removed from the whole width first, then the
        /// result is split between the visible desktops, then a right-side taskbar is removed from
        /// that share. Example: Width 2000, padding 40, two desktops: 1960 / 2 = 980; a
        /// sticky-right taskbar of 60 leaves 920. Integer division drops any remainder.
        /// </summary>
        public int GetDesktopWidth(bool useDesktopAffinity = true)
        {
            //If taskbar position is right, then the desktop width is reduced by the taskbar thickness
            int desktopWidth = (Width - BaseUtilities.LeftDesktopPadding) / (useDesktopAffinity ? desktopCountsOnTheScreen : 1);
            if(MainActivity.LauncherSettings.CurrentTaskbarPosition == TaskbarPosition.StickyRight)
            {
                desktopWidth -= GetTaskbarThickness();
            }
            return desktopWidth;
        }

        /// <summary>
        /// With several desktops on screen, the hinge is taken out before splitting. Example: Width
        /// 2000, HingeWidth 40, two desktops gives 980. DrawGridMarks uses this to offset each
        /// desktop's marks.
        /// </summary>
        public int GetRealDesktopWidth(bool useDesktopAffinity = true)
        {
            if(useDesktopAffinity && desktopCountsOnTheScreen > 1)
            {
                //Here since hinge width is dynamic value we do not subtract top and left padding
                return (Width - MainActivity.LauncherSettings.HingeWidth) / desktopCountsOnTheScreen;
            }
            return Width;
        }

        /// <summary>
        /// Example: Height 1200, top padding 100 and a 48-pixel bottom taskbar gives 1052. A
        /// taskbar on any other edge removes nothing here.
        /// </summary>
        public int GetDesktopHeight()
        {
            //Since taskbar height changes with padding removal, we can't just directly rely on taskbar thickness for the height
            int taskBarThickness = MainActivity.LauncherSettings.CurrentTaskbarPosition == TaskbarPosition.StickyBottom ?
                GetTaskbarThickness() : 0;
            return Height - BaseUtilities.TopDesktopPadding - taskBarThickness;
        }

        /// <summary>
        /// Returns 0 unless the taskbar sticks to the top, and also 0 when the taskbar is hidden,
        /// because GetTaskbarThickness returns 0 then. ChangeOrientationOfAllApps adds this into
        /// TopDesktopPadding.
        /// </summary>
        private int GetTopOffsetIncludingTaskbar()
        {
            if(MainActivity.LauncherSettings.CurrentTaskbarPosition != TaskbarPosition.StickyTop)
            {
                return 0;
            }
            return GetTaskbarThickness();
        }

        /// <summary>
        /// Same rule for the left edge; it feeds LeftDesktopPadding.
        /// </summary>
        private int GetLeftOffsetIncludingTaskbar()
        {
            if (MainActivity.LauncherSettings.CurrentTaskbarPosition != TaskbarPosition.StickyLeft)
            {
                return 0;
            }
            return GetTaskbarThickness();
        }

        /// <summary>
        /// A hidden taskbar adds 0 to every width, height, offset and margin computed from it.
        /// </summary>
        public int GetTaskbarThickness()
        {
            if (!MainActivity.LauncherSettings.HideTaskBar)
            {
                return MainActivity.LauncherSettings.TaskbarThickness;
            }
            return 0;
        }

        /// <summary>
        /// Example: a desktop width of 920 with 5 columns gives cells of 184. CellsCountX must be
        /// positive; zero raises DivideByZeroException.
        /// </summary>
        public int GetCellWidth()
        {
            return GetDesktopWidth() / MainActivity.LauncherSettings.CellsCountX;
        }

        public int GetCellHeight()
        {
            //Correct Height
            return GetDesktopHeight() / MainActivity.LauncherSettings.CellsCountY;
        }

        /// <summary>
        /// Shows or hides the marks of the grid points where an application could be placed,
        /// drawing the marks first if needed
        /// </summary>
        /// <param name="visible">True to show the marks, false to hide them</param>
        public void ChangeGridMarksVisibility(bool visible)
        {
            // The marks are built once and then reused by later calls until ClearMarksViewList
            // discards them.
            if (gridMarksViewList == null)
            {
                gridMarksViewList = DrawGridMarks();
            }
            if (gridMarksViewList != null)
            {
                foreach (var customFontTextView in gridMarksViewList)
                {
                    customFontTextView.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Unless forced, a request is dropped when the target is already shown. Split example: 4
        /// desktops with active 3 on the right side show 2 and 3. A target of 2 gives 2&gt;3 false
        /// and 3&lt;3 false, so no move; a target of 1 gives 2&lt;3, so the pager moves. On the
        /// left side with active 0, a target of 1 gives 0&gt;0 and 1&lt;0, both false, so it stays.
        /// The pager scrolls smoothly in all cases.
        /// </summary>
        public void GoToDesktop(int desktopId, bool forceNavigate = false)
        {
            bool gotoDesktop = true;
            if (!forceNavigate)
            {
                //Do a soft check and not goto desktop if it is regular nav and we are already navigating to it
                if (ActiveDesktopId == desktopId)
                {
                    gotoDesktop = false;
                }
                //Do a soft check and not goto desktop if it is regular nav and we are already navigating to it
                else if (splitDesktopView)
                {
                    if (IsActiveDesktopOnRightSide())
                    {
                        gotoDesktop = desktopId > ActiveDesktopId || desktopId + 1 < ActiveDesktopId;
                    }
                    else
                    {
                        gotoDesktop = desktopId - 1 > ActiveDesktopId || desktopId < ActiveDesktopId;
                    }
                }
            }

            if (gotoDesktop)
            {
                viewPager.SetCurrentItem(desktopId, true);
            }
        }

        /// <summary>
        /// Find out if the rectangle supplied is free of apps on the Desktop
        /// </summary>
        /// <param name="x">X-Coordinate in grid</param>
        /// <param name="y">Y-Coordinate in grid</param>
        /// <param name="desktopId">Desktop to validate against</param>
        /// <returns>True if no app takes the rectangle at x,y and it fits inside the desktop. False otherwise; appUniqueInfoToIgnore specifies what app to skip in search</returns>
        public bool IsRectangularSpaceAvailable(int x, int y, int spanX, int spanY, int desktopId, IAppUniqueInfo appUniqueInfoToIgnore, out DesktopAppControl appView)
        {
            //See if we could find rectangle inside desktop
            appView = appViewList.FirstOrDefault(t => IsCellTakenByApp(t, x, y, spanX, spanY, desktopId, appUniqueInfoToIgnore));

            if (appView == null)
            {
                return IsAppToMoveInsideDesktop(x, y, spanX, spanY);
            }

            return false;
        }

        /// <summary>
        /// Goes around the desktop in rectangles to find empty space for this app given its span info
        /// </summary>
        /// <param name="app">App to validate</param>
        /// <returns>True if space is available, false otherwise</returns>
        private bool ValidateFreeGridSpaceForGivenApp(DesktopApp app, bool incrementDesktopIfNeeded = true)
        {
            // Only widgets use their span; every other type takes one cell, even if its stored
            // span is 0.
            int spanX = app.AppType == AppType.Widget ? app.SpanX : 1;
            int spanY = app.AppType == AppType.Widget ? app.SpanY : 1;
            // The stored position is kept if it is free. Only otherwise does the scan below run,
            // and that scan changes the app's GridX, GridY and DesktopId.
            if (IsRectangularSpaceAvailable(app.GridX, app.GridY, spanX, spanY, app.DesktopId, app, out _))
            {
                return true;
            }

            int maxCellsCountX = MainActivity.LauncherSettings.CellsCountX;
            int maxCellsCountY = MainActivity.LauncherSettings.CellsCountY;
            int desktopIdToTest = app.DesktopId;

            // Scans each desktop row by row from (0,0), then moves on to the next desktop id. A
            // 2x2 widget whose desktop 0 is full ends up at (0,0) on desktop 1. Ids past the last
            // page are allowed, because callers create the page afterwards through
            // GetOrCreatePage. With incrementDesktopIfNeeded false, only the app's own desktop is
            // searched.
            while (true)
            {
                for (int cellY = 0; cellY < maxCellsCountY; cellY++)
                {
                    for (int cellX = 0; cellX < maxCellsCountX; cellX++)
                    {
                        if (IsRectangularSpaceAvailable(cellX, cellY, spanX, spanY, desktopIdToTest, app, out _))
                        {
                            app.GridX = cellX;
                            app.GridY = cellY;
                            app.DesktopId = desktopIdToTest;
                            return true;
                        }
                    }
                }

                //We did not find any place on the given desktop
                if (!incrementDesktopIfNeeded)
                {
                    break;
                }

                desktopIdToTest++;
            }

            return false;
        }

        /// <summary>
        /// Controls on another desktop and controls inside a folder (ParentId set) never occupy
        /// cells. The control being moved is skipped by package name, and also by name unless the
        /// ignored name is empty, in which case every control of that package is skipped.
        /// </summary>
        private bool IsCellTakenByApp(DesktopAppControl existingApp, int cellX, int cellY, int spanX, int spanY, int desktopId, IAppUniqueInfo appUniqueInfoToIgnore)
        {
            if (desktopId != existingApp.DesktopId || !string.IsNullOrEmpty(existingApp.ParentId))
            {
                return false;
            }
            else if(existingApp.PackageName == appUniqueInfoToIgnore.PackageName && (string.IsNullOrEmpty(appUniqueInfoToIgnore.Name) || existingApp.Name == appUniqueInfoToIgnore.Name))
            {
                //We are ignoring this package to find out if there is any other available spot
                return false;
            }

            int maxCellsCountX = MainActivity.LauncherSettings.CellsCountX;
            int maxCellsCountY = MainActivity.LauncherSettings.CellsCountY;

            // A span of 0 counts as 1, so even a widget with no stored span tests its own cell.
            spanX = Math.Max(1, spanX);
            spanY = Math.Max(1, spanY);
            // Any cell of the candidate rectangle past the grid edge counts as taken. Example: an
            // existing widget at (1,1) with span 2x2 covers x 1–2 and y 1–2. A candidate at (2,0)
            // with span 1x2 is clear at (2,0) but hits at (2,1), so it returns true.
            for (int x = cellX; x < cellX + spanX; x++)
            {
                //We have already overflown X, need to go to next desktop
                if (x >= maxCellsCountX)
                {
                    return true;
                }

                for (int y = cellY; y < cellY + spanY; y++)
                {
                    //We have already overflown Y, need to go to next desktop
                    if (y >= maxCellsCountY)
                    {
                        return true;
                    }

                    int existingAppSpanX = existingApp.AppType == AppType.Widget ? existingApp.SpanX : 1;
                    int existingAppSpanY = existingApp.AppType == AppType.Widget ? existingApp.SpanY : 1;
                    if (existingApp.GridX <= x && existingApp.GridX + existingAppSpanX > x && existingApp.GridY <= y && existingApp.GridY + existingAppSpanY > y &&
                        existingApp.DesktopId == desktopId)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A pure bounds check. Example: with 4 columns, x 3 and span 2 give 5 &gt; 4, so false.
        /// </summary>
        private bool IsAppToMoveInsideDesktop(int x, int y, int spanX, int spanY)
        {
            spanX = Math.Max(1, spanX);
            spanY = Math.Max(1, spanY);
            int maxCellsCountX = MainActivity.LauncherSettings.CellsCountX;
            int maxCellsCountY = MainActivity.LauncherSettings.CellsCountY;

            if (x + spanX > maxCellsCountX || y + spanY > maxCellsCountY)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// X, Y here are staring coordinates of the point we were shooting at,
        /// but it is perfectly fine to put an app 3x3 centered at that point in most circumstances
        /// Unless we are not near an edge, or have a big size
        /// </summary>
        public bool ValidateSurrpoundingLocationsForEmptySpaceAndSetIt(DesktopAppControl desktopAppControl, int newGridX, int newGridY, out bool disposeAppControlAfterMove)
        {
            disposeAppControlAfterMove = false;
            if (!BaseUtilities.IsAppLayoutFrozen(MainActivity))
            {
                //Loop around and see if you can find any cell into which we can put this app on the specified desktop with given span
                int spanX = desktopAppControl.AppType == AppType.Widget ? desktopAppControl.SpanX : 1;
                int spanY = desktopAppControl.AppType == AppType.Widget ? desktopAppControl.SpanY : 1;
                var surroundingAdjacentList = GetSurrondingPoints(newGridX, newGridY);

                // Cleared after the first candidate, so a folder is only accepted when it occupies
                // the first point tried, which is the target cell whenever that cell lies inside
                // the grid.
                bool validateFolder = true;
                foreach (Point neighborPoint in surroundingAdjacentList)
                {
                    if (IsRectangularSpaceAvailable(neighborPoint.X, neighborPoint.Y, spanX, spanY, desktopAppControl.DesktopId, desktopAppControl, out DesktopAppControl folderView))
                    {
                        desktopAppControl.GridX = neighborPoint.X;
                        desktopAppControl.GridY = neighborPoint.Y;

                        //We found a spot
                        return true;
                    }
                    else if (validateFolder && folderView != null &&
                        folderView.AppType == AppType.Folder && BaseConstants.AppTypesWhichCanGoInAFolder.Contains(desktopAppControl.AppType))
                    {
                        //this app is being put into a folder
                        desktopAppControl.GridX = neighborPoint.X;
                        desktopAppControl.GridY = neighborPoint.Y;
                        viewPages[desktopAppControl.DesktopId].RemoveView(desktopAppControl);
                        desktopAppControl.ParentId = folderView.PackageName;

                        //This view is going to move into a folder, remove from the front view to save memory. Mark this for now
                        // to dispose. We can not dispose here as it is part of SelectedView and cannot dispose it right now
                        appViewList.RemoveAll(t => t.PackageName == desktopAppControl.PackageName && (string.IsNullOrEmpty(desktopAppControl.Name) || t.Name == desktopAppControl.Name));
                        disposeAppControlAfterMove = true;
                        return true;
                    }

                    validateFolder = false;
                }
            }

            //We are unable to find any free spot
            desktopAppControl.GridX = desktopAppControl.GridX;
            desktopAppControl.GridY = desktopAppControl.GridY;
            return false;
        }

        /// <summary>
        /// The order is the centre, then the left column top to bottom, the cell above, the right
        /// column top to bottom and the cell below. At (0,0) on a 4x4 grid this yields (0,0),
        /// (1,0), (1,1), (0,1).
        /// </summary>
        private List<Point> GetSurrondingPoints(int x, int y)
        {
            var adjacenyList = new List<Point>();
            ValidatePointAndAddToList(adjacenyList, x, y);
            ValidatePointAndAddToList(adjacenyList, x - 1, y - 1);
            ValidatePointAndAddToList(adjacenyList, x - 1, y);
            ValidatePointAndAddToList(adjacenyList, x - 1, y + 1);
            ValidatePointAndAddToList(adjacenyList, x, y - 1);
            ValidatePointAndAddToList(adjacenyList, x + 1, y - 1);
            ValidatePointAndAddToList(adjacenyList, x + 1, y);
            ValidatePointAndAddToList(adjacenyList, x + 1, y + 1);
            ValidatePointAndAddToList(adjacenyList, x, y + 1);
            return adjacenyList;
        }

        /// <summary>
        /// Drops any point outside 0..CellsCountX-1 and 0..CellsCountY-1.
        /// </summary>
        private void ValidatePointAndAddToList(List<Point> adjacenyList, int neighBorX, int neighBorY)
        {
            int MaxCellsCountX = MainActivity.LauncherSettings.CellsCountX;
            int MaxCellsCountY = MainActivity.LauncherSettings.CellsCountY;
            if (neighBorX >= 0 && neighBorX < MaxCellsCountX && neighBorY >= 0 && neighBorY < MaxCellsCountY)
            {
                adjacenyList.Add(new Point(neighBorX, neighBorY));
            }
        }

        /// <summary>
        /// Places new views dots view on the screen via computation
        /// </summary>
        private List<CustomFontTextView> DrawGridMarks()
        {
            List<CustomFontTextView> customFontTextViewList = new List<CustomFontTextView>();
            try
            {
                Color fontColor = MainActivity.LauncherSettings.DarkAppLabels ? Color.Black : Color.White;
                int maxColumnCount = MainActivity.LauncherSettings.CellsCountX;
                int maxRowCount = MainActivity.LauncherSettings.CellsCountY;
                int cellWidth = GetCellWidth();
                int cellHeight = GetCellHeight();
                string iconPlusString = MainActivity.GetString(Resource.String.icon_plus);
                for (int j = 0; j < desktopCountsOnTheScreen; j++)
                {
                    for (int i = 0; i < maxColumnCount; i++)
                    {
                        for (int k = 0; k < maxRowCount; k++)
                        {
                            var textView = new CustomFontTextView2(MainActivity) { Text = iconPlusString };
                            textView.SetTextColor(fontColor);

                            int marginX = j * (GetRealDesktopWidth() + MainActivity.LauncherSettings.HingeWidth / 2) + i * cellWidth +
                                BaseUtilities.LeftDesktopPadding;
                            textView.SetX(marginX);
                            textView.SetY(k * cellHeight + BaseUtilities.TopDesktopPadding);
                            AddView(textView);
                            // The layout parameters are read after AddView, because the parent
                            // gives the view its default RelativeLayout parameters only when the
                            // view is added.
                            RelativeLayout.LayoutParams relativeLayoutParams = (RelativeLayout.LayoutParams)textView.LayoutParameters;
                            relativeLayoutParams.AddRule(LayoutRules.AlignParentLeft);
                            relativeLayoutParams.AddRule(LayoutRules.AlignParentTop);

                            customFontTextViewList.Add(textView);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(DrawGridMarks)}. {nameof(Exception)}: {ex}");
            }

            return customFontTextViewList;
        }

        /// <summary>
        /// Counts only controls placed directly on the desktop; apps inside folders are not in
        /// appViewList.
        /// </summary>
        public int CountOfApps(int desktopId)
        {
            return appViewList.Count(t => t.DesktopId == desktopId);
        }

        #endregion
        #region Events

        #region OnScrollChange

        /// <summary>
        /// Every state change, including drag start, settle and idle, refreshes the stamp.
        /// </summary>
        public void OnPageScrollStateChanged(int state)
        {
            pageScrollTime = DateTime.Now;
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        /// <summary>
        /// Passes the last scroll-state stamp and an 800 ms threshold to
        /// BaseUtilities.IsTimeWithinThreshold.
        /// </summary>
        public bool IsInScrollMode()
        {
            return BaseUtilities.IsTimeWithinThreshold(pageScrollTime, 800, false);
        }

        /// <summary>
        /// The selected position becomes the active desktop, which all the split-screen side checks
        /// depend on.
        /// </summary>
        public void OnPageSelected(int position)
        {
            ActiveDesktopId = position;
            
            UpdateDotIndicatorsColors();
        }

        #endregion

        /// <summary>
        /// Adds an invisible zero-content view at the touch point to serve as the popup's anchor.
        /// The view is removed in finally whether or not the menu was built, and any error from
        /// that removal is swallowed.
        /// </summary>
        public void OnLongClick(Point currentLocation)
        {
            //Add a temp layout on which we will do popup tricks, to scale the popup sizes
            View containerView = new View(MainActivity) { Visibility = ViewStates.Invisible };
            try
            {
                AddView(containerView);
                RelativeLayout.LayoutParams relativeLayoutParams = (RelativeLayout.LayoutParams)containerView.LayoutParameters;
                relativeLayoutParams.AddRule(LayoutRules.AlignParentLeft);
                relativeLayoutParams.AddRule(LayoutRules.AlignParentTop);
                containerView.SetX(currentLocation.X);
                containerView.SetY(currentLocation.Y);

                IconizedMenu iconizedMenu = new IconizedMenu(MainActivity, containerView);
                iconizedMenu.SetMenuItemClickedEventHandler(delegate (object sender, EventArgs e)
                {
                    PopupMenuItemControl popupMenuItemControl = (PopupMenuItemControl)sender;
                    MainActivity mainActivity = (MainActivity)Context;
                    switch (popupMenuItemControl.ItemId)
                    {
                        case Resource.Id.menu_item_personalize:
                            //Add new personalize window for desktop applications context menu to create new personalize window
                            mainActivity.WindowsManagerBase.CreateNewWindowAsync("Personalize", "Personalize",
                                WasLeftDesktopTouchedLast ? DesktopAffiliation.Left : DesktopAffiliation.Right, null);
                            break;
                        case Resource.Id.menu_item_widgets:
                            MainActivity.WindowsTaskBar.SelectWidget();
                            break;
                        case Resource.Id.menu_item_add_shortcut:
                            MainActivity.AppService.AddShortcut();
                            break;
                        case Resource.Id.menu_item_create_folder:
                            MainActivity.AppService.CreateNewFolder();
                            break;
                        case Resource.Id.menu_item_paste_desktop_app:
                            MainActivity.LauncherClipboardService.ExecuteDesktopAppPasteAsync(string.Empty, StorageMediaType.All, default, false, false, null);
                            break;
                        case Resource.Id.menu_item_hide_taskbar:
                            MainActivity.LauncherSettings.UpdateHideTaskBarSetting(true);
                            BaseUtilities.ShowToast(MainActivity, Resource.String.hotkey_hide_taskbar);
                            break;
                        case Resource.Id.menu_item_show_taskbar:
                            MainActivity.LauncherSettings.UpdateHideTaskBarSetting(false);
                            break;
                    }
                });
                iconizedMenu.Inflate(Resource.Menu.desktop_contextual_menu);
                // Only one of the hide and show taskbar items stays visible, chosen by the current
                // setting.
                if (MainActivity.LauncherSettings.HideTaskBar)
                {
                    iconizedMenu.HideMenuItem(Resource.Id.menu_item_hide_taskbar);
                }
                else
                {
                    iconizedMenu.HideMenuItem(Resource.Id.menu_item_show_taskbar);
                }

                // Paste stays only when the clipboard holds data the service accepts; shortcut and
                // widget items need their picker intents to exist on the device.
                if (!MainActivity.LauncherClipboardService.IsDataWorthyOfPastingInsideDesktopFolder())
                {
                    iconizedMenu.HideMenuItem(Resource.Id.menu_item_paste_desktop_app);
                }

                if (!MainActivity.PermissionsManager.DoesPickShortcutIntentExistOnDevice())
                {
                    iconizedMenu.HideMenuItem(Resource.Id.menu_item_add_shortcut);
                }

                if (!MainActivity.PermissionsManager.DoesPickWidgetIntentExistOnDevice())
                {
                    iconizedMenu.HideMenuItem(Resource.Id.menu_item_widgets);
                }
                iconizedMenu.Show();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(DesktopView)}.{nameof(OnLongClick)}. {nameof(Exception)}: {ex}");
            }
            finally
            {
                try
                {
                    RemoveView(containerView);
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Teardown order: the handlers go first so no delayed callback runs midway. Events are
        /// unsubscribed while MainActivity is still set, because RegisterOrUnregisterEvents does
        /// nothing without it. MainActivity is cleared last. isDisposed is set even when disposing
        /// is false, and DispatchDraw and the delayed callbacks check it.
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

                checkAppsRotationHandler?.Dispose();
                checkAppsRotationHandler = null;

                RegisterOrUnregisterEvents(false);

                viewPager?.DisposeAndRemoveChildren();

                if (viewPager != null)
                {
                    //otherwise viewpager tries to display invalid data on its pagers and throws the exception
                    viewPager.Adapter = null;
                }

                viewPager?.Dispose();

                pagerAdapter?.Dispose();

                DisposeGridMarksViewList();

                DisposeDesktopAppControls();

                DisposeDotsIndicatorList();

                defaultLauncherManager?.Dispose();
                defaultLauncherManager = null;

                MainActivity = null;

                Log.Debug(TAG, "Disposed");
            }

            isDisposed = true;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Disposes every control, then drops the list entirely.
        /// </summary>
        private void DisposeDesktopAppControls()
        {
            if (appViewList != null)
            {
                foreach (var customFontTextView in appViewList)
                {
                    customFontTextView.Dispose();
                }

                appViewList?.Clear();
                appViewList = null;
            }
        }

        /// <summary>
        /// Disposes the mark views and empties the list but keeps the list object.
        /// </summary>
        private void DisposeGridMarksViewList()
        {
            if (gridMarksViewList != null)
            {
                foreach (var customFontTextView in gridMarksViewList)
                {
                    customFontTextView.Dispose();
                }

                gridMarksViewList.Clear();
            }
        }

        /// <summary>
        /// Also detaches the dot views from the indicator layout so it holds no disposed views.
        /// </summary>
        private void DisposeDotsIndicatorList()
        {
            if (dotsIndicatorsList != null)
            {
                foreach (var customFontTextView in dotsIndicatorsList)
                {
                    customFontTextView.Dispose();
                }

                dotsIndicatorsList.Clear();
                pagerDotIndicatorLayout.RemoveAllViews();
            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// The asynchronous calls here are started and not awaited. Any exception is logged so
        /// Initialize still goes on to inflate the apps.
        /// </summary>
        private void DoThingsOnStartupOfApp()
        {
            try
            {
                LauncherSettings launcherSettings = MainActivity.LauncherSettings;
                defaultLauncherManager = new DefaultLauncherManager(MainActivity);
                defaultLauncherManager.MakeThisLauncherDefault();
                MainActivity.GooglePlayCoreService.CheckIfLauncherRequiresUpdateAsync();

                launcherSettings.UpdateColorSchemeChangedBeforeRestartSetting(false);
                // The theme is taken from the wallpaper only for image backgrounds with
                // TakeWallpaperTheme on.
                if (launcherSettings.DesktopBackgroundType != DesktopBackgroundType.SolidColor && launcherSettings.TakeWallpaperTheme)
                {
                    MainActivity.WinXWallpaperService.SetThemeColorAsPrimaryColorOfWallpaperAsync();
                }

                //Show Google in-app review if criteria is met
                MainActivity.GooglePlayCoreService.LaunchReview();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(DoThingsOnStartupOfApp)}. {nameof(Exception)}: {ex}");
            }
        }

        /// <summary>
        /// The dot layout must be found before GetOrCreatePage, since the TotalDesktopCount setter
        /// adds dots to it, and appViewList must exist before any app is inflated. Apps come in
        /// descending desktop id, so the first one creates every page up to the highest id. Apps
        /// inside folders are skipped here.
        /// </summary>
        private void InflateAllApps()
        {
            //Look for any children
            viewPager = FindViewById<LauncherViewPager>(Resource.Id.desktopViewPager);
            viewPager.Initialize(MainActivity, this);

            pagerDotIndicatorLayout = FindViewById<LinearLayout>(Resource.Id.pagerDotIndicatorLayout);
            SetpagerDotIndicatorMargins();

            viewPager.AddOnPageChangeListener(this);
            pagerAdapter = new DesktopPagerAdapter();
            viewPager.Adapter = pagerAdapter;

            appViewList = new List<DesktopAppControl>();

            var appList = MainActivity.AppService.GetDesktopApps().OrderByDescending(t => t.DesktopId);
            // Makes sure there are as many pages as visible slots even with no apps. With two
            // slots, pages 0 and 1 exist from the start.
            GetOrCreatePage(desktopCountsOnTheScreen - 1);

            foreach (DesktopApp desktopApp in appList)
            {
                if (string.IsNullOrEmpty(desktopApp.ParentId))
                {
                    InflateNewDesktopApp(desktopApp, false);
                }
            }

            // Each inflation also navigates to its app's desktop, so this forced move sets the
            // start desktop after all apps are placed.
            GoToDesktop(MainActivity.LauncherSettings.DefaultDesktop, true);
        }

        /// <summary>
        /// Adds or removes the same set of handlers. Nothing happens while MainActivity is null,
        /// and exceptions are swallowed, which can leave a subscription half done.
        /// </summary>
        private void RegisterOrUnregisterEvents(bool register)
        {
            try
            {
                if (MainActivity != null)
                {
                    if (register)
                    {
                        MainActivity.ActivityStarted += MainActivity_ActivityStarted;
                        MainActivity.ActivityStopped += MainActivity_ActivityStopped;
                        MainActivity.AppService.DesktopAppsAddedAsync += OnDesktopAppsAddedAsync;
                        MainActivity.AppService.DesktopAppChangedAsync += AppService_DesktopAppChangedAsync;
                        MainActivity.NotificationDataList.NotificationDataChangedAsync += NotificationDataList_NotificationDataChangedAsync;
                        MainActivity.AppService.RequestToHighlightDesktopApp += AppService_RequestToHighlightDesktopApp;
                        MainActivity.AppService.AppUninstalledBackgroundThread += AppService_AppUninstalled;
                        MainActivity.AppService.FolderSecurityChanged += AppService_FolderSecurityChanged;
                        MainActivity.AppService.DesktopAppsRemovedAsync += OnDesktopAppsRemovedAsync;
                        MainActivity.LauncherSettings.DesktopBackgroundChanged += OnDesktopBackgroundChanged;
                        MainActivity.LauncherSettings.HideTaskBarSettingChanged += OnHideTaskBarSettingChanged;
                        MainActivity.LauncherSettings.CellsCountChanged += LauncherSettings_CellsCountChanged;
                        MainActivity.LauncherSettings.DesktopAppSizeChanged += LauncherSettings_DesktopAppSizeChanged;
                        MainActivity.LauncherSettings.HidePageMarkerSettingChanged += LauncherSettings_HidePageMarkerSettingChanged;
                        MainActivity.LauncherSettings.DesktopAppLabelSizeChanged += LauncherSettings_DesktopAppLabelSizeChanged;
                        MainActivity.LauncherSettings.KeepLabelAlwaysBelowIconSettingChanged += LauncherSettings_KeepLabelAlwaysBelowIconSettingChanged;
                        MainActivity.LauncherSettings.HideDesktopAppsLabelSettingChanged += LauncherSettings_HideDesktopAppsLabelSettingChanged;
                        MainActivity.LauncherSettings.HideDesktopFoldersLabelSettingChanged += LauncherSettings_HideDesktopFoldersLabelSettingChanged;
                        MainActivity.LauncherSettings.DarkAppLabelsSettingChanged += LauncherSettings_DarkAppLabelsSettingChanged;
                        MainActivity.LauncherSettings.ScreenInitialMarginChanged += LauncherSettings_ScreenInitialMarginChanged;
                        MainActivity.LauncherSettings.CurrentTaskbarPositionChanged += LauncherSettings_CurrentTaskbarPositionChanged;
                        MainActivity.DoubleClickOnHomeButton += MainActivity_DoubleClickOnHomeButton;
                        MainActivity.KeyboardService.DesktopLeftShiftRequested += KeyboardService_DesktopLeftShiftRequested;
                        MainActivity.KeyboardService.DesktopRightShiftRequested += KeyboardService_DesktopRightShiftRequested;
                        MainActivity.RecycleBinMappingData.RecycleBinFillStateChanged += RecycleBinMappingData_RecycleBinFillStateChanged;
                    }
                    else
                    {
                        MainActivity.ActivityStarted -= MainActivity_ActivityStarted;
                        MainActivity.ActivityStopped -= MainActivity_ActivityStopped;
                        MainActivity.AppService.DesktopAppsAddedAsync -= OnDesktopAppsAddedAsync;
                        MainActivity.AppService.DesktopAppChangedAsync -= AppService_DesktopAppChangedAsync;
                        MainActivity.NotificationDataList.NotificationDataChangedAsync -= NotificationDataList_NotificationDataChangedAsync;
                        MainActivity.AppService.RequestToHighlightDesktopApp -= AppService_RequestToHighlightDesktopApp;
                        MainActivity.AppService.AppUninstalledBackgroundThread -= AppService_AppUninstalled;
                        MainActivity.AppService.FolderSecurityChanged -= AppService_FolderSecurityChanged;
                        MainActivity.AppService.DesktopAppsRemovedAsync -= OnDesktopAppsRemovedAsync;
                        MainActivity.LauncherSettings.DesktopBackgroundChanged -= OnDesktopBackgroundChanged;
                        MainActivity.LauncherSettings.HideTaskBarSettingChanged -= OnHideTaskBarSettingChanged;
                        MainActivity.LauncherSettings.CellsCountChanged -= LauncherSettings_CellsCountChanged;
                        MainActivity.LauncherSettings.DesktopAppSizeChanged -= LauncherSettings_DesktopAppSizeChanged;
                        MainActivity.LauncherSettings.HidePageMarkerSettingChanged -= LauncherSettings_HidePageMarkerSettingChanged;
                        MainActivity.LauncherSettings.DesktopAppLabelSizeChanged -= LauncherSettings_DesktopAppLabelSizeChanged;
                        MainActivity.LauncherSettings.ScreenInitialMarginChanged -= LauncherSettings_ScreenInitialMarginChanged;
                        MainActivity.LauncherSettings.CurrentTaskbarPositionChanged -= LauncherSettings_CurrentTaskbarPositionChanged;
                        MainActivity.LauncherSettings.KeepLabelAlwaysBelowIconSettingChanged -= LauncherSettings_KeepLabelAlwaysBelowIconSettingChanged;
                        MainActivity.LauncherSettings.HideDesktopAppsLabelSettingChanged -= LauncherSettings_HideDesktopAppsLabelSettingChanged;
                        MainActivity.LauncherSettings.HideDesktopFoldersLabelSettingChanged -= LauncherSettings_HideDesktopFoldersLabelSettingChanged;
                        MainActivity.LauncherSettings.DarkAppLabelsSettingChanged -= LauncherSettings_DarkAppLabelsSettingChanged;
                        MainActivity.DoubleClickOnHomeButton -= MainActivity_DoubleClickOnHomeButton;
                        MainActivity.KeyboardService.DesktopLeftShiftRequested -= KeyboardService_DesktopLeftShiftRequested;
                        MainActivity.KeyboardService.DesktopRightShiftRequested -= KeyboardService_DesktopRightShiftRequested;
                        MainActivity.RecycleBinMappingData.RecycleBinFillStateChanged -= RecycleBinMappingData_RecycleBinFillStateChanged;
                    }
                }
            }
            catch
            {
            }
        }

        private void LauncherSettings_HidePageMarkerSettingChanged(object sender, EventArgs e)
        {
            SetpagerDotIndicatorMargins();
        }

        private void LauncherSettings_CurrentTaskbarPositionChanged(object sender, EventArgs e)
        {
            CheckAppsRotation();
        }

        private void LauncherSettings_ScreenInitialMarginChanged(object sender, EventArgs e)
        {
            ChangeOrientationOfAllApps();
        }

        private void LauncherSettings_KeepLabelAlwaysBelowIconSettingChanged(object sender, EventArgs e)
        {
            ChangeOrientationOfAllApps();
        }

        /// <summary>
        /// Restarts the wallpaper check after a stop has cleared RecurringCallbackRunning.
        /// </summary>
        private void MainActivity_ActivityStarted(object sender, EventArgs e)
        {
            if (!RecurringCallbackRunning)
            {
                RecurringCallback();
            }
        }

        /// <summary>
        /// Brings the number of dot views in line with TotalDesktopCount by adding or removing from
        /// the end. Going from 2 to 4 adds indices 2 and 3. Going from 4 to 1 removes 3, 2 and 1,
        /// highest first, so each RemoveViewAt index is still valid. The dots are recoloured
        /// afterwards.
        /// </summary>
        private void PopulatePagerDocIndicators()
        {
            if (dotsIndicatorsList == null)
            {
                dotsIndicatorsList = new List<ImageView>();
            }

            int existingPopulatedCount = dotsIndicatorsList.Count;
            if (TotalDesktopCount == existingPopulatedCount)
            {
                return;
            }

            if (TotalDesktopCount > existingPopulatedCount)
            {
                for (int i = existingPopulatedCount; i < TotalDesktopCount; i++)
                {
                    ImageView imageView = new ImageView(MainActivity);
                    var layoutParameters = new LinearLayout.LayoutParams(MainActivity.DeviceConstants.WideMargin, MainActivity.DeviceConstants.WideMargin);
                    pagerDotIndicatorLayout.AddView(imageView, layoutParameters);
                    dotsIndicatorsList.Add(imageView);
                }
            }
            else
            {
                for (int i = existingPopulatedCount - 1; i >= TotalDesktopCount; i--)
                {
                    pagerDotIndicatorLayout.RemoveViewAt(i);
                    dotsIndicatorsList[i]?.Dispose();
                    dotsIndicatorsList.RemoveAt(i);
                }
            }

            UpdateDotIndicatorsColors();
        }

        /// <summary>
        /// Visible desktops get the dark or light dot to match the label setting; all others get
        /// the invisible drawable. In split view with 4 desktops and active 3 on the right side,
        /// dots 2 and 3 are drawn.
        /// </summary>
        private void UpdateDotIndicatorsColors()
        {
            HashSet<int> visibleDesktopSet = GetVisibleDesktops();
            for (int i = 0; i < TotalDesktopCount; i++)
            {
                int drawable = 0;
                if (visibleDesktopSet.Contains(i))
                {
                    drawable = MainActivity.LauncherSettings.DarkAppLabels ? Resource.Drawable.icon_pager_dot_dark : Resource.Drawable.icon_pager_dot_light;
                }
                else
                {
                    drawable = Resource.Drawable.icon_pager_dot_invisible;
                }
                dotsIndicatorsList[i].SetImageDrawable(ContextCompat.GetDrawable(MainActivity.ApplicationContext, drawable));
            }
        }

        /// <summary>
        /// SetMargins takes left, top, right, bottom. The value named topMargin, WideMargin plus
        /// the taskbar thickness, goes into the bottom slot for a bottom taskbar and the right slot
        /// for a right taskbar. Example: 16 + 48 = 64. Nothing is changed while the marker is
        /// hidden.
        /// </summary>
        private void SetpagerDotIndicatorMargins()
        {
            LauncherSettings launcherSettings = MainActivity.LauncherSettings;
            pagerDotIndicatorLayout.Visibility = launcherSettings.HidePageMarker ? ViewStates.Gone : ViewStates.Visible;

            if (launcherSettings.HidePageMarker == false)
            {
                var layoutParams = (RelativeLayout.LayoutParams)pagerDotIndicatorLayout.LayoutParameters;

                int margin = MainActivity.DeviceConstants.WideMargin;
                int topMargin = margin + GetTaskbarThickness();
                if (launcherSettings.CurrentTaskbarPosition == TaskbarPosition.StickyBottom)
                {
                    layoutParams.SetMargins(margin, 0, margin, topMargin);
                }
                else if (launcherSettings.CurrentTaskbarPosition == TaskbarPosition.StickyRight)
                {
                    layoutParams.SetMargins(margin, 0, topMargin, margin);
                }
                else
                {
                    layoutParams.SetMargins(margin, 0, margin, margin);
                }

                pagerDotIndicatorLayout.LayoutParameters = layoutParams;
            }
        }

        /// <summary>
        /// Without split view only the active desktop is visible. With split view the active
        /// desktop is paired with the previous one when it sits on the right side. Otherwise it is
        /// paired with the next one, unless only one desktop exists.
        /// </summary>
        private HashSet<int> GetVisibleDesktops()
        {
            if (splitDesktopView)
            {
                if (IsActiveDesktopOnRightSide())
                {
                    return new HashSet<int>{ ActiveDesktopId - 1, ActiveDesktopId };
                }
                else if (TotalDesktopCount != 1)
                {
                    return new HashSet<int> { ActiveDesktopId, ActiveDesktopId + 1 };
                }
                return new HashSet<int> { ActiveDesktopId };
            }

            return new HashSet<int> { ActiveDesktopId };
        }

        /// <summary>
        /// Cancels the pending recurring callback and clears the flag so ActivityStarted can start
        /// it again.
        /// </summary>
        private void MainActivity_ActivityStopped(object sender, EventArgs e)
        {
            if (handler == null)
            {
                return;
            }

            handler.RemoveCallbacks(false);
            RecurringCallbackRunning = false;
        }

        /// <summary>
        /// Applies the label colour to every control, the existing grid marks and the page dots.
        /// </summary>
        private void LauncherSettings_DarkAppLabelsSettingChanged(object sender, EventArgs e)
        {
            bool darkAppLabels = MainActivity.LauncherSettings.DarkAppLabels;

            foreach (var appControl in appViewList)
            {
                appControl.ChangeLabelColor(darkAppLabels);
            }

            ChangeMarksViewColor(darkAppLabels ? Color.Black : Color.White);

            UpdateDotIndicatorsColors();
        }

        private void RecycleBinMappingData_RecycleBinFillStateChanged(object sender, EventArgs e)
        {
            // The recycle bin control is found by its folder path used as package name, with no
            // name.
            DesktopAppControl recycleBinView = FindUniqueItem<DesktopAppControl>(appViewList, new AppUniqueInfo(MainActivity.MemoryService.RecycleBinFolderPath, null));
            if (recycleBinView != null)
            {
                recycleBinView.SetIconResource(MainActivity.RecycleBinMappingData.RecycleBinIconResource);
            }
        }

        private void AppService_FolderSecurityChanged(object sender, FolderSecurityEventArgs e)
        {
            DesktopAppControl desktopAppView = FindUniqueDesktopAppControl(new AppUniqueInfo(e.PackageName));
            if (desktopAppView != null)
            {
                desktopAppView.IsSecure = e.IsSecure;
            }
        }

        /// <summary>
        /// Raised on a background thread; ReconcileAppsOnPotentialUninstall moves the view work to
        /// the UI thread.
        /// </summary>
        private void AppService_AppUninstalled(object sender, AppPackageEventArgs e)
        {
            ReconcileAppsOnPotentialUninstall(e.PackageName);
        }

        /// <summary>
        /// Acts only if the package no longer appears among installed apps. It then collects
        /// controls whose PackageName contains the given string, removes them from storage and runs
        /// the removal handler on the UI thread. Errors on the calling thread are swallowed.
        /// </summary>
        private void ReconcileAppsOnPotentialUninstall(string packageName)
        {
            try
            {
                //This is to remove Uninstalled applications
                bool isPackageStillInstalled = MainActivity.AppService.GetAllInstalledApps().Any(t => t.PackageName == packageName);
                if (appViewList.Count > 0 && !isPackageStillInstalled)
                {
                    var appUniqueInfoListToClean = appViewList.Where(t => t.PackageName.Contains(packageName)).ToList();
                    if (appUniqueInfoListToClean.Count() > 0)
                    {
                        MainActivity.RunOnUiThread(delegate
                        {
                            try
                            {
                                MainActivity.AppService.RemoveAppsFromDesktopView(appUniqueInfoListToClean);
                                OnDesktopAppsRemovedAsync(null, new AppUniqueInfoListEventArgs(appUniqueInfoListToClean));
                            }
                            catch (Exception ex)
                            {
                                Log.Error(TAG, $"{nameof(ReconcileAppsOnPotentialUninstall)}. {nameof(Exception)}: {ex}");
                            }
                        });
                    }
                }
            }
            catch
            {
            }
        }

        private void KeyboardService_DesktopRightShiftRequested(object sender, EventArgs e)
        {
            GoToDesktop(ActiveDesktopId + 1);
        }

        /// <summary>
        /// The left shift stops at desktop 0; the right shift passes ActiveDesktopId + 1 to
        /// GoToDesktop without a check here.
        /// </summary>
        private void KeyboardService_DesktopLeftShiftRequested(object sender, EventArgs e)
        {
            if (ActiveDesktopId > 0)
            {
                GoToDesktop(ActiveDesktopId - 1);
            }
        }

        /// <summary>
        /// Moves to the control's desktop and plays the shake animation when one is loaded.
        /// </summary>
        private void AppService_RequestToHighlightDesktopApp(object sender, AppUniqueInfoEventArgs e)
        {
            DesktopAppControl desktopAppControl = FindUniqueDesktopAppControl(e.AppUniqueInfo);
            if (desktopAppControl != null)
            {
                GoToDesktop(desktopAppControl.DesktopId);
                //Indicate app being placed
                if (MainActivity.ShakeAnimation != null)
                {
                    desktopAppControl.StartAnimation(MainActivity.ShakeAnimation);
                }
            }
        }

        private void LauncherSettings_HideDesktopFoldersLabelSettingChanged(object sender, EventArgs e)
        {
            // The value passed is the negation of the hide setting, so true means show, the same
            // way InflateNewDesktopApp calls UpdateLabelVisibility.
            bool hideFolderAppLabels = !MainActivity.LauncherSettings.HideDesktopFoldersLabel;
            //We need to recreate the view
            foreach (var appControl in appViewList)
            {
                if (FileExplorerService.IsFolder(appControl.AppType))
                {
                    appControl.UpdateLabelVisibility(hideFolderAppLabels);
                }
            }
        }

        private void LauncherSettings_HideDesktopAppsLabelSettingChanged(object sender, EventArgs e)
        {
            // Same rule for non-folder controls with the app-label setting.
            bool hideAppLabels = !MainActivity.LauncherSettings.HideDesktopAppsLabel;
            //We need to recreate the view
            foreach (var appControl in appViewList)
            {
                if (!FileExplorerService.IsFolder(appControl.AppType))
                {
                    appControl.UpdateLabelVisibility(hideAppLabels);
                }
            }
        }

        /// <summary>
        /// Label size and app size changes are pushed to every control in appViewList.
        /// </summary>
        private void LauncherSettings_DesktopAppLabelSizeChanged(object sender, EventArgs e)
        {
            int appLabelSize = MainActivity.LauncherSettings.DesktopAppLabelSize;
            //We need to recreate the view
            foreach (var appControl in appViewList)
            {
                appControl.SetAppLabelSize(appLabelSize);
            }
        }

        private void LauncherSettings_DesktopAppSizeChanged(object sender, EventArgs e)
        {
            int appSize = MainActivity.LauncherSettings.DesktopAppSize;
            //We need to recreate the view
            foreach (var appControl in appViewList)
            {
                appControl.SetAppSize(appSize);
            }
        }

        /// <summary>
        /// Clamps the default desktop to the last existing one. Example: default 5 with 3 desktops
        /// goes to 2. The move is forced, so it happens even when that desktop is already shown.
        /// </summary>
        private void MainActivity_DoubleClickOnHomeButton(object sender, EventArgs e)
        {
            int indexTogoTo = Math.Min(MainActivity.LauncherSettings.DefaultDesktop, TotalDesktopCount - 1);
            GoToDesktop(indexTogoTo, true);
        }

        /// <summary>
        /// Returns early after disposal. Each control is looked up by package name alone. The badge
        /// count is read inside the UI-thread delegate, so the latest count is shown.
        /// </summary>
        private async Task NotificationDataList_NotificationDataChangedAsync(object sender, AppPackageListEventArgs e)
        {
            if (isDisposed)
            {
                return;
            }
            //This required to prevent NotificationDataList_NotificationDataChanged being fired before NotificationSerializableData is actually
            //sent to caller NotificationDataList_NotificationDataChanged
            await Task.Delay(0);
            try
            {
                e.PackageNames.ForEach(delegate (string packageName)
                {
                    DesktopAppControl desktopAppControl = FindUniqueDesktopAppControl(new AppUniqueInfo(packageName));
                    if (desktopAppControl != null)
                    {
                        MainActivity.RunOnUiThread(delegate ()
                        {
                            try
                            {
                                desktopAppControl.BadgeCount = MainActivity.NotificationDataList.GetBadgeCount(packageName);
                            }
                            catch (Exception ex)
                            {
                                Log.Error(TAG, $"{nameof(NotificationDataList_NotificationDataChangedAsync)}. {nameof(Exception)}: {ex}");
                            }
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(NotificationDataList_NotificationDataChangedAsync)}. {nameof(Exception)}2: {ex}");
            }
        }

        private DesktopAppControl FindUniqueDesktopAppControl(IAppUniqueInfo appUniqueInfo)
        {
            return FindUniqueItem(appViewList, appUniqueInfo);
        }

        private async Task OnDesktopAppsRemovedAsync(object sender, AppUniqueInfoListEventArgs e)
        {
            await RemoveDesktopApps(e.AppUniqueInfoList);
        }

        /// <summary>
        /// Each control is removed from its page and disposed, and a widget's id is released. Then
        /// every list entry with that package, and that name when one is given, is dropped. A
        /// missing control only skips the visual part. Trailing empty desktops are trimmed after
        /// the 2-second pause.
        /// </summary>
        private async Task RemoveDesktopApps(IEnumerable<IAppUniqueInfo> appUniqueInfoList)
        {
            foreach (IAppUniqueInfo appUniqueInfo in appUniqueInfoList)
            {
                DesktopAppControl desktopAppView = FindUniqueDesktopAppControl(appUniqueInfo);
                RemoveAppControlVisuallyFromDesktop(desktopAppView, true);

                appViewList.RemoveAll(t => t.PackageName == appUniqueInfo.PackageName &&
                    (string.IsNullOrEmpty(appUniqueInfo.Name) || t.Name == appUniqueInfo.Name));
            }

            //Give sometime before deleting empty pages
            //Helps if we need to add this app later in the page if this was a move operation where we temporarily delete the app control
            await Task.Delay(2000);
            DeleteAllEmptyDesktopsFromTheEnd();
        }

        /// <summary>
        /// A widget's host view is detached from its control before the control leaves its page.
        /// The widget id is released only when deleteWidgetId is true. A null control does nothing.
        /// </summary>
        private void RemoveAppControlVisuallyFromDesktop(DesktopAppControl desktopAppView, bool deleteWidgetId)
        {
            if (desktopAppView != null)
            {
                if (desktopAppView.AppType == AppType.Widget)
                {
                    if (deleteWidgetId)
                    {
                        int widgetId = MainActivity.AppWidgetHost.GetWidgetIdFromPackageName(desktopAppView.PackageName);
                        MainActivity.AppWidgetHost.DeleteAppWidgetId(widgetId);
                    }
                    desktopAppView.RemoveView(desktopAppView.WidgetHostView);
                }

                viewPages[desktopAppView.DesktopId].RemoveView(desktopAppView);
                desktopAppView.Dispose();
            }
        }

        /// <summary>
        /// Refreshes an existing control from its stored record through InitializeLight; nothing
        /// happens if either the control or the record is missing.
        /// </summary>
        private async Task AppService_DesktopAppChangedAsync(object sender, AppUniqueInfoEventArgs e)
        {
            //This required to prevent NotificationDataList_NotificationDataChanged being fired before NotificationSerializableData is actually
            //sent to caller NotificationDataList_NotificationDataChanged
            await Task.Delay(0);
            DesktopAppControl desktopAppView = FindUniqueDesktopAppControl(e.AppUniqueInfo);
            if (desktopAppView != null)
            {
                //We need to retrieve App details
                DesktopApp desktopApp = FindUniqueItem(MainActivity.AppService.GetDesktopApps(), e.AppUniqueInfo);
                if (desktopApp != null)
                {
                    desktopAppView.InitializeLight(desktopApp);
                }
            }
        }

        /// <summary>
        /// Each new app gets a target desktop from FindDesktopToAddNewAppTo and is placed without
        /// storing. The whole batch is stored in one call afterwards, so each app is saved with the
        /// position chosen during inflation. Spans of 0 are fine because non-widgets use one cell
        /// and IsCellTakenByApp raises 0 to 1.
        /// </summary>
        private async Task OnDesktopAppsAddedAsync(object sender, AppListEventArgs e)
        {
            //This required to prevent NotificationDataList_NotificationDataChanged being fired before NotificationSerializableData is actually
            //sent to caller NotificationDataList_NotificationDataChanged
            await Task.Delay(0);
            List<DesktopApp> addedAppList = new List<DesktopApp>();
            foreach (App app in e.Apps)
            {
                var desktopApp = new DesktopApp()
                {
                    DesktopId = FindDesktopToAddNewAppTo(),
                    PackageName = app.PackageName,
                    Label = app.Label,
                    ParentId = e.ParentId,
                    Name = app.Name,
                    AppType = app.AppType,
                    SpanX = 0,
                    SpanY = 0,
                    ShortcutBitmap = app.ShortcutBitmap,
                    IconResource = app.IconResource,
                    LauncherActivityInfo = app.LauncherActivityInfo,
                    HasDynamicIcon = app.HasDynamicIcon
                };
                InflateNewDesktopApp(desktopApp, false);
                addedAppList.Add(desktopApp);
            }

            MainActivity.AppService.AddDesktopAppsToLocalStorage(addedAppList);
        }

        private void LauncherSettings_CellsCountChanged(object sender, EventArgs e)
        {
            CheckAppsRotation();
        }

        private void OnHideTaskBarSettingChanged(object sender, EventArgs e)
        {
            CheckAppsRotation();
        }

        private void OnDesktopBackgroundChanged(object sender, EventArgs e)
        {
            SetDesktopBackgroundAsync();
        }

        /// <summary>
        /// Does nothing once the handler is gone after disposal. Otherwise it marks the chain as
        /// running, checks the wallpaper and posts itself again through handler with a 240000 ms
        /// delay.
        /// </summary>
        private void RecurringCallback()
        {
            try
            {
                if (handler == null)
                {
                    return;
                }

                RecurringCallbackRunning = true;

                RefreshWallPaperIfItIsTime();

                //Every 4 minutes execute this recurring job
                handler.PostDelayed(240000);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns quietly if the activity or settings are gone. Debug e-mails are sent only when
        /// DebugWallpaperIssue is on.
        /// </summary>
        private void RefreshWallPaperIfItIsTime()
        {
            if (MainActivity == null)
            {
                return;
            }

            LauncherSettings launcherSettings = MainActivity.LauncherSettings;
            if (launcherSettings == null)
            {
                return;
            }

            if (launcherSettings.DesktopBackgroundType == DesktopBackgroundType.WinXPhotos && launcherSettings.StartSlideshow)
            {
                // Converts the slideshow hours to milliseconds: 3 hours gives 3 * 3600000 =
                // 10800000. The wallpaper changes once the last refresh is older than that;
                // otherwise only a pending theme-colour update is applied.
                int slideShowMilliseconds = 3600000 * launcherSettings.SlideshowTimerHours;
                bool isTimeForSlideShow = !BaseUtilities.IsTimeWithinThreshold(launcherSettings.WinXWallpaperLastRefreshDateTimeInUtc, slideShowMilliseconds, true);
                if (launcherSettings.DebugWallpaperIssue)
                {
                    string timeString = BaseUtilities.TimeToLocalString(MainActivity, launcherSettings.WinXWallpaperLastRefreshDateTimeInUtc.ToLocalTime(), "T");
                    BaseUtilities.SendEmailForInfo(MainActivity, "Wallpaper refresh time check", "Checking if it is time to update WinX wallpaper. Wallpaper was last changed at " + timeString, false, true);
                }
                if (isTimeForSlideShow)
                {
                    if (launcherSettings.DebugWallpaperIssue)
                    {
                        BaseUtilities.SendEmailForInfo(MainActivity, "Wallpaper refresh time check", "It is time to change the WinX wallpaper.", false, true);
                    }
                    SetDesktopBackgroundAsync();
                }
                else if (launcherSettings.TakeWallpaperTheme && launcherSettings.ThemeColorToChange)
                {
                    launcherSettings.UpdateTakeWallpaperThemeSetting(true);
                }
            }
            else if (launcherSettings.DesktopBackgroundType == DesktopBackgroundType.BingWallpaper && launcherSettings.ChangeBingWallpaperDaily)
            {
                if (launcherSettings.DebugWallpaperIssue)
                {
                    BaseUtilities.SendEmailForInfo(MainActivity, "Wallpaper refresh time check", "Checking if it is time to update wallpaper.", false, true);
                }
                // 300000 ms is five minutes. The new wallpaper is fetched once the scheduled
                // change time is no longer within that threshold.
                if (!BaseUtilities.IsTimeWithinThreshold(launcherSettings.BingWallpaperToChangeAtDateTimeUtc, 300000, true))
                {
                    if (launcherSettings.DebugWallpaperIssue)
                    {
                        BaseUtilities.SendEmailForInfo(MainActivity, "Wallpaper refresh time check", "It is time to change the Bing wallpaper", false, true);
                    }
                    SetDesktopBackgroundAsync();
                }
                else if (launcherSettings.TakeWallpaperTheme && launcherSettings.ThemeColorToChange)
                {
                    launcherSettings.UpdateTakeWallpaperThemeSetting(true);
                }
            }
        }

        /// <summary>
        /// Callers do not await this. Image backgrounds first reset the colour to transparent
        /// through SetBackgroundAsColor(true), and only a solid colour passes false. A failed
        /// wallpaper change shows a toast.
        /// </summary>
        private async Task SetDesktopBackgroundAsync()
        {
            LauncherSettings launcherSettings = MainActivity.LauncherSettings;
            switch (launcherSettings.DesktopBackgroundType)
            {
                case DesktopBackgroundType.WinXPhotos:
                    SetBackgroundAsColor(true);
                    int wallpaperIndex;
                    if (launcherSettings.StartSlideshow)
                    {
                        // The slideshow advances to the next image and wraps: index 4 with 5
                        // images gives (4 + 1) % 5 = 0.
                        wallpaperIndex = (launcherSettings.WinXWallpaperIndex + 1) % PersonalizeSettingsData.WallPaperDrawables.Count;
                    }
                    else
                    {
                        wallpaperIndex = launcherSettings.WinXWallpaperIndex;
                    }

                    var result = await MainActivity.WinXWallpaperService.SetWinXWallpaperAsync(wallpaperIndex);
                    if (!result)
                    {
                        BaseUtilities.ShowToast(MainActivity, Resource.String.err_can_not_change_winx_wallpaper);
                    }
                    break;
                case DesktopBackgroundType.AcatsukiPhotos:
                    SetBackgroundAsColor(true);
                    await MainActivity.WinXWallpaperService.SetThemeColorAsPrimaryColorOfWallpaperAsync();
                    break;
                case DesktopBackgroundType.BingWallpaper:
                    if (launcherSettings.DebugWallpaperIssue)
                    {
                        BaseUtilities.SendEmailForInfo(MainActivity, "Wallpaper update", "About the change Bing wallpaper.", false, false);
                    }
                    SetBackgroundAsColor(true);
                    if (launcherSettings.DebugWallpaperIssue)
                    {
                        BaseUtilities.SendEmailForInfo(MainActivity, "Wallpaper update", "About the change Bing wallpaper 2.", false, false);
                    }
                    var isResultOk = await MainActivity.WinXWallpaperService.SetWallpaperFromBingAsync();
                    if (launcherSettings.DebugWallpaperIssue)
                    {
                        BaseUtilities.SendEmailForInfo(MainActivity, "Wallpaper update", $"Update wallpaper result: {isResultOk}", false, false);
                    }
                    if (!isResultOk)
                    {
                        BaseUtilities.ShowToast(MainActivity, Resource.String.err_can_not_change_wallpaper_from_bing);
                    }
                    break;
                case DesktopBackgroundType.SolidColor:
                    SetBackgroundAsColor(false);
                    break;
            }
        }

        private void SetBackgroundAsColor(bool resetColorToTransparent = false)
        {
            MainActivity.WinXWallpaperService.SetBackgroundAsColor(this, resetColorToTransparent);
        }

        /// <summary>
        /// Called from each public constructor; it only inflates the layout into this view and
        /// starts an empty page list.
        /// </summary>
        private void DrawViews(Context context)
        {
            LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

            layoutInflater.Inflate(Resource.Layout.layout_desktop, this);
            viewPages = new List<DesktopPageLayout>();
        }

        /// <summary>
        /// After disposal nothing is drawn. Draw exceptions are logged. Each draw then schedules a
        /// non-forced rotation check, which acts only when the size has changed.
        /// </summary>
        protected override void DispatchDraw(Canvas canvas)
        {
            //To crash problem fix
            if (isDisposed)
            {
                return;
            }

            try
            {
                base.DispatchDraw(canvas);
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(DesktopView)}.{nameof(DispatchDraw)}. {nameof(Exception)}: {ex}");
            }

            CheckAppsRotation(false);
        }

        /// <summary>
        /// Four cases. A duplicate that has a ParentId is removed without awaiting. Any other
        /// duplicate shows a toast. A new app with a ParentId is left to its folder. Otherwise the
        /// control is built, placed and added. Spans larger than the grid are clamped to the cell
        /// counts and the record is marked for storing, so a 6x2 widget on a 4-column grid becomes
        /// 4x2.
        /// </summary>
        private void InflateNewDesktopApp(DesktopApp desktopApp, bool persistToLocalStorage)
        {
            if (desktopApp == null)
            {
                return;
            }

            try
            {
                DesktopAppControl existingdesktopAppView = FindUniqueDesktopAppControl(desktopApp);
                if (existingdesktopAppView != null)
                {
                    //This app is already created on another Desktop. This occurs as desktop apps are received right after app list
                    //list is received (there is delay of around 100 ms)
                    if (!string.IsNullOrEmpty(desktopApp.ParentId))
                    {
                        //This control is in a folder and in process of getting saved. It is happening on another thread
                        //and this is to remove this control out
                        var IAppUniqueInfoList = new List<IAppUniqueInfo> { desktopApp };
                        RemoveDesktopApps(IAppUniqueInfoList);
                    }
                    else
                    {
                        //Notify user that this app is already on the desktop. We don't want to toast for folder as that is likely move into the same locatioonForPerspective
                        BaseUtilities.ShowToast(MainActivity, Resource.String.app_is_already_on_some_desktop);
                    }
                    return;
                }
                else if (!string.IsNullOrEmpty(desktopApp.ParentId))
                {
                    //It is a folder forms from one of the page folder, its creation will be handled by the parent
                    return;
                }
                else
                {
                    if (MainActivity.LauncherSettings.CellsCountX < desktopApp.SpanX)
                    {
                        desktopApp.SpanX = MainActivity.LauncherSettings.CellsCountX;
                        persistToLocalStorage = true;
                    }

                    if (MainActivity.LauncherSettings.CellsCountY < desktopApp.SpanY)
                    {
                        desktopApp.SpanY = MainActivity.LauncherSettings.CellsCountY;
                        persistToLocalStorage = true;
                    }
                }

                //This is not a move operation which temporarily calls delete on the desktop app
                //Attach condition is to prevent creation of the same app twice
                var desktopAppView = new DesktopAppControl(MainActivity) { DesktopViewReference = this };
                Android.Content.Res.Orientation currentOrientation = BaseUtilities.GetCurrentScreenOrientation(MainActivity);
                // Landscape screens lay the control out horizontally; portrait screens vertically.
                desktopAppView.Orientation = currentOrientation == Android.Content.Res.Orientation.Landscape ? Orientation.Horizontal : Orientation.Vertical;
                desktopAppView.Initialize(desktopApp);
                desktopAppView.ChangeLabelColor(MainActivity.LauncherSettings.DarkAppLabels);
                if (FileExplorerService.IsFolder(desktopAppView.AppType))
                {
                    //Hide the label if required
                    desktopAppView.UpdateLabelVisibility(!MainActivity.LauncherSettings.HideDesktopFoldersLabel);
                }
                else
                {
                    //Hide the label if required
                    desktopAppView.UpdateLabelVisibility(!MainActivity.LauncherSettings.HideDesktopAppsLabel);
                }
                desktopAppView.SetAppSize(MainActivity.LauncherSettings.DesktopAppSize);
                desktopAppView.SetAppLabelSize(MainActivity.LauncherSettings.DesktopAppLabelSize);

                // When a free spot is found, the control copies the possibly moved position. When
                // none is found, the record is marked for storing anyway.
                if (ValidateFreeGridSpaceForGivenApp(desktopApp))
                {
                    desktopAppView.GridX = desktopApp.GridX;
                    desktopAppView.GridY = desktopApp.GridY;
                    desktopAppView.DesktopId = desktopApp.DesktopId;
                }
                else
                {
                    persistToLocalStorage = true;
                }

                if (persistToLocalStorage)
                {
                    MainActivity.AppService.AddDesktopAppsToLocalStorage(new List<DesktopApp>() { desktopApp });
                }

                if (desktopApp.PackageName == MainActivity.MemoryService.RecycleBinFolderPath)
                {
                    desktopAppView.SetIconResource(MainActivity.RecycleBinMappingData.RecycleBinIconResource);
                }

                // Adding to the page creates any missing pages first; the pager then moves to that
                // desktop unless it is already shown.
                GetOrCreatePage(desktopApp.DesktopId).AddView(desktopAppView);
                GoToDesktop(desktopApp.DesktopId);

                appViewList.Add(desktopAppView);
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(DesktopView)}.{nameof(InflateNewDesktopApp)}. PackageName for inflating={desktopApp.PackageName}. {nameof(Exception)}: {ex}");
                BaseUtilities.ShowToast(MainActivity, Context.GetString(Resource.String.err_something_went_wrong));
            }
        }

        /// <summary>
        /// Inflates pages until the requested index exists, numbering each by its index, and raises
        /// TotalDesktopCount when needed. With 2 pages, asking for 4 creates pages 2, 3 and 4 and
        /// sets the count to 5. A negative id fails at the final index.
        /// </summary>
        private ViewGroup GetOrCreatePage(int desktopId)
        {
            LayoutInflater layoutInflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            while (viewPages.Count <= desktopId)
            {
                var pageLayout = (DesktopPageLayout)layoutInflater.Inflate(Resource.Layout.layout_desktop_page, null, false);
                viewPages.Add(pageLayout);
                pageLayout.PageIndex = viewPages.Count - 1;
            }

            if (desktopId >= TotalDesktopCount)
            {
                TotalDesktopCount = desktopId + 1;
            }

            return viewPages[desktopId];
        }

        /// <summary>
        /// Returns false for a negative id or the same id. Otherwise it searches the target
        /// desktop, and later ones if allowed, with a probe record. On success it moves the control
        /// between pages, updates its position, optionally stores it and highlights it. Trailing
        /// empty desktops are trimmed whenever the ids differ, even after a failed search.
        /// </summary>
        public bool TryUpdateAppDesktopId(DesktopAppControl baseDesktopAppView, int oldDesktopId, int newDesktopId,
            bool persistToStorage, bool incrementDesktopIdIfNeeded)
        {
            bool result = false;
            if (newDesktopId < 0)
            {
                return result;
            }

            if (newDesktopId != oldDesktopId)
            {
                DesktopApp desktopApp = new DesktopApp()
                {
                    PackageName = baseDesktopAppView.PackageName,
                    Name = baseDesktopAppView.Name,
                    GridX = baseDesktopAppView.GridX,
                    GridY = baseDesktopAppView.GridY,
                    SpanX = baseDesktopAppView.SpanX,
                    SpanY = baseDesktopAppView.SpanY,
                    AppType = baseDesktopAppView.AppType,
                    DesktopId = newDesktopId,
                    HasDynamicIcon = baseDesktopAppView.HasDynamicIcon
                };

                result = ValidateFreeGridSpaceForGivenApp(desktopApp, incrementDesktopIdIfNeeded);
                if (result)
                {
                    if (viewPages.Count > oldDesktopId)
                    {
                        try
                        {
                            viewPages[oldDesktopId].RemoveView(baseDesktopAppView);
                        }
                        catch
                        {
                            return false;
                        }
                    }

                    //We pass in newDesktopId, as validate may have changed it
                    newDesktopId = desktopApp.DesktopId;
                    try
                    {
                        GetOrCreatePage(newDesktopId).AddView(baseDesktopAppView);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(TAG, $"{nameof(DesktopView)}.{nameof(TryUpdateAppDesktopId)}. {nameof(Exception)}: {ex}");
                        return false;
                    }

                    baseDesktopAppView.DesktopId = desktopApp.DesktopId;
                    baseDesktopAppView.GridX = desktopApp.GridX;
                    baseDesktopAppView.GridY = desktopApp.GridY;
                    if (persistToStorage)
                    {
                        MainActivity.AppService.UpdateDesktopAppLocationToLocalStorage(baseDesktopAppView.Label,
                            baseDesktopAppView, baseDesktopAppView.GridX, baseDesktopAppView.GridY,
                            baseDesktopAppView.SpanX, baseDesktopAppView.SpanY,
                            baseDesktopAppView.DesktopId, baseDesktopAppView.ParentId, baseDesktopAppView.IsSecure);
                    }

                    MainActivity.AppService.HighlightDesktopApp(baseDesktopAppView);
                }

                DeleteAllEmptyDesktopsFromTheEnd();
            }

            return result;
        }

        /// <summary>
        /// Repeatedly drops the last desktop while it holds no top-level control, is not desktop 0
        /// and lies beyond the visible slots. Example: 2 slots, 5 desktops, apps only on 0 and 2:
        /// desktops 4 and 3 go and the loop stops at 2. If the active desktop is removed, the pager
        /// moves back one first.
        /// </summary>
        private void DeleteAllEmptyDesktopsFromTheEnd()
        {
            bool pageRemoved = true;
            while (pageRemoved)
            {
                pageRemoved = false;
                int lastDesktopId = TotalDesktopCount - 1;
                if (lastDesktopId > 0 && !appViewList.Any(t => t.DesktopId == lastDesktopId) && lastDesktopId >= desktopCountsOnTheScreen)
                {
                    if (ActiveDesktopId == lastDesktopId)
                    {
                        GoToDesktop(lastDesktopId - 1);
                    }
                    TotalDesktopCount--;
                    pageRemoved = true;
                }
            }
        }

        /// <summary>
        /// In split view, active 2 on the right side of 3 desktops shows 1 and 2: a left touch
        /// gives 1, a right touch gives 2. With active 0 on the left side, a left touch gives 0 and
        /// a right touch gives 1. Without split view the active desktop is used.
        /// </summary>
        private int FindDesktopToAddNewAppTo()
        {
            bool isActiveDesktopOnRightSide = IsActiveDesktopOnRightSide();
            if (!splitDesktopView)
            {
                return ActiveDesktopId;
            }
            else if (WasLeftDesktopTouchedLast)
            {
                return isActiveDesktopOnRightSide ? ActiveDesktopId - 1 : ActiveDesktopId;
            }
            return isActiveDesktopOnRightSide ? ActiveDesktopId : ActiveDesktopId + 1;
        }

        /// <summary>
        /// True only in split view when the active desktop is the last of at least two, which the
        /// pager shows on the right.
        /// </summary>
        public bool IsActiveDesktopOnRightSide()
        {
            return splitDesktopView && ActiveDesktopId + 1 == TotalDesktopCount && TotalDesktopCount > 1;
        }

        public void UpdateWhereUserTouchedLast(int rawXTouched)
        {
            // The touch counts as left when its raw X is less than one desktop width.
            WasLeftDesktopTouchedLast = rawXTouched < GetDesktopWidth(true);
        }

        internal void UpdateActiveDesktopForDragAndDrop(int pageIndex)
        {
            // XOR of the side and whether the page is the active one. Off the right side, the
            // active page means left. On the right side, the active page means right.
            WasLeftDesktopTouchedLast = IsActiveDesktopOnRightSide() ^ (pageIndex == ActiveDesktopId);
        }

        /// <summary>
        /// Check by resizing the activity
        /// </summary>
        private void CheckAppsRotation(bool forceRotate = true)
        {
            try
            {
                if (checkAppsRotationHandler != null)
                {
                    var runnable = new Action(() => CheckAppsRotationCallback(forceRotate));
                    checkAppsRotationHandler.UpdateRunnable(runnable);
                    checkAppsRotationHandler.PostDelayed(100);
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(DesktopView)}.{nameof(CheckAppsRotation)}. {nameof(Exception)}: {ex}");
            }
        }

        private void CheckAppsRotationCallback(bool forceRotate)
        {
            try
            {
                if (isDisposed)
                {
                    //Even though we remove the callback with RemoveCallbacks on disposed, sometime just incase this executes
                    return;
                }

                // A non-forced check goes on only when the height and the desktop width are both
                // non-zero and both differ from the last recorded pair. A change in just one of
                // them returns early.
                if (!forceRotate)
                {
                    int Height = this.Height;
                    int width = GetDesktopWidth();
                    if (Height != 0 && Height != lastHeight && width != 0 && width != lastWidth)
                    {
                        lastHeight = Height;
                        lastWidth = width;
                    }
                    else
                    {
                        //no Height change detected
                        return;
                    }
                }

                if (MainActivity != null)//this occurs if application restarts unexpectedly in a second (bug for now)
                {
                    MainActivity.WindowsManagerBase.ReorientWindows();
                    ChangeOrientationOfAllApps();
                    SetpagerDotIndicatorMargins();
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"{nameof(DesktopView)}.{nameof(CheckAppsRotationCallback)}. {nameof(Exception)}: {ex}");
            }
        }

        /// <summary>
        /// The desktop paddings are static fields on BaseUtilities and shared by all layout code.
        /// In landscape without KeepLabelAlwaysBelowIcon the screen margin goes to the left;
        /// otherwise it goes to the top, and taskbar offsets are added either way. Example:
        /// landscape, margin 30, left taskbar 60 gives left 90 and top 0. Marks are discarded so
        /// they are redrawn with the new paddings.
        /// </summary>
        private void ChangeOrientationOfAllApps()
        {
            Android.Content.Res.Orientation currentOrientation = BaseUtilities.GetCurrentScreenOrientation((MainActivity)Context);
            if (currentOrientation == Android.Content.Res.Orientation.Landscape && MainActivity.LauncherSettings.KeepLabelAlwaysBelowIcon == false)
            {
                //Change top and left padding on the desktop
                BaseUtilities.TopDesktopPadding = GetTopOffsetIncludingTaskbar();
                BaseUtilities.LeftDesktopPadding = MainActivity.LauncherSettings.ScreenInitialMargin + GetLeftOffsetIncludingTaskbar();
            }
            else
            {
                BaseUtilities.TopDesktopPadding = MainActivity.LauncherSettings.ScreenInitialMargin + GetTopOffsetIncludingTaskbar();
                //Change top and left padding on the desktop
                BaseUtilities.LeftDesktopPadding = GetLeftOffsetIncludingTaskbar();
            }

            ClearMarksViewList();

            if (appViewList != null)
            {
                foreach (var desktopAppView in appViewList)
                {
                    desktopAppView.ChangeOrientation(currentOrientation);
                }
            }
        }

        /// <summary>
        /// Detaches the marks without disposing them and clears the list, so the next show builds
        /// new ones.
        /// </summary>
        private void ClearMarksViewList()
        {
            if (gridMarksViewList != null)
            {
                foreach (var customFontTextView in gridMarksViewList)
                {
                    RemoveView(customFontTextView);
                }
                gridMarksViewList = null;
            }
        }

        /// <summary>
        /// Changes only marks that already exist; marks drawn later read the setting themselves.
        /// </summary>
        private void ChangeMarksViewColor(Color color)
        {
            if (gridMarksViewList != null)
            {
                foreach (var customFontTextView in gridMarksViewList)
                {
                    customFontTextView.SetTextColor(color);
                }
            }
        }

        public DesktopAffiliation GetDesktopAffiliation(int desktopId)
        {
            // XOR of whether the desktop is the active one and whether the active one sits on the
            // right side. Off the right side the active desktop is Left; on the right side it is
            // Right.
            return (ActiveDesktopId == desktopId) ^ IsActiveDesktopOnRightSide() ? DesktopAffiliation.Left : DesktopAffiliation.Right;
        }

        #endregion
        #region Nested classes

        /// <summary>
        /// Feeds the pager from the view's page list. Pages are never detached, since DestroyItem
        /// does nothing, and positionSet records which ones are already attached so each is added
        /// to the container only once.
        /// </summary>
        public class DesktopPagerAdapter : PagerAdapter
        {
            private DesktopView desktopView;
            MainActivity mainActivity;
            private HashSet<int> positionSet;
            public DesktopPagerAdapter()
            {
                DesktopPagerAdapterPrivate();
            }

            protected DesktopPagerAdapter(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Finds the DesktopView by id through the static activity instance, so the adapter
            /// must be created after the view is in the activity's hierarchy, as InflateAllApps
            /// does.
            /// </summary>
            private void DesktopPagerAdapterPrivate()
            {
                positionSet = new HashSet<int>();
                mainActivity = MainActivity.MainActivityInstance;
                desktopView = mainActivity.FindViewById<DesktopView>(Resource.Id.desktopView);
            }

            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {
                DesktopPageLayout temp = desktopView.viewPages[position];

                try
                {
                    // A page is attached only if it has no parent; errors are swallowed and the
                    // page is still returned.
                    if (!positionSet.Contains(position) && container != null && temp != null && temp.Parent == null)
                    {
                        container.AddView(temp);
                        positionSet.Add(position);
                    }

                    desktopView.CheckAppsRotation();
                }
                catch { }

                return temp;
            }

            public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
            {
            }

            public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
            {
                // Page titles are one-based: position 0 is formatted as 1.
                return new Java.Lang.String(string.Format(mainActivity.GetString(Resource.String.pg_indicator), position + 1));
            }

            /// <summary>
            /// Follows TotalDesktopCount, so trimmed pages drop out of the pager while their
            /// objects stay in viewPages.
            /// </summary>
            public override int Count
            {
                get
                {
                    if (desktopView != null)
                    {
                        return desktopView.TotalDesktopCount;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Each page serves as both the view and the key returned by InstantiateItem, so
            /// identity is the test.
            /// </summary>
            public override bool IsViewFromObject(View view, Java.Lang.Object @object)
            {
                return view == @object;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    Log.Debug(TAG, "Disposing DesktopPagerAdapter");
                    desktopView = null;
                    mainActivity = null;
                    Log.Debug(TAG, "Disposed DesktopPagerAdapter");
                }
                base.Dispose(disposing);
            }

            public override float GetPageWidth(int position)
            {
                // Gives each page an equal share of the pager: with two desktops on screen, 1/2 =
                // 0.5, so two pages fill it side by side.
                return 1f / desktopView.desktopCountsOnTheScreen;
            }
        }

        #endregion
    }
}
