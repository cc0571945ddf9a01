/*
 * Serializable description of one launcher entry, written with Newtonsoft.Json: its identity
 * (package and name), display label, type, sort rank and security flag, plus an icon given either
 * as a resource id or as a bitmap converted by BitmapJsonConverter.
 */
using Android.Content.PM;
using Android.Graphics;
using Com.TalmeRex.Launcher.WinX.Utility;
using Newtonsoft.Json;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class App : IAppUniqueInfo
    {
        [JsonProperty("sortRank")]
        public int SortRank { get; set; }

        [JsonProperty("packageName")]
        public string PackageName { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("type")]
        public AppType AppType { get; set; }

        [JsonProperty("IsSecure")]
        public bool IsSecure { get; set; }

        private Bitmap shortcutBitmap;
        [JsonProperty("bitmap")]
        [JsonConverter(typeof(BitmapJsonConverter))]
        public Bitmap ShortcutBitmap { get => shortcutBitmap; set => shortcutBitmap = value; }

        [JsonProperty("iconResource")]
        public int IconResource { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Not serialized, so after a JSON round trip this stays null and HasDynamicIcon stays
        /// false until they are set again.
        /// </summary>
        [JsonIgnore]
        public LauncherActivityInfo LauncherActivityInfo { get; set; }

        [JsonIgnore]
        public bool HasDynamicIcon { get; set; }
    }
}
