// Stand-in for Android.Hardware.Camera2 of Mono.Android: the camera service's torch. The device has one
// camera ("0") where its features hold "android.hardware.camera"; the torch's state is StandIn.Device.TorchOn.
using Android.Content;
using StandIn;

namespace Android.Hardware.Camera2
{
    public partial class CameraManager : Java.Lang.Object
    {
        internal CameraManager() { }

        public string[] GetCameraIdList() => Device.Config.Features.Contains("android.hardware.camera") ? new[] { "0" } : new string[0];

        public void SetTorchMode(string cameraId, bool enabled)
        {
            if (!GetCameraIdList().Contains(cameraId))
            {
                throw new Java.Lang.IllegalArgumentException("No camera " + cameraId);
            }
            Device.TorchOn = enabled;
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register() => Device.Services[Context.CameraService] = _ => new CameraManager();
    }
}

namespace StandIn
{
    public static partial class Device
    {
        /// <summary>Whether the camera's torch (flashlight) is on.</summary>
        public static bool TorchOn { get; set; }
    }
}
