/*
 * Desktop entry for a file explorer item, adding a size, modified time and file id that are kept
 * only at runtime and never written to JSON.
 */
using Com.TalmeRex.Launcher.WinX.Utility;
using Newtonsoft.Json;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class FileExplorerApp : DesktopApp
    {
        [JsonIgnore]
        public long SizeInBytes { get; set; }

        [JsonIgnore]
        public long ModifiedDate { get; set; }

        [JsonIgnore]
        public long FileId { get; set; }

        /// <summary>
        /// Computed from Name through BaseUtilities.GetStorageMediaType on every read, so it
        /// follows any change to Name.
        /// </summary>
        [JsonIgnore]
        public StorageMediaType StorageMediaType
        {
            get
            {
                return BaseUtilities.GetStorageMediaType(Name);
            }
        }
    }
}
