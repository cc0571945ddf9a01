#pragma warning disable 1591

namespace Com.TalmeRex.Launcher.WinX {
	
	
	public partial class Resource {
		public partial class Color {
			
			public const int abc_background_cache_hint_selector_material_dark = 2131099648;
			
			public const int abc_background_cache_hint_selector_material_light = 2131099649;
			
			public const int abc_btn_colored_borderless_text_material = 2131099650;
			
			public const int abc_btn_colored_text_material = 2131099651;
			
			public const int abc_color_highlight_material = 2131099652;
			
			public const int abc_decor_view_status_guard = 2131099653;
			
			public const int abc_decor_view_status_guard_light = 2131099654;
			
			public const int abc_hint_foreground_material_dark = 2131099655;
			
			public const int abc_hint_foreground_material_light = 2131099656;
			
			public const int abc_primary_text_disable_only_material_dark = 2131099657;
			
			public const int abc_primary_text_disable_only_material_light = 2131099658;
			
			public const int abc_primary_text_material_dark = 2131099659;
			
			public const int abc_primary_text_material_light = 2131099660;
			
			public const int abc_search_url_text = 2131099661;
			
			public const int abc_search_url_text_normal = 2131099662;
			
			public const int abc_search_url_text_pressed = 2131099663;
			
			public const int abc_search_url_text_selected = 2131099664;
			
			public const int abc_secondary_text_material_dark = 2131099665;
			
			public const int abc_secondary_text_material_light = 2131099666;
			
			public const int abc_tint_btn_checkable = 2131099667;
			
			public const int abc_tint_default = 2131099668;
			
			public const int abc_tint_edittext = 2131099669;
			
			public const int abc_tint_seek_thumb = 2131099670;
			
			public const int abc_tint_spinner = 2131099671;
			
			public const int abc_tint_switch_track = 2131099672;
			
			public const int accent_material_dark = 2131099673;
			
			public const int accent_material_light = 2131099674;
			
			public const int androidx_core_ripple_material_light = 2131099675;
			
			public const int androidx_core_secondary_text_default_material_light = 2131099676;
			
			public const int background_floating_material_dark = 2131099677;
			
			public const int background_floating_material_light = 2131099678;
			
			public const int background_material_dark = 2131099679;
			
			public const int background_material_light = 2131099680;
			
			public const int black = 2131099681;
			
			public const int bright_foreground_disabled_material_dark = 2131099682;
			
			public const int bright_foreground_disabled_material_light = 2131099683;
			
			public const int bright_foreground_inverse_material_dark = 2131099684;
			
			public const int bright_foreground_inverse_material_light = 2131099685;
			
			public const int bright_foreground_material_dark = 2131099686;
			
			public const int bright_foreground_material_light = 2131099687;
			
			public const int browser_actions_bg_grey = 2131099688;
			
			public const int browser_actions_divider_color = 2131099689;
			
			public const int browser_actions_text_color = 2131099690;
			
			public const int browser_actions_title_color = 2131099691;
			
			public const int buttonPressedMaskDark = 2131099692;
			
			public const int buttonPressedMaskLight = 2131099693;
			
			public const int buttonReleasedMaskDark = 2131099694;
			
			public const int buttonReleasedMaskLight = 2131099695;
			
			public const int button_material_dark = 2131099696;
			
			public const int button_material_light = 2131099697;
			
			public const int call_notification_answer_color = 2131099698;
			
			public const int call_notification_decline_color = 2131099699;
			
			public const int cardview_dark_background = 2131099700;
			
			public const int cardview_light_background = 2131099701;
			
			public const int cardview_shadow_end_color = 2131099702;
			
			public const int cardview_shadow_start_color = 2131099703;
			
			public const int colorAccent = 2131099704;
			
			public const int design_bottom_navigation_shadow_color = 2131099705;
			
			public const int design_box_stroke_color = 2131099706;
			
			public const int design_dark_default_color_background = 2131099707;
			
			public const int design_dark_default_color_error = 2131099708;
			
			public const int design_dark_default_color_on_background = 2131099709;
			
			public const int design_dark_default_color_on_error = 2131099710;
			
			public const int design_dark_default_color_on_primary = 2131099711;
			
			public const int design_dark_default_color_on_secondary = 2131099712;
			
			public const int design_dark_default_color_on_surface = 2131099713;
			
			public const int design_dark_default_color_primary = 2131099714;
			
			public const int design_dark_default_color_primary_dark = 2131099715;
			
			public const int design_dark_default_color_primary_variant = 2131099716;
			
			public const int design_dark_default_color_secondary = 2131099717;
			
			public const int design_dark_default_color_secondary_variant = 2131099718;
			
			public const int design_dark_default_color_surface = 2131099719;
			
			public const int design_default_color_background = 2131099720;
			
			public const int design_default_color_error = 2131099721;
			
			public const int design_default_color_on_background = 2131099722;
			
			public const int design_default_color_on_error = 2131099723;
			
			public const int design_default_color_on_primary = 2131099724;
			
			public const int design_default_color_on_secondary = 2131099725;
			
			public const int design_default_color_on_surface = 2131099726;
			
			public const int design_default_color_primary = 2131099727;
			
			public const int design_default_color_primary_dark = 2131099728;
			
			public const int design_default_color_primary_variant = 2131099729;
			
			public const int design_default_color_secondary = 2131099730;
			
			public const int design_default_color_secondary_variant = 2131099731;
			
			public const int design_default_color_surface = 2131099732;
			
			public const int design_error = 2131099733;
			
			public const int design_fab_shadow_end_color = 2131099734;
			
			public const int design_fab_shadow_mid_color = 2131099735;
			
			public const int design_fab_shadow_start_color = 2131099736;
			
			public const int design_fab_stroke_end_inner_color = 2131099737;
			
			public const int design_fab_stroke_end_outer_color = 2131099738;
			
			public const int design_fab_stroke_top_inner_color = 2131099739;
			
			public const int design_fab_stroke_top_outer_color = 2131099740;
			
			public const int design_icon_tint = 2131099741;
			
			public const int design_snackbar_background_color = 2131099742;
			
			public const int dim_foreground_disabled_material_dark = 2131099743;
			
			public const int dim_foreground_disabled_material_light = 2131099744;
			
			public const int dim_foreground_material_dark = 2131099745;
			
			public const int dim_foreground_material_light = 2131099746;
			
			public const int dividerMask = 2131099747;
			
			public const int error_color_material_dark = 2131099748;
			
			public const int error_color_material_light = 2131099749;
			
			public const int foreground_material_dark = 2131099750;
			
			public const int foreground_material_light = 2131099751;
			
			public const int gradient0Mask = 2131099752;
			
			public const int gradient1Mask = 2131099753;
			
			public const int gradient2Mask = 2131099754;
			
			public const int highlighted_text_material_dark = 2131099755;
			
			public const int highlighted_text_material_light = 2131099756;
			
			public const int hyperLinkColor = 2131099757;
			
			public const int ic_launcher_background = 2131099758;
			
			public const int less_offBlack = 2131099759;
			
			public const int less_offWhite = 2131099760;
			
			public const int m3_appbar_overlay_color = 2131099761;
			
			public const int m3_assist_chip_icon_tint_color = 2131099762;
			
			public const int m3_assist_chip_stroke_color = 2131099763;
			
			public const int m3_bottom_sheet_drag_handle_color = 2131099764;
			
			public const int m3_button_background_color_selector = 2131099765;
			
			public const int m3_button_foreground_color_selector = 2131099766;
			
			public const int m3_button_outline_color_selector = 2131099767;
			
			public const int m3_button_ripple_color = 2131099768;
			
			public const int m3_button_ripple_color_selector = 2131099769;
			
			public const int m3_calendar_item_disabled_text = 2131099770;
			
			public const int m3_calendar_item_stroke_color = 2131099771;
			
			public const int m3_card_foreground_color = 2131099772;
			
			public const int m3_card_ripple_color = 2131099773;
			
			public const int m3_card_stroke_color = 2131099774;
			
			public const int m3_checkbox_button_icon_tint = 2131099775;
			
			public const int m3_checkbox_button_tint = 2131099776;
			
			public const int m3_chip_assist_text_color = 2131099777;
			
			public const int m3_chip_background_color = 2131099778;
			
			public const int m3_chip_ripple_color = 2131099779;
			
			public const int m3_chip_stroke_color = 2131099780;
			
			public const int m3_chip_text_color = 2131099781;
			
			public const int m3_dark_default_color_primary_text = 2131099782;
			
			public const int m3_dark_default_color_secondary_text = 2131099783;
			
			public const int m3_dark_highlighted_text = 2131099784;
			
			public const int m3_dark_hint_foreground = 2131099785;
			
			public const int m3_dark_primary_text_disable_only = 2131099786;
			
			public const int m3_default_color_primary_text = 2131099787;
			
			public const int m3_default_color_secondary_text = 2131099788;
			
			public const int m3_dynamic_dark_default_color_primary_text = 2131099789;
			
			public const int m3_dynamic_dark_default_color_secondary_text = 2131099790;
			
			public const int m3_dynamic_dark_highlighted_text = 2131099791;
			
			public const int m3_dynamic_dark_hint_foreground = 2131099792;
			
			public const int m3_dynamic_dark_primary_text_disable_only = 2131099793;
			
			public const int m3_dynamic_default_color_primary_text = 2131099794;
			
			public const int m3_dynamic_default_color_secondary_text = 2131099795;
			
			public const int m3_dynamic_highlighted_text = 2131099796;
			
			public const int m3_dynamic_hint_foreground = 2131099797;
			
			public const int m3_dynamic_primary_text_disable_only = 2131099798;
			
			public const int m3_efab_ripple_color_selector = 2131099799;
			
			public const int m3_elevated_chip_background_color = 2131099800;
			
			public const int m3_fab_efab_background_color_selector = 2131099801;
			
			public const int m3_fab_efab_foreground_color_selector = 2131099802;
			
			public const int m3_fab_ripple_color_selector = 2131099803;
			
			public const int m3_filled_icon_button_container_color_selector = 2131099804;
			
			public const int m3_highlighted_text = 2131099805;
			
			public const int m3_hint_foreground = 2131099806;
			
			public const int m3_icon_button_icon_color_selector = 2131099807;
			
			public const int m3_navigation_bar_item_with_indicator_icon_tint = 2131099808;
			
			public const int m3_navigation_bar_item_with_indicator_label_tint = 2131099809;
			
			public const int m3_navigation_bar_ripple_color_selector = 2131099810;
			
			public const int m3_navigation_item_background_color = 2131099811;
			
			public const int m3_navigation_item_icon_tint = 2131099812;
			
			public const int m3_navigation_item_ripple_color = 2131099813;
			
			public const int m3_navigation_item_text_color = 2131099814;
			
			public const int m3_navigation_rail_item_with_indicator_icon_tint = 2131099815;
			
			public const int m3_navigation_rail_item_with_indicator_label_tint = 2131099816;
			
			public const int m3_navigation_rail_ripple_color_selector = 2131099817;
			
			public const int m3_popupmenu_overlay_color = 2131099818;
			
			public const int m3_primary_text_disable_only = 2131099819;
			
			public const int m3_radiobutton_button_tint = 2131099820;
			
			public const int m3_radiobutton_ripple_tint = 2131099821;
			
			public const int m3_ref_palette_black = 2131099822;
			
			public const int m3_ref_palette_dynamic_neutral0 = 2131099823;
			
			public const int m3_ref_palette_dynamic_neutral10 = 2131099824;
			
			public const int m3_ref_palette_dynamic_neutral100 = 2131099825;
			
			public const int m3_ref_palette_dynamic_neutral12 = 2131099826;
			
			public const int m3_ref_palette_dynamic_neutral17 = 2131099827;
			
			public const int m3_ref_palette_dynamic_neutral20 = 2131099828;
			
			public const int m3_ref_palette_dynamic_neutral22 = 2131099829;
			
			public const int m3_ref_palette_dynamic_neutral24 = 2131099830;
			
			public const int m3_ref_palette_dynamic_neutral30 = 2131099831;
			
			public const int m3_ref_palette_dynamic_neutral4 = 2131099832;
			
			public const int m3_ref_palette_dynamic_neutral40 = 2131099833;
			
			public const int m3_ref_palette_dynamic_neutral50 = 2131099834;
			
			public const int m3_ref_palette_dynamic_neutral6 = 2131099835;
			
			public const int m3_ref_palette_dynamic_neutral60 = 2131099836;
			
			public const int m3_ref_palette_dynamic_neutral70 = 2131099837;
			
			public const int m3_ref_palette_dynamic_neutral80 = 2131099838;
			
			public const int m3_ref_palette_dynamic_neutral87 = 2131099839;
			
			public const int m3_ref_palette_dynamic_neutral90 = 2131099840;
			
			public const int m3_ref_palette_dynamic_neutral92 = 2131099841;
			
			public const int m3_ref_palette_dynamic_neutral94 = 2131099842;
			
			public const int m3_ref_palette_dynamic_neutral95 = 2131099843;
			
			public const int m3_ref_palette_dynamic_neutral96 = 2131099844;
			
			public const int m3_ref_palette_dynamic_neutral98 = 2131099845;
			
			public const int m3_ref_palette_dynamic_neutral99 = 2131099846;
			
			public const int m3_ref_palette_dynamic_neutral_variant0 = 2131099847;
			
			public const int m3_ref_palette_dynamic_neutral_variant10 = 2131099848;
			
			public const int m3_ref_palette_dynamic_neutral_variant100 = 2131099849;
			
			public const int m3_ref_palette_dynamic_neutral_variant20 = 2131099850;
			
			public const int m3_ref_palette_dynamic_neutral_variant30 = 2131099851;
			
			public const int m3_ref_palette_dynamic_neutral_variant40 = 2131099852;
			
			public const int m3_ref_palette_dynamic_neutral_variant50 = 2131099853;
			
			public const int m3_ref_palette_dynamic_neutral_variant60 = 2131099854;
			
			public const int m3_ref_palette_dynamic_neutral_variant70 = 2131099855;
			
			public const int m3_ref_palette_dynamic_neutral_variant80 = 2131099856;
			
			public const int m3_ref_palette_dynamic_neutral_variant90 = 2131099857;
			
			public const int m3_ref_palette_dynamic_neutral_variant95 = 2131099858;
			
			public const int m3_ref_palette_dynamic_neutral_variant99 = 2131099859;
			
			public const int m3_ref_palette_dynamic_primary0 = 2131099860;
			
			public const int m3_ref_palette_dynamic_primary10 = 2131099861;
			
			public const int m3_ref_palette_dynamic_primary100 = 2131099862;
			
			public const int m3_ref_palette_dynamic_primary20 = 2131099863;
			
			public const int m3_ref_palette_dynamic_primary30 = 2131099864;
			
			public const int m3_ref_palette_dynamic_primary40 = 2131099865;
			
			public const int m3_ref_palette_dynamic_primary50 = 2131099866;
			
			public const int m3_ref_palette_dynamic_primary60 = 2131099867;
			
			public const int m3_ref_palette_dynamic_primary70 = 2131099868;
			
			public const int m3_ref_palette_dynamic_primary80 = 2131099869;
			
			public const int m3_ref_palette_dynamic_primary90 = 2131099870;
			
			public const int m3_ref_palette_dynamic_primary95 = 2131099871;
			
			public const int m3_ref_palette_dynamic_primary99 = 2131099872;
			
			public const int m3_ref_palette_dynamic_secondary0 = 2131099873;
			
			public const int m3_ref_palette_dynamic_secondary10 = 2131099874;
			
			public const int m3_ref_palette_dynamic_secondary100 = 2131099875;
			
			public const int m3_ref_palette_dynamic_secondary20 = 2131099876;
			
			public const int m3_ref_palette_dynamic_secondary30 = 2131099877;
			
			public const int m3_ref_palette_dynamic_secondary40 = 2131099878;
			
			public const int m3_ref_palette_dynamic_secondary50 = 2131099879;
			
			public const int m3_ref_palette_dynamic_secondary60 = 2131099880;
			
			public const int m3_ref_palette_dynamic_secondary70 = 2131099881;
			
			public const int m3_ref_palette_dynamic_secondary80 = 2131099882;
			
			public const int m3_ref_palette_dynamic_secondary90 = 2131099883;
			
			public const int m3_ref_palette_dynamic_secondary95 = 2131099884;
			
			public const int m3_ref_palette_dynamic_secondary99 = 2131099885;
			
			public const int m3_ref_palette_dynamic_tertiary0 = 2131099886;
			
			public const int m3_ref_palette_dynamic_tertiary10 = 2131099887;
			
			public const int m3_ref_palette_dynamic_tertiary100 = 2131099888;
			
			public const int m3_ref_palette_dynamic_tertiary20 = 2131099889;
			
			public const int m3_ref_palette_dynamic_tertiary30 = 2131099890;
			
			public const int m3_ref_palette_dynamic_tertiary40 = 2131099891;
			
			public const int m3_ref_palette_dynamic_tertiary50 = 2131099892;
			
			public const int m3_ref_palette_dynamic_tertiary60 = 2131099893;
			
			public const int m3_ref_palette_dynamic_tertiary70 = 2131099894;
			
			public const int m3_ref_palette_dynamic_tertiary80 = 2131099895;
			
			public const int m3_ref_palette_dynamic_tertiary90 = 2131099896;
			
			public const int m3_ref_palette_dynamic_tertiary95 = 2131099897;
			
			public const int m3_ref_palette_dynamic_tertiary99 = 2131099898;
			
			public const int m3_ref_palette_error0 = 2131099899;
			
			public const int m3_ref_palette_error10 = 2131099900;
			
			public const int m3_ref_palette_error100 = 2131099901;
			
			public const int m3_ref_palette_error20 = 2131099902;
			
			public const int m3_ref_palette_error30 = 2131099903;
			
			public const int m3_ref_palette_error40 = 2131099904;
			
			public const int m3_ref_palette_error50 = 2131099905;
			
			public const int m3_ref_palette_error60 = 2131099906;
			
			public const int m3_ref_palette_error70 = 2131099907;
			
			public const int m3_ref_palette_error80 = 2131099908;
			
			public const int m3_ref_palette_error90 = 2131099909;
			
			public const int m3_ref_palette_error95 = 2131099910;
			
			public const int m3_ref_palette_error99 = 2131099911;
			
			public const int m3_ref_palette_neutral0 = 2131099912;
			
			public const int m3_ref_palette_neutral10 = 2131099913;
			
			public const int m3_ref_palette_neutral100 = 2131099914;
			
			public const int m3_ref_palette_neutral12 = 2131099915;
			
			public const int m3_ref_palette_neutral17 = 2131099916;
			
			public const int m3_ref_palette_neutral20 = 2131099917;
			
			public const int m3_ref_palette_neutral22 = 2131099918;
			
			public const int m3_ref_palette_neutral24 = 2131099919;
			
			public const int m3_ref_palette_neutral30 = 2131099920;
			
			public const int m3_ref_palette_neutral4 = 2131099921;
			
			public const int m3_ref_palette_neutral40 = 2131099922;
			
			public const int m3_ref_palette_neutral50 = 2131099923;
			
			public const int m3_ref_palette_neutral6 = 2131099924;
			
			public const int m3_ref_palette_neutral60 = 2131099925;
			
			public const int m3_ref_palette_neutral70 = 2131099926;
			
			public const int m3_ref_palette_neutral80 = 2131099927;
			
			public const int m3_ref_palette_neutral87 = 2131099928;
			
			public const int m3_ref_palette_neutral90 = 2131099929;
			
			public const int m3_ref_palette_neutral92 = 2131099930;
			
			public const int m3_ref_palette_neutral94 = 2131099931;
			
			public const int m3_ref_palette_neutral95 = 2131099932;
			
			public const int m3_ref_palette_neutral96 = 2131099933;
			
			public const int m3_ref_palette_neutral98 = 2131099934;
			
			public const int m3_ref_palette_neutral99 = 2131099935;
			
			public const int m3_ref_palette_neutral_variant0 = 2131099936;
			
			public const int m3_ref_palette_neutral_variant10 = 2131099937;
			
			public const int m3_ref_palette_neutral_variant100 = 2131099938;
			
			public const int m3_ref_palette_neutral_variant20 = 2131099939;
			
			public const int m3_ref_palette_neutral_variant30 = 2131099940;
			
			public const int m3_ref_palette_neutral_variant40 = 2131099941;
			
			public const int m3_ref_palette_neutral_variant50 = 2131099942;
			
			public const int m3_ref_palette_neutral_variant60 = 2131099943;
			
			public const int m3_ref_palette_neutral_variant70 = 2131099944;
			
			public const int m3_ref_palette_neutral_variant80 = 2131099945;
			
			public const int m3_ref_palette_neutral_variant90 = 2131099946;
			
			public const int m3_ref_palette_neutral_variant95 = 2131099947;
			
			public const int m3_ref_palette_neutral_variant99 = 2131099948;
			
			public const int m3_ref_palette_primary0 = 2131099949;
			
			public const int m3_ref_palette_primary10 = 2131099950;
			
			public const int m3_ref_palette_primary100 = 2131099951;
			
			public const int m3_ref_palette_primary20 = 2131099952;
			
			public const int m3_ref_palette_primary30 = 2131099953;
			
			public const int m3_ref_palette_primary40 = 2131099954;
			
			public const int m3_ref_palette_primary50 = 2131099955;
			
			public const int m3_ref_palette_primary60 = 2131099956;
			
			public const int m3_ref_palette_primary70 = 2131099957;
			
			public const int m3_ref_palette_primary80 = 2131099958;
			
			public const int m3_ref_palette_primary90 = 2131099959;
			
			public const int m3_ref_palette_primary95 = 2131099960;
			
			public const int m3_ref_palette_primary99 = 2131099961;
			
			public const int m3_ref_palette_secondary0 = 2131099962;
			
			public const int m3_ref_palette_secondary10 = 2131099963;
			
			public const int m3_ref_palette_secondary100 = 2131099964;
			
			public const int m3_ref_palette_secondary20 = 2131099965;
			
			public const int m3_ref_palette_secondary30 = 2131099966;
			
			public const int m3_ref_palette_secondary40 = 2131099967;
			
			public const int m3_ref_palette_secondary50 = 2131099968;
			
			public const int m3_ref_palette_secondary60 = 2131099969;
			
			public const int m3_ref_palette_secondary70 = 2131099970;
			
			public const int m3_ref_palette_secondary80 = 2131099971;
			
			public const int m3_ref_palette_secondary90 = 2131099972;
			
			public const int m3_ref_palette_secondary95 = 2131099973;
			
			public const int m3_ref_palette_secondary99 = 2131099974;
			
			public const int m3_ref_palette_tertiary0 = 2131099975;
			
			public const int m3_ref_palette_tertiary10 = 2131099976;
			
			public const int m3_ref_palette_tertiary100 = 2131099977;
			
			public const int m3_ref_palette_tertiary20 = 2131099978;
			
			public const int m3_ref_palette_tertiary30 = 2131099979;
			
			public const int m3_ref_palette_tertiary40 = 2131099980;
			
			public const int m3_ref_palette_tertiary50 = 2131099981;
			
			public const int m3_ref_palette_tertiary60 = 2131099982;
			
			public const int m3_ref_palette_tertiary70 = 2131099983;
			
			public const int m3_ref_palette_tertiary80 = 2131099984;
			
			public const int m3_ref_palette_tertiary90 = 2131099985;
			
			public const int m3_ref_palette_tertiary95 = 2131099986;
			
			public const int m3_ref_palette_tertiary99 = 2131099987;
			
			public const int m3_ref_palette_white = 2131099988;
			
			public const int m3_selection_control_ripple_color_selector = 2131099989;
			
			public const int m3_simple_item_ripple_color = 2131099990;
			
			public const int m3_slider_active_track_color = 2131099991;
			
			public const int m3_slider_halo_color = 2131099992;
			
			public const int m3_slider_inactive_track_color = 2131099993;
			
			public const int m3_slider_thumb_color = 2131099994;
			
			public const int m3_switch_thumb_tint = 2131099995;
			
			public const int m3_switch_track_tint = 2131099996;
			
			public const int m3_sys_color_dark_background = 2131099997;
			
			public const int m3_sys_color_dark_error = 2131099998;
			
			public const int m3_sys_color_dark_error_container = 2131099999;
			
			public const int m3_sys_color_dark_inverse_on_surface = 2131100000;
			
			public const int m3_sys_color_dark_inverse_primary = 2131100001;
			
			public const int m3_sys_color_dark_inverse_surface = 2131100002;
			
			public const int m3_sys_color_dark_on_background = 2131100003;
			
			public const int m3_sys_color_dark_on_error = 2131100004;
			
			public const int m3_sys_color_dark_on_error_container = 2131100005;
			
			public const int m3_sys_color_dark_on_primary = 2131100006;
			
			public const int m3_sys_color_dark_on_primary_container = 2131100007;
			
			public const int m3_sys_color_dark_on_secondary = 2131100008;
			
			public const int m3_sys_color_dark_on_secondary_container = 2131100009;
			
			public const int m3_sys_color_dark_on_surface = 2131100010;
			
			public const int m3_sys_color_dark_on_surface_variant = 2131100011;
			
			public const int m3_sys_color_dark_on_tertiary = 2131100012;
			
			public const int m3_sys_color_dark_on_tertiary_container = 2131100013;
			
			public const int m3_sys_color_dark_outline = 2131100014;
			
			public const int m3_sys_color_dark_outline_variant = 2131100015;
			
			public const int m3_sys_color_dark_primary = 2131100016;
			
			public const int m3_sys_color_dark_primary_container = 2131100017;
			
			public const int m3_sys_color_dark_secondary = 2131100018;
			
			public const int m3_sys_color_dark_secondary_container = 2131100019;
			
			public const int m3_sys_color_dark_surface = 2131100020;
			
			public const int m3_sys_color_dark_surface_bright = 2131100021;
			
			public const int m3_sys_color_dark_surface_container = 2131100022;
			
			public const int m3_sys_color_dark_surface_container_high = 2131100023;
			
			public const int m3_sys_color_dark_surface_container_highest = 2131100024;
			
			public const int m3_sys_color_dark_surface_container_low = 2131100025;
			
			public const int m3_sys_color_dark_surface_container_lowest = 2131100026;
			
			public const int m3_sys_color_dark_surface_dim = 2131100027;
			
			public const int m3_sys_color_dark_surface_variant = 2131100028;
			
			public const int m3_sys_color_dark_tertiary = 2131100029;
			
			public const int m3_sys_color_dark_tertiary_container = 2131100030;
			
			public const int m3_sys_color_dynamic_dark_background = 2131100031;
			
			public const int m3_sys_color_dynamic_dark_inverse_on_surface = 2131100032;
			
			public const int m3_sys_color_dynamic_dark_inverse_primary = 2131100033;
			
			public const int m3_sys_color_dynamic_dark_inverse_surface = 2131100034;
			
			public const int m3_sys_color_dynamic_dark_on_background = 2131100035;
			
			public const int m3_sys_color_dynamic_dark_on_primary = 2131100036;
			
			public const int m3_sys_color_dynamic_dark_on_primary_container = 2131100037;
			
			public const int m3_sys_color_dynamic_dark_on_secondary = 2131100038;
			
			public const int m3_sys_color_dynamic_dark_on_secondary_container = 2131100039;
			
			public const int m3_sys_color_dynamic_dark_on_surface = 2131100040;
			
			public const int m3_sys_color_dynamic_dark_on_surface_variant = 2131100041;
			
			public const int m3_sys_color_dynamic_dark_on_tertiary = 2131100042;
			
			public const int m3_sys_color_dynamic_dark_on_tertiary_container = 2131100043;
			
			public const int m3_sys_color_dynamic_dark_outline = 2131100044;
			
			public const int m3_sys_color_dynamic_dark_outline_variant = 2131100045;
			
			public const int m3_sys_color_dynamic_dark_primary = 2131100046;
			
			public const int m3_sys_color_dynamic_dark_primary_container = 2131100047;
			
			public const int m3_sys_color_dynamic_dark_secondary = 2131100048;
			
			public const int m3_sys_color_dynamic_dark_secondary_container = 2131100049;
			
			public const int m3_sys_color_dynamic_dark_surface = 2131100050;
			
			public const int m3_sys_color_dynamic_dark_surface_bright = 2131100051;
			
			public const int m3_sys_color_dynamic_dark_surface_container = 2131100052;
			
			public const int m3_sys_color_dynamic_dark_surface_container_high = 2131100053;
			
			public const int m3_sys_color_dynamic_dark_surface_container_highest = 2131100054;
			
			public const int m3_sys_color_dynamic_dark_surface_container_low = 2131100055;
			
			public const int m3_sys_color_dynamic_dark_surface_container_lowest = 2131100056;
			
			public const int m3_sys_color_dynamic_dark_surface_dim = 2131100057;
			
			public const int m3_sys_color_dynamic_dark_surface_variant = 2131100058;
			
			public const int m3_sys_color_dynamic_dark_tertiary = 2131100059;
			
			public const int m3_sys_color_dynamic_dark_tertiary_container = 2131100060;
			
			public const int m3_sys_color_dynamic_light_background = 2131100061;
			
			public const int m3_sys_color_dynamic_light_inverse_on_surface = 2131100062;
			
			public const int m3_sys_color_dynamic_light_inverse_primary = 2131100063;
			
			public const int m3_sys_color_dynamic_light_inverse_surface = 2131100064;
			
			public const int m3_sys_color_dynamic_light_on_background = 2131100065;
			
			public const int m3_sys_color_dynamic_light_on_primary = 2131100066;
			
			public const int m3_sys_color_dynamic_light_on_primary_container = 2131100067;
			
			public const int m3_sys_color_dynamic_light_on_secondary = 2131100068;
			
			public const int m3_sys_color_dynamic_light_on_secondary_container = 2131100069;
			
			public const int m3_sys_color_dynamic_light_on_surface = 2131100070;
			
			public const int m3_sys_color_dynamic_light_on_surface_variant = 2131100071;
			
			public const int m3_sys_color_dynamic_light_on_tertiary = 2131100072;
			
			public const int m3_sys_color_dynamic_light_on_tertiary_container = 2131100073;
			
			public const int m3_sys_color_dynamic_light_outline = 2131100074;
			
			public const int m3_sys_color_dynamic_light_outline_variant = 2131100075;
			
			public const int m3_sys_color_dynamic_light_primary = 2131100076;
			
			public const int m3_sys_color_dynamic_light_primary_container = 2131100077;
			
			public const int m3_sys_color_dynamic_light_secondary = 2131100078;
			
			public const int m3_sys_color_dynamic_light_secondary_container = 2131100079;
			
			public const int m3_sys_color_dynamic_light_surface = 2131100080;
			
			public const int m3_sys_color_dynamic_light_surface_bright = 2131100081;
			
			public const int m3_sys_color_dynamic_light_surface_container = 2131100082;
			
			public const int m3_sys_color_dynamic_light_surface_container_high = 2131100083;
			
			public const int m3_sys_color_dynamic_light_surface_container_highest = 2131100084;
			
			public const int m3_sys_color_dynamic_light_surface_container_low = 2131100085;
			
			public const int m3_sys_color_dynamic_light_surface_container_lowest = 2131100086;
			
			public const int m3_sys_color_dynamic_light_surface_dim = 2131100087;
			
			public const int m3_sys_color_dynamic_light_surface_variant = 2131100088;
			
			public const int m3_sys_color_dynamic_light_tertiary = 2131100089;
			
			public const int m3_sys_color_dynamic_light_tertiary_container = 2131100090;
			
			public const int m3_sys_color_dynamic_on_primary_fixed = 2131100091;
			
			public const int m3_sys_color_dynamic_on_primary_fixed_variant = 2131100092;
			
			public const int m3_sys_color_dynamic_on_secondary_fixed = 2131100093;
			
			public const int m3_sys_color_dynamic_on_secondary_fixed_variant = 2131100094;
			
			public const int m3_sys_color_dynamic_on_tertiary_fixed = 2131100095;
			
			public const int m3_sys_color_dynamic_on_tertiary_fixed_variant = 2131100096;
			
			public const int m3_sys_color_dynamic_primary_fixed = 2131100097;
			
			public const int m3_sys_color_dynamic_primary_fixed_dim = 2131100098;
			
			public const int m3_sys_color_dynamic_secondary_fixed = 2131100099;
			
			public const int m3_sys_color_dynamic_secondary_fixed_dim = 2131100100;
			
			public const int m3_sys_color_dynamic_tertiary_fixed = 2131100101;
			
			public const int m3_sys_color_dynamic_tertiary_fixed_dim = 2131100102;
			
			public const int m3_sys_color_light_background = 2131100103;
			
			public const int m3_sys_color_light_error = 2131100104;
			
			public const int m3_sys_color_light_error_container = 2131100105;
			
			public const int m3_sys_color_light_inverse_on_surface = 2131100106;
			
			public const int m3_sys_color_light_inverse_primary = 2131100107;
			
			public const int m3_sys_color_light_inverse_surface = 2131100108;
			
			public const int m3_sys_color_light_on_background = 2131100109;
			
			public const int m3_sys_color_light_on_error = 2131100110;
			
			public const int m3_sys_color_light_on_error_container = 2131100111;
			
			public const int m3_sys_color_light_on_primary = 2131100112;
			
			public const int m3_sys_color_light_on_primary_container = 2131100113;
			
			public const int m3_sys_color_light_on_secondary = 2131100114;
			
			public const int m3_sys_color_light_on_secondary_container = 2131100115;
			
			public const int m3_sys_color_light_on_surface = 2131100116;
			
			public const int m3_sys_color_light_on_surface_variant = 2131100117;
			
			public const int m3_sys_color_light_on_tertiary = 2131100118;
			
			public const int m3_sys_color_light_on_tertiary_container = 2131100119;
			
			public const int m3_sys_color_light_outline = 2131100120;
			
			public const int m3_sys_color_light_outline_variant = 2131100121;
			
			public const int m3_sys_color_light_primary = 2131100122;
			
			public const int m3_sys_color_light_primary_container = 2131100123;
			
			public const int m3_sys_color_light_secondary = 2131100124;
			
			public const int m3_sys_color_light_secondary_container = 2131100125;
			
			public const int m3_sys_color_light_surface = 2131100126;
			
			public const int m3_sys_color_light_surface_bright = 2131100127;
			
			public const int m3_sys_color_light_surface_container = 2131100128;
			
			public const int m3_sys_color_light_surface_container_high = 2131100129;
			
			public const int m3_sys_color_light_surface_container_highest = 2131100130;
			
			public const int m3_sys_color_light_surface_container_low = 2131100131;
			
			public const int m3_sys_color_light_surface_container_lowest = 2131100132;
			
			public const int m3_sys_color_light_surface_dim = 2131100133;
			
			public const int m3_sys_color_light_surface_variant = 2131100134;
			
			public const int m3_sys_color_light_tertiary = 2131100135;
			
			public const int m3_sys_color_light_tertiary_container = 2131100136;
			
			public const int m3_sys_color_on_primary_fixed = 2131100137;
			
			public const int m3_sys_color_on_primary_fixed_variant = 2131100138;
			
			public const int m3_sys_color_on_secondary_fixed = 2131100139;
			
			public const int m3_sys_color_on_secondary_fixed_variant = 2131100140;
			
			public const int m3_sys_color_on_tertiary_fixed = 2131100141;
			
			public const int m3_sys_color_on_tertiary_fixed_variant = 2131100142;
			
			public const int m3_sys_color_primary_fixed = 2131100143;
			
			public const int m3_sys_color_primary_fixed_dim = 2131100144;
			
			public const int m3_sys_color_secondary_fixed = 2131100145;
			
			public const int m3_sys_color_secondary_fixed_dim = 2131100146;
			
			public const int m3_sys_color_tertiary_fixed = 2131100147;
			
			public const int m3_sys_color_tertiary_fixed_dim = 2131100148;
			
			public const int m3_tabs_icon_color = 2131100149;
			
			public const int m3_tabs_icon_color_secondary = 2131100150;
			
			public const int m3_tabs_ripple_color = 2131100151;
			
			public const int m3_tabs_ripple_color_secondary = 2131100152;
			
			public const int m3_tabs_text_color = 2131100153;
			
			public const int m3_tabs_text_color_secondary = 2131100154;
			
			public const int m3_textfield_filled_background_color = 2131100158;
			
			public const int m3_textfield_indicator_text_color = 2131100159;
			
			public const int m3_textfield_input_text_color = 2131100160;
			
			public const int m3_textfield_label_color = 2131100161;
			
			public const int m3_textfield_stroke_color = 2131100162;
			
			public const int m3_text_button_background_color_selector = 2131100155;
			
			public const int m3_text_button_foreground_color_selector = 2131100156;
			
			public const int m3_text_button_ripple_color_selector = 2131100157;
			
			public const int m3_timepicker_button_background_color = 2131100163;
			
			public const int m3_timepicker_button_ripple_color = 2131100164;
			
			public const int m3_timepicker_button_text_color = 2131100165;
			
			public const int m3_timepicker_clock_text_color = 2131100166;
			
			public const int m3_timepicker_display_background_color = 2131100167;
			
			public const int m3_timepicker_display_ripple_color = 2131100168;
			
			public const int m3_timepicker_display_text_color = 2131100169;
			
			public const int m3_timepicker_secondary_text_button_ripple_color = 2131100170;
			
			public const int m3_timepicker_secondary_text_button_text_color = 2131100171;
			
			public const int m3_timepicker_time_input_stroke_color = 2131100172;
			
			public const int m3_tonal_button_ripple_color_selector = 2131100173;
			
			public const int material_blue_grey_800 = 2131100174;
			
			public const int material_blue_grey_900 = 2131100175;
			
			public const int material_blue_grey_950 = 2131100176;
			
			public const int material_cursor_color = 2131100177;
			
			public const int material_deep_teal_200 = 2131100178;
			
			public const int material_deep_teal_500 = 2131100179;
			
			public const int material_divider_color = 2131100180;
			
			public const int material_dynamic_neutral0 = 2131100181;
			
			public const int material_dynamic_neutral10 = 2131100182;
			
			public const int material_dynamic_neutral100 = 2131100183;
			
			public const int material_dynamic_neutral20 = 2131100184;
			
			public const int material_dynamic_neutral30 = 2131100185;
			
			public const int material_dynamic_neutral40 = 2131100186;
			
			public const int material_dynamic_neutral50 = 2131100187;
			
			public const int material_dynamic_neutral60 = 2131100188;
			
			public const int material_dynamic_neutral70 = 2131100189;
			
			public const int material_dynamic_neutral80 = 2131100190;
			
			public const int material_dynamic_neutral90 = 2131100191;
			
			public const int material_dynamic_neutral95 = 2131100192;
			
			public const int material_dynamic_neutral99 = 2131100193;
			
			public const int material_dynamic_neutral_variant0 = 2131100194;
			
			public const int material_dynamic_neutral_variant10 = 2131100195;
			
			public const int material_dynamic_neutral_variant100 = 2131100196;
			
			public const int material_dynamic_neutral_variant20 = 2131100197;
			
			public const int material_dynamic_neutral_variant30 = 2131100198;
			
			public const int material_dynamic_neutral_variant40 = 2131100199;
			
			public const int material_dynamic_neutral_variant50 = 2131100200;
			
			public const int material_dynamic_neutral_variant60 = 2131100201;
			
			public const int material_dynamic_neutral_variant70 = 2131100202;
			
			public const int material_dynamic_neutral_variant80 = 2131100203;
			
			public const int material_dynamic_neutral_variant90 = 2131100204;
			
			public const int material_dynamic_neutral_variant95 = 2131100205;
			
			public const int material_dynamic_neutral_variant99 = 2131100206;
			
			public const int material_dynamic_primary0 = 2131100207;
			
			public const int material_dynamic_primary10 = 2131100208;
			
			public const int material_dynamic_primary100 = 2131100209;
			
			public const int material_dynamic_primary20 = 2131100210;
			
			public const int material_dynamic_primary30 = 2131100211;
			
			public const int material_dynamic_primary40 = 2131100212;
			
			public const int material_dynamic_primary50 = 2131100213;
			
			public const int material_dynamic_primary60 = 2131100214;
			
			public const int material_dynamic_primary70 = 2131100215;
			
			public const int material_dynamic_primary80 = 2131100216;
			
			public const int material_dynamic_primary90 = 2131100217;
			
			public const int material_dynamic_primary95 = 2131100218;
			
			public const int material_dynamic_primary99 = 2131100219;
			
			public const int material_dynamic_secondary0 = 2131100220;
			
			public const int material_dynamic_secondary10 = 2131100221;
			
			public const int material_dynamic_secondary100 = 2131100222;
			
			public const int material_dynamic_secondary20 = 2131100223;
			
			public const int material_dynamic_secondary30 = 2131100224;
			
			public const int material_dynamic_secondary40 = 2131100225;
			
			public const int material_dynamic_secondary50 = 2131100226;
			
			public const int material_dynamic_secondary60 = 2131100227;
			
			public const int material_dynamic_secondary70 = 2131100228;
			
			public const int material_dynamic_secondary80 = 2131100229;
			
			public const int material_dynamic_secondary90 = 2131100230;
			
			public const int material_dynamic_secondary95 = 2131100231;
			
			public const int material_dynamic_secondary99 = 2131100232;
			
			public const int material_dynamic_tertiary0 = 2131100233;
			
			public const int material_dynamic_tertiary10 = 2131100234;
			
			public const int material_dynamic_tertiary100 = 2131100235;
			
			public const int material_dynamic_tertiary20 = 2131100236;
			
			public const int material_dynamic_tertiary30 = 2131100237;
			
			public const int material_dynamic_tertiary40 = 2131100238;
			
			public const int material_dynamic_tertiary50 = 2131100239;
			
			public const int material_dynamic_tertiary60 = 2131100240;
			
			public const int material_dynamic_tertiary70 = 2131100241;
			
			public const int material_dynamic_tertiary80 = 2131100242;
			
			public const int material_dynamic_tertiary90 = 2131100243;
			
			public const int material_dynamic_tertiary95 = 2131100244;
			
			public const int material_dynamic_tertiary99 = 2131100245;
			
			public const int material_grey_100 = 2131100246;
			
			public const int material_grey_300 = 2131100247;
			
			public const int material_grey_50 = 2131100248;
			
			public const int material_grey_600 = 2131100249;
			
			public const int material_grey_800 = 2131100250;
			
			public const int material_grey_850 = 2131100251;
			
			public const int material_grey_900 = 2131100252;
			
			public const int material_harmonized_color_error = 2131100253;
			
			public const int material_harmonized_color_error_container = 2131100254;
			
			public const int material_harmonized_color_on_error = 2131100255;
			
			public const int material_harmonized_color_on_error_container = 2131100256;
			
			public const int material_on_background_disabled = 2131100257;
			
			public const int material_on_background_emphasis_high_type = 2131100258;
			
			public const int material_on_background_emphasis_medium = 2131100259;
			
			public const int material_on_primary_disabled = 2131100260;
			
			public const int material_on_primary_emphasis_high_type = 2131100261;
			
			public const int material_on_primary_emphasis_medium = 2131100262;
			
			public const int material_on_surface_disabled = 2131100263;
			
			public const int material_on_surface_emphasis_high_type = 2131100264;
			
			public const int material_on_surface_emphasis_medium = 2131100265;
			
			public const int material_on_surface_stroke = 2131100266;
			
			public const int material_personalized_color_background = 2131100269;
			
			public const int material_personalized_color_control_activated = 2131100270;
			
			public const int material_personalized_color_control_highlight = 2131100271;
			
			public const int material_personalized_color_control_normal = 2131100272;
			
			public const int material_personalized_color_error = 2131100273;
			
			public const int material_personalized_color_error_container = 2131100274;
			
			public const int material_personalized_color_on_background = 2131100275;
			
			public const int material_personalized_color_on_error = 2131100276;
			
			public const int material_personalized_color_on_error_container = 2131100277;
			
			public const int material_personalized_color_on_primary = 2131100278;
			
			public const int material_personalized_color_on_primary_container = 2131100279;
			
			public const int material_personalized_color_on_secondary = 2131100280;
			
			public const int material_personalized_color_on_secondary_container = 2131100281;
			
			public const int material_personalized_color_on_surface = 2131100282;
			
			public const int material_personalized_color_on_surface_inverse = 2131100283;
			
			public const int material_personalized_color_on_surface_variant = 2131100284;
			
			public const int material_personalized_color_on_tertiary = 2131100285;
			
			public const int material_personalized_color_on_tertiary_container = 2131100286;
			
			public const int material_personalized_color_outline = 2131100287;
			
			public const int material_personalized_color_outline_variant = 2131100288;
			
			public const int material_personalized_color_primary = 2131100289;
			
			public const int material_personalized_color_primary_container = 2131100290;
			
			public const int material_personalized_color_primary_inverse = 2131100291;
			
			public const int material_personalized_color_primary_text = 2131100292;
			
			public const int material_personalized_color_primary_text_inverse = 2131100293;
			
			public const int material_personalized_color_secondary = 2131100294;
			
			public const int material_personalized_color_secondary_container = 2131100295;
			
			public const int material_personalized_color_secondary_text = 2131100296;
			
			public const int material_personalized_color_secondary_text_inverse = 2131100297;
			
			public const int material_personalized_color_surface = 2131100298;
			
			public const int material_personalized_color_surface_bright = 2131100299;
			
			public const int material_personalized_color_surface_container = 2131100300;
			
			public const int material_personalized_color_surface_container_high = 2131100301;
			
			public const int material_personalized_color_surface_container_highest = 2131100302;
			
			public const int material_personalized_color_surface_container_low = 2131100303;
			
			public const int material_personalized_color_surface_container_lowest = 2131100304;
			
			public const int material_personalized_color_surface_dim = 2131100305;
			
			public const int material_personalized_color_surface_inverse = 2131100306;
			
			public const int material_personalized_color_surface_variant = 2131100307;
			
			public const int material_personalized_color_tertiary = 2131100308;
			
			public const int material_personalized_color_tertiary_container = 2131100309;
			
			public const int material_personalized_color_text_hint_foreground_inverse = 2131100310;
			
			public const int material_personalized_color_text_primary_inverse = 2131100311;
			
			public const int material_personalized_color_text_primary_inverse_disable_only = 2131100312;
			
			public const int material_personalized_color_text_secondary_and_tertiary_inverse = 2131100313;
			
			public const int material_personalized_color_text_secondary_and_tertiary_inverse_disabled = 2131100314;
			
			public const int material_personalized_hint_foreground = 2131100315;
			
			public const int material_personalized_hint_foreground_inverse = 2131100316;
			
			public const int material_personalized_primary_inverse_text_disable_only = 2131100317;
			
			public const int material_personalized_primary_text_disable_only = 2131100318;
			
			public const int material_personalized__highlighted_text = 2131100267;
			
			public const int material_personalized__highlighted_text_inverse = 2131100268;
			
			public const int material_slider_active_tick_marks_color = 2131100319;
			
			public const int material_slider_active_track_color = 2131100320;
			
			public const int material_slider_halo_color = 2131100321;
			
			public const int material_slider_inactive_tick_marks_color = 2131100322;
			
			public const int material_slider_inactive_track_color = 2131100323;
			
			public const int material_slider_thumb_color = 2131100324;
			
			public const int material_timepicker_button_background = 2131100325;
			
			public const int material_timepicker_button_stroke = 2131100326;
			
			public const int material_timepicker_clockface = 2131100328;
			
			public const int material_timepicker_clock_text_color = 2131100327;
			
			public const int material_timepicker_modebutton_tint = 2131100329;
			
			public const int mediumGray = 2131100330;
			
			public const int mtrl_btn_bg_color_selector = 2131100331;
			
			public const int mtrl_btn_ripple_color = 2131100332;
			
			public const int mtrl_btn_stroke_color_selector = 2131100333;
			
			public const int mtrl_btn_text_btn_bg_color_selector = 2131100334;
			
			public const int mtrl_btn_text_btn_ripple_color = 2131100335;
			
			public const int mtrl_btn_text_color_disabled = 2131100336;
			
			public const int mtrl_btn_text_color_selector = 2131100337;
			
			public const int mtrl_btn_transparent_bg_color = 2131100338;
			
			public const int mtrl_calendar_item_stroke_color = 2131100339;
			
			public const int mtrl_calendar_selected_range = 2131100340;
			
			public const int mtrl_card_view_foreground = 2131100341;
			
			public const int mtrl_card_view_ripple = 2131100342;
			
			public const int mtrl_chip_background_color = 2131100343;
			
			public const int mtrl_chip_close_icon_tint = 2131100344;
			
			public const int mtrl_chip_surface_color = 2131100345;
			
			public const int mtrl_chip_text_color = 2131100346;
			
			public const int mtrl_choice_chip_background_color = 2131100347;
			
			public const int mtrl_choice_chip_ripple_color = 2131100348;
			
			public const int mtrl_choice_chip_text_color = 2131100349;
			
			public const int mtrl_error = 2131100350;
			
			public const int mtrl_fab_bg_color_selector = 2131100351;
			
			public const int mtrl_fab_icon_text_color_selector = 2131100352;
			
			public const int mtrl_fab_ripple_color = 2131100353;
			
			public const int mtrl_filled_background_color = 2131100354;
			
			public const int mtrl_filled_icon_tint = 2131100355;
			
			public const int mtrl_filled_stroke_color = 2131100356;
			
			public const int mtrl_indicator_text_color = 2131100357;
			
			public const int mtrl_navigation_bar_colored_item_tint = 2131100358;
			
			public const int mtrl_navigation_bar_colored_ripple_color = 2131100359;
			
			public const int mtrl_navigation_bar_item_tint = 2131100360;
			
			public const int mtrl_navigation_bar_ripple_color = 2131100361;
			
			public const int mtrl_navigation_item_background_color = 2131100362;
			
			public const int mtrl_navigation_item_icon_tint = 2131100363;
			
			public const int mtrl_navigation_item_text_color = 2131100364;
			
			public const int mtrl_on_primary_text_btn_text_color_selector = 2131100365;
			
			public const int mtrl_on_surface_ripple_color = 2131100366;
			
			public const int mtrl_outlined_icon_tint = 2131100367;
			
			public const int mtrl_outlined_stroke_color = 2131100368;
			
			public const int mtrl_popupmenu_overlay_color = 2131100369;
			
			public const int mtrl_scrim_color = 2131100370;
			
			public const int mtrl_switch_thumb_icon_tint = 2131100371;
			
			public const int mtrl_switch_thumb_tint = 2131100372;
			
			public const int mtrl_switch_track_decoration_tint = 2131100373;
			
			public const int mtrl_switch_track_tint = 2131100374;
			
			public const int mtrl_tabs_colored_ripple_color = 2131100375;
			
			public const int mtrl_tabs_icon_color_selector = 2131100376;
			
			public const int mtrl_tabs_icon_color_selector_colored = 2131100377;
			
			public const int mtrl_tabs_legacy_text_color_selector = 2131100378;
			
			public const int mtrl_tabs_ripple_color = 2131100379;
			
			public const int mtrl_textinput_default_box_stroke_color = 2131100381;
			
			public const int mtrl_textinput_disabled_color = 2131100382;
			
			public const int mtrl_textinput_filled_box_default_background_color = 2131100383;
			
			public const int mtrl_textinput_focused_box_stroke_color = 2131100384;
			
			public const int mtrl_textinput_hovered_box_stroke_color = 2131100385;
			
			public const int mtrl_text_btn_text_color_selector = 2131100380;
			
			public const int notification_action_color_filter = 2131100386;
			
			public const int notification_icon_bg_color = 2131100387;
			
			public const int offBlack = 2131100388;
			
			public const int offWhite = 2131100389;
			
			public const int primary_dark_material_dark = 2131100390;
			
			public const int primary_dark_material_light = 2131100391;
			
			public const int primary_material_dark = 2131100392;
			
			public const int primary_material_light = 2131100393;
			
			public const int primary_text_default_material_dark = 2131100394;
			
			public const int primary_text_default_material_light = 2131100395;
			
			public const int primary_text_disabled_material_dark = 2131100396;
			
			public const int primary_text_disabled_material_light = 2131100397;
			
			public const int ripple_material_dark = 2131100398;
			
			public const int ripple_material_light = 2131100399;
			
			public const int searchViewMaskDark = 2131100400;
			
			public const int searchViewMaskLight = 2131100401;
			
			public const int secondary_text_default_material_dark = 2131100402;
			
			public const int secondary_text_default_material_light = 2131100403;
			
			public const int secondary_text_disabled_material_dark = 2131100404;
			
			public const int secondary_text_disabled_material_light = 2131100405;
			
			public const int statusBarColor = 2131100406;
			
			public const int switch_thumb_disabled_material_dark = 2131100407;
			
			public const int switch_thumb_disabled_material_light = 2131100408;
			
			public const int switch_thumb_material_dark = 2131100409;
			
			public const int switch_thumb_material_light = 2131100410;
			
			public const int switch_thumb_normal_material_dark = 2131100411;
			
			public const int switch_thumb_normal_material_light = 2131100412;
			
			public const int tooltip_background_dark = 2131100413;
			
			public const int tooltip_background_light = 2131100414;
			
			public const int transparent = 2131100415;
			
			public const int white = 2131100416;
		}
	}
}
#pragma warning restore 1591
