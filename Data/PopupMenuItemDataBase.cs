/*
 * Base type for popup menu items; it holds only a title string.
 */
namespace Com.TalmeRex.Launcher.WinX.Data {
	public class PopupMenuItemDataBase
	{
		public string Title { get; set; }
	}
}
