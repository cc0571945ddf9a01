using Android.Graphics;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    /// <summary>
    /// Lookup tables shared across the launcher. Readonly fields still allow element writes, so
    /// callers must treat these arrays as read-only.
    /// </summary>
    public static class BaseConstants
    {
        // Background colours of contact thumbnails; a contact keeps its colour (contact id modulo the count).
        public static readonly Color[] ThumbnailColors =
        {
            Color.ParseColor("#0078D7"), Color.ParseColor("#E81123"), Color.ParseColor("#107C10"), Color.ParseColor("#FF8C00"),
            Color.ParseColor("#5C2D91"), Color.ParseColor("#008272"), Color.ParseColor("#B4009E"), Color.ParseColor("#767676")
        };

        // What can be dropped into a desktop folder: no widgets, folders or the recycle bin.
        public static readonly HashSet<AppType> AppTypesWhichCanGoInAFolder = new HashSet<AppType>
        {
            AppType.App, AppType.Shortcut, AppType.File, AppType.SystemFileShortcut, AppType.SystemFolderShortcut
        };

        // The search view's extra search engines: icon and query URI by the same index (the order of the search_engine_tooltips array).
        public static readonly int[] SearchEngineIconResources =
        {
            Resource.String.icon_bing, Resource.String.icon_google, Resource.String.icon_youtube, Resource.String.icon_amazon, Resource.String.icon_reddit
        };

        /// <summary>
        /// Index i must line up with SearchEngineIconResources[i]. {0} receives the search text
        /// exactly as given, so any escaping is up to the caller.
        /// </summary>
        public static readonly string[] searchEngineUriFormat =
        {
            "https://www.bing.com/search?q={0}", "https://www.google.com/search?q={0}", "https://www.youtube.com/results?search_query={0}",
            "https://www.amazon.com/s?k={0}", "https://www.reddit.com/search/?q={0}"
        };
    }
}
