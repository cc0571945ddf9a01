// Stand-in for Android.Views.Animations of Mono.Android: view animations loaded from the app's anim
// XML. Nothing moves: an animation started on a view ends at once, through the UI thread.
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;

namespace Android.Views.Animations
{
    public abstract partial class Animation : Java.Lang.Object
    {
        private IAnimationListener listener;

        protected Animation() { }

        protected Animation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public long Duration { get; set; }

        public long StartOffset { get; set; }

        public bool FillAfter { get; set; }

        public bool HasStarted { get; private set; }

        public bool HasEnded { get; private set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public void SetAnimationListener(IAnimationListener listener) => this.listener = listener;

        internal void Run()
        {
            HasStarted = true;
            HasEnded = false;
            listener?.OnAnimationStart(this);
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            HasEnded = true;
            listener?.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        /// <summary>
        /// Only marks the animation ended; Android's cancel also tells the listener the animation
        /// ended when it had started and not yet ended.
        /// </summary>
        public virtual void Cancel() => HasEnded = true;

        public interface IAnimationListener : IJavaObject
        {
            void OnAnimationEnd(Animation animation);

            void OnAnimationRepeat(Animation animation);

            void OnAnimationStart(Animation animation);
        }

        public partial class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation) => Animation = animation;

            public Animation Animation { get; }
        }

        public partial class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) => Animation = animation;

            public Animation Animation { get; }
        }
    }

    public partial class AnimationSet : Animation
    {
        public AnimationSet(bool shareInterpolator) { }

        public IList<Animation> Animations { get; } = new List<Animation>();

        public void AddAnimation(Animation a) => Animations.Add(a);
    }

    public partial class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { }
    }

    public partial class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }
    }

    public partial class ScaleAnimation : Animation
    {
        public ScaleAnimation(float fromX, float toX, float fromY, float toY) { }
    }

    public partial class RotateAnimation : Animation
    {
        public RotateAnimation(float fromDegrees, float toDegrees) { }
    }

    public static partial class AnimationUtils
    {
        /// <summary>Reads the anim resource (set, alpha, translate, scale, rotate) with its durations.</summary>
        public static Animation LoadAnimation(Context context, int id)
        {
            string path = StandIn.ResourceTable.PathOf("anim", StandIn.ResourceTable.NameOf(id))
                ?? throw new Android.Content.Res.Resources.NotFoundException($"Resource ID #0x{id:x}");
            return Create(XDocument.Load(path).Root);
        }

        private static Animation Create(XElement e)
        {
            // The XML's from and to values are never read and the constructors ignore their
            // arguments, so these animations carry only timing and fill settings.
            Animation a = e.Name.LocalName switch
            {
                "set" => new AnimationSet(true),
                "alpha" => new AlphaAnimation(0, 0),
                "translate" => new TranslateAnimation(0, 0, 0, 0),
                "scale" => new ScaleAnimation(0, 0, 0, 0),
                "rotate" => new RotateAnimation(0, 0),
                _ => throw new Java.Lang.RuntimeException("Unknown animation name: " + e.Name.LocalName),
            };
            XNamespace android = StandIn.XmlAttributeSet.AndroidNs;
            a.Duration = long.TryParse((string)e.Attribute(android + "duration"), out long d) ? d : 0;
            a.StartOffset = long.TryParse((string)e.Attribute(android + "startOffset"), out long o) ? o : 0;
            a.FillAfter = (string)e.Attribute(android + "fillAfter") == "true";
            if (a is AnimationSet set)
            {
                foreach (XElement child in e.Elements())
                {
                    set.AddAnimation(Create(child));
                }
                set.Duration = a.Duration > 0 ? a.Duration : set.Animations.Select(c => c.StartOffset + c.Duration).DefaultIfEmpty(0).Max();
            }
            return a;
        }
    }
}

namespace Android.Views
{
    using Android.Views.Animations;

    public partial class View
    {
        public Animation Animation { get; set; }

        /// <summary>Starts the animation; it ends at once on the UI thread, and the view's state stays as set.</summary>
        public void StartAnimation(Animation animation)
        {
            animation.Cancel();
            Animation = animation;
            // On Android the animation runs frame by frame over its start offset and duration and
            // transforms the view; here start and end come together in one posted step, nothing is
            // drawn moving, and FillAfter has no effect.
            Post(() =>
            {
                if (Animation != animation)
                {
                    return;
                }
                OnAnimationStart();
                animation.Run();
                Animation = null;
                OnAnimationEnd();
            });
        }

        public void ClearAnimation()
        {
            Animation?.Cancel();
            Animation = null;
        }

        protected virtual void OnAnimationStart() { }

        protected virtual void OnAnimationEnd() { }
    }
}
