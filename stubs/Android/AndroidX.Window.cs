// Stand-in for AndroidX.Window (Xamarin.AndroidX.Window, not served): window layout info of the
// stand-in device. A plain phone reports no display feature; the configuration's FoldState
// ("flat" or "half_opened") makes it a foldable with one hinge down the middle of the screen.
using Android.OS;
using Android.Runtime;
using AndroidX.Core.Util;
using AndroidX.Window.Layout;
using Java.Util.Concurrent;
using StandIn;

namespace AndroidX.Window.Layout
{
    public interface IDisplayFeature : IJavaObject
    {
        Android.Graphics.Rect Bounds { get; }
    }

    public interface IFoldingFeature : IDisplayFeature
    {
        FoldingFeatureOcclusionType OcclusionType { get; }
        FoldingFeatureState State { get; }
        FoldingFeatureOrientation Orientation { get; }

        public sealed class FoldingFeatureOcclusionType : global::Java.Lang.Object
        {
            public static readonly FoldingFeatureOcclusionType None = new();
            public static readonly FoldingFeatureOcclusionType Full = new();
        }

        public sealed class FoldingFeatureState : global::Java.Lang.Object
        {
            public static readonly FoldingFeatureState Flat = new();
            public static readonly FoldingFeatureState HalfOpened = new();
        }

        public sealed class FoldingFeatureOrientation : global::Java.Lang.Object
        {
            public static readonly FoldingFeatureOrientation Vertical = new();
            public static readonly FoldingFeatureOrientation Horizontal = new();
        }
    }

    public interface IWindowInfoTracker : IJavaObject
    {
    }

    public static partial class WindowInfoTracker
    {
        public static readonly CompanionObject Companion = new();

        public sealed partial class CompanionObject : global::Java.Lang.Object
        {
            public IWindowInfoTracker GetOrCreate(Android.Content.Context context) => new Tracker();
        }

        private sealed class Tracker : global::Java.Lang.Object, IWindowInfoTracker
        {
        }
    }

    public sealed partial class WindowLayoutInfo : global::Java.Lang.Object
    {
        internal WindowLayoutInfo(IList<IDisplayFeature> features) => DisplayFeatures = features;

        public IList<IDisplayFeature> DisplayFeatures { get; }

        /// <summary>The device's current layout: one folding feature if the configuration has a FoldState.</summary>
        internal static WindowLayoutInfo OfDevice()
        {
            var features = new List<IDisplayFeature>();
            if (Device.Config.FoldState is { } state)
            {
                features.Add(new FoldingFeature(state));
            }
            return new WindowLayoutInfo(features);
        }

        private sealed class FoldingFeature : global::Java.Lang.Object, IFoldingFeature
        {
            public FoldingFeature(string state) => State = state == "half_opened" ? IFoldingFeature.FoldingFeatureState.HalfOpened : IFoldingFeature.FoldingFeatureState.Flat;

            private static int Hinge => Device.Config.HingeWidth;

            public Android.Graphics.Rect Bounds => new((Device.Config.ScreenWidth - Hinge) / 2, 0, (Device.Config.ScreenWidth + Hinge) / 2, Device.Config.ScreenHeight);

            public IFoldingFeature.FoldingFeatureOcclusionType OcclusionType => Hinge > 0 ? IFoldingFeature.FoldingFeatureOcclusionType.Full : IFoldingFeature.FoldingFeatureOcclusionType.None;

            public IFoldingFeature.FoldingFeatureState State { get; }

            /// <summary>
            /// Always vertical here, whatever the screen's rotation; a real folding feature reports
            /// horizontal for a hinge running across the screen.
            /// </summary>
            public IFoldingFeature.FoldingFeatureOrientation Orientation => IFoldingFeature.FoldingFeatureOrientation.Vertical;
        }
    }
}

namespace AndroidX.Window.Java.Layout
{
    /// <summary>Delivers the window layout to each listener, through its executor, when it registers and when the device folds (Device.SetFoldState).</summary>
    public partial class WindowInfoTrackerCallbackAdapter : global::Java.Lang.Object
    {
        internal static readonly Dictionary<IConsumer, IExecutor> listeners = new();

        public WindowInfoTrackerCallbackAdapter(IWindowInfoTracker tracker) { }

        public void AddWindowLayoutInfoListener(Android.App.Activity activity, IExecutor executor, IConsumer consumer)
        {
            lock (listeners)
            {
                listeners[consumer] = executor;
            }
            Looper.MainLooper.Enqueue(null, () =>
            {
                bool registered;
                lock (listeners)
                {
                    registered = listeners.ContainsKey(consumer);
                }
                if (registered)
                {
                    executor.Execute(new global::Java.Lang.Runnable(() => consumer.Accept(WindowLayoutInfo.OfDevice())));
                }
            }, 0);
        }

        public void RemoveWindowLayoutInfoListener(IConsumer consumer)
        {
            lock (listeners)
            {
                listeners.Remove(consumer);
            }
        }
    }
}

namespace Java.Util.Concurrent
{
    public interface IExecutor : IJavaObject
    {
        void Execute(global::Java.Lang.IRunnable command);
    }
}

namespace StandIn
{
    public sealed partial class DeviceConfig
    {
        /// <summary>Width of the hinge of a foldable (0: a fold with no occlusion).</summary>
        public int HingeWidth { get; set; }
    }

    public static partial class Device
    {
        /// <summary>The foldable is folded or unfolded ("flat", "half_opened"): the window layout listeners hear of it.</summary>
        public static void SetFoldState(string state) => Looper.MainLooper.Enqueue(null, () =>
        {
            Config.FoldState = state;
            lock (AndroidX.Window.Java.Layout.WindowInfoTrackerCallbackAdapter.listeners)
            {
                foreach (var (consumer, executor) in AndroidX.Window.Java.Layout.WindowInfoTrackerCallbackAdapter.listeners.ToList())
                {
                    executor.Execute(new global::Java.Lang.Runnable(() => consumer.Accept(WindowLayoutInfo.OfDevice())));
                }
            }
        }, 0);
    }
}
