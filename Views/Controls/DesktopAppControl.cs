/*
 * A launcher desktop item that shows either an app shortcut or a hosted widget on a grid of cells.
 * The grid and span setters turn cell coordinates into pixel position and layout size using the
 * cell sizes from DesktopViewReference, so that reference must be set before they run. A touch
 * Down records where and when the touch began and posts a 400 ms delayed callback that tries a
 * long click. Move events drag the control, and Up either snaps it to a cell and saves it through
 * the app service or treats the touch as a click. The popup menu and the resize dialog change the
 * desktop id or the spans, and each of these changes saves the new state.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Widgets;
using AndroidX.Fragment.App;

using Resource = Com.TalmeRex.Launcher.WinX.Resource;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
	public class DesktopAppControl : DesktopAppControlBase, IDesktopAppControl, IResizableControl, View.IOnTouchListener
	{
		/// <summary>
		/// Log tag used by the Log.Error calls in this class.
		/// </summary>
		private static readonly string TAG = "TalmeRexWinX_" + nameof(DesktopAppControl);

		/// <summary>
		/// Set on each Down. OnUp and OnLongClick compare it with a 400 ms threshold to tell a tap
		/// from a hold.
		/// </summary>
		private DateTime timeOfClickingDown;
		/// <summary>
		/// Stays true from Down until OnUp clears it. OnLongClick requires it, so a delayed
		/// callback that fires after Up does nothing.
		/// </summary>
		private bool touchDownHappened;
		/// <summary>
		/// Screen coordinates at Down. Later positions are compared with it against the motion
		/// distance threshold.
		/// </summary>
		private Point rawLocationAtDown;
		/// <summary>
		/// Makes sure move mode is entered only once per drag.
		/// </summary>
		private bool isMoving;
		/// <summary>
		/// Created in Initialize with OnTouchCallback as its callback, and posted with a 400 ms
		/// delay on every Down.
		/// </summary>
		protected WeakHandler handler;

		/// <summary>
		/// Last raw pointer position seen by Move. A null value means the next Move only records
		/// the point and does not shift the view. OnUp resets both fields.
		/// </summary>
		private int? oldCurserX;
		private int? oldCurserY;

		private int gridX;
		private int gridY;
		private int spanY;
		private int spanX;
		/// <summary>
		/// Latest raw point from a Move event. It is null after Up, and OnLongClick passes it to
		/// the motion check.
		/// </summary>
		private Point rawLocationDuringMove;

		/// <summary>
		/// Time of the previous single click, used for double-click detection. It is reset to
		/// MinValue after a double click fires.
		/// </summary>
		private DateTime clickTime;

		public DesktopAppControl(Context context)
			: base(context)
		{ }

		public DesktopAppControl(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{ }

		public DesktopAppControl(Context context, IAttributeSet attrs, int defStyleAttr)
			: base(context, attrs, defStyleAttr)
		{ }

		protected DesktopAppControl(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{ }

		/// <summary>
		/// Assigned only for widgets, and only when the widget host returns a view.
		/// </summary>
		public View WidgetHostView { get; private set; }

		public int DesktopId { get; set; }

		public IDesktopView DesktopViewReference { get; set; }

		public bool SupportSmoothResize => false;

		public bool IsWidthChangeable => AppType == AppType.Widget;

		public bool SupportsResettingSize => AppType != AppType.Widget;

		/// <summary>
		/// The setter clamps any value at or past CellsCountX to the last column and saves that.
		/// Values below zero pass through unchanged. Example: CellsCountX 5 and value 7 give gridX
		/// 4, which is saved, and x = 4 * cellWidth + left padding.
		/// </summary>
		public int GridX
		{
			get => gridX;
			set
			{
				if (MainActivity.LauncherSettings.CellsCountX <= value)
				{
					value = MainActivity.LauncherSettings.CellsCountX - 1;
					// Assigned before saving so that PersistToLocalStorage reads the clamped
					// column through GridX.
					gridX = value;
					PersistToLocalStorage();
				}
				gridX = value;
				int xLocation = (DesktopViewReference.GetCellWidth() * value) + BaseUtilities.LeftDesktopPadding;
				SetX(xLocation);
			}
		}

		/// <summary>
		/// Same rules as GridX, but for rows, using CellsCountY, the cell height and the top
		/// padding.
		/// </summary>
		public int GridY
		{
			get => gridY;
			set
			{
				if (MainActivity.LauncherSettings.CellsCountY <= value)
				{
					value = MainActivity.LauncherSettings.CellsCountY - 1;
					gridY = value;
					PersistToLocalStorage();
				}
				gridY = value;
				int yLocation = (DesktopViewReference.GetCellHeight() * value) + BaseUtilities.TopDesktopPadding;
				SetY(yLocation);
			}
		}

		/// <summary>
		/// The setter clamps the span to at least 1. Widgets take span * cellWidth; other items
		/// take exactly one cell width at span 1 and wrap content otherwise. A changed value
		/// rescales the icon through SetAppSize, which assigns SpanX = spanX again. That repeat
		/// call sees an equal value and skips SetAppSize, so there is no loop.
		/// </summary>
		public virtual int SpanX
		{
			get => spanX;
			set
			{
				// True whenever the requested value differs from the stored one, including the
				// first assignment.
				var isInitializing = value != spanX;
				spanX = Math.Max(1, value);
				int cellWidth = DesktopViewReference.GetCellWidth();
				int newWidth = SpanX * cellWidth;
				LayoutParameters.Width = AppType == AppType.Widget ? newWidth : spanX == 1 ? cellWidth : ViewGroup.LayoutParams.WrapContent;
				if (isInitializing)
				{
					SetAppSize(MainActivity.LauncherSettings.DesktopAppSize);
				}
				RequestLayout();

				// With the label below the icon it may use the whole span width.
				if (Orientation == Orientation.Vertical)
				{
					labelTextView.SetMaxWidth(newWidth);
				}
				else
				{
					// With the label beside the icon, the margin and icon size are subtracted.
					// Example: span 2, cell 100, margin 8, icon 48 gives 200 - 8 - 48 = 144.
					int maxWidth = newWidth - MainActivity.DeviceConstants.ControlMargin - MainActivity.LauncherSettings.DesktopAppSize;
					labelTextView.SetMaxWidth(maxWidth);
				}
			}
		}

		/// <summary>
		/// The setter clamps the span to at least 1. Widgets get SpanY * cellHeight; other items
		/// get one cell height or wrap content. A changed value goes through SetAppSize, as in
		/// SpanX.
		/// </summary>
		public int SpanY
		{
			get => spanY;
			set
			{
				var isInitializing = value != spanY;
				spanY = Math.Max(1, value);
				int cellHeight = DesktopViewReference.GetCellHeight();
				LayoutParameters.Height = AppType == AppType.Widget ? SpanY * cellHeight : spanX == 1 ? cellHeight : WindowManagerLayoutParams.WrapContent;
				if (isInitializing)
				{
					SetAppSize(MainActivity.LauncherSettings.DesktopAppSize);
				}
				RequestLayout();
			}
		}

		public override string ToString()
		{
			return $"{base.ToString()},DesktopId:{DesktopId}, GridX:{gridX}, GridY:{gridY}";
		}

		public override bool OnTouchEvent(MotionEvent e)
		{
			// For non-widget items the event goes to the parent view, and the parent's result is
			// returned.
			if (AppType != AppType.Widget)
			{
				return ((View)Parent).OnTouchEvent(e);
			}
			else
			{
				return base.OnTouchEvent(e);
			}
		}

		public override bool OnDragEvent(DragEvent e)
		{
			// Drag events are handled entirely by the desktop view.
			return DesktopViewReference.OnDragEvent(e);
		}

		protected override void SetCustomConfiguration()
		{
			base.SetCustomConfiguration();
			// Apps listen on their inner layout, while widgets listen on the whole control. A
			// widget's original child controls are hidden in Initialize.
			if (AppType != AppType.Widget)
			{
				AppControlLayout.SetOnTouchListener(this);
			}
			else
			{
				SetOnTouchListener(this);
			}

			// This setting forces the label below the icon whatever the orientation.
			if (MainActivity.LauncherSettings.KeepLabelAlwaysBelowIcon)
			{
				Orientation = Orientation.Vertical;
				SetTextViewGravity(Android.Content.Res.Orientation.Portrait);
			}
		}

		/// <summary>
		/// Copies the stored placement into the control, sets up the widget view for widgets, and
		/// creates the long-press handler.
		/// </summary>
		public override void Initialize(Data.App.App app, bool loadImage = true)
		{
			base.Initialize(app, loadImage);
			if (app is DesktopApp desktopApp)
			{
				DesktopId = desktopApp.DesktopId;
				// Spans are set before the grid position, and GridX/GridY can save, so the spans
				// must already be correct at that point.
				SpanX = desktopApp.SpanX;
				SpanY = desktopApp.SpanY;
				// gridY is assigned directly first because the GridX setter may call
				// PersistToLocalStorage, which reads GridY. Without this line a clamped column
				// would be saved with row 0.
				gridY = desktopApp.GridY;
				GridX = desktopApp.GridX;
				GridY = desktopApp.GridY;
				if (AppType == AppType.Widget)
				{
					HideOriginalChildControls();
					var widget = MainActivity.AppWidgetHost.CreateView(desktopApp.PackageName);
					if (widget != null)
					{
						// Stored spans of 0 mean the widget size was never computed. The
						// SpanX/SpanY setters already raised the control to 1, so the check reads
						// desktopApp. Example: smallest dimension 1000 and 5 columns give 200 px
						// per cell, and a minimum width of 250 gives 250 / 200 + 1 = 2, capped at
						// CellsCountX.
						if (widget.AppWidgetInfo != null && desktopApp.SpanX == 0 && desktopApp.SpanY == 0)
						{
							int minWidthInDp = widget.AppWidgetInfo.MinWidth;
							int minHeightInDp = widget.AppWidgetInfo.MinHeight;
							// The same smallest dimension is used for both axes, so the result
							// does not depend on orientation.
							int smallestDimension = Math.Min(DesktopViewReference.GetDesktopWidth(true), DesktopViewReference.GetDesktopHeight());
							int cellsCountX = MainActivity.LauncherSettings.CellsCountX;
							int cellsCountY = MainActivity.LauncherSettings.CellsCountY;

							int widthOfCell = smallestDimension / cellsCountX;
							int heightOfCell = smallestDimension / cellsCountY;

							SpanX = desktopApp.SpanX = Math.Min(cellsCountX, (minWidthInDp / widthOfCell) + 1);
							SpanY = desktopApp.SpanY = Math.Min(cellsCountY, (minHeightInDp / heightOfCell) + 1);
						}

						WidgetHostView = widget;
						widget.DesktopAppControl = this;
						AddView(WidgetHostView);
					}
				}
			}
			// Runs OnTouchCallback when the delay posted on Down elapses.
			var dClickCallback = new Action(() =>
			{
				OnTouchCallback();
			});
			handler = new WeakHandler(dClickCallback);
		}

		/// <summary>
		/// Handles the resize and desktop-move items and passes other items to the base class. Any
		/// exception is logged and swallowed.
		/// </summary>
		protected override void OnMenuItemClick(object sender, EventArgs e)
		{
			try
			{
				var itemId = ((PopupMenuItemControl)sender).ItemId;
				if (itemId == Resource.Id.menu_alignOrResize)
				{
					if (!BaseUtilities.IsAppLayoutFrozen(MainActivity))
					{
						const string frag = "appResize_fragment";
						// Any earlier resize control is disposed before a new one is built and
						// shown in a dialog.
						resizeControl?.Dispose();
						resizeControl = new ResizeControl(MainActivity);
						dialogFrag = new TransparentDialogFragment(resizeControl);
						resizeControl.Initialize(this);
						dialogFrag.Show(MainActivity.SupportFragmentManager, frag);
					}
				}
				else if (itemId == Resource.Id.menu_move_to_next_desktop)
				{
					if (!BaseUtilities.IsAppLayoutFrozen(MainActivity))
					{
						// Moving to the next desktop is allowed only when the current desktop
						// holds more than one app. CustomMenuSetup hides the item under the same
						// condition.
						if (DesktopViewReference.CountOfApps(DesktopId) > 1)
						{
							TryChangingDesktopId(DesktopId + 1, true, true);
						}
						else
						{
							BaseUtilities.ShowToast(MainActivity, Resource.String.toast_error_during_move_next);
						}
					}
				}
				else if (itemId == Resource.Id.menu_move_to_previous_desktop)
				{
					if (!BaseUtilities.IsAppLayoutFrozen(MainActivity))
					{
						bool yes = false;
						// Desktop 0 has no previous desktop, so that case, like a refused move,
						// shows the error toast.
						if (DesktopId > 0)
						{
							yes = TryChangingDesktopId(DesktopId - 1, true, false);
						}
						if (!yes)
						{
							BaseUtilities.ShowToast(MainActivity, Resource.String.toast_error_during_move_previous);
						}
					}
				}
				else
				{
					base.OnMenuItemClick(sender, e);
				}
			}
			catch (Exception ex)
			{
				Log.Error(TAG, $"OnMenuItemClick. Exception: {ex}");
			}
		}

		/// <summary>
		/// Returns false without calling the desktop view when the id is unchanged. Otherwise it
		/// returns whatever the desktop view's update reports.
		/// </summary>
		private bool TryChangingDesktopId(int newDesktopId, bool persistToStorage = true, bool incrementDesktopIdIfNeeded = false)
		{
			int oldDesktopId = DesktopId;
			return oldDesktopId != newDesktopId && DesktopViewReference.TryUpdateAppDesktopId(this, oldDesktopId, newDesktopId, persistToStorage, incrementDesktopIdIfNeeded);
		}

		/// <summary>
		/// Saves label, grid, spans, desktop, parent and secure flag. If the last drop flagged the
		/// control for disposal, the flag is cleared before Dispose so this happens once.
		/// </summary>
		protected override void PersistToLocalStorage()
		{
			MainActivity.AppService.UpdateDesktopAppLocationToLocalStorage(Label, this, GridX, GridY, SpanX, SpanY, DesktopId, ParentId, IsSecure);
			if (disposeAppControlAfterMove)
			{
				disposeAppControlAfterMove = false;
				Dispose();
			}
		}

		/// <summary>
		/// Icon size is the span times the configured size. Example: size 48 and spans 2x2 give a
		/// 96x96 icon.
		/// </summary>
		public override void SetAppSize(int size)
		{
			View iconView = IconView;

			var parms = (FrameLayout.LayoutParams)iconView.LayoutParameters;
			var iconWidth = SpanX * size;
			var iconHeight = SpanY * size;
			parms.Width = iconWidth;
			parms.Height = iconHeight;
			iconView.LayoutParameters = parms;
			// Reapplies the width and label limits. The value is unchanged, so the setter does not
			// call back into this method.
			SpanX = spanX;
		}

		/// <summary>
		/// Handles Down, Move and Up. For other actions, widgets return false so standard touch
		/// handling continues, while app items consume the event.
		/// </summary>
		public virtual bool OnTouch(View v, MotionEvent e)
		{
			var rawX = (int)e.RawX;
			var rawY = (int)e.RawY;
			switch (e.Action)
			{
				case MotionEventActions.Move:
					rawLocationDuringMove = new Point(rawX, rawY);
					if (CanAppBeMovedWithTouch)
					{
						// The first Move of a drag enters move mode and shows the grid marks.
						if (!isMoving)
						{
							isMoving = true;
							EnableMoveMode();
							DesktopViewReference.ChangeGridMarksVisibility(true);
						}
						// While dragging, the view follows the pointer without snapping or saving.
						Move(rawX, rawY, false, false);

						// Once the finger has travelled past the threshold from Down, the popup
						// menu is dismissed.
						if (BaseUtilities.IsQualifiedForMotion(rawLocationAtDown, rawLocationDuringMove, MainActivity.DeviceConstants.DistanceThresholdForAppMotion))
						{
							menu?.DismissMenu();
							menu = null;
						}
					}
					break;
				case MotionEventActions.Down:
					rawLocationAtDown = new Point(rawX, rawY);
					timeOfClickingDown = DateTime.Now;
					touchDownHappened = true;
					// The delay matches the 400 ms threshold. OnLongClick rechecks the hold, touch
					// and motion conditions when it runs.
					handler.PostDelayed(400);
					break;
				case MotionEventActions.Up:
					return OnUp(rawX, rawY, v);
			}
			if (AppType == AppType.Widget)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Ends a touch. Movement past the threshold snaps and saves through Move. A short
		/// stationary touch counts as a click for apps, and for widgets it returns false. A long
		/// hold does nothing here. The cursor fields are then reset so the next drag starts fresh.
		/// </summary>
		private bool OnUp(int currX, int currY, View v)
		{
			try
			{
				touchDownHappened = false;
				CancelMoveMode();

				var rawLocationAtUp = new Point(currX, currY);
				DesktopViewReference.MovingAppControl = null;
				if (BaseUtilities.IsQualifiedForMotion(rawLocationAtDown, rawLocationAtUp, MainActivity.DeviceConstants.DistanceThresholdForAppMotion))
				{
					Move(currX, currY, true, true);
				}
				else if (BaseUtilities.IsTimeWithinThreshold(timeOfClickingDown, 400, false))
				{
					if (AppType != AppType.Widget)
					{
						OnClick(v);
					}
					else
					{
						return false;
					}
				}

				oldCurserX = null;
				oldCurserY = null;
				rawLocationDuringMove = null;
			}
			catch (Exception e)
			{
				Log.Error(TAG, $"DesktopAppControl.OnUp. Exception: {e}");
			}
			return true;
		}

		/// <summary>
		/// Fires after the Down delay and is ignored once the control is disposed. Widgets use the
		/// label as the long-click view because their icon is hidden.
		/// </summary>
		private void OnTouchCallback()
		{
			if (IsDisposed) { return; }
			if (AppType == AppType.Widget)
			{
				OnLongClick(labelTextView);
			}
			else
			{
				OnLongClick(IconView);
			}
		}

		protected override DesktopAffiliation GetDesktopAffiliation()
		{
			return DesktopViewReference.GetDesktopAffiliation(DesktopId);
		}

		/// <summary>
		/// Hides the move items under the same conditions the menu handlers check. Widgets also
		/// lose the app-only items and gain delete.
		/// </summary>
		protected override void CustomMenuSetup()
		{
			if (DesktopId <= 0)
			{
				menu.HideMenuItem(Resource.Id.menu_move_to_previous_desktop);
			}
			if (DesktopViewReference.CountOfApps(DesktopId) <= 1)
			{
				menu.HideMenuItem(Resource.Id.menu_move_to_next_desktop);
			}
			if (AppType == AppType.Widget)
			{
				menu.HideMenuItem(Resource.Id.menu_tile_app);
				menu.HideMenuItem(Resource.Id.menu_pin_app);
				menu.HideMenuItem(Resource.Id.menu_uninstall);
				menu.HideMenuItem(Resource.Id.menu_change_icon);
				menu.HideMenuItem(Resource.Id.menu_appInfo);
				menu.HideMenuItem(Resource.Id.menu_share);
				menu.HideMenuItem(Resource.Id.menu_remove_from_desktop);
				menu.UnhideMenuItem(Resource.Id.menu_delete);
			}
		}

		public void ChangeOrientation(Android.Content.Res.Orientation orientation)
		{
			if (MainActivity.LauncherSettings.KeepLabelAlwaysBelowIcon)
			{
				Orientation = Orientation.Vertical;
				SetTextViewGravity(Android.Content.Res.Orientation.Portrait);
			}
			else
			{
				// After these two assignments the result is Horizontal in landscape and Vertical
				// otherwise.
				Orientation = orientation == Android.Content.Res.Orientation.Landscape ? Orientation.Vertical : Orientation.Horizontal;
				Orientation = orientation == Android.Content.Res.Orientation.Landscape ? Orientation.Horizontal : Orientation.Vertical;
				SetTextViewGravity(orientation);
			}
			// Reassigning runs the setters again, recomputing pixel position from the new cell
			// sizes and re-clamping to the grid.
			GridX = GridX; // intentional.
			GridY = GridY;

			//In certain situations (I don't remember what they were), the widget doesn't adjust its height (size) during the orientation change. And in such situations,
			//the widget seems to ignore desiredSize property, instead using its existing size. So, using fixed dimension won't be any help (tried).
			//Therefore, the next option is to handle Orientation change event and call DesktopAppControl.ChangeOrientation() which shoudl adjust the size. We had tried that and it did not work.
			//Finally, this hack worked everywhere (Tested on 32 bit and 64 bit devices, from Android version 6.0 and up). When I use RefreshDrawableState(), I am simply telling the OS to
			//re-evaluate control's layout and re-attempt size adjustment.
			SpanX = SpanX; // intentional.
			SpanY = SpanY;
			if (AppType == AppType.Widget && WidgetHostView != null)
			{
				WidgetHostView.RefreshDrawableState();
			}
		}

		/// <summary>
		/// A null view is ignored. With double click enabled, the first click records the time and
		/// moves focus to this control. A second click within 400 ms runs the action and resets
		/// clickTime, so a third click starts over.
		/// </summary>
		public override void OnClick(View v)
		{
			if (v != null)
			{
				if (MainActivity.LauncherSettings.EnableDoubleClick)
				{
					if (BaseUtilities.IsTimeWithinThreshold(clickTime, 400, false))
					{
						clickTime = DateTime.MinValue;
						ExecuteOnDoubleClick(v);
					}
					else
					{
						clickTime = DateTime.Now;
						//trigger this manually because MainActivity's onFocusChange event would not get this app because it is not a direct child. In contrast, different areas of an app that are clicked seem to get direct event calls as well as bubble-up call.
						BaseUtilities.OnFocusChange(BaseUtilities.InFocusView, new View.FocusChangeEventArgs(false), true);
						BaseUtilities.OnFocusChange(this, new View.FocusChangeEventArgs(true), true);
					}
				}
				else
				{
					// Without double click, every click runs the action at once.
					ExecuteOnDoubleClick(v);
				}
			}
		}

		/// <summary>
		/// Runs the base click action, and for widgets also clicks the hosted widget view.
		/// </summary>
		private void ExecuteOnDoubleClick(View v)
		{
			base.OnClick(v);
			if (AppType == AppType.Widget)
			{
				WidgetHostView.PerformClick();
			}
		}

		/// <summary>
		/// Shifts the view by the pointer delta since the previous call. Example: previous
		/// (300,500), new (320,490), view at (100,200) gives (120,190). The first call in a drag
		/// only records the point.
		/// </summary>
		protected virtual void Move(int newRawX, int newRawY, bool snap, bool persistToLocalStorage)
		{
			if (oldCurserX.HasValue && oldCurserY.HasValue)
			{
				int newRawXX = newRawX - oldCurserX.Value;
				int newLocationX = newRawXX + (int)GetX();
				int newRawYY = newRawY - oldCurserY.Value;
				int newLocationY = newRawYY + (int)GetY();
				SetNewAppPosition(newLocationX, newLocationY, snap, persistToLocalStorage);
			}
			oldCurserX = newRawX;
			oldCurserY = newRawY;
		}

		/// <summary>
		/// Falls through to the base long click only when the desktop is not scrolling, the finger
		/// is still down, the hold has lasted at least 400 ms, and no motion past the threshold was
		/// seen. Otherwise it returns false.
		/// </summary>
		public override bool OnLongClick(View v)
		{
			try
			{
				isMoving = false;
				bool timeThreshold = !BaseUtilities.IsTimeWithinThreshold(timeOfClickingDown, 400, false);
				bool motionNotDetected = !BaseUtilities.IsQualifiedForMotion(rawLocationAtDown, rawLocationDuringMove, MainActivity.DeviceConstants.DistanceThresholdForAppMotion);
				if (!DesktopViewReference.IsInScrollMode() && touchDownHappened && timeThreshold && motionNotDetected)
				{
					return base.OnLongClick(v);
				}
			}
			catch { /*To avoid app from crashing if the app does noe exist anymore. Redmi phone happaned to throw this exception*/}
			return false;
		}

		/// <summary>
		/// Filled by the desktop view's placement check, read by PersistToLocalStorage, and cleared
		/// at the end of SetNewAppPosition.
		/// </summary>
		private bool disposeAppControlAfterMove = false;

		/// <summary>
		/// Without snapping, the raw pixel location is used. With snapping, half a cell is added
		/// before dividing so the nearest cell is chosen. Example: cell 100 and x 260 give 310 /
		/// 100 = 3.
		/// </summary>
		private void SetNewAppPosition(int rawX, int rawY, bool snap, bool persistToLocalStorage)
		{
			var needToSave = false;
			if (!snap)
			{
				SetX(rawX);
				SetY(rawY);
			}
			else
			{
				var cellWidth = DesktopViewReference.GetCellWidth();
				var cellHeight = DesktopViewReference.GetCellHeight();
				rawX += cellWidth / 2;
				rawY += cellHeight / 2;
				var newGridX = (int)(rawX / cellWidth);
				var newGridY = (int)(rawY / cellHeight);

				var cellsCountX = MainActivity.LauncherSettings.CellsCountX;

				if (persistToLocalStorage)
				{
					// Past the last column moves the item to the next desktop, and left of column
					// 0 moves it to the previous one. Integer division truncates toward zero, so x
					// -80 gives -30 / 100 = 0, and the rawX < 0 test catches that case.
					if (newGridX >= cellsCountX)
					{
						needToSave = TryChangingDesktopId(DesktopId + 1, persistToLocalStorage, true);
					}
					else if ((newGridX < 0) || (rawX < 0))
					{
						needToSave = TryChangingDesktopId(DesktopId - 1, persistToLocalStorage, true);
					}
					else if (rawY < 0)
					{
						RequestRemoveFromDesktop();
					}
				}

				// When no desktop change took effect, the desktop view places the item at or near
				// the target cell and reports whether to save.
				if (!needToSave)
				{
					needToSave = DesktopViewReference.ValidateSurrpoundingLocationsForEmptySpaceAndSetIt(this, newGridX, newGridY, out disposeAppControlAfterMove);
				}
			}
			// Saving happens only on the final drop, never during a drag.
			if (persistToLocalStorage && needToSave)
			{
				PersistToLocalStorage();
			}
			disposeAppControlAfterMove = false;
		}

		private void EnableMoveMode()
		{
			isMoving = true;
			CanAppBeMovedWithTouch = true;
			SetBackgroundColor(ThemeUtilities.UnpressedButtonColor);
			// Registers this control with the desktop view as the one being dragged. OnUp clears
			// it.
			DesktopViewReference.MovingAppControl = this;
		}

		public void CancelMoveMode()
		{
			isMoving = false;
			CanAppBeMovedWithTouch = false;
			SetBackgroundColor(Color.Transparent);
			DesktopViewReference.ChangeGridMarksVisibility(false);
		}

		/// <summary>
		/// Ends a drag that received no Up, using the last pointer position (0 if none) and a null
		/// view, so no click is triggered.
		/// </summary>
		public void CompleteUnfinishedMove()
		{
			OnUp(oldCurserX == null ? 0 : oldCurserX.Value, oldCurserY == null ? 0 : oldCurserY.Value, null);
		}

		#region resize control

		private ResizeControl resizeControl;
		private TransparentDialogFragment dialogFrag;

		private void IncreaseWidth()
		{
			// Widgets only. The width grows only if the desktop reports the wider rectangle as
			// free.
			if (AppType != AppType.Widget) { return; }
			if (DesktopViewReference.IsRectangularSpaceAvailable(gridX, gridY, spanX + 1, spanY, DesktopId, this, out var _))
			{
				SpanX = SpanX + 1;
				PersistToLocalStorage();
			}
		}

		private void DecreaseWidth()
		{
			if (AppType != AppType.Widget) { return; }
			// The SpanX setter keeps the span at 1 or more.
			SpanX = SpanX - 1;
			PersistToLocalStorage();
		}

		private void DecreaseHeight()
		{
			SpanY -= 1;
			// SetAppSize scales the icon by both spans, so app items shrink both together.
			if (AppType != AppType.Widget) // to avoid mangling the height.
			{
				SpanX = SpanX - 1;
			}
			PersistToLocalStorage();
		}

		private void IncreaseHeight()
		{
			if (AppType == AppType.Widget)
			{
				if (DesktopViewReference.IsRectangularSpaceAvailable(gridX, gridY, spanX, spanY + 1, DesktopId, this, out var _))
				{
					SpanY += 1;
					PersistToLocalStorage();
				}
			}
			else
			{
				// App items grow both spans without a space check, up to span 4.
				if (SpanX <= 3)
				{
					SpanX = SpanX + 1;
					SpanY += 1;
					PersistToLocalStorage();
				}
			}
		}

		#region IResizableControl

		public void OnDialogLaunch()
		{
			SetBackgroundColor(ThemeUtilities.UnpressedButtonColor);
		}

		/// <summary>
		/// Each step has its own try so that a failed dismiss still disposes the control and clears
		/// the highlight.
		/// </summary>
		public void OnDialogDismiss()
		{
			try
			{
				dialogFrag?.Dismiss();
			}
			catch { }
			try
			{
				resizeControl?.Dispose();
			}
			catch { }
			SetBackgroundColor(Color.Transparent);
		}

		public void OnPressUpArrow()
		{
			// For widgets, up shrinks and down grows the height. For apps, up enlarges and down
			// shrinks the item.
			if (AppType == AppType.Widget)
			{
				DecreaseHeight();
			}
			else
			{
				IncreaseHeight();
			}
		}

		public void OnPressDownArrow()
		{
			if (AppType == AppType.Widget)
			{
				IncreaseHeight();
			}
			else
			{
				DecreaseHeight();
			}
		}

		public void OnPressLeftArrow()
		{
			DecreaseWidth();
		}

		public void OnPressRightArrow()
		{
			IncreaseWidth();
		}

		public void OnResetSize()
		{
			// Only app items reset to 1x1. Widgets keep their size.
			if (AppType != AppType.Widget)
			{
				SpanX = 1;
				SpanY = 1;
				PersistToLocalStorage();
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// Disposes the handler, resize control and dialog, and drops the desktop reference.
		/// OnTouchCallback also checks IsDisposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				handler?.Dispose();
				handler = null;
				resizeControl?.Dispose();
				dialogFrag?.Dispose();
				DesktopViewReference = null;
			}
			base.Dispose(disposing);
		}
	}
}
