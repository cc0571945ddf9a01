using System;
using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Com.TalmeRex.Launcher.WinX.Data.Settings;

namespace Com.TalmeRex.Launcher.WinX.Services.LiveWallpaper
{
    /// <summary>
    /// The live wallpaper: the animated GIF chosen in the file explorer (LauncherSettings.LiveWallperSettings),
    /// played frame by frame over the whole screen.
    /// </summary>
    public static class LiveWallpaperService
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(LiveWallpaperService);

        /// <summary>Loads the chosen GIF; null when none is chosen or the file is gone or is not a GIF.</summary>
        public static Task<Movie> CreateMovieAsync()
        {
            // The path is read on the calling thread before Task.Run, so the file chosen at call
            // time is decoded even if the setting changes while the decode runs.
            string filePath = MainActivityBase.MainActivityInstance?.LauncherSettings?.LiveWallperSettings?.FilePath;
            return Task.Run(() =>
            {
                try
                {
                    // A missing or empty path gives null without an error log; only a failure
                    // while opening or decoding is logged.
                    if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                    {
                        return null;
                    }
                    using Stream stream = File.OpenRead(filePath);
                    return Movie.DecodeStream(stream);
                }
                catch (Exception ex)
                {
                    Log.Error(TAG, $"{nameof(CreateMovieAsync)}. Exception: {ex}");
                    return null;
                }
            });
        }

        /// <summary>
        /// Draws the frame due now on a black canvas, stretched to the canvas or, when the aspect ratio is kept,
        /// as large as fits and centred.
        /// </summary>
        public static void DrawMovieFrameToCanvas(Movie movie, Canvas canvas, LiveWallperSettings settings, Paint paint)
        {
            // The canvas is cleared to black first, so the bars left by keep-aspect scaling, and
            // the whole screen when there is no usable movie, show black.
            canvas.DrawColor(Color.Black);
            if (movie == null || movie.Width() <= 0 || movie.Height() <= 0)
            {
                return;
            }

            int duration = movie.Duration();
            // The frame loops on uptime, for example duration 2000 ms at uptime 12345 ms plays
            // time 345. A zero duration, as for a single-frame GIF, always shows time 0.
            movie.SetTime(duration > 0 ? (int)(SystemClock.UptimeMillis() % duration) : 0);

            float scaleX = (float)canvas.Width / movie.Width();
            float scaleY = (float)canvas.Height / movie.Height();
            if (settings?.KeepAspect == true)
            {
                // With keep-aspect, the smaller factor wins. A 540x540 GIF on a 1080x1920 canvas
                // gets scales 2 and 3.56, then 2 for both, and is drawn 1080x1080 with a y offset
                // of (1920 - 1080) / 2 = 420.
                scaleX = scaleY = Math.Min(scaleX, scaleY);
            }

            // Save and Restore keep the translate and scale from carrying over into later drawing
            // on the same canvas.
            canvas.Save();
            canvas.Translate((canvas.Width - movie.Width() * scaleX) / 2, (canvas.Height - movie.Height() * scaleY) / 2);
            canvas.Scale(scaleX, scaleY);
            movie.Draw(canvas, 0, 0, paint);
            canvas.Restore();
        }
    }
}
