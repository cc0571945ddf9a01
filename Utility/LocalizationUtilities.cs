namespace Com.TalmeRex.Launcher.WinX.Utility
{
    /// <summary>
    /// A const copies the resource id into its callers at compile time.
    /// </summary>
    public static class LocalizationUtilities
    {
        // Shown when the resize dialog could not be opened.
        public const int BetterLuck = Resource.String.resizeDialog_error;
    }
}
