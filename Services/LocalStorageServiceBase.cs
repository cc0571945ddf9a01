/*
 * Keeps the launcher's state in the activity's private shared preferences and backs it up to, or
 * restores it from, a folder on local storage or OneDrive. App lists, desktop items and hidden
 * packages are stored as string sets of JSON. Settings, metadata, notification and recycle-bin
 * data are stored as single JSON strings, and flags, numbers and dates as strings that are parsed
 * back when read. The nested key class picks preference keys and backup file names from the
 * agnostic settings on every access, so a folding device with front-screen independence keeps
 * separate data for each screen. Backup writes one file per data kind, and restore feeds those
 * files back through the same save methods and then restarts the launcher.
 */
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Utility;
using Java.IO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Services;

/// <summary>
/// Manages storing app preferences
/// </summary>
public abstract class LocalStorageServiceBase(MainActivityBase activity) : IDisposable
{
    /// <summary>
    /// Maps each kind of stored data to its preference key and backup file name. Most properties
    /// are recomputed from the activity's agnostic settings on every read, so the same property can
    /// return different keys before and after those settings change. Data saved under one key is
    /// not seen under the other.
    /// </summary>
    private class SettingKeys(MainActivityBase mainActivity)
    {
        /// <summary>
        /// Read once, when the service is constructed. It becomes the suffix of the screen-specific
        /// keys: if the resource held 2, DesktopAppsKey would read "desktopApps_2" while
        /// independence is on.
        /// </summary>
        private readonly int deviceSize = mainActivity.Resources.GetInteger(Resource.Integer.deviceSize);
        private const string appCrashMessageKey = "AppCrashMessage";
        private const string launcherChangeQuestionAskedKey = "LauncherChangeQuestionAsked";
        private const string appsCustomMetadataKey = "appsCustomMetadata";
        private const string savedToLocalStorageKey = "SavedToLocalStorage";
        private const string desktopAppsKey = "desktopApps";
        /// <summary>
        /// The stored strings differ from the property names: tiled apps live under "pinnedApps"
        /// and taskbar-pinned apps under "pinnedToTaskBarApps". Renaming any of these constants
        /// makes data already saved under the old string unreachable.
        /// </summary>
        private const string tiledAppsKey = "pinnedApps";
        private const string pinnedAppsKey = "pinnedToTaskBarApps";
        private const string recentlyUsedAppsKey = "recentlyUsedApps";
        private const string settingsKey = "settings";
        private const string agnosticSettingsKey = "agnosticSettings";
        private const string recycleBinDataKey = "recyclebinData";
        private const string notificationDataKey = "notificationData";
        private const string deviceIdentiferKey = "deviceId";
        private const string timeOfInstallInUtcKey = "timeOfInstall";
        private const string featureVersionKey = "featureVersionKey";
        private const string hiddenAppPackagesKey = "hiddenAppPackages";

        /// <summary>
        /// Backup file names as they appear on disk or in OneDrive. Restore looks for exactly these
        /// names, so changing one means backups made earlier are no longer found.
        /// </summary>
        private const string launcherSettingsFileName = "D6ABF106.bk";
        private const string tiledAppsFileName = "01288047.bk";
        private const string pinnedAppsFileName = "40E91F64.bk";
        private const string desktopAppsFileName = "7F8AD13D.bk";
        private const string hiddenAppsFileName = "84DAEB41.bk";
        private const string appsCustomMetadataFileName = "CB56C9B7.bk";

        /// <summary>
        /// Separate files used while the cover screen is active. Hidden apps and app metadata have
        /// no such variant and are shared by both screens.
        /// </summary>
        private const string launcherSettingsFileName_cover = "D6ABF106_cover.bk";
        private const string tiledAppsFileName_cover = "01288047_cover.bk";
        private const string pinnedAppsFileName_cover = "40E91F64_cover.bk";
        private const string desktopAppsFileName_cover = "7F8AD13D_cover.bk";

        /// <summary>
        /// Only these five keys gain the device-size suffix under independence. Every other key is
        /// the same whichever screen is in use.
        /// </summary>
        public string SavedToLocalStorageKey => IsIndependent() ? $"{savedToLocalStorageKey}_{deviceSize}" : savedToLocalStorageKey;
        public string DesktopAppsKey => IsIndependent() ? $"{desktopAppsKey}_{deviceSize}" : desktopAppsKey;
        public string TiledAppsKey => IsIndependent() ? $"{tiledAppsKey}_{deviceSize}" : tiledAppsKey;
        public string PinnedAppsKey => IsIndependent() ? $"{pinnedAppsKey}_{deviceSize}" : pinnedAppsKey;
        public string LauncherSettingsKey => IsIndependent() ? $"{settingsKey}_{deviceSize}" : settingsKey;
        public string AppCrashMessageKey => appCrashMessageKey;
        public string LauncherChangeQuestionAskedKey => launcherChangeQuestionAskedKey;
        public string AppsCustomMetadataKey => appsCustomMetadataKey;
        public string RecentlyUsedAppsKey => recentlyUsedAppsKey;
        public string AgnosticSettingsKey => agnosticSettingsKey;
        public string RecycleBinDataKey => recycleBinDataKey;
        public string NotificationDataKey => notificationDataKey;
        public string DeviceIdentiferKey => deviceIdentiferKey;
        public string TimeOfInstallInUtcKey => timeOfInstallInUtcKey;
        public string FeatureVersionKey => featureVersionKey;
        public string HiddenAppPackagesKey => hiddenAppPackagesKey;

        /// <summary>
        /// A cover-screen file name is chosen only when independence is on and the fold status
        /// reads Closed. In every other case the plain name is used.
        /// </summary>
        public string LauncherSettingsFileName => IsCoverScreen() ? launcherSettingsFileName_cover : launcherSettingsFileName;
        public string TiledAppsFileName => IsCoverScreen() ? tiledAppsFileName_cover : tiledAppsFileName;
        public string PinnedAppsFileName => IsCoverScreen() ? pinnedAppsFileName_cover : pinnedAppsFileName;
        public string DesktopAppsFileName => IsCoverScreen() ? desktopAppsFileName_cover : desktopAppsFileName;
        public string HiddenAppsFileName => hiddenAppsFileName;
        public string AppsCustomMetadataFileName => appsCustomMetadataFileName;
        /// <summary>
        /// True only on a folding device whose user enabled front-screen independence. It is
        /// re-evaluated on each key or file-name lookup.
        /// </summary>
        private bool IsIndependent()
        {
            var agnosticSettings = mainActivity.LauncherAgnosticSettings;
            return agnosticSettings.IsFoldingDevice && agnosticSettings.EnableFrontScreenIndependence;
        }
        /// <summary>
        /// Requires IsIndependent, so a closed fold on a device without independence still uses the
        /// main-screen file names.
        /// </summary>
        private bool IsCoverScreen()
        {
            var agnosticSettings = mainActivity.LauncherAgnosticSettings;
            return IsIndependent() && agnosticSettings.DeviceFoldStatusSetting == DeviceFoldStatus.Closed;
        }
    }
    /// <summary>
    /// Tag used for Android log entries written by this class.
    /// </summary>
    private static readonly string TAG = "TalmeRexWinX_" + typeof(LocalStorageServiceBase).Name;
    /// <summary>
    /// Activity-level preferences opened in private mode. Every Get and Put helper below reads or
    /// writes through this one object.
    /// </summary>
    private readonly ISharedPreferences? sharedPreferences = activity.GetPreferences(FileCreationMode.Private);
    private readonly SettingKeys settingKeys = new(activity);
    private bool disposedValue;
    /// <summary>
    /// Set by LoadLauncherAgnosticSettings when no agnostic settings were stored yet. It is left
    /// false when stored settings exist but fail to parse.
    /// </summary>
    protected bool newInstall = false;

    /// <summary>
    /// Cleared by Dispose. Methods that reach the activity through it expect Dispose not to have
    /// run yet.
    /// </summary>
    private MainActivityBase? MainActivity { get; set; } = activity;

    /// <summary>
    /// Stores the text produced by true.ToString(). GetBool parses it back, and bool.TryParse
    /// ignores case.
    /// </summary>
    private void SetBoolAsTrue(string key)
    {
        PutString(key, true.ToString());
    }

    /// <summary>
    /// Every single-value write goes through here. The value is written as a string whatever its
    /// logical type.
    /// </summary>
    private void PutString(string key, string value)
    {
        var editor = sharedPreferences!.Edit()!;
        // without this line, sometimes value is set as setting_key_type not setting_key.
        editor.Remove(key);
        // Apply queues the removal to disk asynchronously. The same editor is then reused to put
        // the new value.
        editor.Apply();

        // put new value in
        editor.PutString(key, value);
        // Commit writes synchronously on the calling thread. Its success result is not checked.
        editor.Commit();
    }

    /// <summary>
    /// Removes the current screen's app lists and settings, the saved flag, custom metadata, hidden
    /// apps and feature version, then restarts the launcher. Keys that are not listed here stay,
    /// among them recently used apps, agnostic settings, the device id and install time. Under
    /// independence only the keys for the screen in use are removed.
    /// </summary>
    public void ResetSettings()
    {
        var editor = sharedPreferences!.Edit()!;
        editor.Remove(settingKeys.DesktopAppsKey);
        editor.Remove(settingKeys.LauncherSettingsKey);
        editor.Remove(settingKeys.PinnedAppsKey);
        editor.Remove(settingKeys.AppsCustomMetadataKey);
        editor.Remove(settingKeys.TiledAppsKey);
        editor.Remove(settingKeys.HiddenAppPackagesKey);
        editor.Remove(settingKeys.SavedToLocalStorageKey);
        editor.Remove(settingKeys.FeatureVersionKey);
        editor.Apply();
        MainActivity.RestartLauncher();
    }

    /// <summary>
    /// Restores every backup file found in directoryPath and restarts the launcher if any of them
    /// was applied. Progress is reported as a percentage through the optional handler. If the
    /// OneDrive existence check returns null, OperationCanceledException is thrown before any file
    /// is read.
    /// </summary>
    public async Task RestoreSettingsAsync(CancellationToken ct, string directoryPath, Action<int>? restoreProgressHander)
    {
        if (!MainActivity.LauncherSettings.UseOneDriveForBackup)
        {
            // When the storage permission check fails, the method returns without reading anything
            // and without reporting progress.
            if (!MainActivity.PermissionsManager.CheckWriteStoragePermission(113))
            {
                // Permission too low to create convention directory
                return;
            }

            // A missing local folder is reported with a toast showing its breadcrumb path. Nothing
            // is restored in that case.
            if (!new Java.IO.File(directoryPath).Exists())
            {
                // Do not create the directory. Assume that the user has selected something that can be accessed across multiple devices, like SD card, USB drive etc.
                var breadCrumbPath = MainActivity.FileExplorerService.GetBreadCrumbPathForSystemFolder(Com.TalmeRex.Launcher.WinX.Utility.StorageMediaType.Files, directoryPath);
                var directoryNotFound = string.Format(MainActivity.GetString(Resource.String.personalize_launcherRestoreDirectoryNotFoundFormat), breadCrumbPath);
                BaseUtilities.ShowToast(MainActivity, directoryNotFound);
                return;
            }
        }
        else if ((await MainActivity.OneDriveService.ExistsAsync(ct, directoryPath) ?? throw new OperationCanceledException()) == false)
        {
            // Do not create the directory. Assume that the user has selected one from OneDrive, then deleted it.
            var breadCrumbPath = MainActivity.FileExplorerService.GetBreadCrumbPathForSystemFolder(Com.TalmeRex.Launcher.WinX.Utility.StorageMediaType.OneDrive, directoryPath);
            var directoryNotFound = string.Format(MainActivity.GetString(Resource.String.personalize_launcherRestoreDirectoryNotFoundFormat), breadCrumbPath);
            BaseUtilities.ShowToast(MainActivity, directoryNotFound);
            return;
        }

        // Stays false if an exception escapes before the success check, so a failed restore never
        // restarts the launcher.
        bool toRestart = false;
        try
        {
            // The handler receives step * 100 / 8 in integer division before each of seven steps,
            // so it sees 12, 25, 37, 50, 62, 75 and 87, and then 100 from the finally block.
            int step = 1;
            int totalSteps = 8;
            restoreProgressHander?.Invoke(step++ * 100 / totalSteps);
            // Each file is restored on its own. A missing, empty or unreadable file yields false
            // and the remaining files are still tried.
            bool success1 = await DeserializeObjectsAsync<LauncherSettings>(directoryPath, settingKeys.LauncherSettingsFileName, BackupType.LauncherSettings);

            restoreProgressHander?.Invoke(step++ * 100 / totalSteps);
            bool success2 = await DeserializeObjectsAsync<List<App>>(directoryPath, settingKeys.TiledAppsFileName, BackupType.TiledApps);

            restoreProgressHander?.Invoke(step++ * 100 / totalSteps);
            bool success3 = await DeserializeObjectsAsync<List<App>>(directoryPath, settingKeys.PinnedAppsFileName, BackupType.PinnedApps);

            restoreProgressHander?.Invoke(step++ * 100 / totalSteps);
            bool success4 = await DeserializeObjectsAsync<List<DesktopApp>>(directoryPath, settingKeys.DesktopAppsFileName, BackupType.DesktopApps);

            restoreProgressHander?.Invoke(step++ * 100 / totalSteps);
            bool success5 = await DeserializeObjectsAsync<HashSet<string>>(directoryPath, settingKeys.HiddenAppsFileName, BackupType.HiddenApps);

            restoreProgressHander?.Invoke(step++ * 100 / totalSteps);
            bool success6 = await DeserializeObjectsAsync<AppsCustomMetadata>(directoryPath, settingKeys.AppsCustomMetadataFileName, BackupType.AppsMetadata);

            restoreProgressHander?.Invoke(step++ * 100 / totalSteps);

            // One successful file is enough to restart, so a partial restore is applied as it
            // stands.
            if (success1 || success2 || success3 || success4 || success5 || success6)
            {
                toRestart = true;
            }
        }
        catch
        {

        }
        finally
        {
            // Runs even after an error, so a progress display always reaches 100.
            restoreProgressHander?.Invoke(100);
        }
        // The restart happens after the finally block, once the final 100 has been reported.
        if (toRestart)
        {
            MainActivity.RestartLauncher();
        }
    }

    /// <summary>
    /// Reads one backup file from OneDrive or local storage, depending on the current setting, and
    /// deserializes it as T. It then hands the result to the save method that matches backupType.
    /// It returns true once that save method returns. Errors while reading the file are not caught
    /// here and reach the caller's catch.
    /// </summary>
    private async Task<bool> DeserializeObjectsAsync<T>(string dirPath, string fileName, BackupType backupType)
    {
        var path = System.IO.Path.Combine(dirPath, fileName);
        var jsonString = MainActivity.LauncherSettings.UseOneDriveForBackup
            ? await MainActivity.OneDriveService.ReadFileAsync(path)
            : FileUtilities.ReadFromFile(MainActivity, dirPath, fileName);

        // A missing or empty file skips deserialization and ends in false.
        if (!string.IsNullOrEmpty(jsonString))
        {
            try
            {
                var obj = JsonConvert.DeserializeObject<T>(jsonString);
                // T and backupType must agree. The as cast turns a mismatch into null, and that
                // null is passed on to the save method.
                switch (backupType)
                {
                    case BackupType.LauncherSettings:
                        var setting = obj as LauncherSettings;
                        SaveSettings(setting!);
                        return true;
                    case BackupType.TiledApps:
                        var tiledApps = obj as List<App>;
                        SaveTiledAppsToStorage(tiledApps!);
                        return true;
                    case BackupType.PinnedApps:
                        var pinnedApps = obj as List<App>;
                        SavePinnedAppsToStorage(pinnedApps!);
                        return true;
                    case BackupType.DesktopApps:
                        var desktopApps = obj as List<DesktopApp>;
                        SaveDesktopAppsToStorage(desktopApps!);
                        return true;
                    case BackupType.HiddenApps:
                        var hiddenApps = obj as HashSet<string>;
                        SaveHiddenAppsToStorage(hiddenApps!);
                        return true;
                    case BackupType.AppsMetadata:
                        var appsCustomMetadata = obj as AppsCustomMetadata;
                        SaveAppsCustomMetadataToStorage(appsCustomMetadata!);
                        return true;
                }
            }
            catch
            {

            }
        }

        // Reached for an empty file, a type with no matching case, or any exception from
        // deserializing or saving.
        return false;
    }

    /// <summary>
    /// Writes one backup file to OneDrive or local storage, chosen by the current setting. It
    /// returns whether that write succeeded.
    /// </summary>
    private async Task<bool> WriteSettingsAsync(CancellationToken ct, string directory, string fileName, string content)
    {
        if (MainActivity.LauncherSettings.UseOneDriveForBackup)
        {
            // Uploads with the "replace" mode. Only FileActionState.Succeeded counts as success.
            return await MainActivity.OneDriveService.UploadToFileAsync(ct, directory, fileName, content, "replace") == FileActionState.Succeeded;
        }
        else
        {
            return await FileUtilities.WriteToFileAsync(MainActivity, directory, fileName, content);
        }
    }

    /// <summary>
    /// Serializes each data kind to its own file in directoryPath. It then shows a toast for full
    /// success, partial success or complete failure. Progress runs 12, 25, 37, 50, 62, 75, 87 and
    /// finally 100. There is no catch, so an exception reaches the caller after the final 100 is
    /// reported.
    /// </summary>
    public async Task BackupSettingsAsync(CancellationToken ct, string directoryPath, Action<int>? backupProgressHander)
    {
        try
        {
            int step = 1;
            int totalSteps = 8;

            backupProgressHander?.Invoke(step++ * 100 / totalSteps);
            // Settings are taken from the activity's live LauncherSettings object, not from
            // preferences.
            var setting = JsonConvert.SerializeObject(MainActivity.LauncherSettings);
            var success = await WriteSettingsAsync(ct, directoryPath, settingKeys.LauncherSettingsFileName, setting);
            backupProgressHander?.Invoke(step++ * 100 / totalSteps);

            // Tiled, pinned and desktop apps come from the in-memory app service. Hidden apps and
            // metadata are read back from preferences.
            var tiledApps = JsonConvert.SerializeObject(MainActivity.AppService.GetTiledApps());
            var success2 = await WriteSettingsAsync(ct, directoryPath, settingKeys.TiledAppsFileName, tiledApps);
            backupProgressHander?.Invoke(step++ * 100 / totalSteps);

            var pinnedApps = JsonConvert.SerializeObject(MainActivity.AppService.GetPinnedApps());
            var success3 = await WriteSettingsAsync(ct, directoryPath, settingKeys.PinnedAppsFileName, pinnedApps);
            backupProgressHander?.Invoke(step++ * 100 / totalSteps);

            var desktopApps = JsonConvert.SerializeObject(MainActivity.AppService.GetDesktopApps());
            var success4 = await WriteSettingsAsync(ct, directoryPath, settingKeys.DesktopAppsFileName, desktopApps);
            backupProgressHander?.Invoke(step++ * 100 / totalSteps);

            // GetHiddenAppsFromStorage returns an empty set when nothing is stored, so this file
            // is written even if no app is hidden.
            var hiddenApps = JsonConvert.SerializeObject(GetHiddenAppsFromStorage());
            var success5 = await WriteSettingsAsync(ct, directoryPath, settingKeys.HiddenAppsFileName, hiddenApps);
            backupProgressHander?.Invoke(step++ * 100 / totalSteps);

            var appsCustomMetadata = JsonConvert.SerializeObject(GetAppsCustomMetadataFromStorage());
            var success6 = await WriteSettingsAsync(ct, directoryPath, settingKeys.AppsCustomMetadataFileName, appsCustomMetadata);
            backupProgressHander?.Invoke(step++ * 100 / totalSteps);

            // The breadcrumb path is computed before the outcome is known because both toast
            // messages embed it.
            var backupBreadCrumbPath = MainActivity.FileExplorerService.GetBreadCrumbPathForSystemFolder(MainActivity.LauncherSettings.UseOneDriveForBackup ? Com.TalmeRex.Launcher.WinX.Utility.StorageMediaType.OneDrive : Com.TalmeRex.Launcher.WinX.Utility.StorageMediaType.Files, directoryPath);
            // Notifies the file explorer that the backup folder changed, whatever the outcome of
            // the writes.
            MainActivity.FileExplorerService.InvokeConventionalFolderUpdated(MainActivity.LauncherSettings.UseOneDriveForBackup ? StorageMediaType.OneDrive : StorageMediaType.Files);
            // All six writes succeeded: show the backup path message.
            if (success && success2 && success3 && success4 && success5 && success6)
            {
                var message = string.Format(MainActivity.GetString(Resource.String.personalize_launcherBackUpPathMessageFormat), backupBreadCrumbPath);
                BaseUtilities.ShowToast(MainActivity, message);
            }
            else
            {
                // At least one write succeeded: show the partial-backup message. When none
                // succeeded, a generic failure toast is shown.
                if (success || success2 || success3 || success4 || success5 || success6)
                {
                    var message = string.Format(MainActivity.GetString(Resource.String.personalize_launcherBackUpPartiallyMessageFormat), backupBreadCrumbPath);
                    BaseUtilities.ShowToast(MainActivity, message);
                }
                else
                {
                    BaseUtilities.ShowToast(MainActivity, Resource.String.errorMessage_actionFailed);
                }
            }
        }
        finally
        {
            // Runs even when a write throws, so a progress display always closes at 100.
            backupProgressHander?.Invoke(100);
        }
    }

    /// <summary>
    /// Same remove-then-put sequence as PutString, but for string sets. A string set holds no order
    /// and no duplicates.
    /// </summary>
    private void PutStringSet(string key, ICollection<string> value)
    {
        var editor = sharedPreferences!.Edit()!;
        // without this line, sometimes value is set as setting_key_type not setting_key.
        editor.Remove(key);
        editor.Apply();

        // put new value in
        editor.PutStringSet(key, value);
        editor.Commit();
    }

    /// <summary>
    /// An absent key reads as an empty string, which fails to parse and gives false.
    /// </summary>
    private bool GetBool(string key)
    {
        return bool.TryParse(GetString(key), out bool value) ? value : default;
    }

    /// <summary>
    /// An absent or non-numeric value gives 0.
    /// </summary>
    private int GetInt(string key)
    {
        return int.TryParse(GetString(key), out int value) ? value : default;
    }

    /// <summary>
    /// Written with the invariant culture so GetInt parses it the same way whatever the device
    /// locale.
    /// </summary>
    private void PutInt(string key, int value)
    {
        PutString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Never returns null: a missing key gives string.Empty, which the JSON loaders treat as
    /// nothing stored.
    /// </summary>
    private string GetString(string key)
    {
        return sharedPreferences!.GetString(key, string.Empty)!;
    }

    /// <summary>
    /// Unlike GetString, a missing key gives null here, so callers can tell an absent list from an
    /// empty one.
    /// </summary>
    private ICollection<string> GetStringSet(string key)
    {
        // Gets string set from storage. Default value is null
        return sharedPreferences!.GetStringSet(key, null!)!;
    }

    /// <summary>
    /// Tiled, pinned and recently used apps share SaveAppsToStorage and differ only in the key.
    /// </summary>
    internal void SaveTiledAppsToStorage(List<App> apps)
    {
        SaveAppsToStorage(apps, settingKeys.TiledAppsKey);
    }

    internal void SavePinnedAppsToStorage(List<App> apps)
    {
        SaveAppsToStorage(apps, settingKeys.PinnedAppsKey);
    }

    internal void SaveRecentlyUsedAppsToStorage(List<App> apps)
    {
        SaveAppsToStorage(apps, settingKeys.RecentlyUsedAppsKey);
    }

    /// <summary>
    /// Marks that app data exists, then stores each non-null app as a JSON string in one string
    /// set. Any exception is swallowed, so the flag can already be set when the list itself was not
    /// written.
    /// </summary>
    private void SaveAppsToStorage(List<App> apps, string appKey)
    {
        try
        {
            //App saving is done, so we will say that we have saved this to local storage
            SetBoolAsTrue(settingKeys.SavedToLocalStorageKey);

            //abstraction for app value
            List<string> strApps = [];

            // Ranks are given in list order and null entries do not consume one: for [A, null, B],
            // A gets 0 and B gets 1. The stored set keeps no order of its own.
            int sortRank = 0;
            foreach (var app in apps)
            {
                if (app != null)
                {
                    app.SortRank = sortRank++;
                    strApps.Add(JsonConvert.SerializeObject(app));
                }
            }

            // Replaces the whole stored set, so apps left out of this list are dropped from
            // storage.
            PutStringSet(appKey, strApps);
        }
        catch
        {
            //Save crash
        }
    }

    /// <summary>
    /// Returns null when nothing was saved yet, as LoadAppsFromStorage describes.
    /// </summary>
    public IEnumerable<App>? LoadTiledAppsFromStorage()
    {
        return LoadAppsFromStorage(settingKeys.TiledAppsKey);
    }

    public IEnumerable<App>? LoadPinnedAppsFromStorage()
    {
        return LoadAppsFromStorage(settingKeys.PinnedAppsKey);
    }

    public IEnumerable<App>? LoadRecentlyUsedAppsFromStorage()
    {
        return LoadAppsFromStorage(settingKeys.RecentlyUsedAppsKey);
    }

    #region External methods

    /// <summary>
    /// Reads false until the question has been recorded. The setter only ever records true;
    /// assigning false does nothing, so the flag cannot be cleared through this property.
    /// </summary>
    public bool AskedQuestionAboutLauncherChange
    {
        get => GetBool(settingKeys.LauncherChangeQuestionAskedKey);
        set
        {
            if (value)
            {
                SetBoolAsTrue(settingKeys.LauncherChangeQuestionAskedKey);
            }
        }
    }

    /// <summary>
    /// Returns the stored identifier, or creates one on first use and stores it, so later calls
    /// return the same value.
    /// </summary>
    public string GetDeviceIdentifer()
    {
        var deviceId = GetString(settingKeys.DeviceIdentiferKey);
        if (string.IsNullOrEmpty(deviceId))
        {
            // Keeps only the text before the first hyphen of a new GUID, its first group of eight
            // hex characters.
            deviceId = Guid.NewGuid().ToString().Split("-")[0];
            PutString(settingKeys.DeviceIdentiferKey, deviceId);
        }
        return deviceId;
    }

    /// <summary>
    /// Returns the first time this was called, as UTC. A missing or unparsable value is replaced by
    /// the current time, which is stored.
    /// </summary>
    public DateTime GetDateOfInstallInUtc()
    {
        try
        {
            // AssumeUniversal with AdjustToUniversal makes the parsed value come back as UTC even
            // though the stored text carries no time zone.
            if (!DateTime.TryParse(GetString(settingKeys.TimeOfInstallInUtcKey), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out DateTime timeOfInstall))
            {
                DateTime now = DateTime.UtcNow;
                // The invariant culture format keeps whole seconds only, so later reads can differ
                // from this return value by a fraction of a second.
                PutString(settingKeys.TimeOfInstallInUtcKey, now.ToString(CultureInfo.InvariantCulture));
                return now;
            }
            else
            {
                return timeOfInstall;
            }
        }
        catch
        {

        }
        // Reached only after an exception. The current time is returned without being stored.
        return DateTime.UtcNow;
    }

    /// <summary>
    /// Reads 0 until a version has been stored.
    /// </summary>
    public int FeatureVersion
    {
        get => GetInt(settingKeys.FeatureVersionKey);
        set => PutInt(settingKeys.FeatureVersionKey, value);
    }

    /// <summary>
    /// Reads an empty string, not null, when no message was stored.
    /// </summary>
    public string? AppCrashMessageFromLastRun
    {
        get => GetString(settingKeys.AppCrashMessageKey);
        // Null is ignored. Storing an empty string is the way to clear the message.
        set
        {
            if (value != null)
            {
                PutString(settingKeys.AppCrashMessageKey, value);
            }
        }
    }

    #endregion External methods

    #region Internal methods

    /// <summary>
    /// Gets apps from local storage. If there was no call to <see cref="SaveTiledAppsToStorage(List{App})"/>
    /// or an app metadata is not found, this will correctly return null
    /// </summary>
    /// <returns></returns>
    private IEnumerable<App>? LoadAppsFromStorage(string appKey)
    {
        // The saved flag is shared by tiled, pinned, recently used and desktop apps. Before any of
        // them has been saved, every list loads as null.
        if (!GetBool(settingKeys.SavedToLocalStorageKey))
        {
            // Nothing to load
            return null;
        }

        // A null set means this list was never written, so null is returned. A stored but empty
        // set gives an empty list.
        var stringSet = GetStringSet(appKey);
        List<App>? apps = null;
        if (stringSet != null)
        {
            apps = [];
            foreach (var appString in stringSet)
            {
                try
                {
                    App app = JsonConvert.DeserializeObject<App>(appString)!;
                    apps.Add(app);
                }
                catch (Exception e)
                {
                    // A bad entry is reported and skipped, so the other apps still load.
                    BaseUtilities.SendEmailForBenignException(MainActivity!, e, "Loading Apps=" + appKey);
                }
            }
        }

        return apps;
    }

    /// <summary>
    /// Stores the metadata as one JSON string. Failures are logged and otherwise ignored.
    /// </summary>
    internal void SaveAppsCustomMetadataToStorage(AppsCustomMetadata appsCustomMetadata)
    {
        try
        {
            string customPackagesMetadata = JsonConvert.SerializeObject(appsCustomMetadata);
            PutString(settingKeys.AppsCustomMetadataKey, customPackagesMetadata);
        }
        catch (Exception e)
        {
            Log.Error(TAG, $"SaveAppsCustomMetadataToStorage. Exception: {e}");
        }
    }

    /// <summary>
    /// Never returns null: missing data and malformed JSON both give AppsCustomMetadata.Default.
    /// Only JsonReaderException is caught; any other exception from deserialization reaches the
    /// caller.
    /// </summary>
    internal AppsCustomMetadata GetAppsCustomMetadataFromStorage()
    {
        string customPackagesMetadata = GetString(settingKeys.AppsCustomMetadataKey);
        AppsCustomMetadata deserializedAppsCustomMetadata;
        try
        {
            // An empty stored string deserializes to null with Json.NET, and the next line turns
            // that into the default.
            deserializedAppsCustomMetadata = JsonConvert.DeserializeObject<AppsCustomMetadata>(customPackagesMetadata)!;
            deserializedAppsCustomMetadata ??= AppsCustomMetadata.Default;
        }
        catch (JsonReaderException)
        {
            deserializedAppsCustomMetadata = AppsCustomMetadata.Default;
        }
        return deserializedAppsCustomMetadata;
    }

    /// <summary>
    /// Replaces the whole stored set of hidden package names.
    /// </summary>
    public void SaveHiddenAppsToStorage(HashSet<string> hiddenAppPackages)
    {
        PutStringSet(settingKeys.HiddenAppPackagesKey, hiddenAppPackages);
    }

    /// <summary>
    /// Returns a new set, so callers can change it without touching the set held by preferences.
    /// Nothing stored gives an empty set.
    /// </summary>
    public HashSet<string> GetHiddenAppsFromStorage()
    {
        var hiddenAppPackages = GetStringSet(settingKeys.HiddenAppPackagesKey);
        if (hiddenAppPackages != null)
        {
            return [.. hiddenAppPackages];
        }
        else
        {
            return [];
        }
    }

    /// <summary>
    /// Unlike the other app lists, this sets no sort rank, skips no null entries and catches no
    /// exceptions. The saved flag is set before the set is written.
    /// </summary>
    public void SaveDesktopAppsToStorage(List<DesktopApp> desktopApps)
    {
        //App saving is done, so we will say that we have saved this to local storage
        SetBoolAsTrue(settingKeys.SavedToLocalStorageKey);

        //abstraction for app value
        List<string> strApps = [];

        //Convert to json
        foreach (var app in desktopApps)
        {
            strApps.Add(JsonConvert.SerializeObject(app));
        }

        // Replaces the whole stored set of desktop items.
        PutStringSet(settingKeys.DesktopAppsKey, strApps);
    }

    /// <summary>
    /// Returns null before any app list was saved or when no desktop set exists. Entries that fail
    /// to deserialize are reported and skipped.
    /// </summary>
    public List<DesktopApp>? LoadDesktopAppsFromStorage()
    {
        if (!GetBool(settingKeys.SavedToLocalStorageKey))
        {
            // Nothing to load
            return null;
        }

        var stringSet = GetStringSet(settingKeys.DesktopAppsKey);
        List<DesktopApp>? apps = null;
        if (stringSet != null)
        {
            apps = [];
            foreach (var appString in stringSet)
            {
                try
                {
                    DesktopApp app = JsonConvert.DeserializeObject<DesktopApp>(appString)!;
                    // A span of 0 becomes 1, so an item with no stored span still covers one cell
                    // in each direction.
                    if (app.SpanX == 0)
                    {
                        app.SpanX = 1;
                    }
                    if (app.SpanY == 0)
                    {
                        app.SpanY = 1;
                    }
                    apps.Add(app);
                }
                catch (Exception e)
                {
                    BaseUtilities.SendEmailForBenignException(MainActivity!, e, "Loading App=" + appString);
                }
            }
        }
        return apps;
    }

    /// <summary>
    /// Stored under the per-screen settings key. LoadLauncherSettings reads the same key.
    /// </summary>
    public void SaveSettings(LauncherSettings settings)
    {
        string serializedString = JsonConvert.SerializeObject(settings);
        PutString(settingKeys.LauncherSettingsKey, serializedString);
    }

/// <summary>
/// Agnostic settings use one key on every screen. Among them are the fold and independence values
/// that SettingKeys reads.
/// </summary>
public void SaveSettings(LauncherAgnosticSettings settings)
    {
        string serializedString = JsonConvert.SerializeObject(settings);
        PutString(settingKeys.AgnosticSettingsKey, serializedString);
    }

    /// <summary>
    /// Stores the data as one JSON string. Any exception is swallowed.
    /// </summary>
    public void SaveNotificationDataList(NotificationSerializableData notificationDataList)
    {
        try
        {
            string serializeString = JsonConvert.SerializeObject(notificationDataList);
            PutString(settingKeys.NotificationDataKey, serializeString);
        }
        catch
        {

        }
    }

    /// <summary>
    /// Never returns null: missing data and malformed JSON both give
    /// NotificationSerializableData.Default.
    /// </summary>
    public NotificationSerializableData LoadNotificationDataList()
    {
        string getNotificationDataString = GetString(settingKeys.NotificationDataKey);
        NotificationSerializableData deserializedNotificationData;

        try
        {
            deserializedNotificationData = JsonConvert.DeserializeObject<NotificationSerializableData>(getNotificationDataString!)!;
            deserializedNotificationData ??= NotificationSerializableData.Default;
        }
        catch (JsonReaderException)
        {
            deserializedNotificationData = NotificationSerializableData.Default;
        }
        return deserializedNotificationData;
    }

    /// <summary>
    /// Stored as one JSON string. LoadRecycleBinMappingData reads it back and falls back to
    /// DefaultData.
    /// </summary>
    public void SaveRecycleBinMappingData(RecycleBinSerializableData mappingData)
    {
        string serializeString = JsonConvert.SerializeObject(mappingData);
        PutString(settingKeys.RecycleBinDataKey, serializeString);
    }

    /// <summary>
    /// Never returns null: missing data and malformed JSON both give
    /// RecycleBinSerializableData.DefaultData.
    /// </summary>
    public RecycleBinSerializableData LoadRecycleBinMappingData()
    {
        string getMappingDataString = GetString(settingKeys.RecycleBinDataKey);
        RecycleBinSerializableData deserializedMappingData;
        try
        {
            deserializedMappingData = JsonConvert.DeserializeObject<RecycleBinSerializableData>(getMappingDataString)!;
            deserializedMappingData ??= RecycleBinSerializableData.DefaultData;
        }
        catch (JsonReaderException)
        {
            deserializedMappingData = RecycleBinSerializableData.DefaultData;
        }
        return deserializedMappingData;
    }

    /// <summary>
    /// Loads the settings that are shared by both screens, falling back to the subclass defaults.
    /// It fills in a missing profile name.
    /// </summary>
    public LauncherAgnosticSettings LoadLauncherAgnosticSettings()
    {
        string getSettingsString = GetString(settingKeys.AgnosticSettingsKey);
        LauncherAgnosticSettings deserializedSettings;
        try
        {
            deserializedSettings = JsonConvert.DeserializeObject<LauncherAgnosticSettings>(getSettingsString)!;
            // Null here means nothing was stored, which is read as a fresh install. Malformed
            // JSON, handled in the catch below, also gives the defaults but does not set
            // newInstall.
            if (deserializedSettings == null)
            {
                deserializedSettings = DefaultLauncherAgnosticSettings;
                newInstall = true;
            }
        }
        catch (JsonReaderException)
        {
            deserializedSettings = DefaultLauncherAgnosticSettings;
        }

        // Applies to both stored and default settings, so the returned object always carries a
        // profile name.
        if (string.IsNullOrEmpty(deserializedSettings.UserProfileName))
        {
            deserializedSettings.UserProfileName = MainActivity!.GetString(Resource.String.personalize_userNameDefault);
        }

        return deserializedSettings;
    }

    /// <summary>
    /// Supplied by each subclass. They are used whenever stored agnostic settings are missing or
    /// unreadable.
    /// </summary>
    public abstract LauncherAgnosticSettings DefaultLauncherAgnosticSettings { get; }

    public abstract LauncherSettings DefaultLauncherSettings { get; }

    /// <summary>
    /// Loads the per-screen settings, falling back to the subclass defaults, and then repairs
    /// values that are missing or out of range. Some fields are reset only when they equal 0 and
    /// others when they are 0 or below. A negative value in a field of the first group is kept.
    /// </summary>
    public LauncherSettings LoadLauncherSettings()
    {
        string getSettingsString = GetString(settingKeys.LauncherSettingsKey);
        LauncherSettings deserializedSettings;
        try
        {
            deserializedSettings = JsonConvert.DeserializeObject<LauncherSettings>(getSettingsString)!;
            deserializedSettings ??= DefaultLauncherSettings;
        }
        catch (JsonReaderException)
        {
            deserializedSettings = DefaultLauncherSettings;
        }

        // Grid limits come from integer resources. A value outside them resets X to min + 1 and Y
        // to min + 2: with a minimum of 3, X becomes 4 and Y becomes 5.
        int minCells = MainActivity!.Resources.GetInteger(Resource.Integer.personalize_gridMinCells);
        int maxCells = MainActivity!.Resources.GetInteger(Resource.Integer.personalize_gridMaxCells);

        if (deserializedSettings.CellsCountX < minCells || deserializedSettings.CellsCountX > maxCells)
        {
            deserializedSettings.CellsCountX = minCells + 1;
        }
        if (deserializedSettings.CellsCountY < minCells || deserializedSettings.CellsCountY > maxCells)
        {
            deserializedSettings.CellsCountY = minCells + 2;
        }
        // From here on, values of 0 or below fall back to device defaults. A column count of -1
        // becomes 2.
        if (deserializedSettings.FileExplorerGridViewColumnCount <= 0)
        {
            deserializedSettings.FileExplorerGridViewColumnCount = 2;
        }
        if (deserializedSettings.CalendarWidth <= 0)
        {
            deserializedSettings.CalendarWidth = MainActivity.DeviceConstants.DefaultCalendarWidth;
        }
        if (deserializedSettings.CalendarHeight <= 0)
        {
            deserializedSettings.CalendarHeight = MainActivity.DeviceConstants.DefaultCalendarHeight;
        }
        if (deserializedSettings.SearchViewHeight <= 0)
        {
            deserializedSettings.SearchViewHeight = MainActivity.DeviceConstants.DefaultSearchViewHeight;
        }
        if (deserializedSettings.SearchViewWidth <= 0)
        {
            deserializedSettings.SearchViewWidth = MainActivity.DeviceConstants.DefaultSearchViewWidth;
        }
        if (deserializedSettings.WidgetViewHeight <= 0)
        {
            deserializedSettings.WidgetViewHeight = MainActivity.DeviceConstants.DefaultWidgetViewHeight;
        }
        if (deserializedSettings.WidgetViewWidth <= 0)
        {
            deserializedSettings.WidgetViewWidth = MainActivity.DeviceConstants.DefaultWidgetViewWidth;
        }
        if (deserializedSettings.ContactsViewHeight <= 0)
        {
            deserializedSettings.ContactsViewHeight = MainActivity.DeviceConstants.DefaultContactsViewHeight;
        }
        if (deserializedSettings.ContactsViewWidth <= 0)
        {
            deserializedSettings.ContactsViewWidth = MainActivity.DeviceConstants.DefaultContactsViewWidth;
        }
        if (deserializedSettings.NotificationHeight <= 0)
        {
            deserializedSettings.NotificationHeight = MainActivity.DeviceConstants.DefaultNotificationHeight;
        }
        // These checks reset the value only when it is exactly 0.
        if (deserializedSettings.TaskbarThickness == 0)
        {
            deserializedSettings.TaskbarThickness = MainActivity.DeviceConstants.ButtonSize;
        }
        if (deserializedSettings.StartViewHeight == 0)
        {
            deserializedSettings.StartViewHeight = MainActivity.DeviceConstants.StartViewDefaultHeight;
        }
        if (deserializedSettings.StartViewWidth == 0)
        {
            deserializedSettings.StartViewWidth = MainActivity.DeviceConstants.StartViewDefaultWidth;
        }
        if (deserializedSettings.StartViewWin11Height == 0)
        {
            deserializedSettings.StartViewWin11Height = MainActivity.DeviceConstants.StartViewWin11DefaultHeight;
        }
        if (deserializedSettings.StartViewWin11Width == 0)
        {
            deserializedSettings.StartViewWin11Width = MainActivity.DeviceConstants.StartViewWin11DefaultWidth;
        }
        if (deserializedSettings.ScreenInitialMargin == 0)
        {
            deserializedSettings.ScreenInitialMargin = MainActivity.DeviceConstants.DefaultDesktopPadding;
        }
        if (deserializedSettings.TileWidth == 0)
        {
            deserializedSettings.TileWidth = MainActivity.DeviceConstants.TileControlTileWidth;
        }
        if (deserializedSettings.TileWin11Width == 0)
        {
            deserializedSettings.TileWin11Width = MainActivity.DeviceConstants.TileControlTileWidth;
        }
        if (deserializedSettings.ProfilePicSize == 0)
        {
            deserializedSettings.ProfilePicSize = MainActivity.DeviceConstants.DefaultProfilePicSize;
        }
        // Only an upper bound is enforced: a value above the maximum is capped at it, and lower
        // values are kept.
        if (deserializedSettings.TransparencyPercentage > MainActivity.DeviceConstants.MaxTransparencyPercentage)
        {
            deserializedSettings.TransparencyPercentage = MainActivity.DeviceConstants.MaxTransparencyPercentage;
        }
        if (deserializedSettings.CalendarAgendaViewSize == 0)
        {
            deserializedSettings.CalendarAgendaViewSize = MainActivity.DeviceConstants.DefaultCalendarAgendaViewSize;
        }
        // Zero means unset and takes the default. Other values are clamped into the range from
        // AppMinSize to AppMaxSize. The same pattern repeats for start-panel app size and both
        // label sizes.
        if (deserializedSettings.DesktopAppSize == 0)
        {
            deserializedSettings.DesktopAppSize = MainActivity.DeviceConstants.AppDefaultSize;
        }
        else if (deserializedSettings.DesktopAppSize < MainActivity.DeviceConstants.AppMinSize)
        {
            deserializedSettings.DesktopAppSize = MainActivity.DeviceConstants.AppMinSize;
        }
        else if (deserializedSettings.DesktopAppSize > MainActivity.DeviceConstants.AppMaxSize)
        {
            deserializedSettings.DesktopAppSize = MainActivity.DeviceConstants.AppMaxSize;
        }
        if (deserializedSettings.StartPanelAppSize == 0)
        {
            deserializedSettings.StartPanelAppSize = MainActivity.DeviceConstants.AppDefaultSize;
        }
        else if (deserializedSettings.StartPanelAppSize < MainActivity.DeviceConstants.AppMinSize)
        {
            deserializedSettings.StartPanelAppSize = MainActivity.DeviceConstants.AppMinSize;
        }
        else if (deserializedSettings.StartPanelAppSize > MainActivity.DeviceConstants.AppMaxSize)
        {
            deserializedSettings.StartPanelAppSize = MainActivity.DeviceConstants.AppMaxSize;
        }
        if (deserializedSettings.DesktopAppLabelSize == 0)
        {
            deserializedSettings.DesktopAppLabelSize = MainActivity.DeviceConstants.AppLabelDefaultSize;
        }
        else if (deserializedSettings.DesktopAppLabelSize < MainActivity.DeviceConstants.AppLabelMinSize)
        {
            deserializedSettings.DesktopAppLabelSize = MainActivity.DeviceConstants.AppLabelMinSize;
        }
        else if (deserializedSettings.DesktopAppLabelSize > MainActivity.DeviceConstants.AppLabelMaxSize)
        {
            deserializedSettings.DesktopAppLabelSize = MainActivity.DeviceConstants.AppLabelMaxSize;
        }
        if (deserializedSettings.StartPanelAppLabelSize == 0)
        {
            deserializedSettings.StartPanelAppLabelSize = MainActivity.DeviceConstants.AppLabelDefaultSize;
        }
        else if (deserializedSettings.StartPanelAppLabelSize < MainActivity.DeviceConstants.AppLabelMinSize)
        {
            deserializedSettings.StartPanelAppLabelSize = MainActivity.DeviceConstants.AppLabelMinSize;
        }
        else if (deserializedSettings.StartPanelAppLabelSize > MainActivity.DeviceConstants.AppLabelMaxSize)
        {
            deserializedSettings.StartPanelAppLabelSize = MainActivity.DeviceConstants.AppLabelMaxSize;
        }
        // An out-of-range column count is replaced by the default, not clamped to the nearest
        // bound.
        if (deserializedSettings.TiledAppsColumnsCount < MainActivity.DeviceConstants.PinnedAppsColumnsCountMin || deserializedSettings.TiledAppsColumnsCount > MainActivity.DeviceConstants.PinnedAppsColumnsCountMax)
        {
            deserializedSettings.TiledAppsColumnsCount = MainActivity.DeviceConstants.PinnedAppsColumnsCountDefault;
        }
        // Valid indexes run from 0 to Count - 1. Anything outside that range selects the first
        // wallpaper.
        if (deserializedSettings.WinXWallpaperIndex >= PersonalizeSettingsData.WallPaperDrawables.Count || deserializedSettings.WinXWallpaperIndex < 0)
        {
            deserializedSettings.WinXWallpaperIndex = 0;
        }
        // Valid hours are 1 to 23. Zero, negative values and 24 or more all become 1.
        if (deserializedSettings.SlideshowTimerHours >= 24 || deserializedSettings.SlideshowTimerHours < 1)
        {
            deserializedSettings.SlideshowTimerHours = 1;
        }
        // Null lists and objects get fresh defaults, so callers can use these members without null
        // checks.
        if (deserializedSettings.SelectedQuickActions == null)
        {
            List<int> defaultActions = [1, 2, 3, 4, 5,
                                6, 7, 8, 9, 10, 16];
            deserializedSettings.SelectedQuickActions = defaultActions;
        }
        if (deserializedSettings.SelectedGestures == null)
        {
            List<GestureAction> defaultGestures = [GestureAction.ShowStartPanel, GestureAction.ShowQuickAction, GestureAction.ToggleLeftAndRightTaskBars, GestureAction.ToggleTopAndBottomTaskBars];
            deserializedSettings.SelectedGestures = defaultGestures;
        }
        if (deserializedSettings.LiveWallperSettings == null)
        {
            deserializedSettings.LiveWallperSettings = new();
        }
        if (deserializedSettings.SelectedCalendars == null)
        {
            deserializedSettings.SelectedCalendars = [];
        }
        // A value that ParseColor rejects is read as an index into the matching color table. Text
        // that is not a number leaves the index at 0, so "3" selects entry 3 and "abc" selects
        // entry 0. The same handling repeats for tile, badge and desktop colors.
        try
        {
            Color.ParseColor(deserializedSettings.ThemeColor);
        }
        catch
        {
            int.TryParse(deserializedSettings.ThemeColor, out var indexInColorResource);
            deserializedSettings.ThemeColor = PersonalizeSettingsData.ThemeColors[indexInColorResource];
        }

        try
        {
            Color.ParseColor(deserializedSettings.TilesColor);
        }
        catch
        {
            int.TryParse(deserializedSettings.TilesColor, out var indexInColorResource);
            deserializedSettings.TilesColor = PersonalizeSettingsData.TileColors[indexInColorResource];
        }

        try
        {
            Color.ParseColor(deserializedSettings.BadgeColor);
        }
        catch
        {
            int.TryParse(deserializedSettings.BadgeColor, out var indexInColorResource);
            deserializedSettings.BadgeColor = PersonalizeSettingsData.BadgeColors[indexInColorResource];
        }

        try
        {
            Color.ParseColor(deserializedSettings.DesktopColor);
        }
        catch
        {
            int.TryParse(deserializedSettings.DesktopColor, out var indexInColorResource);
            deserializedSettings.DesktopColor = PersonalizeSettingsData.DesktopColors[indexInColorResource];
        }

        return deserializedSettings;
    }

    #endregion Internal methods

    #region Disposal

    /// <summary>
    /// Runs only once, guarded by disposedValue. Disposing drops the activity reference. The
    /// preferences object and the key class are left as they are.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                MainActivity = null;
            }
            disposedValue = true;
        }
    }

    /// <summary>
    /// GC.SuppressFinalize follows the standard dispose pattern; this class declares no finalizer
    /// of its own.
    /// </summary>
    public void Dispose()
    {
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    #endregion Disposal
}
