/*
 * Posts Java runnables to a main-looper Handler that is held only through a weak reference and
 * re-created when it has been collected or disposed. Unlike WeakHandler it stores no runnable and
 * keeps no strong reference to the handler it used, so it has no way to cancel a post. Dispose
 * disposes the handler if it is still alive and then drops the reference.
 */
using Android.OS;
using System;

namespace Com.TalmeRex.Launcher.WinX.Utility
{

    public class WeakHandler2 : IDisposable
    {
        private bool disposedValue = false;

        #region WeakReference

        private WeakReference<Handler> weakHandler;

        public WeakHandler2()
        {
            var handler = new Handler(Looper.MainLooper);

            this.weakHandler = new WeakReference<Handler>(handler);
        }

        /// <summary>
        /// Runs the runnable on the main thread at its next turn of the message loop.
        /// </summary>
        public void Post(Java.Lang.IRunnable runnable)
        {
            try
            {
                var handler = this.ExtractHandler();
                handler.Post(runnable);
            }
            catch (ObjectDisposedException)
            {
                // A disposed handler is replaced and the post retried; any other failure is
                // ignored.
                this.weakHandler = new WeakReference<Handler>(new Handler(Looper.MainLooper));
                this.Post(runnable);
            }
            catch
            { }
        }
        #endregion


        #region Helpers
        private Handler ExtractHandler()
        {
            this.weakHandler.TryGetTarget(out Handler handler);

            if (handler == null)
            {
                handler = new Handler(Looper.MainLooper);

                this.weakHandler = new WeakReference<Handler>(handler);
            }

            return handler;
        }

        /// <summary>
        /// A handler that has already been collected is skipped.
        /// </summary>
        private void DisposeHandler()
        {
            if (this.weakHandler != null && this.weakHandler.TryGetTarget(out Handler handler))
            {
                handler.Dispose();
            }
        }

        #endregion

        #region IDisposable
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Cleanup managed objects by calling their Dispose() method here.
                    this.DisposeHandler();

                    // Then set it null.
                    this.weakHandler = null;
                }

                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Don't change this.  Put cleanup code in Dispose(disposing)

            Dispose(true);

            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
