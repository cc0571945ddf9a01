/*
 * Provides one row of an IconizedMenu that shows its icon as a Drawable in an ImageView next to a
 * text label, with no shortcut text. It also carries ShortcutPackage and ShortcutId for whoever
 * handles the click. Setters update the views immediately, so they need DrawViews to have run in a
 * public constructor. A click plays the press effect, then raises the single handler set through
 * SetClickedEventHandler, with this control as the sender. Dispose detaches the click handling and
 * releases both child views once.
 */
using Android.Content;
using Android.Graphics.Drawables;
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
    /// Represents mutable popup menu item control for <see cref="IconizedMenu"/>. Uses drawable to display icon instead of icon.
    /// </summary>
    public class PopupMenuItemControlDynamic : LinearLayout
    {
        private ImageView menuIcon;
        private TextView menuLabel;
        private string label;
        private bool isDisposed;

        /// <summary>
        /// Stored only. Nothing in this class reads them, so the click receiver reads them from the
        /// sender.
        /// </summary>
        public string ShortcutPackage { get; set; }
        public string ShortcutId { get; set; }

        public string Label
        {
            set
            {
                label = value;
                menuLabel.Text = GetLabelText();
            }
        }

        public Drawable Icon
        {
            set
            {
                // The drawable is shown as given, and null clears the image.
                menuIcon.SetImageDrawable(value);
            }
        }

        public int ItemId { get; set; }

        public PopupMenuItemControlDynamic(MainActivityBase context) : base(context)
        {
            DrawViews(context);
        }

        public PopupMenuItemControlDynamic(MainActivityBase context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public PopupMenuItemControlDynamic(MainActivityBase context, IAttributeSet attrs, int defStyleAttr) : base(context,
            attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        /// <summary>
        /// Used when it is called from Xml.
        /// </summary>
        protected PopupMenuItemControlDynamic(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        private void DrawViews(MainActivityBase context)
        {
            var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            layoutInflater.Inflate(Resource.Layout.PopupMenuItemControlDynamic, this);

            menuIcon = FindViewById<ImageView>(Resource.Id.menuIconDrawable);
            menuLabel = FindViewById<TextView>(Resource.Id.menuLabel);

            BaseUtilities.ConfigureAsyncButtonHandlers(this, OnPopupMenuItemControlClickAsync);
        }

        /// <summary>
        /// A null or empty label becomes "". Otherwise the label is shown unchanged.
        /// </summary>
        private string GetLabelText()
        {
            if (string.IsNullOrEmpty(label))
            {
                return string.Empty;
            }

            return label;
        }

        /// <summary>
        /// Assigned rather than added to, so only the most recent handler is called.
        /// </summary>
        private event EventHandler MenuItemClicked;

        /// <summary>
        /// Sets on item clicked handler.
        /// </summary>
        public void SetClickedEventHandler(EventHandler clickHandler) => MenuItemClicked = clickHandler;

        private async void OnPopupMenuItemControlClickAsync(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync(sender as View);
            // The sender is this control, which exposes ItemId and the shortcut fields to the
            // handler.
            MenuItemClicked?.Invoke(this, new System.EventArgs());
        }

        /// <summary>
        /// Only the label is dimmed. The drawable keeps its colors, and clicks still raise the
        /// event.
        /// </summary>
        internal void Disable()
        {
            menuLabel.SetTextColor(Utility.ThemeUtilities.MyDullTextColor);
        }

        protected override void Dispose(bool disposing)
        {
            if (isDisposed) return;

            if (disposing)
            {
                // Handlers are removed before the child views are disposed and cleared.
                BaseUtilities.RemoveButtonHandlers(this, OnPopupMenuItemControlClickAsync);

                MenuItemClicked = null;

                menuIcon.Dispose();
                menuIcon = null;

                menuLabel.Dispose();
                menuLabel = null;
            }
            isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
