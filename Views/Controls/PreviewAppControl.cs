/*
 * Shows a DemoAppControl as a full-width row with a label that is not width-capped, landscape text
 * gravity and a checkbox. Initialize runs the base app setup, then replaces the icon with the
 * given bitmap and sets whether the checkbox shows. A long press shows customAppIcons_menu, whose
 * items go to the inherited OnMenuItemClick. A plain click does nothing here.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using Resource = Com.TalmeRex.Launcher.WinX.Resource;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    /// <summary>
    /// Represents a preview app control similar to <see cref="DemoAppControl"/> but with checkbox.
    /// </summary>
    public class PreviewAppControl : DemoAppControl
    {
        public PreviewAppControl(Context context) : base(context)
        {
        }

        public PreviewAppControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PreviewAppControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
            defStyleAttr)
        {
        }

        /// <summary>
        /// Used when it is called from Xml.
        /// </summary>
        protected PreviewAppControl(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        protected override void SetCustomConfiguration()
        {
            // Base configuration runs first, and the settings below override it.
            base.SetCustomConfiguration();

            // Removes the label's width cap so long names can use the full row.
            labelTextView.SetMaxWidth(int.MaxValue);
            SetTextViewGravity(Android.Content.Res.Orientation.Landscape);

            // The row spans its parent's width and wraps its content's height.
            LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            //show checkbox only if it in app drawer. Do NOT show it in desktop
            SetCheckBoxVisibility(true);
        }

        public void Initialize(App app, Bitmap bitmapIcon, bool showCheckbox)
        {
            // Runs first so the bitmap set next replaces any icon the base setup applied.
            Initialize(app, true);

            IconView.SetImageBitmap(bitmapIcon);
            // Overrides the checkbox visibility that SetCustomConfiguration set to true.
            SetCheckBoxVisibility(showCheckbox);
        }

        public override bool OnLongClick(View v)
        {
            // A new menu is built on every long press and stored in the inherited field.
            menu = new IconizedMenu(MainActivity, this);
            menu.SetMenuItemClickedEventHandler(new EventHandler(OnMenuItemClick));

            // Exceptions from inflating or showing the menu are swallowed, and the long click is
            // still consumed.
            try
            {
                menu.Inflate(Resource.Menu.customAppIcons_menu);
                menu.Show();
            }
            catch (Exception)
            {
            }

            return true;
        }

        public override void OnClick(View v)
        {
            //do nothing as the click is handled in CurrentIconPackAssetView
        }

        /// <summary>
        /// Adds no behavior of its own and only calls the base handler.
        /// </summary>
        protected override void OnCheckBoxCheckedChange(object sender, Android.Widget.CompoundButton.CheckedChangeEventArgs e)
        {
            base.OnCheckBoxCheckedChange(sender, e);
        }
    }
}
