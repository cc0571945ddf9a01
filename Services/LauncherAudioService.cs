/*
 * Wraps the Android audio and vibrator system services for the launcher: reading and setting
 * stream volumes, switching the ringer mode, and telling listeners when it changed. The RingerMode
 * setter ties the parts together. Leaving Normal mode saves the notification, system and ringer
 * volumes into the activity's LauncherSettings, and returning to Normal writes them back through
 * SetStreamVolume. Every volume call maps its AudioType to an Android stream through GetStream.
 * RingerChanged is raised only by OnRingerSettingChanged, which MakeDeviceSilentAsync calls after
 * its retries.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Utility;
using Stream = Android.Media.Stream;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class LauncherAudioService : IDisposable
    {
        MainActivityBase mainActivity;
        private readonly AudioManager audioMgr;
        private readonly Vibrator vibratorService;
        /// <summary>
        /// Raised with empty EventArgs. The RingerMode setter does not raise it, so code that
        /// changes the mode directly must call OnRingerSettingChanged itself.
        /// </summary>
        public event EventHandler RingerChanged;

        public LauncherAudioService(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
            this.audioMgr = (AudioManager) this.mainActivity.GetSystemService(Context.AudioService);
            this.vibratorService = (Vibrator) this.mainActivity.GetSystemService(Context.VibratorService);
        }

        public void OnRingerSettingChanged()
        {
            RingerChanged?.Invoke(this, new EventArgs());
        }

        public bool IsVibrationSupported => this.vibratorService.HasVibrator;

        public List<AudioType> GetAudioTypes()
        {
            bool isTelephonyFeatureAvailable = this.mainActivity.PermissionsManager.IsTelephonyFeatureAvailable();
            Array audioTypeValues = Enum.GetValues(typeof(AudioType));
            var audioTypes = new List<AudioType>();

            foreach (AudioType audioType in audioTypeValues)
            {
                // Without the telephony feature the Media and VoiceCall entries are left out. With
                // it, every AudioType value is returned in the order Enum.GetValues yields.
                if (isTelephonyFeatureAvailable || (audioType != AudioType.Media && audioType != AudioType.VoiceCall))
                {
                    audioTypes.Add(audioType);
                }
            }

            return audioTypes;
        }

        public RingerMode RingerMode
        {
            get { return this.audioMgr.RingerMode; }
            set
            {
                try
                {
                    // Volumes are saved only on a change away from Normal. They are read before
                    // the new mode is applied, so they are the values in effect under Normal. A
                    // change between Silent and Vibrate does not overwrite the saved values.
                    if (this.audioMgr.RingerMode == RingerMode.Normal &&
                        value != RingerMode.Normal)
                    {
                        SaveCurrentVolumes();
                    }

                    this.audioMgr.RingerMode = value;

                    // Any switch to Normal restores the saved values, even when the mode was
                    // already Normal.
                    if (value == RingerMode.Normal)
                    {
                        RestoreVolumes();
                    }
                }
                catch (Exception except)
                {

                    // A failure is reported with the requested mode in the message and is not
                    // rethrown, so the caller is not told the mode change failed.
                    BaseUtilities.SendEmailForBenignException(this.mainActivity, except, string.Format("RingerMode={0}", value));
                }
            }
        }

        /// <summary>
        /// Writes back the three volumes stored by SaveCurrentVolumes. Each goes through
        /// SetStreamVolume, which swallows its own failure, so one stream failing does not stop the
        /// others.
        /// </summary>
        private void RestoreVolumes()
        {
            try
            {
                var launcherSettings = this.mainActivity.LauncherSettings;
                SetStreamVolume(AudioType.Notification, launcherSettings.NotificationVolume);
                SetStreamVolume(AudioType.System, launcherSettings.SystemVolume);
                SetStreamVolume(AudioType.Ringer, launcherSettings.RingerVolume);
            }
            catch
            {
                // ignored
            }
        }

        private void SaveCurrentVolumes()
        {
            try
            {
                var launcherSettings = this.mainActivity.LauncherSettings;
                // The maximum volume passed back through the out parameter is not needed here and
                // is overwritten by each call.
                launcherSettings.SetNotificationVolume(GetVolumeInformation(AudioType.Notification, out int maxVolume));
                launcherSettings.SetSystemVolume(GetVolumeInformation(AudioType.System, out maxVolume));
                launcherSettings.SetRingerVolume(GetVolumeInformation(AudioType.Ringer, out maxVolume));
            }
            catch
            {
                // ignored
            }
        }

        public async Task MakeDeviceSilentAsync()
        {
            //due to some reason some phones will not silent the phone,
            //to ensure the device does go silent we are doing this 4 times

            for (var x = 0; x < 4; x++)
            {
                // Only the first pass can save volumes, since after it the mode is no longer
                // Normal. The later passes just reapply Silent, with four 300 delays making about
                // 1.2 seconds in all.
                RingerMode = RingerMode.Silent;
                await Task.Delay(300);
            }

            OnRingerSettingChanged();
        }

        /// <summary>
        /// Returns the current level of the mapped stream and passes back its maximum, both in the
        /// stream's own steps, e.g. 5 out of a maximum of 15.
        /// </summary>
        public int GetVolumeInformation(AudioType audioType, out int maxVolume)
        {
            var streamType = GetStream(audioType);

            maxVolume = this.audioMgr.GetStreamMaxVolume(streamType);
            return this.audioMgr.GetStreamVolume(streamType);
        }

        public void SetStreamVolume(AudioType audioType, int volume)
        {
            var streamType = GetStream(audioType);

            try
            {
                // PlaySound asks the system to play a feedback tone at the new level. A failing
                // call is dropped without notice.
                this.audioMgr.SetStreamVolume(streamType, volume, VolumeNotificationFlags.PlaySound);

            }
            catch
            {
                // ignored
            }

        }

        /// <summary>
        /// Any AudioType not listed falls back to the music stream, the same stream used for Media.
        /// </summary>
        private static Stream GetStream(AudioType audioType)
        {
            Stream streamType;

            switch (audioType)
            {
                case AudioType.Media:
                    streamType = Stream.Music;
                    break;
                case AudioType.Notification:
                    streamType = Stream.Notification;
                    break;
                case AudioType.Ringer:
                    streamType = Stream.Ring;
                    break;
                case AudioType.System:
                    streamType = Stream.System;
                    break;
                case AudioType.VoiceCall:
                    streamType = Stream.VoiceCall;
                    break;
                default:
                    streamType = Stream.Music;
                    break;
            }

            return streamType;
        }

        #region IDisposable Support
        // To detect redundant calls
        private bool disposedValue;

        // This code added to correctly implement the disposable pattern.
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeat calls do nothing. Only the managed path releases the
            // Java-backed service wrappers, detaches event handlers and drops the activity
            // reference.
            if (!disposedValue)
            {
                if (disposing)
                {
                    RingerChanged = null;
                    audioMgr?.Dispose();
                    vibratorService?.Dispose();
                    this.mainActivity = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
