/*
 * A RelativeLayout whose one change is that any exception thrown while measuring is caught and
 * discarded.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public partial class MainLayout : RelativeLayout
    {
        public MainLayout(Context context) : base(context)
        {
        }

        public MainLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MainLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected MainLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// A failure inside base.OnMeasure is swallowed, so the layout pass continues and the
        /// measured size is whatever the base set before the throw.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            try
            {
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            }
            catch (Exception)
            {
            }
        }
    }
}
