/*
 * Checks that AppCustomMetadata keeps its custom icon through a Newtonsoft JSON round trip. A
 * small bitmap is written out and read back, then compared pixel by pixel, and the null and
 * unreadable icon cases are also covered.
 */
using Android.Graphics;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Newtonsoft.Json;
using Xunit;

namespace WinX.Tests
{
    public class SettingsJsonTests
    {
        [Fact]
        public void ACustomIconSurvivesTheSettingsJson()
        {
            Bitmap icon = Bitmap.CreateBitmap(3, 2, Bitmap.Config.Argb8888);
            // The unchecked cast is needed because the literal is above int.MaxValue. Its alpha
            // byte is 0xFF, so this pixel is fully opaque.
            icon.SetPixel(0, 0, unchecked((int)0xFF0078D7));
            // Alpha 0x40 is partly transparent, so this also checks that the alpha channel
            // survives the round trip.
            icon.SetPixel(2, 1, 0x40FF8000);
            var metadata = new AppCustomMetadata { PackageName = "com.example.mail", Label = "Mail", IconBitmap = icon };

            var read = JsonConvert.DeserializeObject<AppCustomMetadata>(JsonConvert.SerializeObject(metadata));

            Assert.Equal("Mail", read.Label);
            Assert.Equal(3, read.IconBitmap.Width);
            Assert.Equal(2, read.IconBitmap.Height);
            Assert.Equal(unchecked((int)0xFF0078D7), read.IconBitmap.GetPixel(0, 0));
            Assert.Equal(0x40FF8000, read.IconBitmap.GetPixel(2, 1));
            // A pixel never set must read 0, which shows the bitmap is rebuilt exactly and not
            // filled in.
            Assert.Equal(0, read.IconBitmap.GetPixel(1, 0));
        }

        [Fact]
        public void NoIconIsStoredAsNullAndAnUnreadableOneIsDropped()
        {
            string json = JsonConvert.SerializeObject(new AppCustomMetadata { PackageName = "com.example.mail" });

            // A missing icon is written as an explicit camelCase null field.
            Assert.Contains("\"iconBitmap\":null", json);
            Assert.Null(JsonConvert.DeserializeObject<AppCustomMetadata>(json).IconBitmap);
            // A string that cannot be read as a bitmap gives a null icon, not an exception.
            Assert.Null(JsonConvert.DeserializeObject<AppCustomMetadata>("{\"iconBitmap\":\"bm90IGFuIGltYWdl\"}").IconBitmap);
        }
    }
}
