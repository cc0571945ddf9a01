/*
 * Displays an app hidden from the launcher as a full-width row with a single-line label cut off
 * with an ellipsis. A long press shows the hiddenApp_menu menu. Its unhide item asks AppService to
 * unhide the app by package name, and any other item falls through to the base handler.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls {
    public class HiddenAppControl : AppControlBase {

        public HiddenAppControl(Context context) : base(context) { }

        public HiddenAppControl(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public HiddenAppControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected HiddenAppControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void SetCustomConfiguration() {
            base.SetCustomConfiguration();

            labelTextView.SetMaxWidth(int.MaxValue);
            // The layout params are replaced rather than modified, so the row fills its parent's
            // width even before any params exist.
            this.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // Horizontal scrolling keeps the label on one line, so the end ellipsis applies to
            // long names.
            labelTextView.SetHorizontallyScrolling(true);
            labelTextView.Ellipsize = TextUtils.TruncateAt.End;
        }

        /// <summary>
        /// Unlike folder entries, the menu is shown unmodified and no drag is started.
        /// </summary>
        public override bool OnLongClick(View v) {
            menu = new IconizedMenu(MainActivity, this);
            menu.SetMenuItemClickedEventHandler(OnMenuItemClick);
            menu.Inflate(Resource.Menu.hiddenApp_menu, PackageName);
            menu.Show();
            return true;
        }

        protected override void OnMenuItemClick(object sender, EventArgs e) {
            if (((PopupMenuItemControl)sender).ItemId == Resource.Id.menu_unhide) {
                MainActivity.AppService.UnhideApp(PackageName);
            } else {
                base.OnMenuItemClick(sender, e);
            }
        }


    }
}
