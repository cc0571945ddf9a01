/*
 * Frames one child window view on the launcher desktop as a floating panel that can be moved,
 * resized and snapped to preset positions, with a header of logo, options, minimize,
 * maximize/restore and close buttons. Initialize has to run first; AddScenarioViewAsync then
 * builds the child, places it in the content area and hands this frame to it. Every placement goes
 * through SetLocation, which validates and saves a WindowViewLocation, turns it into pixel corners
 * from the desktop width, hinge width and taskbar side, applies them with TrySetPosition and
 * raises WindowResized. Touch drags move or resize the frame live through MoveOrResize and save
 * the result as a Default location when the finger lifts. Markers opened from the options menu
 * snap the frame to named locations, and CloseView or Dispose detaches every handler and releases
 * the views.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Xamarin.Essentials;
using Double = System.Double;
using Object = Java.Lang.Object;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    /// <summary>
    /// Derives from RelativeLayout so the frame can hold the resize and move markers with
    /// parent-relative layout rules, and so its own position can be set with absolute X/Y inside
    /// its parent.
    /// </summary>
    public class WindowsViewLayout : RelativeLayout, IWindowView
    {
        /// <summary>
        /// Marker ids are used both as the Tag of each marker icon and as keys in
        /// markerIdToMarkerViewDictionary, and OnMarkerTouch switches on them, so each id has to be
        /// unique.
        /// </summary>
        private const int ResizeMarkerId = 0;
        private const int MoveMarkerId = 1;
        private const int AlignTopLeftId = 2;
        private const int AlignLeftId = 3;
        private const int AlignBottomLeftId = 4;
        private const int AlignBottomId = 5;
        private const int AlignBottomRightId = 6;
        private const int AlignRightId = 7;
        private const int AlignTopRightId = 8;
        private const int AlignTopId = 9;
        private const int AlignCenterId = 10;

        private static readonly string TAG = $"TalmeRexWinX_{typeof(WindowsViewLayout).Name}";
        private View childView;
        private CustomFontTextView windowLogo;
        private CustomFontTextView compressExpandButton;
        private CustomFontTextView minimizeButton;
        private CustomFontTextView closeButton;
        private CustomFontTextView optionsButton;
        private LinearLayout windowSpace;
        private DesktopView desktopView;
        /// <summary>
        /// True only when both the desktop-affinity setting and the split-desktop setting are on
        /// (see Initialize). When it is true, every placement formula confines the frame to the
        /// half named by MyDesktopAffiliation.
        /// </summary>
        private bool useDesktopAffinity = false;
        /// <summary>
        /// Width of the desktop area that one window occupies, cached from GetRealDesktopWidth.
        /// Every placement formula reads this cached value, so it has to be refreshed when the
        /// desktop changes (see ReOrientWindow).
        /// </summary>
        private int desktopWidth;
        /// <summary>
        /// Last raw pointer position during a move drag. It stays null until the first Move event,
        /// so that first event only records a baseline and does not shift the frame.
        /// </summary>
        private int? oldCurserX = null, oldCurserY = null;
        /// <summary>
        /// Drag intent for the current gesture. While it is None, Move events do not reposition the
        /// frame, and the Up handler resets it to None.
        /// </summary>
        private WindowTouchIntent existingTouchLocation = WindowTouchIntent.None;
        /// <summary>
        /// Both collections stay null until ShowWindowAlignmentMarkers first runs. After that they
        /// are emptied, not nulled, each time the markers are removed.
        /// </summary>
        private IList<WindowAlignmentData> windowAlignmentDataList;
        private Dictionary<int, RoundedIcon> markerIdToMarkerViewDictionary;
        /// <summary>
        /// Location that the compress/expand toggle restores. It starts as MaximizeToDesktop, so a
        /// restore before any other placement centres the frame.
        /// </summary>
        private WindowViewLocation oldLocation = WindowViewLocation.Default(WindowLocation.MaximizeToDesktop);
        private HorizontalScrollView leftSideView;
        /// <summary>
        /// Stays null until the first SetLocation call. Members that read its WindowLocation need
        /// that call to have happened first.
        /// </summary>
        private WindowViewLocation CurrentLocation { get; set; }
        private MainActivity MainActivity { get; set; }
        public string WindowType { get; private set; }

        /// <summary>
        /// Casts the hosted view. It is null before a child is added and after Dispose, and it
        /// throws if the child view does not implement IWindow.
        /// </summary>
        public IWindow ChildWindow => (IWindow)childView;
        public DesktopAffiliation MyDesktopAffiliation { get; private set; }
        public event System.EventHandler WindowResized;
        private bool isDisposed = false;

        public WindowsViewLayout(Context context) : base(context) { }
        public WindowsViewLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WindowsViewLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected WindowsViewLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Point StartPosition { get; private set; }
        public Point EndPosition { get; private set; }

        /// <summary>
        /// Width and Height are computed from the stored corners, not from the laid-out view, so
        /// they reflect the last TrySetPosition call.
        /// </summary>
        public int Width => EndPosition.X - StartPosition.X;
        public int Height => EndPosition.Y - StartPosition.Y - 20;
        public string Icon { get; private set; }
        public string Name { get; private set; }

        private int hingeWidth;
        private LinearLayout headerBar;
        /// <summary>
        /// The setter ignores null. On the first SetLocation, CurrentLocation is still null, so the
        /// initial MaximizeToDesktop fallback survives.
        /// </summary>
        private WindowViewLocation OldLocation
        {
            get
            {
                return oldLocation;
            }
            set
            {
                //Restricting empty update
                if (value != null)
                {
                    oldLocation = value;
                }
            }
        }

        /// <summary>
        /// An empty or null icon keeps the previous Icon, but the name is always replaced. For
        /// example, SetWindowTitle("Docs") keeps the old icon and shows "&lt;old icon&gt; Docs".
        /// The window manager receives the raw arguments, so it can get a null icon.
        /// </summary>
        public void SetWindowLogo(string icon, string name)
        {
            if (!string.IsNullOrEmpty(icon))
            {
                Icon = icon;
            }
            Name = name;
            windowLogo.Text = $"{Icon} {name}";
            this.MainActivity.WindowsManagerBase.InvokeWindowViewIconUpdated(this, icon, name);
        }

        public void ReOrientWindow()
        {
            // Directly setting 'CurrentLocation' won't let the window re-orient to correct location.
            // So instead we are updating CurrentLocation's orientation to 'default' and then re-setting it forcefully.
            var oldLocation = CurrentLocation;
            // The hinge width and desktop width are re-read here because every placement formula
            // uses the cached fields. Without this step, the re-applied location would use the old
            // geometry.
            hingeWidth = MainActivity.LauncherSettings.HingeWidth;
            desktopWidth = desktopView.GetRealDesktopWidth(useDesktopAffinity);
            // The intermediate call also validates and saves a Default location. The next call
            // saves the original location again, so only the final value stays stored.
            SetLocation(CurrentLocation.CloneAndUpdate(WindowLocation.Default));
            SetLocation(oldLocation);
        }

        /// <summary>
        /// Wraps a named location in a fresh WindowViewLocation, which is then validated, saved and
        /// applied like any other.
        /// </summary>
        private void SetLocation(WindowLocation value)
        {
            SetLocation(WindowViewLocation.Default(value));
        }

        /// <summary>
        /// The steps run in a fixed order: validate and save, remove the markers, return early if
        /// the location is unchanged, remember the previous location, compute the offsets, pick a
        /// rectangle and raise WindowResized. Pass saveLocation false to apply a location without
        /// validating it or writing it to settings.
        /// </summary>
        public void SetLocation(WindowViewLocation value, bool saveLocation = true)
        {
            if (saveLocation)
            {
                // Validation changes the corners of the value in place, so the clamped corners are
                // the ones that get saved and later applied.
                ValidatePositionAndUpdateIfOutOfBound(value);

                MainActivity.LauncherSettings.SetWindowViewLocation(WindowType, value);
            }

            // The markers are removed before the equality check, so tapping a marker for the
            // current location still dismisses all markers.
            RemoveWindowAlignmentMarkers();
            // When the new location equals the current one, the frame is not repositioned and
            // WindowResized is not raised. The value has still been saved by then.
            if (CurrentLocation == value)
            {
                return;
            }

            // FullScreen is never recorded as the previous location, so restoring from full screen
            // returns to the location used before it.
            if (CurrentLocation == null || (CurrentLocation.WindowLocation != WindowLocation.FullScreen))
            {
                OldLocation = CurrentLocation;
            }
            CurrentLocation = value;

            var taskBarThickness = desktopView.GetTaskbarThickness();

            // With the taskbar on top, windows start below it. desktopHeight adds the same amount,
            // so the bottom edge keeps the full usable height: with a thickness of 48 and a
            // DesktopHeight of 1000, the top is 48 and the bottom is 1048.
            var topAdjust = MainActivity.LauncherSettings.CurrentTaskbarPosition == TaskbarPosition.Top ? taskBarThickness : 0;
            var desktopHeight = MainActivity.WindowsManagerBase.DesktopHeight + topAdjust;

            // The thickness of a left or right taskbar counts only when affinity is off, or when
            // the window sits on the half that has the taskbar.
            var leftHardAdjust = MainActivity.LauncherSettings.CurrentTaskbarPosition == TaskbarPosition.Left
                && (!useDesktopAffinity || MyDesktopAffiliation == DesktopAffiliation.LeftDesktop) ? taskBarThickness : 0;
            var rightHardAdjust = MainActivity.LauncherSettings.CurrentTaskbarPosition == TaskbarPosition.Right
                && (!useDesktopAffinity || MyDesktopAffiliation == DesktopAffiliation.RightDesktop) ? taskBarThickness : 0;
            // Adding the left adjustment to the right one cancels the left shift that baseLeftX
            // gets. For example, with a left taskbar of 60 and a width of 1000, baseLeftX is 60
            // and the right edge is 60 + 1000 - 60 = 1000.
            rightHardAdjust = rightHardAdjust + leftHardAdjust;

            // A window on the right half starts after the left half and the hinge: with a width of
            // 1000 and a hinge of 40, that is x = 1040.
            var baseLeftX = useDesktopAffinity && MyDesktopAffiliation == DesktopAffiliation.RightDesktop
                ? desktopWidth + hingeWidth : 0;
            // Keeps the half offset without the taskbar shift. The MaximizeToDesktop and Default
            // cases use this offset.
            var secondDesktopLeftOffset = baseLeftX;
            baseLeftX = baseLeftX + leftHardAdjust;

            if (CurrentLocation.WindowLocation == WindowLocation.FullScreen)
            {
                // Full screen spans both halves plus the hinge from the origin and ignores the
                // taskbar: with a width of 1000 and a hinge of 40, it is 2040 pixels wide.
                TrySetPosition(new Point(0, 0), new Point((desktopWidth * 2) + hingeWidth, desktopHeight));
                // The button shows the compress icon in both maximized states and the expand icon
                // in all other states.
                compressExpandButton.Text = MainActivity.GetString(Resource.String.icon_compressView);
            }
            else if (CurrentLocation.WindowLocation == WindowLocation.MaximizeToActiveDesktop)
            {
                TrySetPosition(new Point(baseLeftX, topAdjust), new Point(baseLeftX + desktopWidth - rightHardAdjust, desktopHeight));
                compressExpandButton.Text = MainActivity.GetString(Resource.String.icon_compressView);
            }
            else
            {
                compressExpandButton.Text = MainActivity.GetString(Resource.String.icon_expandView);
                // The aligned cases split the half horizontally at desktopWidth / 2 + 1 and
                // vertically at desktopHeight / 2 + 1. The end of a left piece equals the start of
                // the matching right piece, so the two abut: with a width of 1000 and no taskbar,
                // both use x = 501.
                switch (CurrentLocation.WindowLocation)
                {
                    case WindowLocation.MaximizeToDesktop:
                        // Centres the frame over the middle two-thirds of its half. For example,
                        // with a width of 1200, a height of 900 and no top taskbar, it spans x
                        // 200..1000 and y 150..750.
                        TrySetPosition(new Point((secondDesktopLeftOffset) + (desktopWidth / 6), topAdjust + desktopHeight / 6),
                            new Point((secondDesktopLeftOffset) + (desktopWidth * 5 / 6), topAdjust + desktopHeight * 5 / 6));
                        break;
                    case WindowLocation.AlignedTopLeft:
                        TrySetPosition(new Point(baseLeftX, topAdjust), new Point(baseLeftX + desktopWidth / 2 + 1 - leftHardAdjust, desktopHeight / 2 + 1));
                        break;
                    case WindowLocation.AlignedTopRight:
                        TrySetPosition(new Point(baseLeftX, topAdjust), new Point(baseLeftX + desktopWidth - rightHardAdjust, desktopHeight / 2 + 1));
                        break;
                    case WindowLocation.AlignedBottomLeft:
                        TrySetPosition(new Point(baseLeftX, desktopHeight / 2 + 1), new Point(baseLeftX + desktopWidth / 2 + 1 - leftHardAdjust, desktopHeight));
                        break;
                    case WindowLocation.AlignedBottomRight:
                        TrySetPosition(new Point(baseLeftX, desktopHeight / 2 + 1), new Point(baseLeftX + desktopWidth - rightHardAdjust, desktopHeight));
                        break;
                    case WindowLocation.AlignedCenterLeft:
                        TrySetPosition(new Point(baseLeftX + desktopWidth / 2 + 1 - leftHardAdjust, 0 + topAdjust), new Point(baseLeftX + desktopWidth - rightHardAdjust, desktopHeight / 2 + 1));
                        break;
                    case WindowLocation.AlignedCenterRight:
                        TrySetPosition(new Point(baseLeftX + desktopWidth / 2 + 1 - leftHardAdjust, desktopHeight / 2 + 1), new Point(baseLeftX + desktopWidth - rightHardAdjust, desktopHeight));
                        break;
                    case WindowLocation.AlignedLeftFull:
                        TrySetPosition(new Point(baseLeftX, topAdjust), new Point(baseLeftX + (desktopWidth / 2) + 1 - leftHardAdjust, desktopHeight));
                        break;
                    case WindowLocation.AlignedRightFull:
                        TrySetPosition(new Point(baseLeftX + (desktopWidth / 2) + 1 - leftHardAdjust, topAdjust), new Point(baseLeftX + desktopWidth - rightHardAdjust, desktopHeight));
                        break;
                    case WindowLocation.Default:
                        // A stored Default start X is relative to its half (see
                        // ValidatePositionAndUpdateIfOutOfBound), so the half offset is added back
                        // here. The Y value is used unchanged.
                        var windowStart = new Point(secondDesktopLeftOffset + CurrentLocation.StartPosition.X, CurrentLocation.StartPosition.Y);
                        var windowEnd = new Point(CurrentLocation.EndPosition.X, CurrentLocation.EndPosition.Y);
                        TrySetPosition(windowStart, windowEnd);
                        break;
                    default:
                        // Any other location value reuses the remembered corners when both are
                        // present; otherwise the frame stays where it is.
                        if (OldLocation.StartPosition != null && OldLocation.EndPosition != null)
                        {
                            TrySetPosition(OldLocation.StartPosition, OldLocation.EndPosition);
                        }
                        break;
                }

            }
            // Raised once for each placement that was actually applied, after the layout
            // parameters are set.
            InvokeResizedEvent();
        }

        internal void SetWindowTitle(string newTitle)
        {
            SetWindowLogo(null, newTitle);
        }

        /// <summary>
        /// Only Default locations are changed; named locations are computed from geometry in
        /// SetLocation. The start is clamped so it stays at least minimumBuffer inside the desktop,
        /// and the end is pushed at least minimumBuffer past the start. Point is a mutable Android
        /// object, so these writes change the objects the caller passed in.
        /// </summary>
        private void ValidatePositionAndUpdateIfOutOfBound(WindowViewLocation value)
        {
            if (value.WindowLocation == WindowLocation.Default)
            {
                // Uses the desktop view height here, while X uses the cached desktopWidth.
                var applicableDesktopMaxHeight = desktopView.GetDesktopHeight();
                //Clicking on a sufficiently large application's icon generates a window that can't be moved
                //to proper visible areas. 1.5 times the AppMaxSize is imperically verified as enough to make
                //sure that a window is movable and is seen at the desired position after move.
                var minimumBuffer = (int)(this.MainActivity.DeviceConstants.AppMaxSize * 1.5);

                //Setting lower bound
                var start = value.StartPosition;
                var end = value.EndPosition;
                var startPositionX = Math.Max(0, start.X);
                // On the right half, an absolute X beyond one desktop width is turned into an X
                // relative to that half. An X between half and full width snaps to 0, the left
                // edge of the half.
                if (useDesktopAffinity
                    && MyDesktopAffiliation == DesktopAffiliation.RightDesktop)
                {
                    if (startPositionX > desktopWidth)
                    {
                        startPositionX -= desktopWidth;
                    }
                    else if (startPositionX > desktopWidth / 2)
                    {
                        startPositionX = 0;
                    }
                }
                // Example with width 1000, height 800 and AppMaxSize 100 (buffer 150): start (-30,
                // 900) becomes (0, 650), and end (200, 950) keeps X 200 because 200 >= 150.
                start.X = startPositionX;
                start.Y = Math.Max(0, start.Y);
                //Setting lower bounds


                //Setting upper bounds
                start.X = Math.Min(start.X, desktopWidth - minimumBuffer);
                start.Y = Math.Min(start.Y, applicableDesktopMaxHeight - minimumBuffer);

                // These two lines guarantee a minimum size of minimumBuffer in each direction,
                // even when the end was left of or above the clamped start.
                end.X = Math.Max(start.X + minimumBuffer, end.X);
                end.Y = Math.Max(start.Y + minimumBuffer, end.Y);
                //Setting upper bounds

                value.StartPosition = start;
                value.EndPosition = end;
            }
        }

        /// <summary>
        /// Returns false and changes nothing when either corner is null. Otherwise it stores the
        /// corners, sizes the frame to their difference, anchors it to the parent's top-left and
        /// offsets it with SetX/SetY. For example, (100, 50)–(500, 350) gives a 400×300 frame at x
        /// 100, y 50.
        /// </summary>
        public bool TrySetPosition(Point startPosition, Point endPosition)
        {
            if (startPosition != null && endPosition != null)
            {
                StartPosition = startPosition ?? throw new ArgumentNullException(nameof(startPosition));
                EndPosition = endPosition ?? throw new ArgumentNullException(nameof(endPosition));

                var newWidth = endPosition.X - startPosition.X;
                var newHeight = endPosition.Y - startPosition.Y;
                LayoutParams layoutParameters = new LayoutParams(newWidth, newHeight);
                layoutParameters.AddRule(LayoutRules.AlignParentLeft);
                layoutParameters.AddRule(LayoutRules.AlignParentTop);
                // Translation positions the frame while the layout rules keep its left and top at
                // the parent origin, so X and Y match the start corner.
                SetX(startPosition.X);
                SetY(startPosition.Y);
                LayoutParameters = layoutParameters;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Has to run before any other member, because almost all of them use MainActivity,
        /// desktopView or the header controls found here. The cast throws if the activity is not a
        /// MainActivity. CurrentLocation stays null until a caller runs SetLocation.
        /// </summary>
        public void Initialize(MainActivityBase mainActivity, string windowType, DesktopAffiliation affiliation)
        {
            Log.Info(TAG, "Inside Initialize");
            MainActivity = (MainActivity)mainActivity;
            desktopView = MainActivity.FindViewById<DesktopView>(Resource.Id.desktopView);
            useDesktopAffinity = MainActivity.LauncherSettings.UseDesktopAffinityForNativeWindows
                && MainActivity.LauncherSettings.SplitDesktopView;
            hingeWidth = MainActivity.LauncherSettings.HingeWidth;
            desktopWidth = desktopView.GetRealDesktopWidth(useDesktopAffinity);
            MyDesktopAffiliation = affiliation;
            // An unspecified affiliation is resolved to whichever desktop half was touched last.
            if (MyDesktopAffiliation == DesktopAffiliation.None)
            {
                MyDesktopAffiliation = desktopView.WasLeftDesktopTouchedLast
                    ? DesktopAffiliation.LeftDesktop : DesktopAffiliation.RightDesktop;
            }

            WindowType = windowType;
            headerBar = FindViewById<LinearLayout>(Resource.Id.HeaderBar);
            windowSpace = FindViewById<LinearLayout>(Resource.Id.WindowContent);
            windowLogo = FindViewById<CustomFontTextView>(Resource.Id.WindowLogo);
            compressExpandButton = FindViewById<CustomFontTextView>(Resource.Id.WindowTitleRevert);
            minimizeButton = FindViewById<CustomFontTextView>(Resource.Id.WindowTitleMinimize);
            closeButton = FindViewById<CustomFontTextView>(Resource.Id.WindowTitleClose);
            optionsButton = FindViewById<CustomFontTextView>(Resource.Id.WindowTitleOptions);
            // Dispose removes the same method groups, and delegates made from the same method and
            // target compare equal, so the handlers detach correctly.
            compressExpandButton.ConfigureAsyncButtonHandlers(OnCompressExpandButtonClick);
            closeButton.ConfigureAsyncButtonHandlers(OnCloseButtonClick);
            minimizeButton.ConfigureAsyncButtonHandlers(OnMinimizeButtonClickAsync);
            optionsButton.ConfigureAsyncButtonHandlers(OnOptionsButtonClickAsync);
            leftSideView = FindViewById<HorizontalScrollView>(Resource.Id.leftSideView);
            // Applies the corner radius and colours once now, because the settings events
            // registered next fire only on later changes.
            WinXSettingsChanged();
            // Registers last, because it attaches to leftSideView and needs that view found first.
            RegisterOrUnregisterEvents(true);
        }

        public void HideHeaderBar()
        {
            // Gone also removes the header from the layout, so the content takes its space.
            headerBar.Visibility = ViewStates.Gone;
        }

        public void ShowHeaderBar()
        {
            headerBar.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Only the active, non-minimized window responds. The child gets the first chance to
        /// handle the back press, and the window closes only when the child reports that it did not
        /// handle it.
        /// </summary>
        private async Task KeyboardService_BackKeyPressedAsync(object sender, System.EventArgs e)
        {
            var windowManager = MainActivity.WindowsManagerBase;
            if (windowManager.IsActiveView(this) && !windowManager.IsViewMinimized(this))
            {
                if (!await ChildWindow.TryToActOnBackbuttonPressAsync())
                {
                    OnCloseButtonClick(null, null);
                }
            }
        }

        private void WinXSettingsChanged(object sender = null, System.EventArgs e = null)
        {
            // Legacy mode uses square corners (radius 0). The default parameters let Initialize
            // call this directly as well as through settings events.
            var radius = MainActivity.LauncherSettings.IsLegacyWindows10Mode ? 0 : MainActivity.DeviceConstants.WideRadius;
            this.SetRoundedViewColorAndRadius(ThemeUtilities.WindowColor, radius, ThemeUtilities.OutlineColor1);
        }
        /// <summary>
        /// Frame touches and header touches reach OnTouch with the flag false, so the move
        /// threshold applies to them.
        /// </summary>
        private void WindowsViewLayout_Touch(object sender, Android.Views.View.TouchEventArgs e)
        {
            OnTouch(e, false);
        }

        /// <summary>
        /// Marker touches pass true, so OnTouch skips the frame's move threshold and keeps the
        /// intent that OnMarkerTouch set.
        /// </summary>
        private void OnTouchResizeMarker(object sender, Android.Views.View.TouchEventArgs e)
        {
            OnTouch(e, true);
        }

        /// <summary>
        /// Down chooses the intent and brings the frame forward. Move drags the frame and clears
        /// the markers. Up saves the result as a Default location and resets the drag state. Raw
        /// coordinates are screen coordinates, so the threshold check compares against the screen
        /// Y. Exceptions are logged rather than passed back into touch dispatch.
        /// </summary>
        private void OnTouch(Android.Views.View.TouchEventArgs e, bool resizeMarkersTouched)
        {
            try
            {
                if (e.Event.Action == MotionEventActions.Down)
                {
                    var touchedX = e.Event.RawX;
                    var touchedY = (int)e.Event.RawY;
                    // A frame touch starts a move only when free moving is allowed and the touch
                    // lies below MinDistanceToTriggerMove on screen. Otherwise the intent stays
                    // None and later Move events do nothing.
                    if (!resizeMarkersTouched && !MainActivity.LauncherSettings.DoNotMoveWindowsFreely
                        && touchedY > MainActivity.DeviceConstants.MinDistanceToTriggerMove)
                    {
                        existingTouchLocation = WindowTouchIntent.Move;
                    }
                    BaseUtilities.UpdateDynamicViewsVisibility(MainActivity, null, out bool rightSeeDivider, false);
                    MainActivity.WindowsManagerBase.BringWindowToFront(this);
                }
                else if (e.Event.Action == MotionEventActions.Move)
                {
                    if (existingTouchLocation != WindowTouchIntent.None)
                    {
                        MoveOrResize((int)e.Event.RawX, (int)e.Event.RawY);
                    }
                    RemoveWindowAlignmentMarkers();
                }
                else if (e.Event.Action == MotionEventActions.Up)
                {
                    if (existingTouchLocation != WindowTouchIntent.None)
                    {
                        // Saving as Default runs the bounds validation, so a window dragged mostly
                        // off screen is pulled back, and the position persists for this
                        // WindowType.
                        SetLocation(new WindowViewLocation
                        {
                            WindowLocation = WindowLocation.Default,
                            StartPosition = StartPosition,
                            EndPosition = EndPosition
                        });
                        InvokeResizedEvent();
                    }
                    // The frame is brought to front on every release, even a plain tap, which also
                    // refreshes the header colours.
                    BringToFront();
                    // Clearing the cursor baseline means the next drag starts with a baseline-only
                    // Move event.
                    oldCurserX = null;
                    oldCurserY = null;
                    existingTouchLocation = WindowTouchIntent.None;
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"OnTouch. Exception: {ex}");
            }
        }

        /// <summary>
        /// Removes whatever markers are currently tracked; it does nothing before the markers are
        /// first shown.
        /// </summary>
        private void RemoveWindowAlignmentMarkers()
        {
            RemoveWindowAlignmentMarkers(windowAlignmentDataList, markerIdToMarkerViewDictionary);
        }

        /// <summary>
        /// The marker's Tag carries the id set in ShowWindowAlignmentMarkers. The move and resize
        /// markers set their intent on Down and then reuse OnTouch for the drag. Alignment markers
        /// act only on Down, and the SetLocation they trigger removes every marker.
        /// </summary>
        private void OnMarkerTouch(object sender, Android.Views.View.TouchEventArgs e)
        {
            var tag = sender as RoundedIcon;
            if (tag != null)
            {
                switch ((int)tag.Tag)
                {
                    case (MoveMarkerId):
                        if (e.Event.Action == MotionEventActions.Down)
                        {
                            existingTouchLocation = WindowTouchIntent.Move;
                        }
                        OnTouchResizeMarker(sender, e);
                        break;
                    case (ResizeMarkerId):
                        if (e.Event.Action == MotionEventActions.Down)
                        {
                            existingTouchLocation = WindowTouchIntent.Resize;
                        }
                        OnTouchResizeMarker(sender, e);
                        break;
                    case (AlignTopLeftId):
                        if (e.Event.Action == MotionEventActions.Down)
                        {
                            SetLocation(WindowLocation.AlignedTopLeft);
                        }
                        break;
                    case (AlignLeftId):
                        if (e.Event.Action == MotionEventActions.Down)
                        {
                            SetLocation(WindowLocation.AlignedLeftFull);
                        }
                        break;
                    case (AlignBottomLeftId):
                        if (e.Event.Action == MotionEventActions.Down)
                        {
                            SetLocation(WindowLocation.AlignedBottomLeft);
                        }
                        break;
                    case (AlignBottomId):
                        if (e.Event.Action == MotionEventActions.Down)
                        {
                            SetLocation(WindowLocation.AlignedBottomRight);
                        }
                        break;
                    case (AlignBottomRightId):
                        if (e.Event.Action == MotionEventActions.Down)
                        {
                            SetLocation(WindowLocation.AlignedCenterRight);
                        }
                        break;
                    case (AlignRightId):
                        if (e.Event.Action == MotionEventActions.Down)
                        {
                            SetLocation(WindowLocation.AlignedRightFull);
                        }
                        break;
                    case (AlignTopRightId):
                        if (e.Event.Action == MotionEventActions.Down)
                        {
                            SetLocation(WindowLocation.AlignedCenterLeft);
                        }
                        break;
                    case (AlignTopId):
                        if (e.Event.Action == MotionEventActions.Down)
                        {
                            SetLocation(WindowLocation.AlignedTopRight);
                        }
                        break;
                    case (AlignCenterId):
                        if (e.Event.Action == MotionEventActions.Down)
                        {
                            SetLocation(WindowLocation.MaximizeToDesktop);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Move adds the pointer delta since the previous event to the stored start and keeps the
        /// current size. Resize keeps the start and puts the end corner under the raw pointer, so
        /// the bottom-right corner follows the finger in screen coordinates.
        /// </summary>
        private void MoveOrResize(int newX, int newY)
        {
            switch (existingTouchLocation)
            {
                case WindowTouchIntent.Move:
                    var oldX = newX;
                    var oldY = newY;
                    if (oldCurserX != null && oldCurserY != null)
                    {
                        // Example: with a previous pointer (500, 300), a new pointer (520, 310), a
                        // start of (100, 50) and a 400×300 frame, the new start is (120, 60) and
                        // the new end is (520, 360).
                        int leftPosition = (newX - oldCurserX.Value) + StartPosition.X;
                        int topPosition = (newY - oldCurserY.Value) + StartPosition.Y;
                        // base.Width and base.Height are the laid-out view size, not this class's
                        // Width and Height computed from the corners.
                        TrySetPosition(new Point(leftPosition, topPosition), new Point(leftPosition + base.Width, topPosition + base.Height));
                    }
                    // The baseline is updated on every Move event, including the first one, so
                    // each delta covers only one event.
                    oldCurserX = oldX;
                    oldCurserY = oldY;
                    break;
                case WindowTouchIntent.Resize:
                    TrySetPosition(StartPosition, new Point(newX, newY));
                    break;
            }
        }

        /// <summary>
        /// Raises the frame in its parent's drawing order and switches the header text to the
        /// active colour. BringBack switches it to the dull colour.
        /// </summary>
        public override void BringToFront()
        {
            base.BringToFront();
            ChangeButtonsFocusColor(true);
        }

        private void ChangeButtonsFocusColor(bool bringToFront)
        {
            var focusedColor = bringToFront ? ThemeUtilities.MyTextColor : ThemeUtilities.MyDullTextContrastColor;
            optionsButton.SetTextColor(focusedColor);
            windowLogo.SetTextColor(focusedColor);
            closeButton.SetTextColor(focusedColor);
            compressExpandButton.SetTextColor(focusedColor);
            minimizeButton.SetTextColor(focusedColor);
            windowLogo.SetTextColor(focusedColor);
        }

        /// <summary>
        /// Unknown type strings do nothing, leaving no child and no logo. FolderView and
        /// ImageViewer pass an empty title, so their title has to come later, for example through
        /// SetWindowTitle.
        /// </summary>
        public async Task AddScenarioViewAsync(string childViewType, string windowId, object input)
        {
            string title = string.Empty;
            string highlightingColor = "#FF2800";
            switch (childViewType)
            {
                case "Personalize":
                    var personalizeView = new PersonalizeView(MainActivity);
                    title = MainActivity.GetString(Resource.String.PersonalizeWindowTitle);
                    var icon = BaseUtilities.UpdateIconWithColor(Resource.String.icon_personalize, highlightingColor);
                    await ConfigureChildViewAsync(personalizeView, title, icon, windowId, input);
                    break;
                case "HelpPage":
                    var helpPageView = new HelpPageView(MainActivity);
                    title = MainActivity.GetString(Resource.String.HelpPageWindowTitle);
                    var iconHelp = BaseUtilities.UpdateIconWithColor(Resource.String.icon_help, highlightingColor);
                    await ConfigureChildViewAsync(helpPageView, title, iconHelp, windowId, input);
                    break;
                case "FolderView":
                    var folderView = new FolderView(MainActivity);
                    await ConfigureChildViewAsync(folderView, title, MainActivity.LauncherSettings.FolderOpenIcon, windowId, input);
                    break;
                case "ImageViewer":
                    var mediaViewer = new MediaViewer(MainActivity);
                    var iconImage = BaseUtilities.UpdateIconWithColor(Resource.String.icon_image, highlightingColor);
                    await ConfigureChildViewAsync(mediaViewer, title, iconImage, windowId, input);
                    break;
            }
        }

        /// <summary>
        /// Adds the child to the content area and stores it as childView, so ChildWindow works
        /// before the child initializes. The child is initialized last and gets this frame. The
        /// argument has to be both a View and an IWindow, or the casts throw.
        /// </summary>
        private async Task ConfigureChildViewAsync(IWindow childView, string windowTitle, string icon, string windowId, object input)
        {
            windowSpace.AddView((View)childView);
            this.childView = (View)childView;
            SetWindowLogo(icon, windowTitle);
            await childView.InitializeWindowAsync(this, windowId, input);
        }

        /// <summary>
        /// Does nothing before a child exists. Otherwise it notifies the child and dims the header.
        /// </summary>
        public void BringBack()
        {
            if (childView != null)
            {
                ChildWindow.OnMoveBackOrMinimizeShell();
                ChangeButtonsFocusColor(false);
            }
        }

        private void InvokeResizedEvent()
        {
            // The null-conditional call makes it harmless when there are no subscribers. Dispose
            // clears the subscriber list.
            WindowResized?.Invoke(this, new System.EventArgs());
        }

        /// <summary>
        /// Toggles between MaximizeToActiveDesktop and the remembered location. isDisposed is
        /// checked before and after the awaited press animation because the window can close during
        /// it. This is async void, so the catch is the only thing that stops an exception from
        /// escaping.
        /// </summary>
        private async void OnCompressExpandButtonClick(object sender, System.EventArgs e)
        {
            try
            {
                if (isDisposed)
                {
                    return;
                }
                await ((View)sender).ShowPressEffectAsync();
                if (isDisposed)
                {
                    return;
                }
                // The clone is taken first because SetLocation replaces OldLocation with the
                // location being left.
                var newPosition = OldLocation.Clone();
                MainActivity.WindowsManagerBase.BringWindowToFront(this);
                // When maximized, this restores the remembered location; otherwise it maximizes to
                // the active desktop. Either way the location being left becomes the new
                // OldLocation.
                SetLocation(CurrentLocation.WindowLocation == WindowLocation.MaximizeToActiveDesktop ? OldLocation : WindowViewLocation.Default(WindowLocation.MaximizeToActiveDesktop));
                // A restored Default location is placed again at the corners captured in the
                // clone, so the final position comes from those corners rather than the ones
                // SetLocation derived.
                if (CurrentLocation.WindowLocation == WindowLocation.Default)
                {
                    TrySetPosition(newPosition.StartPosition, newPosition.EndPosition);
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"OnCompressExpandButtonClick. Exception: {ex}");
            }
        }

        /// <summary>
        /// Without split view and affinity, this toggles only when the window is not already
        /// maximized to the active desktop, and it returns whether it acted. With both settings on,
        /// it goes full screen across both halves. It returns false only when disposed; a caught
        /// exception still returns true.
        /// </summary>
        public bool MaximizeView()
        {
            if (!MainActivity.LauncherSettings.SplitDesktopView ||
                !MainActivity.LauncherSettings.UseDesktopAffinityForNativeWindows)
            {
                if (CurrentLocation.WindowLocation != WindowLocation.MaximizeToActiveDesktop)
                {
                    // The toggle is async void, so true is returned before the toggle finishes.
                    OnCompressExpandButtonClick(null, null);
                    return true;
                }
                return false;
            }

            try
            {
                if (isDisposed)
                {
                    return false;
                }
                MainActivity.WindowsManagerBase.BringWindowToFront(this);

                var position = WindowViewLocation.Default(WindowLocation.FullScreen);
                SetLocation(position);
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"MaximizeView. Exception: {ex}");
            }
            return true;
        }

        /// <summary>
        /// Toggles unconditionally, so on a window that is not maximized this maximizes it.
        /// </summary>
        public void CompressView()
        {
            Log.Info(TAG, $"Window location: {CurrentLocation.WindowLocation}");
            OnCompressExpandButtonClick(null, null);
        }

        private async void OnCloseButtonClick(object sender, System.EventArgs e)
        {
            await ((View)sender).ShowPressEffectAsync();
            CloseView();
        }

        /// <summary>
        /// Hides the child, removes the frame from the window manager and removes any markers,
        /// which may sit on the desktop view rather than in this frame. It notifies the child and
        /// then disposes. The child is notified before Dispose because Dispose sets childView to
        /// null.
        /// </summary>
        public void CloseView()
        {
            try
            {
                if (childView != null)
                {
                    childView.Visibility = ViewStates.Gone;
                }
                MainActivity.WindowsManagerBase.RemoveView(this);
                RemoveWindowAlignmentMarkers();
                ChildWindow?.OnViewClosed();
                Dispose();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"CloseView. Exception: {ex}");
            }
        }
        /// <summary>
        /// The window manager minimizes the frame first, then the child is told it moved back.
        /// </summary>
        private async void OnMinimizeButtonClickAsync(object sender, System.EventArgs e)
        {
            try
            {
                if (isDisposed)
                {
                    return;
                }
                await ((View)sender).ShowPressEffectAsync();
                if (isDisposed)
                {
                    return;
                }
                MainActivity.WindowsManagerBase.MinimizeView(this);
                ChildWindow.OnMoveBackOrMinimizeShell();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"OnMinimizeButtonClickAsync. Exception: {ex}");
            }
        }
        /// <summary>
        /// Builds a new menu anchored to the options button on every tap. Items are inflated first
        /// so they can be hidden based on the current location before the menu is shown.
        /// </summary>
        private async void OnOptionsButtonClickAsync(object sender, System.EventArgs e)
        {
            try
            {
                if (isDisposed)
                {
                    return;
                }
                await ((View)sender).ShowPressEffectAsync();
                if (isDisposed)
                {
                    return;
                }
                MainActivity.WindowsManagerBase.BringWindowToFront(this);
                var popUpMenu = new IconizedMenu(this.MainActivity, optionsButton);
                popUpMenu.SetMenuItemClickedEventHandler(Menu_MenuItemClick);
                popUpMenu.Inflate(Resource.Menu.menu_window, null);
                DisablePopupMenuItemBasedOnCurrentLocation(popUpMenu);
                popUpMenu.Show();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"CloseView. Exception: {ex}");
            }
        }

        /// <summary>
        /// Restore is hidden by default. When the window is maximized to the active desktop, Expand
        /// is hidden and Restore is shown instead; both map to the same toggle.
        /// </summary>
        private void DisablePopupMenuItemBasedOnCurrentLocation(IconizedMenu menu)
        {
            menu.HideMenuItem(Resource.Id.restore);
            if (CurrentLocation.WindowLocation == WindowLocation.MaximizeToActiveDesktop)
            {
                menu.HideMenuItem(Resource.Id.expand);
                menu.UnhideMenuItem(Resource.Id.restore);
            }
        }

        /// <summary>
        /// Dispatches menu choices. Expand and Restore both toggle, and More opens a Personalize
        /// window with the same desktop affiliation. Exceptions are swallowed, so a failed action
        /// leaves the window as it was.
        /// </summary>
        private void Menu_MenuItemClick(object sender, EventArgs e)
        {
            try
            {
                var menuItem = sender as PopupMenuItemControl;
                switch (menuItem.ItemId)
                {
                    case Resource.Id.init:
                        ShowWindowAlignmentMarkers();
                        break;
                    case Resource.Id.minimize:
                        OnMinimizeButtonClickAsync(null, null);
                        break;
                    case Resource.Id.expand:
                    case Resource.Id.restore:
                        OnCompressExpandButtonClick(null, null);
                        break;
                    case Resource.Id.more:
                        MainActivity.WindowsManagerBase.CreateNewWindowAsync(
                            "Personalize", "Personalize",
                            MyDesktopAffiliation, 9);
                        break;
                    case Resource.Id.close:
                        OnCloseButtonClick(null, null);
                        break;
                }
            }
            catch
            {
                //Do nothing
            }
        }

        /// <summary>
        /// Builds data for eleven markers. Resize and move attach to this frame, and the other nine
        /// attach to the desktop view. Each alignment entry records the WindowLocation it applies,
        /// which ShowWindowAlignmentMarkers uses to skip the current one.
        /// </summary>
        private IList<WindowAlignmentData> GetWindowAlignmentDataList()
        {
            var taskbarThickness = desktopView.GetTaskbarThickness();

            var leftTaskbarAdjust = MainActivity.LauncherSettings.CurrentTaskbarPosition == TaskbarPosition.Left ? taskbarThickness : 0;
            var rightAdjust = MainActivity.LauncherSettings.CurrentTaskbarPosition == TaskbarPosition.Right ? taskbarThickness : 0;

            // Subtracting one button height keeps the bottom row of markers inside the desktop.
            var actualDesktopHeight = desktopView.GetDesktopHeight() - MainActivity.DeviceConstants.ButtonSize;
            // Left-anchored markers start at the right half's offset when the window belongs to
            // that half; otherwise they start past a left taskbar.
            var leftAdjust = useDesktopAffinity && MyDesktopAffiliation == DesktopAffiliation.RightDesktop
                    ? desktopWidth + hingeWidth : leftTaskbarAdjust;
            // Right-anchored markers get a negative X, moving them left by a right taskbar's
            // thickness, or by one half plus the hinge when the window belongs to the left half.
            var xAdjust = !useDesktopAffinity || MyDesktopAffiliation == DesktopAffiliation.RightDesktop
                    ? - rightAdjust : -desktopWidth - hingeWidth;
            // Horizontal centre column for the top, bottom and centre markers. For the right half
            // with a width of 1000 and a hinge of 40, this is 1540.
            var xAdjustCenter = useDesktopAffinity && MyDesktopAffiliation == DesktopAffiliation.RightDesktop
                    ? desktopWidth * 3 / 2 + hingeWidth : desktopWidth / 2 - hingeWidth;

            List<WindowAlignmentData> dataList = new List<WindowAlignmentData>();
            dataList.Add(new WindowAlignmentData()
            {
                Id = ResizeMarkerId,
                LayoutRules = new LayoutRules[] { LayoutRules.AlignParentRight, LayoutRules.AlignParentBottom },
                Parent = this,
                Position = new Point(0, 0),
                TextIconResource = Resource.String.icon_resizeWindowMarker,
                BackGroundColor = Android.Graphics.Color.Red,
                WindowLocation = WindowLocation.Default
            });
            dataList.Add(new WindowAlignmentData()
            {
                Id = MoveMarkerId,
                LayoutRules = new LayoutRules[] { LayoutRules.AlignParentLeft, LayoutRules.AlignParentTop },
                Parent = this,
                Position = new Point(GetMoveMarkerPositionToSet(), 0),
                TextIconResource = Resource.String.icon_move,
                BackGroundColor = Android.Graphics.Color.Red,
                WindowLocation = WindowLocation.Default
            });
            dataList.Add(new WindowAlignmentData()
            {
                Id = AlignTopLeftId,
                LayoutRules = new LayoutRules[] { LayoutRules.AlignParentLeft, LayoutRules.AlignParentTop },
                Parent = desktopView,
                Position = new Point(leftAdjust, 0),
                TextIconResource = Resource.String.icon_alignTopLeft,
                BackGroundColor = Android.Graphics.Color.Black,
                WindowLocation = WindowLocation.AlignedTopLeft
            });
            dataList.Add(new WindowAlignmentData()
            {
                Id = AlignLeftId,
                LayoutRules = new LayoutRules[] { LayoutRules.AlignParentLeft, LayoutRules.AlignParentTop },
                Parent = desktopView,
                Position = new Point(leftAdjust, actualDesktopHeight / 2),
                TextIconResource = Resource.String.icon_alignLeft,
                BackGroundColor = Android.Graphics.Color.Black,
                WindowLocation = WindowLocation.AlignedLeftFull
            });
            dataList.Add(new WindowAlignmentData()
            {
                Id = AlignBottomLeftId,
                LayoutRules = new LayoutRules[] { LayoutRules.AlignParentLeft, LayoutRules.AlignParentTop },
                Parent = desktopView,
                Position = new Point(leftAdjust, actualDesktopHeight),
                TextIconResource = Resource.String.icon_alignBottomLeft,
                BackGroundColor = Android.Graphics.Color.Black,
                WindowLocation = WindowLocation.AlignedBottomLeft
            });
            dataList.Add(new WindowAlignmentData()
            {
                Id = AlignBottomId,
                LayoutRules = new LayoutRules[] { LayoutRules.AlignParentLeft, LayoutRules.AlignParentTop },
                Parent = desktopView,
                Position = new Point(xAdjustCenter, actualDesktopHeight),
                TextIconResource = Resource.String.icon_alignBottom,
                BackGroundColor = Android.Graphics.Color.Black,
                WindowLocation = WindowLocation.AlignedBottomRight
            });

            dataList.Add(new WindowAlignmentData()
            {
                Id = AlignBottomRightId,
                LayoutRules = new LayoutRules[] { LayoutRules.AlignParentRight, LayoutRules.AlignParentTop },
                Parent = desktopView,
                Position = new Point(xAdjust, actualDesktopHeight),
                TextIconResource = Resource.String.icon_alignBottomRight,
                BackGroundColor = Android.Graphics.Color.Black,
                WindowLocation = WindowLocation.AlignedBottomRight
            });
            dataList.Add(new WindowAlignmentData()
            {
                Id = AlignRightId,
                LayoutRules = new LayoutRules[] { LayoutRules.AlignParentRight, LayoutRules.AlignParentTop },
                Parent = desktopView,
                Position = new Point(xAdjust, actualDesktopHeight / 2),
                TextIconResource = Resource.String.icon_alignRight,
                BackGroundColor = Android.Graphics.Color.Black,
                WindowLocation = WindowLocation.AlignedRightFull
            });
            dataList.Add(new WindowAlignmentData()
            {
                Id = AlignTopRightId,
                LayoutRules = new LayoutRules[] { LayoutRules.AlignParentRight, LayoutRules.AlignParentTop },
                Parent = desktopView,
                Position = new Point(xAdjust, 0),
                TextIconResource = Resource.String.icon_alignTopRight,
                BackGroundColor = Android.Graphics.Color.Black,
                WindowLocation = WindowLocation.AlignedTopRight
            });
            dataList.Add(new WindowAlignmentData()
            {
                Id = AlignTopId,
                LayoutRules = new LayoutRules[] { LayoutRules.AlignParentLeft, LayoutRules.AlignParentTop },
                Parent = desktopView,
                Position = new Point(xAdjustCenter, 0),
                TextIconResource = Resource.String.icon_alignTop,
                BackGroundColor = Android.Graphics.Color.Black,
                WindowLocation = WindowLocation.AlignedTopRight
            });
            dataList.Add(new WindowAlignmentData()
            {
                Id = AlignCenterId,
                LayoutRules = new LayoutRules[] { LayoutRules.AlignParentLeft, LayoutRules.AlignParentTop },
                Parent = desktopView,
                Position = new Point(xAdjustCenter, actualDesktopHeight / 2),
                TextIconResource = Resource.String.icon_restoreWindowFromMaximized,
                BackGroundColor = Android.Graphics.Color.Black,
                WindowLocation = WindowLocation.MaximizeToDesktop
            });

            return dataList;
        }

        /// <summary>
        /// Centres the move marker over the frame: with a Width of 600 and a ButtonSize of 48, it
        /// sits at x 276.
        /// </summary>
        private int GetMoveMarkerPositionToSet() => (Width - MainActivity.DeviceConstants.ButtonSize) / 2;

        /// <summary>
        /// Removes any existing markers first, so opening the menu option again does not stack
        /// duplicates. When the location is Default, every marker is shown. Otherwise only markers
        /// whose WindowLocation equals the current one are skipped, which keeps resize and move
        /// always visible. Failures are ignored, so markers created before a failure stay shown and
        /// tracked.
        /// </summary>
        private void ShowWindowAlignmentMarkers()
        {
            try
            {
                RemoveWindowAlignmentMarkers();
                windowAlignmentDataList = GetWindowAlignmentDataList();
                markerIdToMarkerViewDictionary = new Dictionary<int, RoundedIcon>();
                foreach (var data in windowAlignmentDataList)
                {
                    if (CurrentLocation.WindowLocation == WindowLocation.Default ||
                        CurrentLocation.WindowLocation != data.WindowLocation)
                    {
                        var markerIcon = new RoundedIcon(this.MainActivity)
                        {
                            ButtonIcon = MainActivity.GetString(data.TextIconResource),
                            Tag = data.Id
                        };
                        markerIcon.Touch += OnMarkerTouch;
                        data.Parent.AddView(markerIcon);
                        markerIcon.SetX(data.Position.X);
                        markerIcon.SetY(data.Position.Y);
                        markerIcon.SetRoundedBackgroundColor(data.BackGroundColor);
                        // AddView gave the marker its parent's layout parameters. The rules are
                        // added to those parameters, which the cast expects to be RelativeLayout
                        // parameters.
                        var layoutParams = ((RelativeLayout.LayoutParams)markerIcon.LayoutParameters);

                        foreach (var rule in data.LayoutRules)
                        {
                            layoutParams.AddRule(rule);
                        }
                        // Add throws on a duplicate key; the ids in the data list are distinct.
                        markerIdToMarkerViewDictionary.Add(data.Id, markerIcon);
                    }
                }
            }
            catch
            {
                //Ignore
            }
        }

        /// <summary>
        /// For each tracked marker, this unsubscribes, detaches it from the parent it was added to
        /// and disposes it. Both collections are then emptied in place, so a second call finds
        /// nothing to remove. The parameters shadow the fields with the same names.
        /// </summary>
        private void RemoveWindowAlignmentMarkers(IList<WindowAlignmentData> windowAlignmentDataList, Dictionary<int, RoundedIcon> markerIdToMarkerViewDictionary)
        {
            if (windowAlignmentDataList != null && markerIdToMarkerViewDictionary != null)
            {
                foreach (var data in windowAlignmentDataList)
                {
                    if (markerIdToMarkerViewDictionary.ContainsKey(data.Id))
                    {
                        var markerIcon = markerIdToMarkerViewDictionary[data.Id];
                        markerIcon.Touch -= OnMarkerTouch;
                        data.Parent.RemoveView(markerIcon);
                        markerIcon.Dispose();
                    }
                }
                markerIdToMarkerViewDictionary.Clear();
                windowAlignmentDataList.Clear();
            }
        }

        /// <summary>
        /// Does nothing once MainActivity is null, so Dispose has to call it before clearing that
        /// field. Exceptions are ignored, so a failed detach does not stop disposal.
        /// </summary>
        private void RegisterOrUnregisterEvents(bool register)
        {
            try
            {
                if (this.MainActivity != null)
                {
                    if (register)
                    {
                        this.MainActivity.LauncherSettings.TransparencyChanged += WinXSettingsChanged;
                        this.MainActivity.LauncherSettings.ThemeColorChanged += WinXSettingsChanged;
                        this.MainActivity.LauncherSettings.LauncherStyleChanged += WinXSettingsChanged;
                        this.MainActivity.KeyboardService.BackKeyPressedAsync += KeyboardService_BackKeyPressedAsync;
                        leftSideView.Touch += WindowsViewLayout_Touch;
                        Touch += WindowsViewLayout_Touch;
                    }
                    else
                    {
                        this.MainActivity.LauncherSettings.TransparencyChanged -= WinXSettingsChanged;
                        this.MainActivity.LauncherSettings.ThemeColorChanged -= WinXSettingsChanged;
                        this.MainActivity.LauncherSettings.LauncherStyleChanged -= WinXSettingsChanged;
                        this.MainActivity.KeyboardService.BackKeyPressedAsync -= KeyboardService_BackKeyPressedAsync;
                        leftSideView.Touch -= WindowsViewLayout_Touch;
                        Touch -= WindowsViewLayout_Touch;
                    }
                }
            }
            catch
            {
                //Ignored
            }
        }

        /// <summary>
        /// The guard makes repeated disposal a no-op. Handlers are detached before MainActivity,
        /// leftSideView and the buttons are released, because detaching reads them. isDisposed is
        /// set even when disposing is false; the async button handlers check it after their awaits.
        /// base.Dispose then releases the view itself.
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
                WindowResized = null;
                compressExpandButton.RemoveButtonHandlers(OnCompressExpandButtonClick);
                closeButton.RemoveButtonHandlers(OnCloseButtonClick);
                minimizeButton.RemoveButtonHandlers(OnMinimizeButtonClickAsync);
                optionsButton.RemoveButtonHandlers(OnOptionsButtonClickAsync);
                RegisterOrUnregisterEvents(false);
                leftSideView = null;
                desktopView = null;
                MainActivity = null;
                childView = null;

                //Disposing resources
                windowLogo?.Dispose();
                compressExpandButton?.Dispose();
                minimizeButton?.Dispose();
                closeButton?.Dispose();
                optionsButton?.Dispose();
                //Disposing resources

                Log.Debug(TAG, "Disposed");
            }
            isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
