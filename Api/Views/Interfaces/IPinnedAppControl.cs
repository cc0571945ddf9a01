/*
 * Interface that adds no members of its own to those inherited from IAppUniqueInfo.
 */
using Com.TalmeRex.Launcher.WinX.Data.App;

namespace Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces
{
    public interface IPinnedAppControl : IAppUniqueInfo
    {
    }
}
