/*
 * Supplies the base Play Core service with two fixed addresses: the JSON file that reports the
 * launcher version, and the store page for this launcher's package.
 */
namespace Com.TalmeRex.Launcher.WinX.Services
{
	public class GooglePlayCoreService : GooglePlayCoreServiceBase
	{
		public GooglePlayCoreService(MainActivityBase mainActivity) : base(mainActivity)
		{
		}

		protected override string LauncherVersionExternalUrl()
		{
			return "https://www.launcher-vendor.example/launcherversion.json";
		}

		protected override string PlaystoreLauncherLink()
		{
			return "https://play.google.com/store/apps/details?id=com.TalmeRex.Launcher.WinX";
		}
	}
}
