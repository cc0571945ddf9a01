// Stand-in for Android.Graphics of Mono.Android: colours with real ARGB arithmetic, points and
// bitmaps with a real pixel array. Nothing is drawn on a screen.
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

        public int GetPixel(int x, int y) => pixels[(y * Width) + x];

        public void SetPixel(int x, int y, int color) => pixels[(y * Width) + x] = color;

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
        /// <summary>Decodes a PNG; null where the data is not an image, as on Android.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            try
            {
                int[] argb = Png.Read(new MemoryStream(data, offset, length), out int width, out int height);
                return argb == null ? null : Bitmap.FromPixels(width, height, argb);
            }
            catch (System.Exception ex) when (ex is InvalidDataException or EndOfStreamException or IndexOutOfRangeException)
            {
                return null;
            }
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            using var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            return DecodeByteArray(buffer.GetBuffer(), 0, (int)buffer.Length);
        }

        public static Bitmap DecodeFile(string pathName) => File.Exists(pathName) ? DecodeByteArray(File.ReadAllBytes(pathName), 0, (int)new FileInfo(pathName).Length) : null;
    }

    /// <summary>PNG reading and writing, 8-bit RGB and RGBA, every filter type.</summary>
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

        public static int[] Read(Stream stream, out int width, out int height)
        {
            width = height = 0;
            var reader = new BinaryReader(stream);
            if (!reader.ReadBytes(8).AsSpan().SequenceEqual(Signature))
            {
                return null;
            }
            int colorType = 0;
            var idat = new MemoryStream();
            while (true)
            {
                byte[] lengthBytes = reader.ReadBytes(4);
                int length = (lengthBytes[0] << 24) | (lengthBytes[1] << 16) | (lengthBytes[2] << 8) | lengthBytes[3];
                string type = System.Text.Encoding.ASCII.GetString(reader.ReadBytes(4));
                byte[] data = reader.ReadBytes(length);
                reader.ReadBytes(4);
                if (type == "IHDR")
                {
                    width = (data[0] << 24) | (data[1] << 16) | (data[2] << 8) | data[3];
                    height = (data[4] << 24) | (data[5] << 16) | (data[6] << 8) | data[7];
                    colorType = data[9];
                    if (data[8] != 8 || (colorType != 2 && colorType != 6) || data[12] != 0)
                    {
                        return null;
                    }
                }
                else if (type == "IDAT")
                {
                    idat.Write(data);
                }
                else if (type == "IEND")
                {
                    break;
                }
            }
            int bpp = colorType == 6 ? 4 : 3;
            int stride = width * bpp;
            idat.Position = 0;
            using var z = new System.IO.Compression.ZLibStream(idat, System.IO.Compression.CompressionMode.Decompress);
            var inflated = new MemoryStream();
            z.CopyTo(inflated);
            byte[] raw = inflated.ToArray();
            var prev = new byte[stride];
            var line = new byte[stride];
            var result = new int[width * height];
            for (int y = 0; y < height; y++)
            {
                int start = y * (stride + 1);
                byte filter = raw[start];
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= bpp ? line[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
                    int predictor = filter switch
                    {
                        0 => 0,
                        1 => a,
                        2 => b,
                        3 => (a + b) / 2,
                        4 => Paeth(a, b, c),
                        _ => throw new InvalidDataException("PNG filter"),
                    };
                    line[i] = (byte)(raw[start + 1 + i] + predictor);
                }
                for (int x = 0; x < width; x++)
                {
                    int o = x * bpp;
                    int alpha = bpp == 4 ? line[o + 3] : 255;
                    result[(y * width) + x] = (alpha << 24) | (line[o] << 16) | (line[o + 1] << 8) | line[o + 2];
                }
                (prev, line) = (line, prev);
            }
            return result;
        }

        private static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = System.Math.Abs(p - a), pb = System.Math.Abs(p - b), pc = System.Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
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

namespace Android.Graphics.Drawables
{
    public partial class Drawable : Java.Lang.Object
    {
    }
}
