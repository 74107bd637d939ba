#pragma warning disable 1591

namespace SelriTra.Droid
{
	
	
	public partial class Resource
	{
		
		public class Integer
		{
			
			public const int abc_config_activityDefaultDur = 2131427328;
			
			public const int abc_config_activityShortDur = 2131427329;
			
			public const int app_bar_elevation_anim_duration = 2131427330;
			
			public const int bottom_sheet_slide_duration = 2131427331;
			
			public const int cancel_button_image_alpha = 2131427332;
			
			public const int config_navAnimTime = 2131427333;
			
			public const int config_tooltipAnimTime = 2131427334;
			
			public const int default_animation_timeout = 2131427335;
			
			public const int design_snackbar_text_max_lines = 2131427336;
			
			public const int design_tab_indicator_anim_duration_ms = 2131427337;
			
			public const int exo_media_button_opacity_percentage_disabled = 2131427338;
			
			public const int exo_media_button_opacity_percentage_enabled = 2131427339;
			
			public const int google_play_services_version = 2131427340;
			
			public const int hide_password_duration = 2131427341;
			
			public const int material_motion_duration_long_1 = 2131427342;
			
			public const int material_motion_duration_long_2 = 2131427343;
			
			public const int material_motion_duration_medium_1 = 2131427344;
			
			public const int material_motion_duration_medium_2 = 2131427345;
			
			public const int material_motion_duration_short_1 = 2131427346;
			
			public const int material_motion_duration_short_2 = 2131427347;
			
			public const int material_motion_path = 2131427348;
			
			public const int mr_cast_volume_slider_layout_animation_duration_ms = 2131427349;
			
			public const int mr_controller_volume_group_list_animation_duration_ms = 2131427350;
			
			public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131427351;
			
			public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131427352;
			
			public const int mr_update_routes_delay_ms = 2131427353;
			
			public const int mtrl_badge_max_character_count = 2131427354;
			
			public const int mtrl_btn_anim_delay_ms = 2131427355;
			
			public const int mtrl_btn_anim_duration_ms = 2131427356;
			
			public const int mtrl_calendar_header_orientation = 2131427357;
			
			public const int mtrl_calendar_selection_text_lines = 2131427358;
			
			public const int mtrl_calendar_year_selector_span = 2131427359;
			
			public const int mtrl_card_anim_delay_ms = 2131427360;
			
			public const int mtrl_card_anim_duration_ms = 2131427361;
			
			public const int mtrl_chip_anim_duration = 2131427362;
			
			public const int mtrl_tab_indicator_anim_duration_ms = 2131427363;
			
			public const int show_password_duration = 2131427364;
			
			public const int status_bar_notification_info_maxnum = 2131427365;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public class Interpolator
		{
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131492864;
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131492865;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131492866;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131492867;
			
			public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131492868;
			
			public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131492869;
			
			public const int fast_out_slow_in = 2131492870;
			
			public const int mr_fast_out_slow_in = 2131492871;
			
			public const int mr_linear_out_slow_in = 2131492872;
			
			public const int mtrl_fast_out_linear_in = 2131492873;
			
			public const int mtrl_fast_out_slow_in = 2131492874;
			
			public const int mtrl_linear = 2131492875;
			
			public const int mtrl_linear_out_slow_in = 2131492876;
			
			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator()
			{
			}
		}
		
		public class Layout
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
			
			public const int BottomTabLayout = 2131558428;
			
			public const int seltafen_ad_player = 2131558429;
			
			public const int seltafen_ad_player_controls = 2131558430;
			
			public const int seltafen_audio_tracks_button = 2131558431;
			
			public const int seltafen_captions_button = 2131558432;
			
			public const int seltafen_close_button = 2131558433;
			
			public const int seltafen_current_time_button = 2131558434;
			
			public const int seltafen_end_time_button = 2131558435;
			
			public const int seltafen_full_screen_button = 2131558436;
			
			public const int seltafen_live_button = 2131558437;
			
			public const int seltafen_picture_in_picture_button = 2131558438;
			
			public const int seltafen_play_button = 2131558439;
			
			public const int seltafen_rewind_button = 2131558440;
			
			public const int seltafen_seek_bar = 2131558441;
			
			public const int seltafen_time_separator_button = 2131558442;
			
			public const int seltafen_vr_button = 2131558443;
			
			public const int browser_actions_context_menu_page = 2131558444;
			
			public const int browser_actions_context_menu_row = 2131558445;
			
			public const int CameraFragment = 2131558446;
			
			public const int captioning_preview = 2131558448;
			
			public const int caption_prefs_activity = 2131558447;
			
			public const int close_layout = 2131558449;
			
			public const int color_picker_item = 2131558450;
			
			public const int custom_dialog = 2131558451;
			
			public const int custom_media_controller = 2131558452;
			
			public const int default_media_controller = 2131558453;
			
			public const int design_bottom_navigation_item = 2131558454;
			
			public const int design_bottom_sheet_dialog = 2131558455;
			
			public const int design_layout_snackbar = 2131558456;
			
			public const int design_layout_snackbar_include = 2131558457;
			
			public const int design_layout_tab_icon = 2131558458;
			
			public const int design_layout_tab_text = 2131558459;
			
			public const int design_menu_item_action_area = 2131558460;
			
			public const int design_navigation_item = 2131558461;
			
			public const int design_navigation_item_header = 2131558462;
			
			public const int design_navigation_item_separator = 2131558463;
			
			public const int design_navigation_item_subheader = 2131558464;
			
			public const int design_navigation_menu = 2131558465;
			
			public const int design_navigation_menu_item = 2131558466;
			
			public const int design_text_input_end_icon = 2131558467;
			
			public const int design_text_input_start_icon = 2131558468;
			
			public const int exo_list_divider = 2131558469;
			
			public const int exo_player_control_view = 2131558470;
			
			public const int exo_player_view = 2131558471;
			
			public const int exo_styled_player_control_ffwd_button = 2131558472;
			
			public const int exo_styled_player_control_rewind_button = 2131558473;
			
			public const int exo_styled_player_control_view = 2131558474;
			
			public const int exo_styled_player_view = 2131558475;
			
			public const int exo_styled_settings_list = 2131558476;
			
			public const int exo_styled_settings_list_item = 2131558477;
			
			public const int exo_styled_sub_settings_list_item = 2131558478;
			
			public const int exo_track_selection_dialog = 2131558479;
			
			public const int expand_button = 2131558480;
			
			public const int FallbackTabbarDoNotUse = 2131558481;
			
			public const int FallbackToolbarDoNotUse = 2131558482;
			
			public const int FlyoutContent = 2131558483;
			
			public const int grid_picker_dialog = 2131558484;
			
			public const int image_frame = 2131558485;
			
			public const int kumulos_dialog_view = 2131558486;
			
			public const int material_chip_input_combo = 2131558487;
			
			public const int material_clock_display = 2131558488;
			
			public const int material_clock_display_divider = 2131558489;
			
			public const int material_clock_period_toggle = 2131558490;
			
			public const int material_clock_period_toggle_land = 2131558491;
			
			public const int material_clockface_textview = 2131558492;
			
			public const int material_clockface_view = 2131558493;
			
			public const int material_radial_view_group = 2131558494;
			
			public const int material_textinput_timepicker = 2131558495;
			
			public const int material_time_chip = 2131558496;
			
			public const int material_time_input = 2131558497;
			
			public const int material_timepicker = 2131558498;
			
			public const int material_timepicker_dialog = 2131558499;
			
			public const int material_timepicker_textinput_display = 2131558500;
			
			public const int mr_cast_dialog = 2131558501;
			
			public const int mr_cast_group_item = 2131558502;
			
			public const int mr_cast_group_volume_item = 2131558503;
			
			public const int mr_cast_header_item = 2131558504;
			
			public const int mr_cast_media_metadata = 2131558505;
			
			public const int mr_cast_route_item = 2131558506;
			
			public const int mr_chooser_dialog = 2131558507;
			
			public const int mr_chooser_list_item = 2131558508;
			
			public const int mr_controller_material_dialog_b = 2131558509;
			
			public const int mr_controller_volume_item = 2131558510;
			
			public const int mr_picker_dialog = 2131558511;
			
			public const int mr_picker_header_item = 2131558512;
			
			public const int mr_picker_route_item = 2131558513;
			
			public const int mr_playback_control = 2131558514;
			
			public const int mr_volume_control = 2131558515;
			
			public const int mtrl_alert_dialog = 2131558516;
			
			public const int mtrl_alert_dialog_actions = 2131558517;
			
			public const int mtrl_alert_dialog_title = 2131558518;
			
			public const int mtrl_alert_select_dialog_item = 2131558519;
			
			public const int mtrl_alert_select_dialog_multichoice = 2131558520;
			
			public const int mtrl_alert_select_dialog_singlechoice = 2131558521;
			
			public const int mtrl_calendar_day = 2131558522;
			
			public const int mtrl_calendar_day_of_week = 2131558523;
			
			public const int mtrl_calendar_days_of_week = 2131558524;
			
			public const int mtrl_calendar_horizontal = 2131558525;
			
			public const int mtrl_calendar_month = 2131558526;
			
			public const int mtrl_calendar_month_labeled = 2131558527;
			
			public const int mtrl_calendar_month_navigation = 2131558528;
			
			public const int mtrl_calendar_months = 2131558529;
			
			public const int mtrl_calendar_vertical = 2131558530;
			
			public const int mtrl_calendar_year = 2131558531;
			
			public const int mtrl_layout_snackbar = 2131558532;
			
			public const int mtrl_layout_snackbar_include = 2131558533;
			
			public const int mtrl_navigation_rail_item = 2131558534;
			
			public const int mtrl_picker_actions = 2131558535;
			
			public const int mtrl_picker_dialog = 2131558536;
			
			public const int mtrl_picker_fullscreen = 2131558537;
			
			public const int mtrl_picker_header_dialog = 2131558538;
			
			public const int mtrl_picker_header_fullscreen = 2131558539;
			
			public const int mtrl_picker_header_selection_text = 2131558540;
			
			public const int mtrl_picker_header_title_text = 2131558541;
			
			public const int mtrl_picker_header_toggle = 2131558542;
			
			public const int mtrl_picker_text_input_date = 2131558543;
			
			public const int mtrl_picker_text_input_date_range = 2131558544;
			
			public const int notification_action = 2131558545;
			
			public const int notification_action_tombstone = 2131558546;
			
			public const int notification_media_action = 2131558547;
			
			public const int notification_media_cancel_action = 2131558548;
			
			public const int notification_template_big_media = 2131558549;
			
			public const int notification_template_big_media_custom = 2131558550;
			
			public const int notification_template_big_media_narrow = 2131558551;
			
			public const int notification_template_big_media_narrow_custom = 2131558552;
			
			public const int notification_template_custom_big = 2131558553;
			
			public const int notification_template_icon_group = 2131558554;
			
			public const int notification_template_lines_media = 2131558555;
			
			public const int notification_template_media = 2131558556;
			
			public const int notification_template_media_custom = 2131558557;
			
			public const int notification_template_part_chronometer = 2131558558;
			
			public const int notification_template_part_time = 2131558559;
			
			public const int pip_media_controller = 2131558560;
			
			public const int player_option_item = 2131558561;
			
			public const int preference = 2131558562;
			
			public const int preference_category = 2131558563;
			
			public const int preference_category_material = 2131558564;
			
			public const int preference_color = 2131558565;
			
			public const int preference_dialog_edittext = 2131558566;
			
			public const int preference_dropdown = 2131558567;
			
			public const int preference_dropdown_material = 2131558568;
			
			public const int preference_information = 2131558569;
			
			public const int preference_information_material = 2131558570;
			
			public const int preference_list_fragment = 2131558571;
			
			public const int preference_material = 2131558572;
			
			public const int preference_recyclerview = 2131558573;
			
			public const int preference_widget_checkbox = 2131558574;
			
			public const int preference_widget_seekbar = 2131558575;
			
			public const int preference_widget_seekbar_material = 2131558576;
			
			public const int preference_widget_switch = 2131558577;
			
			public const int preference_widget_switch_compat = 2131558578;
			
			public const int preset_picker_item = 2131558579;
			
			public const int RootLayout = 2131558580;
			
			public const int select_dialog_item_material = 2131558581;
			
			public const int select_dialog_multichoice_material = 2131558582;
			
			public const int select_dialog_singlechoice_material = 2131558583;
			
			public const int ShellContent = 2131558584;
			
			public const int support_simple_spinner_dropdown_item = 2131558585;
			
			public const int Tabbar = 2131558586;
			
			public const int test_action_chip = 2131558587;
			
			public const int test_chip_zero_corner_radius = 2131558588;
			
			public const int test_design_checkbox = 2131558589;
			
			public const int test_design_radiobutton = 2131558590;
			
			public const int test_navigation_bar_item_layout = 2131558591;
			
			public const int test_reflow_chipgroup = 2131558592;
			
			public const int test_toolbar = 2131558593;
			
			public const int test_toolbar_custom_background = 2131558594;
			
			public const int test_toolbar_elevation = 2131558595;
			
			public const int test_toolbar_surface = 2131558596;
			
			public const int text_view_with_line_height_from_appearance = 2131558597;
			
			public const int text_view_with_line_height_from_layout = 2131558598;
			
			public const int text_view_with_line_height_from_style = 2131558599;
			
			public const int text_view_with_theme_line_height = 2131558600;
			
			public const int text_view_without_line_height = 2131558601;
			
			public const int Toolbar = 2131558602;
			
			public const int tv_media_controller = 2131558603;
			
			public const int tv_player_options = 2131558604;
			
			public const int tv_player_options_item = 2131558605;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class Mipmap
		{
			
			public const int icon = 2131623936;
			
			public const int icon_round = 2131623937;
			
			public const int launcher_foreground = 2131623938;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public class Raw
		{
			
			public const int firebase_common_keep = 2131755008;
			
			public const int video_fragment_shader = 2131755009;
			
			public const int video_vertex_shader = 2131755010;
			
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
		
		public class Plurals
		{
			
			public const int accessibility_hours = 2131689472;
			
			public const int accessibility_minutes = 2131689473;
			
			public const int accessibility_seconds = 2131689474;
			
			public const int exo_controls_fastforward_by_amount_description = 2131689475;
			
			public const int exo_controls_rewind_by_amount_description = 2131689476;
			
			public const int mtrl_badge_content_description = 2131689477;
			
			static Plurals()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Plurals()
			{
			}
		}
	}
}
#pragma warning restore 1591
