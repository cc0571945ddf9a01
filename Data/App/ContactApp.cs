/*
 * App subtype for contacts. Its contact id, lookup key, favorite flag and URI string are all
 * excluded from JSON, so only the base App fields persist.
 */
using Newtonsoft.Json;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class ContactApp : App
    {
        [JsonIgnore]
        public long contactId { get; set; }

        [JsonIgnore]
        public string contactLookup { get; set; }

        [JsonIgnore]
        public bool IsFavorite { get; set; }

        [JsonIgnore]
        public string UriString { get; set; }
    }
}
