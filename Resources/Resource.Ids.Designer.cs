#pragma warning disable 1591

namespace Com.TalmeRex.Launcher.WinX {
	
	
	public partial class Resource {
		
		public partial class Id {
			
			public const int aboutPageView = 2131361808;
			
			public const int accelerate = 2131361809;
			
			public const int accessibility_action_clickable_span = 2131361810;
			
			public const int accessibility_custom_action_0 = 2131361811;
			
			public const int accessibility_custom_action_1 = 2131361812;
			
			public const int accessibility_custom_action_10 = 2131361813;
			
			public const int accessibility_custom_action_11 = 2131361814;
			
			public const int accessibility_custom_action_12 = 2131361815;
			
			public const int accessibility_custom_action_13 = 2131361816;
			
			public const int accessibility_custom_action_14 = 2131361817;
			
			public const int accessibility_custom_action_15 = 2131361818;
			
			public const int accessibility_custom_action_16 = 2131361819;
			
			public const int accessibility_custom_action_17 = 2131361820;
			
			public const int accessibility_custom_action_18 = 2131361821;
			
			public const int accessibility_custom_action_19 = 2131361822;
			
			public const int accessibility_custom_action_2 = 2131361823;
			
			public const int accessibility_custom_action_20 = 2131361824;
			
			public const int accessibility_custom_action_21 = 2131361825;
			
			public const int accessibility_custom_action_22 = 2131361826;
			
			public const int accessibility_custom_action_23 = 2131361827;
			
			public const int accessibility_custom_action_24 = 2131361828;
			
			public const int accessibility_custom_action_25 = 2131361829;
			
			public const int accessibility_custom_action_26 = 2131361830;
			
			public const int accessibility_custom_action_27 = 2131361831;
			
			public const int accessibility_custom_action_28 = 2131361832;
			
			public const int accessibility_custom_action_29 = 2131361833;
			
			public const int accessibility_custom_action_3 = 2131361834;
			
			public const int accessibility_custom_action_30 = 2131361835;
			
			public const int accessibility_custom_action_31 = 2131361836;
			
			public const int accessibility_custom_action_4 = 2131361837;
			
			public const int accessibility_custom_action_5 = 2131361838;
			
			public const int accessibility_custom_action_6 = 2131361839;
			
			public const int accessibility_custom_action_7 = 2131361840;
			
			public const int accessibility_custom_action_8 = 2131361841;
			
			public const int accessibility_custom_action_9 = 2131361842;
			
			public const int actionButtonsContainer = 2131361843;
			
			public const int actionButtonsContainer2 = 2131361844;
			
			public const int actionDown = 2131361845;
			
			public const int actionDownUp = 2131361846;
			
			public const int actions = 2131361865;
			
			public const int actionUp = 2131361847;
			
			public const int action_bar = 2131361848;
			
			public const int action_bar_activity_content = 2131361849;
			
			public const int action_bar_container = 2131361850;
			
			public const int action_bar_root = 2131361851;
			
			public const int action_bar_spinner = 2131361852;
			
			public const int action_bar_subtitle = 2131361853;
			
			public const int action_bar_title = 2131361854;
			
			public const int action_container = 2131361855;
			
			public const int action_context_bar = 2131361856;
			
			public const int action_divider = 2131361857;
			
			public const int action_image = 2131361858;
			
			public const int action_menu_divider = 2131361859;
			
			public const int action_menu_presenter = 2131361860;
			
			public const int action_mode_bar = 2131361861;
			
			public const int action_mode_bar_stub = 2131361862;
			
			public const int action_mode_close_button = 2131361863;
			
			public const int action_text = 2131361864;
			
			public const int activity_chooser_view_content = 2131361866;
			
			public const int @add = 2131361867;
			
			public const int addEventButton = 2131361868;
			
			public const int addNewContactButton = 2131361869;
			
			public const int addQuickActionsButton = 2131361870;
			
			public const int addThisPCShortCut = 2131361871;
			
			public const int add_quickActions_layout = 2131361872;
			
			public const int adjacent = 2131361873;
			
			public const int agenda = 2131361874;
			
			public const int agendaViewDecreaseSize = 2131361875;
			
			public const int agendaViewIncreaseSize = 2131361876;
			
			public const int agendaViewSizeReset = 2131361877;
			
			public const int agendaViewSizeSettingsContainer = 2131361878;
			
			public const int agendaViewSizeTextView = 2131361879;
			
			public const int airplaneModeToggleButton = 2131361880;
			
			public const int alertTitle = 2131361881;
			
			public const int alignAppTrayToCenterSwitch = 2131361882;
			
			public const int aligned = 2131361884;
			
			public const int alignWallpaperAspectRatioSwitch = 2131361883;
			
			public const int all = 2131361885;
			
			public const int allStates = 2131361886;
			
			public const int alphabetGridLayout = 2131361887;
			
			public const int alphabetGridScrollView = 2131361888;
			
			public const int alphabetRowLayout = 2131361889;
			
			public const int alphabetRowScrollView = 2131361890;
			
			public const int ALT = 2131361792;
			
			public const int always = 2131361891;
			
			public const int alwaysAllow = 2131361892;
			
			public const int alwaysDisallow = 2131361893;
			
			public const int androidx_window_activity_scope = 2131361894;
			
			public const int animateToEnd = 2131361895;
			
			public const int animateToStart = 2131361896;
			
			public const int anticipate = 2131361898;
			
			public const int antiClockwise = 2131361897;
			
			public const int appControlLayout = 2131361899;
			
			public const int appIconPackCustomizationsListLayout = 2131361900;
			
			public const int appIconPacksCustomizationsExpandableControl = 2131361901;
			
			public const int appLabelCustomizationsListLayout = 2131361902;
			
			public const int appLabelsCustomizationsExpandableControl = 2131361905;
			
			public const int appLabelSizeReset = 2131361903;
			
			public const int appLabelSizeSettingsContainer = 2131361904;
			
			public const int applistVerticalDivider = 2131361912;
			
			public const int appListViewLayout = 2131361906;
			
			public const int appNameLabel1 = 2131361907;
			
			public const int appNameLabel2 = 2131361908;
			
			public const int appsCustomizationSettingsButton = 2131361913;
			
			public const int appSelectionButton = 2131361909;
			
			public const int appSizeReset = 2131361910;
			
			public const int appSizeSettingsContainer = 2131361911;
			
			public const int appsNotificationsSettings = 2131361914;
			
			public const int appsRecyclerView = 2131361915;
			
			public const int appsSelectionLayout = 2131361916;
			
			public const int appsTray = 2131361917;
			
			public const int APPWIDGET_HOST_ID = 2131361793;
			
			public const int arc = 2131361918;
			
			public const int arrowIcon = 2131361919;
			
			public const int asConfigured = 2131361920;
			
			public const int @async = 2131361921;
			
			public const int audioPlaybackControl = 2131361922;
			
			public const int audioViewFrameLayout = 2131361923;
			
			public const int auto = 2131361924;
			
			public const int autoBrightnessOnOffSwitch = 2131361925;
			
			public const int autoComplete = 2131361926;
			
			public const int autoCompleteToEnd = 2131361927;
			
			public const int autoCompleteToStart = 2131361928;
			
			public const int backupLauncherSettingsButton = 2131361929;
			
			public const int backupProgressBar = 2131361930;
			
			public const int badgeIcon1 = 2131361931;
			
			public const int badgeIcon2 = 2131361932;
			
			public const int badgeText1 = 2131361933;
			
			public const int badgeText2 = 2131361934;
			
			public const int barrier = 2131361935;
			
			public const int baseline = 2131361936;
			
			public const int batteryButton = 2131361937;
			
			public const int batteryIcon = 2131361938;
			
			public const int batteryPercentage = 2131361940;
			
			public const int batteryPercentIcon = 2131361939;
			
			public const int batteryView = 2131361941;
			
			public const int beginning = 2131361943;
			
			public const int beginOnFirstDraw = 2131361942;
			
			public const int bestChoice = 2131361944;
			
			public const int bingWallpaperChangeTimeLabel = 2131361947;
			
			public const int bingWallPaperCopyright = 2131361945;
			
			public const int bingWallpapersContainer = 2131361948;
			
			public const int bingWallPaperTitle = 2131361946;
			
			public const int blocking = 2131361949;
			
			public const int blueColor = 2131361950;
			
			public const int blueColorBar = 2131361951;
			
			public const int bluetoothButton = 2131361952;
			
			public const int bottom = 2131361953;
			
			public const int bottomBar = 2131361954;
			
			public const int bottomBarButtonsContainer = 2131361955;
			
			public const int bottomBarContainer = 2131361956;
			
			public const int bottomBarStatusTextBox = 2131361957;
			
			public const int bottomButtons = 2131361958;
			
			public const int bottomRoundedRectangle = 2131361959;
			
			public const int bottomToTop = 2131361960;
			
			public const int BOTTOM_END = 2131361794;
			
			public const int BOTTOM_START = 2131361795;
			
			public const int bounce = 2131361961;
			
			public const int bounceBoth = 2131361962;
			
			public const int bounceEnd = 2131361963;
			
			public const int bounceStart = 2131361964;
			
			public const int breadCrumbContainer = 2131361965;
			
			public const int breadCrumbControl = 2131361966;
			
			public const int brightnessBar = 2131361967;
			
			public const int brightnessBarContainer = 2131361968;
			
			public const int brightnessFontView = 2131361969;
			
			public const int brightnessPercentage = 2131361970;
			
			public const int brightnessToggleButton = 2131361971;
			
			public const int browser_actions_header_text = 2131361972;
			
			public const int browser_actions_menu_items = 2131361975;
			
			public const int browser_actions_menu_item_icon = 2131361973;
			
			public const int browser_actions_menu_item_text = 2131361974;
			
			public const int browser_actions_menu_view = 2131361976;
			
			public const int buttonContainer = 2131361977;
			
			public const int buttonPanel = 2131361978;
			
			public const int cache_measures = 2131361979;
			
			public const int calAccountName = 2131361980;
			
			public const int calDisplayName = 2131361981;
			
			public const int calendarCheckBox = 2131361982;
			
			public const int calendarItemIcon = 2131361983;
			
			public const int callMeasure = 2131361984;
			
			public const int cancel_button = 2131361985;
			
			public const int carryVelocity = 2131361986;
			
			public const int cellInfoTitle = 2131361987;
			
			public const int cellInfoView = 2131361988;
			
			public const int cellSignalButton = 2131361989;
			
			public const int center = 2131361990;
			
			public const int centerCrop = 2131361991;
			
			public const int centerInside = 2131361992;
			
			public const int center_horizontal = 2131361993;
			
			public const int center_vertical = 2131361994;
			
			public const int chain = 2131361995;
			
			public const int chain2 = 2131361996;
			
			public const int chains = 2131361997;
			
			public const int changeBingWallpaperDailySwitch = 2131361998;
			
			public const int changeColorButton = 2131361999;
			
			public const int changeIconButton = 2131362000;
			
			public const int changeIconResetButton = 2131362001;
			
			public const int changeLanguageSettings = 2131362002;
			
			public const int chargingLabel = 2131362003;
			
			public const int checkbox = 2131362005;
			
			public const int checkBox1 = 2131362004;
			
			public const int @checked = 2131362006;
			
			public const int childNotificationsContainer = 2131362007;
			
			public const int chronometer = 2131362008;
			
			public const int circle_center = 2131362009;
			
			public const int clearNotificationsButton = 2131362010;
			
			public const int clearSearchHistoryButton = 2131362011;
			
			public const int clear_text = 2131362012;
			
			public const int clip_horizontal = 2131362013;
			
			public const int clip_vertical = 2131362014;
			
			public const int clockwise = 2131362015;
			
			public const int closeButton = 2131362016;
			
			public const int closeButton1 = 2131362017;
			
			public const int closeButton2 = 2131362018;
			
			public const int closeDialog1 = 2131362019;
			
			public const int closeDialog2 = 2131362020;
			
			public const int closest = 2131362024;
			
			public const int closeStartPanelOnAppOpen = 2131362021;
			
			public const int closeWidgetViewButton = 2131362022;
			
			public const int closeWindowsOnHomeButtonPressSwitch = 2131362023;
			
			public const int collapseActionView = 2131362025;
			
			public const int collapsedTrayView = 2131362028;
			
			public const int collapseExpandButton = 2131362026;
			
			public const int collapseSystemTraySwitch = 2131362027;
			
			public const int colorPickerControl = 2131362029;
			
			public const int colorSettingsLayout = 2131362030;
			
			public const int colorsGridLayout = 2131362031;
			
			public const int compress = 2131362032;
			
			public const int compressExpandButton = 2131362033;
			
			public const int configureWallpaper = 2131362034;
			
			public const int confirm_button = 2131362035;
			
			public const int constraint = 2131362036;
			
			public const int contactsButton = 2131362037;
			
			public const int contactsListView = 2131362038;
			
			public const int contactsListViewContainer = 2131362039;
			
			public const int contactsLoadingProgress = 2131362040;
			
			public const int contactsSerachViewLayout = 2131362041;
			
			public const int contactsView = 2131362042;
			
			public const int container = 2131362043;
			
			public const int container1 = 2131362044;
			
			public const int content = 2131362045;
			
			public const int contentLabel1 = 2131362046;
			
			public const int contentLabel2 = 2131362047;
			
			public const int contentPanel = 2131362048;
			
			public const int contextMenuAccessibilityDisclaimer = 2131362049;
			
			public const int contiguous = 2131362050;
			
			public const int continuousVelocity = 2131362051;
			
			public const int coordinator = 2131362052;
			
			public const int cortanaButton = 2131362053;
			
			public const int cos = 2131362054;
			
			public const int counterclockwise = 2131362055;
			
			public const int cradle = 2131362056;
			
			public const int CTRL = 2131361796;
			
			public const int currentPlayTime = 2131362057;
			
			public const int currentState = 2131362058;
			
			public const int custom = 2131362059;
			
			public const int customizedIconPacksAppManageHeaderLayout = 2131362061;
			
			public const int customizedIconPacksAppNotFoundMessageTextView = 2131362062;
			
			public const int customizedLabelsAppManageHeaderLayout = 2131362063;
			
			public const int customizedLabelsAppNotFoundMessageTextView = 2131362064;
			
			public const int customPanel = 2131362060;
			
			public const int cut = 2131362065;
			
			public const int darkAppLabelsSwitch = 2131362066;
			
			public const int dateHeader = 2131362067;
			
			public const int dateHeaderLayout = 2131362068;
			
			public const int dateHeaderSortButton = 2131362069;
			
			public const int dateSettingsButton = 2131362070;
			
			public const int dateTextView = 2131362071;
			
			public const int date_picker_actions = 2131362072;
			
			public const int debugWallpaperSettingSwitch = 2131362073;
			
			public const int decelerate = 2131362074;
			
			public const int decelerateAndComplete = 2131362075;
			
			public const int decor_content_parent = 2131362076;
			
			public const int decreaseDefaultDesktop = 2131362077;
			
			public const int decreaseGridViewColumnCount = 2131362078;
			
			public const int decreaseLabelSize = 2131362079;
			
			public const int decreaseScreenInitialMargin = 2131362080;
			
			public const int decreaseSize = 2131362081;
			
			public const int defaultDesktopDisclaimer = 2131362082;
			
			public const int defaultDesktopSettingsContainer = 2131362083;
			
			public const int defaultDesktopTextView = 2131362084;
			
			public const int default_activity_button = 2131362085;
			
			public const int deltaRelative = 2131362086;
			
			public const int dependency_ordering = 2131362087;
			
			public const int design_bottom_sheet = 2131362088;
			
			public const int design_menu_item_action_area = 2131362089;
			
			public const int design_menu_item_action_area_stub = 2131362090;
			
			public const int design_menu_item_text = 2131362091;
			
			public const int design_navigation_view = 2131362092;
			
			public const int desktopColorSettingControl = 2131362093;
			
			public const int desktopView = 2131362094;
			
			public const int desktopViewPager = 2131362095;
			
			public const int deviceIdentifier = 2131362096;
			
			public const int dialogMessage = 2131362097;
			
			public const int dialogTitle = 2131362098;
			
			public const int dialog_button = 2131362099;
			
			public const int dimensions = 2131362100;
			
			public const int direct = 2131362101;
			
			public const int disableAnimationsDisclaimer = 2131362102;
			
			public const int disableAnimationsSwitch = 2131362103;
			
			public const int disableHome = 2131362104;
			
			public const int disableIntraAutoTransition = 2131362105;
			
			public const int disablePostScroll = 2131362106;
			
			public const int disableScroll = 2131362107;
			
			public const int disjoint = 2131362108;
			
			public const int diskSpaceSettingsButton = 2131362109;
			
			public const int dismissButton = 2131362110;
			
			public const int displayDaysInYearViewSwitch = 2131362111;
			
			public const int dividerLayout = 2131362112;
			
			public const int doneEditingButton = 2131362114;
			
			public const int doNotDisturbSwitch = 2131362113;
			
			public const int downButton1 = 2131362115;
			
			public const int downButton2 = 2131362116;
			
			public const int downButton3 = 2131362117;
			
			public const int downloadIconPacksButton = 2131362118;
			
			public const int dragAndDropSupportVideo = 2131362119;
			
			public const int dragAnticlockwise = 2131362120;
			
			public const int dragClockwise = 2131362121;
			
			public const int dragDown = 2131362122;
			
			public const int dragEnd = 2131362123;
			
			public const int dragLeft = 2131362124;
			
			public const int dragRight = 2131362125;
			
			public const int dragStart = 2131362126;
			
			public const int dragUp = 2131362127;
			
			public const int dropdown_menu = 2131362128;
			
			public const int easeIn = 2131362129;
			
			public const int easeInOut = 2131362130;
			
			public const int easeOut = 2131362131;
			
			public const int east = 2131362132;
			
			public const int edge = 2131362133;
			
			public const int editColorButton = 2131362134;
			
			public const int editColorValue = 2131362135;
			
			public const int editQuickActionsButton = 2131362136;
			
			public const int editText1 = 2131362137;
			
			public const int editTextSearch = 2131362138;
			
			public const int editTextSearchLayout = 2131362139;
			
			public const int editUserInfoIcon = 2131362140;
			
			public const int editUserNameButton = 2131362141;
			
			public const int edit_query = 2131362142;
			
			public const int edit_text_id = 2131362143;
			
			public const int elastic = 2131362144;
			
			public const int embed = 2131362145;
			
			public const int emptyContactsMessageTextView = 2131362146;
			
			public const int emptyFolderMessage = 2131362147;
			
			public const int enableDoubleClickSwitch = 2131362148;
			
			public const int enableFingerprintProtectionSwitch = 2131362149;
			
			public const int enableFrontScreenIndependenceSwitch = 2131362150;
			
			public const int enableGesturesSwitch = 2131362151;
			
			public const int end = 2131362152;
			
			public const int endToStart = 2131362153;
			
			public const int enterAlways = 2131362154;
			
			public const int enterAlwaysCollapsed = 2131362155;
			
			public const int exitFullscreenButton = 2131362156;
			
			public const int exitUntilCollapsed = 2131362157;
			
			public const int expandableListView = 2131362160;
			
			public const int expandableMemoryContainer = 2131362161;
			
			public const int expandContractButton1 = 2131362158;
			
			public const int expanded_menu = 2131362162;
			
			public const int expand_activities_button = 2131362159;
			
			public const int extraSearchOptions = 2131362163;
			
			public const int facebookButton = 2131362164;
			
			public const int fade = 2131362165;
			
			public const int favoriteContactsButton = 2131362166;
			
			public const int features_button = 2131362167;
			
			public const int fill = 2131362168;
			
			public const int filled = 2131362171;
			
			public const int fill_horizontal = 2131362169;
			
			public const int fill_vertical = 2131362170;
			
			public const int fingerprint_container = 2131362172;
			
			public const int fingerprint_description = 2131362173;
			
			public const int fingerprint_icon = 2131362174;
			
			public const int fingerprint_status = 2131362175;
			
			public const int firstRow1 = 2131362176;
			
			public const int firstRow2 = 2131362177;
			
			public const int fitCenter = 2131362178;
			
			public const int fitEnd = 2131362179;
			
			public const int fitStart = 2131362180;
			
			public const int fitToContents = 2131362181;
			
			public const int fitXY = 2131362182;
			
			public const int @fixed = 2131362183;
			
			public const int flip = 2131362184;
			
			public const int floating = 2131362185;
			
			public const int folderViewListHeader = 2131362187;
			
			public const int foldHingeStatus = 2131362186;
			
			public const int forever = 2131362188;
			
			public const int forwardButton = 2131362189;
			
			public const int fragment_container_view_tag = 2131362190;
			
			public const int freezeLayoutDisclaimer = 2131362191;
			
			public const int freezeLayoutSwitch = 2131362192;
			
			public const int frost = 2131362193;
			
			public const int fullscreen = 2131362194;
			
			public const int fullscreen_header = 2131362195;
			
			public const int FUNCTION = 2131361797;
			
			public const int gesturesDetails = 2131362196;
			
			public const int ghost_view = 2131362197;
			
			public const int ghost_view_holder = 2131362198;
			
			public const int gone = 2131362199;
			
			public const int graph = 2131362200;
			
			public const int graph_wrap = 2131362201;
			
			public const int greenColor = 2131362202;
			
			public const int greenColorBar = 2131362203;
			
			public const int gridViewColumnCountSettingsContainer = 2131362204;
			
			public const int gridViewColumnCountTextView = 2131362205;
			
			public const int gridXCellCount = 2131362206;
			
			public const int gridXCellCountBar = 2131362207;
			
			public const int gridYCellCount = 2131362208;
			
			public const int gridYCellCountBar = 2131362209;
			
			public const int grouping = 2131362211;
			
			public const int groups = 2131362212;
			
			public const int group_divider = 2131362210;
			
			public const int hamburgerButton = 2131362213;
			
			public const int hamburgerButtonContainer = 2131362214;
			
			public const int headerBar = 2131362215;
			
			public const int headerCheckBox = 2131362216;
			
			public const int headerLayout = 2131362217;
			
			public const int HeaderTextView = 2131361798;
			
			public const int header_title = 2131362218;
			
			public const int helpButton = 2131362219;
			
			public const int hiddenAppsListView = 2131362220;
			
			public const int hiddenAppsMessageView = 2131362221;
			
			public const int hideable = 2131362225;
			
			public const int hideTaskbarSwitch = 2131362222;
			
			public const int hideWhenNoNotificationSwitch = 2131362223;
			
			public const int hide_ime_id = 2131362224;
			
			public const int highlightWeekendColumnsSwitch = 2131362226;
			
			public const int home = 2131362227;
			
			public const int homeAsUp = 2131362228;
			
			public const int honorRequest = 2131362229;
			
			public const int horizontalDivider1 = 2131362230;
			
			public const int horizontalDivider2 = 2131362231;
			
			public const int horizontalDivider3 = 2131362232;
			
			public const int horizontalDivider5 = 2131362233;
			
			public const int horizontal_only = 2131362234;
			
			public const int icon = 2131362235;
			
			public const int icon1 = 2131362236;
			
			public const int icon2 = 2131362237;
			
			public const int icon3 = 2131362238;
			
			public const int icon4 = 2131362239;
			
			public const int iconChangeControl = 2131362240;
			
			public const int iconChangeOptionsRadioGroup = 2131362241;
			
			public const int iconFrameLayout = 2131362242;
			
			public const int iconHeaderTextView = 2131362243;
			
			public const int iconLabelSizeTextView = 2131362244;
			
			public const int iconPackIconChangeConfigContainer = 2131362245;
			
			public const int iconPackIconChangeRadioButton = 2131362246;
			
			public const int iconPackListLoadingProgress = 2131362247;
			
			public const int iconPackSettingsButton = 2131362248;
			
			public const int iconPacksMessageView = 2131362249;
			
			public const int iconPacksRadioGroup = 2131362250;
			
			public const int iconPacksResetAllButton = 2131362251;
			
			public const int iconSizeTextView = 2131362252;
			
			public const int iconText1 = 2131362253;
			
			public const int iconTextView1 = 2131362254;
			
			public const int iconTextViewId1 = 2131362255;
			
			public const int iconTextViewId2 = 2131362256;
			
			public const int iconTextViewId3 = 2131362257;
			
			public const int iconTextViewId4 = 2131362258;
			
			public const int iconTextViewId5 = 2131362259;
			
			public const int iconView = 2131362260;
			
			public const int icon_group = 2131362261;
			
			public const int ifRoom = 2131362262;
			
			public const int ignore = 2131362263;
			
			public const int ignoreRequest = 2131362264;
			
			public const int image = 2131362265;
			
			public const int imagesButton = 2131362268;
			
			public const int imageView = 2131362266;
			
			public const int imageViewLinearLayout = 2131362267;
			
			public const int immediateStop = 2131362269;
			
			public const int included = 2131362270;
			
			public const int increaseDefaultDesktop = 2131362271;
			
			public const int increaseGridViewColumnCount = 2131362272;
			
			public const int increaseLabelSize = 2131362273;
			
			public const int increaseScreenInitialMargin = 2131362274;
			
			public const int increaseSize = 2131362275;
			
			public const int indeterminate = 2131362276;
			
			public const int info = 2131362277;
			
			public const int inline = 2131362278;
			
			public const int innerLayout = 2131362279;
			
			public const int innterControlContainer = 2131362280;
			
			public const int renvarexEmailLinkButton = 2131362281;
			
			public const int renvarexWebLinkButton = 2131362282;
			
			public const int introductionVideoSection = 2131362283;
			
			public const int invisible = 2131362284;
			
			public const int inward = 2131362285;
			
			public const int is_pooling_container_tag = 2131362286;
			
			public const int italic = 2131362287;
			
			public const int item_touch_helper_previous_elevation = 2131362288;
			
			public const int jumpToEnd = 2131362289;
			
			public const int jumpToStart = 2131362290;
			
			public const int keepQueryTextSwitch = 2131362291;
			
			public const int keyboardSettingControl = 2131362292;
			
			public const int keyboardSettingControl1 = 2131362293;
			
			public const int keyboardSettingControl2 = 2131362294;
			
			public const int keyboardSettingControl3 = 2131362295;
			
			public const int keyboardSettingControl4 = 2131362296;
			
			public const int keyboardSettingControl5 = 2131362297;
			
			public const int keyboardSettingControl6 = 2131362298;
			
			public const int keyboardSettingControlContainer = 2131362299;
			
			public const int label = 2131362300;
			
			public const int label1 = 2131362301;
			
			public const int label3 = 2131362302;
			
			public const int labeled = 2131362305;
			
			public const int labelId = 2131362303;
			
			public const int labelResetAllButton = 2131362304;
			
			public const int languagesView = 2131362306;
			
			public const int largeBitmapContainer = 2131362307;
			
			public const int largeBitmapContainer2 = 2131362308;
			
			public const int launchAppsInMultiScreenSwitch = 2131362309;
			
			public const int launchAppsInMultiTaskSwitch = 2131362310;
			
			public const int layout = 2131362311;
			
			public const int leaveSpaceForRoundedCornersSwitch = 2131362312;
			
			public const int left = 2131362313;
			
			public const int leftButton1 = 2131362314;
			
			public const int leftButton2 = 2131362315;
			
			public const int leftContainer = 2131362316;
			
			public const int leftside = 2131362321;
			
			public const int leftsideContainer = 2131362322;
			
			public const int leftSideView = 2131362317;
			
			public const int leftSwipeDown_gestureSpinner = 2131362318;
			
			public const int leftSwipeUp_gestureSpinner = 2131362319;
			
			public const int leftToRight = 2131362320;
			
			public const int legacy = 2131362323;
			
			public const int line1 = 2131362324;
			
			public const int line3 = 2131362325;
			
			public const int linear = 2131362326;
			
			public const int listenToNotificationSwitch1 = 2131362329;
			
			public const int listenToNotificationSwitch2 = 2131362330;
			
			public const int listMode = 2131362327;
			
			public const int list_item = 2131362328;
			
			public const int liveWallpaperImageLoadingProgress = 2131362333;
			
			public const int liveWallPaperImageView = 2131362331;
			
			public const int liveWallpaperMaintainAspectRatio = 2131362334;
			
			public const int liveWallPaperPreferences = 2131362332;
			
			public const int livewWallpaperButtonsContainer = 2131362335;
			
			public const int locale = 2131362336;
			
			public const int locationAltitude = 2131362337;
			
			public const int locationLatitude = 2131362338;
			
			public const int locationLongitude = 2131362339;
			
			public const int locationProgress = 2131362340;
			
			public const int locationProgressMessage = 2131362341;
			
			public const int locationTitle = 2131362342;
			
			public const int locationView = 2131362343;
			
			public const int lockDeviceOnDoubleTapSwitch = 2131362344;
			
			public const int lockPinningAppsSwitch = 2131362345;
			
			public const int ltr = 2131362346;
			
			public const int m3_side_sheet = 2131362347;
			
			public const int mainContainer = 2131362348;
			
			public const int mainDialogLayout = 2131362349;
			
			public const int mainProgressContainer = 2131362350;
			
			public const int main_content = 2131362351;
			
			public const int main_content1 = 2131362352;
			
			public const int main_content2 = 2131362353;
			
			public const int main_layout = 2131362354;
			
			public const int makeAppIndexFontSmallSwitch = 2131362355;
			
			public const int makeContextMenuAccessibleViaKeyboardSwitch = 2131362356;
			
			public const int makeMeAdminSwitch = 2131362357;
			
			public const int makeMondayStartOfTheWeekSwitch = 2131362358;
			
			public const int manage_button = 2131362359;
			
			public const int manualIconChangeRadioButton = 2131362360;
			
			public const int marquee = 2131362361;
			
			public const int masked = 2131362362;
			
			public const int matchCaseSearchSwitch = 2131362363;
			
			public const int match_constraint = 2131362364;
			
			public const int match_parent = 2131362365;
			
			public const int material_clock_display = 2131362366;
			
			public const int material_clock_display_and_toggle = 2131362367;
			
			public const int material_clock_face = 2131362368;
			
			public const int material_clock_hand = 2131362369;
			
			public const int material_clock_level = 2131362370;
			
			public const int material_clock_period_am_button = 2131362371;
			
			public const int material_clock_period_pm_button = 2131362372;
			
			public const int material_clock_period_toggle = 2131362373;
			
			public const int material_hour_text_input = 2131362374;
			
			public const int material_hour_tv = 2131362375;
			
			public const int material_label = 2131362376;
			
			public const int material_minute_text_input = 2131362377;
			
			public const int material_minute_tv = 2131362378;
			
			public const int material_textinput_timepicker = 2131362379;
			
			public const int material_timepicker_cancel_button = 2131362380;
			
			public const int material_timepicker_container = 2131362381;
			
			public const int material_timepicker_mode_button = 2131362382;
			
			public const int material_timepicker_ok_button = 2131362383;
			
			public const int material_timepicker_view = 2131362384;
			
			public const int material_value_index = 2131362385;
			
			public const int matrix = 2131362386;
			
			public const int mediaTrackBar = 2131362387;
			
			public const int mediaTrackingContainer = 2131362388;
			
			public const int mediaViewerHorizontalDivider1 = 2131362390;
			
			public const int mediaViewerProgressBar = 2131362391;
			
			public const int mediaViewerRibbonContainer = 2131362392;
			
			public const int mediaViewerRibbonScrollView = 2131362393;
			
			public const int mediaViewerVideoView = 2131362394;
			
			public const int mediaViewPager = 2131362389;
			
			public const int mediaVolumeContainer = 2131362395;
			
			public const int memoryConsumptionProgress = 2131362396;
			
			public const int memoryControlContainer = 2131362397;
			
			public const int memoryControlLayout = 2131362398;
			
			public const int memoryImageView = 2131362399;
			
			public const int memoryTitle = 2131362400;
			
			public const int memoryUsageInfo = 2131362401;
			
			public const int memoryView = 2131362402;
			
			public const int menuIcon = 2131362403;
			
			public const int menuIconDrawable = 2131362404;
			
			public const int menuLabel = 2131362405;
			
			public const int menu_aboutPage = 2131362406;
			
			public const int menu_add_folder_security = 2131362407;
			
			public const int menu_add_to_desktop = 2131362408;
			
			public const int menu_airplaneMode = 2131362409;
			
			public const int menu_alignOrResize = 2131362410;
			
			public const int menu_appInfo = 2131362411;
			
			public const int menu_changeLauncher = 2131362412;
			
			public const int menu_change_icon = 2131362413;
			
			public const int menu_choose_shortcut = 2131362414;
			
			public const int menu_choose_widget = 2131362415;
			
			public const int menu_close = 2131362416;
			
			public const int menu_copy = 2131362417;
			
			public const int menu_createDesktopShortcut = 2131362418;
			
			public const int menu_createExcelFile = 2131362419;
			
			public const int menu_createFolder = 2131362420;
			
			public const int menu_createPowerPointFile = 2131362421;
			
			public const int menu_createTextFile = 2131362422;
			
			public const int menu_createWordFile = 2131362423;
			
			public const int menu_create_folder = 2131362424;
			
			public const int menu_cut = 2131362425;
			
			public const int menu_delete = 2131362426;
			
			public const int menu_dontDisturb = 2131362427;
			
			public const int menu_edit = 2131362428;
			
			public const int menu_expand = 2131362429;
			
			public const int menu_go_to_desktop_location = 2131362430;
			
			public const int menu_hideAway = 2131362431;
			
			public const int menu_hide_taskbar = 2131362432;
			
			public const int menu_lockDevice = 2131362433;
			
			public const int menu_makeFavorite = 2131362434;
			
			public const int menu_minimize = 2131362435;
			
			public const int menu_movePositionLeft = 2131362436;
			
			public const int menu_move_out_of_folder = 2131362437;
			
			public const int menu_move_to_next_desktop = 2131362438;
			
			public const int menu_move_to_previous_desktop = 2131362439;
			
			public const int menu_openApp = 2131362440;
			
			public const int menu_originalLocation = 2131362441;
			
			public const int menu_paste = 2131362442;
			
			public const int menu_personalize = 2131362443;
			
			public const int menu_pin_app = 2131362444;
			
			public const int menu_removeFavorite = 2131362445;
			
			public const int menu_removeRecentApp = 2131362446;
			
			public const int menu_remove_folder_security = 2131362447;
			
			public const int menu_remove_from_desktop = 2131362448;
			
			public const int menu_rename = 2131362449;
			
			public const int menu_restartLauncher = 2131362450;
			
			public const int menu_restoreBack = 2131362451;
			
			public const int menu_setAsWallpaper = 2131362452;
			
			public const int menu_share = 2131362453;
			
			public const int menu_showDetailsView = 2131362454;
			
			public const int menu_showGridViewLarge = 2131362455;
			
			public const int menu_showGridViewMedium = 2131362456;
			
			public const int menu_showGridViewSmall = 2131362457;
			
			public const int menu_showListView = 2131362458;
			
			public const int menu_show_taskbar = 2131362459;
			
			public const int menu_shrink = 2131362460;
			
			public const int menu_signout = 2131362461;
			
			public const int menu_tile_app = 2131362462;
			
			public const int menu_unhide = 2131362463;
			
			public const int menu_uninstall = 2131362464;
			
			public const int menu_unpin_app = 2131362465;
			
			public const int menu_untile_app = 2131362466;
			
			public const int menu_unzip = 2131362467;
			
			public const int menu_windowSettings = 2131362468;
			
			public const int menu_zip = 2131362469;
			
			public const int message = 2131362470;
			
			public const int META = 2131361799;
			
			public const int middle = 2131362471;
			
			public const int mini = 2131362472;
			
			public const int minimizeButton = 2131362473;
			
			public const int mirroredIconTextView = 2131362474;
			
			public const int monthView = 2131362475;
			
			public const int month_grid = 2131362476;
			
			public const int month_navigation_bar = 2131362477;
			
			public const int month_navigation_fragment_toggle = 2131362478;
			
			public const int month_navigation_next = 2131362479;
			
			public const int month_navigation_previous = 2131362480;
			
			public const int month_title = 2131362481;
			
			public const int motion_base = 2131362482;
			
			public const int moveAppLabelOnReorientationSwitch = 2131362483;
			
			public const int moveWindowsFreely = 2131362484;
			
			public const int mtrl_anchor_parent = 2131362485;
			
			public const int mtrl_calendar_days_of_week = 2131362487;
			
			public const int mtrl_calendar_day_selector_frame = 2131362486;
			
			public const int mtrl_calendar_frame = 2131362488;
			
			public const int mtrl_calendar_main_pane = 2131362489;
			
			public const int mtrl_calendar_months = 2131362490;
			
			public const int mtrl_calendar_selection_frame = 2131362491;
			
			public const int mtrl_calendar_text_input_frame = 2131362492;
			
			public const int mtrl_calendar_year_selector_frame = 2131362493;
			
			public const int mtrl_card_checked_layer_id = 2131362494;
			
			public const int mtrl_child_content_container = 2131362495;
			
			public const int mtrl_internal_children_alpha_tag = 2131362496;
			
			public const int mtrl_motion_snapshot_view = 2131362497;
			
			public const int mtrl_picker_fullscreen = 2131362498;
			
			public const int mtrl_picker_header = 2131362499;
			
			public const int mtrl_picker_header_selection_text = 2131362500;
			
			public const int mtrl_picker_header_title_and_selection = 2131362501;
			
			public const int mtrl_picker_header_toggle = 2131362502;
			
			public const int mtrl_picker_text_input_date = 2131362503;
			
			public const int mtrl_picker_text_input_range_end = 2131362504;
			
			public const int mtrl_picker_text_input_range_start = 2131362505;
			
			public const int mtrl_picker_title_text = 2131362506;
			
			public const int mtrl_view_tag_bottom_padding = 2131362507;
			
			public const int multiply = 2131362511;
			
			public const int multiRangeSelection = 2131362508;
			
			public const int multiSelection = 2131362509;
			
			public const int multiTaskDisclaimer = 2131362510;
			
			public const int myPCImageView = 2131362512;
			
			public const int myPC_text = 2131362513;
			
			public const int nameHeader = 2131362514;
			
			public const int nameHeaderLayout = 2131362515;
			
			public const int nameHeaderSortButton = 2131362516;
			
			public const int navigationButtonsContainer = 2131362517;
			
			public const int navigationStrip = 2131362518;
			
			public const int navigation_bar_item_active_indicator_view = 2131362519;
			
			public const int navigation_bar_item_icon_container = 2131362520;
			
			public const int navigation_bar_item_icon_view = 2131362521;
			
			public const int navigation_bar_item_labels_group = 2131362522;
			
			public const int navigation_bar_item_large_label_view = 2131362523;
			
			public const int navigation_bar_item_small_label_view = 2131362524;
			
			public const int navigation_header_container = 2131362525;
			
			public const int networkProviderName = 2131362526;
			
			public const int never = 2131362527;
			
			public const int neverCompleteToEnd = 2131362528;
			
			public const int neverCompleteToStart = 2131362529;
			
			public const int noIconPacksInstalledTextView = 2131362530;
			
			public const int none = 2131362533;
			
			public const int normal = 2131362534;
			
			public const int north = 2131362535;
			
			public const int noScroll = 2131362531;
			
			public const int noState = 2131362532;
			
			public const int notepadControl = 2131362536;
			
			public const int notificationEmptyMessage = 2131362537;
			
			public const int notificationFirstRow = 2131362538;
			
			public const int notificationsContainer = 2131362543;
			
			public const int notificationSettingsButton = 2131362539;
			
			public const int notificationsList = 2131362544;
			
			public const int notification_background = 2131362540;
			
			public const int notification_main_column = 2131362541;
			
			public const int notification_main_column_container = 2131362542;
			
			public const int NO_DEBUG = 2131361800;
			
			public const int off = 2131362545;
			
			public const int ok_button = 2131362546;
			
			public const int on = 2131362547;
			
			public const int onInterceptTouchReturnSwipe = 2131362548;
			
			public const int openMinimizedWindowsOnDoubleTapOnHomeButtonSwitch = 2131362549;
			
			public const int open_search_bar_text_view = 2131362550;
			
			public const int open_search_view_background = 2131362551;
			
			public const int open_search_view_clear_button = 2131362552;
			
			public const int open_search_view_content_container = 2131362553;
			
			public const int open_search_view_divider = 2131362554;
			
			public const int open_search_view_dummy_toolbar = 2131362555;
			
			public const int open_search_view_edit_text = 2131362556;
			
			public const int open_search_view_header_container = 2131362557;
			
			public const int open_search_view_root = 2131362558;
			
			public const int open_search_view_scrim = 2131362559;
			
			public const int open_search_view_search_prefix = 2131362560;
			
			public const int open_search_view_status_bar_spacer = 2131362561;
			
			public const int open_search_view_toolbar = 2131362562;
			
			public const int open_search_view_toolbar_container = 2131362563;
			
			public const int optionButtonsEndLayout = 2131362564;
			
			public const int optionButtonsLayout = 2131362565;
			
			public const int optionButtonsStartLayout = 2131362566;
			
			public const int optionsButton = 2131362567;
			
			public const int outline = 2131362568;
			
			public const int outward = 2131362569;
			
			public const int overlayIcon = 2131362570;
			
			public const int overshoot = 2131362571;
			
			public const int packed = 2131362572;
			
			public const int pagerDotIndicatorLayout = 2131362573;
			
			public const int parallax = 2131362574;
			
			public const int parent = 2131362575;
			
			public const int parentPanel = 2131362576;
			
			public const int parentRelative = 2131362577;
			
			public const int parent_matrix = 2131362578;
			
			public const int password_toggle = 2131362579;
			
			public const int path = 2131362580;
			
			public const int pathRelative = 2131362581;
			
			public const int paymentButton = 2131362582;
			
			public const int paymentButton1 = 2131362583;
			
			public const int paymentControl = 2131362584;
			
			public const int peekHeight = 2131362585;
			
			public const int percent = 2131362586;
			
			public const int personalizeButton = 2131362587;
			
			public const int phoneStatus = 2131362588;
			
			public const int pin = 2131362589;
			
			public const int pinnedAppsColumnsCount = 2131362590;
			
			public const int pinnedAppsColumnsCountBar = 2131362591;
			
			public const int pinnedAppsGridLayout = 2131362592;
			
			public const int pinnedViewDividerLayout = 2131362593;
			
			public const int playStopButton = 2131362594;
			
			public const int pooling_container_listener_holder_tag = 2131362595;
			
			public const int popupMenuLayout = 2131362596;
			
			public const int position = 2131362597;
			
			public const int postLayout = 2131362598;
			
			public const int powerButton = 2131362599;
			
			public const int powerSaverOverlayIcon = 2131362600;
			
			public const int powerSaverToggleButton = 2131362601;
			
			public const int premiumFeatures = 2131362602;
			
			public const int pressed = 2131362603;
			
			public const int previewIconContainer = 2131362604;
			
			public const int progressBar = 2131362605;
			
			public const int progressBar1 = 2131362606;
			
			public const int progressDialogLayout = 2131362607;
			
			public const int progressDialogProgressBar = 2131362608;
			
			public const int progressDialogTitle = 2131362609;
			
			public const int progress_circular = 2131362610;
			
			public const int progress_horizontal = 2131362611;
			
			public const int querySuggestionsContainer = 2131362612;
			
			public const int querySuggestionsLayout = 2131362613;
			
			public const int quickActionContainer = 2131362614;
			
			public const int quickActionGridLayout = 2131362615;
			
			public const int quickActionOptions = 2131362616;
			
			public const int quickActionView = 2131362617;
			
			public const int radio = 2131362618;
			
			public const int radio_bingWalllpaper = 2131362619;
			
			public const int radio_color = 2131362620;
			
			public const int radio_darkMode = 2131362621;
			
			public const int radio_lightMode = 2131362622;
			
			public const int radio_normal = 2131362623;
			
			public const int radio_silent = 2131362624;
			
			public const int radio_systemMode = 2131362625;
			
			public const int radio_systemWallpaper = 2131362626;
			
			public const int radio_vibrate = 2131362627;
			
			public const int radio_windows10Classic = 2131362629;
			
			public const int radio_windows10Classic_1 = 2131362630;
			
			public const int radio_windows10Modern = 2131362631;
			
			public const int radio_windows10Modern_1 = 2131362632;
			
			public const int radio_windows11 = 2131362633;
			
			public const int radio_windows11_1 = 2131362634;
			
			public const int radio_winXWallpaper = 2131362628;
			
			public const int rangeSelection = 2131362635;
			
			public const int ratio = 2131362636;
			
			public const int recentAppsGridLayout = 2131362637;
			
			public const int recentAppsLayout = 2131362638;
			
			public const int recentviewAppsCount = 2131362639;
			
			public const int recentviewAppsCountBar = 2131362640;
			
			public const int rectangles = 2131362641;
			
			public const int redColor = 2131362642;
			
			public const int redColorBar = 2131362643;
			
			public const int redditButton = 2131362644;
			
			public const int refreshContactButton = 2131362645;
			
			public const int registeredCalendarExandableControl = 2131362647;
			
			public const int registeredCalendarLayout = 2131362648;
			
			public const int registeredCalendarSelectMessageView = 2131362649;
			
			public const int registeredCalendarsHeaderLayout = 2131362650;
			
			public const int registeredOnedriveAccountsLayout = 2131362651;
			
			public const int registerNewOneDriveAccount = 2131362646;
			
			public const int relativeLayout = 2131362652;
			
			public const int remoteViewContainer1 = 2131362653;
			
			public const int remoteViewContainer2 = 2131362654;
			
			public const int report_drawn = 2131362655;
			
			public const int resetCalendarViewOnCloseSwitch = 2131362656;
			
			public const int resetLauncherSettingsButton = 2131362657;
			
			public const int resetToDefaultButton1 = 2131362658;
			
			public const int resetToDefaultButton2 = 2131362659;
			
			public const int resizeButton1 = 2131362660;
			
			public const int resizeButton2 = 2131362661;
			
			public const int resizeButton3 = 2131362662;
			
			public const int resizeCalendarButton = 2131362663;
			
			public const int resizeContactsViewButton = 2131362664;
			
			public const int resizeNotificationCenterButton = 2131362665;
			
			public const int resizeSearchButton = 2131362666;
			
			public const int resizeStartPanelButton = 2131362667;
			
			public const int resizeTaskBarButton = 2131362668;
			
			public const int resizeWidgetsViewButton = 2131362669;
			
			public const int restoreLauncherSettingsButton = 2131362670;
			
			public const int restoreProgressBar = 2131362671;
			
			public const int resultView = 2131362672;
			
			public const int reverseSawtooth = 2131362673;
			
			public const int reviewButton = 2131362674;
			
			public const int rewindButton = 2131362675;
			
			public const int ribbonContainer1 = 2131362676;
			
			public const int ribbonContainer2 = 2131362677;
			
			public const int right = 2131362678;
			
			public const int rightButton1 = 2131362679;
			
			public const int rightButton2 = 2131362680;
			
			public const int rightContainer = 2131362681;
			
			public const int rightSideView = 2131362682;
			
			public const int rightSwipeDown_gestureSpinner = 2131362683;
			
			public const int rightSwipeUp_gestureSpinner = 2131362684;
			
			public const int rightToLeft = 2131362685;
			
			public const int right_icon = 2131362686;
			
			public const int right_side = 2131362687;
			
			public const int roamingStatus = 2131362688;
			
			public const int rootLayout = 2131362689;
			
			public const int rotateIconButton = 2131362690;
			
			public const int rounded = 2131362691;
			
			public const int row_index_key = 2131362692;
			
			public const int rtl = 2131362693;
			
			public const int save_non_transition_alpha = 2131362694;
			
			public const int save_overlay_view = 2131362695;
			
			public const int sawtooth = 2131362696;
			
			public const int scale = 2131362697;
			
			public const int screen = 2131362698;
			
			public const int screenInitialMarginContainer = 2131362699;
			
			public const int screenInitialMarginReset = 2131362700;
			
			public const int screenInitialMarginText = 2131362701;
			
			public const int scroll = 2131362702;
			
			public const int scrollable = 2131362706;
			
			public const int scrollIndicatorDown = 2131362703;
			
			public const int scrollIndicatorUp = 2131362704;
			
			public const int scrollView = 2131362705;
			
			public const int searchBox = 2131362707;
			
			public const int searchBoxFrame = 2131362708;
			
			public const int searchContacts = 2131362709;
			
			public const int searchSettingsButton = 2131362710;
			
			public const int searchStartViewAppsLayout = 2131362711;
			
			public const int searchView = 2131362712;
			
			public const int searchWidgetLayout = 2131362713;
			
			public const int searchWidgets = 2131362714;
			
			public const int search_badge = 2131362715;
			
			public const int search_bar = 2131362716;
			
			public const int search_button = 2131362717;
			
			public const int search_close_btn = 2131362718;
			
			public const int search_edit_frame = 2131362719;
			
			public const int search_go_btn = 2131362720;
			
			public const int search_mag_icon = 2131362721;
			
			public const int search_plate = 2131362722;
			
			public const int search_src_text = 2131362723;
			
			public const int search_voice_btn = 2131362724;
			
			public const int secondRow1 = 2131362725;
			
			public const int secondRow2 = 2131362726;
			
			public const int securityLabel = 2131362727;
			
			public const int selectAllButton = 2131362728;
			
			public const int selectAllCalendarsButton = 2131362729;
			
			public const int selectAllIconPacksAppsButton = 2131362730;
			
			public const int selectAllLabeledAppsButton = 2131362731;
			
			public const int selectAppIconFromImage = 2131362732;
			
			public const int selected = 2131362735;
			
			public const int selectedColorPalatte1 = 2131362736;
			
			public const int selectedColorPalatte2 = 2131362737;
			
			public const int selectedColorTextLabel = 2131362738;
			
			public const int selectedColorTextView = 2131362739;
			
			public const int selectedIconView = 2131362740;
			
			public const int selection_type = 2131362741;
			
			public const int selector = 2131362742;
			
			public const int selectWallpaper = 2131362733;
			
			public const int select_dialog_listview = 2131362734;
			
			public const int settingsButton = 2131362743;
			
			public const int sfCalendarLayout = 2131362744;
			
			public const int sharedValueSet = 2131362746;
			
			public const int sharedValueUnset = 2131362747;
			
			public const int shareLauncherButton = 2131362745;
			
			public const int SHIFT = 2131361801;
			
			public const int shortcut = 2131362748;
			
			public const int shortcutCommand = 2131362749;
			
			public const int shortcutDescription = 2131362750;
			
			public const int shortcutIcon = 2131362751;
			
			public const int showAgendaViewSwitch = 2131362752;
			
			public const int showAndroidNavigationBarSwitch = 2131362753;
			
			public const int showAndroidSettingsButtonSwitch = 2131362754;
			
			public const int showAndroidStatusBarSwitch = 2131362755;
			
			public const int showAppIconPreviewSwitch = 2131362756;
			
			public const int showAppIndexSwitch = 2131362757;
			
			public const int showAppSearchViewSwitch = 2131362758;
			
			public const int showAudioShortcutSwitch = 2131362759;
			
			public const int showBatteryButtonSwitch = 2131362760;
			
			public const int showBluetoothButtonSwitch = 2131362761;
			
			public const int showCellSignalButtonSwitch = 2131362762;
			
			public const int showCheckboxesSwitch = 2131362763;
			
			public const int showContactsButtonSwitch = 2131362764;
			
			public const int showCortanaButtonSwitch = 2131362765;
			
			public const int showCustom = 2131362766;
			
			public const int showDateTimeButtonSwitch = 2131362767;
			
			public const int showDesktopAppsLabel = 2131362768;
			
			public const int showDesktopFoldersLabel = 2131362769;
			
			public const int showDocumentsShortcutSwitch = 2131362770;
			
			public const int showDownloadsShortcutSwitch = 2131362771;
			
			public const int showEventOriginalColorSwitch = 2131362772;
			
			public const int showEventsInCalendarSwitch = 2131362773;
			
			public const int showEventsInCalendarSwitch1 = 2131362774;
			
			public const int showFilesFooterSwitch = 2131362775;
			
			public const int showFilesHeaderSwitch = 2131362776;
			
			public const int showHiddenAppsButton = 2131362777;
			
			public const int showHiddenTrayButtons = 2131362778;
			
			public const int showHome = 2131362779;
			
			public const int showImagesShortcutSwitch = 2131362780;
			
			public const int showOneDriveShortcutSwitch = 2131362781;
			
			public const int showPageMarkerSwitch = 2131362782;
			
			public const int showPinningAppsLabel = 2131362783;
			
			public const int showRecentAppsSwitch = 2131362784;
			
			public const int showRibbonControlSwitch = 2131362785;
			
			public const int showSearchHistorySwitch = 2131362786;
			
			public const int showSubscriptionButtonOnStartPanelSwitch = 2131362787;
			
			public const int showSubscriptionButtonSwitch = 2131362788;
			
			public const int showSuggestionsSwitch = 2131362789;
			
			public const int showTilesInThemeColorSwitch = 2131362790;
			
			public const int showTitle = 2131362791;
			
			public const int showUserProfileSwitch = 2131362792;
			
			public const int showVideoShortcutSwitch = 2131362793;
			
			public const int showVolumeButtonSwitch = 2131362794;
			
			public const int showWifiButtonSwitch = 2131362795;
			
			public const int showWin11RecentApps = 2131362796;
			
			public const int SHOW_ALL = 2131361802;
			
			public const int SHOW_PATH = 2131361803;
			
			public const int SHOW_PROGRESS = 2131361804;
			
			public const int signalStrengh = 2131362798;
			
			public const int signOutOneDriveAccount = 2131362797;
			
			public const int sin = 2131362799;
			
			public const int singleSelection = 2131362800;
			
			public const int sizeHeader = 2131362801;
			
			public const int sizeHeaderLayout = 2131362802;
			
			public const int sizeHeaderSortButton = 2131362803;
			
			public const int sizeTextView = 2131362804;
			
			public const int skipCollapsed = 2131362805;
			
			public const int skipped = 2131362806;
			
			public const int skuDescription = 2131362807;
			
			public const int skuListLoadingProgress = 2131362808;
			
			public const int skuListRadioGroup = 2131362809;
			
			public const int slide = 2131362810;
			
			public const int slideshowTimerHours = 2131362811;
			
			public const int slideshowTimerHoursLabel = 2131362812;
			
			public const int snackbar_action = 2131362813;
			
			public const int snackbar_text = 2131362814;
			
			public const int snap = 2131362815;
			
			public const int snapMargins = 2131362816;
			
			public const int south = 2131362817;
			
			public const int spacer = 2131362818;
			
			public const int special_effects_controller_view_tag = 2131362819;
			
			public const int spline = 2131362820;
			
			public const int splitDesktopViewSection = 2131362821;
			
			public const int splitDesktopViewSwitch = 2131362822;
			
			public const int splitDesktopViewSwitch2 = 2131362823;
			
			public const int split_action_bar = 2131362824;
			
			public const int spread = 2131362825;
			
			public const int spread_inside = 2131362826;
			
			public const int spring = 2131362827;
			
			public const int square = 2131362828;
			
			public const int src_atop = 2131362829;
			
			public const int src_in = 2131362830;
			
			public const int src_over = 2131362831;
			
			public const int standard = 2131362832;
			
			public const int start = 2131362833;
			
			public const int startAppLabelSizeDecrease = 2131362834;
			
			public const int startAppLabelSizeIncrease = 2131362835;
			
			public const int startAppLabelSizeReset = 2131362836;
			
			public const int startAppLabelSizeSettingsContainer = 2131362837;
			
			public const int startAppLabelSizeTextView = 2131362838;
			
			public const int startAppSizeDecrease = 2131362839;
			
			public const int startAppSizeIncrease = 2131362840;
			
			public const int startAppSizeReset = 2131362841;
			
			public const int startAppSizeSettingsContainer = 2131362842;
			
			public const int startAppSizeTextView = 2131362843;
			
			public const int startHorizontal = 2131362844;
			
			public const int startSlideshow = 2131362845;
			
			public const int startToEnd = 2131362846;
			
			public const int startVertical = 2131362847;
			
			public const int startViewAppsSearchBox = 2131362848;
			
			public const int staticLayout = 2131362849;
			
			public const int staticPostLayout = 2131362850;
			
			public const int statusBarsChangeSection = 2131362851;
			
			public const int stop = 2131362852;
			
			public const int stop_button = 2131362853;
			
			public const int stretch = 2131362854;
			
			public const int submenuarrow = 2131362855;
			
			public const int submit_area = 2131362856;
			
			public const int superDarkModeSwitch = 2131362857;
			
			public const int supportedLanguages = 2131362859;
			
			public const int supportScrollUp = 2131362858;
			
			public const int surfaceDuoShowcaseVideo = 2131362860;
			
			public const int swipeVerticallyToChangeMonthSwitch = 2131362861;
			
			public const int switchView = 2131362862;
			
			public const int SYM = 2131361805;
			
			public const int systemTray = 2131362863;
			
			public const int systemTrayContainer = 2131362864;
			
			public const int tabMode = 2131362865;
			
			public const int tag_accessibility_actions = 2131362866;
			
			public const int tag_accessibility_clickable_spans = 2131362867;
			
			public const int tag_accessibility_heading = 2131362868;
			
			public const int tag_accessibility_pane_title = 2131362869;
			
			public const int tag_on_apply_window_listener = 2131362870;
			
			public const int tag_on_receive_content_listener = 2131362871;
			
			public const int tag_on_receive_content_mime_types = 2131362872;
			
			public const int tag_screen_reader_focusable = 2131362873;
			
			public const int tag_state_description = 2131362874;
			
			public const int tag_transition_group = 2131362875;
			
			public const int tag_unhandled_key_event_manager = 2131362876;
			
			public const int tag_unhandled_key_listeners = 2131362877;
			
			public const int tag_window_insets_animation_callback = 2131362878;
			
			public const int takeThemeColorFromWallpaperSwitch = 2131362879;
			
			public const int taskbarPositionSpinner = 2131362882;
			
			public const int taskBarTransparencyBar = 2131362880;
			
			public const int taskBarTransparencyScore = 2131362881;
			
			public const int text = 2131362883;
			
			public const int text2 = 2131362884;
			
			public const int textEditFrame1 = 2131362885;
			
			public const int textEnd = 2131362886;
			
			public const int textinput_counter = 2131362902;
			
			public const int textinput_error = 2131362903;
			
			public const int textinput_helper_text = 2131362904;
			
			public const int textinput_placeholder = 2131362905;
			
			public const int textinput_prefix_text = 2131362906;
			
			public const int textinput_suffix_text = 2131362907;
			
			public const int textSpacerNoButtons = 2131362887;
			
			public const int textSpacerNoTitle = 2131362888;
			
			public const int textStart = 2131362889;
			
			public const int textTop = 2131362890;
			
			public const int textView = 2131362891;
			
			public const int textView1 = 2131362892;
			
			public const int textViewAppsDescription = 2131362893;
			
			public const int textViewId1 = 2131362894;
			
			public const int textViewId2 = 2131362895;
			
			public const int textViewId4 = 2131362896;
			
			public const int textViewId5 = 2131362897;
			
			public const int textViewRecentApps = 2131362898;
			
			public const int text_input_end_icon = 2131362899;
			
			public const int text_input_error_icon = 2131362900;
			
			public const int text_input_start_icon = 2131362901;
			
			public const int thumbnail = 2131362908;
			
			public const int tileLeftButton = 2131362909;
			
			public const int tileRightButton = 2131362910;
			
			public const int tilesLayout = 2131362912;
			
			public const int tile_menu_movePositionUp = 2131362911;
			
			public const int time = 2131362913;
			
			public const int timeLabel1 = 2131362914;
			
			public const int timeLabel2 = 2131362915;
			
			public const int timeLabel3 = 2131362916;
			
			public const int timeSettingsButton = 2131362917;
			
			public const int timeView = 2131362918;
			
			public const int timeViewDateLabel = 2131362919;
			
			public const int timeViewTimeLabel = 2131362920;
			
			public const int title = 2131362921;
			
			public const int titleDividerNoCustom = 2131362922;
			
			public const int title_template = 2131362923;
			
			public const int todayButton = 2131362924;
			
			public const int toggle = 2131362925;
			
			public const int top = 2131362926;
			
			public const int topPanel = 2131362927;
			
			public const int topRoundedRectangle = 2131362928;
			
			public const int topToBottom = 2131362929;
			
			public const int TOP_END = 2131361806;
			
			public const int TOP_START = 2131361807;
			
			public const int totalPlayTime = 2131362930;
			
			public const int touch_outside = 2131362931;
			
			public const int transitionToEnd = 2131362932;
			
			public const int transitionToStart = 2131362933;
			
			public const int transition_current_scene = 2131362934;
			
			public const int transition_layout_save = 2131362935;
			
			public const int transition_position = 2131362936;
			
			public const int transition_scene_layoutid_cache = 2131362937;
			
			public const int transition_transform = 2131362938;
			
			public const int transparencyBar = 2131362939;
			
			public const int transparencyScore = 2131362940;
			
			public const int triangle = 2131362941;
			
			public const int @unchecked = 2131362945;
			
			public const int uniform = 2131362946;
			
			public const int uninstallLauncherButton = 2131362947;
			
			public const int unlabeled = 2131362948;
			
			public const int unselectAllButton = 2131362949;
			
			public const int unSelectAllCalendarsButton = 2131362942;
			
			public const int unSelectAllIconPacksAppsButton = 2131362943;
			
			public const int unSelectAllLabeledAppsButton = 2131362944;
			
			public const int unselectButton = 2131362950;
			
			public const int up = 2131362951;
			
			public const int upButton1 = 2131362952;
			
			public const int upButton2 = 2131362953;
			
			public const int upButton3 = 2131362954;
			
			public const int updatedTimeStamp = 2131362955;
			
			public const int useDesktopAffinityForNativeWindows = 2131362956;
			
			public const int useDesktopAffinityForNativeWindows2 = 2131362957;
			
			public const int useHighResolutoinBingImageSwitch = 2131362958;
			
			public const int useLogo = 2131362959;
			
			public const int useOneDriveForBackupAndRestoreSwitch = 2131362960;
			
			public const int useOneDriveForBackupAndRestoreSwitch1 = 2131362961;
			
			public const int userIcon = 2131362963;
			
			public const int userInfoLayout = 2131362964;
			
			public const int userName = 2131362965;
			
			public const int userNameEditText = 2131362966;
			
			public const int userNameTextView = 2131362967;
			
			public const int userNameTitle = 2131362968;
			
			public const int userProfileIconSettingLayout = 2131362969;
			
			public const int useSystemViewerForMediaFiles = 2131362962;
			
			public const int versionReleaseVideoSection = 2131362970;
			
			public const int versionTextView = 2131362971;
			
			public const int verticalDivider = 2131362972;
			
			public const int verticalDivider1 = 2131362973;
			
			public const int verticalDivider3 = 2131362974;
			
			public const int vertical_only = 2131362975;
			
			public const int video = 2131362976;
			
			public const int view_offset_helper = 2131362977;
			
			public const int view_transition = 2131362978;
			
			public const int view_tree_lifecycle_owner = 2131362979;
			
			public const int view_tree_on_back_pressed_dispatcher_owner = 2131362980;
			
			public const int view_tree_saved_state_registry_owner = 2131362981;
			
			public const int view_tree_view_model_store_owner = 2131362982;
			
			public const int visible = 2131362983;
			
			public const int visible_removing_fragment_view_tag = 2131362984;
			
			public const int voiceSearchButton = 2131362985;
			
			public const int volumeBar = 2131362986;
			
			public const int volumeButton = 2131362987;
			
			public const int volumeImage = 2131362988;
			
			public const int volumeLabel = 2131362989;
			
			public const int volumeView = 2131362990;
			
			public const int volume_radiogroup = 2131362991;
			
			public const int walkthroughVideoSection = 2131362992;
			
			public const int wallpapers = 2131362994;
			
			public const int wallpaperSettings = 2131362993;
			
			public const int warningTextView = 2131362995;
			
			public const int west = 2131362996;
			
			public const int widgetResultView = 2131362997;
			
			public const int widgetsPickerView = 2131362998;
			
			public const int wifiButton = 2131362999;
			
			public const int wifiConnect = 2131363000;
			
			public const int wifiListControl = 2131363001;
			
			public const int wifiToggleButton = 2131363002;
			
			public const int wifiView = 2131363003;
			
			public const int wifi_noSignal = 2131363004;
			
			public const int windowLogo = 2131363007;
			
			public const int windowPegIcon = 2131363008;
			
			public const int windowPegsTrayContainer = 2131363009;
			
			public const int windowsFontIcon = 2131363011;
			
			public const int windowsIcon = 2131363012;
			
			public const int windowSpace = 2131363010;
			
			public const int windowsStartViewWin10 = 2131363013;
			
			public const int windowsStartViewWin11 = 2131363014;
			
			public const int windowsTaskBarHorizontal = 2131363015;
			
			public const int windowsTaskBarVertical = 2131363016;
			
			public const int winXWallpapersContainer = 2131363005;
			
			public const int winXWallpapersScrollView = 2131363006;
			
			public const int withinBounds = 2131363019;
			
			public const int withText = 2131363017;
			
			public const int with_icon = 2131363018;
			
			public const int wrap = 2131363020;
			
			public const int wrap_content = 2131363021;
			
			public const int wrap_content_constrained = 2131363022;
			
			public const int x_left = 2131363023;
			
			public const int x_right = 2131363024;
			
			public const int yearView = 2131363025;
		}
	}
}
#pragma warning restore 1591
