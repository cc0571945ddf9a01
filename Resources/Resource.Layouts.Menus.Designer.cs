namespace Com.TalmeRex.Launcher.WinX
{
    public partial class Resource
    {
        public partial class Id
        {
            static Id()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id()
            {
            }
        }

        public partial class Integer
        {
            public const int abc_config_activityDefaultDur = 2131427328;
            public const int abc_config_activityShortDur = 2131427329;
            public const int app_bar_elevation_anim_duration = 2131427330;
            public const int bottom_sheet_slide_duration = 2131427331;
            public const int cancel_button_image_alpha = 2131427332;
            public const int config_tooltipAnimTime = 2131427333;
            public const int design_snackbar_text_max_lines = 2131427334;
            public const int design_tab_indicator_anim_duration_ms = 2131427335;
            public const int deviceSize = 2131427336;
            public const int hide_password_duration = 2131427337;
            public const int isRtl = 2131427338;
            public const int m3_badge_max_number = 2131427339;
            public const int m3_btn_anim_delay_ms = 2131427340;
            public const int m3_btn_anim_duration_ms = 2131427341;
            public const int m3_card_anim_delay_ms = 2131427342;
            public const int m3_card_anim_duration_ms = 2131427343;
            public const int m3_chip_anim_duration = 2131427344;
            public const int m3_sys_motion_duration_extra_long1 = 2131427345;
            public const int m3_sys_motion_duration_extra_long2 = 2131427346;
            public const int m3_sys_motion_duration_extra_long3 = 2131427347;
            public const int m3_sys_motion_duration_extra_long4 = 2131427348;
            public const int m3_sys_motion_duration_long1 = 2131427349;
            public const int m3_sys_motion_duration_long2 = 2131427350;
            public const int m3_sys_motion_duration_long3 = 2131427351;
            public const int m3_sys_motion_duration_long4 = 2131427352;
            public const int m3_sys_motion_duration_medium1 = 2131427353;
            public const int m3_sys_motion_duration_medium2 = 2131427354;
            public const int m3_sys_motion_duration_medium3 = 2131427355;
            public const int m3_sys_motion_duration_medium4 = 2131427356;
            public const int m3_sys_motion_duration_short1 = 2131427357;
            public const int m3_sys_motion_duration_short2 = 2131427358;
            public const int m3_sys_motion_duration_short3 = 2131427359;
            public const int m3_sys_motion_duration_short4 = 2131427360;
            public const int m3_sys_motion_path = 2131427361;
            public const int m3_sys_shape_corner_extra_large_corner_family = 2131427362;
            public const int m3_sys_shape_corner_extra_small_corner_family = 2131427363;
            public const int m3_sys_shape_corner_full_corner_family = 2131427364;
            public const int m3_sys_shape_corner_large_corner_family = 2131427365;
            public const int m3_sys_shape_corner_medium_corner_family = 2131427366;
            public const int m3_sys_shape_corner_small_corner_family = 2131427367;
            public const int material_motion_duration_long_1 = 2131427368;
            public const int material_motion_duration_long_2 = 2131427369;
            public const int material_motion_duration_medium_1 = 2131427370;
            public const int material_motion_duration_medium_2 = 2131427371;
            public const int material_motion_duration_short_1 = 2131427372;
            public const int material_motion_duration_short_2 = 2131427373;
            public const int material_motion_path = 2131427374;
            public const int mtrl_badge_max_character_count = 2131427375;
            public const int mtrl_btn_anim_delay_ms = 2131427376;
            public const int mtrl_btn_anim_duration_ms = 2131427377;
            public const int mtrl_calendar_header_orientation = 2131427378;
            public const int mtrl_calendar_selection_text_lines = 2131427379;
            public const int mtrl_calendar_year_selector_span = 2131427380;
            public const int mtrl_card_anim_delay_ms = 2131427381;
            public const int mtrl_card_anim_duration_ms = 2131427382;
            public const int mtrl_chip_anim_duration = 2131427383;
            public const int mtrl_switch_thumb_motion_duration = 2131427384;
            public const int mtrl_switch_thumb_post_morphing_duration = 2131427385;
            public const int mtrl_switch_thumb_pressed_duration = 2131427387;
            public const int mtrl_switch_thumb_pre_morphing_duration = 2131427386;
            public const int mtrl_switch_thumb_viewport_center_coordinate = 2131427388;
            public const int mtrl_switch_thumb_viewport_size = 2131427389;
            public const int mtrl_switch_track_viewport_height = 2131427390;
            public const int mtrl_switch_track_viewport_width = 2131427391;
            public const int mtrl_tab_indicator_anim_duration_ms = 2131427392;
            public const int mtrl_view_gone = 2131427393;
            public const int mtrl_view_invisible = 2131427394;
            public const int mtrl_view_visible = 2131427395;
            public const int personalize_gridMaxCells = 2131427396;
            public const int personalize_gridMinCells = 2131427397;
            public const int personalize_maxTaskbarTransparencyPercentage = 2131427398;
            public const int personalize_maxTransparencyPercentage = 2131427399;
            public const int personalize_pinnedAppsColumnsCountDefault = 2131427400;
            public const int personalize_pinnedAppsColumnsCountMax = 2131427401;
            public const int personalize_pinnedAppsColumnsCountMin = 2131427402;
            public const int show_password_duration = 2131427403;
            public const int status_bar_notification_info_maxnum = 2131427404;

            static Integer()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Integer()
            {
            }
        }

        public partial class Interpolator
        {
            public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131492864;
            public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131492865;
            public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131492866;
            public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131492867;
            public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131492868;
            public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131492869;
            public const int fast_out_slow_in = 2131492870;
            public const int m3_sys_motion_easing_emphasized = 2131492871;
            public const int m3_sys_motion_easing_emphasized_accelerate = 2131492872;
            public const int m3_sys_motion_easing_emphasized_decelerate = 2131492873;
            public const int m3_sys_motion_easing_linear = 2131492874;
            public const int m3_sys_motion_easing_standard = 2131492875;
            public const int m3_sys_motion_easing_standard_accelerate = 2131492876;
            public const int m3_sys_motion_easing_standard_decelerate = 2131492877;
            public const int mtrl_fast_out_linear_in = 2131492878;
            public const int mtrl_fast_out_slow_in = 2131492879;
            public const int mtrl_linear = 2131492880;
            public const int mtrl_linear_out_slow_in = 2131492881;

            static Interpolator()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Interpolator()
            {
            }
        }

        public partial class Layout
        {
            public const int abc_action_bar_title_item = 2131558400;
            public const int abc_action_bar_up_container = 2131558401;
            public const int abc_action_menu_item_layout = 2131558402;
            public const int abc_action_menu_layout = 2131558403;
            public const int abc_action_mode_bar = 2131558404;
            public const int abc_action_mode_close_item_material = 2131558405;
            public const int abc_activity_chooser_view = 2131558406;
            public const int abc_activity_chooser_view_list_item = 2131558407;
            public const int abc_alert_dialog_button_bar_material = 2131558408;
            public const int abc_alert_dialog_material = 2131558409;
            public const int abc_alert_dialog_title_material = 2131558410;
            public const int abc_cascading_menu_item_layout = 2131558411;
            public const int abc_dialog_title_material = 2131558412;
            public const int abc_expanded_menu_layout = 2131558413;
            public const int abc_list_menu_item_checkbox = 2131558414;
            public const int abc_list_menu_item_icon = 2131558415;
            public const int abc_list_menu_item_layout = 2131558416;
            public const int abc_list_menu_item_radio = 2131558417;
            public const int abc_popup_menu_header_item_layout = 2131558418;
            public const int abc_popup_menu_item_layout = 2131558419;
            public const int abc_screen_content_include = 2131558420;
            public const int abc_screen_simple = 2131558421;
            public const int abc_screen_simple_overlay_action_mode = 2131558422;
            public const int abc_screen_toolbar = 2131558423;
            public const int abc_search_dropdown_item_icons_2line = 2131558424;
            public const int abc_search_view = 2131558425;
            public const int abc_select_dialog_material = 2131558426;
            public const int abc_tooltip = 2131558427;
            public const int AboutPageView = 2131558428;
            public const int AppControl = 2131558429;
            public const int AppsListHeader = 2131558430;
            public const int BatteryView = 2131558431;
            public const int BreadCrumbControl = 2131558432;
            public const int BreadCrumbSegment = 2131558433;
            public const int browser_actions_context_menu_page = 2131558434;
            public const int browser_actions_context_menu_row = 2131558435;
            public const int CellInfoView = 2131558436;
            public const int CollapsedTrayView = 2131558437;
            public const int ColorPickerControl = 2131558438;
            public const int ColorPickerDialog = 2131558439;
            public const int ColorSettingControl = 2131558440;
            public const int CompoundButtonControl = 2131558441;
            public const int CompoundButtonControl11 = 2131558442;
            public const int ConfirmationDialog = 2131558443;
            public const int ContactsView = 2131558444;
            public const int CustomSpinnerItem = 2131558446;
            public const int custom_dialog = 2131558445;
            public const int design_bottom_navigation_item = 2131558447;
            public const int design_bottom_sheet_dialog = 2131558448;
            public const int design_layout_snackbar = 2131558449;
            public const int design_layout_snackbar_include = 2131558450;
            public const int design_layout_tab_icon = 2131558451;
            public const int design_layout_tab_text = 2131558452;
            public const int design_menu_item_action_area = 2131558453;
            public const int design_navigation_item = 2131558454;
            public const int design_navigation_item_header = 2131558455;
            public const int design_navigation_item_separator = 2131558456;
            public const int design_navigation_item_subheader = 2131558457;
            public const int design_navigation_menu = 2131558458;
            public const int design_navigation_menu_item = 2131558459;
            public const int design_text_input_end_icon = 2131558460;
            public const int design_text_input_start_icon = 2131558461;
            public const int DesktopPage = 2131558462;
            public const int DesktopView = 2131558463;
            public const int ExpandableControl = 2131558464;
            public const int FileControlView = 2131558465;
            public const int FingerprintScanDialog = 2131558466;
            public const int FolderView = 2131558467;
            public const int FolderViewListHeader = 2131558468;
            public const int FullScreenVideoView = 2131558469;
            public const int HelpPageView = 2131558470;
            public const int IconChangeControl = 2131558471;
            public const int IconChangeDialog = 2131558472;
            public const int IconChangeSettingControl = 2131558473;
            public const int IconizedButton = 2131558474;
            public const int IconizedSwitch = 2131558475;
            public const int ime_base_split_test_activity = 2131558476;
            public const int ime_secondary_split_test_activity = 2131558477;
            public const int KeyboardSettingControl = 2131558478;
            public const int LanguagesView = 2131558479;
            public const int LiveWallPaperPreferences = 2131558480;
            public const int LocationView = 2131558481;
            public const int m3_alert_dialog = 2131558482;
            public const int m3_alert_dialog_actions = 2131558483;
            public const int m3_alert_dialog_title = 2131558484;
            public const int m3_auto_complete_simple_item = 2131558485;
            public const int m3_side_sheet_dialog = 2131558486;
            public const int Main = 2131558487;
            public const int material_chip_input_combo = 2131558488;
            public const int material_clockface_textview = 2131558493;
            public const int material_clockface_view = 2131558494;
            public const int material_clock_display = 2131558489;
            public const int material_clock_display_divider = 2131558490;
            public const int material_clock_period_toggle = 2131558491;
            public const int material_clock_period_toggle_land = 2131558492;
            public const int material_radial_view_group = 2131558495;
            public const int material_textinput_timepicker = 2131558496;
            public const int material_timepicker = 2131558499;
            public const int material_timepicker_dialog = 2131558500;
            public const int material_timepicker_textinput_display = 2131558501;
            public const int material_time_chip = 2131558497;
            public const int material_time_input = 2131558498;
            public const int MediaPlaybackControl = 2131558502;
            public const int MediaViewAudioPage = 2131558503;
            public const int MediaViewer = 2131558504;
            public const int MediaViewImagePage = 2131558505;
            public const int MediaViewNotepadPage = 2131558506;
            public const int MediaViewNotSupportedPage = 2131558507;
            public const int MediaViewVideoPage = 2131558508;
            public const int MemoryControl = 2131558509;
            public const int MemoryView = 2131558510;
            public const int mtrl_alert_dialog = 2131558511;
            public const int mtrl_alert_dialog_actions = 2131558512;
            public const int mtrl_alert_dialog_title = 2131558513;
            public const int mtrl_alert_select_dialog_item = 2131558514;
            public const int mtrl_alert_select_dialog_multichoice = 2131558515;
            public const int mtrl_alert_select_dialog_singlechoice = 2131558516;
            public const int mtrl_auto_complete_simple_item = 2131558517;
            public const int mtrl_calendar_day = 2131558518;
            public const int mtrl_calendar_days_of_week = 2131558520;
            public const int mtrl_calendar_day_of_week = 2131558519;
            public const int mtrl_calendar_horizontal = 2131558521;
            public const int mtrl_calendar_month = 2131558522;
            public const int mtrl_calendar_months = 2131558525;
            public const int mtrl_calendar_month_labeled = 2131558523;
            public const int mtrl_calendar_month_navigation = 2131558524;
            public const int mtrl_calendar_vertical = 2131558526;
            public const int mtrl_calendar_year = 2131558527;
            public const int mtrl_layout_snackbar = 2131558528;
            public const int mtrl_layout_snackbar_include = 2131558529;
            public const int mtrl_navigation_rail_item = 2131558530;
            public const int mtrl_picker_actions = 2131558531;
            public const int mtrl_picker_dialog = 2131558532;
            public const int mtrl_picker_fullscreen = 2131558533;
            public const int mtrl_picker_header_dialog = 2131558534;
            public const int mtrl_picker_header_fullscreen = 2131558535;
            public const int mtrl_picker_header_selection_text = 2131558536;
            public const int mtrl_picker_header_title_text = 2131558537;
            public const int mtrl_picker_header_toggle = 2131558538;
            public const int mtrl_picker_text_input_date = 2131558539;
            public const int mtrl_picker_text_input_date_range = 2131558540;
            public const int mtrl_search_bar = 2131558541;
            public const int mtrl_search_view = 2131558542;
            public const int NotificationItemControl = 2131558549;
            public const int NotificationItemRowControl = 2131558550;
            public const int notification_action = 2131558543;
            public const int notification_action_tombstone = 2131558544;
            public const int notification_template_custom_big = 2131558545;
            public const int notification_template_icon_group = 2131558546;
            public const int notification_template_part_chronometer = 2131558547;
            public const int notification_template_part_time = 2131558548;
            public const int PaymentControl = 2131558551;
            public const int PaymentDialog = 2131558552;
            public const int PersonalizeAppsSettings = 2131558553;
            public const int PersonalizeBackgroundSettings = 2131558554;
            public const int PersonalizeDesktopSettings = 2131558555;
            public const int PersonalizeFileExplorerSettings = 2131558556;
            public const int PersonalizeFoldDeviceSettings = 2131558557;
            public const int PersonalizeGesturesSettings = 2131558558;
            public const int PersonalizeIconsSettings = 2131558559;
            public const int PersonalizeKeyboardSettings = 2131558560;
            public const int PersonalizeLauncherSettings = 2131558561;
            public const int PersonalizeNotificationsSettings = 2131558562;
            public const int PersonalizePremiumSettings = 2131558563;
            public const int PersonalizeSearchSettings = 2131558564;
            public const int PersonalizeStartPanelSettings = 2131558565;
            public const int PersonalizeTaskbarSettings = 2131558566;
            public const int PersonalizeThemeSettings = 2131558567;
            public const int PersonalizeTimeSettings = 2131558568;
            public const int PersonalizeUltimateSettings = 2131558569;
            public const int PersonalizeView = 2131558570;
            public const int PersonalizeWindowsSettings = 2131558571;
            public const int PopupMenu = 2131558572;
            public const int PopupMenuItemControl = 2131558573;
            public const int PopupMenuItemControlDynamic = 2131558574;
            public const int ProgressDialog = 2131558575;
            public const int QuickActionView = 2131558576;
            public const int RegisteredCalendarItem = 2131558577;
            public const int ResizeControl = 2131558578;
            public const int RibbonButtonControl = 2131558579;
            public const int RibbonHorizontalButtonControl = 2131558580;
            public const int RoundedIcon = 2131558581;
            public const int SearchDialog = 2131558582;
            public const int SearchView = 2131558583;
            public const int select_dialog_item_material = 2131558584;
            public const int select_dialog_multichoice_material = 2131558585;
            public const int select_dialog_singlechoice_material = 2131558586;
            public const int spinnerText = 2131558587;
            public const int StartViewResizeControl = 2131558588;
            public const int support_simple_spinner_dropdown_item = 2131558589;
            public const int ThumbnailControl = 2131558590;
            public const int TimeView = 2131558591;
            public const int TransparentDialogFragment = 2131558592;
            public const int VolumeControl = 2131558593;
            public const int VolumeView = 2131558594;
            public const int WidgetPreview = 2131558595;
            public const int WidgetsPickerView = 2131558596;
            public const int WifiNetworkControl = 2131558597;
            public const int WifiView = 2131558598;
            public const int WindowPegControl = 2131558599;
            public const int WindowsStartViewWin10 = 2131558600;
            public const int WindowsStartViewWin11 = 2131558601;
            public const int WindowsTaskBarHorizontal = 2131558602;
            public const int WindowsTaskBarVertical = 2131558603;
            public const int WindowsView = 2131558604;

            static Layout()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout()
            {
            }
        }

        public partial class Menu
        {
            public const int appList_menu = 2131689472;
            public const int contactView_menu = 2131689473;
            public const int createButton_menu = 2131689474;
            public const int customAppIcons_menu = 2131689475;
            public const int desktopApp_menu = 2131689476;
            public const int desktopView_menu = 2131689477;
            public const int fileExplorerApp_menu = 2131689478;
            public const int folderAppsViewStyle_menu = 2131689480;
            public const int folderApp_menu = 2131689479;
            public const int hiddenApp_menu = 2131689481;
            public const int home = 2131689482;
            public const int iconPack_menu = 2131689483;
            public const int pinnedApp_menu = 2131689484;
            public const int powerButton_menu = 2131689485;
            public const int tile_menu = 2131689486;
            public const int window_menu = 2131689487;

            static Menu()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Menu()
            {
            }
        }

        public partial class Mipmap
        {
            public const int ic_launcher = 2131755008;
            public const int ic_launcher_foreground = 2131755009;
            public const int ic_launcher_round = 2131755010;

            static Mipmap()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Mipmap()
            {
            }
        }

        public partial class Plurals
        {
            public const int mtrl_badge_content_description = 2131820544;

            static Plurals()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Plurals()
            {
            }
        }
    }
}
