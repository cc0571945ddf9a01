/*
 * Plays one audio file inside the media viewer through a MediaPlayer the page owns and a
 * MediaPlaybackControl that drives it. Initialization points the player's completion callback at
 * the page, initializes the control, and then starts loading in the background. Selecting the page
 * resumes playback through the control, and unselecting it pauses playback. When a track ends, the
 * viewer is asked to advance for continuous play. Dispose stops and releases the player and the
 * control, then lets the base class mark the page disposed.
 */
using Android.Content;
using Android.Media;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Data.MediaPlayback;
using Com.TalmeRex.Launcher.WinX.Utility;
using System.Threading.Tasks;
namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class MediaViewAudioPage : MediaViewPageBase, MediaPlayer.IOnCompletionListener
    {
        private FrameLayout audioViewFrameLayout;
        private MediaPlayer audioMediaPlayer;
        private MediaPlaybackControl audioPlaybackControl;

        /// <summary>
        /// Binds the file URI and the player for the control; created on each load and disposed
        /// with the page.
        /// </summary>
        private AudioPlaybackControlData audioPlaybackControlData;

        public MediaViewAudioPage(Context context) :
         base(context)
        {
        }

        public MediaViewAudioPage(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
        }

        public MediaViewAudioPage(Context context, IAttributeSet attrs, int defStyleAttr)
         : base(context, attrs, defStyleAttr)
        {
        }

        protected MediaViewAudioPage(nint javaReference, Android.Runtime.JniHandleOwnership transfer) :
         base(javaReference, transfer)
        {

        }

        protected override void InitializeChild()
        {
            audioViewFrameLayout = FindViewById<FrameLayout>(Resource.Id.mediaviewaudioframelayout);

            // The page owns this player for its whole life, and Dispose releases it.
            audioMediaPlayer = new MediaPlayer();

            // Completion is reported to this page's OnCompletion, which advances the viewer.
            audioMediaPlayer.SetOnCompletionListener(this);

            audioPlaybackControl = FindViewById<MediaPlaybackControl>(Resource.Id.mediaviewerplaybackcontrols);

            // The control is initialized before the load on the next line hands it data.
            InitializePlaybackControls();

            // Not awaited, so InitializeChild returns before loading ends; a failed load is caught
            // inside and becomes a false result.
            _ = TryPopulatingMediaViewAsync(fileUri, mediaType);
        }

        private async Task<bool> TryPopulatingMediaViewAsync(string fileUri, StorageMediaType storageMediaType)
        {
            try
            {

                mediaViewerProgressBar.Visibility = ViewStates.Visible;
                audioViewFrameLayout.Visibility = ViewStates.Visible;


                audioPlaybackControlData = new AudioPlaybackControlData(mainActivity, audioMediaPlayer, fileUri);

                await audioPlaybackControl.SetDataAndPlayAsync(audioPlaybackControlData);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // The await above can finish after the page is disposed, when the base class has
                // already released and nulled the progress bar; the flag check avoids touching it
                // then.
                if (!isDisposed)
                    mediaViewerProgressBar.Visibility = ViewStates.Gone;
            }
        }

        private void InitializePlaybackControls()
        {
            audioPlaybackControl.Initialize();
        }

        private void StartPlayingAudio()
        {
            // Null-guarded because Dispose clears the control reference.
            if (audioPlaybackControl != null)
            {
                audioPlaybackControl.Start();
            }
        }

        private void PausePlayingAudio()
        {
            if (audioPlaybackControl != null)
            {
                audioPlaybackControl.Pause();
            }
        }

        /// <summary>
        /// Raised by the player when the track ends; hands over to the viewer's continuous-play
        /// step.
        /// </summary>
        void MediaPlayer.IOnCompletionListener.OnCompletion(MediaPlayer mp)
        {
            mediaViewer.MoveToNextPageOnContinuousPlay();
        }

        public override void OnSelection()
        {
            StartPlayingAudio();
        }

        public override void OnUnselection()
        {
            PausePlayingAudio();
        }

        private void OnMoveBackOrMinimizeShell()
        {
            PausePlayingAudio();
        }

        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            if (disposing)
            {
                // Each teardown step sits in its own try, so a failure in one does not skip the
                // rest.
                if (audioMediaPlayer != null)
                {
                    try
                    {
                        // Stop is only called while the player is playing.
                        if (audioMediaPlayer.IsPlaying)
                        {
                            audioMediaPlayer.Stop();
                        }
                    }
                    catch { }
                    try
                    { audioMediaPlayer?.SetOnCompletionListener(null); } catch { }
                    // Release frees the native player; the Dispose that follows drops the managed
                    // wrapper.
                    try
                    { audioMediaPlayer.Release(); } catch { }
                    try
                    { audioMediaPlayer?.Dispose(); } catch { }
                    try
                    { audioPlaybackControl?.Dispose(); } catch { }
                    audioPlaybackControlData?.Dispose();
                    audioPlaybackControl = null;
                }
            }

            // The base sets isDisposed and releases the progress bar; without this call the guards
            // above would still treat the page as live.
            base.Dispose(disposing);
        }
    }
}
