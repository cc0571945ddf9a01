/*
 * Specializes the base local storage service only by supplying its defaults: launcher settings and
 * launcher-agnostic settings each come from that settings class's static DefaultSettings.
 */
using Com.TalmeRex.Launcher.WinX.Data.Settings;

namespace Com.TalmeRex.Launcher.WinX.Services
{
	public class LocalStorageService : LocalStorageServiceBase
	{
		public LocalStorageService(MainActivityBase mainActivity) : base(mainActivity)
		{
		}

		public override LauncherSettings DefaultLauncherSettings { get { return LauncherSettings.DefaultSettings; } }
		public override LauncherAgnosticSettings DefaultLauncherAgnosticSettings { get { return LauncherAgnosticSettings.DefaultSettings; } }
	}
}
