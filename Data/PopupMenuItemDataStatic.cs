/*
 * Popup menu item that adds an icon text, a command string and a resource id.
 */
namespace Com.TalmeRex.Launcher.WinX.Data {
	public class PopupMenuItemDataStatic : PopupMenuItemDataBase
	{
		public string IconText { get; set; }
		public string ShortcutCommand { get; set; }
		public int ResourceId { get; set; }
	}
}
