/*
 * Resolves icon names to the glyph string and typeface that draw them. Seven name-to-glyph tables
 * are paired by position with seven font resources loaded from the activity, so table i is always
 * drawn with typeface i. The constructor runs Initialize, which loads the fonts and builds both
 * parallel lists; GetFontInfo then searches the tables in list order. Dispose releases the loaded
 * typefaces, after which GetFontInfo must not be called.
 */
using System;

using System.Collections.Generic;


using AndroidX.Core.Content.Resources;

using Android.App;
using Android.Graphics;
using Android.Widget;

using Com.TalmeRex.Launcher.WinX.Utility;

using AndroidResource = Com.TalmeRex.Launcher.WinX.Resource;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    /// <summary>
    /// Holds native typeface objects, so it implements IDisposable to release them. Dispose follows
    /// the standard two-level pattern.
    /// </summary>
    public class CustomFontService: IDisposable
    {
        /// <summary>
        /// Loaded fonts, index-aligned with knownFontDictionaries. Reordering one list without the
        /// other makes GetFontInfo return a glyph string paired with the wrong font.
        /// </summary>
        List<Typeface> knownTypeFaces;
        /// <summary>
        /// The glyph tables, searched in this order. The list holds references to the readonly
        /// fields below, not copies.
        /// </summary>
        List<Dictionary<string, string>> knownFontDictionaries;

        /// <summary>
        /// Set once Dispose has run, so a second Dispose call does nothing.
        /// </summary>
        bool disposedValue;

        /// <summary>
        /// Each table maps a name to the string the matching font renders for it. Keys use the
        /// default case-sensitive string comparer, so "Custom_FTP" would not match "custom_ftp".
        /// </summary>
        readonly Dictionary<string, string> customIcons = new Dictionary<string, string>()
        {
            { "custom_start_button", "\ue009" },
            { "custom_ftp", "\ue00a" }
        };

        /// <summary>
        /// Entypo glyphs; sits at index 2 of knownFontDictionaries, beside iconifyEntypo.
        /// </summary>
        readonly Dictionary<string, string> entypoIcons = new Dictionary<string, string>()
        {
            { "entypo_align_left", "\ue716" },
            { "entypo_align_bottom", "\ue717" },
            { "entypo_align_right", "\ue719" },
            { "entypo_align_top", "\ue718" }
        };

        /// <summary>
        /// Font Awesome glyphs; index 3, paired with iconifyFontawesome.
        /// </summary>
        readonly Dictionary<string, string> fontAwesomeIcons = new Dictionary<string, string>()
        {
            { "fa_facebook", "\uf09a" },
            { "fa_youtube", "\uf167" },
            { "fa_amazon", "\uf270" },
            { "fa_share", "\uf064" },
            { "fa_rocket", "\uf135" },
        };

        /// <summary>
        /// Ionicons glyphs; index 4, paired with iconifyIonicons.
        /// </summary>
        readonly Dictionary<string, string> ionIcons = new Dictionary<string, string>()
        {
            { "ion_social_reddit_outline", "\uf23a" },
            { "ion_social_twitter_outline", "\uf242" }
        };

        /// <summary>
        /// Simple line icon glyphs; last at index 6, paired with simplelineicons.
        /// </summary>
        readonly Dictionary<string, string> simpleLineIcons = new Dictionary<string, string>()
        {
            { "simple_line_icon_trophy", "\ue006" },
            { "simple_line_icon_medal", "\ue028" }
        };

        /// <summary>
        /// Material community glyphs; index 1, paired with iconifyMaterialCommunity.
        /// </summary>
        readonly Dictionary<string, string> materialCommunityIcons = new Dictionary<string, string>()
        {
            { "mdi_screen_rotation_lock", "\uf4de" },
            { "mdi_screen_rotation", "\uf4dd" },
            { "mdi_arrow_top_left", "\uF14A" },
            { "mdi_arrow_bottom_left", "\uf137" },
            { "mdi_arrow_bottom_right", "\uf138" },
            { "mdi_arrow_top_right", "\uF14B" },
            { "mdi_arrow_collapse", "\uF139" },
            { "mdi_google", "\uf357" },
            { "mdi_bing", "\uf189" },
            { "mdi_google_play", "\uf364" },
            { "mdi_onedrive", "\uf453" },
            { "mdi_nfc", "\uF426" },
            { "mdi_file_word", "\uf2e2" },
            { "mdi_file_excel", "\uf2d4" },
            { "mdi_file_powerpoint", "\uF2DE" },
        };

        readonly Dictionary<string, string> fluentSystemRegularIcons = new Dictionary<string, string>()
        {
            { "ic_fluent_alert_snooze_24_regular", "\uF11D" },
            { "ic_fluent_calendar_day_24_regular", "\uF223" },
            { "ic_fluent_chevron_right_24_regular", "\uF2B1" },
            { "ic_fluent_calendar_settings_20_regular", "\uF235" },
            { "ic_fluent_calendar_week_start_24_regular", "\uF241" },
            { "ic_fluent_calendar_week_numbers_24_regular", "\uF23F" },
            { "ic_fluent_speaker_mute_24_regular", "\uFC69" },
            { "ic_fluent_phone_vibrate_24_regular", "\uF5FA" },
            { "ic_fluent_people_24_regular", "\uF5A9" },
            { "ic_fluent_block_24_regular", "\uF1DD" },
            { "ic_fluent_phone_update_24_regular", "\uF5F8" },
            { "ic_fluent_search_24_regular", "\uF690" },
            { "ic_fluent_wifi_1_24_regular", "\uF8AD" },
            { "ic_fluent_wifi_2_24_regular", "\uF8AF" },
            { "ic_fluent_wifi_3_24_regular", "\uF8B1" },
            { "ic_fluent_wifi_4_24_regular", "\uF8B3" },
            { "ic_fluent_wifi_warning_20_regular", "ﭩ" },
            { "ic_fluent_bluetooth_24_regular", "\uF1DF" },
            { "ic_fluent_cellular_data_1_24_regular", "\uF272" },
            { "ic_fluent_cellular_data_2_24_regular", "\uF274" },
            { "ic_fluent_cellular_data_3_24_regular", "\uF276" },
            { "ic_fluent_cellular_data_4_24_regular", "\uF278" },
            { "ic_fluent_cellular_data_5_24_regular", "\uF27A" },
            { "ic_fluent_battery_full_24_regular", "\uF1D2" },
            { "ic_fluent_battery_charge_24_regular", "\uF1D0" },
            { "ic_fluent_battery_warning_24_regular", "\uF1D5" },
            { "ic_fluent_battery_1_24_regular", "\uF1BE" },
            { "ic_fluent_battery_2_24_regular", "\uF1C0" },
            { "ic_fluent_battery_3_24_regular", "\uF1C2" },
            { "ic_fluent_battery_4_24_regular", "\uF1C4" },
            { "ic_fluent_battery_5_24_regular", "\uF1C6" },
            { "ic_fluent_battery_6_24_regular", "\uF1C8" },
            { "ic_fluent_battery_7_24_regular", "\uF1CA" },
            { "ic_fluent_battery_8_24_regular", "\uF1CC" },
            { "ic_fluent_battery_9_24_regular", "\uF1CE" },
            { "ic_fluent_chevron_up_24_regular", "\uF2B7" },
            { "ic_fluent_chevron_down_24_regular", "\uF2A4" },
            { "ic_fluent_cellular_data_cellular_off_24_regular", "ﯤ" },
            { "ic_fluent_comment_24_regular", "\uF300" },
            { "ic_fluent_power_24_regular", "\uF60F" },
            { "ic_fluent_call_24_regular", "ﯘ" },
            { "ic_fluent_call_inbound_24_regular", "\uF24C" },
            { "ic_fluent_navigation_24_regular", "\uF561" },
            { "ic_fluent_info_24_regular", "\uF4A4" },
            { "ic_fluent_options_24_regular", "\uF588" },
            { "ic_fluent_settings_24_regular", "\uF6AA" },
            { "ic_fluent_image_28_regular", "\uF48A" },
            { "ic_fluent_payment_24_regular", "\uF5A5" },
            { "ic_fluent_resize_large_24_regular", "ﱍ" },
            { "ic_fluent_resize_small_24_regular", "ﱐ" },
            { "ic_fluent_arrow_download_24_regular", "\uF151" },
            { "ic_fluent_double_swipe_up_24_regular", "\uF3BB" },
            { "ic_fluent_gesture_24_regular", "\uF452" },
            { "ic_fluent_tap_single_24_regular", "\uF77F" },
            { "ic_fluent_tap_double_24_regular", "\uF77E" },
            { "ic_fluent_save_24_regular", "\uF680" },
            { "ic_fluent_save_sync_20_regular", "בֿ" },
            { "ic_fluent_eraser_24_regular", "藺" },
            { "ic_fluent_cloud_download_24_regular", "\uF2E9" },
            { "ic_fluent_wand_24_regular", "\uFCB1" },
            { "ic_fluent_color_24_regular", "\uF2F6" },
            { "ic_fluent_center_horizontal_24_regular", "\uFBE6" },
            { "ic_fluent_color_fill_24_regular", "\uF2FA" },
            { "ic_fluent_color_background_24_regular", "\uF2F8" },
            { "ic_fluent_wallpaper_24_regular", "\uF867" },
            { "ic_fluent_view_desktop_24_regular", "\uF85C" },
            { "ic_fluent_desktop_24_regular", "\uF35A" },
            { "ic_fluent_office_apps_24_regular", "\uF57F" },
            { "ic_fluent_keyboard_24_regular", "\uF4B9" },
            { "ic_fluent_launcher_settings_24_regular", "\uF4CA" },
            { "ic_fluent_document_24_regular", "\uF379" },
            { "ic_fluent_folder_add_24_regular", "\uF41D" },
            { "ic_fluent_folder_open_24_regular", "\uF42F" },
            { "ic_fluent_folder_24_regular", "\uF419" },
            { "ic_fluent_book_information_24_regular", "句" },
            { "ic_fluent_arrow_sync_24_regular", "\uF191" },
            { "ic_fluent_cut_24_regular", "\uF33B" },
            { "ic_fluent_document_copy_24_regular", "\uF381" },
            { "ic_fluent_arrow_move_24_regular", "\uF169" },
            { "ic_fluent_clipboard_paste_24_regular", "\uF2D6" },
            { "ic_fluent_folder_zip_24_regular", "\uF436" },
            { "ic_fluent_add_circle_24_regular", "\uF10D" },
            { "ic_fluent_rename_24_regular", "\uF66A" },
            { "ic_fluent_uninstall_app_24_regular", "\uF838" },
            { "ic_fluent_search_square_24_regular", "\uF694" },
            { "ic_fluent_arrow_undo_24_regular", "\uF19A" },
            { "ic_fluent_location_live_24_regular", "\uF4FC" },
            { "ic_fluent_delete_dismiss_24_regular", "ﯵ" },
            { "ic_fluent_share_24_regular", "\uF6B0" },
            { "ic_fluent_delete_24_regular", "\uF34D" },
            { "ic_fluent_alert_on_24_regular", "\uF11B" },
            { "ic_fluent_alert_off_24_regular", "\uF119" },
            { "ic_fluent_alert_24_regular", "\uF115" },
            { "ic_fluent_developer_board_24_regular", "\uF35C" },
            { "ic_fluent_storage_24_regular", "\uF72C" },
            { "ic_fluent_usb_stick_24_regular", "\uF840" },
            { "ic_fluent_dialpad_24_regular", "\uF35F" },
            { "ic_fluent_lock_closed_24_regular", "ﰣ" },
            { "ic_fluent_lock_open_24_regular", "\uFC25" },
            { "ic_fluent_phone_laptop_24_regular", "\uF5EB" },
            { "ic_fluent_location_24_regular", "\uF4F9" },
            { "ic_fluent_apps_24_regular", "\uF134" },
            { "ic_fluent_flashlight_off_24_regular", "\uF417" },
            { "ic_fluent_flashlight_24_regular", "\uF416" },
            { "ic_fluent_local_language_24_regular", "\uF4F4" },
            { "ic_fluent_airplane_24_regular", "\uF110" },
            { "ic_fluent_weather_sunny_24_regular", "\uF8A2" },
            { "ic_fluent_speaker_1_24_regular", "\uF6FB" },
            { "ic_fluent_speaker_2_24_regular", "ﱤ" },
            { "ic_fluent_music_note_2_24_regular", "ﰴ" },
            { "ic_fluent_video_clip_24_regular", "\uF850" },
            { "ic_fluent_drag_24_regular", "\uF3C1" },
            { "ic_fluent_dismiss_24_regular", "\uF36A" },
            { "ic_fluent_arrow_left_24_regular", "\uF15C" },
            { "ic_fluent_arrow_right_24_regular", "\uF182" },
            { "ic_fluent_arrow_up_24_regular", "\uF19C" },
            { "ic_fluent_arrow_down_24_regular", "\uF149" },
            { "ic_fluent_home_24_regular", "\uF481" },
            { "ic_fluent_pin_24_regular", "\uF602" },
            { "ic_fluent_folder_arrow_up_24_regular", "ﮈ" },
            { "ic_fluent_tab_prohibited_24_regular", "覆" },
            { "ic_fluent_chevron_left_24_regular", "\uF2AB" },
            { "ic_fluent_tab_add_24_regular", "ﱷ" },
            { "ic_fluent_eye_hide_24_regular", "\uF3F8" },
            { "ic_fluent_eye_show_24_regular", "\uF3FC" },
            { "ic_fluent_pin_off_24_regular", "\uF604" },
            { "ic_fluent_play_24_regular", "\uF606" },
            { "ic_fluent_pause_24_regular", "\uF5A2" },
            { "ic_fluent_rewind_24_regular", "\uF675" },
            { "ic_fluent_fast_forward_24_regular", "\uF3FF" },
            { "ic_fluent_shapes_24_regular", "\uF6AE" },
            { "ic_fluent_arrow_autofit_width_24_regular", "\uF8CE" },
            { "ic_fluent_font_decrease_24_regular", "\uF438" },
            { "ic_fluent_text_change_case_24_regular", "\uF7B3" },
            { "ic_fluent_arrow_enter_left_24_regular", "\uFBC7" },
            { "ic_fluent_arrow_maximize_24_regular", "\uF160" },
            { "ic_fluent_arrow_minimize_24_regular", "\uF166" },
            { "ic_fluent_arrow_rotate_clockwise_24_regular", "\uF186" },
            { "ic_fluent_caret_right_24_regular", "\uF26A" },
            { "ic_fluent_caret_left_24_regular", "\uF266" },
            { "ic_fluent_person_24_regular", "\uF5BE" },
            { "ic_fluent_person_add_24_regular", "\uF5C3" },
            { "ic_fluent_globe_24_regular", "\uF45B" },
            { "ic_fluent_mail_24_regular", "\uF507" },
            { "ic_fluent_edit_24_regular", "\uF3DE" },
            { "ic_fluent_question_circle_24_regular", "\uF63E" },
            { "ic_fluent_star_24_regular", "\uF710" },
            { "ic_fluent_star_off_24_regular", "\uF71B" },
            { "ic_fluent_star_line_horizontal_3_24_regular", "\uFB52" },
            { "ic_fluent_comment_note_24_regular", "\uFCD3" },
            { "ic_fluent_select_all_on_24_regular", "\uFC56" },
            { "ic_fluent_select_all_off_24_regular", "\uF696" },
            { "ic_fluent_leaf_one_24_regular", "\uFC1D" },
            { "ic_fluent_fingerprint_24_regular", "\uF409" },
            { "ic_fluent_checkmark_circle_24_regular", "\uF299" },
            { "ic_fluent_shield_dismiss_24_regular", "\uF6C1" },
            { "ic_fluent_document_one_page_24_regular", "\uF39A" },
            { "ic_fluent_border_24_regular", "\uFBD1" },
            { "ic_fluent_border_bottom_thick_24_regular", "邏" },
            { "ic_fluent_border_bottom_double_24_regular", "裸" },
            { "ic_fluent_app_title_24_regular", "\uF12B" },
            { "ic_fluent_apps_list_24_regular", "\uF138" },
            { "ic_fluent_document_header_24_regular", "\uF38F" },
            { "ic_fluent_document_footer_24_regular", "\uF38D" },
            { "ic_fluent_color_background_accent_24_regular", "亮" },
            { "ic_fluent_data_waterfall_24_regular", "\uF34A" },
            { "ic_fluent_window_20_regular", "\uF8B5" },
            { "ic_fluent_window_multiple_20_regular", "\uF8BC" },
            { "ic_fluent_window_new_24_regular", "\uFB1C" },
            { "ic_fluent_content_settings_24_regular", "\uF325" },
            { "ic_fluent_tab_desktop_20_regular", "\uF747" },
            { "ic_fluent_phone_status_bar_24_regular", "\uF5F3" },
            { "ic_fluent_app_folder_24_regular", "\uF123" },
            { "ic_fluent_swipe_right_24_regular", "\uF73D" },
            { "ic_fluent_new_24_regular", "\uF564" },
            { "ic_fluent_history_24_regular", "\uF47F" },
            { "ic_fluent_add_24_regular", "\uF10A" },
            { "ic_fluent_people_settings_20_regular", "\uF5B6" },
            { "ic_fluent_open_24_regular", "\uF583" },
            { "ic_fluent_subtract_24_regular", "ﱳ" },
            { "ic_fluent_checkmark_24_regular", "\uF295" },
            { "ic_fluent_swipe_up_24_regular", "\uF73E" },
            { "ic_fluent_swipe_down_24_regular", "\uF73C" },
            { "ic_fluent_plug_disconnected_24_regular", "\uF60A" },
            { "ic_fluent_book_open_24_regular", "契" },
            { "ic_fluent_book_star_24_regular", "癩" },
            { "ic_fluent_book_number_24_regular", "\uF1F3" },
            { "ic_fluent_book_theta_24_regular", "羅" },
            { "ic_fluent_book_question_mark_24_regular", "奈" },
            { "ic_fluent_clock_24_regular", "\uF2DE" },
            { "ic_fluent_currency_dollar_euro_24_regular", "ﯴ" },
            { "ic_fluent_handshake_24_regular", "\uF470" },
            { "ic_fluent_sign_out_24_regular", "\uF6DA" },
            { "ic_fluent_grid_24_regular", "\uF463" },
            { "ic_fluent_arrow_sort_24_regular", "\uF18B" },
            { "ic_fluent_view_desktop_mobile_24_regular", "\uF85E" },
            { "ic_fluent_cloud_sync_24_regular", "ﻋ" },
            { "ic_fluent_image_edit_24_regular", "\uF494" },
            { "ic_fluent_mic_on_24_regular", "\uF545" },
            { "ic_fluent_arrow_clockwise_24_regular", "\uF13E" },
            { "ic_fluent_hd_24_regular", "﨟" },
            { "ic_fluent_dual_screen_desktop_24_regular", "\uF3CC" },
            { "ic_fluent_accessibility_24_regular", "\uF104" },
            { "ic_fluent_convert_range_24_regular", "說" },
            { "ic_fluent_circle_small_24_regular", "\uF2C0" },
            { "ic_fluent_document_landscape_data_24_regular", "隆" },
            { "ic_fluent_grid_kanban_20_regular", "יּ" },
            { "ic_fluent_document_header_remove_24_regular", "\uF392" },
            { "ic_fluent_blur_24_regular", "\uF8FB" },
            { "ic_fluent_warning_24_regular", "\uF86A" },
            { "ic_fluent_calendar_today_24_regular", "\uF23D" },
            { "ic_fluent_timer_24_regular", "\uF827" },
            { "ic_fluent_calendar_ltr_24_regular", "\uFD1E" },
            { "ic_fluent_ink_stroke_24_regular", "ﹶ" },
            { "ic_fluent_calendar_add_24_regular", "\uF212" },
            { "ic_fluent_premium_24_regular", "\uF614" },
            { "ic_fluent_dark_theme_24_regular", "\uF33C" },
            { "ic_fluent_video_background_effect_24_regular", "\uF84F" },
            { "ic_fluent_lightbulb_24_regular", "\uF4D7" },
            { "ic_fluent_full_screen_maximize_24_regular", "\uFC16" },
            { "ic_fluent_full_screen_minimize_24_regular", "\uFC17" },
            { "ic_fluent_calendar_agenda_24_regular", "\uF214" },

        };

        /// <summary>
        /// Field initializers, including every glyph table, run before this body, so Initialize can
        /// already reference the filled dictionaries.
        /// </summary>
        public CustomFontService(MainActivityBase mainActivity)
        {
            Initialize(mainActivity);
        }

        /// <summary>
        /// Builds both parallel lists from scratch on each call, so calling it again replaces the
        /// current typefaces with freshly loaded ones. The activity serves as the Context that
        /// ResourcesCompat uses to find the font resources.
        /// </summary>
        public void Initialize(MainActivityBase mainActivity)
        {
            // ResourcesCompat.GetFont loads each font synchronously. The entry order here sets the
            // pairing with knownFontDictionaries: fluent, material community, entypo, font
            // awesome, ionicons, custom, simple line.
            knownTypeFaces = new List<Typeface>()
            {
                ResourcesCompat.GetFont(mainActivity, AndroidResource.Font.fluentSystemIconsRegular),
                ResourcesCompat.GetFont(mainActivity, AndroidResource.Font.iconifyMaterialCommunity),
                ResourcesCompat.GetFont(mainActivity, AndroidResource.Font.iconifyEntypo),
                ResourcesCompat.GetFont(mainActivity, AndroidResource.Font.iconifyFontawesome),
                ResourcesCompat.GetFont(mainActivity, AndroidResource.Font.iconifyIonicons),
                ResourcesCompat.GetFont(mainActivity, AndroidResource.Font.customFonts),
                ResourcesCompat.GetFont(mainActivity, AndroidResource.Font.simplelineicons)
            };
            
            // Must list the tables in the same order as the typefaces above. Both lists have seven
            // entries, so index i is valid in each.
            knownFontDictionaries = new List<Dictionary<string, string>>
                                        {
                                        fluentSystemRegularIcons,
                                        materialCommunityIcons,
                                        entypoIcons,
                                        fontAwesomeIcons,
                                        ionIcons,
                                        customIcons,
                                        simpleLineIcons
                                    };
        }

        public void GetFontInfo(string ttfName, out string unicodeName, out Typeface typeFace)
        {
            // The null-conditional call lets a null name through as null instead of throwing.
            // Surrounding whitespace is removed before the lookup, so padded names still match.
            ttfName = ttfName?.Trim();

            // Defaults cover every early return and a failed search: the caller gets back its own
            // trimmed text and no font.
            unicodeName = ttfName;
            typeFace = null;

            // Null, empty and one- or two-character inputs skip the search and come back as they
            // are. Every key in the tables is longer than two characters, so none of these could
            // have matched anyway.
            if (string.IsNullOrEmpty(ttfName) || ttfName.Length <= 2)
                return;

            // Walks the tables in list order, so the earliest table containing the name decides
            // the result.
            for (int i = 0; i < knownFontDictionaries.Count; i++)
            {
                // This is an exact, case-sensitive key match. "MDI_NFC" falls through to the
                // no-match defaults.
                if (knownFontDictionaries[i].ContainsKey(ttfName))
                {
                    unicodeName = knownFontDictionaries[i][ttfName];
                    // Uses the same index as the matching table. This relies on the parallel
                    // ordering, and it would throw if knownTypeFaces had been emptied by Dispose.
                    typeFace = knownTypeFaces[i];
                    // Stops at the first hit, so later tables cannot override an earlier match.
                    break;
                }
            }
        }

        /// <summary>
        /// When disposing is false, no managed objects are touched; only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Guards against double disposal. Without it, a second call would dispose
            // already-released typefaces again.
            if (!disposedValue)
            {
                // Typefaces are managed wrappers around native objects, so they are released only
                // on the explicit Dispose path.
                if (disposing)
                {
                    // Releases every loaded font. The glyph tables hold only strings and are left
                    // as they are.
                    foreach (var typeFace in knownTypeFaces)
                    {
                        typeFace.Dispose();
                    }
                    // Empties the list, so any later GetFontInfo hit would index past its end.
                    knownTypeFaces.Clear();
                }
                disposedValue = true;
            }
        }

        /// <summary>
        /// Public entry point of the dispose pattern.
        /// </summary>
        public void Dispose()
        {
            // Passing true makes the typefaces get released.
            Dispose(disposing: true);
            // Tells the runtime it need not run a finalizer for this object, since cleanup has
            // already happened.
            GC.SuppressFinalize(this);
        }
    }
}
