// Stand-in for Android.Graphics.Drawables of Mono.Android: drawables as plain objects that keep
// their bounds, colours, filters and bitmaps. Drawing them onto a canvas draws nothing.
namespace Android.Graphics.Drawables
{
    public partial class Drawable : Java.Lang.Object
    {
        public Drawable() { }

        public Drawable(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Rect Bounds { get; set; } = new Rect();

        public virtual int IntrinsicWidth => -1;

        public virtual int IntrinsicHeight => -1;

        public ColorFilter ColorFilter { get; private set; }

        /// <summary>
        /// Replaces Bounds with a new Rect and does nothing else, so a Rect read earlier from
        /// Bounds keeps the old values; Android sets its single bounds Rect in place and calls
        /// onBoundsChange.
        /// </summary>
        public virtual void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);

        public virtual Drawable Mutate() => this;

        public virtual void SetColorFilter(ColorFilter colorFilter) => ColorFilter = colorFilter;

        public void SetColorFilter(Color color, PorterDuff.Mode mode) => SetColorFilter(new PorterDuffColorFilter(color, mode));

        public virtual void Draw(Canvas canvas) { }
    }

    public partial class ColorDrawable : Drawable
    {
        public ColorDrawable() { }

        public ColorDrawable(Color color) => Color = color;

        public Color Color { get; set; }
    }

    public partial class GradientDrawable : Drawable
    {
        public GradientDrawable() { }

        public Color Color { get; private set; }

        public float CornerRadius { get; private set; }

        public int StrokeWidth { get; private set; }

        public Color StrokeColor { get; private set; }

        private int width = -1, height = -1;

        public override int IntrinsicWidth => width;

        public override int IntrinsicHeight => height;

        public void SetSize(int width, int height) => (this.width, this.height) = (width, height);

        public void SetColor(int argb) => Color = new Color(argb);

        public void SetCornerRadius(float radius) => CornerRadius = radius;

        public void SetStroke(int width, Color color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }
    }

    public partial class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) => Bitmap = bitmap;

        public Bitmap Bitmap { get; }

        public override int IntrinsicWidth => Bitmap?.Width ?? -1;

        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
    }

    public partial class DrawableContainer : Drawable
    {
        public virtual Drawable Current { get; protected set; }
    }

    public partial class StateListDrawable : DrawableContainer
    {
    }

    /// <summary>An app icon of two layers, as Android 8 and later keeps them.</summary>
    public partial class AdaptiveIconDrawable : Drawable
    {
        public AdaptiveIconDrawable(Drawable backgroundDrawable, Drawable foregroundDrawable)
        {
            Background = backgroundDrawable;
            Foreground = foregroundDrawable;
        }

        public Drawable Background { get; }

        public Drawable Foreground { get; }
    }

    /// <summary>An icon as a notification carries it: a bitmap, or a resource of a package.</summary>
    public sealed partial class Icon : Java.Lang.Object
    {
        private Bitmap bitmap;
        private int resId;

        private Icon() { }

        public static Icon CreateWithBitmap(Bitmap bits) => new Icon { bitmap = bits };

        /// <summary>
        /// resPackage is dropped, so LoadDrawable looks the id up in the given context's own
        /// resources, whereas Android loads it from that package's resources.
        /// </summary>
        public static Icon CreateWithResource(string resPackage, int resId) => new Icon { resId = resId };

        public Drawable LoadDrawable(Android.Content.Context context) => bitmap != null ? new BitmapDrawable(context?.Resources, bitmap) : resId != 0 ? context?.Resources.GetDrawable(resId, null) : null;
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    /// <summary>The base of the drawable shapes: the size it was resized to (the app names only the namespace).</summary>
    public abstract partial class Shape : Java.Lang.Object
    {
        public float Width { get; private set; }

        public float Height { get; private set; }

        public void Resize(float width, float height)
        {
            Width = Math.Max(0, width);
            Height = Math.Max(0, height);
        }
    }
}
