/*
 * Activity request codes; AppIconChangeFromCustomImage reuses the value of
 * ActivityRequestCodes.PickImage.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum RequestCode
    {
        AccessPriorityModeSettings = 1500,
        AppIconChangeFromCustomImage = ActivityRequestCodes.PickImage
    }
}
