/*
 * Contact filter; AllContacts and FavoriteContacts are aliases of All (0) and Favorite (1).
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum ContactsDisplayFlag
    {
        All,
        Favorite,
        AllContacts = All,
        FavoriteContacts = Favorite
    }
}
