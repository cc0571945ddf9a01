/*
 * Binds a list of NotificationData to NotificationItemControl rows. When no reusable view is
 * given, it inflates control_notification through the static main activity. Row ids are simply
 * positions, and GetItem wraps each entry as a Java object.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Views.Adapters
{
	[Preserve(AllMembers = true)]
	public class NotificationListAdapter : BaseAdapter
	{
		private MainActivity mainActivity { get { return MainActivity.MainActivityInstance; } }
		private List<NotificationData> NotificationDataList { get; set; }
		public override int Count => NotificationDataList.Count;

		public NotificationListAdapter(List<NotificationData> notificationDataList)
		{
			NotificationDataList = notificationDataList;
		}

		protected NotificationListAdapter(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			NotificationItemControl entryItem = convertView as NotificationItemControl;
			if (entryItem == null)
			{
				// The view is inflated with a null parent and cast directly, so the layout's root
				// must be a NotificationItemControl.
				entryItem = (NotificationItemControl)mainActivity.LayoutInflater.Inflate(Resource.Layout.control_notification, null);
			}

			entryItem.InitializeAsync(NotificationDataList[position]);
			return entryItem;
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return NotificationDataList[position].ToJavaObject();
		}

		public override long GetItemId(int position)
		{
			// Ids are positions, so they change whenever the list order changes.
			return position;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Count reads NotificationDataList, so once this has nulled it the adapter must no
				// longer be queried.
				NotificationDataList = null;
			}
			base.Dispose(disposing);
		}
	}
}
