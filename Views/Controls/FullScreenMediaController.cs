/*
 * Adds an icon button to the platform media controller that opens FullScreenVideoViewActivity and
 * toggles a "fullScreenInd" string extra between "Yes" and empty. The button is created and added
 * each time SetAnchorView runs. The current activity's own extra chooses the icon and the value
 * the next activity receives. The hosting Context must be an Activity, because it is cast to one
 * to read the intent and start the new activity.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls;

public class FullScreenMediaController: MediaController
{
    bool isDisposed;
    IconizedButton fullScreenButton;
    string isFullScreen;

    public FullScreenMediaController(Context? context) : base(context)
    {
    }

    public FullScreenMediaController(Context? context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public override void SetAnchorView(View view)
    {
        base.SetAnchorView(view);

        fullScreenButton = new IconizedButton(Context);
        // Right gravity with an 80-pixel right margin places the button at the controller's right
        // edge.
        FrameLayout.LayoutParams frameParams = new FrameLayout.LayoutParams(
            FrameLayout.LayoutParams.WrapContent,
            FrameLayout.LayoutParams.WrapContent)
        {
            Gravity = GravityFlags.Right,
            RightMargin = 80,
        };
        AddView(fullScreenButton, frameParams);
        // A missing extra gives null, which counts as not full screen.
        isFullScreen = ((Activity)Context).Intent.GetStringExtra("fullScreenInd");
        // "Yes" shows the pause icon; any other value, including a missing extra, shows the play
        // icon.
        int resource = isFullScreen == "Yes" ? Resource.String.icon_mediaPause : Resource.String.icon_mediaPlay;
        fullScreenButton.ButtonIcon = Context.GetString(resource);
        fullScreenButton.ConfigureAsyncButtonHandlers(OnFullScreenButtonClick);
    }

    async void OnFullScreenButtonClick(object sender, EventArgs e)
    {
        await ((View) sender).ShowPressEffectAsync();
        Intent fullScreenIntent = new Intent(Context, typeof(FullScreenVideoViewActivity));
        // Toggles the flag: a full-screen activity opens one with an empty extra, and any other
        // opens one with "Yes".
        var fullScreenInd = (isFullScreen == "Yes") ? string.Empty : "Yes";
        fullScreenIntent.PutExtra("fullScreenInd", fullScreenInd);
        ((Activity)Context).StartActivity(fullScreenIntent);
    }

    protected FullScreenMediaController(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (isDisposed) return;

        if (disposing)
        {
            // Detaches the click handler registered in SetAnchorView before disposing the button.
            fullScreenButton.RemoveButtonHandlers(OnFullScreenButtonClick);
            fullScreenButton?.Dispose();
        }

        base.Dispose(disposing);
    }
}
