namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum ContactsDisplayFlag
    {
        All,
        Favorite
    }
}
