/*
 * Extends Syncfusion's CalendarInlineEvent with two long identifiers, EventId and CalendarId.
 */
using Android.Graphics;
using Com.Syncfusion.Calendar;
using Java.Util;

namespace Com.TalmeRex.Launcher.WinX.Data {
	public class LauncherCalendarInlineEvent : CalendarInlineEvent {
		public long EventId { get; set; }
		public long CalendarId { get; set; }
	}
}
