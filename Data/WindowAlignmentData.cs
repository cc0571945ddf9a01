/*
 * Holds a window alignment option: an id, an icon text resource, layout rules, a parent ViewGroup,
 * a Point position, a WindowLocation value and a background color.
 */
using Android.Graphics;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Data {
	public class WindowAlignmentData {
		public int Id { get; set; }
		public int TextIconResource { get; set; }
		public LayoutRules[] LayoutRules { get; set; }
		public Android.Views.ViewGroup Parent { get; set; }
		public Point Position { get; set; }
		public WindowLocation WindowLocation { get; set; }
		public Color BackGroundColor { get; set; }
	}
}
