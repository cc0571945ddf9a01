namespace Com.TalmeRex.Launcher.WinX {
	
	
	public partial class Resource {
		
		public partial class Dimension {
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f080028
			public const int abc_ab_share_pack_mtrl_alpha = 2131230760;
			
			// aapt resource value: 0x7f080029
			public const int abc_action_bar_item_background_material = 2131230761;
			
			// aapt resource value: 0x7f08002a
			public const int abc_btn_borderless_material = 2131230762;
			
			// aapt resource value: 0x7f08002b
			public const int abc_btn_check_material = 2131230763;
			
			// aapt resource value: 0x7f08002c
			public const int abc_btn_check_material_anim = 2131230764;
			
			// aapt resource value: 0x7f08002d
			public const int abc_btn_check_to_on_mtrl_000 = 2131230765;
			
			// aapt resource value: 0x7f08002e
			public const int abc_btn_check_to_on_mtrl_015 = 2131230766;
			
			// aapt resource value: 0x7f08002f
			public const int abc_btn_colored_material = 2131230767;
			
			// aapt resource value: 0x7f080030
			public const int abc_btn_default_mtrl_shape = 2131230768;
			
			// aapt resource value: 0x7f080031
			public const int abc_btn_radio_material = 2131230769;
			
			// aapt resource value: 0x7f080032
			public const int abc_btn_radio_material_anim = 2131230770;
			
			// aapt resource value: 0x7f080033
			public const int abc_btn_radio_to_on_mtrl_000 = 2131230771;
			
			// aapt resource value: 0x7f080034
			public const int abc_btn_radio_to_on_mtrl_015 = 2131230772;
			
			// aapt resource value: 0x7f080035
			public const int abc_btn_switch_to_on_mtrl_00001 = 2131230773;
			
			// aapt resource value: 0x7f080036
			public const int abc_btn_switch_to_on_mtrl_00012 = 2131230774;
			
			// aapt resource value: 0x7f080037
			public const int abc_cab_background_internal_bg = 2131230775;
			
			// aapt resource value: 0x7f080038
			public const int abc_cab_background_top_material = 2131230776;
			
			// aapt resource value: 0x7f080039
			public const int abc_cab_background_top_mtrl_alpha = 2131230777;
			
			// aapt resource value: 0x7f08003a
			public const int abc_control_background_material = 2131230778;
			
			// aapt resource value: 0x7f08003b
			public const int abc_dialog_material_background = 2131230779;
			
			// aapt resource value: 0x7f08003c
			public const int abc_edit_text_material = 2131230780;
			
			// aapt resource value: 0x7f08003d
			public const int abc_ic_ab_back_material = 2131230781;
			
			// aapt resource value: 0x7f08003e
			public const int abc_ic_arrow_drop_right_black_24dp = 2131230782;
			
			// aapt resource value: 0x7f08003f
			public const int abc_ic_clear_material = 2131230783;
			
			// aapt resource value: 0x7f080040
			public const int abc_ic_commit_search_api_mtrl_alpha = 2131230784;
			
			// aapt resource value: 0x7f080041
			public const int abc_ic_go_search_api_material = 2131230785;
			
			// aapt resource value: 0x7f080042
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2131230786;
			
			// aapt resource value: 0x7f080043
			public const int abc_ic_menu_cut_mtrl_alpha = 2131230787;
			
			// aapt resource value: 0x7f080044
			public const int abc_ic_menu_overflow_material = 2131230788;
			
			// aapt resource value: 0x7f080045
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2131230789;
			
			// aapt resource value: 0x7f080046
			public const int abc_ic_menu_selectall_mtrl_alpha = 2131230790;
			
			// aapt resource value: 0x7f080047
			public const int abc_ic_menu_share_mtrl_alpha = 2131230791;
			
			// aapt resource value: 0x7f080048
			public const int abc_ic_search_api_material = 2131230792;
			
			// aapt resource value: 0x7f080049
			public const int abc_ic_voice_search_api_material = 2131230793;
			
			// aapt resource value: 0x7f08004a
			public const int abc_item_background_holo_dark = 2131230794;
			
			// aapt resource value: 0x7f08004b
			public const int abc_item_background_holo_light = 2131230795;
			
			// aapt resource value: 0x7f08004c
			public const int abc_list_divider_material = 2131230796;
			
			// aapt resource value: 0x7f08004d
			public const int abc_list_divider_mtrl_alpha = 2131230797;
			
			// aapt resource value: 0x7f08004e
			public const int abc_list_focused_holo = 2131230798;
			
			// aapt resource value: 0x7f08004f
			public const int abc_list_longpressed_holo = 2131230799;
			
			// aapt resource value: 0x7f080050
			public const int abc_list_pressed_holo_dark = 2131230800;
			
			// aapt resource value: 0x7f080051
			public const int abc_list_pressed_holo_light = 2131230801;
			
			// aapt resource value: 0x7f080052
			public const int abc_list_selector_background_transition_holo_dark = 2131230802;
			
			// aapt resource value: 0x7f080053
			public const int abc_list_selector_background_transition_holo_light = 2131230803;
			
			// aapt resource value: 0x7f080054
			public const int abc_list_selector_disabled_holo_dark = 2131230804;
			
			// aapt resource value: 0x7f080055
			public const int abc_list_selector_disabled_holo_light = 2131230805;
			
			// aapt resource value: 0x7f080056
			public const int abc_list_selector_holo_dark = 2131230806;
			
			// aapt resource value: 0x7f080057
			public const int abc_list_selector_holo_light = 2131230807;
			
			// aapt resource value: 0x7f080058
			public const int abc_menu_hardkey_panel_mtrl_mult = 2131230808;
			
			// aapt resource value: 0x7f080059
			public const int abc_popup_background_mtrl_mult = 2131230809;
			
			// aapt resource value: 0x7f08005a
			public const int abc_ratingbar_indicator_material = 2131230810;
			
			// aapt resource value: 0x7f08005b
			public const int abc_ratingbar_material = 2131230811;
			
			// aapt resource value: 0x7f08005c
			public const int abc_ratingbar_small_material = 2131230812;
			
			// aapt resource value: 0x7f08005d
			public const int abc_scrubber_control_off_mtrl_alpha = 2131230813;
			
			// aapt resource value: 0x7f08005e
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131230814;
			
			// aapt resource value: 0x7f08005f
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131230815;
			
			// aapt resource value: 0x7f080060
			public const int abc_scrubber_primary_mtrl_alpha = 2131230816;
			
			// aapt resource value: 0x7f080061
			public const int abc_scrubber_track_mtrl_alpha = 2131230817;
			
			// aapt resource value: 0x7f080062
			public const int abc_seekbar_thumb_material = 2131230818;
			
			// aapt resource value: 0x7f080063
			public const int abc_seekbar_tick_mark_material = 2131230819;
			
			// aapt resource value: 0x7f080064
			public const int abc_seekbar_track_material = 2131230820;
			
			// aapt resource value: 0x7f080065
			public const int abc_spinner_mtrl_am_alpha = 2131230821;
			
			// aapt resource value: 0x7f080066
			public const int abc_spinner_textfield_background_material = 2131230822;
			
			// aapt resource value: 0x7f080067
			public const int abc_star_black_48dp = 2131230823;
			
			// aapt resource value: 0x7f080068
			public const int abc_star_half_black_48dp = 2131230824;
			
			// aapt resource value: 0x7f080069
			public const int abc_switch_thumb_material = 2131230825;
			
			// aapt resource value: 0x7f08006a
			public const int abc_switch_track_mtrl_alpha = 2131230826;
			
			// aapt resource value: 0x7f08006b
			public const int abc_tab_indicator_material = 2131230827;
			
			// aapt resource value: 0x7f08006c
			public const int abc_tab_indicator_mtrl_alpha = 2131230828;
			
			// aapt resource value: 0x7f080071
			public const int abc_textfield_activated_mtrl_alpha = 2131230833;
			
			// aapt resource value: 0x7f080072
			public const int abc_textfield_default_mtrl_alpha = 2131230834;
			
			// aapt resource value: 0x7f080073
			public const int abc_textfield_search_activated_mtrl_alpha = 2131230835;
			
			// aapt resource value: 0x7f080074
			public const int abc_textfield_search_default_mtrl_alpha = 2131230836;
			
			// aapt resource value: 0x7f080075
			public const int abc_textfield_search_material = 2131230837;
			
			// aapt resource value: 0x7f08006d
			public const int abc_text_cursor_material = 2131230829;
			
			// aapt resource value: 0x7f08006e
			public const int abc_text_select_handle_left_mtrl = 2131230830;
			
			// aapt resource value: 0x7f08006f
			public const int abc_text_select_handle_middle_mtrl = 2131230831;
			
			// aapt resource value: 0x7f080070
			public const int abc_text_select_handle_right_mtrl = 2131230832;
			
			// aapt resource value: 0x7f080076
			public const int abc_vector_test = 2131230838;
			
			// aapt resource value: 0x7f080077
			public const int apkFile = 2131230839;
			
			// aapt resource value: 0x7f080078
			public const int audioFile = 2131230840;
			
			// aapt resource value: 0x7f080079
			public const int audioFolder = 2131230841;
			
			// aapt resource value: 0x7f08007a
			public const int avd_hide_password = 2131230842;
			
			// aapt resource value: 0x7f08007b
			public const int avd_show_password = 2131230843;
			
			// aapt resource value: 0x7f08007c
			public const int btn_checkbox_checked_mtrl = 2131230844;
			
			// aapt resource value: 0x7f08007d
			public const int btn_checkbox_checked_to_unchecked_mtrl_animation = 2131230845;
			
			// aapt resource value: 0x7f08007e
			public const int btn_checkbox_unchecked_mtrl = 2131230846;
			
			// aapt resource value: 0x7f08007f
			public const int btn_checkbox_unchecked_to_checked_mtrl_animation = 2131230847;
			
			// aapt resource value: 0x7f080080
			public const int btn_radio_off_mtrl = 2131230848;
			
			// aapt resource value: 0x7f080081
			public const int btn_radio_off_to_on_mtrl_animation = 2131230849;
			
			// aapt resource value: 0x7f080082
			public const int btn_radio_on_mtrl = 2131230850;
			
			// aapt resource value: 0x7f080083
			public const int btn_radio_on_to_off_mtrl_animation = 2131230851;
			
			// aapt resource value: 0x7f080084
			public const int calendarIcon = 2131230852;
			
			// aapt resource value: 0x7f080085
			public const int cDrive = 2131230853;
			
			// aapt resource value: 0x7f080086
			public const int cssFile = 2131230854;
			
			// aapt resource value: 0x7f080087
			public const int design_fab_background = 2131230855;
			
			// aapt resource value: 0x7f080088
			public const int design_ic_visibility = 2131230856;
			
			// aapt resource value: 0x7f080089
			public const int design_ic_visibility_off = 2131230857;
			
			// aapt resource value: 0x7f08008a
			public const int design_password_eye = 2131230858;
			
			// aapt resource value: 0x7f08008b
			public const int design_snackbar_background = 2131230859;
			
			// aapt resource value: 0x7f08008c
			public const int desktopFolder = 2131230860;
			
			// aapt resource value: 0x7f08008d
			public const int dllFile = 2131230861;
			
			// aapt resource value: 0x7f08008e
			public const int documentsFolder = 2131230862;
			
			// aapt resource value: 0x7f08008f
			public const int downloadFolder = 2131230863;
			
			// aapt resource value: 0x7f080090
			public const int drive = 2131230864;
			
			// aapt resource value: 0x7f080091
			public const int emailFile = 2131230865;
			
			// aapt resource value: 0x7f080092
			public const int emptyFolder = 2131230866;
			
			// aapt resource value: 0x7f080093
			public const int excelFile = 2131230867;
			
			// aapt resource value: 0x7f080094
			public const int exeFile = 2131230868;
			
			// aapt resource value: 0x7f080095
			public const int fontFile = 2131230869;
			
			// aapt resource value: 0x7f080096
			public const int FullFolder = 2131230870;
			
			// aapt resource value: 0x7f080097
			public const int genericFile = 2131230871;
			
			// aapt resource value: 0x7f080098
			public const int htmlFile = 2131230872;
			
			// aapt resource value: 0x7f080099
			public const int ic_arrow_back_black_24 = 2131230873;
			
			// aapt resource value: 0x7f08009a
			public const int ic_call_answer = 2131230874;
			
			// aapt resource value: 0x7f08009b
			public const int ic_call_answer_low = 2131230875;
			
			// aapt resource value: 0x7f08009c
			public const int ic_call_answer_video = 2131230876;
			
			// aapt resource value: 0x7f08009d
			public const int ic_call_answer_video_low = 2131230877;
			
			// aapt resource value: 0x7f08009e
			public const int ic_call_decline = 2131230878;
			
			// aapt resource value: 0x7f08009f
			public const int ic_call_decline_low = 2131230879;
			
			// aapt resource value: 0x7f0800a0
			public const int ic_clear_black_24 = 2131230880;
			
			// aapt resource value: 0x7f0800a1
			public const int ic_clock_black_24dp = 2131230881;
			
			// aapt resource value: 0x7f0800a2
			public const int ic_keyboard_black_24dp = 2131230882;
			
			// aapt resource value: 0x7f0800a3
			public const int ic_launcher_icon = 2131230883;
			
			// aapt resource value: 0x7f0800a4
			public const int ic_m3_chip_check = 2131230884;
			
			// aapt resource value: 0x7f0800a5
			public const int ic_m3_chip_checked_circle = 2131230885;
			
			// aapt resource value: 0x7f0800a6
			public const int ic_m3_chip_close = 2131230886;
			
			// aapt resource value: 0x7f0800a7
			public const int ic_mtrl_checked_circle = 2131230887;
			
			// aapt resource value: 0x7f0800a8
			public const int ic_mtrl_chip_checked_black = 2131230888;
			
			// aapt resource value: 0x7f0800a9
			public const int ic_mtrl_chip_checked_circle = 2131230889;
			
			// aapt resource value: 0x7f0800aa
			public const int ic_mtrl_chip_close_circle = 2131230890;
			
			// aapt resource value: 0x7f0800ab
			public const int ic_search_black_24 = 2131230891;
			
			// aapt resource value: 0x7f0800ac
			public const int imageFile = 2131230892;
			
			// aapt resource value: 0x7f0800ad
			public const int imageFolder = 2131230893;
			
			// aapt resource value: 0x7f0800ae
			public const int renvarex_logo = 2131230894;
			
			// aapt resource value: 0x7f0800af
			public const int listItemSelector = 2131230895;
			
			// aapt resource value: 0x7f0800b0
			public const int lockedFolderEmpty = 2131230896;
			
			// aapt resource value: 0x7f0800b1
			public const int lockedFolderFull = 2131230897;
			
			// aapt resource value: 0x7f0800b2
			public const int m3_appbar_background = 2131230898;
			
			// aapt resource value: 0x7f0800b3
			public const int m3_avd_hide_password = 2131230899;
			
			// aapt resource value: 0x7f0800b4
			public const int m3_avd_show_password = 2131230900;
			
			// aapt resource value: 0x7f0800b5
			public const int m3_bottom_sheet_drag_handle = 2131230901;
			
			// aapt resource value: 0x7f0800b6
			public const int m3_password_eye = 2131230902;
			
			// aapt resource value: 0x7f0800b7
			public const int m3_popupmenu_background_overlay = 2131230903;
			
			// aapt resource value: 0x7f0800b8
			public const int m3_radiobutton_ripple = 2131230904;
			
			// aapt resource value: 0x7f0800b9
			public const int m3_selection_control_ripple = 2131230905;
			
			// aapt resource value: 0x7f0800ba
			public const int m3_tabs_background = 2131230906;
			
			// aapt resource value: 0x7f0800bb
			public const int m3_tabs_line_indicator = 2131230907;
			
			// aapt resource value: 0x7f0800bc
			public const int m3_tabs_rounded_line_indicator = 2131230908;
			
			// aapt resource value: 0x7f0800bd
			public const int m3_tabs_transparent_background = 2131230909;
			
			// aapt resource value: 0x7f0800be
			public const int material_cursor_drawable = 2131230910;
			
			// aapt resource value: 0x7f0800bf
			public const int material_ic_calendar_black_24dp = 2131230911;
			
			// aapt resource value: 0x7f0800c0
			public const int material_ic_clear_black_24dp = 2131230912;
			
			// aapt resource value: 0x7f0800c1
			public const int material_ic_edit_black_24dp = 2131230913;
			
			// aapt resource value: 0x7f0800c2
			public const int material_ic_keyboard_arrow_left_black_24dp = 2131230914;
			
			// aapt resource value: 0x7f0800c3
			public const int material_ic_keyboard_arrow_next_black_24dp = 2131230915;
			
			// aapt resource value: 0x7f0800c4
			public const int material_ic_keyboard_arrow_previous_black_24dp = 2131230916;
			
			// aapt resource value: 0x7f0800c5
			public const int material_ic_keyboard_arrow_right_black_24dp = 2131230917;
			
			// aapt resource value: 0x7f0800c6
			public const int material_ic_menu_arrow_down_black_24dp = 2131230918;
			
			// aapt resource value: 0x7f0800c7
			public const int material_ic_menu_arrow_up_black_24dp = 2131230919;
			
			// aapt resource value: 0x7f0800c8
			public const int memory = 2131230920;
			
			// aapt resource value: 0x7f0800c9
			public const int mtrl_bottomsheet_drag_handle = 2131230921;
			
			// aapt resource value: 0x7f0800ca
			public const int mtrl_checkbox_button = 2131230922;
			
			// aapt resource value: 0x7f0800cb
			public const int mtrl_checkbox_button_checked_unchecked = 2131230923;
			
			// aapt resource value: 0x7f0800cc
			public const int mtrl_checkbox_button_icon = 2131230924;
			
			// aapt resource value: 0x7f0800cd
			public const int mtrl_checkbox_button_icon_checked_indeterminate = 2131230925;
			
			// aapt resource value: 0x7f0800ce
			public const int mtrl_checkbox_button_icon_checked_unchecked = 2131230926;
			
			// aapt resource value: 0x7f0800cf
			public const int mtrl_checkbox_button_icon_indeterminate_checked = 2131230927;
			
			// aapt resource value: 0x7f0800d0
			public const int mtrl_checkbox_button_icon_indeterminate_unchecked = 2131230928;
			
			// aapt resource value: 0x7f0800d1
			public const int mtrl_checkbox_button_icon_unchecked_checked = 2131230929;
			
			// aapt resource value: 0x7f0800d2
			public const int mtrl_checkbox_button_icon_unchecked_indeterminate = 2131230930;
			
			// aapt resource value: 0x7f0800d3
			public const int mtrl_checkbox_button_unchecked_checked = 2131230931;
			
			// aapt resource value: 0x7f0800d4
			public const int mtrl_dialog_background = 2131230932;
			
			// aapt resource value: 0x7f0800d5
			public const int mtrl_dropdown_arrow = 2131230933;
			
			// aapt resource value: 0x7f0800d6
			public const int mtrl_ic_arrow_drop_down = 2131230934;
			
			// aapt resource value: 0x7f0800d7
			public const int mtrl_ic_arrow_drop_up = 2131230935;
			
			// aapt resource value: 0x7f0800d8
			public const int mtrl_ic_cancel = 2131230936;
			
			// aapt resource value: 0x7f0800da
			public const int mtrl_ic_checkbox_checked = 2131230938;
			
			// aapt resource value: 0x7f0800db
			public const int mtrl_ic_checkbox_unchecked = 2131230939;
			
			// aapt resource value: 0x7f0800d9
			public const int mtrl_ic_check_mark = 2131230937;
			
			// aapt resource value: 0x7f0800dc
			public const int mtrl_ic_error = 2131230940;
			
			// aapt resource value: 0x7f0800dd
			public const int mtrl_ic_indeterminate = 2131230941;
			
			// aapt resource value: 0x7f0800de
			public const int mtrl_navigation_bar_item_background = 2131230942;
			
			// aapt resource value: 0x7f0800df
			public const int mtrl_popupmenu_background = 2131230943;
			
			// aapt resource value: 0x7f0800e0
			public const int mtrl_popupmenu_background_overlay = 2131230944;
			
			// aapt resource value: 0x7f0800e1
			public const int mtrl_switch_thumb = 2131230945;
			
			// aapt resource value: 0x7f0800e2
			public const int mtrl_switch_thumb_checked = 2131230946;
			
			// aapt resource value: 0x7f0800e3
			public const int mtrl_switch_thumb_checked_pressed = 2131230947;
			
			// aapt resource value: 0x7f0800e4
			public const int mtrl_switch_thumb_checked_unchecked = 2131230948;
			
			// aapt resource value: 0x7f0800e5
			public const int mtrl_switch_thumb_pressed = 2131230949;
			
			// aapt resource value: 0x7f0800e6
			public const int mtrl_switch_thumb_pressed_checked = 2131230950;
			
			// aapt resource value: 0x7f0800e7
			public const int mtrl_switch_thumb_pressed_unchecked = 2131230951;
			
			// aapt resource value: 0x7f0800e8
			public const int mtrl_switch_thumb_unchecked = 2131230952;
			
			// aapt resource value: 0x7f0800e9
			public const int mtrl_switch_thumb_unchecked_checked = 2131230953;
			
			// aapt resource value: 0x7f0800ea
			public const int mtrl_switch_thumb_unchecked_pressed = 2131230954;
			
			// aapt resource value: 0x7f0800eb
			public const int mtrl_switch_track = 2131230955;
			
			// aapt resource value: 0x7f0800ec
			public const int mtrl_switch_track_decoration = 2131230956;
			
			// aapt resource value: 0x7f0800ed
			public const int mtrl_tabs_default_indicator = 2131230957;
			
			// aapt resource value: 0x7f0800ee
			public const int navigation_empty_icon = 2131230958;
			
			// aapt resource value: 0x7f0800ef
			public const int notification_action_background = 2131230959;
			
			// aapt resource value: 0x7f0800f0
			public const int notification_bg = 2131230960;
			
			// aapt resource value: 0x7f0800f1
			public const int notification_bg_low = 2131230961;
			
			// aapt resource value: 0x7f0800f2
			public const int notification_bg_low_normal = 2131230962;
			
			// aapt resource value: 0x7f0800f3
			public const int notification_bg_low_pressed = 2131230963;
			
			// aapt resource value: 0x7f0800f4
			public const int notification_bg_normal = 2131230964;
			
			// aapt resource value: 0x7f0800f5
			public const int notification_bg_normal_pressed = 2131230965;
			
			// aapt resource value: 0x7f0800f6
			public const int notification_icon_background = 2131230966;
			
			// aapt resource value: 0x7f0800f7
			public const int notification_oversize_large_icon_bg = 2131230967;
			
			// aapt resource value: 0x7f0800f8
			public const int notification_template_icon_bg = 2131230968;
			
			// aapt resource value: 0x7f0800f9
			public const int notification_template_icon_low_bg = 2131230969;
			
			// aapt resource value: 0x7f0800fa
			public const int notification_tile_bg = 2131230970;
			
			// aapt resource value: 0x7f0800fb
			public const int notify_panel_notification_icon_bg = 2131230971;
			
			// aapt resource value: 0x7f0800fc
			public const int onedrive = 2131230972;
			
			// aapt resource value: 0x7f0800fd
			public const int onedriveFolder = 2131230973;
			
			// aapt resource value: 0x7f0800fe
			public const int pdfFile = 2131230974;
			
			// aapt resource value: 0x7f0800ff
			public const int powerpoint = 2131230975;
			
			// aapt resource value: 0x7f080100
			public const int recyleBinEmpty = 2131230976;
			
			// aapt resource value: 0x7f080101
			public const int recyleBinFull = 2131230977;
			
			// aapt resource value: 0x7f080102
			public const int rounded_rectangle = 2131230978;
			
			// aapt resource value: 0x7f080103
			public const int rounded_rectangle_buttonSize = 2131230979;
			
			// aapt resource value: 0x7f080104
			public const int startIcon = 2131230980;
			
			// aapt resource value: 0x7f080105
			public const int sysEmptyFolder = 2131230981;
			
			// aapt resource value: 0x7f080106
			public const int sysFullFolder = 2131230982;
			
			// aapt resource value: 0x7f080107
			public const int test_level_drawable = 2131230983;
			
			// aapt resource value: 0x7f080108
			public const int textFile = 2131230984;
			
			// aapt resource value: 0x7f080109
			public const int thisPC = 2131230985;
			
			// aapt resource value: 0x7f08010a
			public const int thumbnail = 2131230986;
			
			// aapt resource value: 0x7f08010b
			public const int tooltip_frame_dark = 2131230987;
			
			// aapt resource value: 0x7f08010c
			public const int tooltip_frame_light = 2131230988;
			
			// aapt resource value: 0x7f08010d
			public const int userProfilePic = 2131230989;
			
			// aapt resource value: 0x7f08010e
			public const int videoFile = 2131230990;
			
			// aapt resource value: 0x7f08010f
			public const int videoFolder = 2131230991;
			
			// aapt resource value: 0x7f080110
			public const int wallpaper1 = 2131230992;
			
			// aapt resource value: 0x7f080111
			public const int wallpaper1_thumbnail = 2131230993;
			
			// aapt resource value: 0x7f080112
			public const int wallpaper2 = 2131230994;
			
			// aapt resource value: 0x7f080113
			public const int wallpaper2_thumbnail = 2131230995;
			
			// aapt resource value: 0x7f080114
			public const int wallpaper3 = 2131230996;
			
			// aapt resource value: 0x7f080115
			public const int wallpaper3_thumbnail = 2131230997;
			
			// aapt resource value: 0x7f080116
			public const int wallpaper4 = 2131230998;
			
			// aapt resource value: 0x7f080117
			public const int wallpaper4_thumbnail = 2131230999;
			
			// aapt resource value: 0x7f080118
			public const int wallpaper5 = 2131231000;
			
			// aapt resource value: 0x7f080119
			public const int wallpaper5_thumbnail = 2131231001;
			
			// aapt resource value: 0x7f08011a
			public const int wave = 2131231002;
			
			// aapt resource value: 0x7f08011b
			public const int wordFile = 2131231003;
			
			// aapt resource value: 0x7f08011f
			public const int zipFile = 2131231007;
			
			// aapt resource value: 0x7f08011c
			public const int z_dot_active_black = 2131231004;
			
			// aapt resource value: 0x7f08011d
			public const int z_dot_active_white = 2131231005;
			
			// aapt resource value: 0x7f08011e
			public const int z_dot_inactive = 2131231006;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Font {
			
			// aapt resource value: 0x7f090000
			public const int customIcon3 = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int fluentSystemIconsRegular = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int iconifyEntypo = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int iconifyFontawesome = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int iconifyIonicons = 2131296260;
			
			// aapt resource value: 0x7f090005
			public const int iconifyMaterialCommunity = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int simplelineicons = 2131296262;
			
			static Font() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Font() {
			}
		}
	}
}
