/*
 * Lets Newtonsoft.Json keep Android bitmaps as text. Writing compresses the bitmap to PNG and
 * writes the bytes as one Base64 string. Reading decodes that string back into a new bitmap.
 */
using Android.Graphics;
using Newtonsoft.Json;
using System;
using System.IO;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    /// <summary>
    /// Stores a <see cref="Bitmap"/> in the settings JSON as a Base64 PNG string.
    /// </summary>
    public class BitmapJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(Bitmap);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A null value, any non-bitmap value and a recycled bitmap, whose pixels can no longer
            // be read, are all written as JSON null.
            if (value is not Bitmap bitmap || bitmap.IsRecycled)
            {
                writer.WriteNull();
                return;
            }

            using var stream = new MemoryStream();
            // PNG is lossless, so the quality argument of 100 has no effect.
            bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
            writer.WriteValue(Convert.ToBase64String(stream.ToArray()));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A null token, as written above, reads back as null instead of reaching the Base64
            // decoding.
            if (reader.TokenType != JsonToken.String)
            {
                return null;
            }

            byte[] bytes = Convert.FromBase64String((string)reader.Value);
            return BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
        }
    }
}
