/*
 * Tracks the window layout of a foldable device and turns each reported layout into saved launcher
 * settings. The constructor gets a window info tracker for the activity and wraps it in a callback
 * adapter. StartListening registers this object as the consumer, so each layout update arrives
 * through Accept, which hands it to OnLayoutStateChange. That method stores the fold type, hinge
 * width and fold status in the activity's settings, then raises FoldAngleChanged. StopListening
 * unregisters the same instance.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using AndroidX.Window.Java.Layout;
using AndroidX.Window.Layout;
using Java.Util.Concurrent;
using System;
using static AndroidX.Window.Layout.IFoldingFeature;
using Console = System.Diagnostics.Debug;
using Exception = System.Exception;
using Object = Java.Lang.Object;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class FoldingDeviceService : Object, AndroidX.Core.Util.IConsumer
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(FoldingDeviceService);
        private MainActivityBase mainActivity;
        private bool disposedValue;
        private readonly IWindowInfoTracker witCompanion;
        private readonly WindowInfoTrackerCallbackAdapter wit;
        /// <summary>
        /// Raised after every layout update that is processed without error, whether or not a
        /// folding feature was present, once the fold status setting has been saved.
        /// </summary>
        public event EventHandler FoldAngleChanged;

        public FoldingDeviceService(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
            witCompanion = WindowInfoTracker.Companion.GetOrCreate(this.mainActivity);
            wit = new WindowInfoTrackerCallbackAdapter(witCompanion);
        }

        /// <summary>
        /// Used by the Java interop runtime to wrap an existing Java peer; it skips the tracker
        /// setup, so wit and witCompanion stay null in such an instance.
        /// </summary>
        protected FoldingDeviceService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void StartListening()
        {
            // The executor runs each callback directly on the thread that delivers it, and this
            // instance is the IConsumer that receives the layout info.
            wit.AddWindowLayoutInfoListener(mainActivity, RunOnUiThreadExecutor(), this);
        }
        public void StopListening()
        {
            wit.RemoveWindowLayoutInfoListener(this);
        }

        private void OnLayoutStateChange(WindowLayoutInfo newLayoutInfo)
        {
            try
            {
                // These defaults describe a device with no fold: with no folding feature, the
                // status is saved as Closed and the fold type setting is left untouched. Occlusion
                // None gives FoldType and Full gives HingeType; state Flat gives FullOpen and
                // HalfOpened gives HalfOpen. For example, a half-opened fold with no occluded area
                // saves FoldType and HalfOpen. Any other occlusion or state keeps the earlier
                // value.
                DeviceType type = DeviceType.Flat;
                DeviceFoldStatus status = DeviceFoldStatus.Closed;
                foreach (var displayFeature in newLayoutInfo.DisplayFeatures)
                {
                    IFoldingFeature foldingFeature = displayFeature.JavaCast<IFoldingFeature>();
                    if (foldingFeature != null)
                    {
                        AlignViewToDeviceFeatureBoundaries(newLayoutInfo);
                        if (foldingFeature.OcclusionType == FoldingFeatureOcclusionType.None)
                        {
                            type = DeviceType.FoldType;
                        }
                        if (foldingFeature.OcclusionType == FoldingFeatureOcclusionType.Full)
                        {
                            type = DeviceType.HingeType;
                        }
                        mainActivity.LauncherAgnosticSettings.UpdateDeviceFoldTypeSetting(type);

                        if (foldingFeature.State == FoldingFeatureState.Flat)
                        {
                            status = DeviceFoldStatus.FullOpen;
                        }
                        else if (foldingFeature.State == FoldingFeatureState.HalfOpened)
                        {
                            status = DeviceFoldStatus.HalfOpen;
                        }
                    }
                }
                // Saved after the loop, so when several folding features are reported the last
                // one's state wins.
                mainActivity.LauncherAgnosticSettings.UpdateDeviceFoldStatusSetting(status);
                FoldAngleChanged?.Invoke(this, new EventArgs());
            }
            catch (Exception e)
            {
                // Errors, including a null layout passed on by Accept, are logged only, so
                // FoldAngleChanged is not raised for that update.
                Log.Error(TAG, $"InitializeRecentAppsGridView. Exception: {e}");
            }
        }

        /// <summary>
        /// Always reads the first display feature of the layout. A vertical fold stores the width
        /// of its bounds as HingeWidth, e.g. Left 1080 and Right 1110 give 30; a horizontal fold
        /// stores 0.
        /// </summary>
        private void AlignViewToDeviceFeatureBoundaries(WindowLayoutInfo newLayoutInfo)
        {
            IFoldingFeature foldingFeature = newLayoutInfo.DisplayFeatures[0].JavaCast<IFoldingFeature>();
            Rect bounds = foldingFeature.Bounds;
            if (foldingFeature.Orientation == FoldingFeatureOrientation.Vertical)
            {
                mainActivity.LauncherSettings.HingeWidth = bounds.Right - bounds.Left;
            }
            else
            {
                mainActivity.LauncherSettings.HingeWidth = 0;
            }
        }

        private IExecutor RunOnUiThreadExecutor()
        {
            return new MyExecutor();
        }

        /// <summary>
        /// Runs each runnable synchronously on the calling thread and drops any exception it
        /// throws, so a failing callback never reaches the tracker.
        /// </summary>
        private class MyExecutor : Object, IExecutor
        {
            public MyExecutor()
            {
            }

            protected MyExecutor(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public void Execute(Java.Lang.IRunnable r)
            {
                try
                {
                    r.Run();
                }
                catch { }
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
            }
        }
        void AndroidX.Core.Util.IConsumer.Accept(Object newLayoutInfo)
        {
            // The as cast yields null for any object that is not a WindowLayoutInfo;
            // OnLayoutStateChange then fails inside its try block and only logs.
            OnLayoutStateChange(newLayoutInfo as WindowLayoutInfo);
        }
        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated calls dispose the tracker wrappers and clear the activity
            // reference only once; base.Dispose still runs on every call.
            if (!disposedValue)
            {
                if (disposing)
                {
                    this.wit?.Dispose();
                    this.witCompanion?.Dispose();
                    mainActivity = null;
                }
                disposedValue = true;
            }
            base.Dispose(disposing);
        }
    }
}
