/*
 * A Spinner that paints itself with theme button colors and uses the app-wide focus handler. The
 * public constructors set it up in the pressed color, and the public Initialize must then be
 * called to load its entries from a text-array resource and switch it to the unpressed color.
 */
namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    using Android.Content;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using Com.TalmeRex.Launcher.WinX.Api;
    using Com.TalmeRex.Launcher.WinX.Utility;
    using Com.TalmeRex.Launcher.WinX.Views.Adapters;
    using System;

    public class CustomSpinner : Spinner
    {
        public CustomSpinner(Context context)
            : base(context)
        {
            Initialize();
        }

        public CustomSpinner(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        public CustomSpinner(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        /// <summary>
        /// Runtime wrapper constructor; it skips Initialize, so no background color or focus
        /// handler is applied here.
        /// </summary>
        protected CustomSpinner(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override bool CallOnClick()
        {
            // PerformClick runs the spinner's own click handling, which opens its dropdown, before
            // the base call.
            PerformClick();
            return base.CallOnClick();
        }

        private void Initialize()
        {
            SetBackgroundColor(ThemeUtilities.PressedButtonColor);
            FocusChange += BaseUtilities.OnFocusChange;
        }

        public void Initialize(MainActivityBase mainActivity, int arrayResource)
        {
            var textViewResources = mainActivity.Resources.GetTextArray(arrayResource);
            var arrayAdapter = new CustomSpinnerArrayAdapter(mainActivity, this, Resource.Layout.CustomSpinnerItem, textViewResources);
            Adapter = arrayAdapter;
            // From here on the spinner shows the unpressed color instead of the pressed one set by
            // the constructors.
            SetBackgroundColor(ThemeUtilities.UnpressedButtonColor);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                FocusChange -= BaseUtilities.OnFocusChange;
                // The adapter is disposed and cleared only on explicit disposal, not on
                // finalization.
                Adapter?.Dispose();
                Adapter = null;
            }

            base.Dispose(disposing);
        }
    }
}
