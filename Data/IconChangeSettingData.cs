/*
 * Holds an icon setting's id, its header and default icon resources, the current Bitmap, a
 * callback that receives an int and a Bitmap, and a boolean flag.
 */
using System;
using Android.Graphics;

namespace Com.TalmeRex.Launcher.WinX.Data {
	public class IconChangeSettingData {
		public int Id { get; set; }
		public int HeaderTextResource { get; set; }
		public int DefaultIconResource { get; set; }
		public Bitmap CurrentImage { get; set; }
		public Action<int, Bitmap> CallbackFunction { get; set; }
		public bool StartLauncher { get; set; }
	}
}
