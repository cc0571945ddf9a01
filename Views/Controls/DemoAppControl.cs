/*
 * Shows a desktop app entry laid out as a full-width row with landscape text alignment, and
 * ignores long presses.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class DemoAppControl : DesktopAppControlBase
    {
        public DemoAppControl(Context context) : base(context)
        {
        }

        public DemoAppControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public DemoAppControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected DemoAppControl(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void SetCustomConfiguration()
        {
            base.SetCustomConfiguration();
            // Removing the label width cap with int.MaxValue lets the text use the whole row.
            labelTextView.SetMaxWidth(int.MaxValue);
            SetTextViewGravity(Android.Content.Res.Orientation.Landscape);
            this.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }

        public override bool OnLongClick(View v)
        {
            // Returning true consumes the long press, so no menu or drag starts from it.
            return true;
        }
    }
}
