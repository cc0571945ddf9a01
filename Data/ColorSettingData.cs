/*
 * Holds a color setting's id, its header text resource, the selected color string, a starting
 * color list, and a callback that takes an int and a string.
 */
using System;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data {
	public class ColorSettingData {
		public int Id { get; set; }
		public int HeaderTextResource { get; set; }
		public string SelectedColor { get; set; }
		public IList<string> InitialColorList { get; set; }
		public Action<int, string> CallbackFunction { get; set; }
	}
}
