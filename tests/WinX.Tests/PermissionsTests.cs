/*
 * Checks the launcher's PermissionsManager against what the shared device fixture grants and
 * installs. It checks which permission and feature queries answer true or false, and that an
 * intent counts as callable only when some app on the device answers it. Every call runs on the UI
 * thread through OnUi.
 */
using Android.Content;
using Xunit;

namespace WinX.Tests
{
    [Collection("device")]
    public class PermissionsTests
    {
        private readonly DeviceFixture device;

        public PermissionsTests(DeviceFixture device) => this.device = device;

        [Fact]
        public void PermissionsAreAnsweredByTheDeviceAndAMissingOneIsAskedFor()
        {
            var permissions = device.Host.OnUi(() => device.Main.PermissionsManager);

            Assert.True(device.Host.OnUi(() => permissions.CheckLocationPermission(1)));
            Assert.False(device.Host.OnUi(() => permissions.CheckContactsWritePermission()));
            Assert.False(device.Host.OnUi(() => permissions.CheckWriteCalendarPermission(2)));
            Assert.True(device.Host.OnUi(() => permissions.IsTelephonyFeatureAvailable()));
            Assert.False(device.Host.OnUi(() => permissions.IsBluetoothFeatureAvailable()));
        }

        [Fact]
        public void OnlyIntentsThatAnAppOfTheDeviceAnswersAreCallable()
        {
            var permissions = device.Host.OnUi(() => device.Main.PermissionsManager);

            Assert.True(device.Host.OnUi(() => permissions.DoesChangeLauncherIntentExistOnDevice()));
            Assert.True(device.Host.OnUi(() => permissions.DoesShowAlarmsIntentExistOnDevice()));
            Assert.True(device.Host.OnUi(() => permissions.DoesPickWidgetIntentExistOnDevice()));
            // No app on the device answers a voice-command intent, so it must not be callable.
            Assert.False(device.Host.OnUi(() => permissions.IsIntentCallableForDevice(new Intent("android.intent.action.VOICE_COMMAND"))));
        }
    }
}
