/*
 * Reads the launcher's size, margin, text, count and color resources once, when an instance is
 * built from the main activity, and exposes them as read-only properties so layout code can use
 * fixed numbers instead of querying resources repeatedly. Dimension values arrive from
 * GetDimension in pixels already scaled by screen density and are truncated to int, while text and
 * label sizes are divided back by Density so they can be used as unscaled text units. A few values
 * are literals or are derived from other fields rather than read from resources. Because
 * everything is captured in the constructor, a configuration change is only reflected by
 * constructing a new instance.
 */
using Android.Graphics;
using Resource = Com.TalmeRex.Launcher.WinX.Resource;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public class DeviceConstants
    {
        /// <summary>
        /// Every property is filled here from context.Resources. Density is read first because the
        /// text-size conversions further down divide by it.
        /// </summary>
        public DeviceConstants(MainActivityBase context)
        {
            // DisplayMetrics.Density is the factor from dp to pixels, for example 1.0 at 160 dpi
            // and 2.75 on a 440 dpi screen.
            Density = context.Resources.DisplayMetrics.Density;

            // These two step values are literals, not resources, so they are the same on every
            // device and are not scaled by density.
            AppSizeIncrement = 1;
            ResizeStep = 2;
            // GetDimension returns a float in pixels and the int cast truncates it. For example,
            // 48dp at density 2.75 gives 132.0 and stays 132, while 13dp gives 35.75, which
            // becomes 35.
            PinnedAppSize = (int)context.Resources.GetDimension(Resource.Dimension.pinnedApp_size);
            IndexLetterHeight = (int)context.Resources.GetDimension(Resource.Dimension.index_letter_height);
            AppSize = (int)context.Resources.GetDimension(Resource.Dimension.appControl_appSize);
            AppMinSize = (int)context.Resources.GetDimension(Resource.Dimension.appControl_minSize);
            AppMaxSize = (int)context.Resources.GetDimension(Resource.Dimension.appControl_maxSize);
            AppDefaultSize = (int)context.Resources.GetDimension(Resource.Dimension.appControl_defaultSize);
            DefaultDesktopPadding = (int)context.Resources.GetDimension(Resource.Dimension.defaultDesktopPadding);
            StartViewDefaultHeight = (int)context.Resources.GetDimension(Resource.Dimension.startView_appListHeight);
            StartViewDefaultWidth = (int)context.Resources.GetDimension(Resource.Dimension.startView_appListWidth);
            StartViewWin11DefaultHeight = (int)context.Resources.GetDimension(Resource.Dimension.startViewWin11_appListHeight);
            StartViewWin11DefaultWidth = (int)context.Resources.GetDimension(Resource.Dimension.startViewWin11_appListWidth);
            MinDistanceToTriggerMove = (int)context.Resources.GetDimension(Resource.Dimension.minDistanceToTriggerMove);
            WideRadius = (int)context.Resources.GetDimension(Resource.Dimension.modern_wideRadius);
            NarrowRadius = (int)context.Resources.GetDimension(Resource.Dimension.modern_narrowRadius);
            ButtonSize = (int)context.Resources.GetDimension(Resource.Dimension.button_size);
            // Derived with integer arithmetic after ButtonSize is read, so it must stay below that
            // line. The multiply comes first so the result is truncated only once; for example,
            // ButtonSize 45 gives 135 / 2 = 67.
            DefaultProfilePicSize = (ButtonSize * 3) / 2;
            TaskBarMinSize = (int)context.Resources.GetDimension(Resource.Dimension.task_bar_min_size);
            TaskBarMaxSize = (int)context.Resources.GetDimension(Resource.Dimension.task_bar_max_size);
            WindowThickness = (int)context.Resources.GetDimension(Resource.Dimension.window_thickness);
            // Reads the same startView_appListWidth resource as StartViewDefaultWidth, so both
            // properties hold the same number.
            StartViewAppListWidth = (int)context.Resources.GetDimension(Resource.Dimension.startView_appListWidth);
            DividerThickness = (int)context.Resources.GetDimension(Resource.Dimension.divider_thickness);
            DefaultCalendarHeight = (int)context.Resources.GetDimension(Resource.Dimension.timePageView_defaultCalendarHeight);
            DefaultCalendarWidth = (int)context.Resources.GetDimension(Resource.Dimension.timePageView_defaultCalendarWidth);
            DefaultSearchViewHeight = (int)context.Resources.GetDimension(Resource.Dimension.searchPageView_defaultHeight);
            DefaultSearchViewWidth = (int)context.Resources.GetDimension(Resource.Dimension.searchPageView_defaultWidth);
            DefaultWidgetViewHeight = (int)context.Resources.GetDimension(Resource.Dimension.widgetPickerView_defaultHeight);
            DefaultWidgetViewWidth = (int)context.Resources.GetDimension(Resource.Dimension.widgetPickerView_defaultWidth);
            DefaultContactsViewHeight = (int)context.Resources.GetDimension(Resource.Dimension.contactsView_defaultHeight);
            DefaultContactsViewWidth = (int)context.Resources.GetDimension(Resource.Dimension.contactsView_defaultWidth);
            MinContactsViewSize = (int)context.Resources.GetDimension(Resource.Dimension.contactsView_minSize);
            MinCalendarSize = (int)context.Resources.GetDimension(Resource.Dimension.timePageView_minCalendarSize);
            MinSearchViewSize = (int)context.Resources.GetDimension(Resource.Dimension.searchPageView_minSize);
            DefaultNotificationHeight = (int)context.Resources.GetDimension(Resource.Dimension.quickActionView_defaultNotificationHeight);
            MinNotificationHeight = (int)context.Resources.GetDimension(Resource.Dimension.quickActionView_minNotificationHeight);
            SideMargin = (int)context.Resources.GetDimension(Resource.Dimension.side_margin);

            // These margins are pixel values like the sizes above, and only the integer cast trims
            // fractions.
            TinyMargin = (int)context.Resources.GetDimension(Resource.Dimension.control_tinyMargin);
            ControlMargin = (int)context.Resources.GetDimension(Resource.Dimension.control_margin);
            MediumMargin = (int)context.Resources.GetDimension(Resource.Dimension.control_mediumMargin);
            WideMargin = (int)context.Resources.GetDimension(Resource.Dimension.control_wideMargin);
            ExtraWideMargin = (int)context.Resources.GetDimension(Resource.Dimension.control_extraWideMargin);
            XXWideMargin = (int)context.Resources.GetDimension(Resource.Dimension.control_xxWideMargin);
            AppViewLabelTopPadding = (int)context.Resources.GetDimension(Resource.Dimension.AppViewLabelTopPadding);
            DistanceThresholdForAppMotion = (int)context.Resources.GetDimension(Resource.Dimension.distanceThresholdForAppMotion);
            TileControlTileWidth = (int)context.Resources.GetDimension(Resource.Dimension.tileControl_tileWidth);
            TileControlTileHeight = (int)context.Resources.GetDimension(Resource.Dimension.tileControl_tileHeight);
            ThumbnailPalatteSize = (int)context.Resources.GetDimension(Resource.Dimension.thumbnailControl_palatteSize);
            ThumbnailImageWidth = (int)context.Resources.GetDimension(Resource.Dimension.thumbnailControl_ImageViewWidth);
            ThumbnailImageHeight = (int)context.Resources.GetDimension(Resource.Dimension.thumbnailControl_ImageViewHeight);
            // GetInteger returns the resource value unchanged, with no density scaling, so these
            // are plain counts and percentages.
            PinnedAppsColumnsCountMax = context.Resources.GetInteger(Resource.Integer.personalize_pinnedAppsColumnsCountMax);
            PinnedAppsColumnsCountMin = context.Resources.GetInteger(Resource.Integer.personalize_pinnedAppsColumnsCountMin);
            PinnedAppsColumnsCountDefault = context.Resources.GetInteger(Resource.Integer.personalize_pinnedAppsColumnsCountDefault);
            MaxTransparencyPercentage = context.Resources.GetInteger(Resource.Integer.personalize_maxTransparencyPercentage);
            DeviceSize = context.Resources.GetInteger(Resource.Integer.deviceSize);
            // The resource integer is compared with 1, and any other value, including 0, means a
            // left-to-right layout.
            IsRtl = context.Resources.GetInteger(Resource.Integer.isRtl) == 1;

            // Text sizes are converted from pixels back to unscaled units by dividing by Density.
            // A 14sp dimension at density 3 and default font scale gives 42 px / 3 = 14. Because
            // sp dimensions also include the user's font scale, the same resource at scale 1.3
            // gives 54.6 / 3 = 18.2, truncated to 18.
            CalendarDateLabelSize = (int)((context.Resources.GetDimension(Resource.Dimension.calendar_dateLabelSize) / Density));
            LargeTextSize = (int)((context.Resources.GetDimension(Resource.Dimension.control_largeTextSize) / Density));
            MediumTextSize = (int)((context.Resources.GetDimension(Resource.Dimension.control_mediumTextSize) / Density));
            TextSize = (int)((context.Resources.GetDimension(Resource.Dimension.control_textSize) / Density));
            SmallTextSize = (int)((context.Resources.GetDimension(Resource.Dimension.control_smallTextSize) / Density));
            TextSize = (int)((context.Resources.GetDimension(Resource.Dimension.control_textSize) / Density));
            XLTextSize = (int)((context.Resources.GetDimension(Resource.Dimension.control_extraLargeTextSize) / Density));
            TinyTextSize = (int)((context.Resources.GetDimension(Resource.Dimension.control_tinyTextSize) / Density));

            // App label sizes use the same pixel-to-unit division, so they compare with the text
            // sizes above and not with AppMinSize or AppMaxSize, which stay in pixels.
            AppLabelMinSize = (int)((context.Resources.GetDimension(Resource.Dimension.appControl_minAppLabelSize) / Density));
            AppLabelMaxSize = (int)((context.Resources.GetDimension(Resource.Dimension.appControl_maxAppLabelSize) / Density));
            AppLabelDefaultSize = (int)((context.Resources.GetDimension(Resource.Dimension.appControl_defaultLabelSize) / Density));

            // Colors are resolved once through BaseUtilities and cached as Color values.
            LauncherBlack = BaseUtilities.ConvertColorResourceToColor(context, Resource.Color.black);
            HyperLinkColor = BaseUtilities.ConvertColorResourceToColor(context, Resource.Color.hyperLinkColor);

            // Holds string resource ids, not drawable ids. In a left-to-right layout, index 0 gets
            // the left arrow and index 1 the right arrow; the two swap when IsRtl is true. Index 2
            // is the up arrow in both directions, and IsRtl must be assigned before this line.
            FolderNavigationButtonIcons = new int[] { IsRtl ? Resource.String.icon_rightArrow : Resource.String.icon_leftArrow,
                IsRtl ? Resource.String.icon_leftArrow : Resource.String.icon_rightArrow,
                Resource.String.icon_upArrow
            };
        }

        public int WideMargin { get; }
        public int ExtraWideMargin { get; }
        public int XXWideMargin { get; }
        public int ControlMargin { get; }
        public int MediumMargin { get; }
        public int TinyMargin { get; }
        public int AppViewLabelTopPadding { get; }
        public int DistanceThresholdForAppMotion { get; }
        public int TileControlTileWidth { get; }
        public int TileControlTileHeight { get; }
        public int ThumbnailPalatteSize { get; }
        public int ThumbnailImageWidth { get; }
        public int ThumbnailImageHeight { get; }
        public int PinnedAppsColumnsCountMax { get; }
        public int PinnedAppsColumnsCountMin { get; }
        public int PinnedAppsColumnsCountDefault { get; }
        public int MaxTransparencyPercentage { get; }
        public int DeviceSize { get; }
        public int ResizeStep { get; }
        public bool IsRtl { get; }
        public int CalendarDateLabelSize { get; }
        public int LargeTextSize { get; }
        public int MediumTextSize { get; private set; }
        public int TextSize { get; }
        public int XLTextSize { get; }
        public int SmallTextSize { get; }
        public int TinyTextSize { get; }
        /// <summary>
        /// Holds the raw density factor used for the text-size conversions, kept as a float so
        /// callers can scale further values without truncation.
        /// </summary>
        public float Density { get; }
        public int PinnedAppSize { get; }
        public int IndexLetterHeight { get; }
        public int DefaultProfilePicSize { get; }
        public int AppSize { get; }
        public int AppMinSize { get; }
        public int ButtonSize { get; }
        public int TaskBarMinSize { get; }
        public int TaskBarMaxSize { get; }
        public int WindowThickness { get; }
        public int StartViewAppListWidth { get; }
        public int AppMaxSize { get; }
        public int AppDefaultSize { get; }
        public int DefaultDesktopPadding { get; }
        public int StartViewDefaultHeight { get; }
        public int StartViewDefaultWidth { get; }
        public int StartViewWin11DefaultHeight { get; }
        public int StartViewWin11DefaultWidth { get; }
        public int MinDistanceToTriggerMove { get; }
        public int WideRadius { get; }
        public int NarrowRadius { get; }
        public int AppSizeIncrement { get; }
        public int DividerThickness { get; }
        public int DefaultCalendarHeight { get; }
        public int DefaultCalendarWidth { get; }
        public int DefaultSearchViewHeight { get; }
        public int DefaultSearchViewWidth { get; }
        public int DefaultWidgetViewHeight { get; }
        public int DefaultWidgetViewWidth { get; }
        public int DefaultContactsViewHeight { get; }
        public int DefaultContactsViewWidth { get; }
        public int MinContactsViewSize { get; }
        public int MinCalendarSize { get; }
        public int MinSearchViewSize { get; }
        public int DefaultNotificationHeight { get; }
        public int MinNotificationHeight { get; }
        public int SideMargin { get; }
        public int AppLabelMinSize { get; }
        public int AppLabelMaxSize { get; }
        public int AppLabelDefaultSize { get; }

        /// <summary>
        /// These agenda-view bounds are fixed numbers returned on every get; they are not read from
        /// resources and not scaled by density.
        /// </summary>
        public int CalendarAgendaViewMinSize { get => 200; }
        public int CalendarAgendaViewMaxSize { get => 750; }

        public int CalendarAgendaViewSizeIncrement { get => 10; }
        /// <summary>
        /// Fixed at -1, so it falls outside the 200 to 750 range above.
        /// </summary>
        public int DefaultCalendarAgendaViewSize { get => -1; }

        public Color LauncherBlack { get; }
        public Color HyperLinkColor { get; }
        public int[] FolderNavigationButtonIcons { get; }
    }
}
