/*
 * Keeps the user's per-app label and icon-pack overrides in one dictionary, keyed by the string
 * IconPackService.CreateKeyForDictionary builds from an app's package name and name. AddIconPack
 * and AddLabel create or update an entry. RemoveIconPack and RemoveLabel each clear one half and
 * drop the entry once neither a label nor a pack is left. The getters fall back to null, or to the
 * caller's original label, when no entry exists. Every method indexes the dictionary directly, so
 * an instance needs it non-null, which Default provides.
 */
using Android.Content.PM;
using Android.Graphics;
using Com.TalmeRex.Launcher.WinX.Services;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class AppsCustomMetadata
    {
        /// <summary>
        /// Maps CreateKey output to the override for that app, giving one entry per package and
        /// name pair.
        /// </summary>
        [JsonProperty("appCustomMetadataDictionary")]
        public Dictionary<string, AppCustomMetadata> AppCustomMetadataDictionary { get; set; }

        /// <summary>
        /// Builds a fresh instance with an empty dictionary on every read, so callers never share
        /// state through it.
        /// </summary>
        [JsonIgnore]
        public static AppsCustomMetadata Default
        {
            get
            {
                return new AppsCustomMetadata
                {
                    AppCustomMetadataDictionary = new Dictionary<string, AppCustomMetadata>()
                };
            }
        }

        /// <summary>
        /// Returns the entry for the app's key or null, the same result GetAppCustomMetadata gives.
        /// </summary>
        public AppCustomMetadata FindMetaData(IAppUniqueInfo appUniqueInfo)
        {
            var key = CreateKey(appUniqueInfo);
            if (AppCustomMetadataDictionary.ContainsKey(key))
            {
                var appCustomMetadata = AppCustomMetadataDictionary[key];
                return appCustomMetadata;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Groups entries by icon pack name and skips entries with no pack name. With
        /// skipIfBitmapExists true, only entries still lacking a bitmap are kept. For example, A
        /// (pack P, bitmap set), B (pack P, no bitmap) and C (label only) give {P: [B]}, or {P: [A,
        /// B]} when false; C never appears.
        /// </summary>
        public Dictionary<string, List<AppCustomMetadata>> RegroupAppsCustomMetadataPivotOnIconPackPackage(bool skipIfBitmapExists)
        {
            var dictionary = new Dictionary<string, List<AppCustomMetadata>>();
            foreach (var appCustomMetadata in AppCustomMetadataDictionary.Values)
            {
                if (string.IsNullOrWhiteSpace(appCustomMetadata.IconPackPackageName) == false)
                {
                    if (skipIfBitmapExists == false || appCustomMetadata.IconBitmap == null)
                    {
                        if (dictionary.ContainsKey(appCustomMetadata.IconPackPackageName))
                        {
                            dictionary[appCustomMetadata.IconPackPackageName].Add(appCustomMetadata);
                        }
                        else
                        {
                            var appCustomMetadataList = new List<AppCustomMetadata>()
                            {
                                appCustomMetadata
                            };
                            dictionary.Add(appCustomMetadata.IconPackPackageName, appCustomMetadataList);
                        }
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// A null identity maps to string.Empty instead of reaching the key builder.
        /// </summary>
        private string CreateKey(IAppUniqueInfo appUniqueInfo)
        {
            if (appUniqueInfo == null)
            {
                return string.Empty;
            }

            return IconPackService.CreateKeyForDictionary(appUniqueInfo.PackageName, appUniqueInfo.Name);
        }

        /// <summary>
        /// When the app has no entry yet, this creates one that holds only icon data, with the
        /// label left null.
        /// </summary>
        public void AddIconPack(IAppUniqueInfo appUniqueInfo,
            LauncherActivityInfo launcherActivityInfo,
            string iconPackPackageName,
            Bitmap newBitmap)
        {
            var key = CreateKey(appUniqueInfo);
            if (AppCustomMetadataDictionary.ContainsKey(key))
            {
                var appCustomMetadata = AppCustomMetadataDictionary[key];
                // An existing entry is overwritten only when the pack name changes or equals this
                // fixed constant. For the constant, the bitmap and activity info are replaced even
                // when the name is the same; any other repeated name leaves the entry untouched.
                if (appCustomMetadata.IconPackPackageName != iconPackPackageName
                    || iconPackPackageName == "Unknown.D4582FC2-293E-47E7-820D-F7852EE6D1C0")
                {
                    appCustomMetadata.IconPackPackageName = iconPackPackageName;
                    appCustomMetadata.LauncherActivityInfo = launcherActivityInfo;
                    appCustomMetadata.IconBitmap = newBitmap;
                }
            }
            else
            {
                var appCustomMetadata = new AppCustomMetadata
                {
                    PackageName = appUniqueInfo.PackageName,
                    Name = appUniqueInfo.Name,
                    LauncherActivityInfo = launcherActivityInfo,
                    IconPackPackageName = iconPackPackageName,
                    IconBitmap = newBitmap
                };
                AppCustomMetadataDictionary.Add(key, appCustomMetadata);
            }
        }

        /// <summary>
        /// Returns the custom label only when it is non-empty. An entry whose label is null or
        /// empty, such as one holding just an icon pack, yields originalLabel.
        /// </summary>
        public string GetLabel(IAppUniqueInfo appUniqueInfo, string originalLabel)
        {
            var key = CreateKey(appUniqueInfo);
            if (AppCustomMetadataDictionary.ContainsKey(key))
            {
                var appCustomMetadata = AppCustomMetadataDictionary[key];
                if (!string.IsNullOrEmpty(appCustomMetadata.Label))
                {
                    return appCustomMetadata.Label;
                }

                return originalLabel;
            }
            return originalLabel;
        }

        public AppCustomMetadata GetAppCustomMetadata(IAppUniqueInfo appUniqueInfo)
        {
            var key = CreateKey(appUniqueInfo);
            if (AppCustomMetadataDictionary.ContainsKey(key))
            {
                return AppCustomMetadataDictionary[key];
            }
            return null;
        }

        /// <summary>
        /// Returns null both when no entry exists and when the entry holds only a label, because
        /// AddLabel leaves the pack name unset.
        /// </summary>
        public string GetIconPackPackageName(IAppUniqueInfo appUniqueInfo)
        {
            var key = CreateKey(appUniqueInfo);
            if (AppCustomMetadataDictionary.ContainsKey(key))
            {
                var iconPackPackageName = AppCustomMetadataDictionary[key].IconPackPackageName;
                return iconPackPackageName;
            }
            return null;
        }

        /// <summary>
        /// Returns the stored icon Bitmap, or null when there is no entry or the entry holds a
        /// label only.
        /// </summary>
        public Bitmap GetDrawable(IAppUniqueInfo appUniqueInfo)
        {
            var key = CreateKey(appUniqueInfo);
            if (AppCustomMetadataDictionary.ContainsKey(key))
            {
                var bitmap = AppCustomMetadataDictionary[key].IconBitmap;
                return bitmap;
            }

            return null;
        }

        /// <summary>
        /// Setting a label equal to the activity's own label clears the override. For example, an
        /// entry {Label "Mail", no pack} given the activity's label goes to RemoveLabel, which
        /// nulls Label and removes the entry. When no entry exists, a new one is created even if
        /// the label matches.
        /// </summary>
        public void AddLabel(IAppUniqueInfo appUniqueInfo,
            LauncherActivityInfo launcherActivityInfo,
            string label)
        {
            var key = CreateKey(appUniqueInfo);
            if (AppCustomMetadataDictionary.ContainsKey(key))
            {
                if (launcherActivityInfo.Label == label)
                {
                    RemoveLabel(appUniqueInfo);
                }
                else
                {
                    var appCustomMetadata = AppCustomMetadataDictionary[key];
                    appCustomMetadata.Label = label;
                    appCustomMetadata.LauncherActivityInfo = launcherActivityInfo;
                }
            }
            else
            {
                var appCustomMetadata = new AppCustomMetadata
                {
                    PackageName = appUniqueInfo.PackageName,
                    Name = appUniqueInfo.Name,
                    Label = label,
                    LauncherActivityInfo = launcherActivityInfo
                };
                AppCustomMetadataDictionary.Add(key, appCustomMetadata);
            }
        }

        /// <summary>
        /// Clears the pack name and bitmap, then drops the entry if no label remains, so entries
        /// persist only while they carry a label or a pack.
        /// </summary>
        internal void RemoveIconPack(IAppUniqueInfo appUniqueInfo)
        {
            var key = CreateKey(appUniqueInfo); if (AppCustomMetadataDictionary.ContainsKey(key))
            {
                var customMetadataInfo = AppCustomMetadataDictionary[key];
                customMetadataInfo.IconPackPackageName = null;
                customMetadataInfo.IconBitmap = null;
                if (string.IsNullOrEmpty(customMetadataInfo.Label))
                {
                    AppCustomMetadataDictionary.Remove(key);
                }
            }
        }

        /// <summary>
        /// Mirror of RemoveIconPack: it clears the label and drops the entry when the pack name is
        /// empty. Only the pack name is checked, not the bitmap.
        /// </summary>
        internal void RemoveLabel(IAppUniqueInfo appUniqueInfo)
        {
            var key = CreateKey(appUniqueInfo); if (AppCustomMetadataDictionary.ContainsKey(key))
            {
                var customMetadataInfo = AppCustomMetadataDictionary[key];
                customMetadataInfo.Label = null;
                if (string.IsNullOrEmpty(customMetadataInfo.IconPackPackageName))
                {
                    AppCustomMetadataDictionary.Remove(key);
                }
            }
        }

        /// <summary>
        /// Refreshes the runtime-only activity info of an existing entry and does nothing for
        /// unknown apps, so it never creates entries.
        /// </summary>
        internal void SetLauncherActivityInfo(AppUniqueInfo appUniqueInfo, LauncherActivityInfo launcherActivityInfo)
        {
            var key = CreateKey(appUniqueInfo);
            if (AppCustomMetadataDictionary.ContainsKey(key))
            {
                AppCustomMetadataDictionary[key].LauncherActivityInfo = launcherActivityInfo;
            }
        }
    }
}
