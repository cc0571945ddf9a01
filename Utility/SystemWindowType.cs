namespace Com.TalmeRex.Launcher.WinX.Utility
{
    // Personalize window input: the page id (ButtonId).
    public enum SystemWindowType
    {
        /// <summary>
        /// The value is ButtonId.SETTINGS_THEMES, so it follows that page id.
        /// </summary>
        PersonalizationActivity = ButtonId.SETTINGS_THEMES
    }
}
