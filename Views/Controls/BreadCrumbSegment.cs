/*
 * One tappable crumb inside a BreadCrumbControl: it shows a folder name and, on a tap of its text,
 * plays a press effect and passes itself to the parent's SegmentClickedAsync so the parent can
 * report its index. Initialize must run after construction to set the parent, name and index and
 * to attach the click handler. An isDisposed flag makes disposal run once and turns late clicks
 * into no-ops.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using static Com.TalmeRex.Launcher.WinX.Utility.BaseUtilities;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls;

public class BreadCrumbSegment : LinearLayout
{
    #region Data Member

    private static readonly string TAG = $"TalmeRexWinX_{nameof(BreadCrumbSegment)}";
    private BreadCrumbControl parentControl;
    private TextView textView;
    private bool isDisposed = false;

    #endregion Data Member

    #region Constructor

    public BreadCrumbSegment(Context context)
        : base(context)
    {
        DrawViews(context);
    }

    public BreadCrumbSegment(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        DrawViews(context);
    }

    public BreadCrumbSegment(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
        DrawViews(context);
    }

    protected BreadCrumbSegment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    #endregion Constructor

    #region Properties

    public string SegmentName { get; set; }
    public int SegmentIndex { get; private set; }

    #endregion Properties

    #region Instance Methods

    private void DrawViews(Context context)
    {
        var view = ((LayoutInflater)context
                .GetSystemService(Context.LayoutInflaterService))
                .Inflate(Resource.Layout.BreadCrumbSegment, this);

        // Lets the segment take focus as a whole.
        this.Focusable = true;
    }

    internal void Initialize(BreadCrumbControl parentControl, string segmentName, int segmentIndex)
    {
        // Width wraps the folder name and height fills the breadcrumb row.
        LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);

        this.parentControl = parentControl;
        SegmentName = segmentName;
        // The index is the position in the parent's Segments array, counting skipped empty
        // segments, and is what the parent reports on a tap.
        SegmentIndex = segmentIndex;

        textView = FindViewById<TextView>(Resource.Id.textView);
        textView.Text = segmentName;

        textView.ConfigureAsyncButtonHandlers(OnSegmentClickedAsync);
    }

    #endregion Instance Methods

    #region Component Event Handlers

    private async void OnSegmentClickedAsync(object sender, EventArgs e)
    {
        // A click that arrives after disposal is ignored, since the parent link and views have
        // been released.
        if (isDisposed)
        {
            return;
        }

        await ((View)sender).ShowPressEffectAsync();
        // parentControl is null before Initialize and after disposal, in which case the tap only
        // shows the press effect.
        if (parentControl is not null)
            await parentControl.SegmentClickedAsync(this);
    }

    #endregion Component Event Handlers

    #region Dispose

    protected override void Dispose(bool disposing)
    {
        // Repeated Dispose calls return here, so the handler removal and view disposal happen
        // once.
        if (isDisposed)
        {
            return;
        }

        if (disposing)
        {
            parentControl = null;
            textView.RemoveButtonHandlers(OnSegmentClickedAsync);
            // The arrow icon is not kept in a field, so it is looked up again to be disposed.
            FindViewById<CustomFontTextView>(Resource.Id.arrowIcon)?.Dispose();
            textView?.Dispose();
        }

        isDisposed = true;
        base.Dispose(disposing);
    }

    #endregion Dispose
}
