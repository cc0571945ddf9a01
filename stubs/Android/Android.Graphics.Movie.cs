// Stand-in for android.graphics.Movie of Mono.Android: an animated GIF, decoded here (LZW, global and
// local colour tables, transparency, disposal, interlacing) into its frames and their delays; the
// frame due at the time set is drawn on a canvas over a bitmap, through the canvas's matrix.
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
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            byte[] d = buffer.ToArray();
            if (d.Length < 13 || d[0] != 'G' || d[1] != 'I' || d[2] != 'F')
            {
                return null;
            }
            int width = d[6] | (d[7] << 8), height = d[8] | (d[9] << 8), i = 13;
            int[] globalTable = null;
            if ((d[10] & 0x80) != 0)
            {
                globalTable = ColorTable(d, i, 2 << (d[10] & 7));
                i += 3 << ((d[10] & 7) + 1);
            }
            if (width <= 0 || height <= 0)
            {
                return null;
            }
            var frames = new List<(int[], int)>();
            var canvas = new int[width * height]; // transparent, the background that disposal restores
            int delay = 0, transparent = -1, disposal = 0;
            try
            {
                while (i < d.Length && d[i] != 0x3B)
                {
                    if (d[i] == 0x21)
                    {
                        if (d[i + 1] == 0xF9)
                        {
                            disposal = (d[i + 3] >> 2) & 7;
                            delay = (d[i + 4] | (d[i + 5] << 8)) * 10;
                            transparent = (d[i + 3] & 1) != 0 ? d[i + 6] : -1;
                        }
                        i = SkipBlocks(d, i + 2);
                    }
                    else if (d[i] == 0x2C)
                    {
                        int fx = d[i + 1] | (d[i + 2] << 8), fy = d[i + 3] | (d[i + 4] << 8);
                        int fw = d[i + 5] | (d[i + 6] << 8), fh = d[i + 7] | (d[i + 8] << 8), flags = d[i + 9];
                        i += 10;
                        int[] table = globalTable;
                        if ((flags & 0x80) != 0)
                        {
                            table = ColorTable(d, i, 2 << (flags & 7));
                            i += 3 << ((flags & 7) + 1);
                        }
                        int minCodeSize = d[i];
                        var data = new MemoryStream();
                        i++;
                        while (d[i] != 0)
                        {
                            data.Write(d, i + 1, d[i]);
                            i += d[i] + 1;
                        }
                        i++;
                        byte[] indices = Lzw(data.ToArray(), minCodeSize, fw * fh);
                        int[] previous = disposal == 3 ? (int[])canvas.Clone() : null;
                        for (int n = 0; n < fw * fh; n++)
                        {
                            int row = (flags & 0x40) != 0 ? InterlacedRow(n / fw, fh) : n / fw;
                            int px = fx + (n % fw), py = fy + row;
                            if (indices[n] != transparent && table != null && indices[n] < table.Length && px < width && py < height)
                            {
                                canvas[(py * width) + px] = table[indices[n]];
                            }
                        }
                        frames.Add(((int[])canvas.Clone(), delay));
                        if (disposal == 2)
                        {
                            for (int row = fy; row < Math.Min(height, fy + fh); row++)
                            {
                                Array.Clear(canvas, (row * width) + fx, Math.Max(0, Math.Min(fw, width - fx)));
                            }
                        }
                        else if (disposal == 3)
                        {
                            canvas = previous;
                        }
                        delay = 0;
                        transparent = -1;
                        disposal = 0;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (IndexOutOfRangeException)
            {
                // a truncated file: the frames read so far
            }
            return frames.Count == 0 ? null : new Movie(width, height, frames);
        }

        private static int[] ColorTable(byte[] d, int at, int count)
        {
            var table = new int[count];
            for (int n = 0; n < count; n++)
            {
                table[n] = unchecked((int)0xFF000000) | (d[at + (3 * n)] << 16) | (d[at + (3 * n) + 1] << 8) | d[at + (3 * n) + 2];
            }
            return table;
        }

        /// <summary>The image row of the n-th row stored in an interlaced frame (passes of 8, 8 from 4, 4 from 2, 2 from 1).</summary>
        private static int InterlacedRow(int n, int height)
        {
            foreach (var (start, step) in new[] { (0, 8), (4, 8), (2, 4), (1, 2) })
            {
                int count = (height - start + step - 1) / step;
                if (n < count)
                {
                    return start + (n * step);
                }
                n -= count;
            }
            return n;
        }

        /// <summary>The GIF's variable-length LZW: the colour indices of a frame.</summary>
        private static byte[] Lzw(byte[] data, int minCodeSize, int count)
        {
            var output = new byte[count];
            int clear = 1 << minCodeSize, end = clear + 1, codeSize = minCodeSize + 1, next = clear + 2, written = 0;
            var prefix = new int[4096];
            var suffix = new byte[4096];
            var lengths = new int[4096];
            for (int c = 0; c < clear; c++)
            {
                suffix[c] = (byte)c;
                lengths[c] = 1;
            }
            int previous = -1, bitBuffer = 0, bits = 0, pos = 0;
            var stack = new byte[4096];
            while (written < count)
            {
                while (bits < codeSize && pos < data.Length)
                {
                    bitBuffer |= data[pos++] << bits;
                    bits += 8;
                }
                if (bits < codeSize)
                {
                    break;
                }
                int code = bitBuffer & ((1 << codeSize) - 1);
                bitBuffer >>= codeSize;
                bits -= codeSize;
                if (code == clear)
                {
                    codeSize = minCodeSize + 1;
                    next = clear + 2;
                    previous = -1;
                    continue;
                }
                if (code == end)
                {
                    break;
                }
                int emit = code;
                byte first;
                if (previous < 0)
                {
                    output[written++] = suffix[code];
                    previous = code;
                    continue;
                }
                if (code >= next)
                {
                    emit = previous; // KwKwK: the previous string and its own first byte
                }
                int length = 0;
                for (int c = emit; ; c = prefix[c])
                {
                    stack[length++] = suffix[c];
                    if (lengths[c] == 1)
                    {
                        break;
                    }
                }
                first = stack[length - 1];
                for (int n = length - 1; n >= 0 && written < count; n--)
                {
                    output[written++] = stack[n];
                }
                if (code >= next && written < count)
                {
                    output[written++] = first;
                }
                if (next < 4096)
                {
                    prefix[next] = previous;
                    suffix[next] = first;
                    lengths[next] = lengths[previous] + 1;
                    next++;
                    if (next == 1 << codeSize && codeSize < 12)
                    {
                        codeSize++;
                    }
                }
                previous = code;
            }
            return output;
        }

        private static int SkipBlocks(byte[] d, int i)
        {
            while (d[i] != 0)
            {
                i += d[i] + 1;
            }
            return i + 1;
        }
    }

    public sealed partial class Bitmap
    {
        /// <summary>The pixel array itself, for the stand-in's drawing.</summary>
        internal int[] Pixels => pixels;
    }
}
