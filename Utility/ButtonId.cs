namespace Com.TalmeRex.Launcher.WinX.Utility
{
    // Page ids of the Personalize window. Callers open a page by passing its id as the window input:
    // 5 (start panel: user info), 9 (windows), 12 (time), 15 (premium), 19 (file explorer).
    public static class ButtonId
    {
        public const int SETTINGS_HAMBURGER = 0;
        public const int SETTINGS_THEMES = 1;
        public const int SETTINGS_BACKGROUND = 2;
        public const int SETTINGS_DESKTOP = 3;
        public const int SETTINGS_ICONS = 4;
        public const int SETTINGS_START_PANEL = 5;
        public const int SETTINGS_TASKBAR = 6;
        public const int SETTINGS_SEARCH = 7;
        public const int SETTINGS_APPS = 8;
        public const int SETTINGS_WINDOWS = 9;
        public const int SETTINGS_FOLD_DEVICE = 10;
        public const int SETTINGS_NOTIFICATIONS = 11;
        public const int SETTINGS_TIME = 12;
        public const int SETTINGS_GESTURES = 13;
        public const int SETTINGS_KEYBOARD = 14;
        public const int SETTINGS_PREMIUM = 15;
        public const int SETTINGS_ULTIMATE = 16;
        public const int SETTINGS_LAUNCHER = 17;
        /// <summary>
        /// There is no id 18; 19 is used as a literal by callers, so it must keep this exact value.
        /// </summary>
        public const int SETTINGS_FILE_EXPLORER = 19;
    }
}
