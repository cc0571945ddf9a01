// Stand-in for Android.Graphics of Mono.Android: colours with real ARGB arithmetic, points, rects,
// matrices and bitmaps with a real pixel array (BitmapFactory decodes through StbImageSharp). Canvas and
// Paint keep their settings; a canvas over a bitmap fills it (DrawColor) and draws a Movie's frame
// (Android.Graphics.Movie.cs), nothing else.
namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        private readonly uint argb;

        public Color(int argb) => this.argb = (uint)argb;

        public Color(byte r, byte g, byte b) : this(r, g, b, (byte)255) { }

        public Color(byte r, byte g, byte b, byte a) => argb = ((uint)a << 24) | ((uint)r << 16) | ((uint)g << 8) | b;

        public Color(int r, int g, int b) : this((byte)r, (byte)g, (byte)b, (byte)255) { }

        public Color(int r, int g, int b, int a) : this((byte)r, (byte)g, (byte)b, (byte)a) { }

        public byte A { readonly get => (byte)(argb >> 24); set => this = new Color(R, G, B, value); }
        public byte R { readonly get => (byte)(argb >> 16); set => this = new Color(value, G, B, A); }
        public byte G { readonly get => (byte)(argb >> 8); set => this = new Color(R, value, B, A); }
        public byte B { readonly get => (byte)argb; set => this = new Color(R, G, value, A); }

        public readonly int ToArgb() => (int)argb;

        public static int GetAlphaComponent(int color) => (int)((uint)color >> 24);
        public static int GetRedComponent(int color) => (color >> 16) & 0xFF;
        public static int GetGreenComponent(int color) => (color >> 8) & 0xFF;
        public static int GetBlueComponent(int color) => color & 0xFF;

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);

        /// <summary>
        /// Only "#RRGGBB" and "#AARRGGBB" pass here. A colour name such as "red", which Android
        /// also accepts, throws IllegalArgumentException, and bad hex digits throw FormatException
        /// from Convert, where Android throws a subclass of IllegalArgumentException.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            if (string.IsNullOrEmpty(colorString) || colorString[0] != '#' || (colorString.Length != 7 && colorString.Length != 9))
            {
                throw new Java.Lang.IllegalArgumentException("Unknown color");
            }
            uint value = Convert.ToUInt32(colorString.Substring(1), 16);
            return new Color((int)(colorString.Length == 7 ? value | 0xFF000000 : value));
        }

        public static implicit operator int(Color color) => color.ToArgb();

        public static bool operator ==(Color left, Color right) => left.argb == right.argb;

        public static bool operator !=(Color left, Color right) => left.argb != right.argb;

        public readonly bool Equals(Color other) => argb == other.argb;

        public override readonly bool Equals(object obj) => obj is Color other && Equals(other);

        public override readonly int GetHashCode() => (int)argb;

        public override readonly string ToString() => $"#{argb:X8}";

        public static Color Transparent => new Color(0);
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Gray => new Color(unchecked((int)0xFF888888));
        public static Color DarkGray => new Color(unchecked((int)0xFF444444));
        public static Color LightGray => new Color(unchecked((int)0xFFCCCCCC));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Green => new Color(unchecked((int)0xFF00FF00));
        public static Color Blue => new Color(unchecked((int)0xFF0000FF));
        public static Color Yellow => new Color(unchecked((int)0xFFFFFF00));
    }

    public partial class Point : Java.Lang.Object
    {
        public int X;
        public int Y;

        public Point() { }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public void Set(int x, int y)
        {
            X = x;
            Y = y;
        }

        public override bool Equals(object obj) => obj is Point p && p.X == X && p.Y == Y;

        public override int GetHashCode() => HashCode.Combine(X, Y);

        public override string ToString() => $"Point({X}, {Y})";
    }

    public sealed partial class Bitmap : Java.Lang.Object
    {
        private readonly int[] pixels;

        private Bitmap(int width, int height, Config config)
        {
            Width = width;
            Height = height;
            BitmapConfig = config;
            // Each pixel is one 32-bit ARGB int whatever the config, so an Rgb565 bitmap here
            // keeps alpha and all eight bits of each channel, which Android's 5-6-5 storage drops.
            pixels = new int[width * height];
        }

        public int Width { get; }

        public int Height { get; }

        public Config BitmapConfig { get; }

        public bool IsRecycled { get; private set; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
            {
                throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
            }
            return new Bitmap(width, height, config);
        }

        /// <summary>
        /// There is no bounds or recycle check here. An x past the width reads the next row's
        /// pixel, and an index outside the array throws IndexOutOfRangeException, where Android
        /// throws IllegalArgumentException, or IllegalStateException on a recycled bitmap.
        /// </summary>
        public int GetPixel(int x, int y) => pixels[(y * Width) + x];

        /// <summary>
        /// This works on every bitmap, decoded ones included, which Android makes immutable and on
        /// which its eraseColor throws IllegalStateException.
        /// </summary>
        public void EraseColor(int color) => Array.Fill(pixels, color);


        /// <summary>Nearest-neighbour scaling of the pixels.</summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            // filter is ignored, and a new bitmap is made even at the source's own size, where
            // Android can return the immutable source itself.
            var matrix = new Matrix();
            matrix.SetScale((float)dstWidth / src.Width, (float)dstHeight / src.Height);
            return Transform(src, 0, 0, src.Width, src.Height, matrix, dstWidth, dstHeight);
        }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height) => CreateBitmap(source, x, y, width, height, null, false);

        /// <summary>The part of the source, transformed by the matrix (rotation, scale...), as Android does it.</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            // Every failed check gives the same message, where Android names the check that
            // failed, such as "x must be >= 0"; the exception type matches.
            if (x < 0 || y < 0 || width <= 0 || height <= 0 || x + width > source.Width || y + height > source.Height)
            {
                throw new Java.Lang.IllegalArgumentException("x + width must be <= bitmap.width()");
            }
            m ??= new Matrix();
            float[] corners = [0, 0, width, 0, 0, height, width, height];
            m.MapPoints(corners);
            float minX = Math.Min(Math.Min(corners[0], corners[2]), Math.Min(corners[4], corners[6]));
            float minY = Math.Min(Math.Min(corners[1], corners[3]), Math.Min(corners[5], corners[7]));
            float maxX = Math.Max(Math.Max(corners[0], corners[2]), Math.Max(corners[4], corners[6]));
            float maxY = Math.Max(Math.Max(corners[1], corners[3]), Math.Max(corners[5], corners[7]));
            var shifted = new Matrix(m);
            shifted.PostTranslate(-minX, -minY);
            // filter is ignored, so sampling stays nearest-neighbour, where Android smooths a
            // scaled or rotated result when filter is true.
            return Transform(source, x, y, width, height, shifted, Math.Max(1, (int)Math.Round(maxX - minX)), Math.Max(1, (int)Math.Round(maxY - minY)));
        }

        private static Bitmap Transform(Bitmap source, int x, int y, int width, int height, Matrix m, int dstWidth, int dstHeight)
        {
            var result = CreateBitmap(dstWidth, dstHeight, source.BitmapConfig);
            Matrix inverse = m.Inverted();
            float[] point = new float[2];
            for (int dy = 0; dy < dstHeight; dy++)
            {
                for (int dx = 0; dx < dstWidth; dx++)
                {
                    point[0] = dx + 0.5f;
                    point[1] = dy + 0.5f;
                    inverse.MapPoints(point);
                    int sx = (int)Math.Floor(point[0]), sy = (int)Math.Floor(point[1]);
                    if (sx >= 0 && sy >= 0 && sx < width && sy < height)
                    {
                        result.pixels[(dy * dstWidth) + dx] = source.pixels[((y + sy) * source.Width) + x + sx];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// It has the same missing checks as GetPixel, and it also writes into decoded bitmaps,
        /// which Android rejects as immutable with IllegalStateException.
        /// </summary>
        public void SetPixel(int x, int y, int color) => pixels[(y * Width) + x] = color;

        /// <summary>
        /// Recycle only sets the flag: the pixels stay and every method still works on the bitmap,
        /// where Android frees them and its pixel access then throws.
        /// </summary>
        public void Recycle() => IsRecycled = true;

        /// <summary>Writes the pixels as an 8-bit RGBA PNG, whatever the format asked.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            Png.Write(stream, Width, Height, pixels);
            return true;
        }

        internal static Bitmap FromPixels(int width, int height, int[] argb)
        {
            var bitmap = new Bitmap(width, height, Config.Argb8888);
            Array.Copy(argb, bitmap.pixels, argb.Length);
            return bitmap;
        }

        public sealed partial class Config : Java.Lang.Object
        {
            private readonly string name;

            private Config(string name) => this.name = name;

            public static Config Argb8888 { get; } = new Config("ARGB_8888");
            public static Config Rgb565 { get; } = new Config("RGB_565");

            public override string ToString() => name;
        }

        public sealed partial class CompressFormat : Java.Lang.Object
        {
            private readonly string name;

            private CompressFormat(string name) => this.name = name;

            public static CompressFormat Png { get; } = new CompressFormat("PNG");
            public static CompressFormat Jpeg { get; } = new CompressFormat("JPEG");
            public static CompressFormat Webp { get; } = new CompressFormat("WEBP");

            public override string ToString() => name;
        }
    }

    public static partial class BitmapFactory
    {
        /// <summary>Decodes what Android decodes (JPEG, PNG, GIF's first frame, BMP) through StbImageSharp; null where the
        /// data is not such an image, as on Android.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            // Only these four signatures pass, so WebP or HEIF data, which Android decodes, gives
            // null here.
            var head = new ReadOnlySpan<byte>(data, offset, Math.Min(length, 4));
            if (!(head.StartsWith(new byte[] { 0x89, 0x50, 0x4E, 0x47 }) || head.StartsWith(new byte[] { 0xFF, 0xD8 }) || head.StartsWith("GIF"u8) || head.StartsWith("BM"u8)))
            {
                return null;
            }
            try
            {
                var image = StbImageSharp.ImageResult.FromStream(new Clamped(data, offset, length), StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                return Bitmap.FromPixels(image.Width, image.Height, Argb(image.Data));
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>The data, kept at its end when a skip goes past it: StbImageSharp skips a truncated JPEG's segment by a
        /// seek past the end and then, never at the end, reads on forever.</summary>
        private sealed class Clamped(byte[] data, int index, int count) : MemoryStream(data, index, count)
        {
            public override long Seek(long offset, SeekOrigin origin) => Position = Math.Min(base.Seek(offset, origin), Length);
        }

        /// <summary>Stb's RGBA bytes as the bitmap's ARGB ints (not premultiplied).</summary>
        internal static int[] Argb(byte[] rgba)
        {
            var argb = new int[rgba.Length / 4];
            for (int i = 0; i < argb.Length; i++)
            {
                argb[i] = (rgba[(4 * i) + 3] << 24) | (rgba[4 * i] << 16) | (rgba[(4 * i) + 1] << 8) | rgba[(4 * i) + 2];
            }
            return argb;
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            using var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            return DecodeByteArray(buffer.GetBuffer(), 0, (int)buffer.Length);
        }

        public static Bitmap DecodeFile(string pathName) => File.Exists(pathName) ? DecodeByteArray(File.ReadAllBytes(pathName), 0, (int)new FileInfo(pathName).Length) : null;

        /// <summary>
        /// Only fd's path is used, read as a file. outPadding and opts are ignored, so options such
        /// as a sample size have no effect.
        /// </summary>
        public static Bitmap DecodeFileDescriptor(Java.IO.FileDescriptor fd, Rect outPadding, Options opts) => DecodeFile(fd?.Path);

        public static Task<Bitmap> DecodeFileAsync(string pathName) => Task.Run(() => DecodeFile(pathName));

        public static Task<Bitmap> DecodeStreamAsync(Stream stream) => Task.Run(() => DecodeStream(stream));

        /// <summary>The resource's image file (drawable or mipmap); null where it is not an image it can read.</summary>
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
        {
            if (res.IsOtherPackage)
            {
                Bitmap square = Bitmap.CreateBitmap(192, 192, Bitmap.Config.Argb8888); // another app's drawable: its configured colour
                square.EraseColor(Android.Graphics.Color.ParseColor(res.PackageValue(id, "drawable")).ToArgb());
                return square;
            }
            string name = StandIn.ResourceTable.NameOf(id), kind = StandIn.ResourceTable.KindOf(id);
            string path = kind is "drawable" or "mipmap" ? StandIn.ResourceTable.PathOf(kind, name) : null;
            // There is no density scaling: the file keeps its pixel size, where Android scales a
            // drawable from its density folder to the screen's density.
            return path != null ? DecodeFile(path) : null;
        }

        public partial class Options : Java.Lang.Object
        {
        }
    }

    /// <summary>PNG writing, 8-bit RGBA.</summary>
    internal static class Png
    {
        private static readonly byte[] Signature = [137, 80, 78, 71, 13, 10, 26, 10];

        public static void Write(Stream stream, int width, int height, int[] argb)
        {
            var raw = new MemoryStream();
            for (int y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    int c = argb[(y * width) + x];
                    raw.WriteByte((byte)(c >> 16));
                    raw.WriteByte((byte)(c >> 8));
                    raw.WriteByte((byte)c);
                    raw.WriteByte((byte)(c >> 24));
                }
            }
            var compressed = new MemoryStream();
            using (var z = new System.IO.Compression.ZLibStream(compressed, System.IO.Compression.CompressionLevel.Optimal, true))
            {
                raw.Position = 0;
                raw.CopyTo(z);
            }
            stream.Write(Signature);
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            Chunk(stream, "IHDR", header);
            Chunk(stream, "IDAT", compressed.ToArray());
            Chunk(stream, "IEND", []);
        }

        private static void BigEndian(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static void Chunk(Stream stream, string type, byte[] data)
        {
            var lengthBytes = new byte[4];
            BigEndian(lengthBytes, 0, data.Length);
            stream.Write(lengthBytes);
            byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
            stream.Write(typeBytes);
            stream.Write(data);
            uint crc = Crc(typeBytes, 0xFFFFFFFF);
            crc = Crc(data, crc) ^ 0xFFFFFFFF;
            var crcBytes = new byte[4];
            BigEndian(crcBytes, 0, (int)crc);
            stream.Write(crcBytes);
        }

        private static uint Crc(byte[] data, uint crc)
        {
            foreach (byte d in data)
            {
                crc ^= d;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            return crc;
        }
    }
}

namespace Android.Graphics
{
    public partial class Rect : Java.Lang.Object
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rect() { }

        public Rect(int left, int top, int right, int bottom) => Set(left, top, right, bottom);

        public int Width() => Right - Left;

        public int Height() => Bottom - Top;

        public void Set(int left, int top, int right, int bottom) => (Left, Top, Right, Bottom) = (left, top, right, bottom);

        public override bool Equals(object obj) => obj is Rect r && r.Left == Left && r.Top == Top && r.Right == Right && r.Bottom == Bottom;

        public override int GetHashCode() => HashCode.Combine(Left, Top, Right, Bottom);

        public override string ToString() => $"Rect({Left}, {Top} - {Right}, {Bottom})";
    }

    /// <summary>A 3x3 affine matrix, row-major as Android keeps it: [scaleX skewX transX; skewY scaleY transY; 0 0 1].</summary>
    public partial class Matrix : Java.Lang.Object
    {
        private float[] v = [1, 0, 0, 0, 1, 0, 0, 0, 1];

        public Matrix() { }

        public Matrix(Matrix src)
        {
            if (src != null)
            {
                v = (float[])src.v.Clone();
            }
        }

        public void Reset() => v = [1, 0, 0, 0, 1, 0, 0, 0, 1];

        public void SetScale(float sx, float sy) => v = [sx, 0, 0, 0, sy, 0, 0, 0, 1];

        public void SetRotate(float degrees)
        {
            double r = degrees * Math.PI / 180;
            float c = (float)Math.Round(Math.Cos(r), 6), s = (float)Math.Round(Math.Sin(r), 6);
            v = [c, -s, 0, s, c, 0, 0, 0, 1];
        }

        public bool PostScale(float sx, float sy) => Post(new Matrix { v = [sx, 0, 0, 0, sy, 0, 0, 0, 1] });

        public bool PostTranslate(float dx, float dy) => Post(new Matrix { v = [1, 0, dx, 0, 1, dy, 0, 0, 1] });

        public bool PostRotate(float degrees)
        {
            var rotation = new Matrix();
            rotation.SetRotate(degrees);
            return Post(rotation);
        }

        public bool PostRotate(float degrees, float px, float py)
        {
            PostTranslate(-px, -py);
            PostRotate(degrees);
            return PostTranslate(px, py);
        }

        public bool PreScale(float sx, float sy)
        {
            v = Multiply(v, [sx, 0, 0, 0, sy, 0, 0, 0, 1]);
            return true;
        }

        public bool PreRotate(float degrees)
        {
            var rotation = new Matrix();
            rotation.SetRotate(degrees);
            v = Multiply(v, rotation.v);
            return true;
        }

        public bool PreTranslate(float dx, float dy)
        {
            v = Multiply(v, [1, 0, dx, 0, 1, dy, 0, 0, 1]);
            return true;
        }

        public void MapPoints(float[] pts)
        {
            for (int i = 0; i + 1 < pts.Length; i += 2)
            {
                float x = pts[i], y = pts[i + 1];
                pts[i] = (v[0] * x) + (v[1] * y) + v[2];
                pts[i + 1] = (v[3] * x) + (v[4] * y) + v[5];
            }
        }

        internal Matrix Inverted()
        {
            float det = (v[0] * v[4]) - (v[1] * v[3]);
            if (det == 0)
            {
                return new Matrix { v = [0, 0, float.NaN, 0, 0, float.NaN, 0, 0, 1] };
            }
            float a = v[4] / det, b = -v[1] / det, d = -v[3] / det, e = v[0] / det;
            return new Matrix { v = [a, b, -((a * v[2]) + (b * v[5])), d, e, -((d * v[2]) + (e * v[5])), 0, 0, 1] };
        }

        private bool Post(Matrix other)
        {
            v = Multiply(other.v, v);
            return true;
        }

        private static float[] Multiply(float[] a, float[] b)
        {
            var r = new float[9];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    r[(i * 3) + j] = (a[i * 3] * b[j]) + (a[(i * 3) + 1] * b[3 + j]) + (a[(i * 3) + 2] * b[6 + j]);
                }
            }
            return r;
        }
    }

    /// <summary>Keeps its transform; over a bitmap, DrawColor fills the bitmap. Nothing else is drawn.</summary>
    public partial class Canvas : Java.Lang.Object
    {
        private readonly Stack<Matrix> saved = new Stack<Matrix>();

        public Canvas() { }

        public Canvas(Bitmap bitmap) => Bitmap = bitmap;

        /// <summary>A window's surface of the given size, which the draw pass hands to the views.</summary>
        internal Canvas(int width, int height) => (surfaceWidth, surfaceHeight) = (width, height);

        private readonly int surfaceWidth, surfaceHeight;

        public Bitmap Bitmap { get; private set; }

        public Matrix Matrix { get; private set; } = new Matrix();

        public int Width => Bitmap?.Width ?? surfaceWidth;

        public int Height => Bitmap?.Height ?? surfaceHeight;

        public void SetBitmap(Bitmap bitmap) => Bitmap = bitmap;

        public int Save()
        {
            saved.Push(new Matrix(Matrix));
            return saved.Count;
        }

        public void Restore()
        {
            if (saved.Count == 0)
            {
                throw new Java.Lang.IllegalStateException("Underflow in restore - more restores than saves");
            }
            Matrix = saved.Pop();
        }

        public void Translate(float dx, float dy) => Matrix.PreTranslate(dx, dy);

        public void Scale(float sx, float sy) => Matrix.PreScale(sx, sy);

        public void Rotate(float degrees) => Matrix.PreRotate(degrees);

        public void Rotate(float degrees, float px, float py)
        {
            Translate(px, py);
            Rotate(degrees);
            Translate(-px, -py);
        }

        /// <summary>
        /// Replaces every pixel, alpha included. Android draws the colour source-over, so a
        /// translucent colour lets the old pixels show through there but not here.
        /// </summary>
        public void DrawColor(Color color) => Bitmap?.EraseColor(color.ToArgb());

        /// <summary>
        /// Clear is the only mode honoured. Every other mode replaces the pixels like
        /// DrawColor(color), where Android blends by that mode, such as Multiply or DstOver.
        /// </summary>
        public void DrawColor(Color color, PorterDuff.Mode mode)
        {
            if (mode == PorterDuff.Mode.Clear)
            {
                Bitmap?.EraseColor(0);
            }
            else
            {
                DrawColor(color);
            }
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) { }

        public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint) { }

        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint) { }
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FilterBitmap = 2,
        Dither = 4,
        UnderlineText = 8,
        StrikeThruText = 16,
        FakeBoldText = 32,
    }

    public partial class Paint : Java.Lang.Object
    {
        public Paint() { }

        public Paint(PaintFlags flags) => Flags = flags;

        public PaintFlags Flags { get; set; }

        public bool AntiAlias
        {
            get => Flags.HasFlag(PaintFlags.AntiAlias);
            set => Flags = value ? Flags | PaintFlags.AntiAlias : Flags & ~PaintFlags.AntiAlias;
        }

        public Xfermode Xfermode { get; private set; }

        public Xfermode SetXfermode(Xfermode xfermode) => Xfermode = xfermode;
    }

    public partial class PorterDuff : Java.Lang.Object
    {
        public sealed partial class Mode : Java.Lang.Object
        {
            private readonly string name;

            private Mode(string name) => this.name = name;

            public static Mode Clear { get; } = new Mode("CLEAR");
            public static Mode Src { get; } = new Mode("SRC");
            public static Mode Dst { get; } = new Mode("DST");
            public static Mode SrcOver { get; } = new Mode("SRC_OVER");
            public static Mode DstOver { get; } = new Mode("DST_OVER");
            public static Mode SrcIn { get; } = new Mode("SRC_IN");
            public static Mode DstIn { get; } = new Mode("DST_IN");
            public static Mode SrcOut { get; } = new Mode("SRC_OUT");
            public static Mode DstOut { get; } = new Mode("DST_OUT");
            public static Mode SrcAtop { get; } = new Mode("SRC_ATOP");
            public static Mode DstAtop { get; } = new Mode("DST_ATOP");
            public static Mode Xor { get; } = new Mode("XOR");
            public static Mode Multiply { get; } = new Mode("MULTIPLY");
            public static Mode Screen { get; } = new Mode("SCREEN");

            public override string ToString() => name;
        }
    }

    public partial class Xfermode : Java.Lang.Object
    {
    }

    public partial class PorterDuffXfermode : Xfermode
    {
        public PorterDuffXfermode(PorterDuff.Mode mode) => Mode = mode;

        public PorterDuff.Mode Mode { get; }
    }

    public partial class ColorFilter : Java.Lang.Object
    {
    }

    public partial class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; }

        public PorterDuff.Mode Mode { get; }
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    /// <summary>A font: its family name or the font file it comes from, and its style.</summary>
    public sealed partial class Typeface : Java.Lang.Object
    {
        private Typeface(string familyName, string file, TypefaceStyle style)
        {
            FamilyName = familyName;
            File = file;
            Style = style;
        }

        public string FamilyName { get; }

        /// <summary>The font file (asset, resource or path), null for a system family.</summary>
        public string File { get; }

        public TypefaceStyle Style { get; }

        public static Typeface Default { get; } = new Typeface("sans-serif", null, TypefaceStyle.Normal);

        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface((family ?? Default).FamilyName, family?.File, style);

        internal static Typeface FromFile(string file) => new Typeface(System.IO.Path.GetFileNameWithoutExtension(file), file, TypefaceStyle.Normal);

        public override string ToString() => File ?? FamilyName;
    }
}

namespace Java.IO
{
    /// <summary>An open file of the device, as a content provider hands it out (by its path here).</summary>
    public sealed partial class FileDescriptor : Java.Lang.Object
    {
        internal FileDescriptor(string path) => Path = path;

        internal string Path { get; }
    }
}
