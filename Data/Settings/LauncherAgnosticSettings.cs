/*
 * Holds launcher settings that are serialized with Newtonsoft.Json: fold type and fold status,
 * front-screen independence, FTP credentials, profile name and icon, and search history.
 * GetInstance loads the object through the local storage service and keeps that service. Every
 * Update, Set, Add and Clear method writes the whole object back through it, so the service must
 * be attached before any of them runs. FTP values are held only in encrypted form, with the device
 * identifier as the key, and the public getters decrypt them on each read. Change events fire
 * after the save.
 */
using Android.Graphics;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data.Settings
{
    public class LauncherAgnosticSettings
    {
        public event EventHandler UserProfileNameChanged;
        public event EventHandler UserProfileIconChanged;
        public event EventHandler FtpServerDataChanged;

        [JsonProperty("deviceFoldType")]
        public DeviceType DeviceFoldType { get; set; }

        [JsonProperty("enableFrontScreenIndependence")]
        public bool EnableFrontScreenIndependence { get; set; }

        /// <summary>
        /// Newtonsoft serializes this private property because it carries JsonProperty, so only the
        /// ciphertext is persisted.
        /// </summary>
        [JsonProperty("ftpHostName")]
        private string FtpHostNameEncrypted { get; set; }

        [JsonProperty("ftpUsername")]
        private string FtpUsernameEncrypted { get; set; }

        [JsonProperty("ftpPasswordEncrypted")]
        private string FtpPasswordEncrypted { get; set; }

        [JsonIgnore]
        public string FtpHostName { get { return Decrypt(FtpHostNameEncrypted); } }

        [JsonIgnore]
        public string FtpUsername { get { return Decrypt(FtpUsernameEncrypted); } }

        [JsonIgnore]
        public string FtpPassword { get { return Decrypt(FtpPasswordEncrypted); } }

        [JsonProperty("userProfileName")]
        public string UserProfileName { get; set; }

        [JsonProperty("searchHistory")]
        public List<string> SearchHistory { get; set; }

        public Bitmap WindowsStartButtonIcon { get; set; }

        [JsonProperty("userProfileIcon")]
        [JsonConverter(typeof(BitmapJsonConverter))]
        public Bitmap UserProfileIcon { get; set; }

        [JsonProperty("deviceFoldStatus")]
        public DeviceFoldStatus DeviceFoldStatusSetting { get; set; }

        [JsonIgnore]
        public bool IsFoldingDevice
        {
            get
            {
                // Any fold type other than None counts as a folding device.
                return DeviceFoldType != DeviceType.None;
            }
        }


        [JsonIgnore]
        private LocalStorageServiceBase localStorageService;


        [JsonIgnore]
        public static LauncherAgnosticSettings DefaultSettings
        {
            get
            {
                // A fresh object on each read, so callers can change the result without affecting
                // other defaults.
                return new LauncherAgnosticSettings();
            }
        }

        [JsonIgnore]
        public static LauncherAgnosticSettings DefaultSettingsForUltimateEdition
        {
            get
            {
                // Identical to DefaultSettings; nothing is overridden.
                var result = DefaultSettings;
                return result;
            }
        }

        [JsonIgnore]
        public static LauncherAgnosticSettings DefaultSettingsForFoldablesEdition
        {
            get
            {
                var result = DefaultSettings;
                result.EnableFrontScreenIndependence = true;
                return result;
            }
        }

        public static LauncherAgnosticSettings GetInstance(LocalStorageServiceBase localStorageService)
        {
            var result = localStorageService.LoadLauncherAgnosticSettings();
            // Settings loaded this way need the service reference set here, because Decrypt,
            // Encrypt and every save go through it.
            result.localStorageService = localStorageService;
            return result;
        }

        public string Decrypt(string textString)
        {
            // Empty or null input returns an empty string without touching the storage service, so
            // unset fields read as "".
            if (string.IsNullOrEmpty(textString))
            {
                return string.Empty;
            }
            return Encryption.DecryptString(textString, localStorageService.GetDeviceIdentifer());
        }

        private string Encrypt(string textString)
        {
            if (string.IsNullOrEmpty(textString))
            {
                return string.Empty;
            }
            return Encryption.EncryptString(textString, localStorageService.GetDeviceIdentifer());
        }

        public void UpdateFtpHostNameSetting(string newSetting)
        {
            // The change check compares ciphertexts. An unchanged value therefore counts as
            // unchanged only if encrypting the same text with the same key gives the same output.
            newSetting = Encrypt(newSetting);

            if (FtpHostNameEncrypted != newSetting)
            {
                FtpHostNameEncrypted = newSetting;
                localStorageService.SaveSettings(this);

                FtpServerDataChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateFtpUserNameSetting(string newSetting)
        {
            newSetting = Encrypt(newSetting);

            if (FtpUsernameEncrypted != newSetting)
            {
                FtpUsernameEncrypted = newSetting;
                localStorageService.SaveSettings(this);

                FtpServerDataChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateFtpPasswordSetting(string newSetting)
        {
            newSetting = Encrypt(newSetting);

            if (FtpPasswordEncrypted != newSetting)
            {
                FtpPasswordEncrypted = newSetting;
                localStorageService.SaveSettings(this);

                FtpServerDataChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateDeviceFoldTypeSetting(DeviceType newSetting)
        {
            if (DeviceFoldType != newSetting)
            {
                DeviceFoldType = newSetting;
                localStorageService.SaveSettings(this);
            }
        }

        public void AddToSearchHistory(string searchWord)
        {
            if (string.IsNullOrEmpty(searchWord))
            {
                return;
            }

            // History may be missing from loaded JSON, so the list is created on first use.
            if (SearchHistory == null)
            {
                SearchHistory = new List<string>();
            }

            // The trim happens before the new word is added. With 301 entries, the 25 oldest are
            // dropped, leaving 276, and the new word makes 277.
            if (SearchHistory.Count > 300)
            {
                SearchHistory.RemoveRange(0, 25);
            }

            // Trimming follows the empty check, so a word made only of whitespace is stored as an
            // empty string.
            searchWord = searchWord.Trim();
            // A repeated word moves to the end. The list stays ordered oldest first, newest last,
            // with no duplicates.
            if (SearchHistory.Contains(searchWord))
            {
                SearchHistory.Remove(searchWord);
            }

            SearchHistory.Add(searchWord);
            localStorageService.SaveSettings(this);
        }

        /// <summary>
        /// With a word, removes only an exact match; the word is not trimmed. Without one, clears
        /// everything. Returns true and saves only if something was removed.
        /// </summary>
        public bool ClearSearchHistory(string searchWord = null)
        {
            bool returnValue = false;
            if (SearchHistory != null)
            {
                if (!string.IsNullOrEmpty(searchWord))
                {
                    returnValue = SearchHistory.Remove(searchWord);
                }
                else
                {
                    if (SearchHistory.Count > 0)
                    {
                        SearchHistory.Clear();
                        returnValue = true;
                    }
                }

                if (returnValue)
                {
                    localStorageService.SaveSettings(this);
                }
            }

            return returnValue;
        }

        public void UpdateDeviceFoldStatusSetting(DeviceFoldStatus newSetting)
        {
            if (DeviceFoldStatusSetting != newSetting)
            {
                DeviceFoldStatusSetting = newSetting;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateEnableFrontScreenIndependenceSetting(bool newSetting)
        {
            if (EnableFrontScreenIndependence != newSetting)
            {
                EnableFrontScreenIndependence = newSetting;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateUserProfileNameSetting(string newSetting)
        {
            if (UserProfileName != newSetting)
            {
                UserProfileName = newSetting;
                localStorageService.SaveSettings(this);

                UserProfileNameChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetUserProfileIcon(Bitmap bitmap)
        {
            // This saves and raises the event on every call, even when the same bitmap is passed
            // again.
            UserProfileIcon = bitmap;
            localStorageService.SaveSettings(this);

            UserProfileIconChanged?.Invoke(this, new EventArgs());
        }

        public void TurnOffPremiumFeatures()
        {
            // Goes through the update method, so a save happens only if the setting was on.
            UpdateEnableFrontScreenIndependenceSetting(false);
        }
    }
}
