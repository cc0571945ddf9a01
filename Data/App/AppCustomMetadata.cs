/*
 * Holds one app's user overrides: a custom label, the icon pack the icon comes from, and that icon
 * as a bitmap serialized through BitmapJsonConverter.
 */
using Android.Content.PM;
using Android.Graphics;
using Com.TalmeRex.Launcher.WinX.Utility;
using Newtonsoft.Json;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class AppCustomMetadata
    {
        [JsonProperty("packageName")]
        public string PackageName { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("iconPackPackageName")]
        public string IconPackPackageName { get; set; }

        /// <summary>
        /// Not written to JSON, so it must be set again after loading.
        /// </summary>
        [JsonIgnore]
        public LauncherActivityInfo LauncherActivityInfo { get; set; }

        [JsonProperty("iconBitmap")]
        [JsonConverter(typeof(BitmapJsonConverter))]
        public Bitmap IconBitmap { get; set; }
    }
}
