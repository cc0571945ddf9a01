/*
 * Shows one video in a VideoView with a MediaController attached, loading the path synchronously
 * during initialization. Selecting the page starts playback and unselecting it pauses playback.
 * When playback completes, the viewer advances for continuous play. Dispose stops playback if it
 * is running, detaches the completion listener, and releases the view and controller before the
 * base class marks the page disposed.
 */
using Android.Content;
using Android.Media;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using Android.Runtime;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class MediaViewVideoPage : MediaViewPageBase, MediaPlayer.IOnCompletionListener
    {
        private VideoView mediaViewerVideoView;
        private MediaController controller;

        public MediaViewVideoPage(Context context) :
         base(context)
        {
        }

        public MediaViewVideoPage(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
        }

        public MediaViewVideoPage(Context context, IAttributeSet attrs, int defStyleAttr)
         : base(context, attrs, defStyleAttr)
        {
        }

        protected MediaViewVideoPage(nint javaReference, Android.Runtime.JniHandleOwnership transfer) :
         base(javaReference, transfer)
        {

        }

        protected override void InitializeChild()
        {
            mediaViewerVideoView = FindViewById<VideoView>(Resource.Id.mediaviewvideoview);
            // Completion reaches this page's OnCompletion, which asks the viewer to move on.
            mediaViewerVideoView.SetOnCompletionListener(this);
            PopulatingMediaView(fileUri);
        }

        private void PopulatingMediaView(string fileUri)
        {
            try
            {
                // Loading here is synchronous, so the progress bar is hidden again in finally as
                // soon as the path and controller are set.
                mediaViewerProgressBar.Visibility = ViewStates.Visible;
                // If setting the path fails, the controller is never created and the view is left
                // without playback controls.
                mediaViewerVideoView.SetVideoPath(fileUri);
                controller = new MediaController(mainActivity);
                mediaViewerVideoView.SetMediaController(controller);
            }
            catch
            {
                return;
            }
            finally
            {
                if (!isDisposed)
                    mediaViewerProgressBar.Visibility = ViewStates.Gone;
            }
        }

        public override void OnSelection()
        {
            // Null-conditional because InitializeChild doesn't run for the zero media type, which
            // leaves the view unset.
            mediaViewerVideoView?.Start();
        }

        public override void OnUnselection()
        {
            PausePlayingVideo();
        }

        private void OnMoveBackOrMinimizeShell()
        {
            PausePlayingVideo();
        }

        private void PausePlayingVideo()
        {
            mediaViewerVideoView?.Pause();
        }

        void MediaPlayer.IOnCompletionListener.OnCompletion(MediaPlayer mp)
        {
            mediaViewer.MoveToNextPageOnContinuousPlay();
        }

        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            if (disposing)
            {
                if (mediaViewerVideoView != null)
                {
                    try
                    {
                        // StopPlayback is only called while playing; each teardown step has its
                        // own try so one failure does not skip the others.
                        if (mediaViewerVideoView.IsPlaying)
                        {
                            mediaViewerVideoView.StopPlayback();
                        }
                    }
                    catch { }
                    try
                    { mediaViewerVideoView?.SetOnCompletionListener(null); } catch { }
                    try
                    { mediaViewerVideoView?.Dispose(); } catch { }
                    // The controller is disposed after the view it was attached to.
                    controller?.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
