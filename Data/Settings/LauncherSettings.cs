/*
 * Holds the launcher's user settings as one JSON-serialized object and is the place where they are
 * changed at runtime. An instance comes from GetInstance, which loads it through a
 * LocalStorageServiceBase and keeps that service. Most Set/Update methods compare the new value
 * with the stored one, assign it, save the whole object through the service and then, for settings
 * with a visible effect, raise a matching event so views can refresh. Some setters also reset
 * theme colors, open a restart confirmation dialog or call other setters, as the paid-state
 * downgrade does. Read-only helpers derive values from the stored fields, such as Windows 11
 * widths, taskbar orientation and folder or file icons.
 */
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Com.TalmeRex.Launcher.WinX.Data.Settings
{
    /// <summary>
    /// Holds both the persisted state and the methods that change it. A member marked JsonProperty
    /// is written under the quoted key, so renaming a C# property does not disturb stored data, but
    /// changing a key string means values saved under the old key are no longer matched on load. A
    /// member marked JsonIgnore lives only in memory and holds its type default after every load
    /// until code assigns it.
    /// </summary>
    public class LauncherSettings
    {
        /// <summary>
        /// Ceiling returned by GetBrightnessMaxScore while BrightnessMaxScore is still 0 or
        /// negative. It stays in use until UpdateBrightnessMaxScore records a larger score.
        /// </summary>
        const int MaxBrightnessScale = 255;

        /// <summary>
        /// Responsible for storing the view location of each window type
        /// </summary>
        [JsonProperty("windowLocationDictionary")]
        Dictionary<string, WindowViewLocation> WindowLocationDictionary;

        /// <summary>
        /// Storage service that the setters save through. It is JsonIgnore, so deserialization
        /// never restores it, and GetInstance assigns it after loading. An instance built any other
        /// way, such as DefaultSettings, has it null, and each saving method dereferences it in its
        /// SaveSettings call, so the service must be set before any such call.
        /// </summary>
        [JsonIgnore]
        LocalStorageServiceBase localStorageService;

        /// <summary>
        /// Change notifications. Each is raised with this instance as sender and a new empty
        /// EventArgs, and only after the new value has been saved. Several events cover more than
        /// one setting: CalendarSettingChanged, DesktopBackgroundChanged, CellsCountChanged and
        /// FileExplorerQuickAccessShortcutSettingChanged each fire from several setters. A handler
        /// should therefore read the current properties rather than assume which one changed.
        /// </summary>
        public event EventHandler PinnedAppsLabelHideSettingChanged;
        /// <summary>
        /// Raised by SetBackgroundWallpaper and SetDefaultWallpaperIndex unless their boolean
        /// argument suppresses it. SetDesktopColor raises it on every call, and
        /// UpdateStartSlideshowSetting raises it when the slideshow flag changes.
        /// </summary>
        public event EventHandler DesktopBackgroundChanged;
        public event EventHandler DarkAppLabelsSettingChanged;
        public event EventHandler HidePageMarkerSettingChanged;
        public event EventHandler KeepLabelAlwaysBelowIconSettingChanged;
        public event EventHandler HideTaskBarSettingChanged;
        public event EventHandler DisableAnimationsSettingChanged;
        /// <summary>
        /// Raised both by UpdateShowAndroidNavigationBarSetting and by
        /// UpdateHideAndroidStatusBarSetting, so its handlers run for a change to either system-bar
        /// setting.
        /// </summary>
        public event EventHandler ShowAndroidNavigationBarSettingChanged;
        /// <summary>
        /// Shared by SetGridCellsCountX and SetGridCellsCountY, so one handler covers a change to
        /// either grid dimension.
        /// </summary>
        public event EventHandler CellsCountChanged;
        public event EventHandler PinnedAppsColumnsCountChanged;
        public event EventHandler HideDesktopAppsLabelSettingChanged;
        public event EventHandler HideDesktopFoldersLabelSettingChanged;
        public event EventHandler TilesColorChanged;
        public event EventHandler StartViewHeightChanged;
        public event EventHandler StartViewWidthChanged;
        public event EventHandler StartViewWin11HeightChanged;
        public event EventHandler StartViewWin11WidthChanged;
        public event EventHandler TileWidthChanged;
        public event EventHandler TileWin11WidthChanged;
        public event EventHandler DesktopAppSizeChanged;
        public event EventHandler FileExplorerGridViewColumnCountChanged;
        public event EventHandler ScreenInitialMarginChanged;
        public event EventHandler StartPanelAppSizeChanged;
        public event EventHandler DesktopAppLabelSizeChanged;
        public event EventHandler StartPanelAppLabelSizeChanged;
        /// <summary>
        /// Shared by SetCalendarAgendaViewSize and the setters for year-view days, agenda display,
        /// event colors, weekend highlighting, Monday as first day and vertical month swipe.
        /// ShowEventsInCalendar raises its own event instead.
        /// </summary>
        public event EventHandler CalendarSettingChanged;
        public event EventHandler DoNotShowTilesInThemeColorSettingChanged;
        public event EventHandler TransparencyChanged;
        public event EventHandler TaskbarTransparencyChanged;
        public event EventHandler WindowsStartButtonIconChanged;
        /// <summary>
        /// Raised by SetThemeColorSetting, and by UpdateSuperDarkModeSetting while IsDarkMode is
        /// true. In both cases ThemeUtilities.ResetColors has already run when it fires.
        /// </summary>
        public event EventHandler ThemeColorChanged;
        public event EventHandler LauncherStyleChanged;
        public event EventHandler TaskbarThicknessChanged;
        public event EventHandler HideUserProfileSettingChanged;
        public event EventHandler ProfilePicSizeSettingChanged;
        public event EventHandler HideAppSearchViewSettingChanged;
        public event EventHandler HideNotificationCenterWhenEmptyChanged;
        public event EventHandler TakeWallpaperThemeSettingChanged;
        public event EventHandler ShowEventsInCalendarSettingChanged;
        public event EventHandler HideAppIndexSettingChanged;
        public event EventHandler HideWin11RecentAppsSettingChanged;
        public event EventHandler MakeAppIndexFontSmallSettingChanged;
        public event EventHandler HideFileListHeaderSettingChanged;
        public event EventHandler HideFilesFooterSettingChanged;
        public event EventHandler ShowFileExploreCheckBoxesSettingChanged;
        public event EventHandler HideFileExplorerRibbonSettingChanged;
        public event EventHandler HideCortanaButtonSettingChanged;
        public event EventHandler CollapseSystemTraySettingChanged;
        public event EventHandler HideWifiButtonSettingChanged;
        public event EventHandler HideVolumeButtonSettingChanged;
        public event EventHandler HideBatteryButtonSettingChanged;
        public event EventHandler HideDateTimeButtonSettingChanged;
        public event EventHandler AlignWin11AppTrayToStartSettingChanged;
        public event EventHandler HideContactsButtonSettingChanged;
        public event EventHandler ShowBluetoothButtonSettingChanged;
        public event EventHandler LeaveSpaceForRoundedCornersSettingChanged;
        public event EventHandler ShowCellSignalButtonSettingChanged;
        public event EventHandler ShowRecentAppsOnTaskbarSettingChanged;
        /// <summary>
        /// Raised by UpdateBingWallpaperSettings on every call, because that method does not
        /// compare the new values with the old ones.
        /// </summary>
        public event EventHandler BingWallpaperChanged;
        /// <summary>
        /// Raised by the Documents, Downloads, Audio, Video and Pictures hide-shortcut setters. The
        /// OneDrive and FTP shortcut setters save without raising any event.
        /// </summary>
        public event EventHandler FileExplorerQuickAccessShortcutSettingChanged;
        /// <summary>
        /// Raised by UpdateHideSubscriptionButtonOnStartPanelSetting when
        /// HideSubscriptionButtonOnStartPanel changes.
        /// </summary>
        public event EventHandler HideSubscriptionButtonOnTaskbarSettingChanged;
        public event EventHandler HideAndroidSettingsButtonSettingChanged;
        public event EventHandler CurrentTaskbarPositionChanged;

        public delegate Task EventHandlerAsync(object sender, EventArgs e);

        /// <summary>
        /// Nested live-wallpaper record that DefaultSettings creates empty.
        /// UpdateLiveWallperSettings and UpdateLiveWallperSettingsMaintainAspectRatio write into
        /// this object in place rather than replacing it, so it must be non-null when they are
        /// called.
        /// </summary>
        [JsonProperty("liveWallperSettings")]
        public LiveWallperSettings LiveWallperSettings { get; set; }

        /// <summary>
        /// Starts at 3 in DefaultSettings. SetTransparency stores any int it receives without
        /// clamping, so keeping the value in range is up to the caller.
        /// </summary>
        [JsonProperty("transparency")]
        public int TransparencyPercentage { get; set; }

        /// <summary>
        /// Taskbar-only counterpart of TransparencyPercentage, also 3 by default. Its setter resets
        /// only the taskbar color.
        /// </summary>
        [JsonProperty("taskbarTransparency")]
        public int TaskbarTransparencyPercentage { get; set; }

        /// <summary>
        /// Calendar ids treated as selected. DefaultSettings does not create this set, so
        /// IsCalendarSelected and UpdateSelectedCalendars need it to have been loaded or assigned
        /// first. Because it is a HashSet, a duplicate id is stored once.
        /// </summary>
        [JsonProperty("selectedCalendars")]
        public HashSet<Int64> SelectedCalendars { get; set; }

        /// <summary>
        /// Position of the built-in wallpaper, written by SetDefaultWallpaperIndex. That method
        /// does not change DesktopBackgroundType; DefaultSettings sets the type to WinXWallpaper.
        /// </summary>
        [JsonProperty("wallPaperIndex")]
        public int WinXWallpaperIndex { get; set; }

        [JsonProperty("enableGestures")]
        public bool EnableGestures { get; set; }

        [JsonProperty("showAppIconPreview")]
        public bool ShowAppIconPreview { get; set; }

        [JsonProperty("lockDeviceOnDoubleTap")]
        public bool LockDeviceOnDoubleTap { get; set; }

        [JsonProperty("enableDoubleClick")]
        public bool EnableDoubleClick { get; set; }

        [JsonProperty("useSystemViewerForMediaFiles")]
        public bool UseSystemViewerForMediaFiles { get; set; }

        [JsonProperty("hideFileExplorerRibbon")]
        public bool HideFileExplorerRibbon { get; set; }

        [JsonProperty("hideFileListHeader")]
        public bool HideFileListHeader { get; set; }

        [JsonProperty("hideFilesFooter")]
        public bool HideFilesFooter { get; set; }

        /// <summary>
        /// Largest brightness score recorded, or 0 while none has exceeded the 255 ceiling. Read it
        /// through GetBrightnessMaxScore, which maps 0 and negatives to 255.
        /// </summary>
        [JsonProperty("brightnessMaxScore")]
        public int BrightnessMaxScore { get; set; }

        [JsonProperty("hideOneDriveShortcut")]
        public bool HideOneDriveShortcut { get; set; }

        [JsonProperty("hideFtpShortcut")]
        public bool HideFtpShortcut { get; set; }

        [JsonProperty("hideDocumentsShortcut")]
        public bool HideDocumentsShortcut { get; set; }

        [JsonProperty("hideDownloadsShortcut")]
        public bool HideDownloadsShortcut { get; set; }

        [JsonProperty("hideAudioShortcut")]
        public bool HideAudioShortcut { get; set; }

        [JsonProperty("hidePicturesShortcut")]
        public bool HidePicturesShortcut { get; set; }

        [JsonProperty("hideVideoShortcut")]
        public bool HideVideoShortcut { get; set; }

        [JsonProperty("showFileExploreCheckBoxes")]
        public bool ShowFileExploreCheckBoxes { get; set; }

        /// <summary>
        /// The three volume numbers are only stored here; their setters save them and raise no
        /// event.
        /// </summary>
        [JsonProperty("notificationVolume")]
        public int NotificationVolume { get; set; }

        [JsonProperty("systemVolume")]
        public int SystemVolume { get; set; }

        [JsonProperty("ringerVolume")]
        public int RingerVolume { get; set; }

        [JsonProperty("doNotMoveWindowsFreely")]
        public bool DoNotMoveWindowsFreely { get; set; }

        [JsonProperty("changeBingWallpaperDaily")]
        public bool ChangeBingWallpaperDaily { get; set; }

        [JsonProperty("useHighResolutoinBingImage")]
        public bool UseHighResolutoinBingImage { get; set; }

        /// <summary>
        /// Stored under a key whose wording differs from the property name. Both name the same
        /// value, and saved data is matched on the key string alone.
        /// </summary>
        [JsonProperty("keepWallpaperOrientationDefault")]
        public bool DontAlignWallpaperAspectRatio { get; set; }

        /// <summary>
        /// Home-button behavior flags. Both have plain save-only setters, and nothing in this class
        /// relates one to the other.
        /// </summary>
        [JsonProperty("closeWindowsOnHomeButton")]
        public bool CloseWindowsOnHomeButtonPress { get; set; }

        [JsonProperty("leaveWindowsMinimizedOnHomeButton")]
        public bool LeaveWindowsMinimizedOnHomeButtonPress { get; set; }

        [JsonProperty("quickActionCollapsed")]
        public bool QuickActionCollapsed { get; set; }

        /// <summary>
        /// Theme color string, initially the first entry of PersonalizeSettingsData.ThemeColors.
        /// SetThemeColorSetting changes it together with ThemeColorChangeDateTimeUtc and the
        /// ThemeColorToChange flag.
        /// </summary>
        [JsonProperty("themeColor")]
        public string ThemeColor { get; set; }

        /// <summary>
        /// Custom start-button image, converted to and from JSON by BitmapJsonConverter.
        /// SetWindowsStartButtonIcon replaces it, saves and raises WindowsStartButtonIconChanged.
        /// </summary>
        [JsonProperty("startButtonIcon")]
        [JsonConverter(typeof(BitmapJsonConverter))]
        public Bitmap WindowsStartButtonIcon { get; set; }

        /// <summary>
        /// Custom folder bitmap used by GetFolderImageIconResource. It serves system folders
        /// whatever the secure flag is, and non-secure ordinary folders.
        /// </summary>
        [JsonProperty("folderFullIcon")]
        [JsonConverter(typeof(BitmapJsonConverter))]
        public Bitmap FolderFullIcon { get; set; }

        /// <summary>
        /// Custom bitmap that GetFolderImageIconResource uses only for secure folders that are not
        /// system folders.
        /// </summary>
        [JsonProperty("lockedFolderFullIcon")]
        [JsonConverter(typeof(BitmapJsonConverter))]
        public Bitmap LockedFolderFullIcon { get; set; }

        /// <summary>
        /// Color used when DesktopBackgroundType is Color. SetDesktopColor writes both this value
        /// and that type together.
        /// </summary>
        [JsonProperty("desktopColor")]
        public string DesktopColor { get; set; }

        [JsonProperty("tilesColor")]
        public string TilesColor { get; set; }

        [JsonProperty("badgeColor")]
        public string BadgeColor { get; set; }

        /// <summary>
        /// Calendar, search, widget, contacts and notification sizes. Each has its own save-only
        /// setter that raises no event.
        /// </summary>
        [JsonProperty("calendarWidth")]
        public int CalendarWidth { get; set; }

        [JsonProperty("calendarHeight")]
        public int CalendarHeight { get; set; }

        [JsonProperty("searchViewWidth")]
        public int SearchViewWidth { get; set; }

        [JsonProperty("searchViewHeight")]
        public int SearchViewHeight { get; set; }

        [JsonProperty("widgetViewWidth")]
        public int WidgetViewWidth { get; set; }

        [JsonProperty("widgetViewHeight")]
        public int WidgetViewHeight { get; set; }

        [JsonProperty("contactsViewWidth")]
        public int ContactsViewWidth { get; set; }

        [JsonProperty("contactsViewHeight")]
        public int ContactsViewHeight { get; set; }

        [JsonProperty("notificationHeight")]
        public int NotificationHeight { get; set; }

        [JsonProperty("searchEngine")]
        public int SearchEngine { get; set; }

        /// <summary>
        /// Active background source. SetDesktopColor forces it to Color, and SetBackgroundWallpaper
        /// can set it to any type.
        /// </summary>
        [JsonProperty("backgroundType")]
        public DesktopBackgroundType DesktopBackgroundType { get; set; }

        /// <summary>
        /// Drives IsWindows11Mode and IsLegacyWindows10Mode, and through them which width fields
        /// GetStartViewWidth and GetTileWidth read. DefaultSettings starts at Win10Modern, and the
        /// edition defaults switch to Win11.
        /// </summary>
        [JsonProperty("launcherStyle")]
        public LauncherStyle LauncherStyle { get; set; }

        [JsonProperty("colorScheme")]
        public ColorScheme ColorScheme { get; set; }

        /// <summary>
        /// Set to true by UpdateColorSchemeSetting whenever the scheme actually changes. It is
        /// cleared through UpdateColorSchemeChangedBeforeRestartSetting, which re-raises the
        /// wallpaper-theme event when it clears the flag while TakeWallpaperTheme is on.
        /// </summary>
        [JsonProperty("colorSchemeChangedBeforeRestart")]
        public bool ColorSchemeChangedBeforeRestart { get; set; }

        /// <summary>
        /// Takes effect only through IsSuperDarkModeActive, which also requires the runtime
        /// IsDarkMode flag.
        /// </summary>
        [JsonProperty("superDarkMode")]
        public bool SuperDarkMode { get; set; }

        [JsonProperty("oneDriveForBackup")]
        public bool UseOneDriveForBackup { get; set; }

        [JsonProperty("hideSubscriptionButton")]
        public bool HideSubscriptionButtonOnStartPanel { get; set; }

        [JsonProperty("hideAndroidSettingsButton")]
        public bool HideAndroidSettingsButton { get; set; }

        [JsonProperty("makeContextMenuAccessible")]
        public bool MakeContextMenuAccessible { get; set; }

        [JsonProperty("hideTaskBar")]
        public bool HideTaskBar { get; set; }

        [JsonProperty("freezeLayout")]
        public bool FreezeAppLayout { get; set; }

        [JsonProperty("disableAnimations")]
        public bool DisableAnimations { get; set; }

        [JsonProperty("doNotDisplayDaysInYearView")]
        public bool DoNotDisplayDaysInYearView { get; set; }

        [JsonProperty("inheritEventColors")]
        public bool InheritEventColors { get; set; }

        [JsonProperty("showEventsAsAgenda")]
        public bool ShowEventsAsAgenda { get; set; }

        [JsonProperty("doNotHighlightWeekendColumns")]
        public bool DoNotHighlightWeekendColumns { get; set; }

        [JsonProperty("mondayAsFirstCalendarDay")]
        public bool MondayAsFirstCalendarDay { get; set; }

        [JsonProperty("hideAppIndex")]
        public bool HideAppIndex { get; set; }

        [JsonProperty("hideWin11RecentApps")]
        public bool HideWin11RecentApps { get; set; }

        [JsonProperty("appIndexFontSmall")]
        public bool MakeAppIndexFontSmall { get; set; }

        [JsonProperty("launchAppsInMultiScreen")]
        public bool LaunchAppsInMultiScreen { get; set; }

        [JsonProperty("launchAppsInMultiTask")]
        public bool LaunchAppsInMultiTask { get; set; }

        /// <summary>
        /// Read by DesktopCountsOnTheScreen. Its setter offers a launcher restart instead of
        /// raising an event.
        /// </summary>
        [JsonProperty("splitDesktopView")]
        public bool SplitDesktopView { get; set; }

        [JsonProperty("useDesktopAffinity")]
        public bool UseDesktopAffinityForNativeWindows { get; set; }

        [JsonProperty("showEventsInCalendar")]
        public bool ShowEventsInCalendar { get; set; }

        [JsonProperty("swipeVerticallyToChangeMonth")]
        public bool SwipeVerticallyToChangeMonth { get; set; }

        /// <summary>
        /// Written by UpdateHasUserPaidSetting. Passing false to that method runs
        /// TurnOffPremiumFeatures, whether or not the stored value changed.
        /// </summary>
        [JsonProperty("hasUserPaid")]
        public bool HasUserPaid { get; set; }

        [JsonProperty("resetCalendarViewOnClose")]
        public bool ResetCalendarViewOnClose { get; set; }

        [JsonProperty("hideNotificationCenterWhenEmpty")]
        public bool HideNotificationCenterWhenEmpty { get; set; }

        [JsonProperty("doNotShowTilesInThemeColor")]
        public bool DoNotShowTilesInThemeColor { get; set; }

        [JsonProperty("takeWallpaperTheme")]
        public bool TakeWallpaperTheme { get; set; }

        /// <summary>
        /// Selected icon pack package. SetIconAppPackage saves a new value without raising any
        /// event.
        /// </summary>
        [JsonProperty("iconPackPackage")]
        public string IconAppPackage { get; set; }

        [JsonProperty("hideAndroidStatusBar")]
        public bool HideAndroidStatusBar { get; set; }

        [JsonProperty("showAndroidNavigationBar")]
        public bool ShowAndroidNavigationBar { get; set; }

        [JsonProperty("darkAppLabels")]
        public bool DarkAppLabels { get; set; }

        [JsonProperty("hidePageMarker")]
        public bool HidePageMarker { get; set; }

        [JsonProperty("keepLabelAlwaysBelowIcon")]
        public bool KeepLabelAlwaysBelowIcon { get; set; }

        /// <summary>
        /// Replaced as a whole by SetSelectedQuickActions, which keeps the caller's list reference
        /// itself.
        /// </summary>
        [JsonProperty("selectedQuickActions")]
        public List<int> SelectedQuickActions { get; set; }

        /// <summary>
        /// Indexed by the integer value of a GestureMotion. UpdateSelectedGestures writes only
        /// positions that already exist, so the list must be long enough, for example after
        /// SetSelectedGestures, before a motion can be changed.
        /// </summary>
        [JsonProperty("selectedGestures")]
        public List<GestureAction> SelectedGestures { get; set; }

        /// <summary>
        /// Read by IsTaskbarVertical. LeftVertical and RightVertical make that property true; any
        /// other position makes it false.
        /// </summary>
        [JsonProperty("taskbarPosition")]
        public TaskbarPosition CurrentTaskbarPosition { get; set; }

        [JsonProperty("protectHiddenApps")]
        public bool ProtectHiddenApps { get; set; }

        [JsonProperty("startSlideshow")]
        public bool StartSlideshow { get; set; }

        [JsonProperty("hideUserProfile")]
        public bool HideUserProfile { get; set; }

        [JsonProperty("profilePicSize")]
        public int ProfilePicSize { get; set; }

        [JsonProperty("hideAppSearchView")]
        public bool HideAppSearchView { get; set; }

        [JsonProperty("closeStartPanelOnAppOpen")]
        public bool CloseStartPanelOnAppOpen { get; set; }

        [JsonProperty("lockTiledApps")]
        public bool LockTiledApps { get; set; }

        [JsonProperty("showRecentAppsOnTaskbar")]
        public bool ShowRecentAppsOnTaskbar { get; set; }

        [JsonProperty("hideCortanaButton")]
        public bool HideCortanaButton { get; set; }

        [JsonProperty("collapseSystemTray")]
        public bool CollapseSystemTray { get; set; }

        [JsonProperty("continuouslyPlayMedia")]
        public bool ContinuouslyPlayMedia { get; set; }

        [JsonProperty("hideWifiButton")]
        public bool HideWifiButton { get; set; }

        [JsonProperty("hideVolumeButton")]
        public bool HideVolumeButton { get; set; }

        [JsonProperty("hideBatteryButton")]
        public bool HideBatteryButton { get; set; }

        [JsonProperty("hideDateTimeButton")]
        public bool HideDateTimeButton { get; set; }

        [JsonProperty("showBluetoothButton")]
        public bool ShowBluetoothButton { get; set; }

        /// <summary>
        /// Stored under a key whose wording differs from the property name. The stored value is the
        /// one this property reads and writes.
        /// </summary>
        [JsonProperty("alignAppTrayToCenter")]
        public bool AlignWin11AppTrayToStart { get; set; }

        [JsonProperty("hideContactsButton")]
        public bool HideContactsButton { get; set; }

        [JsonProperty("leaveSpaceForRoundedCorners")]
        public bool LeaveSpaceForRoundedCorners { get; set; }

        [JsonProperty("showCellSignalButton")]
        public bool ShowCellSignalButton { get; set; }

        /// <summary>
        /// IsFolderViewStyleGridBased is true for LargeGrid, MediumGrid and SmallGrid, and false
        /// for any other style.
        /// </summary>
        [JsonProperty("folderAppsViewStyle")]
        public FolderAppsViewStyle SelectedFolderAppsViewStyle { get; set; }

        [JsonProperty("hidePinnedAppsLabel")]
        public bool HidePinnedAppsLabel { get; set; }

        [JsonProperty("hideDesktopAppsLabel")]
        public bool HideDesktopAppsLabel { get; set; }

        [JsonProperty("hideSuggestions")]
        public bool HideSuggestions { get; set; }

        [JsonProperty("hideSearchHistory")]
        public bool HideSearchHistory { get; set; }

        [JsonProperty("keepQueryText")]
        public bool KeepQueryText { get; set; }

        [JsonProperty("bingWallpaperChangeDateTime")]
        public DateTime BingWallpaperToChangeAtDateTimeUtc { get; set; }

        [JsonProperty("bingWallpaperTitle")]
        public string BingWallpaperTitle { get; set; }

        [JsonProperty("bingCopyright")]
        public string BingCopyright { get; set; }

        /// <summary>
        /// The setter is private. UpdateBingWallpaperSettings sets the flag to true and
        /// SetThemeColorSetting sets it back to false, so it stays true from the moment a Bing
        /// wallpaper is recorded until a theme color is next set. Json.NET can still restore it on
        /// load, because a member marked JsonProperty may use a non-public setter.
        /// </summary>
        [JsonProperty("themeColorToChange")]
        public bool ThemeColorToChange { get; private set; }

        /// <summary>
        /// Written by UpdateWinXWallpaperLastRefreshDateTimeInUtcSetting, which saves on every
        /// call.
        /// </summary>
        [JsonProperty("winXWallpaperLastRefreshDateTime")]
        public DateTime WinXWallpaperLastRefreshDateTimeInUtc { get; set; }

        /// <summary>
        /// Written only together with ThemeColor in SetThemeColorSetting, with the time argument
        /// stored as passed.
        /// </summary>
        [JsonProperty("themeColorChangeDateTime")]
        public DateTime ThemeColorChangeDateTimeUtc { get; set; }

        [JsonProperty("hideDesktopFoldersLabel")]
        public bool HideDesktopFoldersLabel { get; set; }

        /// <summary>
        /// Desktop grid dimensions. Both SetGridCellsCountX and SetGridCellsCountY raise
        /// CellsCountChanged.
        /// </summary>
        [JsonProperty("cellsX")]
        public int CellsCountX { get; set; }

        /// <summary>
        /// Changed through SetPinnedAppsColumnsCount, which raises PinnedAppsColumnsCountChanged.
        /// The property and event names differ but refer to this value.
        /// </summary>
        [JsonProperty("tiledAppsColumnsCount")]
        public int TiledAppsColumnsCount { get; set; }

        /// <summary>
        /// Starts at 5 in DefaultSettings. SetRecentViewAppsCount saves a change without raising an
        /// event.
        /// </summary>
        [JsonProperty("recentviewAppsCount")]
        public int RecentViewAppsCount { get; set; }

        [JsonProperty("slideshowTimerHours")]
        public int SlideshowTimerHours { get; set; }

        [JsonProperty("cellsY")]
        public int CellsCountY { get; set; }

        [JsonProperty("defaultDesktop")]
        public int DefaultDesktop { get; set; }

        [JsonProperty("gridViewColumnCount")]
        public int FileExplorerGridViewColumnCount { get; set; }

        [JsonProperty("appSize")]
        public int DesktopAppSize { get; set; }

        [JsonProperty("screenInitialMargin")]
        public int ScreenInitialMargin { get; set; }

        [JsonProperty("startAppSize")]
        public int StartPanelAppSize { get; set; }

        [JsonProperty("startViewHeight")]
        public int StartViewHeight { get; set; }

        [JsonProperty("startViewWidth")]
        public int StartViewWidth { get; set; }

        /// <summary>
        /// Windows 11 counterparts of the start view size. GetStartViewWidth chooses
        /// StartViewWin11Width over StartViewWidth when the style is Win11, but no getter in this
        /// class chooses between the two heights.
        /// </summary>
        [JsonProperty("startViewWin11Height")]
        public int StartViewWin11Height { get; set; }

        [JsonProperty("startViewWin11Width")]
        public int StartViewWin11Width { get; set; }

        [JsonProperty("taskbarThickness")]
        public int TaskbarThickness { get; set; }

        /// <summary>
        /// Tile width used outside Windows 11 mode. GetTileWidth returns TileWin11Width instead
        /// while LauncherStyle is Win11.
        /// </summary>
        [JsonProperty("tileWidth")]
        public int TileWidth { get; set; }

        [JsonProperty("tileWin11Width")]
        public int TileWin11Width { get; set; }

        [JsonProperty("appLabelSize")]
        public int DesktopAppLabelSize { get; set; }

        [JsonProperty("calendarAgendaViewSize")]
        public int CalendarAgendaViewSize { get; set; }

        [JsonProperty("startAppLabelSize")]
        public int StartPanelAppLabelSize { get; set; }

        [JsonIgnore]
        public bool DebugWallpaperIssue
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Runtime-only flag that is never serialized, so it is false after every load until
        /// something assigns it. UpdateSuperDarkModeSetting and IsSuperDarkModeActive both read it.
        /// </summary>
        [JsonIgnore]
        public bool IsDarkMode { get; set; }

        /// <summary>
        /// True only when both flags are set. For example, SuperDarkMode true with IsDarkMode false
        /// gives false, so the stored preference has no effect outside dark mode.
        /// </summary>
        [JsonIgnore]
        public bool IsSuperDarkModeActive
        {
            get
            {
                return IsDarkMode && this.SuperDarkMode;
            }
        }

        /// <summary>
        /// Returns 2 when SplitDesktopView is on and 1 otherwise. It follows the stored flag
        /// immediately, while UpdateSplitDesktopViewSetting asks the user to restart the launcher
        /// after a change.
        /// </summary>
        [JsonIgnore]
        public int DesktopCountsOnTheScreen
        {
            get
            {
                if (this.SplitDesktopView)
                    return 2;
                else
                    return 1;
            }
        }

        /// <summary>
        /// Win10Modern, the default style, makes both this flag and IsWindows11Mode false.
        /// </summary>
        [JsonIgnore]
        public bool IsLegacyWindows10Mode
        {
            get
            {
                return this.LauncherStyle == LauncherStyle.Win10Legacy;
            }
        }

        [JsonIgnore]
        public bool IsWindows11Mode
        {
            get
            {
                return this.LauncherStyle == LauncherStyle.Win11;
            }
        }

        /// <summary>
        /// Treats only the two vertical enum values as vertical. For example, a bottom or top
        /// position, or any value added later, makes it false.
        /// </summary>
        [JsonIgnore]
        public bool IsTaskbarVertical
        {
            get
            {
                return this.CurrentTaskbarPosition == TaskbarPosition.LeftVertical || this.CurrentTaskbarPosition == TaskbarPosition.RightVertical;
            }
        }

        [JsonIgnore]
        public bool IsFolderViewStyleGridBased
        {
            get
            {
                return this.SelectedFolderAppsViewStyle == FolderAppsViewStyle.LargeGrid || this.SelectedFolderAppsViewStyle == FolderAppsViewStyle.MediumGrid || this.SelectedFolderAppsViewStyle == FolderAppsViewStyle.SmallGrid;
            }
        }

        /// <summary>
        /// Builds a fresh object on every read, so callers and the edition variants below can
        /// change the result without affecting each other. Only the listed members get values;
        /// every other member keeps its type default (0, false or null). That is why
        /// SelectedCalendars, SelectedGestures, the window location map and the storage service are
        /// null here, and why BrightnessMaxScore relies on the 255 fallback.
        /// </summary>
        [JsonIgnore]
        public static LauncherSettings DefaultSettings
        {
            get
            {
                return new LauncherSettings
                {
                    TransparencyPercentage = 3,
                    TaskbarTransparencyPercentage = 3,
                    DesktopBackgroundType = DesktopBackgroundType.WinXWallpaper,
                    LeaveSpaceForRoundedCorners = true,
                    RecentViewAppsCount = 5,
                    ThemeColor = PersonalizeSettingsData.ThemeColors[0],
                    TilesColor = PersonalizeSettingsData.TileColors[0],
                    BadgeColor = PersonalizeSettingsData.BadgeColors[0],
                    DesktopColor = PersonalizeSettingsData.DesktopColors[0],
                    LiveWallperSettings = new LiveWallperSettings(),
                    TakeWallpaperTheme = true,
                    LauncherStyle = LauncherStyle.Win10Modern,
                };
            }
        }

        /// <summary>
        /// Starts from DefaultSettings and switches to the Win11 style with high-resolution Bing
        /// images. Because DefaultSettings returns a new object, these changes never reach the base
        /// defaults.
        /// </summary>
        [JsonIgnore]
        public static LauncherSettings DefaultSettingsForUltimateEdition
        {
            get
            {
                var setting = DefaultSettings;
                setting.LauncherStyle = LauncherStyle.Win11;
                setting.UseHighResolutoinBingImage = true;
                return setting;
            }
        }

        /// <summary>
        /// Builds on the Ultimate defaults, so it also gets Win11 and high-resolution Bing images.
        /// It additionally aligns the Win11 app tray to start and enables desktop affinity for
        /// native windows.
        /// </summary>
        [JsonIgnore]
        public static LauncherSettings DefaultSettingsForFoldablesEdition
        {
            get
            {
                var setting = DefaultSettingsForUltimateEdition;
                setting.AlignWin11AppTrayToStart = true;
                setting.UseDesktopAffinityForNativeWindows = true;
                return setting;
            }
        }

        /// <summary>
        /// Loads the persisted settings and attaches the storage service that the setters save
        /// through. The service has to be attached after loading because its field is excluded from
        /// JSON.
        /// </summary>
        public static LauncherSettings GetInstance(LocalStorageServiceBase localStorageService)
        {
            var setting = localStorageService.LoadLauncherSettings();
            setting.localStorageService = localStorageService;
            return setting;
        }

        /// <summary>
        /// Follows the common setter order: compare, assign, save, side effect, then event.
        /// ResetColors runs after the save and before TransparencyChanged, so the reset has
        /// finished when handlers run. Passing the current value does nothing at all, not even a
        /// save.
        /// </summary>
        public void SetTransparency(int transparencyPercentage)
        {
            if (this.TransparencyPercentage != transparencyPercentage)
            {
                this.TransparencyPercentage = transparencyPercentage;
                localStorageService.SaveSettings(this);
                ThemeUtilities.ResetColors();
                TransparencyChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Same order as SetTransparency, but it resets only the taskbar color through
        /// ResetTaskbarColorWithTransparency rather than all colors.
        /// </summary>
        public void SetTaskbarTransparency(int transparencyPercentage)
        {
            if (this.TaskbarTransparencyPercentage != transparencyPercentage)
            {
                this.TaskbarTransparencyPercentage = transparencyPercentage;
                localStorageService.SaveSettings(this);
                ThemeUtilities.ResetTaskbarColorWithTransparency();
                TaskbarTransparencyChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Saves a change only and raises no event, so nothing is notified of the new default
        /// desktop.
        /// </summary>
        public void SetDefaultDesktopSetting(int value)
        {
            if (this.DefaultDesktop != value)
            {
                this.DefaultDesktop = value;
                localStorageService.SaveSettings(this);
            }
        }

        /// <summary>
        /// Int setters from here down follow the compare, assign, save, notify pattern. Each raises
        /// the event named after the value it changes, except SetCalendarAgendaViewSize.
        /// </summary>
        public void SetFileExplorerGridViewColumnCountSetting(int value)
        {
            if (this.FileExplorerGridViewColumnCount != value)
            {
                this.FileExplorerGridViewColumnCount = value;
                localStorageService.SaveSettings(this);
                FileExplorerGridViewColumnCountChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetDesktopAppSize(int value)
        {
            if (this.DesktopAppSize != value)
            {
                this.DesktopAppSize = value;
                localStorageService.SaveSettings(this);
                DesktopAppSizeChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetScreenInitialMargin(int value)
        {
            if (this.ScreenInitialMargin != value)
            {
                this.ScreenInitialMargin = value;
                localStorageService.SaveSettings(this);
                ScreenInitialMarginChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetStartPanelAppSize(int appSize)
        {
            if (this.StartPanelAppSize != appSize)
            {
                this.StartPanelAppSize = appSize;
                localStorageService.SaveSettings(this);
                StartPanelAppSizeChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetStartViewHeight(int startViewHeight)
        {
            if (this.StartViewHeight != startViewHeight)
            {
                this.StartViewHeight = startViewHeight;
                localStorageService.SaveSettings(this);
                StartViewHeightChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetStartViewWidth(int startViewWidth)
        {
            if (this.StartViewWidth != startViewWidth)
            {
                this.StartViewWidth = startViewWidth;
                localStorageService.SaveSettings(this);
                StartViewWidthChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// For example, with LauncherStyle Win11, StartViewWin11Width 400 and StartViewWidth 350,
        /// it returns 400; under Win10Modern or Win10Legacy it returns 350.
        /// </summary>
        public int GetStartViewWidth()
        {
            return IsWindows11Mode ? this.StartViewWin11Width : this.StartViewWidth;
        }

        /// <summary>
        /// Same choice as GetStartViewWidth. TileWin11Width is returned only in Win11 style, and
        /// TileWidth for both Windows 10 styles.
        /// </summary>
        public int GetTileWidth()
        {
            return IsWindows11Mode ? this.TileWin11Width : this.TileWidth;
        }

        public void SetStartViewWin11Height(int startViewWin11Height)
        {
            if (this.StartViewWin11Height != startViewWin11Height)
            {
                this.StartViewWin11Height = startViewWin11Height;
                localStorageService.SaveSettings(this);
                StartViewWin11HeightChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetStartViewWin11Width(int startViewWin11Width)
        {
            if (this.StartViewWin11Width != startViewWin11Width)
            {
                this.StartViewWin11Width = startViewWin11Width;
                localStorageService.SaveSettings(this);
                StartViewWin11WidthChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetTaskBarThickness(int taskbarThickness)
        {
            if (this.TaskbarThickness != taskbarThickness)
            {
                this.TaskbarThickness = taskbarThickness;
                localStorageService.SaveSettings(this);
                TaskbarThicknessChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetTileWidth(int tileWidth)
        {
            if (this.TileWidth != tileWidth)
            {
                this.TileWidth = tileWidth;
                localStorageService.SaveSettings(this);
                TileWidthChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetTileWin11Width(int tileWidth)
        {
            if (this.TileWin11Width != tileWidth)
            {
                this.TileWin11Width = tileWidth;
                localStorageService.SaveSettings(this);
                TileWin11WidthChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetDesktopAppLabelSize(int desktopAppLabelSize)
        {
            if (this.DesktopAppLabelSize != desktopAppLabelSize)
            {
                this.DesktopAppLabelSize = desktopAppLabelSize;
                localStorageService.SaveSettings(this);
                DesktopAppLabelSizeChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises the shared CalendarSettingChanged event rather than an event of its own.
        /// </summary>
        public void SetCalendarAgendaViewSize(int calendarAgendaViewSize)
        {
            if (this.CalendarAgendaViewSize != calendarAgendaViewSize)
            {
                this.CalendarAgendaViewSize = calendarAgendaViewSize;
                localStorageService.SaveSettings(this);
                CalendarSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetStartPanelAppLabelSize(int startPanelAppLabelSize)
        {
            if (this.StartPanelAppLabelSize != startPanelAppLabelSize)
            {
                this.StartPanelAppLabelSize = startPanelAppLabelSize;
                localStorageService.SaveSettings(this);
                StartPanelAppLabelSizeChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Overwrites the path, label and media type on the existing nested object and saves on
        /// every call, even when nothing changed. No event is raised here.
        /// </summary>
        public void UpdateLiveWallperSettings(string filePath, string fileLabel, StorageMediaType mediaType)
        {
            var liveWallperSettings = this.LiveWallperSettings;
            liveWallperSettings.FilePath = filePath;
            liveWallperSettings.FileName = fileLabel;
            liveWallperSettings.MediaType = mediaType;
            this.localStorageService.SaveSettings(this);
        }

        /// <summary>
        /// Unlike UpdateLiveWallperSettings, this compares first and skips the save when KeepAspect
        /// already equals the requested value. It raises no event.
        /// </summary>
        public void UpdateLiveWallperSettingsMaintainAspectRatio(bool liveWallpaperMaintainAspectRatio)
        {
            var liveWallperSettings = this.LiveWallperSettings;
            if (liveWallperSettings.KeepAspect != liveWallpaperMaintainAspectRatio)
            {
                liveWallperSettings.KeepAspect = liveWallpaperMaintainAspectRatio;
                this.localStorageService.SaveSettings(this);
            }
        }

        /// <summary>
        /// Boolean setters like this one skip both the assignment and the save when the value is
        /// unchanged. This one has no matching event.
        /// </summary>
        public void UpdateDontAlignWallpaperAspectRatioSetting(bool newSetting)
        {
            if (this.DontAlignWallpaperAspectRatio != newSetting)
            {
                this.DontAlignWallpaperAspectRatio = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateUseHighResolutoinBingImageSetting(bool newSetting)
        {
            if (this.UseHighResolutoinBingImage != newSetting)
            {
                this.UseHighResolutoinBingImage = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateChangeBingWallpaperDailySetting(bool newSetting)
        {
            if (this.ChangeBingWallpaperDaily != newSetting)
            {
                this.ChangeBingWallpaperDaily = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        /// <summary>
        /// Saves the change first, so handlers of HideTaskBarSettingChanged that read HideTaskBar
        /// see the stored new value.
        /// </summary>
        public void UpdateHideTaskBarSetting(bool newSetting)
        {
            if (this.HideTaskBar != newSetting)
            {
                this.HideTaskBar = newSetting;
                this.localStorageService.SaveSettings(this);
                HideTaskBarSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateFreezeLayoutSetting(bool newSetting)
        {
            if (this.FreezeAppLayout != newSetting)
            {
                this.FreezeAppLayout = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateDisableAnimationsSetting(bool newSetting)
        {
            if (this.DisableAnimations != newSetting)
            {
                this.DisableAnimations = newSetting;
                this.localStorageService.SaveSettings(this);
                DisableAnimationsSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateDebugWallpaperIssueSetting(bool newSetting)
        {
            if (this.DebugWallpaperIssue != newSetting)
            {
            }
        }

        /// <summary>
        /// Reuses DesktopBackgroundChanged instead of a dedicated event, so background listeners
        /// run when the slideshow is switched on or off.
        /// </summary>
        public void UpdateStartSlideshowSetting(bool newSetting)
        {
            if (this.StartSlideshow != newSetting)
            {
                this.StartSlideshow = newSetting;
                this.localStorageService.SaveSettings(this);
                DesktopBackgroundChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateDarkAppLabelsSetting(bool newSetting)
        {
            if (this.DarkAppLabels != newSetting)
            {
                this.DarkAppLabels = newSetting;
                this.localStorageService.SaveSettings(this);
                DarkAppLabelsSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHidePageMarkerSetting(bool newSetting)
        {
            if (this.HidePageMarker != newSetting)
            {
                this.HidePageMarker = newSetting;
                this.localStorageService.SaveSettings(this);
                HidePageMarkerSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateKeepLabelAlwaysBelowIconSetting(bool newSetting)
        {
            if (this.KeepLabelAlwaysBelowIcon != newSetting)
            {
                this.KeepLabelAlwaysBelowIcon = newSetting;
                this.localStorageService.SaveSettings(this);
                KeepLabelAlwaysBelowIconSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateDoNotDisplayDaysInYearViewSetting(bool newSetting)
        {
            if (this.DoNotDisplayDaysInYearView != newSetting)
            {
                this.DoNotDisplayDaysInYearView = newSetting;
                this.localStorageService.SaveSettings(this);
                CalendarSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateShowEventsAsAgendaSetting(bool newSetting)
        {
            if (this.ShowEventsAsAgenda != newSetting)
            {
                this.ShowEventsAsAgenda = newSetting;
                this.localStorageService.SaveSettings(this);
                CalendarSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Falls back to 255 for any stored value of 0 or below. For example, 0 gives 255, 300
        /// gives 300, and -5 gives 255.
        /// </summary>
        public int GetBrightnessMaxScore()
        {
            return (this.BrightnessMaxScore > 0) ? this.BrightnessMaxScore : LauncherSettings.MaxBrightnessScale;
        }

        /// <summary>
        /// Only raises the recorded maximum and never lowers it. For example, with nothing stored,
        /// 200 is ignored because it does not exceed 255, while 300 is stored. A later 280 is then
        /// ignored because it does not exceed 300. Scores equal to the current maximum are ignored
        /// as well.
        /// </summary>
        public void UpdateBrightnessMaxScore(int brightnessScore)
        {
            var brightnessMaxScore = GetBrightnessMaxScore();
            if (brightnessScore > brightnessMaxScore)
            {
                this.BrightnessMaxScore = brightnessScore;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateInheritEventColorsSetting(bool newSetting)
        {
            if (this.InheritEventColors != newSetting)
            {
                this.InheritEventColors = newSetting;
                this.localStorageService.SaveSettings(this);
                CalendarSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateDoNotHighlightWeekendColumnsSetting(bool newSetting)
        {
            if (this.DoNotHighlightWeekendColumns != newSetting)
            {
                this.DoNotHighlightWeekendColumns = newSetting;
                this.localStorageService.SaveSettings(this);
                CalendarSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateMondayAsFirstCalendarDaySetting(bool newSetting)
        {
            if (this.MondayAsFirstCalendarDay != newSetting)
            {
                this.MondayAsFirstCalendarDay = newSetting;
                this.localStorageService.SaveSettings(this);
                CalendarSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideNotificationCenterWhenEmptySetting(bool newSetting)
        {
            if (this.HideNotificationCenterWhenEmpty != newSetting)
            {
                this.HideNotificationCenterWhenEmpty = newSetting;
                this.localStorageService.SaveSettings(this);
                HideNotificationCenterWhenEmptyChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateResetCalendarViewOnCloseSetting(bool newSetting)
        {
            if (this.ResetCalendarViewOnClose != newSetting)
            {
                this.ResetCalendarViewOnClose = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateSwipeVerticallyToChangeMonthSetting(bool newSetting)
        {
            if (this.SwipeVerticallyToChangeMonth != newSetting)
            {
                this.SwipeVerticallyToChangeMonth = newSetting;
                this.localStorageService.SaveSettings(this);
                CalendarSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Downgrades to the free feature set through the regular Update methods. Each reverted
        /// setting is saved and raises its own event separately, and settings already at the free
        /// value are skipped by those methods' own comparisons.
        /// </summary>
        private void TurnOffPremiumFeatures()
        {
            UpdateShowEventsInCalendarSetting(false);
            // The style falls back to Win10Modern only when it is Win11; Win10Legacy is left as it
            // is.
            if (this.LauncherStyle == LauncherStyle.Win11)
                UpdateLauncherStyleSetting(LauncherStyle.Win10Modern);
            UpdateSuperDarkModeSetting(false);
            UpdateOneDriveForBackupSetting(false);
            // Forcing Dark also sets ColorSchemeChangedBeforeRestart when the scheme was
            // different.
            UpdateColorSchemeSetting(ColorScheme.Dark);
            UpdateHideSubscriptionButtonOnStartPanelSetting(false);
            // Launcher-agnostic settings are downgraded last, through the static main activity
            // instance, which therefore has to exist when this runs.
            MainActivityBase.MainActivityInstance.LauncherAgnosticSettings.TurnOffPremiumFeatures();
        }

        private void TurnOffUltimateFeatures()
        {
            UpdateSplitDesktopViewSetting(false);
            UpdateUseDesktopAffinityForNativeWindowsSetting(false);
        }

        /// <summary>
        /// Saves only when the paid flag changes, but the downgrade check sits outside that test.
        /// Every call with false therefore runs TurnOffPremiumFeatures again, while calls with true
        /// never touch premium settings.
        /// </summary>
        public void UpdateHasUserPaidSetting(bool newSetting)
        {
            if (this.HasUserPaid != newSetting)
            {
                this.HasUserPaid = newSetting;
                this.localStorageService.SaveSettings(this);
            }

            // For example, if HasUserPaid is already false and LauncherStyle is Win11, passing
            // false saves nothing here but still switches the style to Win10Modern through the
            // downgrade.
            if (!this.HasUserPaid)
                TurnOffPremiumFeatures();
        }

        public void UpdateHideAppIndexSetting(bool newSetting)
        {
            if (this.HideAppIndex != newSetting)
            {
                this.HideAppIndex = newSetting;
                this.localStorageService.SaveSettings(this);
                HideAppIndexSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideWin11RecentAppsSetting(bool newSetting)
        {
            if (this.HideWin11RecentApps != newSetting)
            {
                this.HideWin11RecentApps = newSetting;
                this.localStorageService.SaveSettings(this);
                HideWin11RecentAppsSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateCloseStartPanelOnAppOpenSetting(bool newSetting)
        {
            if (this.CloseStartPanelOnAppOpen != newSetting)
            {
                this.CloseStartPanelOnAppOpen = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateMakeAppIndexFontSmallSetting(bool newSetting)
        {
            if (this.MakeAppIndexFontSmall != newSetting)
            {
                this.MakeAppIndexFontSmall = newSetting;
                this.localStorageService.SaveSettings(this);
                MakeAppIndexFontSmallSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateLaunchAppsInMultiScreenSetting(bool newSetting)
        {
            if (this.LaunchAppsInMultiScreen != newSetting)
            {
                this.LaunchAppsInMultiScreen = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        /// <summary>
        /// After saving, shows a dialog offering to restart the launcher, using the main activity
        /// instance. The new value reaches DesktopCountsOnTheScreen at once, but no event is
        /// raised.
        /// </summary>
        public void UpdateSplitDesktopViewSetting(bool newSetting)
        {
            if (this.SplitDesktopView != newSetting)
            {
                this.SplitDesktopView = newSetting;
                this.localStorageService.SaveSettings(this);
                BaseUtilities.ShowConfirmationDialogForRestartingLauncher(MainActivityBase.MainActivityInstance, Resource.String.personalize_restartLauncherToUpdateThisSetting);
            }
        }

        public void UpdateUseDesktopAffinityForNativeWindowsSetting(bool newSetting)
        {
            if (this.UseDesktopAffinityForNativeWindows != newSetting)
            {
                this.UseDesktopAffinityForNativeWindows = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateLaunchAppsInMultiTaskSetting(bool newSetting)
        {
            if (this.LaunchAppsInMultiTask != newSetting)
            {
                this.LaunchAppsInMultiTask = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateShowEventsInCalendarSetting(bool newSetting)
        {
            if (this.ShowEventsInCalendar != newSetting)
            {
                this.ShowEventsInCalendar = newSetting;
                this.localStorageService.SaveSettings(this);
                ShowEventsInCalendarSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// The save depends on a change but the event does not. TakeWallpaperThemeSettingChanged
        /// fires on every call, including one that passes the current value.
        /// </summary>
        public void UpdateTakeWallpaperThemeSetting(bool newSetting)
        {
            if (this.TakeWallpaperTheme != newSetting)
            {
                this.TakeWallpaperTheme = newSetting;
                this.localStorageService.SaveSettings(this);
            }
            InvokeTakeWallpaperThemeSetting();
        }

        /// <summary>
        /// Shared raising point, also used by UpdateColorSchemeChangedBeforeRestartSetting when
        /// that flag is cleared.
        /// </summary>
        private void InvokeTakeWallpaperThemeSetting()
        {
            TakeWallpaperThemeSettingChanged?.Invoke(this, new EventArgs());
        }

        public void UpdateDoNotShowTilesInThemeColorSetting(bool newSetting)
        {
            if (this.DoNotShowTilesInThemeColor != newSetting)
            {
                this.DoNotShowTilesInThemeColor = newSetting;
                this.localStorageService.SaveSettings(this);
                DoNotShowTilesInThemeColorSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises ShowAndroidNavigationBarSettingChanged, so listeners for the navigation bar
        /// setting also run when the status bar setting changes.
        /// </summary>
        public void UpdateHideAndroidStatusBarSetting(bool newSetting)
        {
            if (this.HideAndroidStatusBar != newSetting)
            {
                this.HideAndroidStatusBar = newSetting;
                this.localStorageService.SaveSettings(this);
                ShowAndroidNavigationBarSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateShowAndroidNavigationBarSetting(bool newSetting)
        {
            if (this.ShowAndroidNavigationBar != newSetting)
            {
                this.ShowAndroidNavigationBar = newSetting;
                this.localStorageService.SaveSettings(this);
                ShowAndroidNavigationBarSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateProtectHiddenAppsSetting(bool newSetting)
        {
            if (this.ProtectHiddenApps != newSetting)
            {
                this.ProtectHiddenApps = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateProfilePicSize(int newSetting)
        {
            if (this.ProfilePicSize != newSetting)
            {
                this.ProfilePicSize = newSetting;
                this.localStorageService.SaveSettings(this);
                ProfilePicSizeSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideUserProfileSetting(bool newSetting)
        {
            if (this.HideUserProfile != newSetting)
            {
                this.HideUserProfile = newSetting;
                this.localStorageService.SaveSettings(this);
                HideUserProfileSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideAppSearchViewSetting(bool newSetting)
        {
            if (this.HideAppSearchView != newSetting)
            {
                this.HideAppSearchView = newSetting;
                this.localStorageService.SaveSettings(this);
                HideAppSearchViewSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateLockTiledAppsSetting(bool newSetting)
        {
            if (this.LockTiledApps != newSetting)
            {
                this.LockTiledApps = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateHideDesktopFoldersLabelSetting(bool newSetting)
        {
            if (this.HideDesktopFoldersLabel != newSetting)
            {
                this.HideDesktopFoldersLabel = newSetting;
                this.localStorageService.SaveSettings(this);
                HideDesktopFoldersLabelSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Records a newly applied Bing wallpaper's metadata without comparing it to the old
        /// values, so every call saves and raises BingWallpaperChanged.
        /// </summary>
        public void UpdateBingWallpaperSettings(DateTime bingWallpaperToChangeAtDateTimeUtc, string title, string copyrightText)
        {
            this.BingWallpaperToChangeAtDateTimeUtc = bingWallpaperToChangeAtDateTimeUtc;
            this.BingWallpaperTitle = title;
            this.BingCopyright = copyrightText;
            // Stays true until SetThemeColorSetting clears it. Nothing else in this class resets
            // it.
            this.ThemeColorToChange = true;
            this.localStorageService.SaveSettings(this);
            BingWallpaperChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Saves on every call and raises no event. The timestamp is stored as passed.
        /// </summary>
        public void UpdateWinXWallpaperLastRefreshDateTimeInUtcSetting(DateTime newSetting)
        {
            this.WinXWallpaperLastRefreshDateTimeInUtc = newSetting;
            this.localStorageService.SaveSettings(this);
        }

        public void UpdateKeepQueryTextSetting(bool newSetting)
        {
            if (this.KeepQueryText != newSetting)
            {
                this.KeepQueryText = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateHideSuggestionsSetting(bool newSetting)
        {
            if (this.HideSuggestions != newSetting)
            {
                this.HideSuggestions = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateHideSearchHistorySetting(bool newSetting)
        {
            if (this.HideSearchHistory != newSetting)
            {
                this.HideSearchHistory = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateHideDesktopAppsLabelSetting(bool newSetting)
        {
            if (this.HideDesktopAppsLabel != newSetting)
            {
                this.HideDesktopAppsLabel = newSetting;
                this.localStorageService.SaveSettings(this);
                HideDesktopAppsLabelSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHidePinningAppsLabelSetting(bool newSetting)
        {
            if (this.HidePinnedAppsLabel != newSetting)
            {
                this.HidePinnedAppsLabel = newSetting;
                this.localStorageService.SaveSettings(this);
                PinnedAppsLabelHideSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Uses string value equality, so passing the same text, or null when null is stored,
        /// changes nothing. A new icon pack is saved without an event.
        /// </summary>
        public void SetIconAppPackage(string value)
        {
            if (this.IconAppPackage != value)
            {
                this.IconAppPackage = value;
                localStorageService.SaveSettings(this);
            }
        }

        /// <summary>
        /// A change switches which widths GetStartViewWidth and GetTileWidth return.
        /// LauncherStyleChanged handlers that call those getters get the values for the new style.
        /// </summary>
        public void UpdateLauncherStyleSetting(LauncherStyle value)
        {
            if (this.LauncherStyle != value)
            {
                this.LauncherStyle = value;
                localStorageService.SaveSettings(this);
                LauncherStyleChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises no event. A scheme change is recorded and flagged through
        /// ColorSchemeChangedBeforeRestart in the same save.
        /// </summary>
        public void UpdateColorSchemeSetting(ColorScheme value)
        {
            if (this.ColorScheme != value)
            {
                this.ColorScheme = value;
                this.ColorSchemeChangedBeforeRestart = true;
                localStorageService.SaveSettings(this);
            }
        }

        /// <summary>
        /// Clearing the flag while TakeWallpaperTheme is on raises the wallpaper-theme event again.
        /// Setting the flag to true, or clearing it while TakeWallpaperTheme is off, only saves.
        /// </summary>
        public void UpdateColorSchemeChangedBeforeRestartSetting(bool value)
        {
            if (this.ColorSchemeChangedBeforeRestart != value)
            {
                this.ColorSchemeChangedBeforeRestart = value;
                localStorageService.SaveSettings(this);
                if (value == false && this.TakeWallpaperTheme)
                    InvokeTakeWallpaperThemeSetting();
            }
        }

        /// <summary>
        /// Has no comparison, so every call saves, even with the current type. Pass triggerEvent
        /// false to store the type without notifying DesktopBackgroundChanged listeners.
        /// </summary>
        public void SetBackgroundWallpaper(DesktopBackgroundType wallPaperType, Boolean triggerEvent = true)
        {
            this.DesktopBackgroundType = wallPaperType;
            localStorageService.SaveSettings(this);

            if (triggerEvent)
                DesktopBackgroundChanged?.Invoke(this, new EventArgs());
        }

        public void UpdateOneDriveForBackupSetting(bool value)
        {
            if (this.UseOneDriveForBackup != value)
            {
                this.UseOneDriveForBackup = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateHideAndroidSettingsButtonSetting(bool value)
        {
            if (this.HideAndroidSettingsButton != value)
            {
                this.HideAndroidSettingsButton = value;
                localStorageService.SaveSettings(this);
                HideAndroidSettingsButtonSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateMakeContextMenuAccessibleSetting(bool value)
        {
            if (this.MakeContextMenuAccessible != value)
            {
                this.MakeContextMenuAccessible = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateHideSubscriptionButtonOnStartPanelSetting(bool value)
        {
            if (this.HideSubscriptionButtonOnStartPanel != value)
            {
                this.HideSubscriptionButtonOnStartPanel = value;
                localStorageService.SaveSettings(this);
                HideSubscriptionButtonOnTaskbarSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Resets colors and raises ThemeColorChanged only while IsDarkMode is true, because
        /// outside dark mode IsSuperDarkModeActive is false whatever value is stored. For example,
        /// with IsDarkMode false, passing true just saves.
        /// </summary>
        public void UpdateSuperDarkModeSetting(bool value)
        {
            if (this.SuperDarkMode != value)
            {
                this.SuperDarkMode = value;
                localStorageService.SaveSettings(this);
                if (this.IsDarkMode)
                {
                    ThemeUtilities.ResetColors();
                    ThemeColorChanged?.Invoke(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// The OneDrive and FTP shortcut setters save without raising
        /// FileExplorerQuickAccessShortcutSettingChanged, unlike the five quick-access setters that
        /// follow.
        /// </summary>
        public void UpdateHideOneDriveShortcutSetting(bool value)
        {
            if (this.HideOneDriveShortcut != value)
            {
                this.HideOneDriveShortcut = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateHideFtpShortcutSetting(bool value)
        {
            if (this.HideFtpShortcut != value)
            {
                this.HideFtpShortcut = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateHideDocumentsShortcutSetting(bool value)
        {
            if (this.HideDocumentsShortcut != value)
            {
                this.HideDocumentsShortcut = value;
                localStorageService.SaveSettings(this);
                FileExplorerQuickAccessShortcutSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideDownloadsShortcutSetting(bool value)
        {
            if (this.HideDownloadsShortcut != value)
            {
                this.HideDownloadsShortcut = value;
                localStorageService.SaveSettings(this);
                FileExplorerQuickAccessShortcutSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideAudioShortcutSetting(bool value)
        {
            if (this.HideAudioShortcut != value)
            {
                this.HideAudioShortcut = value;
                localStorageService.SaveSettings(this);
                FileExplorerQuickAccessShortcutSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideVideoShortcutSetting(bool value)
        {
            if (this.HideVideoShortcut != value)
            {
                this.HideVideoShortcut = value;
                localStorageService.SaveSettings(this);
                FileExplorerQuickAccessShortcutSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHidePicturesShortcutSetting(bool value)
        {
            if (this.HidePicturesShortcut != value)
            {
                this.HidePicturesShortcut = value;
                localStorageService.SaveSettings(this);
                FileExplorerQuickAccessShortcutSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideFilesFooterSetting(bool value)
        {
            if (this.HideFilesFooter != value)
            {
                this.HideFilesFooter = value;
                localStorageService.SaveSettings(this);
                HideFilesFooterSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateCloseWindowsOnHomeButtonPressSetting(bool value)
        {
            if (this.CloseWindowsOnHomeButtonPress != value)
            {
                this.CloseWindowsOnHomeButtonPress = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateShowAppIconPreviewSetting(bool value)
        {
            if (this.ShowAppIconPreview != value)
            {
                this.ShowAppIconPreview = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateLockDeviceOnDoubleTapSetting(bool value)
        {
            if (this.LockDeviceOnDoubleTap != value)
            {
                this.LockDeviceOnDoubleTap = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateEnableGesturesSetting(bool value)
        {
            if (this.EnableGestures != value)
            {
                this.EnableGestures = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateUseSystemViewerForMediaFilesSetting(bool value)
        {
            if (this.UseSystemViewerForMediaFiles != value)
            {
                this.UseSystemViewerForMediaFiles = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateEnableDoubleClickSetting(bool value)
        {
            if (this.EnableDoubleClick != value)
            {
                this.EnableDoubleClick = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateDoNotMoveWindowsFreelySetting(bool value)
        {
            if (this.DoNotMoveWindowsFreely != value)
            {
                this.DoNotMoveWindowsFreely = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateLeaveWindowsMinimizedOnHomeButtonPressSetting(bool value)
        {
            if (this.LeaveWindowsMinimizedOnHomeButtonPress != value)
            {
                this.LeaveWindowsMinimizedOnHomeButtonPress = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateQuickActionCollapsedSetting(bool value)
        {
            if (this.QuickActionCollapsed != value)
            {
                this.QuickActionCollapsed = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateHideFileExplorerRibbonSetting(bool value)
        {
            if (this.HideFileExplorerRibbon != value)
            {
                this.HideFileExplorerRibbon = value;
                localStorageService.SaveSettings(this);
                HideFileExplorerRibbonSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideFileListHeaderSetting(bool value)
        {
            if (this.HideFileListHeader != value)
            {
                this.HideFileListHeader = value;
                localStorageService.SaveSettings(this);
                HideFileListHeaderSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateShowFileExploreCheckBoxesSetting(bool value)
        {
            if (this.ShowFileExploreCheckBoxes != value)
            {
                this.ShowFileExploreCheckBoxes = value;
                localStorageService.SaveSettings(this);
                ShowFileExploreCheckBoxesSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// The three volume setters store and save the number only. They do not change any device
        /// volume and raise no event.
        /// </summary>
        public void SetNotificationVolume(int volume)
        {
            if (this.NotificationVolume != volume)
            {
                this.NotificationVolume = volume;
                localStorageService.SaveSettings(this);
            }
        }

        public void SetSystemVolume(int volume)
        {
            if (this.SystemVolume != volume)
            {
                this.SystemVolume = volume;
                localStorageService.SaveSettings(this);
            }
        }

        public void SetRingerVolume(int volume)
        {
            if (this.RingerVolume != volume)
            {
                this.RingerVolume = volume;
                localStorageService.SaveSettings(this);
            }
        }

        /// <summary>
        /// Always switches the background type to Color before storing the color, so choosing a
        /// color also leaves wallpaper mode. It saves and raises DesktopBackgroundChanged on every
        /// call, with no comparison.
        /// </summary>
        public void SetDesktopColor(string color)
        {
            this.DesktopBackgroundType = DesktopBackgroundType.Color;
            this.DesktopColor = color;
            localStorageService.SaveSettings(this);
            DesktopBackgroundChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Requires SelectedCalendars to be non-null; Contains on a null set throws
        /// NullReferenceException.
        /// </summary>
        public bool IsCalendarSelected(Int64 calendarId)
        {
            return SelectedCalendars.Contains(calendarId);
        }

        /// <summary>
        /// Adding an id that is already present, or removing one that is absent, leaves the set
        /// unchanged, but the settings are saved either way and no event is raised.
        /// </summary>
        public void UpdateSelectedCalendars(Int64 calendarId, bool isChecked)
        {
            if (isChecked)
                SelectedCalendars.Add(calendarId);
            else
                SelectedCalendars.Remove(calendarId);
            localStorageService.SaveSettings(this);
        }

        /// <summary>
        /// Has no comparison, so the same bitmap set twice still saves and raises
        /// WindowsStartButtonIconChanged twice.
        /// </summary>
        public void SetWindowsStartButtonIcon(Bitmap bitmap)
        {
            this.WindowsStartButtonIcon = bitmap;
            localStorageService.SaveSettings(this);
            WindowsStartButtonIconChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Raises no event. GetFolderImageIconResource reads the new bitmap on its next call.
        /// </summary>
        public void SetFolderFullIcon(Bitmap bitmap)
        {
            this.FolderFullIcon = bitmap;
            localStorageService.SaveSettings(this);
        }

        public void SetLockedFolderFullIcon(Bitmap bitmap)
        {
            this.LockedFolderFullIcon = bitmap;
            localStorageService.SaveSettings(this);
        }

        /// <summary>
        /// Has no equality check. A call with the current color still updates the change time,
        /// clears ThemeColorToChange, saves, resets colors and raises ThemeColorChanged. The time
        /// is stored as passed, with no conversion to UTC.
        /// </summary>
        public void SetThemeColorSetting(string color, DateTime timeAOfChange)
        {
            this.ThemeColorChangeDateTimeUtc = timeAOfChange;
            this.ThemeColor = color;
            this.ThemeColorToChange = false;
            localStorageService.SaveSettings(this);
            ThemeUtilities.ResetColors();
            ThemeColorChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Only the tile color is reset before TilesColorChanged fires. Other theme colors are left
        /// as they are.
        /// </summary>
        public void SetTilesColorSetting(string color)
        {
            if (this.TilesColor != color)
            {
                this.TilesColor = color;
                localStorageService.SaveSettings(this);
                ThemeUtilities.ResetTileColor();
                TilesColorChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises no event; after the save, the user is offered a launcher restart through the
        /// confirmation dialog instead.
        /// </summary>
        public void SetBadgeColorSetting(string color)
        {
            if (this.BadgeColor != color)
            {
                this.BadgeColor = color;
                localStorageService.SaveSettings(this);
                BaseUtilities.ShowConfirmationDialogForRestartingLauncher(MainActivityBase.MainActivityInstance, Resource.String.personalize_restartLauncherToUpdateThisSetting);
            }
        }

        /// <summary>
        /// Always saves, even for the current index. Pass raiseEvent false to store it without
        /// notifying DesktopBackgroundChanged listeners.
        /// </summary>
        public void SetDefaultWallpaperIndex(int wallPaperPosition, bool raiseEvent = true)
        {
            this.WinXWallpaperIndex = wallPaperPosition;
            localStorageService.SaveSettings(this);
            if (raiseEvent)
                DesktopBackgroundChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// X and Y are set by separate calls, so changing both raises CellsCountChanged twice, and
        /// the first handler run sees the new X with the old Y.
        /// </summary>
        public void SetGridCellsCountX(int gridCellsX)
        {
            if (this.CellsCountX != gridCellsX)
            {
                this.CellsCountX = gridCellsX;
                localStorageService.SaveSettings(this);
                CellsCountChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetGridCellsCountY(int gridCellsY)
        {
            if (this.CellsCountY != gridCellsY)
            {
                this.CellsCountY = gridCellsY;
                localStorageService.SaveSettings(this);
                CellsCountChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetRecentViewAppsCount(int value)
        {
            if (this.RecentViewAppsCount != value)
            {
                this.RecentViewAppsCount = value;
                localStorageService.SaveSettings(this);
            }
        }

        /// <summary>
        /// Writes TiledAppsColumnsCount and notifies through PinnedAppsColumnsCountChanged.
        /// </summary>
        public void SetPinnedAppsColumnsCount(int value)
        {
            if (this.TiledAppsColumnsCount != value)
            {
                this.TiledAppsColumnsCount = value;
                localStorageService.SaveSettings(this);
                PinnedAppsColumnsCountChanged?.Invoke(this, new EventArgs());
            }
        }

        public void SetSlideshowTimerHours(int value)
        {
            if (this.SlideshowTimerHours != value)
            {
                this.SlideshowTimerHours = value;
                localStorageService.SaveSettings(this);
            }
        }

        /// <summary>
        /// The window size setters from here to the contacts width save changes silently; none
        /// raises an event.
        /// </summary>
        public void UpdateNotificationHeight(int value)
        {
            if (this.NotificationHeight != value)
            {
                this.NotificationHeight = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateCalendarHeight(int value)
        {
            if (this.CalendarHeight != value)
            {
                this.CalendarHeight = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateCalendarWidth(int value)
        {
            if (this.CalendarWidth != value)
            {
                this.CalendarWidth = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateSearchViewHeight(int value)
        {
            if (this.SearchViewHeight != value)
            {
                this.SearchViewHeight = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateSearchViewWidth(int value)
        {
            if (this.SearchViewWidth != value)
            {
                this.SearchViewWidth = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateWidgetViewHeight(int value)
        {
            if (this.WidgetViewHeight != value)
            {
                this.WidgetViewHeight = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateWidgetViewWidth(int value)
        {
            if (this.WidgetViewWidth != value)
            {
                this.WidgetViewWidth = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateContactsViewHeight(int value)
        {
            if (this.ContactsViewHeight != value)
            {
                this.ContactsViewHeight = value;
                localStorageService.SaveSettings(this);
            }
        }

        public void UpdateContactsViewWidth(int value)
        {
            if (this.ContactsViewWidth != value)
            {
                this.ContactsViewWidth = value;
                localStorageService.SaveSettings(this);
            }
        }

        /// <summary>
        /// Stores the caller's list reference rather than a copy and saves on every call. Changes
        /// the caller later makes to that list are written only at the next save of these settings.
        /// </summary>
        public void SetSelectedQuickActions(List<int> value)
        {
            this.SelectedQuickActions = value;
            localStorageService.SaveSettings(this);
        }

        /// <summary>
        /// Replaces the whole gesture list by reference. Its length sets which motions
        /// UpdateSelectedGestures can later change.
        /// </summary>
        public void SetSelectedGestures(List<GestureAction> value)
        {
            this.SelectedGestures = value;
            localStorageService.SaveSettings(this);
        }

        /// <summary>
        /// For example, with five stored gestures, a motion whose integer value is 3 replaces entry
        /// 3 and saves, while a value of 5 or more is ignored without saving or error. A negative
        /// value passes the Count check, and the list indexer then throws
        /// ArgumentOutOfRangeException. A null list throws on the Count read.
        /// </summary>
        public void UpdateSelectedGestures(GestureMotion gestureMotion, GestureAction value)
        {
            int gestureMotionValue = (int)gestureMotion;

            if (this.SelectedGestures.Count > gestureMotionValue)
            {
                this.SelectedGestures[gestureMotionValue] = value;
                localStorageService.SaveSettings(this);
            }
        }

        /// <summary>
        /// Changing the position can flip IsTaskbarVertical, which CurrentTaskbarPositionChanged
        /// handlers can read at once.
        /// </summary>
        public void UpdateCurrentTaskbarPosition(TaskbarPosition value)
        {
            if (this.CurrentTaskbarPosition != value)
            {
                this.CurrentTaskbarPosition = value;
                this.localStorageService.SaveSettings(this);
                CurrentTaskbarPositionChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises no event. IsFolderViewStyleGridBased follows the new style immediately.
        /// </summary>
        public void UpdateFolderAppsViewStyleSetting(FolderAppsViewStyle newSetting)
        {
            if (this.SelectedFolderAppsViewStyle != newSetting)
            {
                this.SelectedFolderAppsViewStyle = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateShowRecentAppsOnTaskbarSetting(bool newSetting)
        {
            if (this.ShowRecentAppsOnTaskbar != newSetting)
            {
                this.ShowRecentAppsOnTaskbar = newSetting;
                this.localStorageService.SaveSettings(this);
                ShowRecentAppsOnTaskbarSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideWifiButtonSetting(bool newSetting)
        {
            if (this.HideWifiButton != newSetting)
            {
                this.HideWifiButton = newSetting;
                this.localStorageService.SaveSettings(this);
                HideWifiButtonSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideCortanaButtonSetting(bool newSetting)
        {
            if (this.HideCortanaButton != newSetting)
            {
                this.HideCortanaButton = newSetting;
                this.localStorageService.SaveSettings(this);
                HideCortanaButtonSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateContinuouslyPlayMediaSetting(bool newSetting)
        {
            if (this.ContinuouslyPlayMedia != newSetting)
            {
                this.ContinuouslyPlayMedia = newSetting;
                this.localStorageService.SaveSettings(this);
            }
        }

        public void UpdateCollpaseSystemTraySetting(bool newSetting)
        {
            if (this.CollapseSystemTray != newSetting)
            {
                this.CollapseSystemTray = newSetting;
                this.localStorageService.SaveSettings(this);
                CollapseSystemTraySettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideVolumeButtonSetting(bool newSetting)
        {
            if (this.HideVolumeButton != newSetting)
            {
                this.HideVolumeButton = newSetting;
                this.localStorageService.SaveSettings(this);
                HideVolumeButtonSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideBatteryButtonSetting(bool newSetting)
        {
            if (this.HideBatteryButton != newSetting)
            {
                this.HideBatteryButton = newSetting;
                this.localStorageService.SaveSettings(this);
                HideBatteryButtonSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideDateTimeButtonSetting(bool newSetting)
        {
            if (this.HideDateTimeButton != newSetting)
            {
                this.HideDateTimeButton = newSetting;
                this.localStorageService.SaveSettings(this);
                HideDateTimeButtonSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateAlignWin11AppTrayToStartSetting(bool newSetting)
        {
            if (this.AlignWin11AppTrayToStart != newSetting)
            {
                this.AlignWin11AppTrayToStart = newSetting;
                this.localStorageService.SaveSettings(this);
                AlignWin11AppTrayToStartSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateHideContactsButtonSetting(bool newSetting)
        {
            if (this.HideContactsButton != newSetting)
            {
                this.HideContactsButton = newSetting;
                this.localStorageService.SaveSettings(this);
                HideContactsButtonSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateShowBluetoothButtonSetting(bool newSetting)
        {
            if (this.ShowBluetoothButton != newSetting)
            {
                this.ShowBluetoothButton = newSetting;
                this.localStorageService.SaveSettings(this);
                ShowBluetoothButtonSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        public void UpdateLeaveSpaceForRoundedCornersSetting(bool newSetting)
        {
            if (this.LeaveSpaceForRoundedCorners != newSetting)
            {
                this.LeaveSpaceForRoundedCorners = newSetting;
                this.localStorageService.SaveSettings(this);
                LeaveSpaceForRoundedCornersSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Answers a missing entry with a new centered location whose start and end positions are
        /// null. That default is not added to the dictionary, so it is not saved. When the
        /// dictionary exists, a null windowType makes ContainsKey throw ArgumentNullException; when
        /// the dictionary is null, the default is returned first.
        /// </summary>
        public WindowViewLocation GetWindowViewLocation(string windowType)
        {
            if (WindowLocationDictionary == null || !WindowLocationDictionary.ContainsKey(windowType))
                return new WindowViewLocation { WindowLocation = WindowLocation.Center, StartPosition = null, EndPosition = null };

            return WindowLocationDictionary[windowType];
        }

        /// <summary>
        /// Creates the map on first use, because it is null in defaults and in saved data that
        /// lacks the windowLocationDictionary key. It then inserts or overwrites by window type and
        /// saves. The caller's object itself is stored, not a copy, and no event is raised.
        /// </summary>
        public void SetWindowViewLocation(string windowType, WindowViewLocation windowViewLocation)
        {
            if (WindowLocationDictionary == null)
                WindowLocationDictionary = new Dictionary<string, WindowViewLocation>();

            if (WindowLocationDictionary.ContainsKey(windowType))
                WindowLocationDictionary[windowType] = windowViewLocation;
            else
                WindowLocationDictionary.Add(windowType, windowViewLocation);

            localStorageService.SaveSettings(this);
        }

        public void UpdateShowCellSignalButtonSetting(bool newSetting)
        {
            if (this.ShowCellSignalButton != newSetting)
            {
                this.ShowCellSignalButton = newSetting;
                this.localStorageService.SaveSettings(this);
                ShowCellSignalButtonSettingChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Recomputed on every read by BaseUtilities.UpdateIconWithColor with a fixed color
        /// argument. Nothing is cached or serialized.
        /// </summary>
        [JsonIgnore]
        public string FolderOpenIcon
        {
            get
            {
                return BaseUtilities.UpdateIconWithColor(Resource.String.icon_openFolder, "#F5C454");
            }
        }

        /// <summary>
        /// Lazily built map from a lowercase extension without its dot to a drawable id. JsonIgnore
        /// keeps it out of saved data.
        /// </summary>
        [JsonIgnore]
        private Dictionary<string, int> imageResourceDictionary;
        /// <summary>
        /// Runtime-only value with an internal setter. It is not saved and is 0 after every load
        /// until assigned.
        /// </summary>
        [JsonIgnore]
        public int HingeWidth { get; internal set; }

        /// <summary>
        /// Builds the map on the first call and returns the same instance afterwards. Keys must be
        /// unique lowercase extensions without the dot, because Add throws ArgumentException on a
        /// duplicate key, and that would surface on the first file-icon lookup. Several extensions
        /// share one resource id, and a few entries use drawables read inline rather than from the
        /// locals.
        /// </summary>
        private Dictionary<string, int> GetImageResourceDictionary()
        {
            if (imageResourceDictionary != null)
                return imageResourceDictionary;

            // Resource ids are read into locals once so the many entries below can share them.
            int audioResourceId = Resource.Drawable.audioFile;
            int videoResourceId = Resource.Drawable.videoFile;
            int imageResourceId = Resource.Drawable.imageFile;
            int fontResourceId = Resource.Drawable.fontFile;
            int wordResourceId = Resource.Drawable.wordFile;
            int excelResourceId = Resource.Drawable.excelFile;
            int powerpointResourceId = Resource.Drawable.powerpoint;
            int textResourceId = Resource.Drawable.textFile;
            int pdfResourceId = Resource.Drawable.pdfFile;
            int exeResourceId = Resource.Drawable.exeFile;
            int apkResourceId = Resource.Drawable.apkFile;
            int htmlResourceId = Resource.Drawable.htmlFile;
            int calendarResourceId = Resource.Drawable.calendarIcon;
            imageResourceDictionary = new Dictionary<string, int>();
            imageResourceDictionary.Add("3ga", audioResourceId);
            imageResourceDictionary.Add("apk", apkResourceId);
            imageResourceDictionary.Add("aif", audioResourceId);
            imageResourceDictionary.Add("aifc", audioResourceId);
            imageResourceDictionary.Add("aiff", audioResourceId);
            imageResourceDictionary.Add("asc", textResourceId);
            imageResourceDictionary.Add("au", audioResourceId);
            imageResourceDictionary.Add("avi", videoResourceId);
            imageResourceDictionary.Add("bmp", imageResourceId);
            imageResourceDictionary.Add("cgm", imageResourceId);
            // css and js both map to the cssFile drawable, and tar and zip both map to zipFile.
            imageResourceDictionary.Add("css", Resource.Drawable.cssFile);
            imageResourceDictionary.Add("dif", videoResourceId);
            imageResourceDictionary.Add("djv", imageResourceId);
            imageResourceDictionary.Add("djvu", imageResourceId);
            imageResourceDictionary.Add("dll", Resource.Drawable.dllFile);
            imageResourceDictionary.Add("doc", wordResourceId);
            imageResourceDictionary.Add("docx", wordResourceId);
            imageResourceDictionary.Add("dotx", wordResourceId);
            imageResourceDictionary.Add("docm", wordResourceId);
            imageResourceDictionary.Add("dotm", wordResourceId);
            imageResourceDictionary.Add("dv", videoResourceId);
            imageResourceDictionary.Add("eml", Resource.Drawable.emailFile);
            imageResourceDictionary.Add("exe", exeResourceId);
            imageResourceDictionary.Add("gif", imageResourceId);
            imageResourceDictionary.Add("grxml", htmlResourceId);
            imageResourceDictionary.Add("htm", htmlResourceId);
            imageResourceDictionary.Add("html", htmlResourceId);
            imageResourceDictionary.Add("ico", imageResourceId);
            imageResourceDictionary.Add("ics", calendarResourceId);
            imageResourceDictionary.Add("ief", imageResourceId);
            imageResourceDictionary.Add("ifb", calendarResourceId);
            imageResourceDictionary.Add("jp2", imageResourceId);
            imageResourceDictionary.Add("jpe", imageResourceId);
            imageResourceDictionary.Add("jpeg", imageResourceId);
            imageResourceDictionary.Add("jpg", imageResourceId);
            imageResourceDictionary.Add("js", Resource.Drawable.cssFile);
            imageResourceDictionary.Add("kar", audioResourceId);
            imageResourceDictionary.Add("m3u", audioResourceId);
            imageResourceDictionary.Add("m4a", audioResourceId);
            imageResourceDictionary.Add("m4b", audioResourceId);
            imageResourceDictionary.Add("m4p", audioResourceId);
            imageResourceDictionary.Add("m4u", videoResourceId);
            imageResourceDictionary.Add("m4v", videoResourceId);
            imageResourceDictionary.Add("mac", imageResourceId);
            imageResourceDictionary.Add("mid", audioResourceId);
            imageResourceDictionary.Add("midi", audioResourceId);
            imageResourceDictionary.Add("mka", audioResourceId);
            imageResourceDictionary.Add("mkv", videoResourceId);
            imageResourceDictionary.Add("mov", videoResourceId);
            imageResourceDictionary.Add("movie", videoResourceId);
            imageResourceDictionary.Add("mp2", audioResourceId);
            imageResourceDictionary.Add("mp3", audioResourceId);
            imageResourceDictionary.Add("mp4", videoResourceId);
            imageResourceDictionary.Add("mpe", videoResourceId);
            imageResourceDictionary.Add("mpeg", videoResourceId);
            imageResourceDictionary.Add("mpg", videoResourceId);
            imageResourceDictionary.Add("mpga", audioResourceId);
            imageResourceDictionary.Add("mxu", videoResourceId);
            imageResourceDictionary.Add("oga", audioResourceId);
            imageResourceDictionary.Add("ogg", audioResourceId);
            imageResourceDictionary.Add("pbm", imageResourceId);
            imageResourceDictionary.Add("pct", imageResourceId);
            imageResourceDictionary.Add("pdf", pdfResourceId);
            imageResourceDictionary.Add("pgm", imageResourceId);
            imageResourceDictionary.Add("pic", imageResourceId);
            imageResourceDictionary.Add("pict", imageResourceId);
            imageResourceDictionary.Add("png", imageResourceId);
            imageResourceDictionary.Add("pnm", imageResourceId);
            imageResourceDictionary.Add("pnt", imageResourceId);
            imageResourceDictionary.Add("pntg", imageResourceId);
            imageResourceDictionary.Add("ppm", imageResourceId);
            imageResourceDictionary.Add("ppt", powerpointResourceId);
            imageResourceDictionary.Add("pptx", powerpointResourceId);
            imageResourceDictionary.Add("potx", powerpointResourceId);
            imageResourceDictionary.Add("ppsx", powerpointResourceId);
            imageResourceDictionary.Add("qt", videoResourceId);
            imageResourceDictionary.Add("qti", imageResourceId);
            imageResourceDictionary.Add("qtif", imageResourceId);
            imageResourceDictionary.Add("ra", audioResourceId);
            imageResourceDictionary.Add("ram", audioResourceId);
            imageResourceDictionary.Add("ras", imageResourceId);
            imageResourceDictionary.Add("rgb", imageResourceId);
            imageResourceDictionary.Add("rtf", textResourceId);
            imageResourceDictionary.Add("rtx", textResourceId);
            imageResourceDictionary.Add("sgm", textResourceId);
            imageResourceDictionary.Add("sgml", textResourceId);
            imageResourceDictionary.Add("snd", audioResourceId);
            imageResourceDictionary.Add("svg", imageResourceId);
            imageResourceDictionary.Add("tar", Resource.Drawable.zipFile);
            imageResourceDictionary.Add("tif", imageResourceId);
            imageResourceDictionary.Add("tiff", imageResourceId);
            imageResourceDictionary.Add("tsv", textResourceId);
            imageResourceDictionary.Add("ttc", fontResourceId);
            imageResourceDictionary.Add("ttf", fontResourceId);
            imageResourceDictionary.Add("txt", textResourceId);
            imageResourceDictionary.Add("wav", audioResourceId);
            imageResourceDictionary.Add("wma", audioResourceId);
            imageResourceDictionary.Add("wbmp", imageResourceId);
            imageResourceDictionary.Add("xbm", imageResourceId);
            imageResourceDictionary.Add("xht", htmlResourceId);
            imageResourceDictionary.Add("xhtml", htmlResourceId);
            imageResourceDictionary.Add("xpm", imageResourceId);
            imageResourceDictionary.Add("xls", excelResourceId);
            imageResourceDictionary.Add("xlsx", excelResourceId);
            imageResourceDictionary.Add("xltx", excelResourceId);
            imageResourceDictionary.Add("xlsm", excelResourceId);
            imageResourceDictionary.Add("xltm", excelResourceId);
            imageResourceDictionary.Add("zip", Resource.Drawable.zipFile);

            return imageResourceDictionary;
        }

        /// <summary>
        /// For example, "Report.PDF" gives ".PDF", then ".pdf", then "pdf", so it returns the pdf
        /// drawable. "archive.tar.gz" gives "gz", which is not in the map, so it returns the
        /// generic icon, and a name without an extension also gets the generic icon.
        /// Path.GetExtension returns null for a null name, so ToLowerInvariant then throws
        /// NullReferenceException.
        /// </summary>
        public int GetFileImageResourceBasedOnExtension(string fileName)
        {
            string fileExtension = System.IO.Path.GetExtension(fileName).ToLowerInvariant();
            int fileResourceId = Resource.Drawable.genericFile;
            // The dictionary is built only when there is an extension to look up, so names without
            // one never trigger the build.
            if (!string.IsNullOrEmpty(fileExtension))
            {
                var imageResourceDictionary = GetImageResourceDictionary();
                // GetExtension includes the leading dot, so the dot is removed to match the
                // dictionary keys.
                fileExtension = fileExtension.Remove(0, 1);
                if (imageResourceDictionary.ContainsKey(fileExtension))
                    fileResourceId = imageResourceDictionary[fileExtension];
            }

            return fileResourceId;
        }

        /// <summary>
        /// Returns a drawable resource id for the folder's state and, through the out parameter, a
        /// drawable made from the matching custom bitmap. System folders ignore isSecure and use
        /// FolderFullIcon with the system empty or full resource. Other folders choose the locked
        /// or plain bitmap by isSecure, and one of four resources by isSecure and isEmpty.
        /// </summary>
        public int GetFolderImageIconResource(bool sysFolder, bool isEmpty, bool isSecure, out Drawable bitmapDrawable)
        {
            int imageResourceId;
            Bitmap bitmapIcon;

            if (sysFolder)
            {
                bitmapIcon = this.FolderFullIcon;
                imageResourceId = isEmpty ? Resource.Drawable.sysEmptyFolder : Resource.Drawable.sysFullFolder;
            }
            else
            {
                bitmapIcon = isSecure ? this.LockedFolderFullIcon : this.FolderFullIcon;
                // For example, sysFolder false, isSecure true and isEmpty false give
                // lockedFolderFull with the LockedFolderFullIcon bitmap. Setting isEmpty to true
                // changes only the id to lockedFolderEmpty.
                imageResourceId = isSecure ? (isEmpty ? Resource.Drawable.lockedFolderEmpty : Resource.Drawable.lockedFolderFull) : (isEmpty ? Resource.Drawable.emptyFolder : Resource.Drawable.FullFolder);
            }

            // The conversion runs on every call, through the main activity instance, whether or
            // not the chosen bitmap property was ever set. Empty and full differ only in the
            // returned id, never in the drawable.
            bitmapDrawable = BaseUtilities.ConvertBitmapToDrawable(MainActivityBase.MainActivityInstance, bitmapIcon);
            return imageResourceId;
        }
    }
}
