/*
 * Deserialization target that turns the JSON "Images" array into a list of BingArchiveUrlData
 * entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data
{
    public class BingArchiveUrlDataList
    {
        [JsonProperty("Images")]
        public List<BingArchiveUrlData> Images { get; set; }
    }
}
