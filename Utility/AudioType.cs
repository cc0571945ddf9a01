/*
 * Audio streams the launcher tells apart: ringer, voice call, media, notification and system.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum AudioType
    {
        Ringer,
        VoiceCall,
        Media,
        Notification,
        System
    }
}
