/*
 * Lists storage drives as MemoryControl children of a container and refreshes their details on the
 * base class's recurring schedule. Initialize finds the container and shows the disk-space
 * settings button only when the device has the memory card settings intent. With write-storage
 * permission, the one-time work asks MemoryService to fill the container with controls wired to
 * OnMemoryControlClick; without it, the whole view is hidden. Clicking a drive opens a FolderView
 * window for it. Dispose removes the handlers from every child and from the button.
 */
namespace Com.TalmeRex.Launcher.WinX.Views
{
    using Android.Content;
    using Android.Content.PM;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using Com.TalmeRex.Launcher.WinX.FileExplorer;
    using Com.TalmeRex.Launcher.WinX.Utility;
    using Com.TalmeRex.Launcher.WinX.Views.Controls;
    using System;
    using System.Threading.Tasks;

    public class MemoryViewLayout : DynamicViewLayoutBase
    {
        #region Member Variables

        private static readonly string TAG = "TalmeRexWinX_" + typeof(MemoryViewLayout).Name;

        private CompoundButtonControl diskSpaceSettingsButton;
        /// <summary>
        /// Filled by MemoryService. PopulationFields casts every child to MemoryControl, so only
        /// those controls may be added here.
        /// </summary>
        private LinearLayout memoryControlLayout;

        #endregion

        #region Constructors

        public MemoryViewLayout(Context context)
            : base(context)
        {
        }

        public MemoryViewLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public MemoryViewLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected MemoryViewLayout(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        #endregion

        #region Overrides

        protected override void Initialize()
        {
            Log.Info(TAG, "Inside Initialize");
            base.Initialize();

            memoryControlLayout = FindViewById<LinearLayout>(Resource.Id.memoryControlLayout);

            diskSpaceSettingsButton = FindViewById<CompoundButtonControl>(Resource.Id.diskSpaceSettingsButton);
            // When the intent is unavailable, the button is hidden and no handler is attached.
            if (MainActivityBase.PermissionsManager.DoesMemoryCardSettingsIntentExistOnDevice())
            {
                BaseUtilities.ConfigureAsyncButtonHandlers(
                    diskSpaceSettingsButton,
                    OnDiskSpaceSettingsButtonClicked);
            }
            else
            {
                diskSpaceSettingsButton.Visibility = ViewStates.Gone;
            }
        }

        private async void OnMemoryControlClick(object sender, EventArgs e)
        {
            // The sender is cast to MemoryControl, so this handler is only attached to drive
            // controls.
            MemoryControl control = (MemoryControl)sender;

            // Start press effect
            await BaseUtilities.ShowPressEffectAsync(control);

            // The drive title serves both as the breadcrumb path and as part of the window id.
            string externalStorageText = control.MemoryControlData.MemoryControlTitle;
            await OnAParticularDriveClick(
                MainActivityBase,
                externalStorageText,
                control.MemoryControlData.StorageMediaType);
        }

        /// <summary>
        /// Open file explorer for a particular file path
        /// </summary>
        /// <param name="breadCrumbPath"></param>
        /// <returns></returns>
        private async Task OnAParticularDriveClick(
            MainActivityBase mainActivity,
            string breadCrumbPath,
            StorageMediaType mediaType)
        {
            // The window id is built from the path and the media type name, with null as the third
            // argument.
            string newWindowViewId = BaseUtilities.GetWindowViewId(breadCrumbPath, mediaType.ToString(), null);

            // Dynamic views are hidden before the folder window opens.
            BaseUtilities.UpdateDynamicViewsVisibility(
                mainActivity,
                null, out _, false);

            // The breadcrumb is passed twice, for both of the step's path arguments.
            NavigationStep step = new NavigationStep(
                mediaType,
                newWindowViewId,
                breadCrumbPath,
                breadCrumbPath);

            // In right-to-left layouts the window goes to the start desktop, otherwise to the end
            // desktop.
            DesktopAffiliation desktopAffiliation = MainActivityBase.DeviceConstants.IsRtl ? 
                DesktopAffiliation.StartDesktopView :
                DesktopAffiliation.EndDesktopView;

            await mainActivity.WindowsManagerBase.CreateNewWindowAsync(
                nameof(FolderView),
                newWindowViewId,
                desktopAffiliation,
                step);
        }

        private async void OnDiskSpaceSettingsButtonClicked(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            // Uses request code 0, the failure toast string, the caller's name for logging, and
            // true, passed as given.
            MainActivityBase.TryStartActivityForResult(
                new Intent(Android.Provider.Settings.ActionMemoryCardSettings),
                0,
                Resource.String.activity_start_failure_toast,
                nameof(OnDiskSpaceSettingsButtonClicked),
                true);
        }

        /// <summary>
        /// Reports 3000 ms, which is three seconds, as the recurring interval.
        /// </summary>
        protected override int RecurringIntervalInMilliSeconds => 3000;

        protected override async Task OneTimePopulationWorkAsync()
        {
            Log.Info(TAG, $"Inside {nameof(OneTimePopulationWorkAsync)}");
            if (MainActivityBase.PermissionsManager.CheckWriteStoragePermission(112))
            {
                await Task.Delay(0);
                MainActivityBase.MemoryService.InitializeMemoryControls(
                    MainActivityBase,
                    memoryControlLayout,
                    true, true,
                    OnMemoryControlClick);
                return;
            }

            this.Visibility = ViewStates.Gone;
        }

        private void PopulationFields()
        {
            // The child count is read once, so the loop assumes the children don't change during
            // the pass.
            int portDataCount = memoryControlLayout.ChildCount;
            for (int index = 0; index < portDataCount; index++)
            {
                MemoryControl memoryControl = (MemoryControl)memoryControlLayout.GetChildAt(index);
                // Each refresh is started without being awaited, so the drives refresh one after
                // another without waiting.
                memoryControl.RefreshMemoryDetailsAsync();
            }
        }

        protected override async Task<bool> RecurringPopulationWorkAsync()
        {
            if (IsDisposed)
            {
                return false;
            }

            // Allow the UI to draw itself
            await Task.Delay(0);

            PopulationFields();

            return true;
        }

        protected override void WinXSettingsChanged(
            object sender = null,
            EventArgs e = null)
        {
            AdjustLayoutAlignmentRules(
                DynamicViewAlignment.LeftAlign);

            base.WinXSettingsChanged(sender, e);
        }

        private void RemoveDrivesClickHandlers()
        {
            // Detaches the click handler from each drive control, then disposes the container and
            // clears the field.
            int childCount = memoryControlLayout.ChildCount;
            for (int index = 0; index < childCount; index++)
            {
                BaseUtilities.RemoveButtonHandlers(memoryControlLayout.GetChildAt(index), OnMemoryControlClick);
            }

            memoryControlLayout?.Dispose();
            memoryControlLayout = null;
        }

        protected override void Dispose(bool disposing)
        {
            // Makes a repeated Dispose call a no-op.
            if (IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                // Must run before base disposal; afterwards memoryControlLayout is null and the
                // drive controls are no longer reachable.
                RemoveDrivesClickHandlers();
                BaseUtilities.RemoveButtonHandlers(diskSpaceSettingsButton, OnDiskSpaceSettingsButtonClicked);
                diskSpaceSettingsButton?.Dispose();

                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
