/*
 * Stores a window's location mode and a rectangle given by two corner points. The corners
 * serialize as x1, y1, x2 and y2; their properties are private but still included because of
 * JsonProperty. The getter reports Center when the mode is Unknown and the end corner has a zero
 * coordinate. Corner points are handed out as new Point objects, and setting a corner to null
 * zeroes it.
 */
using Android.Graphics;
using Com.TalmeRex.Launcher.WinX.Utility;
using Newtonsoft.Json;

namespace Com.TalmeRex.Launcher.WinX.Data {
	public class WindowViewLocation {
		private WindowLocation windowLocation;

		[JsonProperty("windowLocation")]
		public WindowLocation WindowLocation {
			// Example: Unknown with X2 = 0 reads as Center, while Unknown with X2 = 300 and Y2 =
			// 500 stays Unknown. The stored field itself is not changed.
			get => (windowLocation == WindowLocation.Unknown && (X2 == 0 || Y2 == 0))
				? WindowLocation.Center
				: windowLocation;
			set => windowLocation = value;
		}

		[JsonProperty("x1")]
		int X1 { get; set; }
		[JsonProperty("x2")]
		int X2 { get; set; }
		[JsonProperty("y1")]
		int Y1 { get; set; }
		[JsonProperty("y2")]
		int Y2 { get; set; }

		[JsonIgnore]
		public Point StartPosition {
			get => new Point(X1, Y1);
			set {
				if (value == null) {
					X1 = Y1 = 0;
				} else {
					X1 = value.X;
					Y1 = value.Y;
				}
			}
		}

		[JsonIgnore]
		public Point EndPosition {
			get => new Point(X2, Y2);
			set {
				if (value == null) {
					X2 = Y2 = 0;
				} else {
					X2 = value.X;
					Y2 = value.Y;
				}
			}
		}

		public override bool Equals(System.Object obj) {
			var viewLocationObj = obj as WindowViewLocation;
			if (viewLocationObj == null) {
				return false;
			}

			// The comparison goes through the getter, so a stored Unknown with a zero end corner
			// equals an explicit Center that has the same coordinates.
			return WindowLocation == viewLocationObj.WindowLocation && X1 == viewLocationObj.X1
			       && Y1 == viewLocationObj.Y1 && X2 == viewLocationObj.X2 && Y2 == viewLocationObj.Y2;
		}

		/// <summary>
		/// The clone copies the getter's value, so cloning an Unknown with a zero end corner stores
		/// Center explicitly.
		/// </summary>
		public WindowViewLocation Clone() {
			return new WindowViewLocation {
				WindowLocation = this.WindowLocation,
				X1 = this.X1,
				X2 = this.X2,
				Y1 = this.Y1,
				Y2 = this.Y2,
			};
		}

		public static WindowViewLocation Default(WindowLocation windowLocation = WindowLocation.Center) {
			return new WindowViewLocation {WindowLocation = windowLocation};
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Keeps both corners but replaces the location mode with the given one.
		/// </summary>
		public WindowViewLocation CloneAndUpdate(WindowLocation windowLocation) {
			return new WindowViewLocation {
				WindowLocation = windowLocation,
				X1 = this.X1,
				X2 = this.X2,
				Y1 = this.Y1,
				Y2 = this.Y2,
			};
		}
	}
}
