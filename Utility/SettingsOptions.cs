namespace Com.TalmeRex.Launcher.WinX.Utility
{
    // Personalize window input: the page id (ButtonId).
    public enum SettingsOptions
    {
        /// <summary>
        /// The value is ButtonId.SETTINGS_LAUNCHER, so it changes whenever that id does.
        /// </summary>
        LockScreenSettings = ButtonId.SETTINGS_LAUNCHER
    }
}
