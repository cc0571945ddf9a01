/*
 * Backs the app search list: an ArrayAdapter whose rows come from FilteredApps, with a nested
 * Filter that narrows the apps by the typed text. The first filtering pass copies the current
 * FilteredApps into OriginalApps, so every later pass searches that full snapshot rather than the
 * previous result. PerformFiltering packs matches into Java objects, and PublishResults unpacks
 * them into a new FilteredApps before notifying the list. Item clicks are forwarded to the app
 * control's own click handler.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Java.Lang;
using System.Collections.Generic;
using System.Linq;
using static Android.Widget.AdapterView;

namespace Com.TalmeRex.Launcher.WinX.Views.Adapters
{
	public class AppsFilterableAdapter : ArrayAdapter<App>, IFilterable, IOnItemClickListener
	{
		private static readonly string TAG = "TalmeRexWinX_" + nameof(AppsFilterableAdapter);
		private bool isDisposed = false;

		private AppListFilter listFilter = null;

		/// <summary>
		/// Count follows FilteredApps rather than the items held by the base class, so the list is
		/// sized by the current filter result.
		/// </summary>
		public override int Count => FilteredApps.Count;
		public override Filter Filter => listFilter;

		private List<App> OriginalApps { get; set; }
		private List<App> FilteredApps { get; set; }

		public AppsFilterableAdapter(Context context, int resourceId, List<App> apps) : base(context, resourceId, apps)
		{
			listFilter = new AppsFilterableAdapter.AppListFilter(this);

			// The same list instance given to the base becomes FilteredApps until the first
			// publish replaces it with a new list.
			FilteredApps = apps;
		}

		protected AppsFilterableAdapter(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override View GetView(int position, View appView, ViewGroup parent)
		{
			// Clamps an out-of-range position to the last row. With an empty list this gives -1:
			// the indexer throws, the catch swallows it, and the control is initialized with a
			// null app.
			if (position >= FilteredApps.Count)
			{
				position = FilteredApps.Count - 1;
			}

			SearchViewAppControl appViewControl;
			App app = null;
			try
			{
				app = FilteredApps[position];
			}
			catch { };

			// A recycled view gets the lighter InitializeLight, and only a newly created control
			// gets the full Initialize.
			if (appView != null)
			{
				appViewControl = (SearchViewAppControl)appView;
				appViewControl.InitializeLight(app, true);
			}
			else
			{
				appViewControl = new SearchViewAppControl((MainActivity)Context);
				appViewControl.Initialize(app, true);
			}

			return appViewControl;
		}

		public void OnItemClick(AdapterView parent, View view, int position, long id)
		{
			var appControl = view as AppControlBase;
			// Views that are not an AppControlBase are ignored.
			appControl?.OnClick(appControl);
		}

		protected override void Dispose(bool disposing)
		{
			if (isDisposed)
			{
				return;
			}
			if (disposing)
			{
				Android.Util.Log.Debug(TAG, "Disposing");
				listFilter?.Dispose();
				listFilter = null;
				Android.Util.Log.Debug(TAG, "Disposed");
			}
			isDisposed = true;
			base.Dispose(disposing);
		}

		public class AppListFilter : Filter
		{
			private bool isDisposed = false;
			private AppsFilterableAdapter adapter;
			private readonly object lockObj = new object();
			public AppListFilter(AppsFilterableAdapter adapter)
			{
				this.adapter = adapter;
			}
			protected AppListFilter(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
			protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
			{
				FilterResults results = new FilterResults();

				try
				{
					// After disposal, an empty FilterResults with no values is returned.
					if (isDisposed || adapter == null)
					{
						return results;
					}

					// The snapshot is taken only once, so apps added to FilteredApps after the
					// first search are not in it.
					if (adapter.OriginalApps == null)
					{
						lock (lockObj)
						{
							adapter.OriginalApps = adapter.FilteredApps.Select(t => t).ToList();
						}
					}

					List<App> filteredApps = new List<App>();

					// Null or empty text returns the whole snapshot, which restores the unfiltered
					// list.
					if (constraint == null || constraint.Length() == 0)
					{
						lock (lockObj)
						{
							results.Values = Java.Lang.Object.FromArray(adapter.OriginalApps.Select(r => r.ToJavaObject()).ToArray());
							results.Count = adapter.OriginalApps.Count;
						}
						return results;
					}
					else
					{
						if (adapter.OriginalApps.Any())
						{
							filteredApps.AddRange(adapter.OriginalApps.Where(app => BaseUtilities.SearchAppsFilterPredicate(app, constraint.ToString())));
						}

						results.Values = Java.Lang.Object.FromArray(filteredApps.Select(r => r.ToJavaObject()).ToArray());
						results.Count = filteredApps.Count;

						return results;
					}
				}
				catch
				{
					// On failure the constraint is disposed and the results object is returned
					// with whatever it held at that point.
					constraint?.Dispose();
				}

				return results;
			}

			protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
			{
				try
				{
					if (isDisposed || adapter == null)
					{
						return;
					}

					// The using disposes the Java array once it has been converted back into App
					// objects. Null values clear the list instead.
					using (Java.Lang.Object values = results.Values)
					{
						if (results.Values != null)
						{
							List<App> appsList = values.ToArray<Java.Lang.Object>().Select(a => a.ToNetObject<App>()).ToList();
							adapter.FilteredApps = appsList.Select(t => t).ToList();
						}
						else
						{
							adapter.FilteredApps = new List<App>();
						}
					}

					// A zero count invalidates the data set rather than only signalling a change.
					if (results.Count > 0)
					{
						adapter.NotifyDataSetChanged();
					}
					else
					{
						adapter.NotifyDataSetInvalidated();
					}

					return;
				}
				catch { }
				finally
				{
					// Both the constraint and the results are disposed whatever the outcome, so
					// neither may be used after publishing.
					constraint?.Dispose();
					results?.Dispose();
				}


			}

			protected override void Dispose(bool disposing)
			{
				if (isDisposed)
				{
					return;
				}
				if (disposing)
				{
					// Dropping the adapter reference makes any later filtering or publishing
					// return early.
					adapter = null;
				}
				isDisposed = true;
				base.Dispose(disposing);
			}
		}
	}
}
