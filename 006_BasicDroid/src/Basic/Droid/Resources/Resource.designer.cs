using System.CodeDom.Compiler;

namespace Basic.Droid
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

        public class Integer
        {
            // aapt resource value: 0x7f0a0000
            public const int abc_config_activityDefaultDur = 2131361792;

            // aapt resource value: 0x7f0a0001
            public const int abc_config_activityShortDur = 2131361793;

            // aapt resource value: 0x7f0a0002
            public const int app_bar_elevation_anim_duration = 2131361794;

            // aapt resource value: 0x7f0a0003
            public const int bottom_sheet_slide_duration = 2131361795;

            // aapt resource value: 0x7f0a0004
            public const int cancel_button_image_alpha = 2131361796;

            // aapt resource value: 0x7f0a0005
            public const int config_tooltipAnimTime = 2131361797;

            // aapt resource value: 0x7f0a0006
            public const int design_snackbar_text_max_lines = 2131361798;

            // aapt resource value: 0x7f0a0007
            public const int google_play_services_version = 2131361799;

            // aapt resource value: 0x7f0a0008
            public const int hide_password_duration = 2131361800;

            // aapt resource value: 0x7f0a0009
            public const int mr_controller_volume_group_list_animation_duration_ms = 2131361801;

            // aapt resource value: 0x7f0a000a
            public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131361802;

            // aapt resource value: 0x7f0a000b
            public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131361803;

            // aapt resource value: 0x7f0a000c
            public const int show_password_duration = 2131361804;

            // aapt resource value: 0x7f0a000d
            public const int status_bar_notification_info_maxnum = 2131361805;

            static Integer()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Integer()
            {
            }
        }

        public class Interpolator
        {
            // aapt resource value: 0x7f0b0000
            public const int mr_fast_out_slow_in = 2131427328;

            // aapt resource value: 0x7f0b0001
            public const int mr_linear_out_slow_in = 2131427329;

            static Interpolator()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Interpolator()
            {
            }
        }

        public class Layout
        {
            // aapt resource value: 0x7f0c0000
            public const int abc_action_bar_title_item = 2131492864;

            // aapt resource value: 0x7f0c0001
            public const int abc_action_bar_up_container = 2131492865;

            // aapt resource value: 0x7f0c0002
            public const int abc_action_menu_item_layout = 2131492866;

            // aapt resource value: 0x7f0c0003
            public const int abc_action_menu_layout = 2131492867;

            // aapt resource value: 0x7f0c0004
            public const int abc_action_mode_bar = 2131492868;

            // aapt resource value: 0x7f0c0005
            public const int abc_action_mode_close_item_material = 2131492869;

            // aapt resource value: 0x7f0c0006
            public const int abc_activity_chooser_view = 2131492870;

            // aapt resource value: 0x7f0c0007
            public const int abc_activity_chooser_view_list_item = 2131492871;

            // aapt resource value: 0x7f0c0008
            public const int abc_alert_dialog_button_bar_material = 2131492872;

            // aapt resource value: 0x7f0c0009
            public const int abc_alert_dialog_material = 2131492873;

            // aapt resource value: 0x7f0c000a
            public const int abc_alert_dialog_title_material = 2131492874;

            // aapt resource value: 0x7f0c000b
            public const int abc_dialog_title_material = 2131492875;

            // aapt resource value: 0x7f0c000c
            public const int abc_expanded_menu_layout = 2131492876;

            // aapt resource value: 0x7f0c000d
            public const int abc_list_menu_item_checkbox = 2131492877;

            // aapt resource value: 0x7f0c000e
            public const int abc_list_menu_item_icon = 2131492878;

            // aapt resource value: 0x7f0c000f
            public const int abc_list_menu_item_layout = 2131492879;

            // aapt resource value: 0x7f0c0010
            public const int abc_list_menu_item_radio = 2131492880;

            // aapt resource value: 0x7f0c0011
            public const int abc_popup_menu_header_item_layout = 2131492881;

            // aapt resource value: 0x7f0c0012
            public const int abc_popup_menu_item_layout = 2131492882;

            // aapt resource value: 0x7f0c0013
            public const int abc_screen_content_include = 2131492883;

            // aapt resource value: 0x7f0c0014
            public const int abc_screen_simple = 2131492884;

            // aapt resource value: 0x7f0c0015
            public const int abc_screen_simple_overlay_action_mode = 2131492885;

            // aapt resource value: 0x7f0c0016
            public const int abc_screen_toolbar = 2131492886;

            // aapt resource value: 0x7f0c0017
            public const int abc_search_dropdown_item_icons_2line = 2131492887;

            // aapt resource value: 0x7f0c0018
            public const int abc_search_view = 2131492888;

            // aapt resource value: 0x7f0c0019
            public const int abc_select_dialog_material = 2131492889;

            // aapt resource value: 0x7f0c001a
            public const int ActionBarLayout = 2131492890;

            // aapt resource value: 0x7f0c001b
            public const int ActionBarWithoutSplitLayout = 2131492891;

            // aapt resource value: 0x7f0c001c
            public const int activity_webview = 2131492892;

            // aapt resource value: 0x7f0c001d
            public const int AlertDialog = 2131492893;

            // aapt resource value: 0x7f0c001e
            public const int AppBaseInitialLayout = 2131492894;

            // aapt resource value: 0x7f0c001f
            public const int AppBaseInitialLayoutWoSplit = 2131492895;

            // aapt resource value: 0x7f0c0020
            public const int AppBaseLayout = 2131492896;

            // aapt resource value: 0x7f0c0021
            public const int AppInfoScreen = 2131492897;

            // aapt resource value: 0x7f0c0022
            public const int AudiogramInputContent = 2131492898;

            // aapt resource value: 0x7f0c0023
            public const int AudiogramInputScreen = 2131492899;

            // aapt resource value: 0x7f0c0024
            public const int AudiogramReentryScreen = 2131492900;

            // aapt resource value: 0x7f0c0025
            public const int BackupFilesRowLayout = 2131492901;

            // aapt resource value: 0x7f0c0026
            public const int BackupFilesScreen = 2131492902;

            // aapt resource value: 0x7f0c0027
            public const int BackupRestoreInfoScreen = 2131492903;

            // aapt resource value: 0x7f0c0028
            public const int BackupRestoreListRowLayout = 2131492904;

            // aapt resource value: 0x7f0c0029
            public const int BackupRestoreScreen = 2131492905;

            // aapt resource value: 0x7f0c002a
            public const int BackupUserInputScreen = 2131492906;

            // aapt resource value: 0x7f0c002b
            public const int BinauralFittingScreen = 2131492907;

            // aapt resource value: 0x7f0c002c
            public const int BottomTabLayout = 2131492908;

            // aapt resource value: 0x7f0c002d
            public const int BrandUpdateLayout = 2131492909;

            // aapt resource value: 0x7f0c002e
            public const int BrandUpdateListRowLayout = 2131492910;

            // aapt resource value: 0x7f0c002f
            public const int CloudOptInScreenLayout = 2131492911;

            // aapt resource value: 0x7f0c0030
            public const int CommonAlertDialogLayout = 2131492912;

            // aapt resource value: 0x7f0c0031
            public const int ConsultantLoginLayout = 2131492913;

            // aapt resource value: 0x7f0c0032
            public const int ConsultantLoginPinSetupLayout = 2131492914;

            // aapt resource value: 0x7f0c0033
            public const int CountryScreen = 2131492915;

            // aapt resource value: 0x7f0c0034
            public const int CouplingSelectionListRowLayout = 2131492916;

            // aapt resource value: 0x7f0c0035
            public const int CouplingSelectionScreen = 2131492917;

            // aapt resource value: 0x7f0c0036
            public const int CustomDialog = 2131492918;

            // aapt resource value: 0x7f0c0037
            public const int CustomerAppInfoScreen = 2131492919;

            // aapt resource value: 0x7f0c0038
            public const int CustomerEditLayout = 2131492920;

            // aapt resource value: 0x7f0c0039
            public const int CustomerInfoLayout = 2131492921;

            // aapt resource value: 0x7f0c003a
            public const int CustomerListLayout = 2131492922;

            // aapt resource value: 0x7f0c003b
            public const int CustomerListRowLayout = 2131492923;

            // aapt resource value: 0x7f0c003c
            public const int CustomerScreen = 2131492924;

            // aapt resource value: 0x7f0c003d
            public const int CustomerTabLayout = 2131492925;

            // aapt resource value: 0x7f0c003e
            public const int CustomMoldsScreen = 2131492926;

            // aapt resource value: 0x7f0c003f
            public const int CustomPasswordDialog = 2131492927;

            // aapt resource value: 0x7f0c0040
            public const int DatePickerDialog = 2131492928;

            // aapt resource value: 0x7f0c0041
            public const int DebugViewLayout = 2131492929;

            // aapt resource value: 0x7f0c0042
            public const int design_bottom_navigation_item = 2131492930;

            // aapt resource value: 0x7f0c0043
            public const int design_bottom_sheet_dialog = 2131492931;

            // aapt resource value: 0x7f0c0044
            public const int design_layout_snackbar = 2131492932;

            // aapt resource value: 0x7f0c0045
            public const int design_layout_snackbar_include = 2131492933;

            // aapt resource value: 0x7f0c0046
            public const int design_layout_tab_icon = 2131492934;

            // aapt resource value: 0x7f0c0047
            public const int design_layout_tab_text = 2131492935;

            // aapt resource value: 0x7f0c0048
            public const int design_menu_item_action_area = 2131492936;

            // aapt resource value: 0x7f0c0049
            public const int design_navigation_item = 2131492937;

            // aapt resource value: 0x7f0c004a
            public const int design_navigation_item_header = 2131492938;

            // aapt resource value: 0x7f0c004b
            public const int design_navigation_item_separator = 2131492939;

            // aapt resource value: 0x7f0c004c
            public const int design_navigation_item_subheader = 2131492940;

            // aapt resource value: 0x7f0c004d
            public const int design_navigation_menu = 2131492941;

            // aapt resource value: 0x7f0c004e
            public const int design_navigation_menu_item = 2131492942;

            // aapt resource value: 0x7f0c004f
            public const int design_text_input_password_icon = 2131492943;

            // aapt resource value: 0x7f0c0050
            public const int ExtendedSettings = 2131492944;

            // aapt resource value: 0x7f0c0051
            public const int FAQsAnswerScreen = 2131492945;

            // aapt resource value: 0x7f0c0052
            public const int FAQsRowLayout = 2131492946;

            // aapt resource value: 0x7f0c0053
            public const int FAQsScreen = 2131492947;

            // aapt resource value: 0x7f0c0054
            public const int FittingInformationFragment = 2131492948;

            // aapt resource value: 0x7f0c0055
            public const int FittingInformationScreen = 2131492949;

            // aapt resource value: 0x7f0c0056
            public const int FittingScreen = 2131492950;

            // aapt resource value: 0x7f0c0057
            public const int FlyoutContent = 2131492951;

            // aapt resource value: 0x7f0c0058
            public const int FourBandEqualizerLayout = 2131492952;

            // aapt resource value: 0x7f0c0059
            public const int HiListTailoringRowLayout = 2131492953;

            // aapt resource value: 0x7f0c005a
            public const int HiListTailoringScreen = 2131492954;

            // aapt resource value: 0x7f0c005b
            public const int HIMoreInformationScreen = 2131492955;

            // aapt resource value: 0x7f0c005c
            public const int HiPairingConfirmationScreen = 2131492956;

            // aapt resource value: 0x7f0c005d
            public const int HiPairingNotSuccessfulScreen = 2131492957;

            // aapt resource value: 0x7f0c005e
            public const int HiPairingStartScreen = 2131492958;

            // aapt resource value: 0x7f0c005f
            public const int HISelectionListRowLayout = 2131492959;

            // aapt resource value: 0x7f0c0060
            public const int HISelectionScreen = 2131492960;

            // aapt resource value: 0x7f0c0061
            public const int ImpInfoScreen = 2131492961;

            // aapt resource value: 0x7f0c0062
            public const int ImprintScreen = 2131492962;

            // aapt resource value: 0x7f0c0063
            public const int InfoScreen = 2131492963;

            // aapt resource value: 0x7f0c0064
            public const int LanguageRowLayout = 2131492964;

            // aapt resource value: 0x7f0c0065
            public const int LanguageRowLayout_DetailView = 2131492965;

            // aapt resource value: 0x7f0c0066
            public const int LanguageScreen = 2131492966;

            // aapt resource value: 0x7f0c0067
            public const int LegitimationFeedbackNegativeScreen = 2131492967;

            // aapt resource value: 0x7f0c0068
            public const int LegitimationFeedbackPositiveScreen = 2131492968;

            // aapt resource value: 0x7f0c0069
            public const int LegitimationMailClientScreen = 2131492969;

            // aapt resource value: 0x7f0c006a
            public const int LegitimationScreen = 2131492970;

            // aapt resource value: 0x7f0c006b
            public const int LockScreen = 2131492971;

            // aapt resource value: 0x7f0c006c
            public const int ManualConfigurationLayout = 2131492972;

            // aapt resource value: 0x7f0c006d
            public const int MedicalInfoScreen = 2131492973;

            // aapt resource value: 0x7f0c006e
            public const int MonauralFittingScreen = 2131492974;

            // aapt resource value: 0x7f0c006f
            public const int mr_chooser_dialog = 2131492975;

            // aapt resource value: 0x7f0c0070
            public const int mr_chooser_list_item = 2131492976;

            // aapt resource value: 0x7f0c0071
            public const int mr_controller_material_dialog_b = 2131492977;

            // aapt resource value: 0x7f0c0072
            public const int mr_controller_volume_item = 2131492978;

            // aapt resource value: 0x7f0c0073
            public const int mr_playback_control = 2131492979;

            // aapt resource value: 0x7f0c0074
            public const int mr_volume_control = 2131492980;

            // aapt resource value: 0x7f0c0075
            public const int notification_action = 2131492981;

            // aapt resource value: 0x7f0c0076
            public const int notification_action_tombstone = 2131492982;

            // aapt resource value: 0x7f0c0077
            public const int notification_media_action = 2131492983;

            // aapt resource value: 0x7f0c0078
            public const int notification_media_cancel_action = 2131492984;

            // aapt resource value: 0x7f0c0079
            public const int notification_template_big_media = 2131492985;

            // aapt resource value: 0x7f0c007a
            public const int notification_template_big_media_custom = 2131492986;

            // aapt resource value: 0x7f0c007b
            public const int notification_template_big_media_narrow = 2131492987;

            // aapt resource value: 0x7f0c007c
            public const int notification_template_big_media_narrow_custom = 2131492988;

            // aapt resource value: 0x7f0c007d
            public const int notification_template_custom_big = 2131492989;

            // aapt resource value: 0x7f0c007e
            public const int notification_template_icon_group = 2131492990;

            // aapt resource value: 0x7f0c007f
            public const int notification_template_lines_media = 2131492991;

            // aapt resource value: 0x7f0c0080
            public const int notification_template_media = 2131492992;

            // aapt resource value: 0x7f0c0081
            public const int notification_template_media_custom = 2131492993;

            // aapt resource value: 0x7f0c0082
            public const int notification_template_part_chronometer = 2131492994;

            // aapt resource value: 0x7f0c0083
            public const int notification_template_part_time = 2131492995;

            // aapt resource value: 0x7f0c0084
            public const int NumberPickerDialog = 2131492996;

            // aapt resource value: 0x7f0c0085
            public const int OverlayProgressBarHorizontal = 2131492997;

            // aapt resource value: 0x7f0c0086
            public const int OverlayProgressBarWithText = 2131492998;

            // aapt resource value: 0x7f0c0087
            public const int OverlayProgressSpinner = 2131492999;

            // aapt resource value: 0x7f0c0088
            public const int OverlayProgressTextOnly = 2131493000;

            // aapt resource value: 0x7f0c0089
            public const int PureToneInstructionsFragment = 2131493001;

            // aapt resource value: 0x7f0c008a
            public const int PureToneInstructionsListRowLayout = 2131493002;

            // aapt resource value: 0x7f0c008b
            public const int PureToneInstructionsScreen = 2131493003;

            // aapt resource value: 0x7f0c008c
            public const int PureToneTestFragment = 2131493004;

            // aapt resource value: 0x7f0c008d
            public const int PureToneTestScreen = 2131493005;

            // aapt resource value: 0x7f0c008e
            public const int RateAppAlertDialogLayout = 2131493006;

            // aapt resource value: 0x7f0c008f
            public const int RestoreUserInputScreen = 2131493007;

            // aapt resource value: 0x7f0c0090
            public const int RootLayout = 2131493008;

            // aapt resource value: 0x7f0c0091
            public const int select_dialog_item_material = 2131493009;

            // aapt resource value: 0x7f0c0092
            public const int select_dialog_multichoice_material = 2131493010;

            // aapt resource value: 0x7f0c0093
            public const int select_dialog_singlechoice_material = 2131493011;

            // aapt resource value: 0x7f0c0094
            public const int SettingsScreen = 2131493012;

            // aapt resource value: 0x7f0c0095
            public const int ShellContent = 2131493013;

            // aapt resource value: 0x7f0c0096
            public const int SideSelectionScreen = 2131493014;

            // aapt resource value: 0x7f0c0097
            public const int SingleSignOnScreen = 2131493015;

            // aapt resource value: 0x7f0c0098
            public const int SoundComfortContent = 2131493016;

            // aapt resource value: 0x7f0c0099
            public const int SoundComfortExtendedSettings = 2131493017;

            // aapt resource value: 0x7f0c009a
            public const int SoundComfortExtendedTest = 2131493018;

            // aapt resource value: 0x7f0c009b
            public const int SoundComfortFeedbackScreen = 2131493019;

            // aapt resource value: 0x7f0c009c
            public const int SoundComfortScreen = 2131493020;

            // aapt resource value: 0x7f0c009d
            public const int SoundLevelAlert = 2131493021;

            // aapt resource value: 0x7f0c009e
            public const int SoundProfileSelectionListRowLayout = 2131493022;

            // aapt resource value: 0x7f0c009f
            public const int SoundProfileSelectionScreen = 2131493023;

            // aapt resource value: 0x7f0c00a0
            public const int SSOLayout = 2131493024;

            // aapt resource value: 0x7f0c00a1
            public const int StandAloneFittingScreen = 2131493025;

            // aapt resource value: 0x7f0c00a2
            public const int StandaloneInitialScreen = 2131493026;

            // aapt resource value: 0x7f0c00a3
            public const int StatisticsScreenHiListItem = 2131493027;

            // aapt resource value: 0x7f0c00a4
            public const int StatisticsScreenLayout = 2131493028;

            // aapt resource value: 0x7f0c00a5
            public const int StatisticsSpinnerItemLayout = 2131493029;

            // aapt resource value: 0x7f0c00a6
            public const int support_simple_spinner_dropdown_item = 2131493030;

            // aapt resource value: 0x7f0c00a7
            public const int SupportedDeviceRowLayout = 2131493031;

            // aapt resource value: 0x7f0c00a8
            public const int SupportedDeviceScreen = 2131493032;

            // aapt resource value: 0x7f0c00a9
            public const int SupportedHIRowLayout = 2131493033;

            // aapt resource value: 0x7f0c00aa
            public const int SupportedHIScreen = 2131493034;

            // aapt resource value: 0x7f0c00ab
            public const int Tab_Layout = 2131493035;

            // aapt resource value: 0x7f0c00ac
            public const int tooltip = 2131493036;

            // aapt resource value: 0x7f0c00ad
            public const int WebViewScreen = 2131493037;

            static Layout()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout()
            {
            }
        }
    }
}
