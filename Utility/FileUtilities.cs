/*
 * Writes, reads and deletes files through Java.IO.File. Write and read failures are reported to
 * the user with a toast built from a formatted string resource and signalled by a false or empty
 * result. The two directory helpers fail silently.
 */
using Java.IO;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Resource = Com.TalmeRex.Launcher.WinX.Resource;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    class FileUtilities
    {
        /// <summary>
        /// Returns true after writing and flushing. On any exception, including a missing parent
        /// directory, it shows a toast naming the file and returns false. A FileWriter opened
        /// without append replaces any existing content.
        /// </summary>
        public static async Task<bool> WriteToFileAsync(MainActivityBase mainActivity, string directory, string fileName, string content)
        {
            try
            {
                var file = new Java.IO.File(directory, fileName);
                if (!file.Exists())
                {
                    file.CreateNewFile();
                }

                using (var fileWriter = new FileWriter(file))
                {
                    await fileWriter.WriteAsync(content);
                    fileWriter.Flush();

                    return true;
                }
            }
            catch
            {
                var messageFormat = mainActivity.GetString(Resource.String.unknownErrorDuringWritingToFileFormat);
                var message = string.Format(messageFormat, fileName);
                BaseUtilities.ShowToast(mainActivity, message);

                return false;
            }
        }

        /// <summary>
        /// Lines are joined without separators, so a file holding "a" and "b" on two lines returns
        /// "ab". A missing file or a read error shows a toast and returns whatever was read so far,
        /// or an empty string if nothing was read.
        /// </summary>
        public static string ReadFromFile(MainActivityBase mainActivity, string directory, string fileName)
        {
            var responseString = string.Empty;
            try
            {
                var file = new Java.IO.File(directory, fileName);
                if (!file.Exists())
                {
                    var messageFormat = mainActivity.GetString(Resource.String.file_explorer_fileNotExistentErrorFormat);
                    var message = string.Format(messageFormat, fileName);
                    BaseUtilities.ShowToast(mainActivity, message);

                    return responseString;
                }

                using (var scanner = new Java.Util.Scanner(file))
                {
                    while (scanner.HasNextLine)
                    {
                        responseString += scanner.NextLine();
                    }
                }
            }
            catch
            {
                var messageFormat = mainActivity.GetString(Resource.String.unknownErrorDuringReadingFromFileFormat);
                var message = string.Format(messageFormat, fileName);
                BaseUtilities.ShowToast(mainActivity, message);
            }

            return responseString;
        }

        /// <summary>
        /// Deletes only the direct children, and the directory itself is kept. Java's Delete fails
        /// on non-empty folders, so subdirectories that have contents remain.
        /// </summary>
        internal static async Task ClearDirectoryAsync(string directoryPath)
        {
            try
            {
                var directory = new Java.IO.File(directoryPath);
                if (directory.Exists())
                {
                    var filesList = await directory.ListFilesAsync();
                    foreach (var file in filesList.ToList())
                    {
                        file.Delete();
                    }
                }
            }
            catch { }
        }

        internal static void DeleteDirectory(string directoryPath)
        {
            try
            {
                var directory = new Java.IO.File(directoryPath);
                if (directory.Exists())
                {
                    var filesList = directory.ListFiles();
                    foreach (var file in filesList.ToList())
                    {
                        if (file.IsDirectory)
                        {
                            // Recursion comes first because Java's File.Delete removes only empty
                            // directories; for a/b/c.txt this deletes c.txt, then b, then a. Each
                            // call has its own catch, so a failure inside one subdirectory stops
                            // only that level while the parent loop continues.
                            DeleteDirectory(file.AbsolutePath);
                        }
                        else
                        {
                            file.Delete();
                        }
                    }

                    directory.Delete();
                }
            }
            catch { }
        }
    }
}
