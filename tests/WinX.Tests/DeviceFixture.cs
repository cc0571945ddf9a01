using Com.TalmeRex.Launcher.WinX;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinX.Tests
{
    /// <summary>One stand-in device per test run (it has one UI thread), booted with device.json and running MainActivity.</summary>
    public sealed class DeviceFixture
    {
        public DeviceFixture()
        {
            Host = new DeviceHost();
            BootAnswer = Host.Boot(Path.Combine(AppContext.BaseDirectory, "device.json"), Directory.CreateTempSubdirectory("winx-test-device").FullName);
            // Polls every 100 ms for at most 5000 ms while the wallpaper still ends in
            // "#00000000". If the task takes longer, FirstStartWallpaper keeps that value.
            for (int waited = 0; (FirstStartWallpaper = Wallpaper()).EndsWith("#00000000") && waited < 5000; waited += 100)
            {
                Thread.Sleep(100); // the first start sets its wallpaper on a background task
            }
        }

        /// <summary>The dump's last line: the wallpaper behind the launcher.</summary>
        public string Wallpaper() => Host.Dump().Split('\n').Last(l => l.StartsWith("wallpaper ")).Trim();

        public DeviceHost Host { get; }

        public string BootAnswer { get; }

        /// <summary>The dump's wallpaper line as the launcher's first start (the boot, on a new data folder) left it.</summary>
        public string FirstStartWallpaper { get; }

        /// <summary>
        /// Cast on the UI thread through OnUi, the same way every test reads app objects.
        /// </summary>
        public MainActivity Main => Host.OnUi(() => (MainActivity)MainActivityBase.MainActivityInstance);

        /// <summary>After an answer in which the launcher started another app: the user comes back to the launcher with the back key.</summary>
        public string BackFromOtherApp(string answer)
        {
            // Presses back only when another app is in front, so a launcher panel is never closed
            // by mistake.
            if (Host.OnUi(() => Device.OtherAppInFront != null))
            {
                Host.Execute("key back");
            }
            return answer;
        }

        /// <summary>Back to the desktop with no panel, window or dialog open.</summary>
        public void Home()
        {
            Host.Execute("key home");
            // Relies on each back key closing one dialog; the loop ends only when the dialog count
            // reaches zero.
            while (Host.OnUi(() => Device.OpenDialogs.Count) > 0)
            {
                Host.Execute("key back");
            }
        }
    }

    /// <summary>
    /// Every class marked [Collection("device")] shares this one fixture, and the assembly
    /// attribute runs them one at a time.
    /// </summary>
    [CollectionDefinition("device")]
    public sealed class DeviceCollection : ICollectionFixture<DeviceFixture>
    {
    }
}
