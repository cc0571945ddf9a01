#pragma warning disable 1591

namespace Com.TalmeRex.Launcher.WinX {
	
	
	/// <summary>
	/// Helper classes that expose any resources in this library.
	/// </summary>
	public partial class Resource {
		
		public Resource() {
		}
		
		public partial class Animation {
			
			public const int abc_fade_in = 2130771968;
			
			public const int abc_fade_out = 2130771969;
			
			public const int abc_grow_fade_in_from_bottom = 2130771970;
			
			public const int abc_popup_enter = 2130771971;
			
			public const int abc_popup_exit = 2130771972;
			
			public const int abc_shrink_fade_out_from_bottom = 2130771973;
			
			public const int abc_slide_in_bottom = 2130771974;
			
			public const int abc_slide_in_top = 2130771975;
			
			public const int abc_slide_out_bottom = 2130771976;
			
			public const int abc_slide_out_top = 2130771977;
			
			public const int abc_tooltip_enter = 2130771978;
			
			public const int abc_tooltip_exit = 2130771979;
			
			public const int btn_checkbox_to_checked_box_inner_merged_animation = 2130771980;
			
			public const int btn_checkbox_to_checked_box_outer_merged_animation = 2130771981;
			
			public const int btn_checkbox_to_checked_icon_null_animation = 2130771982;
			
			public const int btn_checkbox_to_unchecked_box_inner_merged_animation = 2130771983;
			
			public const int btn_checkbox_to_unchecked_check_path_merged_animation = 2130771984;
			
			public const int btn_checkbox_to_unchecked_icon_null_animation = 2130771985;
			
			public const int btn_radio_to_off_mtrl_dot_group_animation = 2130771986;
			
			public const int btn_radio_to_off_mtrl_ring_outer_animation = 2130771987;
			
			public const int btn_radio_to_off_mtrl_ring_outer_path_animation = 2130771988;
			
			public const int btn_radio_to_on_mtrl_dot_group_animation = 2130771989;
			
			public const int btn_radio_to_on_mtrl_ring_outer_animation = 2130771990;
			
			public const int btn_radio_to_on_mtrl_ring_outer_path_animation = 2130771991;
			
			public const int collapse_to_bottom = 2130771992;
			
			public const int collapse_to_left = 2130771993;
			
			public const int collapse_to_right = 2130771994;
			
			public const int collapse_to_top = 2130771995;
			
			public const int design_bottom_sheet_slide_in = 2130771996;
			
			public const int design_bottom_sheet_slide_out = 2130771997;
			
			public const int design_snackbar_in = 2130771998;
			
			public const int design_snackbar_out = 2130771999;
			
			public const int fragment_fast_out_extra_slow_in = 2130772000;
			
			public const int linear_indeterminate_line1_head_interpolator = 2130772001;
			
			public const int linear_indeterminate_line1_tail_interpolator = 2130772002;
			
			public const int linear_indeterminate_line2_head_interpolator = 2130772003;
			
			public const int linear_indeterminate_line2_tail_interpolator = 2130772004;
			
			public const int m3_bottom_sheet_slide_in = 2130772005;
			
			public const int m3_bottom_sheet_slide_out = 2130772006;
			
			public const int m3_motion_fade_enter = 2130772007;
			
			public const int m3_motion_fade_exit = 2130772008;
			
			public const int m3_side_sheet_enter_from_left = 2130772009;
			
			public const int m3_side_sheet_enter_from_right = 2130772010;
			
			public const int m3_side_sheet_exit_to_left = 2130772011;
			
			public const int m3_side_sheet_exit_to_right = 2130772012;
			
			public const int mtrl_bottom_sheet_slide_in = 2130772013;
			
			public const int mtrl_bottom_sheet_slide_out = 2130772014;
			
			public const int mtrl_card_lowers_interpolator = 2130772015;
			
			public const int popup_hide = 2130772016;
			
			public const int popup_show = 2130772017;
			
			public const int shake_app = 2130772018;
			
			public const int slide_down_top = 2130772019;
			
			public const int slide_left = 2130772020;
			
			public const int slide_right = 2130772021;
			
			public const int slide_up = 2130772022;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Animator {
			
			public const int design_appbar_state_list_animator = 2130837504;
			
			public const int design_fab_hide_motion_spec = 2130837505;
			
			public const int design_fab_show_motion_spec = 2130837506;
			
			public const int fragment_close_enter = 2130837507;
			
			public const int fragment_close_exit = 2130837508;
			
			public const int fragment_fade_enter = 2130837509;
			
			public const int fragment_fade_exit = 2130837510;
			
			public const int fragment_open_enter = 2130837511;
			
			public const int fragment_open_exit = 2130837512;
			
			public const int m3_appbar_state_list_animator = 2130837513;
			
			public const int m3_btn_elevated_btn_state_list_anim = 2130837514;
			
			public const int m3_btn_state_list_anim = 2130837515;
			
			public const int m3_card_elevated_state_list_anim = 2130837516;
			
			public const int m3_card_state_list_anim = 2130837517;
			
			public const int m3_chip_state_list_anim = 2130837518;
			
			public const int m3_elevated_chip_state_list_anim = 2130837519;
			
			public const int m3_extended_fab_change_size_collapse_motion_spec = 2130837520;
			
			public const int m3_extended_fab_change_size_expand_motion_spec = 2130837521;
			
			public const int m3_extended_fab_hide_motion_spec = 2130837522;
			
			public const int m3_extended_fab_show_motion_spec = 2130837523;
			
			public const int m3_extended_fab_state_list_animator = 2130837524;
			
			public const int mtrl_btn_state_list_anim = 2130837525;
			
			public const int mtrl_btn_unelevated_state_list_anim = 2130837526;
			
			public const int mtrl_card_state_list_anim = 2130837527;
			
			public const int mtrl_chip_state_list_anim = 2130837528;
			
			public const int mtrl_extended_fab_change_size_collapse_motion_spec = 2130837529;
			
			public const int mtrl_extended_fab_change_size_expand_motion_spec = 2130837530;
			
			public const int mtrl_extended_fab_hide_motion_spec = 2130837531;
			
			public const int mtrl_extended_fab_show_motion_spec = 2130837532;
			
			public const int mtrl_extended_fab_state_list_animator = 2130837533;
			
			public const int mtrl_fab_hide_motion_spec = 2130837534;
			
			public const int mtrl_fab_show_motion_spec = 2130837535;
			
			public const int mtrl_fab_transformation_sheet_collapse_spec = 2130837536;
			
			public const int mtrl_fab_transformation_sheet_expand_spec = 2130837537;
			
			static Animator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animator() {
			}
		}
		
		public partial class Array {
			
			public const int folderView_options = 2130903040;
			
			public const int gesturePicker_array = 2130903041;
			
			public const int languages_array = 2130903042;
			
			public const int searchEngines_array = 2130903043;
			
			public const int taskbarPositionPicker_array = 2130903044;
			
			static Array() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array() {
			}
		}
	}
}
#pragma warning restore 1591
