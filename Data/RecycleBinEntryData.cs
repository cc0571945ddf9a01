/*
 * JSON model for one recycle bin record: a UTC timestamp, an original location string and a label,
 * each mapped by a Newtonsoft.Json attribute.
 */
using System;
using Newtonsoft.Json;

namespace Com.TalmeRex.Launcher.WinX.Data
{
    public class RecycleBinEntryData
    {
        [JsonProperty("recycledDateTimeUtc")]
        public DateTime RecycledDateTimeUtc { get; set; }
        [JsonProperty("originalLocation")]
        public string OriginalLocation { get; set; }
        [JsonProperty("recycleBinLabel")]
        public string RecycleBinLabel { get; set; }
    }
}
