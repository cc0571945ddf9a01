/*
 * App placed on a desktop grid: its top-left cell (saved as "x" and "y"), its span in cells, its
 * desktop id and a parent id, all persisted under short JSON names.
 */
using Newtonsoft.Json;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class DesktopApp : App
    {
        [JsonProperty("x")]
        public int GridX { get; set; }


        [JsonProperty("y")]
        public int GridY { get; set; }


        [JsonProperty("spanX")]
        public int SpanX { get; set; }


        [JsonProperty("spanY")]
        public int SpanY { get; set; }


        [JsonProperty("desktopId")]
        public int DesktopId { get; set; }


        [JsonProperty("parentId")]
        public string ParentId { get; set; }
    }
}
