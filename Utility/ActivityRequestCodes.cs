/*
 * Request codes passed when starting activities for a result, spaced by 100. PickImage is an alias
 * of PICK_IMAGE_FOR_ICON, both 1100, so a result carrying 1100 cannot tell which name started it.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public static class ActivityRequestCodes
    {
        public const int ADD_DEVICE_ADMIN = 500;
        public const int PICK_APPWIDGET = 600;
        public const int PICK_SHORTCUT = 700;
        public const int CREATE_SHORTCUT = 800;
        public const int CONFIGURE_APPWIDGET = 900;
        public const int PICK_IMAGE_FOR_WALLPAPER = 1000;
        public const int PICK_IMAGE_FOR_ICON = 1100;
        public const int PickImage = PICK_IMAGE_FOR_ICON;
        public const int PICK_IMAGE_FOR_CHANGE_ICON_SETTING = 1200;
        public const int REQUEST_BIND_APPWIDGET = 1300;
        public const int CONFIRM_DEVICE_CREDENTIALS = 1400;
    }
}
