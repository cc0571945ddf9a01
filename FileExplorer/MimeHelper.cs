/*
 * Maps a file name to a MIME type string by its extension, then classifies files as audio, text,
 * image, GIF, video or general media by comparing that string against fixed lists. The static
 * constructor fills one shared lookup table keyed by lower-case extensions without the leading
 * dot. GetMimeType is the only reader of that table, and every Is* check calls it afresh for each
 * name. Unknown or unreadable names come back as "unknown/unknown", which no list contains, so
 * they test false everywhere. An extension therefore counts in a category only if its mapped value
 * appears in that category's list.
 */
using Android.Util;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.TalmeRex.Launcher.WinX.FileExplorer
{
    /// <summary>
    /// File UI helper methods
    /// </summary>
    public static class MimeHelper
    {
        /// <summary>
        /// Log tag, built once in the static constructor.
        /// </summary>
        private static readonly string TAG;
        /// <summary>
        /// Filled once in the static constructor and only read afterwards; the default comparer is
        /// case-sensitive, which is why GetMimeType lowercases the extension first.
        /// </summary>
        private static readonly Dictionary<string, string> MIMETypesDictionary;

        /// <summary>
        /// Runs once before the class is first used. An initializer entry that repeats a key throws
        /// ArgumentException here, after which every member of the class throws
        /// TypeInitializationException.
        /// </summary>
        static MimeHelper()
        {
            // Yields "TalmeRexWinX_MimeHelper" from the type name, so renaming the class changes
            // the tag.
            TAG = "TalmeRexWinX_" + typeof(MimeHelper).Name;

            // Several keys share a value, and some values cross categories: json and xml map to
            // text/plain, mkv to video/mp4, and mka to audio/mpeg. The checks below therefore
            // treat those files as text, video and audio respectively.
            MIMETypesDictionary = new Dictionary<string, string>
            {
                {"3ga" , @"audio/3ga"},
                {"json" , @"text/plain"},
                {"xapk" , @"Application/vnd.android.package-archive"},
                {"apk" , @"Application/vnd.android.package-archive"},
                {"amr" , @"audio/amr"},
                {"vcf" , @"application/vcard"},
                {"ai" , @"application/postscript"},
                {"aif" , @"audio/x-aiff"},
                {"aifc" , @"audio/x-aiff"},
                {"aiff" , @"audio/x-aiff"},
                {"asc" , @"text/plain"},
                {"atom" , @"application/atom+xml"},
                {"au" , @"audio/basic"},
                {"avi" , @"video/x-msvideo"},
                {"bcpio" , @"application/x-bcpio"},
                {"bin" , @"application/octet-stream"},
                {"bmp" , @"image/bmp"},
                {"cdf" , @"application/x-netcdf"},
                {"cgm" , @"image/cgm"},
                {"class" , @"application/octet-stream"},
                {"cpio" , @"application/x-cpio"},
                {"cpt" , @"application/mac-compactpro"},
                {"csh" , @"application/x-csh"},
                {"css" , @"text/css"},
                {"dcr" , @"application/x-director"},
                {"dif" , @"video/x-dv"},
                {"dir" , @"application/x-director"},
                {"djv" , @"image/vnd.djvu"},
                {"djvu" , @"image/vnd.djvu"},
                {"dll" , @"application/octet-stream"},
                {"dmg" , @"application/octet-stream"},
                {"dms" , @"application/octet-stream"},
                {"doc" , @"application/msword"},
                {"docx" , @"application/vnd.openxmlformats-officedocument.wordprocessingml.document"},
                {"dotx" , @"application/vnd.openxmlformats-officedocument.wordprocessingml.template"},
                {"docm" , @"application/vnd.ms-word.document.macroEnabled.12"},
                {"dotm" , @"application/vnd.ms-word.template.macroEnabled.12"},
                {"dtd" , @"application/xml-dtd"},
                {"dv" , @"video/x-dv"},
                {"dvi" , @"application/x-dvi"},
                {"dxr" , @"application/x-director"},
                {"eps" , @"application/postscript"},
                {"etx" , @"text/x-setext"},
                {"exe" , @"application/octet-stream"},
                {"ez" , @"application/andrew-inset"},
                {"gif" , @"image/gif"},
                {"gram" , @"application/srgs"},
                {"grxml" , @"application/srgs+xml"},
                {"gtar" , @"application/x-gtar"},
                {"hdf" , @"application/x-hdf"},
                {"hqx" , @"application/mac-binhex40"},
                {"htm" , @"text/html"},
                {"html" , @"text/html"},
                {"ice" , @"x-conference/x-cooltalk"},
                {"ico" , @"image/x-icon"},
                {"ics" , @"text/calendar"},
                {"ief" , @"image/ief"},
                {"ifb" , @"text/calendar"},
                {"iges" , @"model/iges"},
                {"igs" , @"model/iges"},
                {"jnlp" , @"application/x-java-jnlp-file"},
                {"jp2" , @"image/jp2"},
                {"jpe" , @"image/jpeg"},
                {"jpeg" , @"image/jpeg"},
                {"jpg" , @"image/jpeg"},
                {"js" , @"application/x-javascript"},
                {"kar" , @"audio/midi"},
                {"latex" , @"application/x-latex"},
                {"lha" , @"application/octet-stream"},
                {"lzh" , @"application/octet-stream"},
                {"m3u" , @"audio/x-mpegurl"},
                {"m4a" , @"audio/mp4a-latm"},
                {"m4b" , @"audio/mp4a-latm"},
                {"m4p" , @"audio/mp4a-latm"},
                {"m4u" , @"video/vnd.mpegurl"},
                {"m4v" , @"video/x-m4v"},
                {"mac" , @"image/x-macpaint"},
                {"man" , @"application/x-troff-man"},
                {"mathml" , @"application/mathml+xml"},
                {"me" , @"application/x-troff-me"},
                {"mesh" , @"model/mesh"},
                {"mid" , @"audio/midi"},
                {"midi" , @"audio/midi"},
                {"mif" , @"application/vnd.mif"},
                {"mka" , @"audio/mpeg"},
                {"mkv" , @"video/mp4"},
                {"mov" , @"video/quicktime"},
                {"movie" , @"video/x-sgi-movie"},
                {"mp2" , @"audio/mpeg"},
                {"mp3" , @"audio/mpeg"},
                {"mp4" , @"video/mp4"},
                {"mpe" , @"video/mpeg"},
                {"mpeg" , @"video/mpeg"},
                {"mpg" , @"video/mpeg"},
                {"mpga" , @"audio/mpeg"},
                {"ms" , @"application/x-troff-ms"},
                {"msh" , @"model/mesh"},
                {"mxu" , @"video/vnd.mpegurl"},
                {"nc" , @"application/x-netcdf"},
                {"oda" , @"application/oda"},
                {"oga" , @"audio/oga"},
                {"ogg" , @"application/ogg"},
                {"opus" , @"audio/opus"},
                {"pbm" , @"image/x-portable-bitmap"},
                {"pct" , @"image/pict"},
                {"pdb" , @"chemical/x-pdb"},
                {"pdf" , @"application/pdf"},
                {"pgm" , @"image/x-portable-graymap"},
                {"pgn" , @"application/x-chess-pgn"},
                {"pic" , @"image/pict"},
                {"pict" , @"image/pict"},
                {"png" , @"image/png"},
                {"pnm" , @"image/x-portable-anymap"},
                {"pnt" , @"image/x-macpaint"},
                {"pntg" , @"image/x-macpaint"},
                {"ppm" , @"image/x-portable-pixmap"},
                {"ppt" , @"application/vnd.ms-powerpoint"},
                {"pptx" , @"application/vnd.openxmlformats-officedocument.presentationml.presentation"},
                {"potx" , @"application/vnd.openxmlformats-officedocument.presentationml.template"},
                {"ppsx" , @"application/vnd.openxmlformats-officedocument.presentationml.slideshow"},
                {"ppam" , @"application/vnd.ms-powerpoint.addin.macroEnabled.12"},
                {"pptm" , @"application/vnd.ms-powerpoint.presentation.macroEnabled.12"},
                {"potm" , @"application/vnd.ms-powerpoint.template.macroEnabled.12"},
                {"ppsm" , @"application/vnd.ms-powerpoint.slideshow.macroEnabled.12"},
                {"ps" , @"application/postscript"},
                {"qt" , @"video/quicktime"},
                {"qti" , @"image/x-quicktime"},
                {"qtif" , @"image/x-quicktime"},
                {"ra" , @"audio/x-pn-realaudio"},
                {"ram" , @"audio/x-pn-realaudio"},
                {"ras" , @"image/x-cmu-raster"},
                {"rdf" , @"application/rdf+xml"},
                {"rgb" , @"image/x-rgb"},
                {"rm" , @"application/vnd.rn-realmedia"},
                {"roff" , @"application/x-troff"},
                {"rtf" , @"text/rtf"},
                {"rtx" , @"text/richtext"},
                {"sgm" , @"text/sgml"},
                {"sgml" , @"text/sgml"},
                {"sh" , @"application/x-sh"},
                {"shar" , @"application/x-shar"},
                {"silo" , @"model/mesh"},
                {"sit" , @"application/x-stuffit"},
                {"skd" , @"application/x-koan"},
                {"skm" , @"application/x-koan"},
                {"skp" , @"application/x-koan"},
                {"skt" , @"application/x-koan"},
                {"smi" , @"application/smil"},
                {"smil" , @"application/smil"},
                {"snd" , @"audio/basic"},
                {"so" , @"application/octet-stream"},
                {"spl" , @"application/x-futuresplash"},
                {"src" , @"application/x-wais-source"},
                {"sv4cpio" , @"application/x-sv4cpio"},
                {"sv4crc" , @"application/x-sv4crc"},
                {"svg" , @"image/svg+xml"},
                {"swf" , @"application/x-shockwave-flash"},
                {"t" , @"application/x-troff"},
                {"tar" , @"application/x-tar"},
                {"tcl" , @"application/x-tcl"},
                {"tex" , @"application/x-tex"},
                {"texi" , @"application/x-texinfo"},
                {"texinfo" , @"application/x-texinfo"},
                {"tif" , @"image/tiff"},
                {"tiff" , @"image/tiff"},
                {"tr" , @"application/x-troff"},
                {"tsv" , @"text/tab-separated-values"},
                {"txt" , @"text/plain"},
                {"ustar" , @"application/x-ustar"},
                {"vcd" , @"application/x-cdlink"},
                {"vrml" , @"model/vrml"},
                {"vxml" , @"application/voicexml+xml"},
                {"wav" , @"audio/x-wav"},
                {"wbmp" , @"image/vnd.wap.wbmp"},
                {"wbmxl" , @"application/vnd.wap.wbxml"},
                {"wma" , @"audio/wma"},
                {"wml" , @"text/vnd.wap.wml"},
                {"wmlc" , @"application/vnd.wap.wmlc"},
                {"wmls" , @"text/vnd.wap.wmlscript"},
                {"wmlsc" , @"application/vnd.wap.wmlscriptc"},
                {"wrl" , @"model/vrml"},
                {"xbm" , @"image/x-xbitmap"},
                {"xht" , @"application/xhtml+xml"},
                {"xhtml" , @"application/xhtml+xml"},
                {"xls" , @"application/vnd.ms-excel"},
                {"xml" , @"text/plain"},
                {"xpm" , @"image/x-xpixmap"},
                {"xsl" , @"application/xml"},
                {"xlsx" , @"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"},
                {"xltx" , @"application/vnd.openxmlformats-officedocument.spreadsheetml.template"},
                {"xlsm" , @"application/vnd.ms-excel.sheet.macroEnabled.12"},
                {"xltm" , @"application/vnd.ms-excel.template.macroEnabled.12"},
                {"xlam" , @"application/vnd.ms-excel.addin.macroEnabled.12"},
                {"xlsb" , @"application/vnd.ms-excel.sheet.binary.macroEnabled.12"},
                {"xslt" , @"application/xslt+xml"},
                {"xul" , @"application/vnd.mozilla.xul+xml"},
                {"xwd" , @"image/x-xwindowdump"},
                {"xyz" , @"chemical/x-xyz"},
                {"zip" , @"application/zip"},
            };
        }

        /// <summary>
        /// Returns the mapped type, or "unknown/unknown" for a missing, unlisted or failing name.
        /// For example, "Song.MP3" gives "audio/mpeg", while "backup.tar.gz" looks up "gz" and
        /// gives "unknown/unknown".
        /// </summary>
        public static string GetMimeType(string fileName)
        {
            // Exceptions are caught and logged, so callers, including every Is* method, get the
            // fallback string instead of an exception.
            try
            {
                // Path.GetExtension takes the text from the last dot after the last directory
                // separator, dot included, and returns an empty string when there is none. A null
                // name makes it return null, so ToLowerInvariant throws and the catch below
                // handles it.
                string ext = Path.GetExtension(fileName).ToLowerInvariant();
                // Names without an extension, such as README, skip the lookup and reach the
                // fallback.
                if (!string.IsNullOrEmpty(ext))
                {
                    // Drops the leading dot, so ".pdf" becomes "pdf", the form the table keys use.
                    ext = ext.Remove(0, 1);
                    // A name that is only an extension, such as .bashrc, still yields "bashrc"
                    // here and simply misses the table.
                    if (MIMETypesDictionary.ContainsKey(ext))
                    {
                        return MIMETypesDictionary[ext];
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception under TAG at error level.
                Log.Error(TAG, $"{nameof(GetMimeType)}. Exception: {ex}");
            }

            // This fallback is shared by unlisted extensions, names without an extension, and
            // exceptions.
            return "unknown/unknown";
        }

        /// <summary>
        /// True for ten fixed strings. ogg counts through application/ogg, while m4a, aif and ra
        /// map to types outside this list and return false.
        /// </summary>
        public static bool IsAudioFile(string fileName)
        {
            string mimeType = GetMimeType(fileName);

            // These are exact, case-sensitive matches against table values: au and snd both reach
            // audio/basic, and kar, mid and midi reach audio/midi.
            return mimeType == "audio/basic" || mimeType == "audio/x-wav" || mimeType == "application/ogg" || mimeType == "audio/mpeg" || mimeType == "audio/midi" || mimeType == "audio/oga" ||
                   mimeType == "audio/3ga" || mimeType == "audio/amr" || mimeType == "audio/opus" || mimeType == "audio/wma";
        }

        /// <summary>
        /// json, xml, asc and txt all map to text/plain, so data.json returns true, while html and
        /// rtf map to other text types and return false.
        /// </summary>
        public static bool IsTextFile(string fileName)
        {
            string mimeType = GetMimeType(fileName);

            // text/css, text/sgml and text/tab-separated-values cover css, sgm, sgml and tsv.
            return mimeType == "text/plain" || mimeType == "text/css" || mimeType == "text/sgml" || mimeType == "text/tab-separated-values";
        }

        /// <summary>
        /// Accepts only the jpeg, bmp, gif and png types, reached through jpg, jpeg, jpe, bmp, gif
        /// and png; svg, tif and ico map elsewhere and return false.
        /// </summary>
        public static bool IsImageFile(string fileName)
        {
            string mimeType = GetMimeType(fileName);

            return mimeType == "image/jpeg" || mimeType == "image/bmp" || mimeType == "image/gif" || mimeType == "image/png";
        }

        /// <summary>
        /// Narrower than IsImageFile: only the gif extension maps to image/gif, so true here
        /// implies IsImageFile is true as well.
        /// </summary>
        public static bool IsGifImageFile(string fileName)
        {
            string mimeType = GetMimeType(fileName);
            return mimeType == "image/gif";
        }

        /// <summary>
        /// Only video/mp4 counts, which both mp4 and mkv map to; mov, avi, mpg and m4v map to other
        /// video types and return false.
        /// </summary>
        public static bool IsVideoFile(string fileName)
        {
            string mimeType = GetMimeType(fileName);

            return mimeType == "video/mp4";
        }

        /// <summary>
        /// The union of the image, video, text and audio lists above, so text files such as
        /// notes.txt count as media here.
        /// </summary>
        public static bool IsMediaFile(string fileName)
        {
            // A single lookup feeds all nineteen comparisons. Because this list repeats the
            // strings of the four narrower checks, it must be kept in step with them by hand.
            string mimeType = GetMimeType(fileName);

            return mimeType == "image/jpeg" || mimeType == "image/bmp" || mimeType == "image/gif" || mimeType == "image/png" ||
                   mimeType == "video/mp4" || mimeType == "text/plain" || mimeType == "text/css" ||
                   mimeType == "text/sgml" || mimeType == "text/tab-separated-values" ||
                   mimeType == "audio/basic" || mimeType == "audio/x-wav" || mimeType == "application/ogg" || mimeType == "audio/mpeg" || mimeType == "audio/midi" || mimeType == "audio/oga" ||
                    mimeType == "audio/3ga" || mimeType == "audio/amr" || mimeType == "audio/opus" || mimeType == "audio/wma";
        }
    }
}
