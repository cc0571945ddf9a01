/*
 * Provides an abstract rounded panel that positions itself against the taskbar and can refresh its
 * content on a timer. After inflation, Initialize builds a WeakHandler around
 * RecurringCallbackAsync when the subclass gives a positive interval. It then applies the current
 * colour, radius and margins, and subscribes to launcher settings events so these are re-applied
 * on change. PopulateViewAsync runs the subclass's one-time work and starts the recurring loop,
 * which keeps posting itself while the view stays visible and the subclass reports more to do. The
 * timerStarted flag is shared by these paths so one loop runs at a time, and Dispose detaches the
 * events and stops the handler.
 */
namespace Com.TalmeRex.Launcher.WinX.Views
{
	using System;
	using System.Threading.Tasks;
	using Android.Content;
	using Android.Graphics;
	using Android.OS;
	using Android.Runtime;
	using Android.Util;
	using Android.Views;
	using Android.Widget;
	using Com.TalmeRex.Launcher.WinX.Utility;

	public abstract class DynamicViewLayoutBase : LinearLayout
	{
		private static readonly string TAG = "TalmeRexWinX_" + nameof(DynamicViewLayoutBase);
		private WeakHandler handler;
		/// <summary>
		/// Set when the recurring loop is scheduled. It is cleared when the loop stops (disposal,
		/// hidden view, nothing left to populate, or an exception), so PopulateViewAsync starts a
		/// new loop only when none is running.
		/// </summary>
		protected bool timerStarted = false;
		protected bool initialized = false;

		public DynamicViewLayoutBase(Context context) : base(context)
		{
		}

		public DynamicViewLayoutBase(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public DynamicViewLayoutBase(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		protected DynamicViewLayoutBase(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Delay between recurring refreshes; zero or less means no handler is created and the
		/// recurring loop never starts.
		/// </summary>
		protected abstract int RecurringIntervalInMilliSeconds
		{
			get;
		}

		/// <summary>
		/// Reads the shared activity instance on every access rather than caching it.
		/// </summary>
		protected MainActivityBase MainActivityBase
		{
			get
			{
				return MainActivityBase.MainActivityInstance;
			}
		}

		/// <summary>
		/// Set at the very start of Dispose, before the base call, so a recurring tick still
		/// awaiting subclass work can see it afterwards and stop.
		/// </summary>
		public bool IsDisposed { get; private set; } = false;

		/// <summary>
		/// Runs after the view's XML children are inflated; an exception from Initialize is logged
		/// rather than rethrown, leaving the view without whatever Initialize had not yet set up.
		/// </summary>
		protected override void OnFinishInflate()
		{
			try
			{
				this.Initialize();
			}
			catch (System.Exception ex)
			{
				Android.Util.Log.Error(TAG, $"OnFinishInflate. Exception: {ex}");
			}
		}

		protected virtual void Initialize()
		{
			Android.Util.Log.Info(TAG, "Inside Initialize");
			this.initialized = true;

			if (this.RecurringIntervalInMilliSeconds > 0)
			{
				// The async lambda becomes an async void action, so exceptions must be caught
				// inside it; clearing timerStarted on failure lets a later PopulateViewAsync
				// restart the loop.
				Action callback = new Action(async () =>
				{
					try
					{
						await this.RecurringCallbackAsync();
					}
					catch (System.Exception ex)
					{
						this.timerStarted = false;
						Android.Util.Log.Error(TAG, $"RecurringCallbackAsync. Exception: {ex}");
					}
				});
				this.handler = new WeakHandler(callback);
			}

			// Subscribes to the same five settings events that Dispose later removes.
			if (!this.IsDisposed)
			{
				this.WinXSettingsChanged();

				this.MainActivityBase.LauncherSettings.TransparencyChanged += this.WinXSettingsChanged;
				this.MainActivityBase.LauncherSettings.ThemeColorChanged += this.WinXSettingsChanged;
				this.MainActivityBase.LauncherSettings.LauncherStyleChanged += this.WinXSettingsChanged;
				this.MainActivityBase.LauncherSettings.TaskbarThicknessChanged += this.WinXSettingsChanged;
				this.MainActivityBase.LauncherSettings.CurrentTaskbarPositionChanged += this.LauncherSettings_CurrentTaskbarPositionChanged;
			}

			// Applies the taskbar position once at startup; this also calls WinXSettingsChanged
			// again, so styling and margins end up applied from the current position.
			LauncherSettings_CurrentTaskbarPositionChanged();
		}

		/// <summary>
		/// The defaults let this run both as an event handler and as a direct call with no
		/// arguments.
		/// </summary>
		private void LauncherSettings_CurrentTaskbarPositionChanged(object sender = null, System.EventArgs e = null)
		{
			BaseUtilities.SetLayoutPositionBasedOnTaskbarPosition(this.MainActivityBase, this);
			this.WinXSettingsChanged();
		}

		/// <summary>
		/// One tick of the recurring loop: it checks disposal before and after the awaited subclass
		/// work. It reschedules itself only while the view is visible and the work returned true;
		/// otherwise it marks the loop as stopped.
		/// </summary>
		private async Task RecurringCallbackAsync()
		{
			if (this.IsDisposed)
			{
				this.timerStarted = false;
				return;
			}

			bool isAnythingToPopulate = await this.RecurringPopulationWorkAsync();
			// Disposal can happen during the await, and Dispose sets handler to null, so returning
			// here avoids posting on it.
			if (this.IsDisposed)
			{
				return;
			}

			if (this.Visibility == ViewStates.Visible && isAnythingToPopulate != false)
			{
				this.handler.PostDelayed(this.RecurringIntervalInMilliSeconds);
			}
			else
			{
				this.timerStarted = false;
			}
		}

		/// <summary>
		/// Reapplies background colour, corner radius and outline, then the margins; the radius is
		/// 0 when IsLegacyWindows10Mode is set and the device's WideRadius otherwise.
		/// </summary>
		protected virtual void WinXSettingsChanged(object sender = null, EventArgs e = null)
		{
			int cornerRadius = this.MainActivityBase.LauncherSettings.IsLegacyWindows10Mode ? 0 : this.MainActivityBase.DeviceConstants.WideRadius;
			Color color = this.GetThemeColorWithTransparency();

			BaseUtilities.SetRoundedViewColorAndRadius(this, color, cornerRadius, ThemeUtilities.DynamicViewOutlineColor);

			this.UpdateMarginsBasedOnTaskbarPosition();
		}

		/// <summary>
		/// Puts the taskbar thickness plus the side margin on the edge facing the taskbar, and the
		/// side margin alone on the other three. Example: thickness 48 and SideMargin 8 with a
		/// bottom taskbar gives left 8, top 8, right 8, bottom 56. Legacy mode or addSideMargin
		/// false makes the side margin 0, leaving only the thickness on the taskbar edge. The cast
		/// requires the parent to be a RelativeLayout, and a position outside the four cases leaves
		/// the margins unchanged.
		/// </summary>
		protected void UpdateMarginsBasedOnTaskbarPosition(bool addSideMargin = true)
		{
			int sideMargin = this.MainActivityBase.LauncherSettings.IsLegacyWindows10Mode || !addSideMargin ? 0 : this.MainActivityBase.DeviceConstants.SideMargin;
			int bottomMargin = this.MainActivityBase.LauncherSettings.TaskbarThickness + sideMargin;

			RelativeLayout.LayoutParams temp = (RelativeLayout.LayoutParams)this.LayoutParameters;
			switch (this.MainActivityBase.LauncherSettings.CurrentTaskbarPosition)
			{
				case TaskbarPosition.Bottom:
					temp.SetMargins(sideMargin, sideMargin, sideMargin, bottomMargin);
					break;
				case TaskbarPosition.Top:
					temp.SetMargins(sideMargin, bottomMargin, sideMargin, sideMargin);
					break;
				case TaskbarPosition.LeftVertical:
					temp.SetMargins(bottomMargin, sideMargin, sideMargin, sideMargin);
					break;
				case TaskbarPosition.RightVertical:
					temp.SetMargins(sideMargin, sideMargin, bottomMargin, sideMargin);
					break;
			}

			// Assigning the parameters back is what makes the view pick up the changed margins.
			this.LayoutParameters = temp;
		}

		/// <summary>
		/// Subclasses can override this to paint a different background colour.
		/// </summary>
		protected virtual Color GetThemeColorWithTransparency()
		{
			return ThemeUtilities.ThemeColorWithTransparency;
		}

		/// <summary>
		/// OnPopulateView runs even for hidden views, but one-time work and the recurring loop
		/// happen only when the view is visible.
		/// </summary>
		public async Task PopulateViewAsync()
		{
			try
			{
				this.OnPopulateView();
				if (this.Visibility != ViewStates.Visible)
				{
					return;
				}

				await this.OneTimePopulationWorkAsync();

				// The guard keeps a repeated populate call from starting a second loop; zero delay
				// runs the first tick as soon as the handler is processed.
				if (!this.timerStarted && this.RecurringIntervalInMilliSeconds > 0 && !this.IsDisposed)
				{
					this.handler.PostDelayed(0);
					this.timerStarted = true;
				}
			}
			catch (Exception)
			{
			}
		}

		protected virtual void OnPopulateView()
		{
		}

		protected abstract Task OneTimePopulationWorkAsync();

		protected abstract Task<bool> RecurringPopulationWorkAsync();

		/// <summary>
		/// Picks the slide-in and collapse animations matching the taskbar edge; for example, Top
		/// shows with SlideDownTop and hides with CollapseToTop. A position outside the four cases
		/// uses SlideUpBottom for both.
		/// </summary>
		public virtual void ChangeVisibilityWithAnimation(ViewStates visibilityState)
		{
			Android.Views.Animations.Animation showAnimation = this.MainActivityBase.SlideUpBottomAnimation;
			Android.Views.Animations.Animation hideAnimation = this.MainActivityBase.SlideUpBottomAnimation;

			switch (this.MainActivityBase.LauncherSettings.CurrentTaskbarPosition)
			{
				case TaskbarPosition.Bottom:
					showAnimation = this.MainActivityBase.SlideUpBottomAnimation;
					hideAnimation = this.MainActivityBase.CollapseToBottomAnimation;
					break;
				case TaskbarPosition.Top:
					showAnimation = this.MainActivityBase.SlideDownTopAnimation;
					hideAnimation = this.MainActivityBase.CollapseToTopAnimation;
					break;
				case TaskbarPosition.LeftVertical:
					showAnimation = this.MainActivityBase.SlideRightAnimation;
					hideAnimation = this.MainActivityBase.CollapseToLeftAnimation;
					break;
				case TaskbarPosition.RightVertical:
					showAnimation = this.MainActivityBase.SlideLeftAnimation;
					hideAnimation = this.MainActivityBase.CollapseToRightAnimation;
					break;
			}

			ChangeVisibilityWithAnimation(this, visibilityState, visibilityState == ViewStates.Visible
				? showAnimation
				: hideAnimation);
		}

		/// <summary>
		/// Changes visibility only when it differs, so repeated calls do not replay the animation.
		/// Invisible and Gone both end as Gone, showing also brings the view to the front, and a
		/// null animation just switches visibility.
		/// </summary>
		protected static void ChangeVisibilityWithAnimation(View view, ViewStates visibilityState, Android.Views.Animations.Animation animation)
		{
			try
			{
				switch (visibilityState)
				{
					case ViewStates.Visible:
						if (view.Visibility != ViewStates.Visible)
						{
							view.Visibility = ViewStates.Visible;
							view.BringToFront();
							if (animation != null)
							{
								view.StartAnimation(animation);
							}
						}

						break;
					case ViewStates.Invisible:
					case ViewStates.Gone:
						if (view.Visibility != ViewStates.Gone)
						{
							view.Visibility = ViewStates.Gone;
							if (animation != null)
							{
								view.StartAnimation(animation);
							}
						}

						break;
				}
			}
			catch
			{
				// Oh well..               
			}
		}

		/// <summary>
		/// Handler disposal and event detaching run only on managed disposal; the null checks cover
		/// an activity or settings object that is already gone.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.IsDisposed = true;
			if (disposing)
			{
				this.handler?.Dispose();
				this.handler = null;

				if (this.MainActivityBase != null && this.MainActivityBase.LauncherSettings != null)
				{
					// Detach the handlers
					this.MainActivityBase.LauncherSettings.TransparencyChanged -= this.WinXSettingsChanged;
					this.MainActivityBase.LauncherSettings.ThemeColorChanged -= this.WinXSettingsChanged;
					this.MainActivityBase.LauncherSettings.LauncherStyleChanged -= this.WinXSettingsChanged;
					this.MainActivityBase.LauncherSettings.TaskbarThicknessChanged -= this.WinXSettingsChanged;
					this.MainActivityBase.LauncherSettings.CurrentTaskbarPositionChanged -= this.LauncherSettings_CurrentTaskbarPositionChanged;
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Clears every parent-alignment and centring rule first, so rules from a previous taskbar
		/// position do not combine with the new ones. Horizontal taskbars pin the view to that edge
		/// and place it along the edge by alignment. Vertical taskbars pin it to the start or end
		/// side, swapped on right-to-left devices, and place it vertically.
		/// </summary>
		protected void AdjustLayoutAlignmentRules(DynamicViewAlignment alignment)
		{
			RelativeLayout.LayoutParams textBoxParams = (RelativeLayout.LayoutParams)this.LayoutParameters;
			textBoxParams.RemoveRule(LayoutRules.AlignParentLeft);
			textBoxParams.RemoveRule(LayoutRules.AlignParentRight);
			textBoxParams.RemoveRule(LayoutRules.AlignParentEnd);
			textBoxParams.RemoveRule(LayoutRules.AlignParentStart);
			textBoxParams.RemoveRule(LayoutRules.AlignParentTop);
			textBoxParams.RemoveRule(LayoutRules.AlignParentBottom);
			textBoxParams.RemoveRule(LayoutRules.CenterHorizontal);
			textBoxParams.RemoveRule(LayoutRules.CenterVertical);

			LayoutRules horizontalStartRule = this.MainActivityBase.DeviceConstants.IsRtl ? LayoutRules.AlignParentEnd : LayoutRules.AlignParentStart;
			LayoutRules horizontalEndRule = this.MainActivityBase.DeviceConstants.IsRtl ? LayoutRules.AlignParentStart : LayoutRules.AlignParentEnd;

			switch (this.MainActivityBase.LauncherSettings.CurrentTaskbarPosition)
			{
				case TaskbarPosition.Bottom:
					textBoxParams.AddRule(this.GetLeftRightOrCenterRule(alignment));
					textBoxParams.AddRule(LayoutRules.AlignParentBottom);
					break;

				case TaskbarPosition.Top:
					textBoxParams.AddRule(this.GetLeftRightOrCenterRule(alignment));
					textBoxParams.AddRule(LayoutRules.AlignParentTop);
					break;

				case TaskbarPosition.LeftVertical:
					textBoxParams.AddRule(horizontalStartRule);
					textBoxParams.AddRule(this.GetTopBottomOrCenterRule(alignment));
					break;

				case TaskbarPosition.RightVertical:
					textBoxParams.AddRule(horizontalEndRule);
					textBoxParams.AddRule(this.GetTopBottomOrCenterRule(alignment));
					break;
			}

			this.LayoutParameters = textBoxParams;
		}

		/// <summary>
		/// Maps alignment along a horizontal taskbar; any value outside the three cases falls to
		/// AlignParentEnd.
		/// </summary>
		private LayoutRules GetLeftRightOrCenterRule(DynamicViewAlignment alignment)
		{
			LayoutRules horizontalRule;
			switch (alignment)
			{
				case DynamicViewAlignment.Start:
					horizontalRule = LayoutRules.AlignParentStart;
					break;
				case DynamicViewAlignment.Center:
					horizontalRule = LayoutRules.CenterHorizontal;
					break;
				case DynamicViewAlignment.End:
					horizontalRule = LayoutRules.AlignParentEnd;
					break;
				default:
					horizontalRule = LayoutRules.AlignParentEnd;
					break;
			}

			return horizontalRule;
		}

		/// <summary>
		/// Maps alignment along a vertical taskbar; any value outside the three cases falls to
		/// AlignParentTop.
		/// </summary>
		private LayoutRules GetTopBottomOrCenterRule(DynamicViewAlignment alignment)
		{
			LayoutRules verticalRule;
			switch (alignment)
			{
				case DynamicViewAlignment.Start:
					verticalRule = LayoutRules.AlignParentTop;
					break;
				case DynamicViewAlignment.Center:
					verticalRule = LayoutRules.CenterVertical;
					break;
				case DynamicViewAlignment.End:
					verticalRule = LayoutRules.AlignParentBottom;
					break;
				default:
					verticalRule = LayoutRules.AlignParentTop;
					break;
			}

			return verticalRule;
		}
	}
}
