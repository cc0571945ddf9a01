/*
 * Shows one widget provider as a horizontal row with a preview image and a label. A tap adds that
 * widget through the main activity's widget host. Every constructor inflates the WidgetPreview
 * layout into the control and caches the label view. The Context must be a MainActivityBase,
 * because it is cast to one. InitializeLight, which Initialize simply calls, copies the provider's
 * label, name and package, starts loading the preview icon without waiting for it, and makes the
 * control its own click listener. Taps do nothing unless the provider lists the home-screen
 * category.
 */
using Android.Appwidget;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Widgets;
using System;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Views.Widgets;

public class WidgetPreviewControl : LinearLayout, View.IOnClickListener
{
    private static readonly string TAG = "TalmeRexWinX_" + typeof(WidgetPreviewControl).Name;

    private MainActivityBase mainActivity;
    private TextView? labelTextView;

    public string PackageName { get; protected set; }
    public string Name { get; private set; }
    public string Label
    {
        // The getter returns an empty string when the layout has no label view; the setter expects
        // the view to exist.
        get => labelTextView == null ? string.Empty : labelTextView.Text; 
        protected set => labelTextView.Text = value;
    }

    public LauncherAppWidgetInfo WidgetProviderInfo { get; private set; }

    /// <summary>
    /// Looks the view up again on every access.
    /// </summary>
    protected ImageView IconView => FindViewById<ImageView>(Resource.Id.icon);

    public override string ToString()
    {
        return $"{PackageName},{Label}";
    }

    public Drawable Icon
    {
        get => IconView.Drawable;
        private set
        {
            IconView.SetImageDrawable(value);
            // A drawable less than 10 pixels tall, such as one reporting -1 for no intrinsic size,
            // is stretched with FitXy; all others are scaled with CenterInside.
            var scaleType = Icon != null && Icon.IntrinsicHeight < 10 ?
                ImageView.ScaleType.FitXy : ImageView.ScaleType.CenterInside;
            IconView.SetScaleType(scaleType);
        }
    }

    public WidgetPreviewControl(Context context) : base(context)
    {
        DrawViews(context);
    }

    public WidgetPreviewControl(Context context, IAttributeSet? attrs) : base(context, attrs)
    {
        DrawViews(context);
    }

    public WidgetPreviewControl(Context context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
        DrawViews(context);
    }

    void DrawViews(Context context)
    {
        mainActivity = (MainActivityBase) context;
        var layoutInflater = (LayoutInflater) context
            .GetSystemService(Context.LayoutInflaterService);
        // Inflating with this control as the root attaches the layout's views to it.
        _ = layoutInflater.Inflate(Resource.Layout.WidgetPreview, this);

        LayoutParameters = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        var margin = mainActivity.DeviceConstants.ControlMargin;
        // Only bottom padding is set, spacing stacked previews by the device margin.
        SetPadding(0, 0, 0, margin);

        labelTextView = FindViewById<TextView>(Resource.Id.label);

        Orientation = Orientation.Horizontal;
    }

    public virtual void InitializeLight(LauncherAppWidgetInfo widgetProviderInfo)
    {
        Log.Info(TAG, $"{nameof (InitializeLight)}");
        WidgetProviderInfo = widgetProviderInfo;
        Label = widgetProviderInfo.Label;
        Name = widgetProviderInfo.Name;
        PackageName = widgetProviderInfo.PackageName;

        // The icon is set whenever the preview finishes loading, after InitializeLight has
        // returned.
        _ = SetIconAsync(widgetProviderInfo);

        SetOnClickListener(this);
    }

    async Task SetIconAsync(LauncherAppWidgetInfo widgetProviderInfo)
    {
        Icon = await widgetProviderInfo.GetPreviewIcon();
    }

    public virtual void Initialize(LauncherAppWidgetInfo widgetProviderInfo)
    {
        InitializeLight(widgetProviderInfo);
    }

    public void OnClick(View v)
    {
        // Providers that don't list the home-screen category ignore taps.
        if (!WidgetProviderInfo.AppWidgetProviderInfo.WidgetCategory.HasFlag(AppWidgetCategory.HomeScreen))
        {
            return;
        }

        BaseUtilities.UpdateDynamicViewsVisibility(mainActivity, null, out _, false);
        mainActivity.AppWidgetHost.AddWidget(WidgetProviderInfo);
    }

    /// <summary>
    /// Clears the click listener and references set during initialization before base disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Log.Debug(TAG, "Disposing");

            mainActivity = null;
            SetOnClickListener(null);
            WidgetProviderInfo = null;
                
            Log.Debug(TAG, "Disposed");
        }
        base.Dispose(disposing);
    }
}
