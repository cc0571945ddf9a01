/*
 * Shows one storage location's usage as a horizontal row with a title, an optional icon, a usage
 * text and a progress bar, inflated from a layout when the control is built from a context.
 * Initialize stores the MemoryControlData and fills in the fixed parts. It then starts an
 * asynchronous refresh that asks one of three services on the main activity for a MemoryDetails
 * value: drive memory, OneDrive quota or FTP summary, chosen by the storage media type. The
 * refresh hides the control when no details come back, except for OneDrive. Otherwise it writes
 * either a free-text description or a formatted available/total string with a fill percentage.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class MemoryControl : LinearLayout
    {
        private MainActivityBase mainActivity;
        private TextView memoryTitle;
        private ImageView memoryImageView;
        private TextView memoryUsageInfo;
        private ProgressBar memoryConsumptionProgress;

        public MemoryControlData MemoryControlData
        {
            get;
            private set;
        }

        public MemoryControl(Context context)
        : base(context)
        {
            DrawViews(context);
        }

        public MemoryControl(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            DrawViews(context);
        }

        public MemoryControl(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        /// <summary>
        /// This constructor does not call DrawViews, so the view fields and mainActivity stay null
        /// in an instance created this way.
        /// </summary>
        protected MemoryControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void DrawViews(Context context)
        {
            // The context must be a MainActivityBase; any other context makes this cast throw
            // InvalidCastException.
            mainActivity = (MainActivityBase)context;

            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Inflating with this control as root attaches the layout's views as its children,
            // which is why the FindViewById calls below can find them.
            inflater.Inflate(Com.TalmeRex.Launcher.WinX.Resource.Layout.MemoryControl, this);
            Orientation = Android.Widget.Orientation.Horizontal;
            this.LayoutParameters = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            memoryTitle = this.FindViewById<TextView>(Com.TalmeRex.Launcher.WinX.Resource.Id.memoryTitle);
            memoryImageView = this.FindViewById<ImageView>(Com.TalmeRex.Launcher.WinX.Resource.Id.memoryImageView);
            memoryUsageInfo = this.FindViewById<TextView>(Com.TalmeRex.Launcher.WinX.Resource.Id.memoryUsageInfo);
            memoryConsumptionProgress = this.FindViewById<ProgressBar>(Com.TalmeRex.Launcher.WinX.Resource.Id.memoryConsumptionProgress);
        }

        internal void Initialize(MemoryControlData memoryControlData)
        {
            MemoryControlData = memoryControlData;
            memoryTitle.Text = memoryControlData.MemoryControlTitle;
            // An image resource id of zero or less means no icon; the image view is then removed
            // from layout instead of being left blank.
            if (memoryControlData.ImageResource <= 0)
            {
                memoryImageView.Visibility = ViewStates.Gone;
            }
            else
            {
                memoryImageView.SetImageResource(memoryControlData.ImageResource);
            }

            // The returned task is not awaited, so Initialize returns before the memory details
            // are shown.
            RefreshMemoryDetailsAsync();
        }

        public async Task RefreshMemoryDetailsAsync()
        {
            MemoryDetails memoryDetails = await GetMemoryDetailsAsync();
            // OneDrive stays visible even when the quota call returns null, while every other
            // media type stays hidden until details exist.
            Visibility = (MemoryControlData.StorageMediaType == StorageMediaType.OneDrive || memoryDetails != null) ? ViewStates.Visible : ViewStates.Gone;
            if (memoryDetails != null)
            {
                // A free-text description replaces the formatted text and leaves the progress bar
                // unchanged.
                if (!string.IsNullOrEmpty(memoryDetails.FreeTextDescription))
                {
                    memoryUsageInfo.Text = memoryDetails.FreeTextDescription;
                }
                else
                {
                    string memoryUsageFormat = mainActivity.Resources.GetString(Com.TalmeRex.Launcher.WinX.Resource.String.memoryView_memoryUsageFormat);
                    // The format resource receives Available as argument 0 and Total as argument
                    // 1.
                    memoryUsageInfo.Text = string.Format(memoryUsageFormat, memoryDetails.Available, memoryDetails.Total);
                    // FillPercentage is written straight into Progress without any scaling.
                    memoryConsumptionProgress.Progress = memoryDetails.FillPercentage;
                }
            }
        }

        private async Task<MemoryDetails> GetMemoryDetailsAsync()
        {
            // Only the OneDrive branch awaits anything; the drive and FTP services return their
            // result at once. Every type other than OneDrive and Ftp, including the default, goes
            // to MemoryService with DrivePath.
            switch (MemoryControlData.StorageMediaType)
            {
                default:
                    return mainActivity.MemoryService.GetMomoryDetails(MemoryControlData.DrivePath);
                case StorageMediaType.OneDrive:
                    return await mainActivity.OneDriveService.GetOneDriveQuotaAsync();
                case StorageMediaType.Ftp:
                    return mainActivity.FTPService.GetSummary();
            }
        }

        /// <summary>
        /// Only the image view and the progress bar are disposed explicitly; base.Dispose then
        /// releases this control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                memoryImageView?.Dispose();
                memoryConsumptionProgress?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
