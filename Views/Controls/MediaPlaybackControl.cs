/*
 * Drives a media timeline view for whatever IMediaPlaybackControlData is attached: a seek bar,
 * elapsed and total time texts, and play/pause, rewind and forward buttons. A constructor inflates
 * the layout, Initialize then finds the children and wires the handlers, and SetDataAndPlayAsync
 * attaches the data and starts playback. Setting Playing to true posts the WeakHandler with a 500
 * ms delay; the handler was built around RecurringCallback, which refreshes the display and
 * re-sets Playing from the media. This forms a polling loop that stops once the media reports it
 * is not playing. Seek bar changes become seeks on the data object, and nearly every path swallows
 * exceptions.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Com.TalmeRex.Launcher.WinX.Data.MediaPlayback;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls;

public class MediaPlaybackControl : LinearLayout, SeekBar.IOnSeekBarChangeListener
{
    /// <summary>
    /// Set by casting the constructor context, so the control only works when it is created with a
    /// MainActivity context. Cleared in Dispose.
    /// </summary>
    protected MainActivity mainActivity;
    private AppCompatSeekBar? seekbar;
    private TextView? currentPlayTime, totalPlayTime;
    /// <summary>
    /// Backing value for Playing. It holds the last state written, not a live reading of the media.
    /// </summary>
    private bool playingField;
    private IconizedButton? playStopButton;
    private WeakHandler? handler;
    private IconizedButton? rewindButton;
    private IMediaPlaybackControlData? playbackControlData;
    private IconizedButton? forwardButton;

    /// <summary>
    /// Setting this swaps the play/pause icon and, when true, schedules the next polling tick.
    /// Setting it false schedules nothing, which ends the loop. The setter throws if Initialize has
    /// not yet found playStopButton.
    /// </summary>
    public bool Playing
    {
        get => playingField;
        set
        {
            playingField = value;

            int iconResourceId = playingField ? Resource.String.mediaPauseIcon : Resource.String.mediaPlayIcon;
            playStopButton!.ButtonIcon = mainActivity.GetString(iconResourceId);

            if (playingField)
            {
                handler?.PostDelayed(500);
            }
        }
    }

    public MediaPlaybackControl(Context context) : base(context)
    {
        DrawViews(context);
    }

    public MediaPlaybackControl(Context context, IAttributeSet? attrs) : base(context, attrs)
    {
        DrawViews(context);
    }

    public MediaPlaybackControl(Context context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
        DrawViews(context);
    }

    /// <summary>
    /// The runtime handle constructor inflates nothing and leaves mainActivity unset.
    /// </summary>
    protected MediaPlaybackControl(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// Inflates with this view as the root, so the children are attached here and Initialize can
    /// find them later.
    /// </summary>
    private void DrawViews(Context context)
    {
        mainActivity = (MainActivity)context;

        if (context.GetSystemService(Context.LayoutInflaterService) is LayoutInflater layoutInflater)
        {
            _ = layoutInflater.Inflate(Resource.Layout.media_playback_control, this);
        }

        Orientation = Orientation.Vertical;
    }

    /// <summary>
    /// Becoming visible triggers an immediate refresh, and it restarts polling if the media is
    /// still playing.
    /// </summary>
    public override ViewStates Visibility
    {
        get => base.Visibility;
        set
        {
            base.Visibility = value;

            if (value == ViewStates.Visible)
            {
                RecurringCallback();
            }
        }
    }

    public void Initialize()
    {
        seekbar = FindViewById<AppCompatSeekBar>(Resource.Id.mediaPlaybackTimelineLine);

        if (seekbar != null)
        {
            // Progress is kept as a percentage from 0 to 100 of the duration. This matches the
            // arithmetic in TryToUpdateTimestampsAndSeekbarPosition and OnProgressChanged.
            seekbar.Max = 100;
            seekbar.SetOnSeekBarChangeListener(this);
        }

        currentPlayTime = FindViewById<TextView>(Resource.Id.mediaPlaybackCurrentTime);

        totalPlayTime = FindViewById<TextView>(Resource.Id.mediaPlaybackTotalTime);

        Action effectCallback = new(() => RecurringCallback());

        handler = new(effectCallback);

        rewindButton = FindViewById<IconizedButton>(Resource.Id.mediaPlaybackRewind);

        BaseUtilities.ConfigureAsyncButtonHandlers(rewindButton, OnRewindButtonClick);

        forwardButton = FindViewById<IconizedButton>(Resource.Id.mediaPlaybackForward);

        BaseUtilities.ConfigureAsyncButtonHandlers(forwardButton, OnForwardButtonClick);

        playStopButton = FindViewById<IconizedButton>(Resource.Id.mediaPlaybackPlayPause);

        BaseUtilities.ConfigureAsyncButtonHandlers(playStopButton, OnPlayStopButtonClick);
    }

    /// <summary>
    /// Stores the data first so the buttons and the polling loop can use it. The button row is
    /// hidden with Invisible, which keeps its space, and rewind/forward are removed with Gone. Then
    /// the media starts and Playing begins polling. Any exception, including one from starting the
    /// media, is swallowed and leaves Playing unchanged.
    /// </summary>
    internal async Task SetDataAndPlayAsync(IMediaPlaybackControlData playbackControlData)
    {
        try
        {
            this.playbackControlData = playbackControlData;

            bool showTimeFlowControls = playbackControlData.ShowTimeFlowControls();

            FindViewById<LinearLayout>(Resource.Id.mediaPlaybackButtonContainer)!.Visibility = showTimeFlowControls ? ViewStates.Visible : ViewStates.Invisible;

            rewindButton!.Visibility = forwardButton!.Visibility = playbackControlData.ShowForwardRewindControls() ? ViewStates.Visible : ViewStates.Gone;

            await this.playbackControlData!.PrepareAndStartMediaAsync(false);

            Playing = true;
        }
        catch { }
    }

    /// <summary>
    /// The press effect is awaited first. The size of the jump is left to
    /// ChangeMediaCurrentPosition, and the display refreshes at once instead of waiting for the
    /// next tick.
    /// </summary>
    private async void OnForwardButtonClick(object? sender, EventArgs e)
    {
        await BaseUtilities.ShowPressEffectAsync((View)sender!);

        try
        {
            playbackControlData?.ChangeMediaCurrentPosition(true);

            _ = TryToUpdateTimestampsAndSeekbarPosition();
        }
        catch { }
    }

    private async void OnRewindButtonClick(object? sender, EventArgs e)
    {
        await BaseUtilities.ShowPressEffectAsync((View)sender!);

        try
        {
            playbackControlData?.ChangeMediaCurrentPosition(false);

            _ = TryToUpdateTimestampsAndSeekbarPosition();
        }
        catch { }
    }

    /// <summary>
    /// Toggles based on the data's own IsPlaying rather than the Playing field, so it follows the
    /// real media state.
    /// </summary>
    private async void OnPlayStopButtonClick(object? sender, EventArgs e)
    {
        await BaseUtilities.ShowPressEffectAsync((View)sender!);

        try
        {
            if (playbackControlData != null)
            {
                if (!playbackControlData.IsPlaying())
                {
                    Start();
                }
                else
                {
                    Pause();
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// One polling tick. If the refresh fails (control Gone, no data, negative duration or an
    /// error), it returns without touching Playing, so no further tick is posted.
    /// </summary>
    private void RecurringCallback()
    {
        try
        {
            if (!TryToUpdateTimestampsAndSeekbarPosition())
            {
                return;
            }

            Playing = playbackControlData!.IsPlaying();
        }
        catch { }
    }

    /// <summary>
    /// Returns false without changes when the control is Gone or has no data. The total time text
    /// is written before the duration check, so it updates even when the duration is negative. A
    /// zero duration becomes 1000 to avoid division by zero. Example: position 45000 with duration
    /// 180000 gives 45000*100/180000 = 25, so Progress is set to 25.
    /// </summary>
    private bool TryToUpdateTimestampsAndSeekbarPosition()
    {
        try
        {
            if (Visibility == ViewStates.Gone || playbackControlData == null)
            {
                return false;
            }

            int totalMediaDuration = playbackControlData.GetMediaDuration();
            totalPlayTime!.Text = playbackControlData.GetMediaDurationDisplayable();

            if (totalMediaDuration < 0)
            {
                return false;
            }

            if (totalMediaDuration == 0)
            {
                totalMediaDuration = 1000;
            }

            int mediaCurrentPosition = playbackControlData.GetCurrentMediaPosition();
            currentPlayTime!.Text = playbackControlData.GetCurrentMediaPositionDisplayable();

            int percent = mediaCurrentPosition * 100 / totalMediaDuration;
            seekbar!.Progress = percent;

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Setting Playing false here means no further tick is scheduled. Does nothing without data.
    /// </summary>
    internal void Pause()
    {
        try
        {
            if (playbackControlData != null)
            {
                playbackControlData.PauseMedia();
                Playing = false;
            }
        }
        catch { }
    }

    /// <summary>
    /// Setting Playing true restarts the polling loop.
    /// </summary>
    internal void Start()
    {
        try
        {
            if (playbackControlData != null)
            {
                playbackControlData.StartMedia();
                Playing = true;
            }
        }
        catch { }
    }

    /// <summary>
    /// Listeners and handlers are detached from the buttons and the seek bar before those views are
    /// disposed, and the data reference is dropped last.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        handler?.Dispose();
        handler = null;

        mainActivity = null!;

        BaseUtilities.RemoveButtonHandlers(rewindButton, OnRewindButtonClick);
        BaseUtilities.RemoveButtonHandlers(forwardButton, OnForwardButtonClick);
        BaseUtilities.RemoveButtonHandlers(playStopButton, OnPlayStopButtonClick);
        rewindButton?.Dispose();
        forwardButton?.Dispose();
        playStopButton?.Dispose();

        seekbar?.SetOnSeekBarChangeListener(null);
        seekbar?.Dispose();

        playbackControlData = null;

        base.Dispose(disposing);
    }

    /// <summary>
    /// Runs for both user drags and programmatic Progress writes, since fromUser is not checked.
    /// The current position is converted to a percent and compared with the new progress, and only
    /// a gap above 5 points seeks. The refresh's own writes match the current position, so they
    /// cause no seek. Example: duration 200000 and position 50000 give 25; dragging to 40 differs
    /// by 15, so it seeks to 200000*40/100 = 80000. A zero duration is treated as 100 here.
    /// </summary>
    void SeekBar.IOnSeekBarChangeListener.OnProgressChanged(SeekBar? seekBar, int progress, bool fromUser)
    {
        try
        {
            if (playbackControlData != null)
            {
                int percentage = progress;

                int mediaDuration = playbackControlData.GetMediaDuration();

                if (mediaDuration == 0)
                {
                    mediaDuration = 100;
                }

                int mediaCurrentPosition = playbackControlData.GetCurrentMediaPosition() * 100 / mediaDuration;

                int newPosition = mediaDuration * percentage / 100;

                if (Math.Abs(mediaCurrentPosition - percentage) > 5)
                {
                    playbackControlData.SeekMediaPositionTo(newPosition);
                    _ = TryToUpdateTimestampsAndSeekbarPosition();
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Tracking start and stop need no work because seeking happens in OnProgressChanged.
    /// </summary>
    void SeekBar.IOnSeekBarChangeListener.OnStartTrackingTouch(SeekBar? seekBar) { }

    void SeekBar.IOnSeekBarChangeListener.OnStopTrackingTouch(SeekBar? seekBar) { }
}
