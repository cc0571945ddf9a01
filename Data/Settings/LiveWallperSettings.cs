/*
 * Holds the serialized live wallpaper choice: file path and name, its media type, and whether its
 * aspect ratio is kept.
 */
using Com.TalmeRex.Launcher.WinX.Utility;
using Newtonsoft.Json;

namespace Com.TalmeRex.Launcher.WinX.Data.Settings
{
    public class LiveWallperSettings
    {
        [JsonProperty("filePath")]
        public string FilePath { get; set; }

        [JsonProperty("fileName")]
        public string FileName { get; set; }

        [JsonProperty("mediaType")]
        public StorageMediaType MediaType { get; set; }

        [JsonProperty("keepAspect")]
        public bool KeepAspect { get; set; }
    }
}
