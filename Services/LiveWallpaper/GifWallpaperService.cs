/*
 * Supplies a wallpaper service whose engine plays an animated GIF on the wallpaper surface.
 * OnCreate starts a dedicated handler thread. OnVisibilityChanged loads the movie through
 * LiveWallpaperService.CreateMovieAsync and posts DrawFrame, which draws one frame and reposts
 * itself every FrameDelay milliseconds while the volatile visible flag stays true. Hiding the
 * wallpaper, losing the surface, or OnDestroy clears the flag and removes queued draws, and
 * OnDestroy also stops the thread. Each frame is drawn by
 * LiveWallpaperService.DrawMovieFrameToCanvas with the launcher's live wallpaper settings, which
 * are null when no main activity instance exists.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Service.Wallpaper;
using Android.Util;
using Android.Views;

namespace Com.TalmeRex.Launcher.WinX.Services.LiveWallpaper
{
    /// <summary>
    /// The live wallpaper the system binds when the user chooses it: its engine plays the GIF chosen in the
    /// file explorer on the wallpaper's surface, frame by frame, while the wallpaper is visible.
    /// </summary>
    [Service(Label = "@string/app_name",
        Name = "com.talmerex.launcher.winx.services.livewallpaper.GifWallpaperService",
        Exported = true,
        Permission = "android.permission.BIND_WALLPAPER")]
    [IntentFilter(new[] { WallpaperService.ServiceInterface })]
    [MetaData(WallpaperService.ServiceMetaData, Resource = "@xml/live_wallpaper")]
    public class GifWallpaperService : WallpaperService
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(GifWallpaperService);

        // Called by the system each time it needs an engine, for example for the preview and for
        // the home screen; each call gets a separate engine.
        public override Engine OnCreateEngine()
        {
            Log.Debug(TAG, "Inside OnCreateEngine");
            return new GifWallpaperEngine(this);
        }

        private class GifWallpaperEngine : Engine
        {
            // The time between two drawn frames, as the preview (LiveWallPaperPreferences) draws them
            private const int FrameDelay = 50;

            /// <summary>
            /// The same delegate is passed to Post, PostDelayed and RemoveCallbacks, so queued
            /// draws can be cancelled.
            /// </summary>
            private readonly Action drawFrameAction;
            private HandlerThread drawThread;
            private Handler handler;
            private Movie movie;
            private volatile bool visible;

            public GifWallpaperEngine(GifWallpaperService service)
                : base(service)
            {
                this.drawFrameAction = this.DrawFrame;
            }

            public override void OnCreate(ISurfaceHolder surfaceHolder)
            {
                base.OnCreate(surfaceHolder);

                // The frames are drawn on a thread of their own, so that the launcher's UI thread stays free
                this.drawThread = new HandlerThread(TAG);
                // The thread must be started before its Looper can be read for the handler.
                this.drawThread.Start();
                this.handler = new Handler(this.drawThread.Looper);
            }

            public override async void OnVisibilityChanged(bool visible)
            {
                Log.Debug(TAG, $"Inside OnVisibilityChanged. Visible: {visible}");
                this.visible = visible;
                // Cancels any queued frame first. When the wallpaper is hidden, this and the
                // cleared flag end the draw loop.
                this.handler.RemoveCallbacks(this.drawFrameAction);
                if (visible)
                {
                    // The GIF chosen last
                    this.movie = await LiveWallpaperService.CreateMovieAsync();
                    // The flag is read again after the await, because the wallpaper may have been
                    // hidden while the GIF was loading.
                    if (this.visible)
                    {
                        this.handler.Post(this.drawFrameAction);
                    }
                }
            }

            public override void OnSurfaceDestroyed(ISurfaceHolder holder)
            {
                this.visible = false;
                // Clears the flag and drops queued draws before the base class tears down the
                // surface, so no later frame is scheduled for it.
                this.handler.RemoveCallbacks(this.drawFrameAction);
                base.OnSurfaceDestroyed(holder);
            }

            public override void OnDestroy()
            {
                Log.Debug(TAG, "Inside OnDestroy");
                this.visible = false;
                this.handler.RemoveCallbacks(this.drawFrameAction);
                // QuitSafely lets messages that are already due finish before the looper stops.
                this.drawThread.QuitSafely();
                base.OnDestroy();
            }

            private void DrawFrame()
            {
                Canvas canvas = null;
                try
                {
                    // LockCanvas can return null when the surface is not ready. The frame is then
                    // skipped, but the next one is still scheduled below.
                    canvas = this.SurfaceHolder.LockCanvas();
                    if (canvas != null)
                    {
                        // A null movie gives a plain black frame. Null settings stretch the GIF to
                        // the canvas, because KeepAspect is tested with == true.
                        LiveWallpaperService.DrawMovieFrameToCanvas(this.movie, canvas, MainActivityBase.MainActivityInstance?.LauncherSettings?.LiveWallperSettings, null);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(TAG, $"{nameof(DrawFrame)}. Exception: {ex}");
                }
                finally
                {
                    // Only a canvas that was locked is unlocked. Posting it shows the frame, even
                    // when drawing threw.
                    if (canvas != null)
                    {
                        this.SurfaceHolder.UnlockCanvasAndPost(canvas);
                    }
                }

                // While visible, the next frame is queued 50 ms later, which is about 20 frames
                // per second plus the time each draw takes.
                if (this.visible)
                {
                    this.handler.PostDelayed(this.drawFrameAction, FrameDelay);
                }
            }
        }
    }
}
