/*
 * Acts as one page of the desktop and accepts dropped app controls. The type of the dragged view
 * decides what the app service does with it. A pinned control is unpinned from the taskbar. A
 * non-recent tile is unpinned from tiles. Any other app control makes this page the active
 * desktop, then becomes a shortcut if it is a file explorer item, or is otherwise moved out of its
 * folder or added to the desktop. PageIndex links the page to the desktop view's notion of the
 * active page.
 */
namespace Com.TalmeRex.Launcher.WinX.Views
{
    using Android.Content;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using Com.TalmeRex.Launcher.WinX.Data.App;
    using Com.TalmeRex.Launcher.WinX.Services;
    using Com.TalmeRex.Launcher.WinX.Utility;
    using Com.TalmeRex.Launcher.WinX.Views.Controls;
    using System;
    using System.Collections.Generic;
    using static Android.Views.ViewGroup;
    using AppControlBase = Com.TalmeRex.Launcher.WinX.Views.Controls.AppControlBase;

    public class DesktopPageLayout : RelativeLayout
    {
        #region Member Variables

        private static readonly string TAG = "TalmeRexWinX_" + typeof(DesktopPageLayout).Name;

        #endregion

        #region Properties
        /// <summary>
        /// Passed to UpdateActiveDesktopForDragAndDrop, so a generic drop lands on the page that
        /// received it.
        /// </summary>
        public int PageIndex { get; set; }
        #endregion

        #region Constructors

        public DesktopPageLayout(Context context)
            : base(context)
        {
        }

        public DesktopPageLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public DesktopPageLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected DesktopPageLayout(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        #endregion

        #region Base Overrides

        protected override void OnFinishInflate()
        {
        }

        #endregion

        #region Drag Drop Event

        public override bool OnDragEvent(DragEvent e)
        {
            // Every action returns true, including drag start, so this view keeps receiving the
            // rest of the drag events; only Drop does any work.
            switch (e.Action)
            {
                case DragAction.Drop:
                    HandleAppDrop(e);
                    return true;

                default:
                    return true;
            }
        }

        private void HandleAppDrop(DragEvent e)
        {
            try
            {
                // LocalState holds the Java object supplied when the drag began; JavaCast converts
                // it to a managed View.
                View view = (View)e.LocalState.JavaCast<View>();

                // Checks run in order and each match returns, so a pinned control is only unpinned
                // and never reaches the generic branch.
                if (view is PinnedAppControl)
                {
                    MainActivityBase.MainActivityInstance.AppService.UnpinApps(
                        new List<IAppUniqueInfo>
                        {
                            (IAppUniqueInfo)view
                        },
                        fromTaskBar: true);
                    return;
                }

                // Recently used tiles are not unpinned here; they go on to the generic
                // AppControlBase check below.
                if (view is TiledAppControl tiledAppControl &&
                    (!tiledAppControl.IsRecentlyUsedApp))
                {
                    MainActivityBase.MainActivityInstance.AppService.UnpinApps(
                        new List<IAppUniqueInfo>
                        {
                            (IAppUniqueInfo)view
                        },
                        fromTaskBar: false);
                    return;
                }

                // Some other generic view
                if (view is AppControlBase)
                {
                    // The active desktop is updated before any app service call, so the shortcut
                    // or move applies to this page.
                    MainActivityBase mainActivity = MainActivityBase.MainActivityInstance;
                    DesktopView desktopView = mainActivity.FindViewById<DesktopView>(Resource.Id.desktopView);
                    desktopView.UpdateActiveDesktopForDragAndDrop(PageIndex);

                    // File explorer items get a new desktop shortcut instead of being moved.
                    if (view is FileExplorerAppControl fileExplorerAppControl)
                    {
                        // Create shortcut
                        mainActivity.AppService.CreateDesktopShortcut(fileExplorerAppControl);
                    }
                    else if (!mainActivity.AppService.MoveAppsToNewFolder(
                        new List<IAppUniqueInfo>
                        {
                            (IAppUniqueInfo)view
                        },
                        newFolderId: null))

                    {
                        // Move to this desktop path
                        mainActivity.AppService.AddAppsToDesktopView(new List<IAppUniqueInfo>
                        {
                            (IAppUniqueInfo)view
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during the drop is logged and swallowed, so the drag callback still
                // returns true.
                Log.Error(TAG, $"{nameof(HandleAppDrop)}. Exception: {ex}");
            }
        }

        #endregion
    }
}
