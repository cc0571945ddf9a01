/*
 * Popup menu item that adds a Drawable icon, a shortcut package and a shortcut id.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Com.TalmeRex.Launcher.WinX.Data {
	public class PopupMenuItemDataDynamic : PopupMenuItemDataBase
	{
		public Drawable Icon { get; set; }
		public string ShortcutPackage { get; set; }
		public string ShortcutId { get; set; }
	}
}
