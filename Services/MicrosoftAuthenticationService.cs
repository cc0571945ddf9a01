/*
 * Holds the activity passed to its constructor and has no other state or behavior.
 */
namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class MicrosoftAuthenticationService
    {
        MainActivityBase mainActivity;
        public MicrosoftAuthenticationService(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
        }
    }
}
