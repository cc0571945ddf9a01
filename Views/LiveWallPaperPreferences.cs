/*
 * Shows a looping preview of the live wallpaper beside a switch that stores its keep-aspect
 * setting. InitializeAsync, called after inflation, finds the child views, loads the movie, and
 * creates a screen-sized bitmap with a canvas over it. It then starts a loop that draws each frame
 * onto the canvas, shows it in the image view and posts the next draw 50 ms later through a
 * WeakHandler. The loop ends once the activity is closed or the handler is disposed. Disposal
 * tears down the views and canvas and releases the bitmap on a background task after a delay.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    using System;
    using Com.TalmeRex.Launcher.WinX.Api;
    using Com.TalmeRex.Launcher.WinX.Data.Settings;
    using Com.TalmeRex.Launcher.WinX.Services.LiveWallpaper;
    using Com.TalmeRex.Launcher.WinX.Utility;
    using Com.TalmeRex.Launcher.WinX.Views.Controls;

    public class LiveWallPaperPreferences : LinearLayout
    {
        // LOG_TAG
        private static readonly string TAG = "TalmeRexWinX_" + nameof(LiveWallPaperPreferences);

        /// <summary>
        /// Screen-sized ARGB_8888 buffer that every frame is drawn into and the image view
        /// displays; Dispose recycles it asynchronously.
        /// </summary>
        private Bitmap bitmap;
        private Canvas canvas;
        private ImageView liveWallPaperImageView;
        private WeakHandler handler;
        private Movie movie;
        /// <summary>
        /// Set by OnActivityClose; it stops DrawGifFramesToImageView from posting further frames.
        /// </summary>
        private bool activityClosed;
        /// <summary>
        /// Makes Dispose run once and keeps the progress bar untouched after disposal.
        /// </summary>
        private bool isDisposed;
        private ProgressBar liveWallpaperImageLoadingProgress;
        private IconizedSwitch liveWallpaperMaintainAspectRatio;

        public bool IsSoftKeyboardShowing { get; private set; }

        private MainActivityBase MainActivity
        {
            get { return MainActivityBase.MainActivityInstance; }
        }

        /*
         * A constructor is required when instantiating the control from XML.
         */
        public LiveWallPaperPreferences(Context context)
            : base(context)
        {

        }

        public LiveWallPaperPreferences(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {

        }

        public LiveWallPaperPreferences(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {

        }

        /// <summary>
        /// Recycles the bitmap on a background task after a one-second delay so draws still queued
        /// can finish with it; errors are ignored, and the field is read inside the task after
        /// Dispose has returned.
        /// </summary>
        private void DisposeBitmapAsync()
        {
            _ = Task.Factory.StartNew(async () =>
            {
                try
                {
                    if (this.bitmap != null)
                    {
                        // Add a delay to let it finish overlapping ui update calls
                        await Task.Delay(1000);
                        this.bitmap.Recycle();
                        this.bitmap.Dispose();
                    }
                }
                catch
                {
                }
            });
        }

        protected LiveWallPaperPreferences(IntPtr javaReference, JniHandleOwnership transfer)
                    : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// Measurement exceptions are reported through SendEmailForBenignException instead of
        /// propagating.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            try
            {
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            }
            catch (Exception ex)
            {
                // When in Multiwindow there are strange exceptions that happen here
                // Not sure why, so sending the emails
                BaseUtilities.SendEmailForBenignException((MainActivityBase)this.Context, ex, "LiveWallPaperPreferences.OnMeasure");
            }
        }

        /// <summary>
        /// The progress bar is looked up before the try so the finally block can hide it on success
        /// or failure, unless the view was disposed during the await; other exceptions still reach
        /// the caller.
        /// </summary>
        internal async Task InitializeAsync()
        {
            Android.Util.Log.Info(TAG, "Inside InitializeAsync");

            this.liveWallpaperImageLoadingProgress = this.FindViewById<ProgressBar>(Resource.Id.liveWallpaperImageLoadingProgress);

            try
            {
                this.liveWallpaperImageLoadingProgress.Visibility = ViewStates.Visible;

                this.liveWallPaperImageView = this.FindViewById<ImageView>(Resource.Id.liveWallPaperImageView);
                this.liveWallpaperMaintainAspectRatio = this.FindViewById<IconizedSwitch>(Resource.Id.liveWallpaperMaintainAspectRatio);

                this.liveWallpaperMaintainAspectRatio.Checked = this.MainActivity.LauncherSettings.LiveWallperSettings.KeepAspect;
                this.liveWallpaperMaintainAspectRatio.CheckedChange += this.LiveWallpaperMaintainAspectRatio_CheckedChange;

                this.movie = await LiveWallpaperService.CreateMovieAsync();

                DisplayMetrics displayMetrics = this.MainActivity.Resources.DisplayMetrics;
                // Example: a 1080 by 2340 display allocates 1080 × 2340 × 4 bytes, about 10 MB.
                this.bitmap = Bitmap.CreateBitmap(displayMetrics.WidthPixels, displayMetrics.HeightPixels, Bitmap.Config.Argb8888);
                this.canvas = new Canvas(this.bitmap);

                Action callback = new Action(() =>
                {
                    this.DrawGifFramesToImageView();
                });
                this.handler = new WeakHandler(callback);

                // The first frame is drawn directly, and each draw then posts the next one.
                this.DrawGifFramesToImageView();
            }
            finally
            {
                if (!this.isDisposed)
                {
                    this.liveWallpaperImageLoadingProgress.Visibility = ViewStates.Gone;
                }
            }
        }

        private void LiveWallpaperMaintainAspectRatio_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            this.MainActivity.LauncherSettings.UpdateLiveWallperSettingsMaintainAspectRatio(this.liveWallpaperMaintainAspectRatio.Checked);
        }

        /// <summary>
        /// One frame of the loop; the null handler check also ends the loop after Dispose, which
        /// nulls the handler. A 50 ms post gives at most about 20 frames a second, less the drawing
        /// time.
        /// </summary>
        private void DrawGifFramesToImageView()
        {
            if (!this.activityClosed && this.handler != null)
            {
                LiveWallpaperService.DrawMovieFrameToCanvas(this.movie, this.canvas, this.MainActivity.LauncherSettings.LiveWallperSettings, null);

                this.liveWallPaperImageView.SetImageBitmap(this.bitmap);

                this.handler.PostDelayed(50);
            }
        }

        /// <summary>
        /// Marks the activity as closed before disposing, so a pending callback does not post
        /// again.
        /// </summary>
        internal void OnActivityClose()
        {
            this.activityClosed = true;
            this.Dispose();
        }

        /// <summary>
        /// The handler is disposed and nulled before the canvas, so the frame loop stops before its
        /// canvas goes away; the bitmap is released last and asynchronously.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.isDisposed)
            {
                // fix double dispose B#127921
                return;
            }

            if (disposing)
            {
                Android.Util.Log.Debug(TAG, "Disposing");

                this.liveWallPaperImageView.Dispose();

                this.handler?.Dispose();
                this.handler = null;

                try
                {
                    if (this.canvas != null)
                    {
                        // Painting the canvas white also paints the bitmap it wraps before the
                        // canvas is disposed.
                        this.canvas.DrawColor(Color.White);
                        this.canvas.Dispose();
                        this.canvas = null;
                    }
                }
                catch
                {
                }

                this.liveWallpaperMaintainAspectRatio.CheckedChange -= this.LiveWallpaperMaintainAspectRatio_CheckedChange;
                this.liveWallpaperMaintainAspectRatio?.Dispose();
                this.liveWallpaperMaintainAspectRatio = null;

                this.liveWallpaperImageLoadingProgress?.Dispose();
                this.liveWallpaperImageLoadingProgress = null;

                this.DisposeBitmapAsync();

                Android.Util.Log.Debug(TAG, "Disposed");
            }

            // Set even when disposing is false, so no later call repeats the teardown.
            this.isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
