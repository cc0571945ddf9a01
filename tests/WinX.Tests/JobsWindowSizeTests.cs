/*
 * Opens the Personalize window from the Start panel and checks where it sits on the desktop. The
 * window's box, read on the UI thread, must lie inside the desktop's width and DesktopHeight. The
 * title bar's revert button must stretch it to exactly (0, 0, width, height), and a second press
 * must bring back the first box unchanged.
 */
using Android.Views;
using Com.TalmeRex.Launcher.WinX;
using Com.TalmeRex.Launcher.WinX.Views;
using Xunit;

namespace WinX.Tests
{
    /// <summary>Job 12: a window opened from the app takes its place on the desktop.</summary>
    [Collection("device")]
    public class JobsWindowSizeTests
    {
        private readonly DeviceFixture device;

        public JobsWindowSizeTests(DeviceFixture device) => this.device = device;

        [Fact]
        public void AWindowOpensCentredInsideTheDesktopAndMaximizedFillsIt()
        {
            device.Home();
            device.Host.Tap("windowsFontIconButton");
            device.Host.Tap("personalize_start_panel_button");
            var desktop = device.Host.OnUi(() => device.Main.FindViewById<DesktopView>(Resource.Id.desktopView));
            // Single: exactly one window may be a direct child of the desktop, so earlier tests
            // must have closed theirs.
            var window = device.Host.OnUi(() => Enumerable.Range(0, desktop.ChildCount).Select(desktop.GetChildAt).OfType<WindowsViewLayout>().Single());
            (int X, int Y, int W, int H) Box() => device.Host.OnUi(() => ((int)window.GetX(), (int)window.GetY(), ((View)window).Width, ((View)window).Height));
            int width = device.Host.OnUi(() => desktop.Width), height = device.Host.OnUi(() => device.Main.WindowsManagerBase.DesktopHeight);

            var box = Box();
            Assert.True(box.W > 0 && box.H > 0 && box.X >= 0 && box.Y >= 0 && box.X + box.W <= width && box.Y + box.H <= height, box.ToString());
            device.Host.Tap("WindowTitleRevert");
            Assert.Equal((0, 0, width, height), Box());
            device.Host.Tap("WindowTitleRevert");
            Assert.Equal(box, Box());
            device.Host.Tap("WindowTitleClose");
        }
    }
}
