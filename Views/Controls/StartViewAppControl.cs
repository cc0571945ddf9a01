/*
 * An app entry used in the start view. After the base configuration, it makes the entry fill its
 * parent's width at content height and keeps the label on one line with a trailing ellipsis.
 */
using System;
using   Android.Content;
using   Android.Runtime;
using Android.Text;
using   Android.Util;
using  Android.Views;
using  Android.Widget;
using  Com.TalmeRex.Launcher.WinX.Views.Controls;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class StartViewAppControl : Com.TalmeRex.Launcher.WinX.Views.Controls.AppControlBase
    {
        public StartViewAppControl(Context context) : base(context)
        {
        }

        public StartViewAppControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public StartViewAppControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
        
        protected StartViewAppControl(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }


        protected override void SetCustomConfiguration()
        {
            base.SetCustomConfiguration();

            // Replaces any layout parameters the base configuration set, using match-parent width
            // and wrap-content height.
            this.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(
                LayoutParams.MatchParent,
                    LayoutParams.WrapContent);

            // Unlike the search entry, this leaves the base label's max width in place, so the
            // ellipsis can appear sooner.
            labelTextView.SetHorizontallyScrolling(true);
            labelTextView.Ellipsize = TextUtils.TruncateAt.End;
        }
    }
}
