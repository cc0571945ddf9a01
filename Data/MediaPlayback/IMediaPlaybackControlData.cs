/*
 * Contract a player UI uses to drive playback: prepare and optionally start media, read the
 * duration and position as integers or display strings, seek, skip forward or back, pause, start,
 * and report whether the time and skip controls should show.
 */
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Data.MediaPlayback
{
    public interface IMediaPlaybackControlData
    {
        Task PrepareAndStartMediaAsync(bool startMedia);
        int GetMediaDuration();
        string GetMediaDurationDisplayable();
        int GetCurrentMediaPosition();
        string GetCurrentMediaPositionDisplayable();
        void SeekMediaPositionTo(int newPosition);
        void ChangeMediaCurrentPosition(bool forward);
        void PauseMedia();
        void StartMedia();
        bool IsPlaying();
        bool ShowTimeFlowControls();
        bool ShowForwardRewindControls();
    }
}
