/*
 * Wraps FastZip so that zipping and unzipping report success as a boolean, with any exception
 * returning false.
 */
using ICSharpCode.SharpZipLib.Zip;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public class ZipUtility
    {
        public static bool TryUnzip(string zipFileName)
        {
            try
            {
                FastZip fastZip = new FastZip();

                // The extraction folder is the path cut before the last ".zip", so "a/b.zip"
                // extracts into "a/b"; without a match past index 0 the zip path itself is used.
                int targetFileSearchResult = zipFileName.LastIndexOf(".zip");

                string targetDirectory = zipFileName;

                if (targetFileSearchResult > 0)
                {
                    targetDirectory = zipFileName.Substring(0, targetFileSearchResult);
                }

                fastZip.ExtractZip(zipFileName, targetDirectory, null);
                return true;
            }
            catch { return false; }
        }

        public static bool TryZip(string sourceDirectory)
        {
            try
            {
                string zipfileName = sourceDirectory + ".zip";

                FastZip fastZip = new FastZip();
                // Recurses into subdirectories, and the empty file and directory filters leave
                // every entry included, writing sourceDirectory + ".zip".
                fastZip.CreateZip(zipfileName, sourceDirectory, true, string.Empty, string.Empty);
                return true;
            }
            catch { return false; }
        }
    }
}
