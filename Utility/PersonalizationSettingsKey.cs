namespace Com.TalmeRex.Launcher.WinX.Utility
{
    // Personalize window input: the page id (ButtonId).
    public enum PersonalizationSettingsKey
    {
        /// <summary>
        /// The value is the ButtonId page id itself, so it follows ButtonId.
        /// </summary>
        SearchView = ButtonId.SETTINGS_SEARCH
    }
}
