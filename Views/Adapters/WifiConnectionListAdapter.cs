/*
 * Shows WifiNetwork entries as rows, inflating control_wifinetwork only when no view is available
 * for reuse. The list is held both by the ArrayAdapter base and in WifiNetworks, which GetView
 * indexes directly.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Data.Wifi;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Views.Adapters
{
	[Preserve(AllMembers = true)]
	public class WifiConnectionListAdapter : ArrayAdapter<WifiNetwork>
	{
		private MainActivity mainActivity { get { return MainActivity.MainActivityInstance; } }
		private List<WifiNetwork> WifiNetworks { get; set; }

		public WifiConnectionListAdapter(Context context, int resourceId, List<WifiNetwork> wifiNetworks) : base(context, resourceId, wifiNetworks)
		{
			WifiNetworks = wifiNetworks;
		}

		protected WifiConnectionListAdapter(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override View GetView(int position, View wifiNetworkView, ViewGroup parent)
		{
			if (wifiNetworkView == null)
			{
				wifiNetworkView = mainActivity.LayoutInflater.Inflate(Resource.Layout.control_wifinetwork, null);
			}

			// The cast assumes that inflated and recycled views alike are WifiNetworkLayout.
			WifiNetworkLayout networkLayout = (WifiNetworkLayout)wifiNetworkView;

			networkLayout.Initialize(WifiNetworks[position]);
			return networkLayout;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// GetView indexes WifiNetworks, so no rows may be requested after disposal.
				WifiNetworks = null;
			}
			base.Dispose(disposing);
		}
	}
}
