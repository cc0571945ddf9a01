#pragma warning disable 1591

namespace Com.TalmeRex.Launcher.WinX {
	
	
	/// <summary>
	///  Resource Designer class
	/// </summary>
	public partial class Resource {
		
		public partial class String {
			
			public const int abc_action_bar_home_description = 2131886097;
			
			public const int abc_action_bar_up_description = 2131886098;
			
			public const int abc_action_menu_overflow_description = 2131886099;
			
			public const int abc_action_mode_done = 2131886100;
			
			public const int abc_activity_chooser_view_see_all = 2131886101;
			
			public const int abc_activitychooserview_choose_application = 2131886102;
			
			public const int abc_capital_off = 2131886103;
			
			public const int abc_capital_on = 2131886104;
			
			public const int abc_menu_alt_shortcut_label = 2131886105;
			
			public const int abc_menu_ctrl_shortcut_label = 2131886106;
			
			public const int abc_menu_delete_shortcut_label = 2131886107;
			
			public const int abc_menu_enter_shortcut_label = 2131886108;
			
			public const int abc_menu_function_shortcut_label = 2131886109;
			
			public const int abc_menu_meta_shortcut_label = 2131886110;
			
			public const int abc_menu_shift_shortcut_label = 2131886111;
			
			public const int abc_menu_space_shortcut_label = 2131886112;
			
			public const int abc_menu_sym_shortcut_label = 2131886113;
			
			public const int abc_prepend_shortcut_label = 2131886114;
			
			public const int abc_search_hint = 2131886115;
			
			public const int abc_searchview_description_clear = 2131886116;
			
			public const int abc_searchview_description_query = 2131886117;
			
			public const int abc_searchview_description_search = 2131886118;
			
			public const int abc_searchview_description_submit = 2131886119;
			
			public const int abc_searchview_description_voice = 2131886120;
			
			public const int abc_shareactionprovider_share_with = 2131886121;
			
			public const int abc_shareactionprovider_share_with_application = 2131886122;
			
			public const int abc_toolbar_collapse_description = 2131886123;
			
			public const int aboutPage_appVersionNameFormat = 2131886124;
			
			public const int aboutPage_deviceIdentifierFormat = 2131886125;
			
			public const int aboutPage_facebook = 2131886126;
			
			public const int aboutPage_getInTouch = 2131886127;
			
			public const int aboutPage_reddit = 2131886128;
			
			public const int aboutPage_reviewAndRate = 2131886129;
			
			public const int aboutPage_share = 2131886130;
			
			public const int action_settings = 2131886131;
			
			public const int androidx_startup = 2131886132;
			
			public const int appControl_appLaunchError = 2131886133;
			
			public const int appControl_appsDetailsErrorMessage = 2131886134;
			
			public const int appControl_deleteDialogTitle = 2131886135;
			
			public const int appControl_emptyFolderNameError = 2131886136;
			
			public const int appControl_fileClickMessageToRestore = 2131886137;
			
			public const int appControl_multipleItemsDeleteDialogMessage = 2131886138;
			
			public const int appControl_multipleItemsRecycleDialogMessage = 2131886139;
			
			public const int appControl_multipleItemsRestoreDialogMessage = 2131886140;
			
			public const int appControl_resetDialogTitle = 2131886141;
			
			public const int appControl_restoreDialogTitle = 2131886142;
			
			public const int appControl_singleItemDeleteDialogMessage = 2131886143;
			
			public const int appControl_singleItemRecycleDialogMessage = 2131886144;
			
			public const int appControl_singleItemRestoreDialogMessage = 2131886145;
			
			public const int appLaunchErrorMessage = 2131886146;
			
			public const int app_inflate_errorMessage = 2131886147;
			
			public const int app_menu_add_folder_security = 2131886148;
			
			public const int app_menu_add_to_desktop = 2131886149;
			
			public const int app_menu_add_to_tile = 2131886150;
			
			public const int app_menu_appInfo = 2131886151;
			
			public const int app_menu_change_icon = 2131886152;
			
			public const int app_menu_delete = 2131886153;
			
			public const int app_menu_go_to_desktop_location = 2131886154;
			
			public const int app_menu_hide = 2131886155;
			
			public const int app_menu_move_out_of_folder = 2131886156;
			
			public const int app_menu_move_to_next_desktop = 2131886157;
			
			public const int app_menu_move_to_previous_desktop = 2131886158;
			
			public const int app_menu_pin = 2131886159;
			
			public const int app_menu_removeRecentApp = 2131886160;
			
			public const int app_menu_remove_folder_security = 2131886161;
			
			public const int app_menu_remove_from_desktop = 2131886162;
			
			public const int app_menu_remove_tile = 2131886163;
			
			public const int app_menu_rename = 2131886164;
			
			public const int app_menu_unhide = 2131886165;
			
			public const int app_menu_uninstall = 2131886166;
			
			public const int app_menu_unpin = 2131886167;
			
			public const int app_name = 2131886168;
			
			public const int app_service_appsTiledFormat = 2131886169;
			
			public const int app_service_movingTosameLocationMessage = 2131886170;
			
			public const int app_service_shortcut_launch_failed = 2131886171;
			
			public const int appbar_scrolling_view_behavior = 2131886172;
			
			public const int authentication_failed_message = 2131886173;
			
			public const int batterySaverSettingShowError = 2131886174;
			
			public const int battery_batterysaver = 2131886175;
			
			public const int battery_charging = 2131886176;
			
			public const int battery_full = 2131886177;
			
			public const int battery_notcharging = 2131886178;
			
			public const int bottom_sheet_behavior = 2131886179;
			
			public const int bottomsheet_action_collapse = 2131886180;
			
			public const int bottomsheet_action_expand = 2131886181;
			
			public const int bottomsheet_action_expand_halfway = 2131886182;
			
			public const int bottomsheet_drag_handle_clicked = 2131886183;
			
			public const int bottomsheet_drag_handle_content_description = 2131886184;
			
			public const int call_notification_answer_action = 2131886185;
			
			public const int call_notification_answer_video_action = 2131886186;
			
			public const int call_notification_decline_action = 2131886187;
			
			public const int call_notification_hang_up_action = 2131886188;
			
			public const int call_notification_incoming_text = 2131886189;
			
			public const int call_notification_ongoing_text = 2131886190;
			
			public const int call_notification_screening_text = 2131886191;
			
			public const int cancel = 2131886192;
			
			public const int cellInfo_cell0barLabel = 2131886193;
			
			public const int cellInfo_cell1barLabel = 2131886194;
			
			public const int cellInfo_cell2barLabel = 2131886195;
			
			public const int cellInfo_cell3barLabel = 2131886196;
			
			public const int cellInfo_cell4barLabel = 2131886197;
			
			public const int cellInfo_inRoaming = 2131886198;
			
			public const int cellInfo_phoneIdle = 2131886199;
			
			public const int cellInfo_phoneOffhook = 2131886200;
			
			public const int cellInfo_phoneRinging = 2131886201;
			
			public const int cellInfo_titleLabel = 2131886202;
			
			public const int character_counter_content_description = 2131886203;
			
			public const int character_counter_overflowed_content_description = 2131886204;
			
			public const int character_counter_pattern = 2131886205;
			
			public const int clear_text_end_icon_content_description = 2131886206;
			
			public const int colorPickerDialog_blueTintFormat = 2131886207;
			
			public const int colorPickerDialog_editColorInvalid = 2131886208;
			
			public const int colorPickerDialog_error = 2131886209;
			
			public const int colorPickerDialog_greenTintFormat = 2131886210;
			
			public const int colorPickerDialog_redTintFormat = 2131886211;
			
			public const int colorPickerDialog_selectedColorLabel = 2131886212;
			
			public const int colorPickerDialog_title = 2131886213;
			
			public const int colorPickerEditColor_submit = 2131886214;
			
			public const int contactsView_addContact = 2131886215;
			
			public const int contactsView_deleteContactConfirmationMessageFormat = 2131886216;
			
			public const int contactsView_deleteContactConfirmationTitle = 2131886217;
			
			public const int contactsView_favoriteContacts = 2131886218;
			
			public const int contactsView_makeFavorite = 2131886219;
			
			public const int contactsView_removeFavorite = 2131886220;
			
			public const int contacts_view_emptyContactsMessage = 2131886221;
			
			public const int copy_toast_msg = 2131886222;
			
			public const int couldNotOpenUriErrorFormat = 2131886223;
			
			public const int CrashReportDialogMessage = 2131886080;
			
			public const int CrashReportDialogTitle = 2131886081;
			
			public const int desktopView_appAlreadyExists = 2131886224;
			
			public const int desktopView_menu_create_folder = 2131886225;
			
			public const int desktopView_menu_hideTaskbar = 2131886226;
			
			public const int desktopView_menu_showRecentApps = 2131886227;
			
			public const int desktopView_menu_showTaskbar = 2131886228;
			
			public const int desktopView_pageTitleFormat = 2131886229;
			
			public const int desktopView_showBingWallpaperError = 2131886230;
			
			public const int desktopView_showWallpaperError = 2131886231;
			
			public const int deviceAdminService_adminAddError = 2131886232;
			
			public const int deviceAdminService_deviceLockNoAdminWarning = 2131886233;
			
			public const int deviceAdminService_deviceLockUnknownError = 2131886234;
			
			public const int device_memory_low_message = 2131886235;
			
			public const int device_memory_low_title = 2131886236;
			
			public const int download_progress = 2131886237;
			
			public const int emptyFileError_message = 2131886238;
			
			public const int errorMessage_actionFailed = 2131886239;
			
			public const int errorMessage_userNameEmpty = 2131886240;
			
			public const int ErrorOnDoNotDisturbToggleMessage = 2131886082;
			
			public const int ErrorOnRotationLockToggleMessage = 2131886083;
			
			public const int error_a11y_label = 2131886241;
			
			public const int error_icon_content_description = 2131886242;
			
			public const int exposed_dropdown_menu_content_description = 2131886243;
			
			public const int fab_transformation_scrim_behavior = 2131886244;
			
			public const int fab_transformation_sheet_behavior = 2131886245;
			
			public const int fallback_menu_item_copy_link = 2131886246;
			
			public const int fallback_menu_item_open_in_browser = 2131886247;
			
			public const int fallback_menu_item_share_link = 2131886248;
			
			public const int fileExplorer_audioFolder = 2131886249;
			
			public const int fileExplorer_desktopFolder = 2131886250;
			
			public const int fileExplorer_documentsFolder = 2131886251;
			
			public const int fileExplorer_downloadFolder = 2131886252;
			
			public const int fileExplorer_emptyRecycleBinDialogMessage = 2131886253;
			
			public const int fileExplorer_onedriveAccount = 2131886254;
			
			public const int fileExplorer_onedriveFile = 2131886255;
			
			public const int fileExplorer_onedriveFolder = 2131886256;
			
			public const int fileExplorer_recycleBin = 2131886257;
			
			public const int fileExplorer_showOriginalLocation = 2131886258;
			
			public const int fileExplorer_thisPC = 2131886259;
			
			public const int fileExplorer_videoFolder = 2131886260;
			
			public const int file_explorer_duplicateRenameError = 2131886261;
			
			public const int file_explorer_fileNotExistentError = 2131886262;
			
			public const int file_explorer_fileNotExistentErrorFormat = 2131886263;
			
			public const int file_explorer_folderCantBeShared = 2131886264;
			
			public const int file_explorer_moveToSubfolderError = 2131886265;
			
			public const int file_explorer_onlyAppsCanBeShared = 2131886266;
			
			public const int file_explorer_unkownRenameError = 2131886267;
			
			public const int file_label = 2131886268;
			
			public const int file_menu_createDesktopShortcut = 2131886269;
			
			public const int file_menu_emptyRecycleBin = 2131886270;
			
			public const int file_menu_restoreBack = 2131886271;
			
			public const int file_menu_setAsWallpaper = 2131886272;
			
			public const int fingerprintService_errorDuringAuthentication = 2131886273;
			
			public const int fingerprint_description = 2131886274;
			
			public const int fingerprint_hint = 2131886275;
			
			public const int folder_view_ExpandableControlText = 2131886282;
			
			public const int folderView_menu_createExcelFile = 2131886276;
			
			public const int folderView_menu_createFolder = 2131886277;
			
			public const int folderView_menu_createPowerPointFile = 2131886278;
			
			public const int folderView_menu_createTxtFile = 2131886279;
			
			public const int folderView_menu_createWordFile = 2131886280;
			
			public const int folder_label = 2131886281;
			
			public const int folder_view_actionFailedDueToPermissions = 2131886283;
			
			public const int folder_view_copy = 2131886284;
			
			public const int folder_view_createDesktopShortcut = 2131886285;
			
			public const int folder_view_createdShortcutOnDesktop = 2131886286;
			
			public const int folder_view_cut = 2131886287;
			
			public const int folder_view_details = 2131886288;
			
			public const int folder_view_emptyFolderMessage = 2131886289;
			
			public const int folder_view_emptyRecycleBinMessage = 2131886290;
			
			public const int folder_view_fileAlreadyExists = 2131886291;
			
			public const int folder_view_grid_large = 2131886292;
			
			public const int folder_view_grid_medium = 2131886293;
			
			public const int folder_view_grid_small = 2131886294;
			
			public const int folder_view_list = 2131886295;
			
			public const int folder_view_new = 2131886296;
			
			public const int folder_view_paste = 2131886297;
			
			public const int folder_view_readPermissionErrorFormat = 2131886298;
			
			public const int folder_view_refresh = 2131886299;
			
			public const int folder_view_sdCardPathNull = 2131886300;
			
			public const int folder_view_selectAllTooltip = 2131886301;
			
			public const int folder_view_selectedItemsCountFormat = 2131886302;
			
			public const int folder_view_shareFilesUpperLimitFormat = 2131886303;
			
			public const int folder_view_sortHeader_date = 2131886304;
			
			public const int folder_view_sortHeader_name = 2131886305;
			
			public const int folder_view_sortHeader_size = 2131886306;
			
			public const int folder_view_totalItemsCountFormat = 2131886307;
			
			public const int folder_view_unSelectAllTooltip = 2131886308;
			
			public const int folder_view_unzip = 2131886309;
			
			public const int folder_view_viewRefreshed = 2131886310;
			
			public const int folder_view_zip = 2131886311;
			
			public const int gettingLocation = 2131886312;
			
			public const int googlePay_inapp_donation_summary = 2131886313;
			
			public const int googlePay_inapp_donation_title = 2131886314;
			
			public const int googlePay_inapp_professional_summary = 2131886315;
			
			public const int googlePay_inapp_professional_title = 2131886316;
			
			public const int googlePay_subscription_professional_summary = 2131886317;
			
			public const int googlePay_subscription_professional_title = 2131886318;
			
			public const int gpsLocationLabel = 2131886319;
			
			public const int helpPage_adWarning = 2131886320;
			
			public const int helpPage_dragAndDrop_video = 2131886321;
			
			public const int helpPage_foldableDevicesSupport_video = 2131886322;
			
			public const int helpPage_folderSecurity_video = 2131886323;
			
			public const int helpPage_introduction_video = 2131886324;
			
			public const int helpPage_introduction_videos = 2131886325;
			
			public const int helpPage_keyboardAndMouse_video = 2131886326;
			
			public const int helpPage_releaseVersion_videoFormat = 2131886327;
			
			public const int helpPage_surfaceDuoShowcase_video = 2131886328;
			
			public const int helpPage_versionRelease_videos = 2131886329;
			
			public const int helpPage_walkthough_videos = 2131886330;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131886331;
			
			public const int iconChangeControl_errorFetchingBitmap = 2131886332;
			
			public const int iconChangeControl_iconPackListTitle = 2131886333;
			
			public const int iconChangeControl_iconPackSetting = 2131886334;
			
			public const int iconChangeControl_memoryWarningText = 2131886335;
			
			public const int iconChangeControl_noIconpackOperationalWarningText = 2131886337;
			
			public const int iconChangeControl_noIconPacksInstalledText = 2131886336;
			
			public const int iconChangeControl_showAppIconPreview = 2131886338;
			
			public const int iconChangeControl_title = 2131886339;
			
			public const int iconChangeControl_toResetGoHereText = 2131886340;
			
			public const int iconizedMenu_showError = 2131886608;
			
			public const int iconPack_openApp = 2131886341;
			
			public const int icon_accessibility = 2131886342;
			
			public const int icon_addEvent = 2131886343;
			
			public const int icon_addToDesktop = 2131886344;
			
			public const int icon_addToTile = 2131886345;
			
			public const int icon_admin = 2131886346;
			
			public const int icon_airplaneMode = 2131886347;
			
			public const int icon_alignAspectRatios = 2131886348;
			
			public const int icon_alignBottom = 2131886349;
			
			public const int icon_alignBottomLeft = 2131886350;
			
			public const int icon_alignBottomRight = 2131886351;
			
			public const int icon_alignCenter = 2131886352;
			
			public const int icon_alignCenterHorizontal = 2131886353;
			
			public const int icon_alignLeft = 2131886354;
			
			public const int icon_alignRight = 2131886355;
			
			public const int icon_alignTop = 2131886356;
			
			public const int icon_alignTopLeft = 2131886357;
			
			public const int icon_alignTopRight = 2131886358;
			
			public const int icon_amazon = 2131886359;
			
			public const int icon_androidNavigationBar = 2131886360;
			
			public const int icon_androidStatusBar = 2131886361;
			
			public const int icon_animations = 2131886362;
			
			public const int icon_appIndex = 2131886363;
			
			public const int icon_appLabel = 2131886364;
			
			public const int icon_apps = 2131886365;
			
			public const int icon_batteryCharging = 2131886366;
			
			public const int icon_batteryFull = 2131886367;
			
			public const int icon_batteryWarning = 2131886368;
			
			public const int icon_battery_1 = 2131886369;
			
			public const int icon_battery_2 = 2131886370;
			
			public const int icon_battery_3 = 2131886371;
			
			public const int icon_battery_4 = 2131886372;
			
			public const int icon_battery_5 = 2131886373;
			
			public const int icon_battery_6 = 2131886374;
			
			public const int icon_battery_7 = 2131886375;
			
			public const int icon_battery_8 = 2131886376;
			
			public const int icon_battery_9 = 2131886377;
			
			public const int icon_bigGrid = 2131886378;
			
			public const int icon_bing = 2131886379;
			
			public const int icon_bluetooth = 2131886380;
			
			public const int icon_blur = 2131886381;
			
			public const int icon_border = 2131886382;
			
			public const int icon_borderThickBottom = 2131886383;
			
			public const int icon_brightness = 2131886384;
			
			public const int icon_bulletPoint = 2131886385;
			
			public const int icon_calendarEvents = 2131886386;
			
			public const int icon_calendarLtr = 2131886387;
			
			public const int icon_calendarSettings = 2131886388;
			
			public const int icon_calendarToday = 2131886389;
			
			public const int icon_callInbound = 2131886390;
			
			public const int icon_callOffHook = 2131886391;
			
			public const int icon_caretLeft = 2131886392;
			
			public const int icon_caretRight = 2131886393;
			
			public const int icon_cellData_1 = 2131886394;
			
			public const int icon_cellData_2 = 2131886395;
			
			public const int icon_cellData_3 = 2131886396;
			
			public const int icon_cellData_4 = 2131886397;
			
			public const int icon_cellData_5 = 2131886398;
			
			public const int icon_cellData_off = 2131886399;
			
			public const int icon_changeImage = 2131886400;
			
			public const int icon_checkMark = 2131886401;
			
			public const int icon_cheveronDown = 2131886402;
			
			public const int icon_cheveronUp = 2131886403;
			
			public const int icon_chevronLeft = 2131886404;
			
			public const int icon_chevronRight = 2131886405;
			
			public const int icon_circledSelect = 2131886406;
			
			public const int icon_cloudDownload = 2131886407;
			
			public const int icon_colorBackground = 2131886408;
			
			public const int icon_comment = 2131886409;
			
			public const int icon_connect = 2131886410;
			
			public const int icon_contacts = 2131886411;
			
			public const int icon_contactsAdd = 2131886412;
			
			public const int icon_content_description = 2131886413;
			
			public const int icon_contextMenuAccessibility = 2131886414;
			
			public const int icon_continuousPlay = 2131886415;
			
			public const int icon_copy = 2131886416;
			
			public const int icon_cut = 2131886417;
			
			public const int icon_darkTheme = 2131886418;
			
			public const int icon_darkThemeOledFriendly = 2131886419;
			
			public const int icon_dataUsage = 2131886420;
			
			public const int icon_decreaseFont = 2131886421;
			
			public const int icon_delete = 2131886422;
			
			public const int icon_desktop = 2131886423;
			
			public const int icon_desktop_empty = 2131886424;
			
			public const int icon_details = 2131886425;
			
			public const int icon_dialpad = 2131886426;
			
			public const int icon_dismiss = 2131886427;
			
			public const int icon_displayDays = 2131886428;
			
			public const int icon_doNotDisturbOff = 2131886429;
			
			public const int icon_doNotDisturbOn = 2131886430;
			
			public const int icon_document = 2131886431;
			
			public const int icon_document_onePage = 2131886432;
			
			public const int icon_doubleSwipeUp = 2131886433;
			
			public const int icon_doubleTap = 2131886434;
			
			public const int icon_downArrow = 2131886435;
			
			public const int icon_downloadFolder = 2131886436;
			
			public const int icon_edit = 2131886437;
			
			public const int icon_email = 2131886438;
			
			public const int icon_emptyRecycleBin = 2131886439;
			
			public const int icon_erase = 2131886440;
			
			public const int icon_eventAsAgenda = 2131886441;
			
			public const int icon_eventColor = 2131886442;
			
			public const int icon_excelFile = 2131886443;
			
			public const int icon_exitFullscreen = 2131886444;
			
			public const int icon_facebook = 2131886445;
			
			public const int icon_fileExplorer = 2131886446;
			
			public const int icon_findOnDesktop = 2131886447;
			
			public const int icon_fingerprint = 2131886448;
			
			public const int icon_firstCalendarColumn = 2131886449;
			
			public const int icon_flashlight = 2131886450;
			
			public const int icon_flashlightOff = 2131886451;
			
			public const int icon_foldDevice = 2131886452;
			
			public const int icon_foldDeviceAffinity = 2131886453;
			
			public const int icon_foldDeviceConfigureCoverPage = 2131886454;
			
			public const int icon_foldStatus = 2131886455;
			
			public const int icon_folderEmpty = 2131886456;
			
			public const int icon_folderEmptyColored = 2131886457;
			
			public const int icon_folderPlus = 2131886458;
			
			public const int icon_footer = 2131886459;
			
			public const int icon_freshUpdates = 2131886460;
			
			public const int icon_fullscreen = 2131886461;
			
			public const int icon_gesture = 2131886462;
			
			public const int icon_google = 2131886463;
			
			public const int icon_googlePlay = 2131886464;
			
			public const int icon_greenLeaf = 2131886465;
			
			public const int icon_hamburger = 2131886466;
			
			public const int icon_handshake = 2131886467;
			
			public const int icon_hdImage = 2131886468;
			
			public const int icon_header = 2131886469;
			
			public const int icon_hideEye = 2131886470;
			
			public const int icon_highlightWeekend = 2131886471;
			
			public const int icon_homeButton = 2131886472;
			
			public const int icon_iconPackWand = 2131886473;
			
			public const int icon_image = 2131886474;
			
			public const int icon_info = 2131886475;
			
			public const int icon_keyboard = 2131886476;
			
			public const int icon_languages = 2131886477;
			
			public const int icon_launcher = 2131886478;
			
			public const int icon_launcherSettings = 2131886479;
			
			public const int icon_launcherStyle = 2131886480;
			
			public const int icon_leaf = 2131886481;
			
			public const int icon_leftArrow = 2131886482;
			
			public const int icon_leftArrowAndCtrl = 2131886483;
			
			public const int icon_list = 2131886484;
			
			public const int icon_location = 2131886485;
			
			public const int icon_lockedFolderEmpty = 2131886486;
			
			public const int icon_matchCase = 2131886487;
			
			public const int icon_maximize = 2131886488;
			
			public const int icon_medal = 2131886489;
			
			public const int icon_mediaForward = 2131886490;
			
			public const int icon_mediaPause = 2131886491;
			
			public const int icon_mediaPlay = 2131886492;
			
			public const int icon_mediaRewind = 2131886493;
			
			public const int icon_mediumGrid = 2131886494;
			
			public const int icon_memoryRam = 2131886495;
			
			public const int icon_microphone = 2131886496;
			
			public const int icon_minimize = 2131886497;
			
			public const int icon_minus = 2131886498;
			
			public const int icon_mobileHotspot = 2131886499;
			
			public const int icon_move = 2131886500;
			
			public const int icon_moveOutOfFolder = 2131886501;
			
			public const int icon_musicNote = 2131886502;
			
			public const int icon_newWindow = 2131886503;
			
			public const int icon_nfc = 2131886504;
			
			public const int icon_notification = 2131886505;
			
			public const int icon_notificationOff = 2131886506;
			
			public const int icon_notificationOn = 2131886507;
			
			public const int icon_oneDrive = 2131886508;
			
			public const int icon_oneDriveCloudAccount = 2131886509;
			
			public const int icon_openApp = 2131886510;
			
			public const int icon_openFolder = 2131886511;
			
			public const int icon_originalLocation = 2131886512;
			
			public const int icon_pageMarker = 2131886513;
			
			public const int icon_paste = 2131886514;
			
			public const int icon_payment = 2131886515;
			
			public const int icon_person = 2131886516;
			
			public const int icon_personalizeOptions = 2131886517;
			
			public const int icon_pin = 2131886518;
			
			public const int icon_pinOff = 2131886519;
			
			public const int icon_plus = 2131886520;
			
			public const int icon_powerPointFile = 2131886521;
			
			public const int icon_powerSwitch = 2131886522;
			
			public const int icon_premium = 2131886523;
			
			public const int icon_questionMark = 2131886524;
			
			public const int icon_quickAction = 2131886525;
			
			public const int icon_quickAction_note = 2131886526;
			
			public const int icon_recent = 2131886527;
			
			public const int icon_reddit = 2131886528;
			
			public const int icon_refresh = 2131886529;
			
			public const int icon_removeFromDesktop = 2131886530;
			
			public const int icon_removeFromList = 2131886531;
			
			public const int icon_removeFromTile = 2131886532;
			
			public const int icon_rename = 2131886533;
			
			public const int icon_resize = 2131886534;
			
			public const int icon_resizeWindowMarker = 2131886535;
			
			public const int icon_resize_small = 2131886536;
			
			public const int icon_restore = 2131886537;
			
			public const int icon_ribbonBar = 2131886538;
			
			public const int icon_rightArrow = 2131886539;
			
			public const int icon_rightArrowAndCtrl = 2131886540;
			
			public const int icon_roationLock = 2131886541;
			
			public const int icon_roationUnlock = 2131886542;
			
			public const int icon_rotateClockWise = 2131886543;
			
			public const int icon_roundedCorner = 2131886544;
			
			public const int icon_save = 2131886545;
			
			public const int icon_sdCard = 2131886546;
			
			public const int icon_search = 2131886547;
			
			public const int icon_selectAll = 2131886548;
			
			public const int icon_settings = 2131886549;
			
			public const int icon_shapes = 2131886550;
			
			public const int icon_share = 2131886551;
			
			public const int icon_shield = 2131886552;
			
			public const int icon_shortcut = 2131886553;
			
			public const int icon_showCheckboxes = 2131886554;
			
			public const int icon_showEye = 2131886555;
			
			public const int icon_shrink = 2131886556;
			
			public const int icon_signout = 2131886557;
			
			public const int icon_singleTap = 2131886558;
			
			public const int icon_star = 2131886559;
			
			public const int icon_starList = 2131886560;
			
			public const int icon_startButton = 2131886561;
			
			public const int icon_startButton_win11_dark = 2131886562;
			
			public const int icon_startButton_win11_light = 2131886563;
			
			public const int icon_startMenuIcons = 2131886564;
			
			public const int icon_storage = 2131886565;
			
			public const int icon_submit = 2131886566;
			
			public const int icon_suggestions = 2131886567;
			
			public const int icon_swipeDown = 2131886568;
			
			public const int icon_swipeRight = 2131886569;
			
			public const int icon_swipeUp = 2131886570;
			
			public const int icon_sync = 2131886571;
			
			public const int icon_systemTray = 2131886572;
			
			public const int icon_tabDesktop = 2131886573;
			
			public const int icon_textDoc = 2131886574;
			
			public const int icon_themeColor = 2131886575;
			
			public const int icon_timeSettings = 2131886576;
			
			public const int icon_transparentColor = 2131886577;
			
			public const int icon_trophy = 2131886578;
			
			public const int icon_twitter = 2131886579;
			
			public const int icon_ultimateSku = 2131886580;
			
			public const int icon_unSelectAll = 2131886581;
			
			public const int icon_uninstall = 2131886582;
			
			public const int icon_unlock = 2131886583;
			
			public const int icon_unstar = 2131886584;
			
			public const int icon_unzip = 2131886585;
			
			public const int icon_upArrow = 2131886586;
			
			public const int icon_videoClip = 2131886587;
			
			public const int icon_volume_2 = 2131886588;
			
			public const int icon_volume_full = 2131886589;
			
			public const int icon_volume_half = 2131886590;
			
			public const int icon_volume_mute = 2131886591;
			
			public const int icon_volume_vibrate = 2131886592;
			
			public const int icon_wallpaper = 2131886593;
			
			public const int icon_warning = 2131886594;
			
			public const int icon_website = 2131886595;
			
			public const int icon_widget = 2131886596;
			
			public const int icon_wifi_1 = 2131886597;
			
			public const int icon_wifi_2 = 2131886598;
			
			public const int icon_wifi_3 = 2131886599;
			
			public const int icon_wifi_warning = 2131886600;
			
			public const int icon_window = 2131886601;
			
			public const int icon_windowMultiple = 2131886602;
			
			public const int icon_windowsSettings = 2131886603;
			
			public const int icon_wordFile = 2131886604;
			
			public const int icon_youtube = 2131886605;
			
			public const int icon_youtubeExtension = 2131886606;
			
			public const int icon_zip = 2131886607;
			
			public const int item_view_role_description = 2131886609;
			
			public const int keyguard_disabled = 2131886610;
			
			public const int languagesView_languageSettings = 2131886611;
			
			public const int languagesView_supportedLanguages = 2131886612;
			
			public const int launcherVersionOldDialog_description = 2131886613;
			
			public const int launcherVersionOldDialog_title = 2131886614;
			
			public const int library_name = 2131886615;
			
			public const int liveWallpaperMaintainAspectRatio = 2131886616;
			
			public const int liveWallpaper_loadingFormat = 2131886617;
			
			public const int locationAltitudeFormat = 2131886618;
			
			public const int locationError = 2131886619;
			
			public const int locationLatitudeFormat = 2131886620;
			
			public const int locationLongitudeFormat = 2131886621;
			
			public const int m3_exceed_max_badge_text_suffix = 2131886622;
			
			public const int m3_ref_typeface_brand_medium = 2131886623;
			
			public const int m3_ref_typeface_brand_regular = 2131886624;
			
			public const int m3_ref_typeface_plain_medium = 2131886625;
			
			public const int m3_ref_typeface_plain_regular = 2131886626;
			
			public const int m3_sys_motion_easing_emphasized = 2131886627;
			
			public const int m3_sys_motion_easing_emphasized_accelerate = 2131886628;
			
			public const int m3_sys_motion_easing_emphasized_decelerate = 2131886629;
			
			public const int m3_sys_motion_easing_emphasized_path_data = 2131886630;
			
			public const int m3_sys_motion_easing_legacy = 2131886631;
			
			public const int m3_sys_motion_easing_legacy_accelerate = 2131886632;
			
			public const int m3_sys_motion_easing_legacy_decelerate = 2131886633;
			
			public const int m3_sys_motion_easing_linear = 2131886634;
			
			public const int m3_sys_motion_easing_standard = 2131886635;
			
			public const int m3_sys_motion_easing_standard_accelerate = 2131886636;
			
			public const int m3_sys_motion_easing_standard_decelerate = 2131886637;
			
			public const int MakeDefaultLauncher = 2131886084;
			
			public const int material_clock_display_divider = 2131886638;
			
			public const int material_clock_toggle_content_description = 2131886639;
			
			public const int material_hour_24h_suffix = 2131886640;
			
			public const int material_hour_selection = 2131886641;
			
			public const int material_hour_suffix = 2131886642;
			
			public const int material_minute_selection = 2131886643;
			
			public const int material_minute_suffix = 2131886644;
			
			public const int material_motion_easing_accelerated = 2131886645;
			
			public const int material_motion_easing_decelerated = 2131886646;
			
			public const int material_motion_easing_emphasized = 2131886647;
			
			public const int material_motion_easing_linear = 2131886648;
			
			public const int material_motion_easing_standard = 2131886649;
			
			public const int material_slider_range_end = 2131886650;
			
			public const int material_slider_range_start = 2131886651;
			
			public const int material_slider_value = 2131886652;
			
			public const int material_timepicker_am = 2131886653;
			
			public const int material_timepicker_clock_mode_description = 2131886654;
			
			public const int material_timepicker_hour = 2131886655;
			
			public const int material_timepicker_minute = 2131886656;
			
			public const int material_timepicker_pm = 2131886657;
			
			public const int material_timepicker_select_time = 2131886658;
			
			public const int material_timepicker_text_input_mode_description = 2131886659;
			
			public const int media_viewer_caseSensitiveSearch = 2131886660;
			
			public const int media_viewer_continuousPlay = 2131886661;
			
			public const int media_viewer_exitFullscreen = 2131886662;
			
			public const int media_viewer_fileTypeNotSupported = 2131886663;
			
			public const int media_viewer_fullscreen = 2131886664;
			
			public const int media_viewer_next = 2131886665;
			
			public const int media_viewer_operation_completed = 2131886666;
			
			public const int media_viewer_operation_failed = 2131886667;
			
			public const int media_viewer_previous = 2131886668;
			
			public const int media_viewer_resetZoom = 2131886669;
			
			public const int media_viewer_rotate = 2131886670;
			
			public const int media_viewer_save = 2131886671;
			
			public const int media_viewer_saveChangesConfirmationMessage = 2131886672;
			
			public const int media_viewer_saveChangesConfirmationTitle = 2131886673;
			
			public const int media_viewer_searchResultNotFound = 2131886674;
			
			public const int memoryView_availableLabel = 2131886675;
			
			public const int memoryView_diskSpace = 2131886676;
			
			public const int memoryView_externalMemory = 2131886677;
			
			public const int memoryView_internalMemory = 2131886678;
			
			public const int memoryView_memoryLowWarning = 2131886679;
			
			public const int memoryView_memoryUsageFormat = 2131886680;
			
			public const int memoryView_ram = 2131886681;
			
			public const int mtrl_badge_numberless_content_description = 2131886682;
			
			public const int mtrl_checkbox_button_icon_path_checked = 2131886683;
			
			public const int mtrl_checkbox_button_icon_path_group_name = 2131886684;
			
			public const int mtrl_checkbox_button_icon_path_indeterminate = 2131886685;
			
			public const int mtrl_checkbox_button_icon_path_name = 2131886686;
			
			public const int mtrl_checkbox_button_path_checked = 2131886687;
			
			public const int mtrl_checkbox_button_path_group_name = 2131886688;
			
			public const int mtrl_checkbox_button_path_name = 2131886689;
			
			public const int mtrl_checkbox_button_path_unchecked = 2131886690;
			
			public const int mtrl_checkbox_state_description_checked = 2131886691;
			
			public const int mtrl_checkbox_state_description_indeterminate = 2131886692;
			
			public const int mtrl_checkbox_state_description_unchecked = 2131886693;
			
			public const int mtrl_chip_close_icon_content_description = 2131886694;
			
			public const int mtrl_exceed_max_badge_number_content_description = 2131886695;
			
			public const int mtrl_exceed_max_badge_number_suffix = 2131886696;
			
			public const int mtrl_picker_a11y_next_month = 2131886697;
			
			public const int mtrl_picker_a11y_prev_month = 2131886698;
			
			public const int mtrl_picker_announce_current_range_selection = 2131886699;
			
			public const int mtrl_picker_announce_current_selection = 2131886700;
			
			public const int mtrl_picker_announce_current_selection_none = 2131886701;
			
			public const int mtrl_picker_cancel = 2131886702;
			
			public const int mtrl_picker_confirm = 2131886703;
			
			public const int mtrl_picker_date_header_selected = 2131886704;
			
			public const int mtrl_picker_date_header_title = 2131886705;
			
			public const int mtrl_picker_date_header_unselected = 2131886706;
			
			public const int mtrl_picker_day_of_week_column_header = 2131886707;
			
			public const int mtrl_picker_end_date_description = 2131886708;
			
			public const int mtrl_picker_invalid_format = 2131886709;
			
			public const int mtrl_picker_invalid_format_example = 2131886710;
			
			public const int mtrl_picker_invalid_format_use = 2131886711;
			
			public const int mtrl_picker_invalid_range = 2131886712;
			
			public const int mtrl_picker_navigate_to_current_year_description = 2131886713;
			
			public const int mtrl_picker_navigate_to_year_description = 2131886714;
			
			public const int mtrl_picker_out_of_range = 2131886715;
			
			public const int mtrl_picker_range_header_only_end_selected = 2131886716;
			
			public const int mtrl_picker_range_header_only_start_selected = 2131886717;
			
			public const int mtrl_picker_range_header_selected = 2131886718;
			
			public const int mtrl_picker_range_header_title = 2131886719;
			
			public const int mtrl_picker_range_header_unselected = 2131886720;
			
			public const int mtrl_picker_save = 2131886721;
			
			public const int mtrl_picker_start_date_description = 2131886722;
			
			public const int mtrl_picker_text_input_date_hint = 2131886723;
			
			public const int mtrl_picker_text_input_date_range_end_hint = 2131886724;
			
			public const int mtrl_picker_text_input_date_range_start_hint = 2131886725;
			
			public const int mtrl_picker_text_input_day_abbr = 2131886726;
			
			public const int mtrl_picker_text_input_month_abbr = 2131886727;
			
			public const int mtrl_picker_text_input_year_abbr = 2131886728;
			
			public const int mtrl_picker_today_description = 2131886729;
			
			public const int mtrl_picker_toggle_to_calendar_input_mode = 2131886730;
			
			public const int mtrl_picker_toggle_to_day_selection = 2131886731;
			
			public const int mtrl_picker_toggle_to_text_input_mode = 2131886732;
			
			public const int mtrl_picker_toggle_to_year_selection = 2131886733;
			
			public const int mtrl_switch_thumb_group_name = 2131886734;
			
			public const int mtrl_switch_thumb_path_checked = 2131886735;
			
			public const int mtrl_switch_thumb_path_morphing = 2131886736;
			
			public const int mtrl_switch_thumb_path_name = 2131886737;
			
			public const int mtrl_switch_thumb_path_pressed = 2131886738;
			
			public const int mtrl_switch_thumb_path_unchecked = 2131886739;
			
			public const int mtrl_switch_track_decoration_path = 2131886740;
			
			public const int mtrl_switch_track_path = 2131886741;
			
			public const int mtrl_timepicker_cancel = 2131886742;
			
			public const int mtrl_timepicker_confirm = 2131886743;
			
			public const int no = 2131886744;
			
			public const int notification_appNotifications_buttonText = 2131886745;
			
			public const int notification_hiddenApp = 2131886746;
			
			public const int notification_hideWhenNoNotification = 2131886747;
			
			public const int notification_listenToNotifications_buttonText = 2131886748;
			
			public const int notification_notificationEmptyMessageString = 2131886749;
			
			public const int Ok = 2131886085;
			
			public const int onedriveAccount_SignOut = 2131886750;
			
			public const int onedrive_cacheClearedMessage = 2131886751;
			
			public const int operation_retry = 2131886752;
			
			public const int password_toggle_content_description = 2131886753;
			
			public const int path_password_eye = 2131886754;
			
			public const int path_password_eye_mask_strike_through = 2131886755;
			
			public const int path_password_eye_mask_visible = 2131886756;
			
			public const int path_password_strike_through = 2131886757;
			
			public const int paymentControl_headerText = 2131886758;
			
			public const int paymentControl_managePurchases = 2131886759;
			
			public const int paymentControl_nextDonationDateDisplayFormat = 2131886760;
			
			public const int paymentControl_noSkuListFound = 2131886761;
			
			public const int paymentControl_purchasedDateFormat = 2131886762;
			
			public const int paymentControl_purchasedOrderIdFormat = 2131886763;
			
			public const int paymentControl_purchasedStatusFormat = 2131886764;
			
			public const int paymentControl_viewPremiumFeatures = 2131886765;
			
			public const int paymentDialog_alreadyOwned = 2131886766;
			
			public const int paymentDialog_buy = 2131886767;
			
			public const int paymentDialog_noActiveSubscription = 2131886768;
			
			public const int paymentDialog_purchaseCancelled = 2131886769;
			
			public const int paymentDialog_purchaseError = 2131886770;
			
			public const int paymentDialog_purchaseSucceeded = 2131886771;
			
			public const int permissionErrorFormat = 2131886772;
			
			public const int Permission_justification_doNotDisturb = 2131886086;
			
			public const int Permission_justification_doNotDisturb_from_volumeView = 2131886087;
			
			public const int Permission_justification_location_from_cellInfoView = 2131886088;
			
			public const int Permission_justification_location_from_locationView = 2131886089;
			
			public const int Permission_justification_location_from_quickActionView = 2131886090;
			
			public const int Permission_justification_location_from_volumeView = 2131886091;
			
			public const int Permission_justification_location_from_wifiView = 2131886092;
			
			public const int Permission_justification_readPhoneState_from_cellView = 2131886093;
			
			public const int permission_manager_accessMediaLocationPermission_justification = 2131886773;
			
			public const int permission_manager_callPermission_justification = 2131886774;
			
			public const int permission_manager_cameraPermission_justification = 2131886775;
			
			public const int permission_manager_permission_required = 2131886776;
			
			public const int permission_manager_readCalendarPermission_justification = 2131886777;
			
			public const int permission_manager_readContactsPermission_justification = 2131886778;
			
			public const int permission_manager_storagePermission_justification = 2131886779;
			
			public const int permission_manager_storagePermission_wallpaperThemeColorRead_justification = 2131886780;
			
			public const int personalizeTime_calendarSettings = 2131886781;
			
			public const int personalizeTime_displayDaysInYearView = 2131886782;
			
			public const int personalizeTime_highlightWeekendColumns = 2131886783;
			
			public const int personalizeTime_makeMondayStartOfTheWeek = 2131886784;
			
			public const int personalizeTime_registeredCalendars = 2131886785;
			
			public const int personalizeTime_registeredCalendarsNotFoundMessage = 2131886786;
			
			public const int personalizeTime_registeredCalendarsSelectMessage = 2131886787;
			
			public const int personalizeTime_resetCalendarViewOnClose = 2131886788;
			
			public const int personalizeTime_showAgendaView = 2131886789;
			
			public const int personalizeTime_showEventOriginalColor = 2131886790;
			
			public const int personalizeTime_showEventsInCalendar = 2131886791;
			
			public const int personalizeTime_swipeVerticallyToChangeMonth = 2131886792;
			
			public const int personalizeTime_timeSettings = 2131886793;
			
			public const int personalize_LockTiles = 2131886794;
			
			public const int personalize_SearchView_keepQueryText = 2131886795;
			
			public const int personalize_SearchView_showSearchHistoryText = 2131886796;
			
			public const int personalize_SearchView_showSuggestionsText = 2131886797;
			
			public const int personalize_accessibility_settings = 2131886798;
			
			public const int personalize_add_recyclebin_shortcut = 2131886799;
			
			public const int personalize_add_this_pc_shortcut = 2131886800;
			
			public const int personalize_administrator = 2131886801;
			
			public const int personalize_administratorDescription = 2131886802;
			
			public const int personalize_alignAppTrayToCenter = 2131886803;
			
			public const int personalize_alignImageAndDeviceAspectRatios = 2131886804;
			
			public const int personalize_app_iconPackCustomizationsExpandableText = 2131886805;
			
			public const int personalize_app_iconPackCustomizationsNotFoundMessageText = 2131886806;
			
			public const int personalize_app_labelCustomizationsExpandableText = 2131886807;
			
			public const int personalize_app_labelCustomizationsNotFoundMessageText = 2131886808;
			
			public const int personalize_app_resetIconPacksDialogMessage = 2131886809;
			
			public const int personalize_app_resetIconPacksDialogTitle = 2131886810;
			
			public const int personalize_app_resetLabelsDialogMessage = 2131886811;
			
			public const int personalize_app_resetLabelsDialogTitle = 2131886812;
			
			public const int personalize_apps = 2131886813;
			
			public const int personalize_appsCustomization = 2131886814;
			
			public const int personalize_apps_changeIcons_description = 2131886815;
			
			public const int personalize_background = 2131886816;
			
			public const int personalize_backupAndRestoreSettings = 2131886817;
			
			public const int personalize_backupFailedError = 2131886818;
			
			public const int personalize_backupLauncherNote = 2131886819;
			
			public const int personalize_backupToOneDriveNote = 2131886820;
			
			public const int personalize_badge_color_label = 2131886821;
			
			public const int personalize_bingWallpaper = 2131886822;
			
			public const int personalize_bingWallpaper_changeTime_format = 2131886823;
			
			public const int personalize_bingWallpaper_title_format = 2131886824;
			
			public const int personalize_calendarSettingsText = 2131886825;
			
			public const int personalize_calendar_agendaView_sizeFormat = 2131886826;
			
			public const int personalize_changeBingWallPaperDaily = 2131886827;
			
			public const int personalize_changeFolderIconLabel = 2131886828;
			
			public const int personalize_changeLockedFolderIconLabel = 2131886829;
			
			public const int personalize_change_color = 2131886830;
			
			public const int personalize_clearSearchHistoryButtonText = 2131886831;
			
			public const int personalize_closeStartPanelOnAppOpen = 2131886832;
			
			public const int personalize_closeWindowsOnHomeButtonPress = 2131886833;
			
			public const int personalize_collapseSystemTray = 2131886834;
			
			public const int personalize_configureBingWallpaper = 2131886835;
			
			public const int personalize_configure_taskBar = 2131886836;
			
			public const int personalize_contextMenuAccessibilityDisclaimer = 2131886837;
			
			public const int personalize_darkAppLabels = 2131886838;
			
			public const int personalize_darknessMode_label = 2131886839;
			
			public const int personalize_darknessSettingDescription = 2131886840;
			
			public const int personalize_desktopAppsLabel_sizeFormat = 2131886841;
			
			public const int personalize_desktopApps_defaultDesktopFormat = 2131886842;
			
			public const int personalize_desktopApps_sizeFormat = 2131886843;
			
			public const int personalize_desktopWindowsSettings = 2131886844;
			
			public const int personalize_desktop_defaultDesktopDisclaimer = 2131886845;
			
			public const int personalize_disableAnimations = 2131886846;
			
			public const int personalize_disableAnimations_disclaimer = 2131886847;
			
			public const int personalize_downlaodIconPacksButtonText = 2131886848;
			
			public const int personalize_enableDoubleClick = 2131886849;
			
			public const int personalize_enableGestures = 2131886850;
			
			public const int personalize_fileExplorerSettings = 2131886851;
			
			public const int personalize_fileExplorer_gridViewColumnCountFormat = 2131886852;
			
			public const int personalize_files = 2131886853;
			
			public const int personalize_foldDeviceSettings = 2131886854;
			
			public const int personalize_foldDevice_disclaimer = 2131886855;
			
			public const int personalize_foldDevice_enableFrontScreenIndependence = 2131886856;
			
			public const int personalize_foldDevice_foldClosed = 2131886857;
			
			public const int personalize_foldDevice_foldFullyOpen = 2131886858;
			
			public const int personalize_foldDevice_foldHalfOpen = 2131886859;
			
			public const int personalize_foldDevice_launchAppsInMultiScreen = 2131886860;
			
			public const int personalize_foldDevice_launchAppsInMultiTask = 2131886861;
			
			public const int personalize_foldDevice_multiTask_disclaimer = 2131886862;
			
			public const int personalize_foldJointStatusDescription = 2131886863;
			
			public const int personalize_freezeLayout = 2131886864;
			
			public const int personalize_freezeLayout_disclaimer = 2131886865;
			
			public const int personalize_gestureSettings = 2131886866;
			
			public const int personalize_gestureSpinner_prompt = 2131886867;
			
			public const int personalize_gestures = 2131886868;
			
			public const int personalize_gridcell_x_label_format = 2131886869;
			
			public const int personalize_gridcell_y_label_format = 2131886870;
			
			public const int personalize_hiddenApps = 2131886871;
			
			public const int personalize_hiddenAppsEmptyNote = 2131886872;
			
			public const int personalize_hiddenAppsNote = 2131886873;
			
			public const int personalize_iconPackIconChange = 2131886874;
			
			public const int personalize_iconPacks = 2131886875;
			
			public const int personalize_iconPacksEmptyNote = 2131886876;
			
			public const int personalize_iconPacksNote = 2131886877;
			
			public const int personalize_iconPacks_favorNeededMessage = 2131886878;
			
			public const int personalize_keyboard_shortcuts = 2131886879;
			
			public const int personalize_launcher = 2131886880;
			
			public const int personalize_launcherBackUpPartiallyMessageFormat = 2131886881;
			
			public const int personalize_launcherBackUpPathMessageFormat = 2131886882;
			
			public const int personalize_launcherBackup = 2131886883;
			
			public const int personalize_launcherResetSettings = 2131886884;
			
			public const int personalize_launcherResetSettingsNote = 2131886885;
			
			public const int personalize_launcherRestore = 2131886886;
			
			public const int personalize_launcherRestoreDirectoryNotFoundFormat = 2131886887;
			
			public const int personalize_launcherSettingsImportDialogMessage = 2131886888;
			
			public const int personalize_launcherSettingsResetDialogMessage = 2131886889;
			
			public const int personalize_launcher_settings = 2131886890;
			
			public const int personalize_learnDescription = 2131886891;
			
			public const int personalize_leaveSpaceForRoundedCorners = 2131886892;
			
			public const int personalize_leftSwipeDownDescription = 2131886893;
			
			public const int personalize_leftSwipeUpDescription = 2131886894;
			
			public const int personalize_lockDeviceOnDoubleTap = 2131886895;
			
			public const int personalize_lockDeviceOnDoubleTapDisclaimer = 2131886896;
			
			public const int personalize_makeAdminJustification = 2131886897;
			
			public const int personalize_makeAdminSettings = 2131886898;
			
			public const int personalize_makeAppIndexFontSmall = 2131886899;
			
			public const int personalize_makeContextMenuAccessibleViaKeyboard = 2131886900;
			
			public const int personalize_makeTaskbarTransparent = 2131886901;
			
			public const int personalize_manualIconChange = 2131886902;
			
			public const int personalize_moveAppLabelOnReorientation = 2131886903;
			
			public const int personalize_moveWindowsFreely = 2131886904;
			
			public const int personalize_next_desktop = 2131886905;
			
			public const int personalize_notification = 2131886906;
			
			public const int personalize_onedrive_description = 2131886907;
			
			public const int personalize_openMinimizedWindowsOnHomeButtonPress = 2131886908;
			
			public const int personalize_or = 2131886909;
			
			public const int personalize_premiumSettingsDisclaimer = 2131886910;
			
			public const int personalize_premiumSettings_label = 2131886911;
			
			public const int personalize_premium_label = 2131886912;
			
			public const int personalize_previous_desktop = 2131886913;
			
			public const int personalize_radio_color = 2131886914;
			
			public const int personalize_radio_darkMode = 2131886915;
			
			public const int personalize_radio_defaultIcons = 2131886916;
			
			public const int personalize_radio_lightMode = 2131886917;
			
			public const int personalize_radio_systemMode = 2131886918;
			
			public const int personalize_radio_systemWallpaper = 2131886919;
			
			public const int personalize_radio_win10LegacyStyle = 2131886920;
			
			public const int personalize_radio_win10ModernStyle = 2131886921;
			
			public const int personalize_radio_win11Style = 2131886922;
			
			public const int personalize_radio_winXWallPaper = 2131886923;
			
			public const int personalize_recentview_appsCount_format = 2131886924;
			
			public const int personalize_resetAllSelectedButtonText = 2131886925;
			
			public const int personalize_resizeCalendarButtonText = 2131886926;
			
			public const int personalize_resizeNotificationsButtonText = 2131886927;
			
			public const int personalize_resizeSearchButtonText = 2131886928;
			
			public const int personalize_resizeStartPanelButtonText = 2131886929;
			
			public const int personalize_resizeTaskBarButtonText = 2131886930;
			
			public const int personalize_restartLauncherCancelButtonText = 2131886931;
			
			public const int personalize_restartLauncherOkButtonText = 2131886932;
			
			public const int personalize_restartLauncherOnUninstallMessage = 2131886933;
			
			public const int personalize_restartLauncherToChangeThemeMessage = 2131886934;
			
			public const int personalize_restartLauncherToShowStatusbar = 2131886935;
			
			public const int personalize_restartLauncherToUpdateIconPackMessage = 2131886936;
			
			public const int personalize_restartLauncherToUpdateThisSetting = 2131886937;
			
			public const int personalize_restoreLauncherNote = 2131886938;
			
			public const int personalize_rightSwipeDownDescription = 2131886939;
			
			public const int personalize_rightSwipeUpDescription = 2131886940;
			
			public const int personalize_screenInitialMargin_messageFormat = 2131886941;
			
			public const int personalize_searchHistoryAlreadyEmptyMessage = 2131886942;
			
			public const int personalize_searchHistoryClearedToastMessage = 2131886943;
			
			public const int personalize_searchView = 2131886944;
			
			public const int personalize_selectBackGround = 2131886945;
			
			public const int personalize_select_image = 2131886946;
			
			public const int personalize_shortcut_added = 2131886947;
			
			public const int personalize_shortcuts_note = 2131886948;
			
			public const int personalize_showAndroidNavigationBar = 2131886949;
			
			public const int personalize_showAndroidSettingsButtonOnStartPanel = 2131886950;
			
			public const int personalize_showAndroidStatusBar = 2131886951;
			
			public const int personalize_showAppIndex = 2131886952;
			
			public const int personalize_showAppSearchView = 2131886953;
			
			public const int personalize_showAppsButtonText = 2131886954;
			
			public const int personalize_showAudioShortcut = 2131886955;
			
			public const int personalize_showBatteryButton = 2131886956;
			
			public const int personalize_showBluetoothButton = 2131886957;
			
			public const int personalize_showCellSignalButton = 2131886958;
			
			public const int personalize_showCheckboxes = 2131886959;
			
			public const int personalize_showContactsButton = 2131886960;
			
			public const int personalize_showDateTimeButton = 2131886961;
			
			public const int personalize_showDesktopAppsLabel = 2131886962;
			
			public const int personalize_showDesktopFoldersLabel = 2131886963;
			
			public const int personalize_showDocumentsShortcut = 2131886964;
			
			public const int personalize_showDownloadsShortcut = 2131886965;
			
			public const int personalize_showFileListHeader = 2131886966;
			
			public const int personalize_showFilesFooter = 2131886967;
			
			public const int personalize_showHiddenAppsButton = 2131886968;
			
			public const int personalize_showHomeButton = 2131886969;
			
			public const int personalize_showImagesShortcut = 2131886970;
			
			public const int personalize_showOneDriveShortcut = 2131886971;
			
			public const int personalize_showPageMarker = 2131886972;
			
			public const int personalize_showRibbonControl = 2131886973;
			
			public const int personalize_showSearchButton = 2131886974;
			
			public const int personalize_showSubscriptionButtonOnStartPanel = 2131886975;
			
			public const int personalize_showTilesInThemeColor = 2131886976;
			
			public const int personalize_showTilesLabel = 2131886977;
			
			public const int personalize_showUserProfileView = 2131886978;
			
			public const int personalize_showVideoShortcut = 2131886979;
			
			public const int personalize_showVolumeButton = 2131886980;
			
			public const int personalize_showWifiButton = 2131886981;
			
			public const int personalize_showWin11RecentApps = 2131886982;
			
			public const int personalize_slideshowTimerHours_format = 2131886983;
			
			public const int personalize_standardAndroidGestureDisclaimer = 2131886984;
			
			public const int personalize_startSlideshow = 2131886985;
			
			public const int personalize_statusBarsChangeDisclaimer = 2131886986;
			
			public const int personalize_superDarkMode = 2131886987;
			
			public const int personalize_takeThemeColorFromWallpaper = 2131886988;
			
			public const int personalize_taskbarPositionSpinner_prompt = 2131886989;
			
			public const int personalize_theme_color_label = 2131886990;
			
			public const int personalize_theme_label = 2131886991;
			
			public const int personalize_theme_styleLabel = 2131886992;
			
			public const int personalize_tile_color_label = 2131886993;
			
			public const int personalize_tiledApps_columns_format = 2131886994;
			
			public const int personalize_transparency_label_format = 2131886995;
			
			public const int personalize_ultimateSettingsDisclaimer = 2131886996;
			
			public const int personalize_ultimateSettings_bigScreenDevices = 2131886997;
			
			public const int personalize_ultimateSettings_haveDesktopAffinityForNativeWindows = 2131886998;
			
			public const int personalize_ultimateSettings_label = 2131886999;
			
			public const int personalize_ultimateSettings_splitDesktopView = 2131887000;
			
			public const int personalize_ultimate_label = 2131887001;
			
			public const int personalize_useHighResBingWallpaper = 2131887002;
			
			public const int personalize_useHomeButtonForTaskbar = 2131887003;
			
			public const int personalize_useOneDriveForBackupAndRestore = 2131887004;
			
			public const int personalize_useSystemViewerForMediaFiles = 2131887005;
			
			public const int personalize_userName = 2131887006;
			
			public const int personalize_userNameDefault = 2131887007;
			
			public const int personalize_userProfileIconLabel = 2131887008;
			
			public const int personalize_wallpaper_settings = 2131887009;
			
			public const int personalize_wallpapers_copyrightInfo = 2131887010;
			
			public const int personalize_win10LegacyStyle_description = 2131887011;
			
			public const int personalize_win10ModernStyle_description = 2131887012;
			
			public const int personalize_windows = 2131887013;
			
			public const int personalize_windowsStartButtonIconLabel = 2131887014;
			
			public const int pinnedApp_menu_movePositionLeft = 2131887015;
			
			public const int power_menu_aboutPage = 2131887016;
			
			public const int power_menu_lockDevice = 2131887017;
			
			public const int power_menu_restartLauncher = 2131887018;
			
			public const int power_menu_uninstallLauncher = 2131887019;
			
			public const int power_menu_uninstallLauncherMessage = 2131887020;
			
			public const int quick_action_add_quickActions = 2131887021;
			
			public const int quick_action_autoAdjustBrightness = 2131887022;
			
			public const int quick_action_bluetooth = 2131887023;
			
			public const int quick_action_brightness = 2131887024;
			
			public const int quick_action_cell_signal = 2131887025;
			
			public const int quick_action_clearAll = 2131887026;
			
			public const int quick_action_contacts = 2131887027;
			
			public const int quick_action_doNotDisturb = 2131887028;
			
			public const int quick_action_done_edit_quickActions = 2131887029;
			
			public const int quick_action_editQuickActions = 2131887030;
			
			public const int quick_action_errorMessage = 2131887031;
			
			public const int quick_action_flashlight = 2131887032;
			
			public const int quick_action_languages = 2131887033;
			
			public const int quick_action_memory = 2131887034;
			
			public const int quick_action_mobileData = 2131887035;
			
			public const int quick_action_mobile_hotspot = 2131887036;
			
			public const int quick_action_nfc = 2131887037;
			
			public const int quick_action_notificationCenter = 2131887038;
			
			public const int quick_action_notificationConfigure = 2131887039;
			
			public const int quick_action_notificationSettings = 2131887040;
			
			public const int quick_action_rotaionLock = 2131887041;
			
			public const int quick_action_showAndroidStatusBar = 2131887042;
			
			public const int quick_action_switch_launcher = 2131887043;
			
			public const int register_fingerprint = 2131887044;
			
			public const int resizeDialog_error = 2131887045;
			
			public const int reviewService_reviewCanceled = 2131887046;
			
			public const int search_menu_title = 2131887047;
			
			public const int search_view_search_hint = 2131887048;
			
			public const int search_view_suggestions = 2131887049;
			
			public const int searchbar_scrolling_view_behavior = 2131887050;
			
			public const int searchview_clear_text_content_description = 2131887051;
			
			public const int searchview_navigation_content_description = 2131887052;
			
			public const int sfcalendar_inlineviewalldaytext = 2131887053;
			
			public const int sfcalendar_inlineviewnoappointmenttext = 2131887054;
			
			public const int shareMessage = 2131887055;
			
			public const int shareMessageTitle = 2131887056;
			
			public const int shortcutActivityNotFoundErrorMessage = 2131887057;
			
			public const int shortcutCreationErrorMessage = 2131887058;
			
			public const int shortcutLaunchErrorMessage = 2131887059;
			
			public const int shortcut_label = 2131887060;
			
			public const int side_sheet_accessibility_pane_title = 2131887061;
			
			public const int side_sheet_behavior = 2131887062;
			
			public const int StartViewResizeControl_reset = 2131886094;
			
			public const int startView_allApps_Label = 2131887063;
			
			public const int StartView_changeLauncher = 2131886095;
			
			public const int startView_configure = 2131887064;
			
			public const int startView_dismissButtonText = 2131887065;
			
			public const int startView_documentsButtonText = 2131887066;
			
			public const int startView_goBack = 2131887067;
			
			public const int startView_imagesButtonText = 2131887068;
			
			public const int startView_paymentButtonText = 2131887069;
			
			public const int startView_pinnedApps_SecureAppAddWarning = 2131887070;
			
			public const int startView_power = 2131887071;
			
			public const int startView_recentlyUsedApps_Label = 2131887072;
			
			public const int startView_tiles_Label = 2131887073;
			
			public const int startView_tooltip_android_settings = 2131887074;
			
			public const int startView_tooltip_help = 2131887075;
			
			public const int startView_tooltip_personalize = 2131887076;
			
			public const int startView_updatedApps_Label = 2131887077;
			
			public const int status_bar_notification_info_overflow = 2131887078;
			
			public const int systemAlerts_batteryLow = 2131887079;
			
			public const int systemAlerts_deviceCharging = 2131887080;
			
			public const int systemAlerts_powerDisconnected = 2131887081;
			
			public const int taskbar_menu_choose_shortcut = 2131887082;
			
			public const int taskbar_menu_choose_widget = 2131887083;
			
			public const int taskbar_menu_show_desktop = 2131887084;
			
			public const int taskbar_tooltip_battery = 2131887085;
			
			public const int taskbar_tooltip_dateAndTime = 2131887086;
			
			public const int taskbar_tooltip_home_button = 2131887087;
			
			public const int taskbar_tooltip_quick_actions = 2131887088;
			
			public const int taskbar_tooltip_start = 2131887089;
			
			public const int taskbar_tooltip_volume = 2131887090;
			
			public const int tile_menu_movePositionUp = 2131887091;
			
			public const int time_datesettings = 2131887092;
			
			public const int time_view_addEvent_hint = 2131887093;
			
			public const int time_view_goToToday_hint = 2131887094;
			
			public const int time_view_showAlarm_hint = 2131887095;
			
			public const int time_view_showSystemCalendar_hint = 2131887096;
			
			public const int toast_error_during_move_next = 2131887097;
			
			public const int toast_error_during_move_previous = 2131887098;
			
			public const int toast_message_layout_frozen = 2131887099;
			
			public const int tooltip_showHiddenTrayButtons = 2131887100;
			
			public const int unknownErrorDuringReadingFromFileFormat = 2131887101;
			
			public const int unknownErrorDuringWritingToFileFormat = 2131887102;
			
			public const int unknownError_message = 2131887103;
			
			public const int UpdatedTimeFormat = 2131886096;
			
			public const int userGreetings_goodAfternoonFormat = 2131887104;
			
			public const int userGreetings_goodEveningFormat = 2131887105;
			
			public const int userGreetings_goodMorningFormat = 2131887106;
			
			public const int userGreetings_goodNightFormat = 2131887107;
			
			public const int userGreetings_goodWeekendFormat = 2131887108;
			
			public const int userGreetings_happyHalloweenFormat = 2131887109;
			
			public const int userGreetings_happyNewYearFormat = 2131887110;
			
			public const int userGreetings_happyValentinesDayFormat = 2131887111;
			
			public const int userGreetings_merryChristmasEveFormat = 2131887112;
			
			public const int userGreetings_merryChristmasFormat = 2131887113;
			
			public const int volume_media_label = 2131887114;
			
			public const int volume_notification_label = 2131887115;
			
			public const int volume_radio_normal = 2131887116;
			
			public const int volume_radio_silent = 2131887117;
			
			public const int volume_radio_vibrate = 2131887118;
			
			public const int volume_ringer_label = 2131887119;
			
			public const int volume_system_label = 2131887120;
			
			public const int volume_voicecall_label = 2131887121;
			
			public const int widgetCreationErrorMessage = 2131887122;
			
			public const int widgetCreationErrorMessage_NotForHomeScreen = 2131887123;
			
			public const int widgets_picker_search_hint = 2131887124;
			
			public const int widgets_picker_title = 2131887125;
			
			public const int wifi_airplanemode = 2131887126;
			
			public const int wifi_connect = 2131887127;
			
			public const int wifi_connected = 2131887128;
			
			public const int wifi_disconnect = 2131887129;
			
			public const int wifi_noInternet = 2131887130;
			
			public const int wifi_noSignal = 2131887131;
			
			public const int wifi_open = 2131887132;
			
			public const int wifi_secure = 2131887133;
			
			public const int wifi_secured = 2131887134;
			
			public const int wifi_unsecure = 2131887135;
			
			public const int wifi_wifi = 2131887136;
			
			public const int windowsView_collapse = 2131887137;
			
			public const int windowsView_expand = 2131887138;
			
			public const int windowsView_menu_align_or_resize = 2131887139;
			
			public const int windowsView_menu_options = 2131887140;
			
			public const int windowsView_shrink = 2131887141;
			
			public const int windowsView_tooltip_alignOptions = 2131887142;
			
			public const int windowsView_tooltip_close = 2131887143;
			
			public const int windowsView_tooltip_minimize = 2131887144;
			
			public const int windowsView_tooltip_resize = 2131887145;
			
			public const int yes = 2131887146;
		}
	}
}
#pragma warning restore 1591
