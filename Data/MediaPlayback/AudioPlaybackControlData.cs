/*
 * Plays one audio URI through an Android MediaPlayer that the caller supplies, and answers
 * position, duration, pause, seek and is-playing queries. Each query catches any exception from
 * the player and returns a fallback value instead. Preparation is lazy: the first start resets the
 * player, sets the stored URI as its data source through the activity's application context, and
 * prepares it synchronously. A flag records a successful prepare so that later starts skip this
 * step. Dispose only nulls the activity and player references.
 */
using Android.Media;

using System;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Data.MediaPlayback
{
    public class AudioPlaybackControlData : PlaybackControlDataBase, IMediaPlaybackControlData, IDisposable
    {
        private MainActivityBase mainActivity;
        private readonly string mediaFile;
        private MediaPlayer mediaPlayer;
        private bool disposedValue;
        /// <summary>
        /// Set only after Prepare succeeds. If Prepare throws, the flag stays false, so the next
        /// start resets the player and tries again.
        /// </summary>
        private bool prepared;

        public AudioPlaybackControlData(MainActivityBase mainActivity, MediaPlayer audioMediaPlayer, string fileUri)
        {
            this.mainActivity = mainActivity;
            this.mediaFile = fileUri;
            this.mediaPlayer = audioMediaPlayer;
        }

        public override int GetCurrentMediaPosition()
        {
            try
            {
                return mediaPlayer.CurrentPosition;
            }
            catch
            {
                // Any failure gives 0, including the null reference that follows Dispose.
                return 0;
            }
        }

        public override int GetMediaDuration()
        {
            try
            {
                return mediaPlayer.Duration;
            }
            catch
            {
                // Failure gives -1 here, which differs from the 0 fallback used for the position.
                return -1;
            }
        }

        public override void PauseMedia()
        {
            try
            {
                mediaPlayer.Pause();
            }
            catch
            {
            }
        }

        public override async Task PrepareAndStartMediaAsync(bool startMedia)
        {
            if (!prepared)
            {
                mediaPlayer.Reset();
                var uri = Android.Net.Uri.Parse(mediaFile);
                // This await sits outside any try, so a failure to set the data source faults the
                // returned task instead of being swallowed.
                await mediaPlayer.SetDataSourceAsync(mainActivity.ApplicationContext, uri);

                try
                {
                    mediaPlayer.Prepare();
                    prepared = true;
                }
                catch
                {
                }
            }

            // Every call waits 100 ms before starting, even when the player was already prepared.
            await Task.Delay(100);
            try
            {
                if (startMedia)
                {
                    mediaPlayer.Start();
                }
            }
            catch
            {
            }
        }

        public override void StartMedia()
        {
            // If not prepared, start from the beginning "mediaFile"
            try
            {
                // The task is not awaited, so StartMedia returns before preparation finishes.
                // Exceptions thrown inside the async method are stored on that task and never
                // reach this catch.
                PrepareAndStartMediaAsync(true);
            }
            catch
            {
            }
        }

        public override bool IsPlaying()
        {
            try
            {
                return mediaPlayer.IsPlaying;
            }
            catch
            {
                return false;
            }
        }

        public override void SeekMediaPositionTo(int newPosition)
        {
            try
            {
                mediaPlayer.SeekTo(newPosition);
            }
            catch
            {
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    mainActivity = null;
                    mediaPlayer = null;
                }

                // Once set, later Dispose calls do nothing.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
