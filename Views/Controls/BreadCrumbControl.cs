/*
 * Renders a slash-separated path as a row of tappable segments after a root icon, and raises one
 * async event when the root or any segment is tapped. Initialize splits the path, sets
 * CurrentFolderName, wires the root icon and rebuilds the segment views. Each BreadCrumbSegment
 * calls back into SegmentClickedAsync with its own index. The event carries null for the root and
 * the segment index otherwise, so navigation is left to the subscriber. After a rebuild the scroll
 * view is moved to its end so the deepest folder stays in view.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using static Com.TalmeRex.Launcher.WinX.Utility.BaseUtilities;
using static Com.TalmeRex.Launcher.WinX.Utility.MethodExtensions;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls;

public class BreadCrumbControl : LinearLayout
{
    #region Data Member

    private static readonly string TAG = $"TalmeRexWinX_{nameof(BreadCrumbControl)}";
    private LinearLayout breadCrumbContainer;
    private ImageView myPcIcon;
    /// <summary>
    /// Resolved from the shared static instance on every access rather than cached.
    /// </summary>
    private MainActivityBase MainActivity => MainActivityBase.MainActivityInstance;

    #endregion Data Member


    #region Event Delegates

    /// <summary>
    /// Handlers return Task so the control can await the subscriber's work before its own handler
    /// finishes.
    /// </summary>
    public delegate Task BreadcrumClickedEventHandlerAsync(object sender, BreadcrumbClickedEventArgs e);

    public event BreadcrumClickedEventHandlerAsync BreadcrumbClickedAsync;

    #endregion Event Delegates

    #region Constructor

    public BreadCrumbControl(Context context)
        : base(context)
    {
        // Every Context-taking constructor inflates the layout into this control; the child
        // lookups in Initialize depend on it.
        DrawViews(context);
    }

    public BreadCrumbControl(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        DrawViews(context);
    }

    public BreadCrumbControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
        DrawViews(context);
    }

    protected BreadCrumbControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    #endregion Constructor

    #region Properties

    public string[] Segments { get; private set; }
    public string CurrentFolderName { get; private set; }

    #endregion Properties

    #region Instance Methods

    private void DrawViews(Context context)
    {
        var view = ((LayoutInflater)context
                .GetSystemService(Context.LayoutInflaterService))
                .Inflate(Resource.Layout.BreadCrumbControl, this);
    }

    public void Initialize(string path)
    {
        // Leading and trailing slashes are stripped first, so "/a/b/" becomes "a/b" and splits
        // into ["a", "b"], while "/" or "" gives no segments.
        path = path.Trim('/');
        if (!string.IsNullOrEmpty(path))
        {
            Segments = path.Split("/");
        }
        else
        {
            Segments = new string[] { };
        }

        breadCrumbContainer = FindViewById<LinearLayout>(Resource.Id.breadCrumbContainer);

        var myPCTextView = FindViewById<TextView>(Resource.Id.myPC_text);
        // With no segments the "this PC" label is shown and its name is used; otherwise the label
        // is hidden and the last segment names the folder, e.g. "b" for "a/b".
        if (Segments.Length == 0)
        {
            myPCTextView.Visibility = ViewStates.Visible;
            CurrentFolderName = MainActivity.FileExplorerService.ThisPCFolderName;
        }
        else
        {
            myPCTextView.Visibility = ViewStates.Gone;
            CurrentFolderName = Segments[^1];
        }

        myPcIcon = FindViewById<ImageView>(Resource.Id.myPCImageView);
        myPcIcon.ConfigureAsyncButtonHandlers(OnRootFolderButtonClicked);

        InflateBreadCrums(Segments);
    }

    private async void OnRootFolderButtonClicked(object sender, EventArgs e)
    {
        await ((View)sender).ShowPressEffectAsync();

        // A tap on the root reports a null index.
        if (BreadcrumbClickedAsync is not null)
            await BreadcrumbClickedAsync(this, new BreadcrumbClickedEventArgs(null));
    }

    private void InflateBreadCrums(string[] segments)
    {
        // Old segment views are disposed and removed before new ones are added, so repeated
        // Initialize calls do not stack crumbs.
        this.DisposeExistingBreadcrumbSegments();
        breadCrumbContainer.RemoveAllViews();

        if (segments != null)
        {
            int segmentIndex = 0;
            foreach (var segment in segments)
            {
                // Empty segments, as from "a//b", get no view but still advance the index, so
                // indices keep matching positions in Segments: "b" there carries index 2.
                if (string.IsNullOrEmpty(segment))
                {
                    segmentIndex++;
                    continue;
                }

                BreadCrumbSegment breadCrumbSegment = new(MainActivity);
                breadCrumbSegment.Initialize(this, segment, segmentIndex);
                breadCrumbContainer.AddView(breadCrumbSegment);
                segmentIndex++; ;
            }

            this.AlignBreadCrumsToRight();
        }
    }

    public void AlignBreadCrumsToRight()
    {
        var scrollView = FindViewById<HorizontalScrollView>(Resource.Id.scrollView);

        Action action = () =>
        {
            // In right-to-left layouts the end of the path lies on the left, so the scroll
            // direction flips.
            scrollView.FullScroll(
             MainActivity.DeviceConstants.IsRtl ? FocusSearchDirection.Left : FocusSearchDirection.Right
                            );
        };
        scrollView.PostDelayed(action, 10); //making a delayed call to make sure the layouts are properly positioned.
    }

    internal async Task SegmentClickedAsync(BreadCrumbSegment breadCrumbSegment)
    {
        #region Input Validation

        // A null segment yields a null index, which subscribers receive just as for a root tap.
        int? selectedSegmentId = breadCrumbSegment?.SegmentIndex;

        #endregion Input Validation
        if (BreadcrumbClickedAsync is not null)
            await BreadcrumbClickedAsync(this, new BreadcrumbClickedEventArgs(selectedSegmentId));

    }

    #region Dispose

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            myPcIcon.RemoveButtonHandlers(OnRootFolderButtonClicked);
            // Clearing the event releases the subscribers so they are not held by this control
            // after disposal.
            BreadcrumbClickedAsync = null;
            DisposeExistingBreadcrumbSegments();
            myPcIcon?.Dispose();
        }

        base.Dispose(disposing);
    }

    private void DisposeExistingBreadcrumbSegments()
    {
        // Disposes and removes each segment view held in the container.
        breadCrumbContainer.DisposeAndRemoveChildren(false);
    }

    #endregion Dispose

    #endregion Instance Methods
}
