/*
 * Empty interface; it declares no members for implementers to supply.
 */
namespace Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces
{
    public interface IFolderedAppControl
    {
    }
}
