/*
 * Shows the apps of a folder in a RecyclerView, one control per item. OnCreateViewHolder builds a
 * control, picking its kind from the first app, and wraps it in an AppViewHolder. OnBindViewHolder
 * hands the app at the bound position to that holder. The holder applies a light initialization at
 * once, then starts a metadata lookup through the activity's FileExplorerService that finishes the
 * control later. Dispose releases every holder the adapter created, along with its folder view and
 * app list.
 */
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX.Views.Adapters
{
    public class FolderRecyclerViewAdapter : RecyclerView.Adapter
    {
        private static readonly string TAG = "TalmeRexWinX_" + typeof(FolderRecyclerViewAdapter).Name;

        /// <summary>
        /// Holders are recorded when created and stay here until Dispose, because RecyclerView
        /// recycles them rather than handing them back.
        /// </summary>
        private List<AppViewHolder> appViewHolders = new();

        public FolderRecyclerViewAdapter(List<DesktopApp> apps, Views.FolderView folderView, bool showCheckBoxes)
        {
            this.Apps = apps;
            this.folderView = folderView;
            this.showCheckBoxes = showCheckBoxes;
        }
        protected FolderRecyclerViewAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        private Views.FolderView folderView;
        private readonly bool showCheckBoxes;
        private MainActivity MainActivity => MainActivity.MainActivityInstance;
        public List<DesktopApp> Apps { get; private set; }
        public override int ItemCount => this.Apps.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {

            var app = this.Apps[position];
            ((AppViewHolder)holder).Inititalize(MainActivity, app, this.folderView, this.showCheckBoxes);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view;
            // The control kind is decided from the first app only, so one adapter shows a single
            // kind of control; RecyclerView asks for views only when ItemCount is above zero, so
            // index 0 exists here.
            if (this.Apps[0] is FileExplorerApp)
            {
                view = new FileExplorerAppControl(this.MainActivity); //create view
            }
            else
            {
                view = new FolderedAppControl(this.MainActivity); //create view
            }

            var viewHolder = new AppViewHolder(view);
            this.appViewHolders.Add(viewHolder);
            return viewHolder;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                this.appViewHolders.ForEach(t => t?.Dispose());
                this.appViewHolders.Clear();
                this.appViewHolders = null;
                this.folderView = null;

                // Apps is the same list instance passed to the constructor, so this empties the
                // caller's list too.
                this.Apps?.Clear();
                this.Apps = null;

                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }

        private class AppViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
        {
            private FolderedAppControl appControl;

            public AppViewHolder(View itemView) : base(itemView)
            {
                this.appControl = (FolderedAppControl)itemView;
                this.appControl.SetOnClickListener(this);
            }

            public void OnClick(View view)
            {
                if (view is DesktopAppControlBase appControl)
                {
                    appControl.OnClick(appControl);
                }
            }

            public void Inititalize(MainActivity mainActivity, DesktopApp app, Views.FolderView folderView, bool showCheckBoxes)
            {
                if (this.appControl == null)
                {
                    return;
                }

                // The first pass (false) lets the item show something right away; the full pass
                // (true) follows in InitializeControlAsync once metadata arrives.
                this.appControl.Initialize(app, false); //meanwhile apply light view first
                this.appControl.FolderView = folderView;

                // The task is not awaited, so binding returns before the metadata is fetched; the
                // current PackageName goes in as inputPath so a later rebind can be detected.
                this.InitializeControlAsync(mainActivity, folderView, this.appControl.PackageName, app, this.appControl);

                this.appControl.SetCheckBoxVisibility(showCheckBoxes);
                if (showCheckBoxes)
                {
                    this.appControl.Checked = folderView.IsAppControlSelected(this.appControl);
                }
            }

            private async Task InitializeControlAsync(MainActivity mainActivity, Views.FolderView folderView, string inputPath, DesktopApp app, FolderedAppControl appControl)
            {
                var fileMetadata = await mainActivity.FileExplorerService.GetMetadataAsync(appControl.PackageName, app, this.appControl);

                // A holder rebound while awaiting has a different PackageName: bound to path A,
                // then rebound to B before A's metadata returns, A's result is dropped here and
                // B's own call finishes the control.
                if (inputPath != appControl.PackageName)
                {
                    return;
                }

                appControl.Initialize(app, true);
                if (fileMetadata != null && (folderView != null))
                {
                    // Details are hidden when the folder currently shown is a directory or the
                    // root directory.
                    fileMetadata.HideDetails = folderView.NavigationStep.MediaType == Utility.StorageMediaType.Directory || folderView.NavigationStep.MediaType == Utility.StorageMediaType.RootDirectory;
                    appControl.SetMetaData(fileMetadata);
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    try
                    {
                        // An exception from clearing the listener is ignored so the control is
                        // still disposed.
                        this.appControl?.SetOnClickListener(null);
                    }
                    catch { }

                    this.appControl?.Dispose();
                    this.appControl = null;
                }

                base.Dispose(disposing);
            }
        }
    }
}
