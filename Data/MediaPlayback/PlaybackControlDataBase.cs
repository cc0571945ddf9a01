/*
 * Base for media playback data. Subclasses supply the player-specific primitives (prepare,
 * duration, position, seek, start, pause, state), and this class builds the interface's derived
 * operations on top of them. The display strings, the 5-second skips and the always-true control
 * flags are explicit interface implementations, so they are reachable only through an
 * IMediaPlaybackControlData reference.
 */
using System;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Data.MediaPlayback
{
    public abstract class PlaybackControlDataBase : IMediaPlaybackControlData
    {
        public abstract Task PrepareAndStartMediaAsync(bool startMedia);

        public abstract int GetMediaDuration();

        public abstract int GetCurrentMediaPosition();

        public abstract void PauseMedia();

        public abstract void StartMedia();

        public abstract bool IsPlaying();

        public abstract void SeekMediaPositionTo(int newPosition);

        bool IMediaPlaybackControlData.ShowTimeFlowControls()
        {
            return true;
        }

        bool IMediaPlaybackControlData.ShowForwardRewindControls()
        {
            return true;
        }

        string IMediaPlaybackControlData.GetMediaDurationDisplayable()
        {
            // The cast still dispatches to the subclass override, because the abstract member
            // implements the interface method.
            var mediaDuration = ((IMediaPlaybackControlData)this).GetMediaDuration();
            return ConvertToDisplayableTime(mediaDuration);
        }

        string IMediaPlaybackControlData.GetCurrentMediaPositionDisplayable()
        {
            var currentMediaPosition = ((IMediaPlaybackControlData)this).GetCurrentMediaPosition();
            return ConvertToDisplayableTime(currentMediaPosition);
        }

        /// <summary>
        /// Computes a 5000 ms skip target clamped to the media. At 3000 ms, skipping back gives
        /// Math.Max(0, -2000) = 0. At 58000 ms of 60000, skipping forward gives Math.Min(60000,
        /// 63000) = 60000.
        /// </summary>
        protected int GetNewMediaCurrentPositionMs(bool forward)
        {
            var mediaDuation = ((IMediaPlaybackControlData)this).GetMediaDuration();
            var currentMediaPosition = ((IMediaPlaybackControlData)this).GetCurrentMediaPosition();

            if (forward == false)
            {
                return Math.Max(0, currentMediaPosition - 5000);
            }
            else
            {
                return Math.Min(mediaDuation, currentMediaPosition + 5000);
            }
        }

        void IMediaPlaybackControlData.ChangeMediaCurrentPosition(bool forward)
        {
            var newMediaCurrentPositionMs = GetNewMediaCurrentPositionMs(forward);
            SeekMediaPositionTo(newMediaCurrentPositionMs);
        }

        /// <summary>
        /// Formats milliseconds as h:mm:ss when the time reaches an hour, and as mm:ss otherwise:
        /// 3725000 gives 1:02:05 and 65000 gives 01:05. Negative input, or any failure while
        /// formatting, gives an empty string.
        /// </summary>
        private static string ConvertToDisplayableTime(int milliSeconds)
        {
            try
            {
                if (milliSeconds < 0)
                {
                    return string.Empty;
                }

                TimeSpan time = TimeSpan.FromMilliseconds(milliSeconds);
                var hours = time.Hours;
                var minutes = time.Minutes;
                var seconds = time.Seconds;

                if (hours > 0)
                {
                    return string.Format("{0}:{1:00}:{2:00}",
                                            hours,
                                            minutes,
                                            seconds);
                }
                else
                {
                    return string.Format("{0:00}:{1:00}",
                                            minutes,
                                            seconds);
                }
            }
            catch
            {
                return string.Empty;
            }
        }

    }
}
