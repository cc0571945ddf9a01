/*
 * Provides one row of an IconizedMenu: a custom-font text view shows the icon as a glyph, and a
 * text view shows the label and an optional shortcut. The write-only setters update the views at
 * once, so they work only after DrawViews has run in a public constructor. A click plays the press
 * effect, then raises the single handler set through SetClickedEventHandler, with this control as
 * the sender so the receiver can read ItemId. Disable only dims colors, and clicks still reach the
 * handler.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using static Com.TalmeRex.Launcher.WinX.Utility.BaseUtilities;
using Resource = Com.TalmeRex.Launcher.WinX.Resource;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    /// <summary>
    /// Represents mutable popup menu item control for <see cref="IconizedMenu"/>. Uses icon to display icon instead of drawable.
    /// </summary>
    public class PopupMenuItemControl : LinearLayout
    {
        private CustomFontTextView menuIcon;
        private TextView menuLabel;
        private string label;
        private string shortcut;
        private bool isDisposed;

        /// <summary>
        /// Write-only. Label and Shortcut share one text view, so either setter rebuilds the
        /// combined text.
        /// </summary>
        public string Label
        {
            set
            {
                label = value;
                menuLabel.Text = GetLabelText();
            }
        }

        public string Shortcut
        {
            set
            {
                shortcut = value;
                menuLabel.Text = GetLabelText();
            }
        }

        public string Icon
        {
            set
            {
                // A null or empty value keeps the glyph already shown.
                if (!string.IsNullOrEmpty(value))
                {
                    menuIcon.Text = value;
                }
            }
        }

        /// <summary>
        /// Set by the menu owner. Click receivers read it from the sender to tell items apart.
        /// </summary>
        public int ItemId { get; set; }

        /// <summary>
        /// Public constructors take a MainActivityBase, not any Context.
        /// </summary>
        public PopupMenuItemControl(MainActivityBase context) : base(context)
        {
            DrawViews(context);
        }

        public PopupMenuItemControl(MainActivityBase context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public PopupMenuItemControl(MainActivityBase context, IAttributeSet attrs, int defStyleAttr) : base(context,
            attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        /// <summary>
        /// Used when it is called from Xml.
        /// </summary>
        protected PopupMenuItemControl(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        private void DrawViews(MainActivityBase context)
        {
            var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            layoutInflater.Inflate(Resource.Layout.PopupMenuItemControl, this);

            menuIcon = FindViewById<CustomFontTextView>(Resource.Id.menuIcon);
            menuLabel = FindViewById<TextView>(Resource.Id.menuLabel);

            // The whole row acts as the button.
            BaseUtilities.ConfigureAsyncButtonHandlers(this, OnPopupMenuItemControlClickAsync);
        }

        private string GetLabelText()
        {
            // Label "Copy" with shortcut "Ctrl+C" gives "Copy Ctrl+C". A shortcut alone gives "
            // Ctrl+C" with a leading space, and two empty values give "".
            var labelText = !string.IsNullOrEmpty(label) ? label : string.Empty;
            var shortcutText = !string.IsNullOrEmpty(shortcut) ? " " + shortcut : string.Empty;
            return labelText + shortcutText;
        }

        /// <summary>
        /// Assigned rather than added to by SetClickedEventHandler, so a new handler replaces the
        /// previous one.
        /// </summary>
        private event EventHandler MenuItemClicked;

        /// <summary>
        /// Sets on item clicked handler.
        /// </summary>
        public void SetClickedEventHandler(EventHandler clickHandler) => MenuItemClicked = clickHandler;

        private async void OnPopupMenuItemControlClickAsync(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync(sender as View);
            // Passes this control as the sender, not the original view, so handlers can cast it to
            // PopupMenuItemControl.
            MenuItemClicked?.Invoke(this, new System.EventArgs());
        }

        /// <summary>
        /// Changes only the text colors. Neither the click handling nor the event is affected.
        /// </summary>
        internal void Disable()
        {
            menuLabel.SetTextColor(Utility.ThemeUtilities.MyDullTextColor);
            menuIcon.SetTextColor(Utility.ThemeUtilities.MyDullTextColor);
        }

        protected override void Dispose(bool disposing)
        {
            if (isDisposed) return;

            if (disposing)
            {
                BaseUtilities.RemoveButtonHandlers(this, OnPopupMenuItemControlClickAsync);

                // Clearing the handler drops this control's reference to the menu's callback.
                MenuItemClicked = null;

                menuIcon?.Dispose();
                menuIcon = null;

                menuLabel?.Dispose();
                menuLabel = null;
            }
            isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
