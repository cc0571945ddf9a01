/*
 * Checks that the device fixture booted MainActivity. It then goes home and searches the view dump
 * for the desktop, taskbar, start button and clock views. Last, every configured app that has an
 * activity must appear among the launcher's installed apps.
 */
using Com.TalmeRex.Launcher.WinX;
using StandIn;
using Xunit;

namespace WinX.Tests
{
    /// <summary>
    /// xUnit shares one fixture across this collection and keeps its classes from running in
    /// parallel.
    /// </summary>
    [Collection("device")]
    public class StartTests
    {
        private readonly DeviceFixture device;

        public StartTests(DeviceFixture device) => this.device = device;

        [Fact]
        public void MainActivityShowsTheDesktopAndTheTaskbarWithTheDevicesApps()
        {
            Assert.Contains("started Com.TalmeRex.Launcher.WinX.MainActivity", device.BootAnswer);
            device.Home();

            string dump = device.Host.Dump();
            Assert.Contains("DesktopView #desktopView", dump);
            Assert.Contains("WindowsTaskBarLayoutHorizontal #windows_taskbar_horizontal", dump);
            Assert.Contains("#windowsFontIconButton", dump);
            Assert.Contains("#DateTimeArea", dump);
            // The app list is fetched through device.Host.OnUi, and only package names are kept
            // for comparison.
            var installed = device.Host.OnUi(() => device.Main.AppService.GetAllInstalledApps().Select(a => a.PackageName).ToList());
            // Config entries with no activity are skipped.
            foreach (var app in Device.Config.Apps.Where(a => a.Activity != null))
            {
                Assert.Contains(app.Package, installed);
            }
        }
    }
}
