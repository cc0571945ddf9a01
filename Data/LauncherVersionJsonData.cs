/*
 * JSON model that maps "version" to an integer and "immediateUpdate" to a list of integers through
 * Newtonsoft.Json attributes.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data
{
    public class LauncherVersionJsonData
    {
        [JsonProperty("version")]
        public int Version { get; set; }

        [JsonProperty("immediateUpdate")]
        public List<int> ImmediateUpdateVersionList { get; set; }
    }
}
