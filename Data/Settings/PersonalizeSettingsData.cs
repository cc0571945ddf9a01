/*
 * Supplies fixed palettes of hex color strings for tiles, theme, badges and desktop. It also
 * supplies two lists of built-in wallpaper drawable resource ids, one for full images and one for
 * thumbnails. All lists are built once in the static constructor and exposed through getter-only
 * properties.
 */
using Com.TalmeRex.Launcher.WinX.Api;

using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data.Settings
{
    public class PersonalizeSettingsData
    {
        public static IList<string> TileColors { get; }

        public static IList<string> ThemeColors { get; }

        public static IList<string> BadgeColors { get; }

        public static IList<string> DesktopColors { get; }

        public static IList<int> WallPaperDrawables { get; }

        public static IList<int> WallPaperThumbnails { get; }

        /// <summary>
        /// Runs once, before any static member is first read, so the lists are never null when
        /// accessed.
        /// </summary>
        static PersonalizeSettingsData()
        {
            // Every entry is a six-digit hex color with a leading #. There are ten theme colors,
            // ten tile colors, nine badge colors and eleven desktop colors.
            var themeColorList = new List<string>
            {
                "#1F1F1F",
                "#270001",
                "#002D4F",
                "#4C4A48",
                "#744DA9",
                "#363242",
                "#084234",
                "#2D0842",
                "#43003B",
                "#607D8B"
            };
            var tileColorList = new List<string>
            {
                "#0056A3",
                "#1C87DB",
                "#BE0050",
                "#0097B9",
                "#677588",
                "#8764B8",
                "#1CBAA0",
                "#009688",
                "#FF9800",
                "#795548"
            };
            var badgeColorList = new List<string>
            {
                "#FF0000",
                "#E35343",
                "#0000FF",
                "#02ACF1",
                "#98CA51",
                "#F7C912",
                "#BFA78B",
                "#A47459",
                "#333233"
            };

            var desktopColorList = new List<string>
            {
                "#018574",
                "#1C87DB",
                "#6DBCFF",
                "#DD3468",
                "#486860",
                "#7E735F",
                "#CA5010",
                "#002D4F",
                "#9897D9",
                "#515C6B",
                "#314221"
            };

            // Position matters here: index i of this list pairs with index i of the thumbnail
            // list, so wallpaper1 pairs with wallpaper1_thumbnail. Both lists hold five entries.
            var wallPaperDrawableList = new List<int>
            {
                Resource.Drawable.wallpaper1,
                Resource.Drawable.wallpaper2,
                Resource.Drawable.wallpaper3,
                Resource.Drawable.wallpaper4,
                Resource.Drawable.wallpaper5,
            };

            var wallPaperThumbnailList = new List<int>
            {
                Resource.Drawable.wallpaper1_thumbnail,
                Resource.Drawable.wallpaper2_thumbnail,
                Resource.Drawable.wallpaper3_thumbnail,
                Resource.Drawable.wallpaper4_thumbnail,
                Resource.Drawable.wallpaper5_thumbnail,
            };

            // Assigned last, so each property gets a fully populated list.
            ThemeColors = themeColorList;
            TileColors = tileColorList;
            BadgeColors = badgeColorList;
            DesktopColors = desktopColorList;
            WallPaperDrawables = wallPaperDrawableList;
            WallPaperThumbnails = wallPaperThumbnailList;
        }
    }
}
