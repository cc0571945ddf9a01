// Stand-in for android.graphics.Movie of Mono.Android: an animated GIF, decoded by StbImageSharp's
// animated-GIF reader into its frames and their delays; the frame due at the time set is drawn on a
// canvas over a bitmap, through the canvas's matrix.
namespace Android.Graphics
{
    public partial class Movie : Java.Lang.Object
    {
        private readonly int widthValue, heightValue;
        private readonly List<(int[] Argb, int Delay)> frames;
        private int time;

        private Movie(int width, int height, List<(int[] Argb, int Delay)> frames)
        {
            widthValue = width;
            heightValue = height;
            this.frames = frames;
        }

        public int Width() => widthValue;

        public int Height() => heightValue;

        /// <summary>The running time: the sum of the frames' delays, in milliseconds.</summary>
        public int Duration() => frames.Sum(f => f.Delay);

        public bool SetTime(int relativeMilliseconds)
        {
            bool changed = time != relativeMilliseconds;
            time = relativeMilliseconds;
            return changed;
        }

        /// <summary>The frame shown at the time set: each frame lasts its delay.</summary>
        private int[] Frame()
        {
            int end = 0;
            foreach (var frame in frames)
            {
                end += frame.Delay;
                if (time < end)
                {
                    return frame.Argb;
                }
            }
            return frames[^1].Argb;
        }

        public void Draw(Canvas canvas, float x, float y) => Draw(canvas, x, y, null);

        /// <summary>Draws the frame at the time set with its top left at (x, y), through the canvas's matrix, over what is there.</summary>
        public void Draw(Canvas canvas, float x, float y, Paint paint)
        {
            Bitmap target = canvas.Bitmap;
            if (target == null)
            {
                return;
            }
            var matrix = new Matrix(canvas.Matrix);
            matrix.PreTranslate(x, y);
            float[] corners = [0, 0, widthValue, 0, 0, heightValue, widthValue, heightValue];
            matrix.MapPoints(corners);
            int left = Math.Max(0, (int)Math.Floor(Math.Min(Math.Min(corners[0], corners[2]), Math.Min(corners[4], corners[6]))));
            int top = Math.Max(0, (int)Math.Floor(Math.Min(Math.Min(corners[1], corners[3]), Math.Min(corners[5], corners[7]))));
            int right = Math.Min(target.Width, (int)Math.Ceiling(Math.Max(Math.Max(corners[0], corners[2]), Math.Max(corners[4], corners[6]))));
            int bottom = Math.Min(target.Height, (int)Math.Ceiling(Math.Max(Math.Max(corners[1], corners[3]), Math.Max(corners[5], corners[7]))));

            // the source point of each target pixel's centre: origin + tx * column + ty * row
            float[] basis = [0, 0, 1, 0, 0, 1];
            matrix.Inverted().MapPoints(basis);
            float ox = basis[0], oy = basis[1], ax = basis[2] - ox, ay = basis[3] - oy, bx = basis[4] - ox, by = basis[5] - oy;
            int[] source = Frame(), pixels = target.Pixels;
            for (int row = top; row < bottom; row++)
            {
                float sx = ox + (ax * (left + 0.5f)) + (bx * (row + 0.5f));
                float sy = oy + (ay * (left + 0.5f)) + (by * (row + 0.5f));
                for (int column = left, i = (row * target.Width) + left; column < right; column++, i++, sx += ax, sy += ay)
                {
                    int px = (int)Math.Floor(sx), py = (int)Math.Floor(sy);
                    if (px < 0 || py < 0 || px >= widthValue || py >= heightValue)
                    {
                        continue;
                    }
                    int color = source[(py * widthValue) + px];
                    uint alpha = (uint)color >> 24;
                    if (alpha == 255)
                    {
                        pixels[i] = color;
                    }
                    else if (alpha != 0)
                    {
                        pixels[i] = Blend(color, pixels[i], alpha);
                    }
                }
            }
        }

        /// <summary>Source over destination.</summary>
        private static int Blend(int src, int dst, uint alpha)
        {
            uint s = (uint)src, d = (uint)dst, rest = 255 - alpha;
            uint Channel(int shift) => ((((s >> shift) & 0xFF) * alpha) + (((d >> shift) & 0xFF) * rest)) / 255;
            uint a = alpha + ((d >> 24) * rest / 255);
            return (int)((a << 24) | (Channel(16) << 16) | (Channel(8) << 8) | Channel(0));
        }

        public static Task<Movie> DecodeStreamAsync(Stream stream) => Task.Run(() => DecodeStream(stream));

        /// <summary>Null where the data is not a GIF with at least one frame, as on Android.</summary>
        public static Movie DecodeStream(Stream stream)
        {
            var frames = new List<(int[], int)>();
            int width = 0, height = 0;
            try
            {
                // the reader hands each frame (the whole canvas, disposal done) in one reused result
                foreach (var frame in StbImageSharp.ImageResult.AnimatedGifFramesFromStream(stream, StbImageSharp.ColorComponents.RedGreenBlueAlpha))
                {
                    (width, height) = (frame.Width, frame.Height);
                    frames.Add((BitmapFactory.Argb(frame.Data), frame.DelayInMs));
                }
            }
            catch (System.Exception)
            {
                // not a GIF, or a truncated one: the frames read so far
            }
            return frames.Count == 0 ? null : new Movie(width, height, frames);
        }
    }

    public sealed partial class Bitmap
    {
        /// <summary>The pixel array itself, for the stand-in's drawing.</summary>
        internal int[] Pixels => pixels;
    }
}
