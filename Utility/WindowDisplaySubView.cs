namespace Com.TalmeRex.Launcher.WinX.Utility
{
    // Personalize window input: the page id (ButtonId).
    public enum WindowDisplaySubView
    {
        /// <summary>
        /// Values come from ButtonId, so each member casts straight to its page id.
        /// </summary>
        PersonalizeMenuView = ButtonId.SETTINGS_APPS,
        IconPackSettingsMenuView = ButtonId.SETTINGS_ICONS
    }
}
