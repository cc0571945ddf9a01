/*
 * Base for personalisation settings panels. Each constructor that takes a context caches the
 * activity and its launcher settings through DrawViews, and Initialize records the ribbon button
 * id and hands over to the subclass's InitializeView. GetCancellationToken gives out one live
 * token at a time, and Dispose cancels the outstanding token and clears the cached references
 * once.
 */
namespace Com.TalmeRex.Launcher.WinX.Views
{
	using System;
	using System.Threading;
	using Android.Content;
	using Android.Runtime;
	using Android.Util;
	using Android.Widget;
	using Com.TalmeRex.Launcher.WinX.Data.Settings;

	public abstract class PersonalizeSettingsBase : LinearLayout
	{
		// LOG_TAG
		private static readonly string TAG = "TalmeRexWinX_" + nameof(PersonalizeSettingsBase);
		protected bool isDisposed;

		private CancellationTokenSource cts;

		public PersonalizeSettingsBase(Context context)
			: base(context)
		{
			// DrawViews is virtual and called from the constructor, so an override runs before the
			// subclass's own constructor body.
			this.DrawViews(context);
		}

		public PersonalizeSettingsBase(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			this.DrawViews(context);
		}

		public PersonalizeSettingsBase(Context context, IAttributeSet attrs, int defStyleAttr)
			: base(context, attrs, defStyleAttr)
		{
			this.DrawViews(context);
		}

		/// <summary>
		/// This constructor skips DrawViews, so MainActivity and LauncherSettings stay null on this
		/// path.
		/// </summary>
		protected PersonalizeSettingsBase(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public int AssociatedRibbonButtonId { get; set; }

		protected MainActivityBase MainActivity { get; private set; }

		protected LauncherSettings LauncherSettings { get; private set; }

		protected virtual void DrawViews(Context context)
		{
			// The view's context must be the main activity; otherwise the cast throws.
			this.MainActivity = (MainActivityBase)this.Context;
			this.LauncherSettings = this.MainActivity.LauncherSettings;
		}

		public virtual void Initialize(int associatedRibbonButtonId)
		{
			this.AssociatedRibbonButtonId = associatedRibbonButtonId;

			this.InitializeView();
		}

		protected abstract void InitializeView();

		public abstract void OnViewClosed();

		/// <summary>
		/// Each call cancels and disposes the previous source, so only the latest caller's work
		/// stays live; the new token also cancels itself after 600 seconds (10 minutes).
		/// </summary>
		protected CancellationToken GetCancellationToken()
		{
			this.cts?.Cancel();
			this.cts?.Dispose();
			this.cts = new CancellationTokenSource(TimeSpan.FromSeconds(600));
			return this.cts.Token;
		}

		/// <summary>
		/// Only the first call tears anything down; later calls return at once.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.isDisposed)
			{
				// fix double dispose B#127921
				return;
			}

			if (disposing)
			{
				Android.Util.Log.Debug(TAG, "Disposing");
				this.cts?.Cancel();
				this.cts?.Dispose();

				this.MainActivity = null;
				this.LauncherSettings = null;

				Android.Util.Log.Debug(TAG, "Disposed");
			}

			this.isDisposed = true;
			base.Dispose(disposing);
		}
	}
}
