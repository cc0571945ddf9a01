namespace Com.TalmeRex.Launcher.WinX {
    
    
    /// <summary>
    ///  Resource definitions
    /// </summary>
    public partial class Resource {
        public partial class Dimension {
            public const int abc_action_bar_content_inset_material = 2131165185;

            public const int abc_action_bar_content_inset_with_nav = 2131165186;

            public const int abc_action_bar_default_height_material = 2131165187;

            public const int abc_action_bar_default_padding_end_material = 2131165188;

            public const int abc_action_bar_default_padding_start_material = 2131165189;

            public const int abc_action_bar_elevation_material = 2131165190;

            public const int abc_action_bar_icon_vertical_padding_material = 2131165191;

            public const int abc_action_bar_overflow_padding_end_material = 2131165192;

            public const int abc_action_bar_overflow_padding_start_material = 2131165193;

            public const int abc_action_bar_stacked_max_height = 2131165194;

            public const int abc_action_bar_stacked_tab_max_width = 2131165195;

            public const int abc_action_bar_subtitle_bottom_margin_material = 2131165196;

            public const int abc_action_bar_subtitle_top_margin_material = 2131165197;

            public const int abc_action_button_min_height_material = 2131165198;

            public const int abc_action_button_min_width_material = 2131165199;

            public const int abc_action_button_min_width_overflow_material = 2131165200;

            public const int abc_alert_dialog_button_bar_height = 2131165201;

            public const int abc_alert_dialog_button_dimen = 2131165202;

            public const int abc_button_inset_horizontal_material = 2131165203;

            public const int abc_button_inset_vertical_material = 2131165204;

            public const int abc_button_padding_horizontal_material = 2131165205;

            public const int abc_button_padding_vertical_material = 2131165206;

            public const int abc_cascading_menus_min_smallest_width = 2131165207;

            public const int abc_config_prefDialogWidth = 2131165208;

            public const int abc_control_corner_material = 2131165209;

            public const int abc_control_inset_material = 2131165210;

            public const int abc_control_padding_material = 2131165211;

            public const int abc_dialog_corner_radius_material = 2131165212;

            public const int abc_dialog_fixed_height_major = 2131165213;

            public const int abc_dialog_fixed_height_minor = 2131165214;

            public const int abc_dialog_fixed_width_major = 2131165215;

            public const int abc_dialog_fixed_width_minor = 2131165216;

            public const int abc_dialog_list_padding_bottom_no_buttons = 2131165217;

            public const int abc_dialog_list_padding_top_no_title = 2131165218;

            public const int abc_dialog_min_width_major = 2131165219;

            public const int abc_dialog_min_width_minor = 2131165220;

            public const int abc_dialog_padding_material = 2131165221;

            public const int abc_dialog_padding_top_material = 2131165222;

            public const int abc_dialog_title_divider_material = 2131165223;

            public const int abc_disabled_alpha_material_dark = 2131165224;

            public const int abc_disabled_alpha_material_light = 2131165225;

            public const int abc_dropdownitem_icon_width = 2131165226;

            public const int abc_dropdownitem_text_padding_left = 2131165227;

            public const int abc_dropdownitem_text_padding_right = 2131165228;

            public const int abc_edit_text_inset_bottom_material = 2131165229;

            public const int abc_edit_text_inset_horizontal_material = 2131165230;

            public const int abc_edit_text_inset_top_material = 2131165231;

            public const int abc_floating_window_z = 2131165232;

            public const int abc_list_item_height_large_material = 2131165233;

            public const int abc_list_item_height_material = 2131165234;

            public const int abc_list_item_height_small_material = 2131165235;

            public const int abc_list_item_padding_horizontal_material = 2131165236;

            public const int abc_panel_menu_list_width = 2131165237;

            public const int abc_progress_bar_height_material = 2131165238;

            public const int abc_search_view_preferred_height = 2131165239;

            public const int abc_search_view_preferred_width = 2131165240;

            public const int abc_seekbar_track_background_height_material = 2131165241;

            public const int abc_seekbar_track_progress_height_material = 2131165242;

            public const int abc_select_dialog_padding_start_material = 2131165243;

            public const int abc_star_big = 2131165244;

            public const int abc_star_medium = 2131165245;

            public const int abc_star_small = 2131165246;

            public const int abc_switch_padding = 2131165247;

            public const int abc_text_size_body_1_material = 2131165248;

            public const int abc_text_size_body_2_material = 2131165249;

            public const int abc_text_size_button_material = 2131165250;

            public const int abc_text_size_caption_material = 2131165251;

            public const int abc_text_size_display_1_material = 2131165252;

            public const int abc_text_size_display_2_material = 2131165253;

            public const int abc_text_size_display_3_material = 2131165254;

            public const int abc_text_size_display_4_material = 2131165255;

            public const int abc_text_size_headline_material = 2131165256;

            public const int abc_text_size_large_material = 2131165257;

            public const int abc_text_size_medium_material = 2131165258;

            public const int abc_text_size_menu_header_material = 2131165259;

            public const int abc_text_size_menu_material = 2131165260;

            public const int abc_text_size_small_material = 2131165261;

            public const int abc_text_size_subhead_material = 2131165262;

            public const int abc_text_size_subtitle_material_toolbar = 2131165263;

            public const int abc_text_size_title_material = 2131165264;

            public const int abc_text_size_title_material_toolbar = 2131165265;

            public const int active_dot_size = 2131165266;

            public const int activity_horizontal_margin = 2131165267;

            public const int activity_vertical_margin = 2131165268;

            public const int appcompat_dialog_background_inset = 2131165278;

            public const int appControl_appBadgeHeight = 2131165269;

            public const int appControl_appBadgeWidth = 2131165270;

            public const int appControl_appSize = 2131165271;

            public const int appControl_defaultLabelSize = 2131165272;

            public const int appControl_defaultSize = 2131165273;

            public const int appControl_maxAppLabelSize = 2131165274;

            public const int appControl_maxSize = 2131165275;

            public const int appControl_minAppLabelSize = 2131165276;

            public const int appControl_minSize = 2131165277;

            public const int AppViewLabelTopPadding = 2131165184;

            public const int browser_actions_context_menu_max_width = 2131165279;

            public const int browser_actions_context_menu_min_padding = 2131165280;

            public const int button_size = 2131165281;

            public const int calendar_dateLabelSize = 2131165282;

            public const int cardview_compat_inset_shadow = 2131165283;

            public const int cardview_default_elevation = 2131165284;

            public const int cardview_default_radius = 2131165285;

            public const int clock_face_margin_start = 2131165286;

            public const int compat_button_inset_horizontal_material = 2131165287;

            public const int compat_button_inset_vertical_material = 2131165288;

            public const int compat_button_padding_horizontal_material = 2131165289;

            public const int compat_button_padding_vertical_material = 2131165290;

            public const int compat_control_corner_material = 2131165291;

            public const int compat_notification_large_icon_max_height = 2131165292;

            public const int compat_notification_large_icon_max_width = 2131165293;

            public const int compoundButton11_height = 2131165294;

            public const int compoundButton_height = 2131165295;

            public const int compoundButton_width = 2131165296;

            public const int contactsView_defaultHeight = 2131165297;

            public const int contactsView_defaultWidth = 2131165298;

            public const int contactsView_minSize = 2131165299;

            public const int control_extraLargeTextSize = 2131165300;

            public const int control_extraWideMargin = 2131165301;

            public const int control_largeTextSize = 2131165302;

            public const int control_margin = 2131165303;

            public const int control_mediumMargin = 2131165304;

            public const int control_mediumTextSize = 2131165305;

            public const int control_smallTextSize = 2131165306;

            public const int control_textSize = 2131165307;

            public const int control_tinyMargin = 2131165308;

            public const int control_tinyTextSize = 2131165309;

            public const int control_wideMargin = 2131165310;

            public const int control_xxWideMargin = 2131165311;

            public const int date_text_size = 2131165312;

            public const int date_text_tab_size = 2131165313;

            public const int defaultDesktopPadding = 2131165315;

            public const int def_drawer_elevation = 2131165314;

            public const int design_appbar_elevation = 2131165316;

            public const int design_bottom_navigation_active_item_max_width = 2131165317;

            public const int design_bottom_navigation_active_item_min_width = 2131165318;

            public const int design_bottom_navigation_active_text_size = 2131165319;

            public const int design_bottom_navigation_elevation = 2131165320;

            public const int design_bottom_navigation_height = 2131165321;

            public const int design_bottom_navigation_icon_size = 2131165322;

            public const int design_bottom_navigation_item_max_width = 2131165323;

            public const int design_bottom_navigation_item_min_width = 2131165324;

            public const int design_bottom_navigation_label_padding = 2131165325;

            public const int design_bottom_navigation_margin = 2131165326;

            public const int design_bottom_navigation_shadow_height = 2131165327;

            public const int design_bottom_navigation_text_size = 2131165328;

            public const int design_bottom_sheet_elevation = 2131165329;

            public const int design_bottom_sheet_modal_elevation = 2131165330;

            public const int design_bottom_sheet_peek_height_min = 2131165331;

            public const int design_fab_border_width = 2131165332;

            public const int design_fab_elevation = 2131165333;

            public const int design_fab_image_size = 2131165334;

            public const int design_fab_size_mini = 2131165335;

            public const int design_fab_size_normal = 2131165336;

            public const int design_fab_translation_z_hovered_focused = 2131165337;

            public const int design_fab_translation_z_pressed = 2131165338;

            public const int design_navigation_elevation = 2131165339;

            public const int design_navigation_icon_padding = 2131165340;

            public const int design_navigation_icon_size = 2131165341;

            public const int design_navigation_item_horizontal_padding = 2131165342;

            public const int design_navigation_item_icon_padding = 2131165343;

            public const int design_navigation_item_vertical_padding = 2131165344;

            public const int design_navigation_max_width = 2131165345;

            public const int design_navigation_padding_bottom = 2131165346;

            public const int design_navigation_separator_vertical_padding = 2131165347;

            public const int design_snackbar_action_inline_max_width = 2131165348;

            public const int design_snackbar_action_text_color_alpha = 2131165349;

            public const int design_snackbar_background_corner_radius = 2131165350;

            public const int design_snackbar_elevation = 2131165351;

            public const int design_snackbar_extra_spacing_horizontal = 2131165352;

            public const int design_snackbar_max_width = 2131165353;

            public const int design_snackbar_min_width = 2131165354;

            public const int design_snackbar_padding_horizontal = 2131165355;

            public const int design_snackbar_padding_vertical = 2131165356;

            public const int design_snackbar_padding_vertical_2lines = 2131165357;

            public const int design_snackbar_text_size = 2131165358;

            public const int design_tab_max_width = 2131165359;

            public const int design_tab_scrollable_min_width = 2131165360;

            public const int design_tab_text_size = 2131165361;

            public const int design_tab_text_size_2line = 2131165362;

            public const int design_textinput_caption_translate_y = 2131165363;

            public const int disabled_alpha_material_dark = 2131165364;

            public const int disabled_alpha_material_light = 2131165365;

            public const int distanceThresholdForAppMotion = 2131165366;

            public const int divider_thickness = 2131165367;

            public const int fastscroll_default_thickness = 2131165368;

            public const int fastscroll_margin = 2131165369;

            public const int fastscroll_minimum_range = 2131165370;

            public const int highlight_alpha_material_colored = 2131165371;

            public const int highlight_alpha_material_dark = 2131165372;

            public const int highlight_alpha_material_light = 2131165373;

            public const int hint_alpha_material_dark = 2131165374;

            public const int hint_alpha_material_light = 2131165375;

            public const int hint_pressed_alpha_material_dark = 2131165376;

            public const int hint_pressed_alpha_material_light = 2131165377;

            public const int inactive_dot_size = 2131165378;

            public const int index_letter_height = 2131165379;

            public const int item_touch_helper_max_drag_scroll_per_frame = 2131165380;

            public const int item_touch_helper_swipe_escape_max_velocity = 2131165381;

            public const int item_touch_helper_swipe_escape_velocity = 2131165382;

            public const int languagesView_height = 2131165383;

            public const int locationPageView_width = 2131165384;

            public const int m3_alert_dialog_action_bottom_padding = 2131165385;

            public const int m3_alert_dialog_action_top_padding = 2131165386;

            public const int m3_alert_dialog_corner_size = 2131165387;

            public const int m3_alert_dialog_elevation = 2131165388;

            public const int m3_alert_dialog_icon_margin = 2131165389;

            public const int m3_alert_dialog_icon_size = 2131165390;

            public const int m3_alert_dialog_title_bottom_margin = 2131165391;

            public const int m3_appbar_expanded_title_margin_bottom = 2131165392;

            public const int m3_appbar_expanded_title_margin_horizontal = 2131165393;

            public const int m3_appbar_scrim_height_trigger = 2131165394;

            public const int m3_appbar_scrim_height_trigger_large = 2131165395;

            public const int m3_appbar_scrim_height_trigger_medium = 2131165396;

            public const int m3_appbar_size_compact = 2131165397;

            public const int m3_appbar_size_large = 2131165398;

            public const int m3_appbar_size_medium = 2131165399;

            public const int m3_back_progress_bottom_container_max_scale_x_distance = 2131165400;

            public const int m3_back_progress_bottom_container_max_scale_y_distance = 2131165401;

            public const int m3_back_progress_main_container_max_translation_y = 2131165402;

            public const int m3_back_progress_main_container_min_edge_gap = 2131165403;

            public const int m3_back_progress_side_container_max_scale_x_distance_grow = 2131165404;

            public const int m3_back_progress_side_container_max_scale_x_distance_shrink = 2131165405;

            public const int m3_back_progress_side_container_max_scale_y_distance = 2131165406;

            public const int m3_badge_horizontal_offset = 2131165407;

            public const int m3_badge_offset = 2131165408;

            public const int m3_badge_size = 2131165409;

            public const int m3_badge_vertical_offset = 2131165410;

            public const int m3_badge_with_text_horizontal_offset = 2131165411;

            public const int m3_badge_with_text_offset = 2131165412;

            public const int m3_badge_with_text_size = 2131165413;

            public const int m3_badge_with_text_vertical_offset = 2131165414;

            public const int m3_badge_with_text_vertical_padding = 2131165415;

            public const int m3_bottomappbar_fab_cradle_margin = 2131165425;

            public const int m3_bottomappbar_fab_cradle_rounded_corner_radius = 2131165426;

            public const int m3_bottomappbar_fab_cradle_vertical_offset = 2131165427;

            public const int m3_bottomappbar_fab_end_margin = 2131165428;

            public const int m3_bottomappbar_height = 2131165429;

            public const int m3_bottomappbar_horizontal_padding = 2131165430;

            public const int m3_bottom_nav_item_active_indicator_height = 2131165416;

            public const int m3_bottom_nav_item_active_indicator_margin_horizontal = 2131165417;

            public const int m3_bottom_nav_item_active_indicator_width = 2131165418;

            public const int m3_bottom_nav_item_padding_bottom = 2131165419;

            public const int m3_bottom_nav_item_padding_top = 2131165420;

            public const int m3_bottom_nav_min_height = 2131165421;

            public const int m3_bottom_sheet_drag_handle_bottom_padding = 2131165422;

            public const int m3_bottom_sheet_elevation = 2131165423;

            public const int m3_bottom_sheet_modal_elevation = 2131165424;

            public const int m3_btn_dialog_btn_min_width = 2131165431;

            public const int m3_btn_dialog_btn_spacing = 2131165432;

            public const int m3_btn_disabled_elevation = 2131165433;

            public const int m3_btn_disabled_translation_z = 2131165434;

            public const int m3_btn_elevated_btn_elevation = 2131165435;

            public const int m3_btn_elevation = 2131165436;

            public const int m3_btn_icon_btn_padding_left = 2131165437;

            public const int m3_btn_icon_btn_padding_right = 2131165438;

            public const int m3_btn_icon_only_default_padding = 2131165439;

            public const int m3_btn_icon_only_default_size = 2131165440;

            public const int m3_btn_icon_only_icon_padding = 2131165441;

            public const int m3_btn_icon_only_min_width = 2131165442;

            public const int m3_btn_inset = 2131165443;

            public const int m3_btn_max_width = 2131165444;

            public const int m3_btn_padding_bottom = 2131165445;

            public const int m3_btn_padding_left = 2131165446;

            public const int m3_btn_padding_right = 2131165447;

            public const int m3_btn_padding_top = 2131165448;

            public const int m3_btn_stroke_size = 2131165449;

            public const int m3_btn_text_btn_icon_padding_left = 2131165450;

            public const int m3_btn_text_btn_icon_padding_right = 2131165451;

            public const int m3_btn_text_btn_padding_left = 2131165452;

            public const int m3_btn_text_btn_padding_right = 2131165453;

            public const int m3_btn_translation_z_base = 2131165454;

            public const int m3_btn_translation_z_hovered = 2131165455;

            public const int m3_card_disabled_z = 2131165456;

            public const int m3_card_dragged_z = 2131165457;

            public const int m3_card_elevated_disabled_z = 2131165458;

            public const int m3_card_elevated_dragged_z = 2131165459;

            public const int m3_card_elevated_elevation = 2131165460;

            public const int m3_card_elevated_hovered_z = 2131165461;

            public const int m3_card_elevation = 2131165462;

            public const int m3_card_hovered_z = 2131165463;

            public const int m3_card_stroke_width = 2131165464;

            public const int m3_carousel_debug_keyline_width = 2131165465;

            public const int m3_carousel_extra_small_item_size = 2131165466;

            public const int m3_carousel_gone_size = 2131165467;

            public const int m3_carousel_small_item_default_corner_size = 2131165468;

            public const int m3_carousel_small_item_size_max = 2131165469;

            public const int m3_carousel_small_item_size_min = 2131165470;

            public const int m3_chip_checked_hovered_translation_z = 2131165471;

            public const int m3_chip_corner_size = 2131165472;

            public const int m3_chip_disabled_translation_z = 2131165473;

            public const int m3_chip_dragged_translation_z = 2131165474;

            public const int m3_chip_elevated_elevation = 2131165475;

            public const int m3_chip_hovered_translation_z = 2131165476;

            public const int m3_chip_icon_size = 2131165477;

            public const int m3_comp_assist_chip_container_height = 2131165478;

            public const int m3_comp_assist_chip_elevated_container_elevation = 2131165479;

            public const int m3_comp_assist_chip_flat_container_elevation = 2131165480;

            public const int m3_comp_assist_chip_flat_outline_width = 2131165481;

            public const int m3_comp_assist_chip_with_icon_icon_size = 2131165482;

            public const int m3_comp_badge_large_size = 2131165483;

            public const int m3_comp_badge_size = 2131165484;

            public const int m3_comp_bottom_app_bar_container_elevation = 2131165485;

            public const int m3_comp_bottom_app_bar_container_height = 2131165486;

            public const int m3_comp_checkbox_selected_disabled_container_opacity = 2131165487;

            public const int m3_comp_circular_progress_indicator_active_indicator_width = 2131165488;

            public const int m3_comp_date_picker_modal_date_today_container_outline_width = 2131165489;

            public const int m3_comp_date_picker_modal_header_container_height = 2131165490;

            public const int m3_comp_date_picker_modal_range_selection_header_container_height = 2131165491;

            public const int m3_comp_divider_thickness = 2131165492;

            public const int m3_comp_elevated_button_container_elevation = 2131165493;

            public const int m3_comp_elevated_button_disabled_container_elevation = 2131165494;

            public const int m3_comp_elevated_card_container_elevation = 2131165495;

            public const int m3_comp_elevated_card_icon_size = 2131165496;

            public const int m3_comp_extended_fab_primary_container_elevation = 2131165497;

            public const int m3_comp_extended_fab_primary_container_height = 2131165498;

            public const int m3_comp_extended_fab_primary_focus_container_elevation = 2131165499;

            public const int m3_comp_extended_fab_primary_focus_state_layer_opacity = 2131165500;

            public const int m3_comp_extended_fab_primary_hover_container_elevation = 2131165501;

            public const int m3_comp_extended_fab_primary_hover_state_layer_opacity = 2131165502;

            public const int m3_comp_extended_fab_primary_icon_size = 2131165503;

            public const int m3_comp_extended_fab_primary_pressed_container_elevation = 2131165504;

            public const int m3_comp_extended_fab_primary_pressed_state_layer_opacity = 2131165505;

            public const int m3_comp_fab_primary_container_elevation = 2131165506;

            public const int m3_comp_fab_primary_container_height = 2131165507;

            public const int m3_comp_fab_primary_focus_state_layer_opacity = 2131165508;

            public const int m3_comp_fab_primary_hover_container_elevation = 2131165509;

            public const int m3_comp_fab_primary_hover_state_layer_opacity = 2131165510;

            public const int m3_comp_fab_primary_icon_size = 2131165511;

            public const int m3_comp_fab_primary_large_container_height = 2131165512;

            public const int m3_comp_fab_primary_large_icon_size = 2131165513;

            public const int m3_comp_fab_primary_pressed_container_elevation = 2131165514;

            public const int m3_comp_fab_primary_pressed_state_layer_opacity = 2131165515;

            public const int m3_comp_fab_primary_small_container_height = 2131165516;

            public const int m3_comp_fab_primary_small_icon_size = 2131165517;

            public const int m3_comp_filled_autocomplete_menu_container_elevation = 2131165518;

            public const int m3_comp_filled_button_container_elevation = 2131165519;

            public const int m3_comp_filled_button_with_icon_icon_size = 2131165520;

            public const int m3_comp_filled_card_container_elevation = 2131165521;

            public const int m3_comp_filled_card_dragged_state_layer_opacity = 2131165522;

            public const int m3_comp_filled_card_focus_state_layer_opacity = 2131165523;

            public const int m3_comp_filled_card_hover_state_layer_opacity = 2131165524;

            public const int m3_comp_filled_card_icon_size = 2131165525;

            public const int m3_comp_filled_card_pressed_state_layer_opacity = 2131165526;

            public const int m3_comp_filled_text_field_disabled_active_indicator_opacity = 2131165527;

            public const int m3_comp_filter_chip_container_height = 2131165528;

            public const int m3_comp_filter_chip_elevated_container_elevation = 2131165529;

            public const int m3_comp_filter_chip_flat_container_elevation = 2131165530;

            public const int m3_comp_filter_chip_flat_unselected_outline_width = 2131165531;

            public const int m3_comp_filter_chip_with_icon_icon_size = 2131165532;

            public const int m3_comp_input_chip_container_elevation = 2131165533;

            public const int m3_comp_input_chip_container_height = 2131165534;

            public const int m3_comp_input_chip_unselected_outline_width = 2131165535;

            public const int m3_comp_input_chip_with_avatar_avatar_size = 2131165536;

            public const int m3_comp_input_chip_with_leading_icon_leading_icon_size = 2131165537;

            public const int m3_comp_linear_progress_indicator_active_indicator_height = 2131165538;

            public const int m3_comp_menu_container_elevation = 2131165539;

            public const int m3_comp_navigation_bar_active_indicator_height = 2131165540;

            public const int m3_comp_navigation_bar_active_indicator_width = 2131165541;

            public const int m3_comp_navigation_bar_container_elevation = 2131165542;

            public const int m3_comp_navigation_bar_container_height = 2131165543;

            public const int m3_comp_navigation_bar_focus_state_layer_opacity = 2131165544;

            public const int m3_comp_navigation_bar_hover_state_layer_opacity = 2131165545;

            public const int m3_comp_navigation_bar_icon_size = 2131165546;

            public const int m3_comp_navigation_bar_pressed_state_layer_opacity = 2131165547;

            public const int m3_comp_navigation_drawer_container_width = 2131165548;

            public const int m3_comp_navigation_drawer_focus_state_layer_opacity = 2131165549;

            public const int m3_comp_navigation_drawer_hover_state_layer_opacity = 2131165550;

            public const int m3_comp_navigation_drawer_icon_size = 2131165551;

            public const int m3_comp_navigation_drawer_modal_container_elevation = 2131165552;

            public const int m3_comp_navigation_drawer_pressed_state_layer_opacity = 2131165553;

            public const int m3_comp_navigation_drawer_standard_container_elevation = 2131165554;

            public const int m3_comp_navigation_rail_active_indicator_height = 2131165555;

            public const int m3_comp_navigation_rail_active_indicator_width = 2131165556;

            public const int m3_comp_navigation_rail_container_elevation = 2131165557;

            public const int m3_comp_navigation_rail_container_width = 2131165558;

            public const int m3_comp_navigation_rail_focus_state_layer_opacity = 2131165559;

            public const int m3_comp_navigation_rail_hover_state_layer_opacity = 2131165560;

            public const int m3_comp_navigation_rail_icon_size = 2131165561;

            public const int m3_comp_navigation_rail_pressed_state_layer_opacity = 2131165562;

            public const int m3_comp_outlined_autocomplete_menu_container_elevation = 2131165563;

            public const int m3_comp_outlined_button_disabled_outline_opacity = 2131165564;

            public const int m3_comp_outlined_button_outline_width = 2131165565;

            public const int m3_comp_outlined_card_container_elevation = 2131165566;

            public const int m3_comp_outlined_card_disabled_outline_opacity = 2131165567;

            public const int m3_comp_outlined_card_icon_size = 2131165568;

            public const int m3_comp_outlined_card_outline_width = 2131165569;

            public const int m3_comp_outlined_icon_button_unselected_outline_width = 2131165570;

            public const int m3_comp_outlined_text_field_disabled_input_text_opacity = 2131165571;

            public const int m3_comp_outlined_text_field_disabled_label_text_opacity = 2131165572;

            public const int m3_comp_outlined_text_field_disabled_supporting_text_opacity = 2131165573;

            public const int m3_comp_outlined_text_field_focus_outline_width = 2131165574;

            public const int m3_comp_outlined_text_field_outline_width = 2131165575;

            public const int m3_comp_primary_navigation_tab_active_focus_state_layer_opacity = 2131165576;

            public const int m3_comp_primary_navigation_tab_active_hover_state_layer_opacity = 2131165577;

            public const int m3_comp_primary_navigation_tab_active_indicator_height = 2131165578;

            public const int m3_comp_primary_navigation_tab_active_pressed_state_layer_opacity = 2131165579;

            public const int m3_comp_primary_navigation_tab_inactive_focus_state_layer_opacity = 2131165580;

            public const int m3_comp_primary_navigation_tab_inactive_hover_state_layer_opacity = 2131165581;

            public const int m3_comp_primary_navigation_tab_inactive_pressed_state_layer_opacity = 2131165582;

            public const int m3_comp_primary_navigation_tab_with_icon_icon_size = 2131165583;

            public const int m3_comp_radio_button_disabled_selected_icon_opacity = 2131165584;

            public const int m3_comp_radio_button_disabled_unselected_icon_opacity = 2131165585;

            public const int m3_comp_radio_button_selected_focus_state_layer_opacity = 2131165586;

            public const int m3_comp_radio_button_selected_hover_state_layer_opacity = 2131165587;

            public const int m3_comp_radio_button_selected_pressed_state_layer_opacity = 2131165588;

            public const int m3_comp_radio_button_unselected_focus_state_layer_opacity = 2131165589;

            public const int m3_comp_radio_button_unselected_hover_state_layer_opacity = 2131165590;

            public const int m3_comp_radio_button_unselected_pressed_state_layer_opacity = 2131165591;

            public const int m3_comp_search_bar_avatar_size = 2131165592;

            public const int m3_comp_search_bar_container_elevation = 2131165593;

            public const int m3_comp_search_bar_container_height = 2131165594;

            public const int m3_comp_search_bar_hover_state_layer_opacity = 2131165595;

            public const int m3_comp_search_bar_pressed_state_layer_opacity = 2131165596;

            public const int m3_comp_search_view_container_elevation = 2131165597;

            public const int m3_comp_search_view_docked_header_container_height = 2131165598;

            public const int m3_comp_search_view_full_screen_header_container_height = 2131165599;

            public const int m3_comp_secondary_navigation_tab_active_indicator_height = 2131165600;

            public const int m3_comp_secondary_navigation_tab_focus_state_layer_opacity = 2131165601;

            public const int m3_comp_secondary_navigation_tab_hover_state_layer_opacity = 2131165602;

            public const int m3_comp_secondary_navigation_tab_pressed_state_layer_opacity = 2131165603;

            public const int m3_comp_sheet_bottom_docked_drag_handle_height = 2131165604;

            public const int m3_comp_sheet_bottom_docked_drag_handle_width = 2131165605;

            public const int m3_comp_sheet_bottom_docked_modal_container_elevation = 2131165606;

            public const int m3_comp_sheet_bottom_docked_standard_container_elevation = 2131165607;

            public const int m3_comp_sheet_side_docked_container_width = 2131165608;

            public const int m3_comp_sheet_side_docked_modal_container_elevation = 2131165609;

            public const int m3_comp_sheet_side_docked_standard_container_elevation = 2131165610;

            public const int m3_comp_slider_disabled_active_track_opacity = 2131165611;

            public const int m3_comp_slider_disabled_handle_opacity = 2131165612;

            public const int m3_comp_slider_disabled_inactive_track_opacity = 2131165613;

            public const int m3_comp_slider_inactive_track_height = 2131165614;

            public const int m3_comp_snackbar_container_elevation = 2131165615;

            public const int m3_comp_suggestion_chip_container_height = 2131165616;

            public const int m3_comp_suggestion_chip_elevated_container_elevation = 2131165617;

            public const int m3_comp_suggestion_chip_flat_container_elevation = 2131165618;

            public const int m3_comp_suggestion_chip_flat_outline_width = 2131165619;

            public const int m3_comp_suggestion_chip_with_leading_icon_leading_icon_size = 2131165620;

            public const int m3_comp_switch_disabled_selected_handle_opacity = 2131165621;

            public const int m3_comp_switch_disabled_selected_icon_opacity = 2131165622;

            public const int m3_comp_switch_disabled_track_opacity = 2131165623;

            public const int m3_comp_switch_disabled_unselected_handle_opacity = 2131165624;

            public const int m3_comp_switch_disabled_unselected_icon_opacity = 2131165625;

            public const int m3_comp_switch_selected_focus_state_layer_opacity = 2131165626;

            public const int m3_comp_switch_selected_hover_state_layer_opacity = 2131165627;

            public const int m3_comp_switch_selected_pressed_state_layer_opacity = 2131165628;

            public const int m3_comp_switch_track_height = 2131165629;

            public const int m3_comp_switch_track_width = 2131165630;

            public const int m3_comp_switch_unselected_focus_state_layer_opacity = 2131165631;

            public const int m3_comp_switch_unselected_hover_state_layer_opacity = 2131165632;

            public const int m3_comp_switch_unselected_pressed_state_layer_opacity = 2131165633;

            public const int m3_comp_text_button_focus_state_layer_opacity = 2131165634;

            public const int m3_comp_text_button_hover_state_layer_opacity = 2131165635;

            public const int m3_comp_text_button_pressed_state_layer_opacity = 2131165636;

            public const int m3_comp_time_input_time_input_field_focus_outline_width = 2131165637;

            public const int m3_comp_time_picker_container_elevation = 2131165638;

            public const int m3_comp_time_picker_period_selector_focus_state_layer_opacity = 2131165639;

            public const int m3_comp_time_picker_period_selector_hover_state_layer_opacity = 2131165640;

            public const int m3_comp_time_picker_period_selector_outline_width = 2131165641;

            public const int m3_comp_time_picker_period_selector_pressed_state_layer_opacity = 2131165642;

            public const int m3_comp_time_picker_time_selector_focus_state_layer_opacity = 2131165643;

            public const int m3_comp_time_picker_time_selector_hover_state_layer_opacity = 2131165644;

            public const int m3_comp_time_picker_time_selector_pressed_state_layer_opacity = 2131165645;

            public const int m3_comp_top_app_bar_large_container_height = 2131165646;

            public const int m3_comp_top_app_bar_medium_container_height = 2131165647;

            public const int m3_comp_top_app_bar_small_container_elevation = 2131165648;

            public const int m3_comp_top_app_bar_small_container_height = 2131165649;

            public const int m3_comp_top_app_bar_small_on_scroll_container_elevation = 2131165650;

            public const int m3_datepicker_elevation = 2131165651;

            public const int m3_divider_heavy_thickness = 2131165652;

            public const int m3_extended_fab_bottom_padding = 2131165653;

            public const int m3_extended_fab_end_padding = 2131165654;

            public const int m3_extended_fab_icon_padding = 2131165655;

            public const int m3_extended_fab_min_height = 2131165656;

            public const int m3_extended_fab_start_padding = 2131165657;

            public const int m3_extended_fab_top_padding = 2131165658;

            public const int m3_fab_border_width = 2131165659;

            public const int m3_fab_corner_size = 2131165660;

            public const int m3_fab_translation_z_hovered_focused = 2131165661;

            public const int m3_fab_translation_z_pressed = 2131165662;

            public const int m3_large_fab_max_image_size = 2131165663;

            public const int m3_large_fab_size = 2131165664;

            public const int m3_large_text_vertical_offset_adjustment = 2131165665;

            public const int m3_menu_elevation = 2131165666;

            public const int m3_navigation_drawer_layout_corner_size = 2131165667;

            public const int m3_navigation_item_active_indicator_label_padding = 2131165668;

            public const int m3_navigation_item_horizontal_padding = 2131165669;

            public const int m3_navigation_item_icon_padding = 2131165670;

            public const int m3_navigation_item_shape_inset_bottom = 2131165671;

            public const int m3_navigation_item_shape_inset_end = 2131165672;

            public const int m3_navigation_item_shape_inset_start = 2131165673;

            public const int m3_navigation_item_shape_inset_top = 2131165674;

            public const int m3_navigation_item_vertical_padding = 2131165675;

            public const int m3_navigation_menu_divider_horizontal_padding = 2131165676;

            public const int m3_navigation_menu_headline_horizontal_padding = 2131165677;

            public const int m3_navigation_rail_default_width = 2131165678;

            public const int m3_navigation_rail_elevation = 2131165679;

            public const int m3_navigation_rail_icon_size = 2131165680;

            public const int m3_navigation_rail_item_active_indicator_height = 2131165681;

            public const int m3_navigation_rail_item_active_indicator_margin_horizontal = 2131165682;

            public const int m3_navigation_rail_item_active_indicator_width = 2131165683;

            public const int m3_navigation_rail_item_min_height = 2131165684;

            public const int m3_navigation_rail_item_padding_bottom = 2131165685;

            public const int m3_navigation_rail_item_padding_bottom_with_large_font = 2131165686;

            public const int m3_navigation_rail_item_padding_top = 2131165687;

            public const int m3_navigation_rail_item_padding_top_with_large_font = 2131165688;

            public const int m3_ripple_default_alpha = 2131165689;

            public const int m3_ripple_focused_alpha = 2131165690;

            public const int m3_ripple_hovered_alpha = 2131165691;

            public const int m3_ripple_pressed_alpha = 2131165692;

            public const int m3_ripple_selectable_pressed_alpha = 2131165693;

            public const int m3_searchbar_elevation = 2131165694;

            public const int m3_searchbar_height = 2131165695;

            public const int m3_searchbar_margin_horizontal = 2131165696;

            public const int m3_searchbar_margin_vertical = 2131165697;

            public const int m3_searchbar_outlined_stroke_width = 2131165698;

            public const int m3_searchbar_padding_start = 2131165699;

            public const int m3_searchbar_text_margin_start_no_navigation_icon = 2131165700;

            public const int m3_searchbar_text_size = 2131165701;

            public const int m3_searchview_divider_size = 2131165702;

            public const int m3_searchview_elevation = 2131165703;

            public const int m3_searchview_height = 2131165704;

            public const int m3_side_sheet_margin_detached = 2131165705;

            public const int m3_side_sheet_modal_elevation = 2131165706;

            public const int m3_side_sheet_standard_elevation = 2131165707;

            public const int m3_side_sheet_width = 2131165708;

            public const int m3_simple_item_color_hovered_alpha = 2131165709;

            public const int m3_simple_item_color_selected_alpha = 2131165710;

            public const int m3_slider_inactive_track_height = 2131165711;

            public const int m3_slider_thumb_elevation = 2131165712;

            public const int m3_small_fab_max_image_size = 2131165713;

            public const int m3_small_fab_size = 2131165714;

            public const int m3_snackbar_action_text_color_alpha = 2131165715;

            public const int m3_snackbar_margin = 2131165716;

            public const int m3_sys_elevation_level0 = 2131165717;

            public const int m3_sys_elevation_level1 = 2131165718;

            public const int m3_sys_elevation_level2 = 2131165719;

            public const int m3_sys_elevation_level3 = 2131165720;

            public const int m3_sys_elevation_level4 = 2131165721;

            public const int m3_sys_elevation_level5 = 2131165722;

            public const int m3_sys_motion_easing_emphasized_accelerate_control_x1 = 2131165723;

            public const int m3_sys_motion_easing_emphasized_accelerate_control_x2 = 2131165724;

            public const int m3_sys_motion_easing_emphasized_accelerate_control_y1 = 2131165725;

            public const int m3_sys_motion_easing_emphasized_accelerate_control_y2 = 2131165726;

            public const int m3_sys_motion_easing_emphasized_decelerate_control_x1 = 2131165727;

            public const int m3_sys_motion_easing_emphasized_decelerate_control_x2 = 2131165728;

            public const int m3_sys_motion_easing_emphasized_decelerate_control_y1 = 2131165729;

            public const int m3_sys_motion_easing_emphasized_decelerate_control_y2 = 2131165730;

            public const int m3_sys_motion_easing_legacy_accelerate_control_x1 = 2131165731;

            public const int m3_sys_motion_easing_legacy_accelerate_control_x2 = 2131165732;

            public const int m3_sys_motion_easing_legacy_accelerate_control_y1 = 2131165733;

            public const int m3_sys_motion_easing_legacy_accelerate_control_y2 = 2131165734;

            public const int m3_sys_motion_easing_legacy_control_x1 = 2131165735;

            public const int m3_sys_motion_easing_legacy_control_x2 = 2131165736;

            public const int m3_sys_motion_easing_legacy_control_y1 = 2131165737;

            public const int m3_sys_motion_easing_legacy_control_y2 = 2131165738;

            public const int m3_sys_motion_easing_legacy_decelerate_control_x1 = 2131165739;

            public const int m3_sys_motion_easing_legacy_decelerate_control_x2 = 2131165740;

            public const int m3_sys_motion_easing_legacy_decelerate_control_y1 = 2131165741;

            public const int m3_sys_motion_easing_legacy_decelerate_control_y2 = 2131165742;

            public const int m3_sys_motion_easing_linear_control_x1 = 2131165743;

            public const int m3_sys_motion_easing_linear_control_x2 = 2131165744;

            public const int m3_sys_motion_easing_linear_control_y1 = 2131165745;

            public const int m3_sys_motion_easing_linear_control_y2 = 2131165746;

            public const int m3_sys_motion_easing_standard_accelerate_control_x1 = 2131165747;

            public const int m3_sys_motion_easing_standard_accelerate_control_x2 = 2131165748;

            public const int m3_sys_motion_easing_standard_accelerate_control_y1 = 2131165749;

            public const int m3_sys_motion_easing_standard_accelerate_control_y2 = 2131165750;

            public const int m3_sys_motion_easing_standard_control_x1 = 2131165751;

            public const int m3_sys_motion_easing_standard_control_x2 = 2131165752;

            public const int m3_sys_motion_easing_standard_control_y1 = 2131165753;

            public const int m3_sys_motion_easing_standard_control_y2 = 2131165754;

            public const int m3_sys_motion_easing_standard_decelerate_control_x1 = 2131165755;

            public const int m3_sys_motion_easing_standard_decelerate_control_x2 = 2131165756;

            public const int m3_sys_motion_easing_standard_decelerate_control_y1 = 2131165757;

            public const int m3_sys_motion_easing_standard_decelerate_control_y2 = 2131165758;

            public const int m3_sys_state_dragged_state_layer_opacity = 2131165759;

            public const int m3_sys_state_focus_state_layer_opacity = 2131165760;

            public const int m3_sys_state_hover_state_layer_opacity = 2131165761;

            public const int m3_sys_state_pressed_state_layer_opacity = 2131165762;

            public const int m3_timepicker_display_stroke_width = 2131165763;

            public const int m3_timepicker_window_elevation = 2131165764;

            public const int m3_toolbar_text_size_title = 2131165765;

            public const int material_bottom_sheet_max_width = 2131165766;

            public const int material_clock_display_height = 2131165767;

            public const int material_clock_display_padding = 2131165768;

            public const int material_clock_display_width = 2131165769;

            public const int material_clock_face_margin_top = 2131165770;

            public const int material_clock_hand_center_dot_radius = 2131165771;

            public const int material_clock_hand_padding = 2131165772;

            public const int material_clock_hand_stroke_width = 2131165773;

            public const int material_clock_number_text_size = 2131165774;

            public const int material_clock_period_toggle_height = 2131165775;

            public const int material_clock_period_toggle_horizontal_gap = 2131165776;

            public const int material_clock_period_toggle_vertical_gap = 2131165777;

            public const int material_clock_period_toggle_width = 2131165778;

            public const int material_clock_size = 2131165779;

            public const int material_cursor_inset = 2131165780;

            public const int material_cursor_width = 2131165781;

            public const int material_divider_thickness = 2131165782;

            public const int material_emphasis_disabled = 2131165783;

            public const int material_emphasis_disabled_background = 2131165784;

            public const int material_emphasis_high_type = 2131165785;

            public const int material_emphasis_medium = 2131165786;

            public const int material_filled_edittext_font_1_3_padding_bottom = 2131165787;

            public const int material_filled_edittext_font_1_3_padding_top = 2131165788;

            public const int material_filled_edittext_font_2_0_padding_bottom = 2131165789;

            public const int material_filled_edittext_font_2_0_padding_top = 2131165790;

            public const int material_font_1_3_box_collapsed_padding_top = 2131165791;

            public const int material_font_2_0_box_collapsed_padding_top = 2131165792;

            public const int material_helper_text_default_padding_top = 2131165793;

            public const int material_helper_text_font_1_3_padding_horizontal = 2131165794;

            public const int material_helper_text_font_1_3_padding_top = 2131165795;

            public const int material_input_text_to_prefix_suffix_padding = 2131165796;

            public const int material_textinput_default_width = 2131165797;

            public const int material_textinput_max_width = 2131165798;

            public const int material_textinput_min_width = 2131165799;

            public const int material_timepicker_dialog_buttons_margin_top = 2131165802;

            public const int material_time_picker_minimum_screen_height = 2131165800;

            public const int material_time_picker_minimum_screen_width = 2131165801;

            public const int minDistanceToTriggerMove = 2131165803;

            public const int modern_narrowRadius = 2131165804;

            public const int modern_wideRadius = 2131165805;

            public const int month_row_size = 2131165806;

            public const int month_row_tab_size = 2131165807;

            public const int month_text_size = 2131165808;

            public const int month_text_tab_size = 2131165809;

            public const int mtrl_alert_dialog_background_inset_bottom = 2131165810;

            public const int mtrl_alert_dialog_background_inset_end = 2131165811;

            public const int mtrl_alert_dialog_background_inset_start = 2131165812;

            public const int mtrl_alert_dialog_background_inset_top = 2131165813;

            public const int mtrl_alert_dialog_picker_background_inset = 2131165814;

            public const int mtrl_badge_horizontal_edge_offset = 2131165815;

            public const int mtrl_badge_long_text_horizontal_padding = 2131165816;

            public const int mtrl_badge_size = 2131165817;

            public const int mtrl_badge_text_horizontal_edge_offset = 2131165818;

            public const int mtrl_badge_text_size = 2131165819;

            public const int mtrl_badge_toolbar_action_menu_item_horizontal_offset = 2131165820;

            public const int mtrl_badge_toolbar_action_menu_item_vertical_offset = 2131165821;

            public const int mtrl_badge_with_text_size = 2131165822;

            public const int mtrl_bottomappbar_fabOffsetEndMode = 2131165823;

            public const int mtrl_bottomappbar_fab_bottom_margin = 2131165824;

            public const int mtrl_bottomappbar_fab_cradle_margin = 2131165825;

            public const int mtrl_bottomappbar_fab_cradle_rounded_corner_radius = 2131165826;

            public const int mtrl_bottomappbar_fab_cradle_vertical_offset = 2131165827;

            public const int mtrl_bottomappbar_height = 2131165828;

            public const int mtrl_btn_corner_radius = 2131165829;

            public const int mtrl_btn_dialog_btn_min_width = 2131165830;

            public const int mtrl_btn_disabled_elevation = 2131165831;

            public const int mtrl_btn_disabled_z = 2131165832;

            public const int mtrl_btn_elevation = 2131165833;

            public const int mtrl_btn_focused_z = 2131165834;

            public const int mtrl_btn_hovered_z = 2131165835;

            public const int mtrl_btn_icon_btn_padding_left = 2131165836;

            public const int mtrl_btn_icon_padding = 2131165837;

            public const int mtrl_btn_inset = 2131165838;

            public const int mtrl_btn_letter_spacing = 2131165839;

            public const int mtrl_btn_max_width = 2131165840;

            public const int mtrl_btn_padding_bottom = 2131165841;

            public const int mtrl_btn_padding_left = 2131165842;

            public const int mtrl_btn_padding_right = 2131165843;

            public const int mtrl_btn_padding_top = 2131165844;

            public const int mtrl_btn_pressed_z = 2131165845;

            public const int mtrl_btn_snackbar_margin_horizontal = 2131165846;

            public const int mtrl_btn_stroke_size = 2131165847;

            public const int mtrl_btn_text_btn_icon_padding = 2131165848;

            public const int mtrl_btn_text_btn_padding_left = 2131165849;

            public const int mtrl_btn_text_btn_padding_right = 2131165850;

            public const int mtrl_btn_text_size = 2131165851;

            public const int mtrl_btn_z = 2131165852;

            public const int mtrl_calendar_action_confirm_button_min_width = 2131165853;

            public const int mtrl_calendar_action_height = 2131165854;

            public const int mtrl_calendar_action_padding = 2131165855;

            public const int mtrl_calendar_bottom_padding = 2131165856;

            public const int mtrl_calendar_content_padding = 2131165857;

            public const int mtrl_calendar_days_of_week_height = 2131165864;

            public const int mtrl_calendar_day_corner = 2131165858;

            public const int mtrl_calendar_day_height = 2131165859;

            public const int mtrl_calendar_day_horizontal_padding = 2131165860;

            public const int mtrl_calendar_day_today_stroke = 2131165861;

            public const int mtrl_calendar_day_vertical_padding = 2131165862;

            public const int mtrl_calendar_day_width = 2131165863;

            public const int mtrl_calendar_dialog_background_inset = 2131165865;

            public const int mtrl_calendar_header_content_padding = 2131165866;

            public const int mtrl_calendar_header_content_padding_fullscreen = 2131165867;

            public const int mtrl_calendar_header_divider_thickness = 2131165868;

            public const int mtrl_calendar_header_height = 2131165869;

            public const int mtrl_calendar_header_height_fullscreen = 2131165870;

            public const int mtrl_calendar_header_selection_line_height = 2131165871;

            public const int mtrl_calendar_header_text_padding = 2131165872;

            public const int mtrl_calendar_header_toggle_margin_bottom = 2131165873;

            public const int mtrl_calendar_header_toggle_margin_top = 2131165874;

            public const int mtrl_calendar_landscape_header_width = 2131165875;

            public const int mtrl_calendar_maximum_default_fullscreen_minor_axis = 2131165876;

            public const int mtrl_calendar_month_horizontal_padding = 2131165877;

            public const int mtrl_calendar_month_vertical_padding = 2131165878;

            public const int mtrl_calendar_navigation_bottom_padding = 2131165879;

            public const int mtrl_calendar_navigation_height = 2131165880;

            public const int mtrl_calendar_navigation_top_padding = 2131165881;

            public const int mtrl_calendar_pre_l_text_clip_padding = 2131165882;

            public const int mtrl_calendar_selection_baseline_to_top_fullscreen = 2131165883;

            public const int mtrl_calendar_selection_text_baseline_to_bottom = 2131165884;

            public const int mtrl_calendar_selection_text_baseline_to_bottom_fullscreen = 2131165885;

            public const int mtrl_calendar_selection_text_baseline_to_top = 2131165886;

            public const int mtrl_calendar_text_input_padding_top = 2131165887;

            public const int mtrl_calendar_title_baseline_to_top = 2131165888;

            public const int mtrl_calendar_title_baseline_to_top_fullscreen = 2131165889;

            public const int mtrl_calendar_year_corner = 2131165890;

            public const int mtrl_calendar_year_height = 2131165891;

            public const int mtrl_calendar_year_horizontal_padding = 2131165892;

            public const int mtrl_calendar_year_vertical_padding = 2131165893;

            public const int mtrl_calendar_year_width = 2131165894;

            public const int mtrl_card_checked_icon_margin = 2131165895;

            public const int mtrl_card_checked_icon_size = 2131165896;

            public const int mtrl_card_corner_radius = 2131165897;

            public const int mtrl_card_dragged_z = 2131165898;

            public const int mtrl_card_elevation = 2131165899;

            public const int mtrl_card_spacing = 2131165900;

            public const int mtrl_chip_pressed_translation_z = 2131165901;

            public const int mtrl_chip_text_size = 2131165902;

            public const int mtrl_exposed_dropdown_menu_popup_elevation = 2131165903;

            public const int mtrl_exposed_dropdown_menu_popup_vertical_offset = 2131165904;

            public const int mtrl_exposed_dropdown_menu_popup_vertical_padding = 2131165905;

            public const int mtrl_extended_fab_bottom_padding = 2131165906;

            public const int mtrl_extended_fab_disabled_elevation = 2131165907;

            public const int mtrl_extended_fab_disabled_translation_z = 2131165908;

            public const int mtrl_extended_fab_elevation = 2131165909;

            public const int mtrl_extended_fab_end_padding = 2131165910;

            public const int mtrl_extended_fab_end_padding_icon = 2131165911;

            public const int mtrl_extended_fab_icon_size = 2131165912;

            public const int mtrl_extended_fab_icon_text_spacing = 2131165913;

            public const int mtrl_extended_fab_min_height = 2131165914;

            public const int mtrl_extended_fab_min_width = 2131165915;

            public const int mtrl_extended_fab_start_padding = 2131165916;

            public const int mtrl_extended_fab_start_padding_icon = 2131165917;

            public const int mtrl_extended_fab_top_padding = 2131165918;

            public const int mtrl_extended_fab_translation_z_base = 2131165919;

            public const int mtrl_extended_fab_translation_z_hovered_focused = 2131165920;

            public const int mtrl_extended_fab_translation_z_pressed = 2131165921;

            public const int mtrl_fab_elevation = 2131165922;

            public const int mtrl_fab_min_touch_target = 2131165923;

            public const int mtrl_fab_translation_z_hovered_focused = 2131165924;

            public const int mtrl_fab_translation_z_pressed = 2131165925;

            public const int mtrl_high_ripple_default_alpha = 2131165926;

            public const int mtrl_high_ripple_focused_alpha = 2131165927;

            public const int mtrl_high_ripple_hovered_alpha = 2131165928;

            public const int mtrl_high_ripple_pressed_alpha = 2131165929;

            public const int mtrl_low_ripple_default_alpha = 2131165930;

            public const int mtrl_low_ripple_focused_alpha = 2131165931;

            public const int mtrl_low_ripple_hovered_alpha = 2131165932;

            public const int mtrl_low_ripple_pressed_alpha = 2131165933;

            public const int mtrl_min_touch_target_size = 2131165934;

            public const int mtrl_navigation_bar_item_default_icon_size = 2131165935;

            public const int mtrl_navigation_bar_item_default_margin = 2131165936;

            public const int mtrl_navigation_elevation = 2131165937;

            public const int mtrl_navigation_item_horizontal_padding = 2131165938;

            public const int mtrl_navigation_item_icon_padding = 2131165939;

            public const int mtrl_navigation_item_icon_size = 2131165940;

            public const int mtrl_navigation_item_shape_horizontal_margin = 2131165941;

            public const int mtrl_navigation_item_shape_vertical_margin = 2131165942;

            public const int mtrl_navigation_rail_active_text_size = 2131165943;

            public const int mtrl_navigation_rail_compact_width = 2131165944;

            public const int mtrl_navigation_rail_default_width = 2131165945;

            public const int mtrl_navigation_rail_elevation = 2131165946;

            public const int mtrl_navigation_rail_icon_margin = 2131165947;

            public const int mtrl_navigation_rail_icon_size = 2131165948;

            public const int mtrl_navigation_rail_margin = 2131165949;

            public const int mtrl_navigation_rail_text_bottom_margin = 2131165950;

            public const int mtrl_navigation_rail_text_size = 2131165951;

            public const int mtrl_progress_circular_inset = 2131165952;

            public const int mtrl_progress_circular_inset_extra_small = 2131165953;

            public const int mtrl_progress_circular_inset_medium = 2131165954;

            public const int mtrl_progress_circular_inset_small = 2131165955;

            public const int mtrl_progress_circular_radius = 2131165956;

            public const int mtrl_progress_circular_size = 2131165957;

            public const int mtrl_progress_circular_size_extra_small = 2131165958;

            public const int mtrl_progress_circular_size_medium = 2131165959;

            public const int mtrl_progress_circular_size_small = 2131165960;

            public const int mtrl_progress_circular_track_thickness_extra_small = 2131165961;

            public const int mtrl_progress_circular_track_thickness_medium = 2131165962;

            public const int mtrl_progress_circular_track_thickness_small = 2131165963;

            public const int mtrl_progress_indicator_full_rounded_corner_radius = 2131165964;

            public const int mtrl_progress_track_thickness = 2131165965;

            public const int mtrl_shape_corner_size_large_component = 2131165966;

            public const int mtrl_shape_corner_size_medium_component = 2131165967;

            public const int mtrl_shape_corner_size_small_component = 2131165968;

            public const int mtrl_slider_halo_radius = 2131165969;

            public const int mtrl_slider_label_padding = 2131165970;

            public const int mtrl_slider_label_radius = 2131165971;

            public const int mtrl_slider_label_square_side = 2131165972;

            public const int mtrl_slider_thumb_elevation = 2131165973;

            public const int mtrl_slider_thumb_radius = 2131165974;

            public const int mtrl_slider_tick_radius = 2131165975;

            public const int mtrl_slider_track_height = 2131165976;

            public const int mtrl_slider_track_side_padding = 2131165977;

            public const int mtrl_slider_widget_height = 2131165978;

            public const int mtrl_snackbar_action_text_color_alpha = 2131165979;

            public const int mtrl_snackbar_background_corner_radius = 2131165980;

            public const int mtrl_snackbar_background_overlay_color_alpha = 2131165981;

            public const int mtrl_snackbar_margin = 2131165982;

            public const int mtrl_snackbar_message_margin_horizontal = 2131165983;

            public const int mtrl_snackbar_padding_horizontal = 2131165984;

            public const int mtrl_switch_text_padding = 2131165985;

            public const int mtrl_switch_thumb_elevation = 2131165986;

            public const int mtrl_switch_thumb_icon_size = 2131165987;

            public const int mtrl_switch_thumb_size = 2131165988;

            public const int mtrl_switch_track_height = 2131165989;

            public const int mtrl_switch_track_width = 2131165990;

            public const int mtrl_textinput_box_corner_radius_medium = 2131165991;

            public const int mtrl_textinput_box_corner_radius_small = 2131165992;

            public const int mtrl_textinput_box_label_cutout_padding = 2131165993;

            public const int mtrl_textinput_box_stroke_width_default = 2131165994;

            public const int mtrl_textinput_box_stroke_width_focused = 2131165995;

            public const int mtrl_textinput_counter_margin_start = 2131165996;

            public const int mtrl_textinput_end_icon_margin_start = 2131165997;

            public const int mtrl_textinput_outline_box_expanded_padding = 2131165998;

            public const int mtrl_textinput_start_icon_margin_end = 2131165999;

            public const int mtrl_toolbar_default_height = 2131166000;

            public const int mtrl_tooltip_arrowSize = 2131166001;

            public const int mtrl_tooltip_cornerSize = 2131166002;

            public const int mtrl_tooltip_minHeight = 2131166003;

            public const int mtrl_tooltip_minWidth = 2131166004;

            public const int mtrl_tooltip_padding = 2131166005;

            public const int mtrl_transition_shared_axis_slide_distance = 2131166006;

            public const int notification_action_icon_size = 2131166007;

            public const int notification_action_text_size = 2131166008;

            public const int notification_big_circle_margin = 2131166009;

            public const int notification_content_margin_start = 2131166010;

            public const int notification_large_icon_height = 2131166011;

            public const int notification_large_icon_width = 2131166012;

            public const int notification_main_column_padding_top = 2131166013;

            public const int notification_media_narrow_margin = 2131166014;

            public const int notification_right_icon_size = 2131166015;

            public const int notification_right_side_padding_top = 2131166016;

            public const int notification_small_icon_background_padding = 2131166017;

            public const int notification_small_icon_size_as_large = 2131166018;

            public const int notification_subtext_size = 2131166019;

            public const int notification_top_pad = 2131166020;

            public const int notification_top_pad_large_text = 2131166021;

            public const int pinnedApp_size = 2131166022;

            public const int quickActionView_defaultNotificationHeight = 2131166023;

            public const int quickActionView_minNotificationHeight = 2131166024;

            public const int ribbon_thickness = 2131166025;

            public const int searchPageView_defaultHeight = 2131166026;

            public const int searchPageView_defaultWidth = 2131166027;

            public const int searchPageView_minSize = 2131166028;

            public const int seek_bar_thumb_size = 2131166029;

            public const int side_margin = 2131166030;

            public const int startViewWin11_appListHeight = 2131166031;

            public const int startViewWin11_appListWidth = 2131166032;

            public const int startView_appListHeight = 2131166033;

            public const int startView_appListWidth = 2131166034;

            public const int task_bar_max_size = 2131166035;

            public const int task_bar_min_size = 2131166036;

            public const int thumbnailControl_ImageViewHeight = 2131166037;

            public const int thumbnailControl_ImageViewWidth = 2131166038;

            public const int thumbnailControl_palatteSize = 2131166039;

            public const int tileControl_tileHeight = 2131166040;

            public const int tileControl_tileWidth = 2131166041;

            public const int timePageView_defaultCalendarHeight = 2131166042;

            public const int timePageView_defaultCalendarWidth = 2131166043;

            public const int timePageView_minCalendarSize = 2131166044;

            public const int tooltip_corner_radius = 2131166045;

            public const int tooltip_horizontal_padding = 2131166046;

            public const int tooltip_margin = 2131166047;

            public const int tooltip_precise_anchor_extra_offset = 2131166048;

            public const int tooltip_precise_anchor_threshold = 2131166049;

            public const int tooltip_vertical_padding = 2131166050;

            public const int tooltip_y_offset_non_touch = 2131166051;

            public const int tooltip_y_offset_touch = 2131166052;

            public const int volumeView_seekbarWidth = 2131166053;

            public const int widgetPickerView_defaultHeight = 2131166054;

            public const int widgetPickerView_defaultWidth = 2131166055;

            public const int widgetPreviewControl_iconSize = 2131166056;

            public const int wifiView_height = 2131166057;

            public const int wifiView_width = 2131166058;

            public const int wifi_overlayMargin = 2131166059;

            public const int window_minimumSize = 2131166060;

            public const int window_thickness = 2131166061;
        }
    }
}
