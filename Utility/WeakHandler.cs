/*
 * Runs one stored Action after a delay on a main-looper Handler that is held through a weak
 * reference and re-created whenever it has been collected or disposed. PostDelayed posts the
 * action, and RemoveCallbacks cancels it on the handler it was posted to, optionally disposing
 * that handler. Dispose cancels, disposes the handler and drops both references; a second call
 * does nothing.
 */
using Android.OS;
using System;

namespace Com.TalmeRex.Launcher.WinX.Utility
{

    public class WeakHandler : IDisposable
    {
        private bool disposedValue = false;

        #region WeakReference
        private WeakReference<Handler> weakHandler;
        private Action runnable;
        /// <summary>
        /// A strong reference to the last handler posted to, which keeps it from being collected
        /// while a callback is pending so RemoveCallbacks reaches the same instance.
        /// </summary>
        private Handler postedHandler;

        public WeakHandler(Action runnable)
        {
            var handler = new Handler(Looper.MainLooper);

            this.weakHandler = new WeakReference<Handler>(handler);

            this.UpdateRunnable(runnable);
        }

        public void UpdateRunnable(Action runnable)
        {
            if (runnable != null)
            {
                this.runnable = runnable;
            }
        }

        public void PostDelayed(int delayInMS)
        {
            try
            {
                // A null action, a negative delay or int.MaxValue posts nothing.
                if (this.runnable != null && delayInMS < int.MaxValue && delayInMS > -1)
                {
                    var handler = this.ExtractHandler();
                    this.postedHandler = handler;
                    handler.PostDelayed(this.runnable, delayInMS);
                }
            }
            catch (ObjectDisposedException)
            {
                // A disposed handler is replaced and the post retried; any other failure is
                // ignored.
                this.weakHandler = new WeakReference<Handler>(new Handler(Looper.MainLooper));
                this.PostDelayed(delayInMS);
            }
            catch
            { }
        }
        #endregion


        #region Helpers
        private Handler ExtractHandler()
        {
            // A collected handler is replaced with a new main-looper handler.
            this.weakHandler.TryGetTarget(out Handler handler);

            if (handler == null)
            {

                handler = new Handler(Looper.MainLooper);

                this.weakHandler = new WeakReference<Handler>(handler);
            }

            return handler;
        }

        public void RemoveCallbacks(bool dispose = false)
        {
            Handler handler = this.postedHandler;
            // The posted handler is preferred, and the weak target is used only when nothing has
            // been posted.
            if (handler != null || (this.weakHandler != null && this.weakHandler.TryGetTarget(out handler)))
            {
                if (this.runnable != null)
                {
                    try
                    {
                        handler.RemoveCallbacks(this.runnable);
                    }
                    catch
                    {
                    }
                }

                // Disposing also drops the strong reference, so the next post goes through
                // ExtractHandler again.
                if (dispose)
                {
                    handler.Dispose();
                    this.postedHandler = null;
                }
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
                    this.RemoveCallbacks(true);
                    // Then set it null.
                    this.weakHandler = null;
                    this.runnable = null;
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
