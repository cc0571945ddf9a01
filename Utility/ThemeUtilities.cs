/*
 * Supplies theme-dependent colors to the launcher UI, computing each one lazily and caching it in
 * a static nullable field until a reset clears it. OnActivityCreateSetTheme picks the dark or
 * light style from the color scheme, stores the result in IsDarkMode and clears the cache, so
 * later getters recompute for the new mode. Most window, button and outline colors are built
 * together by InitializeColors under a lock, while text colors come from theme attributes through
 * FetchColor, and the divider, tile and taskbar colors are computed one by one. Theme hex strings
 * get their alpha digits rewritten from a transparency percentage by AddTransparencyToColor and
 * ConvertToHex.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Graphics;
using Android.Util;
using AndroidX.AppCompat.View.Menu;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using AndroidX.AppCompat.App;
using Android.Runtime;
using Android.Graphics.Drawables;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    /// <summary>
    /// All members are static, so one cache is shared by every activity in the process.
    /// </summary>
    public class ThemeUtilities
    {
        /// <summary>
        /// Guards only InitializeColors; the getters test their fields outside the lock.
        /// </summary>
        private static readonly object lockOject = new object();

        #region Colors

        /// <summary>
        /// In every field below, null means not yet computed for the current theme.
        /// </summary>
        private static Color? myTextColor;

        private static Color? myDullTextColor;

        private static Color? myTextContrastColor;

        private static Color? myDullTextContrastColor;
        private static Color? myLessDullTextContrastColor;

        /// <summary>
        /// Not cleared by ResetColors, so the first resolved divider color is kept.
        /// </summary>
        private static Color? dividerMask;
        private static Color? outlineColor1;
        private static Color? dynamicViewOutlineColor;

        private static Color? windowColor;
        private static Color? windowColorWithTransparency;
        private static Color? windowContentColor;

        private static Color? windowColorGradient1;
        private static Color? windowColorGradient2;

        private static Color? unpressedButtonColor;
        private static Color? searchViewBackgroundColor;

        private static Color? pressedButtonColor;
        private static Color? iconizedButtonColor;

        private static Color? themeColorWithTransparency;
        private static Color? taskbarColorWithTransparency;
        private static Color? themeColorWithNoTransparency;

        /// <summary>
        /// Cleared only by ResetTileColor, not by ResetColors.
        /// </summary>
        private static Color? hardCodedTileColor;

        #endregion

        public static void OnActivityCreateSetTheme(AppCompatActivity activity)
        {
            var launcherSettings = MainActivityBase.MainActivityInstance.LauncherSettings;
            var colorScheme = launcherSettings.ColorScheme;

            // The cache is cleared before the mode is decided, so no color from the previous mode
            // survives into getters called after SetTheme.
            ResetColors();

            var isDarkMode = false;

            // Light and any other scheme leave isDarkMode false.
            switch (colorScheme)
            {
                case ColorScheme.Dark:
                    isDarkMode = true;
                    break;

                case ColorScheme.System:
                    var currentMode = (int)activity.Resources.Configuration.UiMode;

                    // The night bits of the configuration's UI mode tell whether the system is
                    // currently in dark mode.
                    isDarkMode = (currentMode & (int)UiMode.NightYes) > 0;
                    break;
            }

            // Stored on the settings because InitializeColors and
            // ChangeNonTransparentThemeColorWeight read IsDarkMode rather than the scheme.
            launcherSettings.IsDarkMode = isDarkMode;

            var newStyle = isDarkMode ? Resource.Style.DarkTheme : Resource.Style.LightTheme;

            activity.SetTheme(newStyle);
        }

        public static void ResetColors()
        {
            myTextColor = null;
            myDullTextColor = null;
            myDullTextContrastColor = null;
            myLessDullTextContrastColor = null;
            myTextContrastColor = null;
            outlineColor1 = null;
            dynamicViewOutlineColor = null;

            windowColor = null;
            windowColorWithTransparency = null;
            windowContentColor = null;

            windowColorGradient1 = null;
            windowColorGradient2 = null;

            themeColorWithTransparency = null;
            taskbarColorWithTransparency = null;
            themeColorWithNoTransparency = null;

            unpressedButtonColor = null;

            pressedButtonColor = null;
            searchViewBackgroundColor = null;
            iconizedButtonColor = null;
        }

        /// <summary>
        /// Clears only the taskbar color; its getter then recomputes that one value without running
        /// InitializeColors.
        /// </summary>
        public static void ResetTaskbarColorWithTransparency()
        {
            taskbarColorWithTransparency = null;
        }

        public static Color MyTextColor
        {
            get
            {
                // Resolved from the main activity's current theme; FetchColor returns white if
                // resolution throws, and that white is cached.
                if (!myTextColor.HasValue)
                {
                    myTextColor = FetchColor(Resource.Attribute.my_text_color);
                }

                return myTextColor.Value;
            }
        }

        public static Color MyDullTextColor
        {
            get
            {
                if (!myDullTextColor.HasValue)
                {
                    myDullTextColor = FetchColor(Resource.Attribute.my_dull_text_color);
                }

                return myDullTextColor.Value;
            }
        }

        public static Color DividerMask
        {
            get
            {
                if (!dividerMask.HasValue)
                {
                    var mainActivity = MainActivityBase.MainActivityInstance;

                    dividerMask = BaseUtilities.ConvertColorResourceToColor(mainActivity, Resource.Color.dividerMask);
                }

                return dividerMask.Value;
            }
        }

        public static Color MyDullTextContrastColor
        {
            get
            {
                if (!myDullTextContrastColor.HasValue)
                {
                    myDullTextContrastColor = FetchColor(Resource.Attribute.my_dull_text_contrast_color);
                }

                return myDullTextContrastColor.Value;
            }
        }

        public static Color MyLessDullTextContrastColor
        {
            get
            {
                if (!myLessDullTextContrastColor.HasValue)
                {
                    myLessDullTextContrastColor = FetchColor(Resource.Attribute.my_less_dull_text_contrast_color);
                }

                return myLessDullTextContrastColor.Value;
            }
        }

        public static Color MyTextContrastColor
        {
            get
            {
                if (!myTextContrastColor.HasValue)
                {
                    myTextContrastColor = FetchColor(Resource.Attribute.my_text_contrast_color);
                }

                return myTextContrastColor.Value;
            }
        }

        public static void ResetTileColor()
        {
            hardCodedTileColor = null;
        }

        public static Color TileColor
        {
            get
            {
                var mainActivity = MainActivityBase.MainActivityInstance;

                // The hard-coded color is parsed and cached even when the theme-color branch is
                // returned, so an invalid TilesColor string makes ParseColor throw here.
                if (!hardCodedTileColor.HasValue)
                {
                    hardCodedTileColor = Color.ParseColor(mainActivity.LauncherSettings.TilesColor);
                }

                // With the flag false, tiles follow the theme's unpressed button color.
                if (!mainActivity.LauncherSettings.DoNotShowTilesInThemeColor)
                {
                    return ThemeUtilities.UnpressedButtonColor;
                }
                else
                {
                    return hardCodedTileColor.Value;
                }
            }
        }

        public static Color ThemeColorWithNoTransparency
        {
            get
            {
                if (!themeColorWithNoTransparency.HasValue)
                {
                    // Any one of these getters fills the whole batch of window, button and outline
                    // colors.
                    InitializeColors();
                }

                return themeColorWithNoTransparency.Value;
            }
        }


        public static Color ThemeColorWithTransparency
        {
            get
            {
                if (!themeColorWithTransparency.HasValue)
                {
                    InitializeColors();
                }

                return themeColorWithTransparency.Value;
            }
        }

        public static Color TaskbarColorWithTransparency
        {
            get
            {
                if (!taskbarColorWithTransparency.HasValue)
                {
                    // Computed alone, so a taskbar transparency change needs only
                    // ResetTaskbarColorWithTransparency.
                    taskbarColorWithTransparency = GetTaskbarColorWithTransparency(MainActivityBase.MainActivityInstance);
                }

                return taskbarColorWithTransparency.Value;
            }
        }

        public static Color OutlineColor1
        {
            get
            {
                if (!outlineColor1.HasValue)
                {
                    InitializeColors();
                }

                return outlineColor1.Value;
            }
        }

        public static Color DynamicViewOutlineColor
        {
            get
            {
                if (!dynamicViewOutlineColor.HasValue)
                {
                    InitializeColors();
                }
                return dynamicViewOutlineColor.Value;
            }
        }



        public static Color WindowColor
        {
            get
            {
                if (!windowColor.HasValue)
                {
                    InitializeColors();
                }

                return windowColor.Value;
            }
        }

        public static Color WindowColorWithTransparency
        {
            get
            {
                if (!windowColorWithTransparency.HasValue)
                {
                    InitializeColors();
                }

                return windowColorWithTransparency.Value;
            }
        }


        public static Color WindowContentColor
        {
            get
            {
                if (!windowContentColor.HasValue)
                {
                    InitializeColors();
                }

                return windowContentColor.Value;
            }
        }

        public static Color WindowColorGradient1
        {
            get
            {
                if (!windowColorGradient1.HasValue)
                {
                    InitializeColors();
                }

                return windowColorGradient1.Value;
            }
        }


        public static Color WindowColorGradient2
        {
            get
            {
                if (!windowColorGradient2.HasValue)
                {
                    InitializeColors();
                }
                return windowColorGradient2.Value;
            }
        }


        public static Color IconizedButtonColor
        {
            get
            {
                if (!iconizedButtonColor.HasValue)
                {
                    InitializeColors();
                }
                return iconizedButtonColor.Value;
            }
        }

        public static Color UnpressedButtonColor
        {
            get
            {
                if (!unpressedButtonColor.HasValue)
                {
                    InitializeColors();
                }

                return unpressedButtonColor.Value;
            }
        }

        public static Color SearchViewBackgroundColor
        {
            get
            {
                if (!searchViewBackgroundColor.HasValue)
                {
                    InitializeColors();
                }

                return searchViewBackgroundColor.Value;
            }
        }

        public static Color PressedButtonColor
        {
            get
            {
                if (!pressedButtonColor.HasValue)
                {
                    InitializeColors();
                }

                return pressedButtonColor.Value;
            }
        }

        private static void InitializeColors()
        {
            lock (lockOject)
            {
                // windowContentColor serves as the marker for a finished batch, so a second thread
                // that waited for the lock returns without recomputing.
                if (windowContentColor.HasValue)
                {
                    return;
                }

                var mainActivity = MainActivityBase.MainActivityInstance;
                var launcherSettings = mainActivity.LauncherSettings;

                // The taskbar color is also refilled here, overwriting any value computed by its
                // own getter.
                themeColorWithTransparency = GetThemeColorWithTransparency(mainActivity);
                taskbarColorWithTransparency = GetTaskbarColorWithTransparency(mainActivity);

                themeColorWithNoTransparency = GetThemeColorWithNoTransparency(mainActivity);

                var gradient0Mask = BaseUtilities.ConvertColorResourceToColor(mainActivity, Resource.Color.gradient0Mask);
                var gradient1Mask = BaseUtilities.ConvertColorResourceToColor(mainActivity, Resource.Color.gradient1Mask);
                var gradient2Mask = BaseUtilities.ConvertColorResourceToColor(mainActivity, Resource.Color.gradient2Mask);

                if (launcherSettings.IsDarkMode)
                {
                    // SuperDarkMode replaces the three gradient mask colors with pure black.
                    windowContentColor = launcherSettings.SuperDarkMode ? Color.Black : gradient0Mask;
                    windowColorGradient1 = launcherSettings.SuperDarkMode ? Color.Black : gradient1Mask;
                    windowColorGradient2 = launcherSettings.SuperDarkMode ? Color.Black : gradient2Mask;
                }
                else
                {
                    // In light mode the content and gradient colors are the theme color with alpha
                    // set by AddAlphaToColor, using 20, 25 and 30 for the three layers.
                    windowContentColor = GetTonedDownThemeColor(mainActivity, 20);

                    windowColorGradient1 = GetTonedDownThemeColor(mainActivity, 25);
                    windowColorGradient2 = GetTonedDownThemeColor(mainActivity, 30);
                }

                if (launcherSettings.IsDarkMode)
                {
                    // The dark window color is the translucent theme color passed through
                    // ChangeColorWeight with 80.
                    windowColor = launcherSettings.SuperDarkMode ? Color.Black : GetWeightedThemeColor(mainActivity, 80);
                    pressedButtonColor = BaseUtilities.ConvertColorResourceToColor(mainActivity, Resource.Color.buttonPressedMaskDark);
                    unpressedButtonColor = BaseUtilities.ConvertColorResourceToColor(mainActivity, Resource.Color.buttonReleasedMaskDark);
                    searchViewBackgroundColor = BaseUtilities.ConvertColorResourceToColor(mainActivity, Resource.Color.searchViewMaskDark);
                    // In dark mode iconized buttons share the unpressed button color; in light
                    // mode they use the second gradient color.
                    iconizedButtonColor = unpressedButtonColor;
                }
                else
                {
                    // The light window color comes from the text contrast theme attribute.
                    windowColor = MyTextContrastColor;
                    iconizedButtonColor = windowColorGradient2;
                    pressedButtonColor = BaseUtilities.ConvertColorResourceToColor(mainActivity, Resource.Color.buttonPressedMaskLight);
                    unpressedButtonColor = BaseUtilities.ConvertColorResourceToColor(mainActivity, Resource.Color.buttonReleasedMaskLight);
                    searchViewBackgroundColor = BaseUtilities.ConvertColorResourceToColor(mainActivity, Resource.Color.searchViewMaskLight);
                }

                // windowColor has a value here because both branches above assign it.
                windowColorWithTransparency = GetTranslucentColor(windowColor.Value, launcherSettings.TransparencyPercentage);
                // Both outline colors share one value, the opaque theme color moved toward black
                // or white by a weight of 0.9.
                dynamicViewOutlineColor = ChangeNonTransparentThemeColorWeight(.9);
                outlineColor1 = dynamicViewOutlineColor;
            }
        }

        /// <summary>
        /// Recomputes from the opaque theme color on every call, with no caching; light mode
        /// darkens each channel and dark mode lightens it, so with weight 0.9 a channel of 200
        /// becomes 180 in light mode and 206 in dark mode.
        /// </summary>
        public static Color ChangeNonTransparentThemeColorWeight(double weight)
        {
            var mainActivity = MainActivityBase.MainActivityInstance;
            var themeColorWithNoTransparency = GetThemeColorWithNoTransparency(mainActivity);

            var redPart = ConvertColorPartWeight(!mainActivity.LauncherSettings.IsDarkMode, themeColorWithNoTransparency.R, weight);
            var greenPart = ConvertColorPartWeight(!mainActivity.LauncherSettings.IsDarkMode, themeColorWithNoTransparency.G, weight);
            var bluePart = ConvertColorPartWeight(!mainActivity.LauncherSettings.IsDarkMode, themeColorWithNoTransparency.B, weight);

            var color = BaseUtilities.GetColorFromRGBA(redPart, greenPart, bluePart, 1, true);

            return color;
        }

        /// <summary>
        /// Darkening scales the channel toward 0, for example 200 × 0.9 = 180; otherwise the gap to
        /// 255 is scaled, for example 255 − (int)(55 × 0.9) = 255 − 49 = 206.
        /// </summary>
        public static int ConvertColorPartWeight(bool makeItDarker, int colorPart, double weight)
        {
            if (makeItDarker)
            {
                return (int)(colorPart * weight);
            }
            else
            {
                return 255 - (int)((255 - colorPart) * (weight));
            }
        }

        private static Color FetchColor(int colorResource)
        {
            try
            {
                TypedValue typedValue = new TypedValue();
                var mainActivity = MainActivityBase.MainActivityInstance;

                // Passing true resolves references, so an attribute that points to a color
                // resource yields the final color value in Data.
                mainActivity.Theme.ResolveAttribute(colorResource, typedValue, true);

                return ConvertToColor(typedValue.Data);
            }
            catch
            {
                // Any failure, including a missing main activity, gives white.
                return Color.White;
            }
        }

        private static Color ConvertToColor(int colorInt)
        {
            // Only the red, green and blue parts of the resolved int are used; the alpha passed on
            // is 255.
            var redPart = Color.GetRedComponent(colorInt);
            var greenPart = Color.GetGreenComponent(colorInt);
            var bluePart = Color.GetBlueComponent(colorInt);

            Color color = BaseUtilities.GetColorFromRGBA(redPart, greenPart, bluePart, 255, false);
            return color;
        }

        private static Color GetTonedDownThemeColor(MainActivityBase mainActivity, int alphaNumber)
        {
            // A percentage of 100 sets the alpha digits to "00", and AddAlphaToColor then applies
            // alphaNumber to that color.
            var color = GetTranslucentColor(mainActivity.LauncherSettings.ThemeColor, 100);
            return BaseUtilities.AddAlphaToColor(color, alphaNumber);
        }

        private static Color GetWeightedThemeColor(MainActivityBase mainActivity, int multiplierPercentage)
        {
            return BaseUtilities.ChangeColorWeight(GetThemeColorWithTransparency(mainActivity), multiplierPercentage, true);
        }

        private static Color GetThemeColorWithTransparency(MainActivityBase mainActivity)
        {
            var launcherSettings = mainActivity.LauncherSettings;
            return GetTranslucentColor(launcherSettings.ThemeColor, launcherSettings.TransparencyPercentage);
        }

        private static Color GetTaskbarColorWithTransparency(MainActivityBase mainActivity)
        {
            var launcherSettings = mainActivity.LauncherSettings;
            return GetTranslucentColor(launcherSettings.ThemeColor, launcherSettings.TaskbarTransparencyPercentage);
        }

        private static Color GetThemeColorWithNoTransparency(MainActivityBase mainActivity)
        {
            return GetTranslucentColor(mainActivity.LauncherSettings.ThemeColor, 0);
        }

        /// <summary>
        /// Throws ArgumentException when AddTransparencyToColor returns null, that is for a null or
        /// empty code or a percentage above 100.
        /// </summary>
        private static Color GetTranslucentColor(string colorHexCode, int transparencyPercentage)
        {
            var updatedColorCode = AddTransparencyToColor(colorHexCode, transparencyPercentage);

            if (!string.IsNullOrEmpty(updatedColorCode))
            {
                return Color.ParseColor(updatedColorCode);
            }
            else
            {
                throw new ArgumentException($"colorHexCode {colorHexCode} is invalid");
            }
        }

        /// <summary>
        /// Converts the color to hex so that it follows the same alpha-rewriting path as string
        /// colors.
        /// </summary>
        private static Color GetTranslucentColor(Color color, int transparencyPercentage)
        {
            var hex = BaseUtilities.GetHexString(color, true);
            return GetTranslucentColor(hex, transparencyPercentage);
        }

        /// <summary>
        /// Replaces any alpha with one derived from the percentage: "#3366CC" at 20 gives
        /// "#CC3366CC", and "#803366CC" at 20 also gives "#CC3366CC".
        /// </summary>
        private static string AddTransparencyToColor(string colorHexCode, int transparencyPercentage)
        {
            if (!string.IsNullOrEmpty(colorHexCode) && transparencyPercentage <= 100)
            {
                var hexAlpha = ConvertToHex(transparencyPercentage);
                // The first character is dropped without being checked, on the assumption that it
                // is the "#" prefix.
                var after = colorHexCode.Substring(1, colorHexCode.Length - 1);

                // Eight digits are read as AARRGGBB and the old alpha pair is removed; codes of
                // other lengths are kept whole after the new alpha.
                if (after.Length == 8)
                {
                    after = after.Substring(2, after.Length - 2);
                }

                return "#" + hexAlpha + after;
            }

            return null;
        }

        private static string ConvertToHex(int transparencyPercentage)
        {
            // Converts the percentage to an opacity byte: 0 gives 255 ("FF"), 20 gives 204 ("CC"),
            // 95 gives 12 ("C") and 100 gives 0.
            int decNumber = (255 * (100 - transparencyPercentage)) / 100;
            string str = string.Format("{0:X}", decNumber);

            // A single hex digit is padded, so 12 becomes "0C" and 0 becomes "00"; percentages
            // from 0 to 100 always give two digits.
            var hex = (str.Length < 2 ? "0" : "") + str; ;
            return hex;
        }
    }
}
