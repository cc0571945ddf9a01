// The stand-in device's state, shared by every part of the Android stand-in: its configuration
// (screen, installed apps, contacts, networks, battery, volumes...) and its data folder. Each part
// of the stand-in adds the sections it answers from, in a partial of DeviceConfig in its own file.
using System.Text.Json;

namespace StandIn
{
    public sealed partial class DeviceConfig
    {
        public int ScreenWidth { get; set; } = 1080;

        public int ScreenHeight { get; set; } = 2340;

        public float Density { get; set; } = 2.75f;

        public static DeviceConfig Load(string path) => JsonSerializer.Deserialize<DeviceConfig>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
    }

    public static partial class Device
    {
        public static DeviceConfig Config { get; private set; } = new DeviceConfig();

        /// <summary>The device's storage: app data, external storage and its public folders live below it.</summary>
        public static string DataDir { get; private set; } = Path.Combine(Path.GetTempPath(), "winx-device");

        public static void Boot(DeviceConfig config, string dataDir)
        {
            Config = config ?? new DeviceConfig();
            DataDir = dataDir ?? Directory.CreateTempSubdirectory("winx-device").FullName;
            Directory.CreateDirectory(DataDir);
        }
    }
}
