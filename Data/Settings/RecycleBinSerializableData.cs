/*
 * Maps each recycled file's last path segment to its original location and recycle time, persisted
 * as JSON through the storage service. Adding or removing an entry saves the whole object.
 * RecycleBinFillStateChanged fires when the bin goes from empty to non-empty and whenever a
 * removal or clear leaves it empty. The icon property picks the empty or full drawable from the
 * same entry count. GetInstance attaches the storage service and activity.
 */
using Android.Text.Format;
using Android.Util;

using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Services;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.TalmeRex.Launcher.WinX.Data.Settings
{
    public class RecycleBinSerializableData
    {
        /// <summary>
        /// Private, but serialized because of JsonProperty.
        /// </summary>
        [JsonProperty("windowLocationDictionary")]
        private Dictionary<string, RecycleBinEntryData> RecycleBinMappingDictionary;

        [JsonIgnore]
        private LocalStorageServiceBase localStorageService;

        [JsonIgnore]
        private MainActivityBase mainActivity;

        public event EventHandler RecycleBinFillStateChanged;


        [JsonIgnore]
        public static RecycleBinSerializableData DefaultData
        {
            get
            {
                var result = new RecycleBinSerializableData
                {
                    RecycleBinMappingDictionary = new Dictionary<string, RecycleBinEntryData>()
                };
                return result;
            }
        }

        [JsonIgnore]
        public int RecycleBinIconResource
        {
            get
            {
                // Chosen from the entry count alone, so the icon changes exactly when the
                // dictionary becomes empty or non-empty.
                if (IsRecycleBinEmpty)
                {
                    return Resource.Drawable.recyleBinEmpty;
                }
                else
                {
                    return Resource.Drawable.recyleBinFull;
                }
            }
        }

        [JsonIgnore]
        private bool IsRecycleBinEmpty
        {
            get
            {
                return RecycleBinMappingDictionary.Count == 0;
            }
        }

        public static RecycleBinSerializableData GetInstance(MainActivityBase mainActivity, LocalStorageServiceBase localStorageService)
        {
            var result = localStorageService.LoadRecycleBinMappingData();
            result.localStorageService = localStorageService;
            result.mainActivity = mainActivity;
            return result;
        }

        public void ClearRecycleBinEntryData()
        {
            RecycleBinMappingDictionary.Clear();
            localStorageService.SaveRecycleBinMappingData(this);
            InvokeRecycleBinEmptiedEvent();
        }

        public string GetOriginalFilePath(string recylcebinPath)
        {
            var filePathFile = new Java.IO.File(recylcebinPath);
            // The name keeps its extension: "/bin/photo.jpg" gives the key "photo.jpg". An unknown
            // key returns "".
            var fileNameWithoutExtension = filePathFile.Name;

            if (RecycleBinMappingDictionary.ContainsKey(fileNameWithoutExtension))
            {
                return RecycleBinMappingDictionary[fileNameWithoutExtension].OriginalLocation;
            }

            return string.Empty;
        }

        public void RemoveRecyclingMap(string recycleBinLabel)
        {
            if (string.IsNullOrEmpty(recycleBinLabel))
            {
                return;
            }

            var filePathFile = new Java.IO.File(recycleBinLabel);
            var fileNameWithoutExtension = filePathFile.Name;

            if (RecycleBinMappingDictionary.ContainsKey(fileNameWithoutExtension))
            {
                RecycleBinMappingDictionary.Remove(fileNameWithoutExtension);
            }

            // This saves and runs the empty check even when nothing was removed, so the event can
            // fire again on a bin that is already empty.
            localStorageService.SaveRecycleBinMappingData(this);

            InvokeRecycleBinEmptiedEvent();
        }

        private void InvokeRecycleBinEmptiedEvent()
        {
            // Fires only when no entries remain, so ClearRecycleBinEntryData always raises it.
            if (RecycleBinMappingDictionary == null || RecycleBinMappingDictionary.Count == 0)
            {
                RecycleBinFillStateChanged?.Invoke(this, new EventArgs());
            }
        }

        private void InvokeRecycleBinFilledEvent()
        {
            RecycleBinFillStateChanged?.Invoke(this, new EventArgs());
        }

        public void SaveRecyclingMap(string recycleBinLabel, string originalPath)
        {
            if (string.IsNullOrEmpty(recycleBinLabel) || string.IsNullOrEmpty(originalPath))
            {
                return;
            }

            var filePathFile = new Java.IO.File(recycleBinLabel);
            var fileNameWithoutExtension = filePathFile.Name;

            // The same label replaces the earlier entry, and its time is reset to the current UTC
            // time.
            var entryData = new RecycleBinEntryData
            {
                OriginalLocation = originalPath,
                RecycledDateTimeUtc = DateTime.UtcNow,
                RecycleBinLabel = fileNameWithoutExtension,
            };

            // The count is taken before inserting, so only the first entry into an empty bin
            // raises the filled event. Replacing an entry never does.
            var oldCount = RecycleBinMappingDictionary.Count;
            if (RecycleBinMappingDictionary.ContainsKey(fileNameWithoutExtension))
            {
                RecycleBinMappingDictionary[fileNameWithoutExtension] = entryData;
            }
            else
            {
                RecycleBinMappingDictionary.Add(fileNameWithoutExtension, entryData);
            }

            localStorageService.SaveRecycleBinMappingData(this);

            if (oldCount == 0)
            {
                InvokeRecycleBinFilledEvent();
            }
        }

        public IEnumerable<string> GetOldEntriesBeyondGivenDateTime(DateTime thresholdDateTime)
        {
            // Evaluated lazily, when enumerated. It returns labels recycled strictly before the
            // threshold, compared against UTC times. Changing the dictionary during enumeration
            // throws InvalidOperationException.
            return RecycleBinMappingDictionary.Values.Where(t => t.RecycledDateTimeUtc < thresholdDateTime).Select(t => t.RecycleBinLabel);
        }
    }
}
