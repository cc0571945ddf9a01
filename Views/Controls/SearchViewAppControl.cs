/*
 * An app entry used in the search list. After the base configuration, it removes the label's width
 * cap, makes the entry fill its parent's width, and keeps the label on one line with an ellipsis
 * at the end.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using   Android.Views;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class SearchViewAppControl : Com.TalmeRex.Launcher.WinX.Views.Controls.AppControlBase
    {

        public SearchViewAppControl(Context context) : base(context) { }

        public SearchViewAppControl(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public SearchViewAppControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected SearchViewAppControl(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
        

        protected override void SetCustomConfiguration()
        {
            base.SetCustomConfiguration();

            // Int32.MaxValue removes any max width the base configuration set, so the label is
            // limited only by the row's width.
            labelTextView!.SetMaxWidth(System.Int32.MaxValue);

            this.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(
                LayoutParams.MatchParent,
                    LayoutParams.WrapContent);

            // Horizontal scrolling keeps the label on a single line, and Ellipsize End replaces
            // text that does not fit with a trailing ellipsis.
            labelTextView.SetHorizontallyScrolling(true);
            labelTextView.Ellipsize = TextUtils.TruncateAt.End;
        }
    }
}
