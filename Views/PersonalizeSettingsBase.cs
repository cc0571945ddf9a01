/*
 * Abstract base for personalise panels. Each public constructor calls the virtual DrawViews, which
 * stores the host MainActivity and its LauncherSettings for subclasses to use. The owner then
 * calls Initialize to record the ribbon button id and run the subclass InitializeView. Dispose
 * clears the stored references once, guarded by isDisposed.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public abstract class PersonalizeSettingsBase : LinearLayout
    {
        protected bool isDisposed;
        private static readonly string TAG = "TalmeRexWinX_" + nameof(PersonalizeSettingsBase);

        public int AssociatedRibbonButtonId { get; set; }
        protected MainActivity MainActivity { get; private set; }
        protected Data.Settings.LauncherSettings LauncherSettings { get; private set; }

        public PersonalizeSettingsBase(Context context) : base(context)
        {
            // DrawViews is a virtual call made from the constructor, so a subclass override runs
            // before that subclass's own constructor body.
            DrawViews(context);
        }

        public PersonalizeSettingsBase(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public PersonalizeSettingsBase(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        /// <summary>
        /// This constructor skips DrawViews, so MainActivity and LauncherSettings stay null on this
        /// path.
        /// </summary>
        protected PersonalizeSettingsBase(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected virtual void DrawViews(Context context)
        {
            // The cast requires the view's context to be MainActivity; any other context throws
            // InvalidCastException.
            MainActivity = (MainActivity)Context;
            LauncherSettings = MainActivity.LauncherSettings;
        }

        public virtual void Initialize(int associatedRibbonButtonId)
        {
            AssociatedRibbonButtonId = associatedRibbonButtonId;
            InitializeView();
        }

        protected abstract void InitializeView();

        public abstract void OnViewClosed();

        protected override void Dispose(bool disposing)
        {
            // A repeated Dispose call returns here and does nothing.
            if (isDisposed)
            {
                return;
            }

            if (disposing)
            {
                Log.Debug(TAG, $"Disposing");
                MainActivity = null;
                LauncherSettings = null;
                Log.Debug(TAG, $"Disposed");
            }

            isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
