using System.CodeDom.Compiler;

namespace Basic.Droid
{
    public partial class Resource
    {
        public class Array
        {
            // aapt resource value: 0x7f020000
            public const int statistics_array = 2130837504;

            static Array()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Array()
            {
            }
        }

        public class Attribute
        {
            static Attribute()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute()
            {
            }
        }

        public class Boolean
        {
            // aapt resource value: 0x7f030001
            public const int isFunFastEarPhone = 2130903041;

            // aapt resource value: 0x7f030002
            public const int isPhone = 2130903042;

            // aapt resource value: 0x7f030003
            public const int isPresbyopicEarPhone = 2130903043;

            // aapt resource value: 0x7f030000
            public const int IsTablet = 2130903040;

            // aapt resource value: 0x7f030004
            public const int screenSizeLesserThan600dp = 2130903044;

            static Boolean()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Boolean()
            {
            }
        }

        public class Color
        {
            // aapt resource value: 0x7f040000
            public const int _0070ba = 2130968576;

            // aapt resource value: 0x7f040001
            public const int _008c99 = 2130968577;

            // aapt resource value: 0x7f040002
            public const int _1260a8 = 2130968578;

            // aapt resource value: 0x7f040003
            public const int aboutSubText = 2130968579;

            // aapt resource value: 0x7f040004
            public const int accent = 2130968580;

            // aapt resource value: 0x7f040005
            public const int alphabetlist_color = 2130968581;

            // aapt resource value: 0x7f040006
            public const int app_background = 2130968582;

            // aapt resource value: 0x7f040007
            public const int Background = 2130968583;

            // aapt resource value: 0x7f040008
            public const int backgroundColor = 2130968584;

            // aapt resource value: 0x7f040009
            public const int BackgroundColorGrayOnboarding = 2130968585;

            // aapt resource value: 0x7f04000a
            public const int baseButtonBG = 2130968586;

            // aapt resource value: 0x7f04000b
            public const int Black = 2130968587;

            // aapt resource value: 0x7f04000c
            public const int blue_mob = 2130968588;

            // aapt resource value: 0x7f04000d
            public const int blue_ribbon = 2130968589;

            // aapt resource value: 0x7f04000e
            public const int brand_dorvitia_congigureListBG = 2130968590;

            // aapt resource value: 0x7f04000f
            public const int BTE_light = 2130968591;

            // aapt resource value: 0x7f040010
            public const int button_background_drawable_pressed_color = 2130968592;

            // aapt resource value: 0x7f040011
            public const int button_text_drawable_selected_color = 2130968593;

            // aapt resource value: 0x7f040012
            public const int button_text_red_selector = 2130968594;

            // aapt resource value: 0x7f040013
            public const int ButtonBlueTextColor = 2130968595;

            // aapt resource value: 0x7f040014
            public const int charade = 2130968596;

            // aapt resource value: 0x7f040015
            public const int clr_000000 = 2130968597;

            // aapt resource value: 0x7f040016
            public const int color_accent_left = 2130968598;

            // aapt resource value: 0x7f040017
            public const int color_accent_right = 2130968599;

            // aapt resource value: 0x7f040018
            public const int colorAccent_5570FF = 2130968600;

            // aapt resource value: 0x7f040019
            public const int colorBlack = 2130968601;

            // aapt resource value: 0x7f04001a
            public const int colorEarL = 2130968602;

            // aapt resource value: 0x7f04001b
            public const int colorEarR = 2130968603;

            // aapt resource value: 0x7f04001c
            public const int colorEndGradient = 2130968604;

            // aapt resource value: 0x7f04001d
            public const int colorHintPrimaryDarkBlue = 2130968605;

            // aapt resource value: 0x7f04001e
            public const int colorHintText = 2130968606;

            // aapt resource value: 0x7f04001f
            public const int colorPrimary = 2130968607;

            // aapt resource value: 0x7f040020
            public const int colorPrimary_3C494E = 2130968608;

            // aapt resource value: 0x7f040021
            public const int colorWhite = 2130968609;

            // aapt resource value: 0x7f040022
            public const int colorWhite_FFFFFF = 2130968610;

            // aapt resource value: 0x7f040023
            public const int congigureListBG = 2130968611;

            // aapt resource value: 0x7f040024
            public const int cream_Background = 2130968612;

            // aapt resource value: 0x7f040025
            public const int fittingRowBG = 2130968613;

            // aapt resource value: 0x7f040026
            public const int gray_geyser = 2130968614;

            // aapt resource value: 0x7f040051
            public const int Gray_GradienBottom = 2130968657;

            // aapt resource value: 0x7f040052
            public const int Gray_GradientTop = 2130968658;

            // aapt resource value: 0x7f040027
            public const int grey_dark_mob = 2130968615;

            // aapt resource value: 0x7f040028
            public const int grey_light = 2130968616;

            // aapt resource value: 0x7f040029
            public const int hearing_system_connected_left = 2130968617;

            // aapt resource value: 0x7f04002a
            public const int hearing_system_connected_right = 2130968618;

            // aapt resource value: 0x7f04002b
            public const int initialRowBG = 2130968619;

            // aapt resource value: 0x7f04002c
            public const int ITE_light = 2130968620;

            // aapt resource value: 0x7f04002d
            public const int left_channel = 2130968621;

            // aapt resource value: 0x7f04002e
            public const int LeftEar = 2130968622;

            // aapt resource value: 0x7f040053
            public const int LeftEar_Color = 2130968659;

            // aapt resource value: 0x7f040054
            public const int LeftEar_GradientBottom = 2130968660;

            // aapt resource value: 0x7f040055
            public const int LeftEar_GradientTop = 2130968661;

            // aapt resource value: 0x7f04002f
            public const int LeftEarEnabled = 2130968623;

            // aapt resource value: 0x7f040030
            public const int LeftEarEnabled1 = 2130968624;

            // aapt resource value: 0x7f040031
            public const int LeftRightDisabledColor = 2130968625;

            // aapt resource value: 0x7f040032
            public const int LeftRightDisabledColor1 = 2130968626;

            // aapt resource value: 0x7f040033
            public const int light_yellow = 2130968627;

            // aapt resource value: 0x7f040034
            public const int LightGray = 2130968628;

            // aapt resource value: 0x7f040035
            public const int list_view_divider_tab = 2130968629;

            // aapt resource value: 0x7f040056
            public const int Main_TextColor = 2130968662;

            // aapt resource value: 0x7f040036
            public const int mf_app_background = 2130968630;

            // aapt resource value: 0x7f040037
            public const int mf_color_dark_gray = 2130968631;

            // aapt resource value: 0x7f040038
            public const int mf_color_main_green = 2130968632;

            // aapt resource value: 0x7f040039
            public const int mf_color_prime_blue = 2130968633;

            // aapt resource value: 0x7f04003a
            public const int mobilefitting_view_divider = 2130968634;

            // aapt resource value: 0x7f04003b
            public const int new_left_channel = 2130968635;

            // aapt resource value: 0x7f04003c
            public const int new_right_channel = 2130968636;

            // aapt resource value: 0x7f04003d
            public const int ocean = 2130968637;

            // aapt resource value: 0x7f04003e
            public const int orange_flamenco = 2130968638;

            // aapt resource value: 0x7f04003f
            public const int primary_text = 2130968639;

            // aapt resource value: 0x7f040040
            public const int red_mob = 2130968640;

            // aapt resource value: 0x7f040041
            public const int right_channel = 2130968641;

            // aapt resource value: 0x7f040042
            public const int RightEar = 2130968642;

            // aapt resource value: 0x7f040057
            public const int RightEar_Color = 2130968663;

            // aapt resource value: 0x7f040058
            public const int RightEar_GradientBottom = 2130968664;

            // aapt resource value: 0x7f040059
            public const int RightEar_GradientTop = 2130968665;

            // aapt resource value: 0x7f040043
            public const int RightEarEnabled = 2130968643;

            // aapt resource value: 0x7f040044
            public const int RightEarEnabled1 = 2130968644;

            // aapt resource value: 0x7f040045
            public const int secondary_text = 2130968645;

            // aapt resource value: 0x7f040046
            public const int secondaryColor = 2130968646;

            // aapt resource value: 0x7f040047
            public const int swan = 2130968647;

            // aapt resource value: 0x7f040048
            public const int tab_option_colour_selected = 2130968648;

            // aapt resource value: 0x7f040049
            public const int tab_side_bar_color = 2130968649;

            // aapt resource value: 0x7f04004a
            public const int tangerine = 2130968650;

            // aapt resource value: 0x7f04004b
            public const int text_common = 2130968651;

            // aapt resource value: 0x7f04004c
            public const int themecolor_blue = 2130968652;

            // aapt resource value: 0x7f04004d
            public const int themecolor_cyan = 2130968653;

            // aapt resource value: 0x7f04004e
            public const int transparent = 2130968654;

            // aapt resource value: 0x7f04004f
            public const int white = 2130968655;

            // aapt resource value: 0x7f040050
            public const int white_background = 2130968656;

            static Color()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Color()
            {
            }
        }

        public class Dimension
        {
            // aapt resource value: 0x7f050000
            public const int activity_horizontal_margin = 2131034112;

            // aapt resource value: 0x7f050001
            public const int alphaindex_size = 2131034113;

            // aapt resource value: 0x7f050002
            public const int appbar_margin = 2131034114;

            // aapt resource value: 0x7f050003
            public const int appbar_subtitle_margin = 2131034115;

            // aapt resource value: 0x7f050033
            public const int Audiogram_YAxisUnit = 2131034163;

            // aapt resource value: 0x7f050032
            public const int AudiogramInput_TextSize = 2131034162;

            // aapt resource value: 0x7f050004
            public const int backup_restore_margin_tab = 2131034116;

            // aapt resource value: 0x7f050005
            public const int Body = 2131034117;

            // aapt resource value: 0x7f050006
            public const int code_box_width_480 = 2131034118;

            // aapt resource value: 0x7f050007
            public const int consultation_battery_text_size = 2131034119;

            // aapt resource value: 0x7f050008
            public const int customer_recommendation = 2131034120;

            // aapt resource value: 0x7f050009
            public const int dim_11 = 2131034121;

            // aapt resource value: 0x7f05000a
            public const int divider_Height = 2131034122;

            // aapt resource value: 0x7f05000b
            public const int DividerHeight = 2131034123;

            // aapt resource value: 0x7f05000c
            public const int dividerHeight = 2131034124;

            // aapt resource value: 0x7f05000d
            public const int FF_ListingTitle = 2131034125;

            // aapt resource value: 0x7f05000e
            public const int font_size_body = 2131034126;

            // aapt resource value: 0x7f05000f
            public const int horizontal_arrow_button_width = 2131034127;

            // aapt resource value: 0x7f050010
            public const int instructiointTextSize = 2131034128;

            // aapt resource value: 0x7f050011
            public const int instruction_layout_height = 2131034129;

            // aapt resource value: 0x7f050012
            public const int instruction_text_padding = 2131034130;

            // aapt resource value: 0x7f050013
            public const int largebtn_padding = 2131034131;

            // aapt resource value: 0x7f050014
            public const int layout_margin_xmicro = 2131034132;

            // aapt resource value: 0x7f050015
            public const int layout_margin_xxsmall = 2131034133;

            // aapt resource value: 0x7f050016
            public const int Layout_Padding = 2131034134;

            // aapt resource value: 0x7f050017
            public const int list_recommended_icon_padding = 2131034135;

            // aapt resource value: 0x7f050018
            public const int margin = 2131034136;

            // aapt resource value: 0x7f050019
            public const int MarginFullLeft = 2131034137;

            // aapt resource value: 0x7f05001a
            public const int microText = 2131034138;

            // aapt resource value: 0x7f05001b
            public const int mobilefitting_audiogram_summary_layout_height = 2131034139;

            // aapt resource value: 0x7f05001c
            public const int nav_btn_tab_padding = 2131034140;

            // aapt resource value: 0x7f05001d
            public const int normalPaddingStandard = 2131034141;

            // aapt resource value: 0x7f05001e
            public const int padding = 2131034142;

            // aapt resource value: 0x7f05001f
            public const int padding_20 = 2131034143;

            // aapt resource value: 0x7f050020
            public const int padding_Medium = 2131034144;

            // aapt resource value: 0x7f050021
            public const int pageIndicatorDimens = 2131034145;

            // aapt resource value: 0x7f050022
            public const int puretone_indicator_size = 2131034146;

            // aapt resource value: 0x7f050023
            public const int pureToneInstPagerIndicatorWidth = 2131034147;

            // aapt resource value: 0x7f050024
            public const int spBtnPadding = 2131034148;

            // aapt resource value: 0x7f050025
            public const int TabHelpMargin = 2131034149;

            // aapt resource value: 0x7f050026
            public const int tablet_side_layout_width = 2131034150;

            // aapt resource value: 0x7f050027
            public const int TabRestoreDataHeight = 2131034151;

            // aapt resource value: 0x7f050028
            public const int text_body_label_size = 2131034152;

            // aapt resource value: 0x7f050029
            public const int text_size_extra_small = 2131034153;

            // aapt resource value: 0x7f05002a
            public const int text_size_mini = 2131034154;

            // aapt resource value: 0x7f05002b
            public const int textsize_level_graphScale = 2131034155;

            // aapt resource value: 0x7f05002c
            public const int textsize_level_graphScale_yaxis = 2131034156;

            // aapt resource value: 0x7f05002d
            public const int textsize_small = 2131034157;

            // aapt resource value: 0x7f05002e
            public const int txt_sizeXS = 2131034158;

            // aapt resource value: 0x7f05002f
            public const int ViewTabPadding = 2131034159;

            // aapt resource value: 0x7f050030
            public const int xaxis_frame_textsize = 2131034160;

            // aapt resource value: 0x7f050031
            public const int yaxis_text_size = 2131034161;

            static Dimension()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Dimension()
            {
            }
        }

        public class Drawable
        {
            // aapt resource value: 0x7f060000
            public const int abv_icon_generic_back = 2131099648;

            // aapt resource value: 0x7f060001
            public const int Action_bar_icon_left = 2131099649;

            // aapt resource value: 0x7f060002
            public const int Action_bar_icon_right = 2131099650;

            // aapt resource value: 0x7f060003
            public const int additional_background = 2131099651;

            // aapt resource value: 0x7f060004
            public const int alert_dialog_selector_single = 2131099652;

            // aapt resource value: 0x7f060122
            public const int ambient_noise_level = 2131099938;

            // aapt resource value: 0x7f060005
            public const int App_Icon = 2131099653;

            // aapt resource value: 0x7f060006
            public const int appbar_back = 2131099654;

            // aapt resource value: 0x7f06010f
            public const int AppTheme_Scrubber_Progress = 2131099919;

            // aapt resource value: 0x7f060007
            public const int arrow_back = 2131099655;

            // aapt resource value: 0x7f060008
            public const int back = 2131099656;

            // aapt resource value: 0x7f060009
            public const int back_action = 2131099657;

            // aapt resource value: 0x7f06000a
            public const int back_btn = 2131099658;

            // aapt resource value: 0x7f06000b
            public const int back_enabled = 2131099659;

            // aapt resource value: 0x7f06000c
            public const int back_icon = 2131099660;

            // aapt resource value: 0x7f06000d
            public const int back_pressed = 2131099661;

            // aapt resource value: 0x7f06000e
            public const int Back_Unpressed = 2131099662;

            // aapt resource value: 0x7f06000f
            public const int Battery_PlaceHI_L = 2131099663;

            // aapt resource value: 0x7f060010
            public const int Battery_PlaceHI_R = 2131099664;

            // aapt resource value: 0x7f060011
            public const int bg_img_button = 2131099665;

            // aapt resource value: 0x7f060012
            public const int black_4d = 2131099666;

            // aapt resource value: 0x7f060013
            public const int blue_rounded_cornered = 2131099667;

            // aapt resource value: 0x7f060014
            public const int blue_rounded_cornered_right = 2131099668;

            // aapt resource value: 0x7f060015
            public const int border_line = 2131099669;

            // aapt resource value: 0x7f060016
            public const int BorderButtonWhite = 2131099670;

            // aapt resource value: 0x7f060110
            public const int Btn_AudiInput_Border = 2131099920;

            // aapt resource value: 0x7f060017
            public const int btn_back = 2131099671;

            // aapt resource value: 0x7f060018
            public const int btn_custom_back = 2131099672;

            // aapt resource value: 0x7f060019
            public const int btn_dialog_selector = 2131099673;

            // aapt resource value: 0x7f06001a
            public const int btn_soundbalanceleftdown = 2131099674;

            // aapt resource value: 0x7f06001b
            public const int btn_soundbalanceleftdown_selected = 2131099675;

            // aapt resource value: 0x7f06001c
            public const int btn_soundbalanceleftup = 2131099676;

            // aapt resource value: 0x7f06001d
            public const int btn_soundbalanceleftup_selected = 2131099677;

            // aapt resource value: 0x7f06001e
            public const int btn_soundbalancerightdown = 2131099678;

            // aapt resource value: 0x7f06001f
            public const int btn_soundbalancerightdown_selected = 2131099679;

            // aapt resource value: 0x7f060020
            public const int btn_soundbalancerightup = 2131099680;

            // aapt resource value: 0x7f060021
            public const int btn_soundbalancerightup_selected = 2131099681;

            // aapt resource value: 0x7f060022
            public const int btn_volumeleftdecrease = 2131099682;

            // aapt resource value: 0x7f060023
            public const int btn_volumeleftdecrease_selected = 2131099683;

            // aapt resource value: 0x7f060024
            public const int btn_volumeleftincrease = 2131099684;

            // aapt resource value: 0x7f060025
            public const int btn_volumeleftincrease_selected = 2131099685;

            // aapt resource value: 0x7f060026
            public const int btn_volumerightdecrease = 2131099686;

            // aapt resource value: 0x7f060027
            public const int btn_volumerightdecrease_selected = 2131099687;

            // aapt resource value: 0x7f060028
            public const int btn_volumerightincrease = 2131099688;

            // aapt resource value: 0x7f060029
            public const int btn_volumerightincrease_selected = 2131099689;

            // aapt resource value: 0x7f06002a
            public const int BtnBack = 2131099690;

            // aapt resource value: 0x7f06002b
            public const int button_red_selector = 2131099691;

            // aapt resource value: 0x7f06002c
            public const int button_speech_comfort_minus_left_normal = 2131099692;

            // aapt resource value: 0x7f06002d
            public const int button_speech_comfort_minus_left_pressed = 2131099693;

            // aapt resource value: 0x7f06002e
            public const int button_speech_comfort_minus_right_normal = 2131099694;

            // aapt resource value: 0x7f06002f
            public const int button_speech_comfort_minus_right_pressed = 2131099695;

            // aapt resource value: 0x7f060030
            public const int button_speech_comfort_plus_left_normal = 2131099696;

            // aapt resource value: 0x7f060031
            public const int button_speech_comfort_plus_left_pressed = 2131099697;

            // aapt resource value: 0x7f060032
            public const int button_speech_comfort_plus_right_normal = 2131099698;

            // aapt resource value: 0x7f060033
            public const int button_speech_comfort_plus_right_pressed = 2131099699;

            // aapt resource value: 0x7f060034
            public const int buttonleft_blue = 2131099700;

            // aapt resource value: 0x7f060035
            public const int buttonright_blue = 2131099701;

            // aapt resource value: 0x7f060036
            public const int center_tab_background = 2131099702;

            // aapt resource value: 0x7f060037
            public const int center_tab_background_middle = 2131099703;

            // aapt resource value: 0x7f060038
            public const int checkmark_large = 2131099704;

            // aapt resource value: 0x7f060039
            public const int close_btn = 2131099705;

            // aapt resource value: 0x7f06003a
            public const int CloseSaveTransparent = 2131099706;

            // aapt resource value: 0x7f06003b
            public const int closeSmall = 2131099707;

            // aapt resource value: 0x7f06003c
            public const int color_tab_list_dividers = 2131099708;

            // aapt resource value: 0x7f06003d
            public const int connected = 2131099709;

            // aapt resource value: 0x7f06003e
            public const int coupling_occluded = 2131099710;

            // aapt resource value: 0x7f06003f
            public const int coupling_open = 2131099711;

            // aapt resource value: 0x7f060040
            public const int coupling_semi_open = 2131099712;

            // aapt resource value: 0x7f060041
            public const int Default_Header_Image_Left_Ear = 2131099713;

            // aapt resource value: 0x7f060042
            public const int Default_Header_Image_Right_Ear = 2131099714;

            // aapt resource value: 0x7f060043
            public const int divider_list_tablet = 2131099715;

            // aapt resource value: 0x7f060044
            public const int drawable_btn_save = 2131099716;

            // aapt resource value: 0x7f060045
            public const int drop_box = 2131099717;

            // aapt resource value: 0x7f060046
            public const int earHeadLeft = 2131099718;

            // aapt resource value: 0x7f060047
            public const int earHeadRight = 2131099719;

            // aapt resource value: 0x7f060048
            public const int ExpandableListColorBackgroundGrayOnboarding = 2131099720;

            // aapt resource value: 0x7f060049
            public const int ExpandableListColorBackgroundWhite = 2131099721;

            // aapt resource value: 0x7f06004a
            public const int Forward_Pressed = 2131099722;

            // aapt resource value: 0x7f06004b
            public const int Forward_Unpressed = 2131099723;

            // aapt resource value: 0x7f06004c
            public const int FourBand_Slider_Left = 2131099724;

            // aapt resource value: 0x7f06004d
            public const int FourBand_Slider_Right = 2131099725;

            // aapt resource value: 0x7f06004e
            public const int FourBand_Speech_Decrease_disabled_Left = 2131099726;

            // aapt resource value: 0x7f06004f
            public const int FourBand_Speech_Decrease_disabled_Right = 2131099727;

            // aapt resource value: 0x7f060050
            public const int FourBand_Speech_Decrease_Press_Left = 2131099728;

            // aapt resource value: 0x7f060051
            public const int FourBand_Speech_Decrease_Press_Right = 2131099729;

            // aapt resource value: 0x7f060052
            public const int FourBand_Speech_Increase_disabled_Left = 2131099730;

            // aapt resource value: 0x7f060053
            public const int FourBand_Speech_Increase_disabled_Right = 2131099731;

            // aapt resource value: 0x7f060054
            public const int FourBand_Speech_Increase_pressed_Left = 2131099732;

            // aapt resource value: 0x7f060055
            public const int FourBand_Speech_Increase_pressed_Right = 2131099733;

            // aapt resource value: 0x7f060056
            public const int frame_spinner_bottom_holo_light = 2131099734;

            // aapt resource value: 0x7f060057
            public const int google_drive = 2131099735;

            // aapt resource value: 0x7f060058
            public const int HC_88_l = 2131099736;

            // aapt resource value: 0x7f060059
            public const int HC_88_r = 2131099737;

            // aapt resource value: 0x7f06005a
            public const int hifit_instr_icon_pt_left = 2131099738;

            // aapt resource value: 0x7f06005b
            public const int hifit_instr_icon_pt_right = 2131099739;

            // aapt resource value: 0x7f06005c
            public const int hifit_right_icon = 2131099740;

            // aapt resource value: 0x7f06005d
            public const int hifit_right_icon_pressed = 2131099741;

            // aapt resource value: 0x7f06005e
            public const int Home_Of_Sound_Logo = 2131099742;

            // aapt resource value: 0x7f06005f
            public const int ic_arrow_back_white_24dp = 2131099743;

            // aapt resource value: 0x7f060060
            public const int ic_arrow_keyboard_left_dark = 2131099744;

            // aapt resource value: 0x7f060061
            public const int ic_arrow_keyboard_left_light = 2131099745;

            // aapt resource value: 0x7f060062
            public const int ic_arrow_keyboard_left_med = 2131099746;

            // aapt resource value: 0x7f060063
            public const int ic_arrow_keyboard_right_dark = 2131099747;

            // aapt resource value: 0x7f060064
            public const int ic_arrow_keyboard_right_light = 2131099748;

            // aapt resource value: 0x7f060065
            public const int ic_arrow_left_btn_normal = 2131099749;

            // aapt resource value: 0x7f060066
            public const int ic_arrow_left_btn_pressed = 2131099750;

            // aapt resource value: 0x7f060067
            public const int ic_arrow_right_btn_disabled = 2131099751;

            // aapt resource value: 0x7f060068
            public const int ic_arrow_right_btn_normal = 2131099752;

            // aapt resource value: 0x7f060069
            public const int ic_arrow_right_btn_pressed = 2131099753;

            // aapt resource value: 0x7f06006a
            public const int ic_audiogram_thumb_left = 2131099754;

            // aapt resource value: 0x7f06006b
            public const int ic_audiogram_thumb_right = 2131099755;

            // aapt resource value: 0x7f06006c
            public const int ic_back = 2131099756;

            // aapt resource value: 0x7f06006d
            public const int ic_back_btn = 2131099757;

            // aapt resource value: 0x7f06006e
            public const int ic_back_button = 2131099758;

            // aapt resource value: 0x7f06006f
            public const int ic_btn_next = 2131099759;

            // aapt resource value: 0x7f060070
            public const int ic_btn_next_pressed = 2131099760;

            // aapt resource value: 0x7f060071
            public const int ic_customer = 2131099761;

            // aapt resource value: 0x7f060072
            public const int ic_customer_new = 2131099762;

            // aapt resource value: 0x7f060073
            public const int ic_divider_shadow_initial = 2131099763;

            // aapt resource value: 0x7f060074
            public const int ic_edit_user_med = 2131099764;

            // aapt resource value: 0x7f060075
            public const int ic_home_med = 2131099765;

            // aapt resource value: 0x7f060076
            public const int ic_info = 2131099766;

            // aapt resource value: 0x7f060077
            public const int ic_info_blue = 2131099767;

            // aapt resource value: 0x7f060078
            public const int ic_info_blue_new = 2131099768;

            // aapt resource value: 0x7f060079
            public const int ic_left_ear_uselected = 2131099769;

            // aapt resource value: 0x7f06007a
            public const int ic_nav_arrow_left = 2131099770;

            // aapt resource value: 0x7f06007b
            public const int ic_nav_next_freq_left = 2131099771;

            // aapt resource value: 0x7f06007c
            public const int ic_nav_next_freq_left_off = 2131099772;

            // aapt resource value: 0x7f06007d
            public const int ic_nav_next_freq_left_on = 2131099773;

            // aapt resource value: 0x7f06007e
            public const int ic_nav_next_freq_right = 2131099774;

            // aapt resource value: 0x7f06007f
            public const int ic_nav_next_freq_right_off = 2131099775;

            // aapt resource value: 0x7f060080
            public const int ic_nav_next_freq_right_on = 2131099776;

            // aapt resource value: 0x7f060081
            public const int ic_nav_previous_freq_left = 2131099777;

            // aapt resource value: 0x7f060082
            public const int ic_nav_previous_freq_left_off = 2131099778;

            // aapt resource value: 0x7f060083
            public const int ic_nav_previous_freq_left_on = 2131099779;

            // aapt resource value: 0x7f060084
            public const int ic_nav_previous_freq_right = 2131099780;

            // aapt resource value: 0x7f060085
            public const int ic_nav_previous_freq_right_off = 2131099781;

            // aapt resource value: 0x7f060086
            public const int ic_nav_previous_freq_right_on = 2131099782;

            // aapt resource value: 0x7f060087
            public const int ic_page_skip_button_enabled_normal = 2131099783;

            // aapt resource value: 0x7f060088
            public const int ic_page_skip_button_enabled_pressed = 2131099784;

            // aapt resource value: 0x7f060089
            public const int ic_right_ear_uselected = 2131099785;

            // aapt resource value: 0x7f06008a
            public const int ic_setting = 2131099786;

            // aapt resource value: 0x7f06008b
            public const int ic_setting_new = 2131099787;

            // aapt resource value: 0x7f06008c
            public const int ic_settings = 2131099788;

            // aapt resource value: 0x7f06008d
            public const int ic_settings_gear = 2131099789;

            // aapt resource value: 0x7f06008e
            public const int ic_tab_left_on = 2131099790;

            // aapt resource value: 0x7f06008f
            public const int ic_tab_right_on = 2131099791;

            // aapt resource value: 0x7f060090
            public const int ic_tabs_inst_page_indictor_gray = 2131099792;

            // aapt resource value: 0x7f060091
            public const int ic_trashcan_left = 2131099793;

            // aapt resource value: 0x7f060092
            public const int ic_trashcan_right = 2131099794;

            // aapt resource value: 0x7f060093
            public const int ic_up_arrow = 2131099795;

            // aapt resource value: 0x7f060094
            public const int icon_arrow_Back = 2131099796;

            // aapt resource value: 0x7f060095
            public const int Icon_AssembleHi_Instruction_AssembleHi_StopPullingRight = 2131099797;

            // aapt resource value: 0x7f060111
            public const int Icon_Audiogram_Handle_L = 2131099921;

            // aapt resource value: 0x7f060112
            public const int Icon_Audiogram_Handle_R = 2131099922;

            // aapt resource value: 0x7f060113
            public const int Icon_Audiogram_ScrollLeft_L = 2131099923;

            // aapt resource value: 0x7f060114
            public const int Icon_Audiogram_ScrollLeft_L_Disabled = 2131099924;

            // aapt resource value: 0x7f060115
            public const int Icon_Audiogram_ScrollLeft_L_Pressed = 2131099925;

            // aapt resource value: 0x7f060116
            public const int Icon_Audiogram_ScrollLeft_R = 2131099926;

            // aapt resource value: 0x7f060117
            public const int Icon_Audiogram_ScrollLeft_R_Disabled = 2131099927;

            // aapt resource value: 0x7f060118
            public const int Icon_Audiogram_ScrollLeft_R_Pressed = 2131099928;

            // aapt resource value: 0x7f060119
            public const int Icon_Audiogram_ScrollRight_L = 2131099929;

            // aapt resource value: 0x7f06011a
            public const int Icon_Audiogram_ScrollRight_L_Disabled = 2131099930;

            // aapt resource value: 0x7f06011b
            public const int Icon_Audiogram_ScrollRight_L_Pressed = 2131099931;

            // aapt resource value: 0x7f06011c
            public const int Icon_Audiogram_ScrollRight_R = 2131099932;

            // aapt resource value: 0x7f06011d
            public const int Icon_Audiogram_ScrollRight_R_Disabled = 2131099933;

            // aapt resource value: 0x7f06011e
            public const int Icon_Audiogram_ScrollRight_R_Pressed = 2131099934;

            // aapt resource value: 0x7f060096
            public const int icon_back = 2131099798;

            // aapt resource value: 0x7f060097
            public const int Icon_ComfortFit = 2131099799;

            // aapt resource value: 0x7f060098
            public const int Icon_CustomerDetail = 2131099800;

            // aapt resource value: 0x7f060099
            public const int icon_ear_left = 2131099801;

            // aapt resource value: 0x7f06009a
            public const int icon_ear_right = 2131099802;

            // aapt resource value: 0x7f06009b
            public const int Icon_FitCoupling_Instruction_ConnectorIDThinTube = 2131099803;

            // aapt resource value: 0x7f06009c
            public const int Icon_FitCoupling_Instruction_PlaceHI = 2131099804;

            // aapt resource value: 0x7f06009d
            public const int Icon_FitCoupling_Instruction_TubeCutting = 2131099805;

            // aapt resource value: 0x7f06009e
            public const int Icon_HI_Generic = 2131099806;

            // aapt resource value: 0x7f06009f
            public const int Icon_Home = 2131099807;

            // aapt resource value: 0x7f0600a0
            public const int Icon_ManageCustomer = 2131099808;

            // aapt resource value: 0x7f0600a1
            public const int icon_mob_back_arrow = 2131099809;

            // aapt resource value: 0x7f0600a2
            public const int Icon_OccludingMold = 2131099810;

            // aapt resource value: 0x7f0600a3
            public const int Icon_PowerFit = 2131099811;

            // aapt resource value: 0x7f0600a4
            public const int Icon_Recommendation_Cluster_L1 = 2131099812;

            // aapt resource value: 0x7f0600a5
            public const int Icon_Recommendation_Cluster_L2 = 2131099813;

            // aapt resource value: 0x7f0600a6
            public const int Icon_Recommendation_Cluster_L3 = 2131099814;

            // aapt resource value: 0x7f0600a7
            public const int Icon_Recommendation_Cluster_L4 = 2131099815;

            // aapt resource value: 0x7f0600a8
            public const int Icon_Recommendation_Cluster_L5 = 2131099816;

            // aapt resource value: 0x7f0600a9
            public const int Icon_Recommendation_Cluster_L6 = 2131099817;

            // aapt resource value: 0x7f0600aa
            public const int Icon_Recommendation_Cluster_R1 = 2131099818;

            // aapt resource value: 0x7f0600ab
            public const int Icon_Recommendation_Cluster_R2 = 2131099819;

            // aapt resource value: 0x7f0600ac
            public const int Icon_Recommendation_Cluster_R3 = 2131099820;

            // aapt resource value: 0x7f0600ad
            public const int Icon_Recommendation_Cluster_R4 = 2131099821;

            // aapt resource value: 0x7f0600ae
            public const int Icon_Recommendation_Cluster_R5 = 2131099822;

            // aapt resource value: 0x7f0600af
            public const int Icon_Recommendation_Cluster_R6 = 2131099823;

            // aapt resource value: 0x7f0600b0
            public const int Icon_SlimTube = 2131099824;

            // aapt resource value: 0x7f06011f
            public const int Icon_Tooltip_Delete_L = 2131099935;

            // aapt resource value: 0x7f060120
            public const int Icon_Tooltip_Delete_R = 2131099936;

            // aapt resource value: 0x7f0600b1
            public const int iconBackButton = 2131099825;

            // aapt resource value: 0x7f0600b2
            public const int Image_NoImageFound = 2131099826;

            // aapt resource value: 0x7f0600b3
            public const int img_hi_touch_control = 2131099827;

            // aapt resource value: 0x7f060121
            public const int Info = 2131099937;

            // aapt resource value: 0x7f0600b4
            public const int info = 2131099828;

            // aapt resource value: 0x7f0600b5
            public const int initialstartup_country_listview_tab = 2131099829;

            // aapt resource value: 0x7f0600b6
            public const int initialstartup_country_listview_tab_blue = 2131099830;

            // aapt resource value: 0x7f0600b7
            public const int initialstartup_top_part_tab_phone = 2131099831;

            // aapt resource value: 0x7f0600b8
            public const int instruction_disp_bg = 2131099832;

            // aapt resource value: 0x7f0600b9
            public const int internal_storage = 2131099833;

            // aapt resource value: 0x7f0600ba
            public const int left_minishoe = 2131099834;

            // aapt resource value: 0x7f0600bb
            public const int left_seekbar_progress_drawable = 2131099835;

            // aapt resource value: 0x7f0600bc
            public const int left_small = 2131099836;

            // aapt resource value: 0x7f0600bd
            public const int left_tab_background = 2131099837;

            // aapt resource value: 0x7f0600be
            public const int leftEar = 2131099838;

            // aapt resource value: 0x7f0600bf
            public const int lefticon_wh = 2131099839;

            // aapt resource value: 0x7f0600c0
            public const int leftRoundButton = 2131099840;

            // aapt resource value: 0x7f0600c1
            public const int leftseekbar = 2131099841;

            // aapt resource value: 0x7f0600c2
            public const int maunal_hat_config = 2131099842;

            // aapt resource value: 0x7f0600c3
            public const int maunal_no_hat_config = 2131099843;

            // aapt resource value: 0x7f0600c4
            public const int mi_back_arrow = 2131099844;

            // aapt resource value: 0x7f0600c5
            public const int mobilefitting_bmp_grid_cross = 2131099845;

            // aapt resource value: 0x7f0600c6
            public const int mold_custom = 2131099846;

            // aapt resource value: 0x7f0600c7
            public const int mold_open = 2131099847;

            // aapt resource value: 0x7f0600c8
            public const int mold_small = 2131099848;

            // aapt resource value: 0x7f0600c9
            public const int mold_thin_tube = 2131099849;

            // aapt resource value: 0x7f0600ca
            public const int new_left_thumb = 2131099850;

            // aapt resource value: 0x7f0600cb
            public const int new_puretone_left_heard = 2131099851;

            // aapt resource value: 0x7f0600cc
            public const int new_puretone_left_heard_pressed = 2131099852;

            // aapt resource value: 0x7f0600cd
            public const int new_puretone_left_minus_disabled = 2131099853;

            // aapt resource value: 0x7f0600ce
            public const int new_puretone_left_minus_pressed = 2131099854;

            // aapt resource value: 0x7f0600cf
            public const int new_puretone_left_plus_disabled = 2131099855;

            // aapt resource value: 0x7f0600d0
            public const int new_puretone_left_plus_pressed = 2131099856;

            // aapt resource value: 0x7f0600d1
            public const int new_puretone_left_unheard = 2131099857;

            // aapt resource value: 0x7f0600d2
            public const int new_puretone_left_unheard_pressed = 2131099858;

            // aapt resource value: 0x7f0600d3
            public const int new_puretone_right_heard = 2131099859;

            // aapt resource value: 0x7f0600d4
            public const int new_puretone_right_heard_pressed = 2131099860;

            // aapt resource value: 0x7f0600d5
            public const int new_puretone_right_minus_disabled = 2131099861;

            // aapt resource value: 0x7f0600d6
            public const int new_puretone_right_minus_pressed = 2131099862;

            // aapt resource value: 0x7f0600d7
            public const int new_puretone_right_plus_disabled = 2131099863;

            // aapt resource value: 0x7f0600d8
            public const int new_puretone_right_plus_pressed = 2131099864;

            // aapt resource value: 0x7f0600d9
            public const int new_puretone_right_unheard = 2131099865;

            // aapt resource value: 0x7f0600da
            public const int new_puretone_right_unheard_pressed = 2131099866;

            // aapt resource value: 0x7f0600db
            public const int new_puretone_skip_disabled = 2131099867;

            // aapt resource value: 0x7f0600dc
            public const int new_puretone_skip_pressed = 2131099868;

            // aapt resource value: 0x7f0600dd
            public const int new_right_thumb = 2131099869;

            // aapt resource value: 0x7f0600de
            public const int next_enabled = 2131099870;

            // aapt resource value: 0x7f0600df
            public const int next_pressed = 2131099871;

            // aapt resource value: 0x7f0600e0
            public const int oval_white_border = 2131099872;

            // aapt resource value: 0x7f0600e1
            public const int page_indicator = 2131099873;

            // aapt resource value: 0x7f0600e2
            public const int point_mob = 2131099874;

            // aapt resource value: 0x7f0600e3
            public const int primary_textcolor_selector = 2131099875;

            // aapt resource value: 0x7f0600e4
            public const int ptt_instr_01 = 2131099876;

            // aapt resource value: 0x7f0600e5
            public const int ptt_instr_02 = 2131099877;

            // aapt resource value: 0x7f0600e6
            public const int ptt_instr_04_left = 2131099878;

            // aapt resource value: 0x7f0600e7
            public const int ptt_instr_04_right = 2131099879;

            // aapt resource value: 0x7f0600e8
            public const int ptt_instr_05_left = 2131099880;

            // aapt resource value: 0x7f0600e9
            public const int ptt_instr_05_right = 2131099881;

            // aapt resource value: 0x7f0600ea
            public const int ptt_instr_07 = 2131099882;

            // aapt resource value: 0x7f0600eb
            public const int right_minishoe = 2131099883;

            // aapt resource value: 0x7f0600ec
            public const int right_seekbar_progress_drawable = 2131099884;

            // aapt resource value: 0x7f0600ed
            public const int right_small = 2131099885;

            // aapt resource value: 0x7f0600ee
            public const int rightEar = 2131099886;

            // aapt resource value: 0x7f0600ef
            public const int righticon_wh = 2131099887;

            // aapt resource value: 0x7f0600f0
            public const int rightRoundButton = 2131099888;

            // aapt resource value: 0x7f0600f1
            public const int rightseekbar = 2131099889;

            // aapt resource value: 0x7f0600f2
            public const int rounded_corner_auto_size_15 = 2131099890;

            // aapt resource value: 0x7f0600f3
            public const int rounded_tab_cream = 2131099891;

            // aapt resource value: 0x7f0600f4
            public const int rounded_tab_shape = 2131099892;

            // aapt resource value: 0x7f0600f5
            public const int sample_hi = 2131099893;

            // aapt resource value: 0x7f0600f6
            public const int scroll_indicator_state = 2131099894;

            // aapt resource value: 0x7f0600f7
            public const int seek_thumb_mf_normal = 2131099895;

            // aapt resource value: 0x7f0600f8
            public const int seekbar_mf_selector = 2131099896;

            // aapt resource value: 0x7f0600f9
            public const int seekbar_progress = 2131099897;

            // aapt resource value: 0x7f0600fa
            public const int selectable_background_mobilefitting = 2131099898;

            // aapt resource value: 0x7f0600fb
            public const int settings_top_part_tab_phone = 2131099899;

            // aapt resource value: 0x7f0600fc
            public const int slidingmenu = 2131099900;

            // aapt resource value: 0x7f0600fd
            public const int Speech_Decrease_Disable = 2131099901;

            // aapt resource value: 0x7f0600fe
            public const int Speech_Increase_Disable = 2131099902;

            // aapt resource value: 0x7f0600ff
            public const int standalone_bothears_sep = 2131099903;

            // aapt resource value: 0x7f060100
            public const int standalone_leftear_sep = 2131099904;

            // aapt resource value: 0x7f060101
            public const int standalone_rightear_sep = 2131099905;

            // aapt resource value: 0x7f060102
            public const int supported_device_rounded_corner_border = 2131099906;

            // aapt resource value: 0x7f060103
            public const int Tab_Left = 2131099907;

            // aapt resource value: 0x7f060104
            public const int Tab_Right = 2131099908;

            // aapt resource value: 0x7f060105
            public const int tablet_selection_phone_bg_selected = 2131099909;

            // aapt resource value: 0x7f060106
            public const int textview_enabled_state = 2131099910;

            // aapt resource value: 0x7f060107
            public const int thinbackground = 2131099911;

            // aapt resource value: 0x7f060108
            public const int thumb = 2131099912;

            // aapt resource value: 0x7f060109
            public const int toggle_button_background = 2131099913;

            // aapt resource value: 0x7f06010a
            public const int toggle_button_background_selected = 2131099914;

            // aapt resource value: 0x7f06010b
            public const int wavefile_done_end_test_left = 2131099915;

            // aapt resource value: 0x7f06010c
            public const int wavefile_done_end_test_right = 2131099916;

            // aapt resource value: 0x7f06010d
            public const int x_done_end_test_left = 2131099917;

            // aapt resource value: 0x7f06010e
            public const int x_done_end_test_right = 2131099918;

            static Drawable()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable()
            {
            }
        }

        public partial class Id
        {
            // aapt resource value: 0x7f0800d5
            public const int acceptPrivacyCheckbox = 2131230933;

            // aapt resource value: 0x7f0800d7
            public const int acceptTextView = 2131230935;

            // aapt resource value: 0x7f080073
            public const int actionbarTitleLabel = 2131230835;

            // aapt resource value: 0x7f0800ca
            public const int activeStep_hearingsetup_left = 2131230922;

            // aapt resource value: 0x7f0800c9
            public const int activeStep_hearingsetup_right = 2131230921;

            // aapt resource value: 0x7f0800c8
            public const int activeStep_hearingsystem_left = 2131230920;

            // aapt resource value: 0x7f0800c7
            public const int activeStep_hearingsystem_right = 2131230919;

            // aapt resource value: 0x7f0800cb
            public const int activeStep_testspeechcomfort = 2131230923;

            // aapt resource value: 0x7f0800a1
            public const int activeStepConnectHearingSystem = 2131230881;

            // aapt resource value: 0x7f0800a3
            public const int activeStepSelectHearingSystem = 2131230883;

            // aapt resource value: 0x7f0800a2
            public const int activeStepTestSpeechComfort = 2131230882;

            // aapt resource value: 0x7f080294
            public const int Audi_CanvasView = 2131231380;

            // aapt resource value: 0x7f080293
            public const int Audi_InputScroller = 2131231379;

            // aapt resource value: 0x7f08007f
            public const int BackupRestoreLayout = 2131230847;

            // aapt resource value: 0x7f080081
            public const int BackupRestoreListView = 2131230849;

            // aapt resource value: 0x7f080082
            public const int BRListEmptyView = 2131230850;

            // aapt resource value: 0x7f0802c7
            public const int Btn_CloudOptIn_No = 2131231431;

            // aapt resource value: 0x7f0802c6
            public const int Btn_CloudOptIn_Yes = 2131231430;

            // aapt resource value: 0x7f0800a0
            public const int btn_nextear = 2131230880;

            // aapt resource value: 0x7f0802b7
            public const int Btn_NumberPicker_Cancel = 2131231415;

            // aapt resource value: 0x7f0802b8
            public const int Btn_NumberPicker_Done = 2131231416;

            // aapt resource value: 0x7f080008
            public const int btnActionBarLeft = 2131230728;

            // aapt resource value: 0x7f08000a
            public const int btnActionBarMainLeft = 2131230730;

            // aapt resource value: 0x7f08000b
            public const int btnActionBarMainRight = 2131230731;

            // aapt resource value: 0x7f080009
            public const int btnActionBarRight = 2131230729;

            // aapt resource value: 0x7f080052
            public const int btnAppInfoAccept = 2131230802;

            // aapt resource value: 0x7f08012a
            public const int btnApply = 2131231018;

            // aapt resource value: 0x7f08008b
            public const int btnBackup = 2131230859;

            // aapt resource value: 0x7f08012d
            public const int btnClose = 2131231021;

            // aapt resource value: 0x7f080041
            public const int btnCloseApp = 2131230785;

            // aapt resource value: 0x7f080206
            public const int btnContinue = 2131231238;

            // aapt resource value: 0x7f0801a6
            public const int btnContinueHiList = 2131231142;

            // aapt resource value: 0x7f0801ac
            public const int btnContinueHiListLayout = 2131231148;

            // aapt resource value: 0x7f08008d
            public const int btnDelete = 2131230861;

            // aapt resource value: 0x7f080269
            public const int btnEqualizerSettings = 2131231337;

            // aapt resource value: 0x7f080110
            public const int btnNegativePicker = 2131230992;

            // aapt resource value: 0x7f08010f
            public const int btnNeutralPicker = 2131230991;

            // aapt resource value: 0x7f08012e
            public const int btnNextEar = 2131231022;

            // aapt resource value: 0x7f0801a1
            public const int btnNo = 2131231137;

            // aapt resource value: 0x7f080111
            public const int btnPositivePicker = 2131230993;

            // aapt resource value: 0x7f080263
            public const int btnReset = 2131231331;

            // aapt resource value: 0x7f08008c
            public const int btnRestore = 2131230860;

            // aapt resource value: 0x7f0800fb
            public const int btnSave = 2131230971;

            // aapt resource value: 0x7f080262
            public const int btnTestOk = 2131231330;

            // aapt resource value: 0x7f0800e4
            public const int btnToday = 2131230948;

            // aapt resource value: 0x7f0800e5
            public const int btnTomorrow = 2131230949;

            // aapt resource value: 0x7f080205
            public const int btnTryAgain = 2131231237;

            // aapt resource value: 0x7f0801a0
            public const int btnYes = 2131231136;

            // aapt resource value: 0x7f0800e3
            public const int btnYesterday = 2131230947;

            // aapt resource value: 0x7f080002
            public const int button_storage = 2131230722;

            // aapt resource value: 0x7f080079
            public const int buttonActionBarLeft = 2131230841;

            // aapt resource value: 0x7f08007a
            public const int buttonActionBarRight = 2131230842;

            // aapt resource value: 0x7f080282
            public const int buttonConnect = 2131231362;

            // aapt resource value: 0x7f080160
            public const int buttonNo = 2131231072;

            // aapt resource value: 0x7f080161
            public const int buttonRetry = 2131231073;

            // aapt resource value: 0x7f080166
            public const int buttonTest = 2131231078;

            // aapt resource value: 0x7f08015f
            public const int buttonYes = 2131231071;

            // aapt resource value: 0x7f08011a
            public const int cancel = 2131231002;

            // aapt resource value: 0x7f080071
            public const int canvas_reentry = 2131230833;

            // aapt resource value: 0x7f080027
            public const int canvasView = 2131230759;

            // aapt resource value: 0x7f0801cf
            public const int canvasview = 2131231183;

            // aapt resource value: 0x7f080147
            public const int canvasViewFourBand = 2131231047;

            // aapt resource value: 0x7f080177
            public const int cautionText = 2131231095;

            // aapt resource value: 0x7f080107
            public const int cb_passwordSaveOption = 2131230983;

            // aapt resource value: 0x7f08017c
            public const int checkbox = 2131231100;

            // aapt resource value: 0x7f080054
            public const int checkBoxImp = 2131230804;

            // aapt resource value: 0x7f080178
            public const int checkboxMessage = 2131231096;

            // aapt resource value: 0x7f080228
            public const int checkboxShowPassword = 2131231272;

            // aapt resource value: 0x7f0800da
            public const int confirmPinEditText = 2131230938;

            // aapt resource value: 0x7f0800df
            public const int couplingImageView = 2131230943;

            // aapt resource value: 0x7f0800dd
            public const int couplingTextViewConsider = 2131230941;

            // aapt resource value: 0x7f0800dc
            public const int couplingTextViewRecommended = 2131230940;

            // aapt resource value: 0x7f0800db
            public const int couplingTextViewTitle = 2131230939;

            // aapt resource value: 0x7f0800de
            public const int couplingTickImage = 2131230942;

            // aapt resource value: 0x7f08002e
            public const int customer_brandselection_brandlist_listview = 2131230766;

            // aapt resource value: 0x7f08002f
            public const int customer_brandselection_headline_textview = 2131230767;

            // aapt resource value: 0x7f080030
            public const int customer_brandselection_languagelayout = 2131230768;

            // aapt resource value: 0x7f08002d
            public const int customer_brandselection_listlayout = 2131230765;

            // aapt resource value: 0x7f08011f
            public const int customer_brandselectionrow_brand_textview = 2131231007;

            // aapt resource value: 0x7f080120
            public const int customer_brandselectionrow_selection_imageview = 2131231008;

            // aapt resource value: 0x7f080035
            public const int customer_custommolds_continue_button = 2131230773;

            // aapt resource value: 0x7f080033
            public const int customer_custommolds_customuseradvantage_textview = 2131230771;

            // aapt resource value: 0x7f080034
            public const int customer_custommolds_switch = 2131230772;

            // aapt resource value: 0x7f080036
            public const int customer_custommolds_switchlayout = 2131230774;

            // aapt resource value: 0x7f080032
            public const int customer_custommolds_usedmsg_question_textview = 2131230770;

            // aapt resource value: 0x7f080031
            public const int customer_custommolds_usedmsg_title_textview = 2131230769;

            // aapt resource value: 0x7f080039
            public const int customerbar_layout_including = 2131230777;

            // aapt resource value: 0x7f08018d
            public const int customerViewPager = 2131231117;

            // aapt resource value: 0x7f08010c
            public const int dailog_brand_update_btn_cancel_id = 2131230988;

            // aapt resource value: 0x7f08010b
            public const int dailog_brand_update_btn_save_id = 2131230987;

            // aapt resource value: 0x7f08010a
            public const int dailog_brand_update_txt_globalerror_message_id = 2131230986;

            // aapt resource value: 0x7f0800e2
            public const int date_picker = 2131230946;

            // aapt resource value: 0x7f08010e
            public const int datePicker = 2131230990;

            // aapt resource value: 0x7f080003
            public const int delete_button = 2131230723;

            // aapt resource value: 0x7f08013a
            public const int DetailContainer = 2131231034;

            // aapt resource value: 0x7f080165
            public const int DevicesPlayProgress = 2131231077;

            // aapt resource value: 0x7f080119
            public const int dialog_btn_1 = 2131231001;

            // aapt resource value: 0x7f080118
            public const int dialog_btn_2 = 2131231000;

            // aapt resource value: 0x7f080156
            public const int disclaimer_text = 2131231062;

            // aapt resource value: 0x7f08011b
            public const int done = 2131231003;

            // aapt resource value: 0x7f08003f
            public const int editText_mail_content = 2131230783;

            // aapt resource value: 0x7f08003e
            public const int editText_subject = 2131230782;

            // aapt resource value: 0x7f08003d
            public const int editText_to = 2131230781;

            // aapt resource value: 0x7f0800fd
            public const int edTxt_search = 2131230973;

            // aapt resource value: 0x7f0800fa
            public const int edTxtComment = 2131230970;

            // aapt resource value: 0x7f0800f3
            public const int edTxtDob = 2131230963;

            // aapt resource value: 0x7f0800f4
            public const int edTxtEmail = 2131230964;

            // aapt resource value: 0x7f0800f2
            public const int edTxtFirstName = 2131230962;

            // aapt resource value: 0x7f0801b6
            public const int edTxtFrom = 2131231158;

            // aapt resource value: 0x7f0800f1
            public const int edTxtLastName = 2131230961;

            // aapt resource value: 0x7f0800f5
            public const int edTxtMobile = 2131230965;

            // aapt resource value: 0x7f0801b7
            public const int edTxtTo = 2131231159;

            // aapt resource value: 0x7f0800d4
            public const int enterPinEditText = 2131230932;

            // aapt resource value: 0x7f080126
            public const int eqLayout = 2131231014;

            // aapt resource value: 0x7f080125
            public const int equalizerCanvasView = 2131231013;

            // aapt resource value: 0x7f0800d6
            public const int errorTextView = 2131230934;

            // aapt resource value: 0x7f080106
            public const int etPassword = 2131230982;

            // aapt resource value: 0x7f080196
            public const int faqs_answers_layout_answer = 2131231126;

            // aapt resource value: 0x7f080195
            public const int faqs_answers_layout_question = 2131231125;

            // aapt resource value: 0x7f080179
            public const int fileName = 2131231097;

            // aapt resource value: 0x7f0800d8
            public const int forgotPinTextView = 2131230936;

            // aapt resource value: 0x7f0802bf
            public const int frag_Info_txt_AppInfo = 2131231423;

            // aapt resource value: 0x7f0802bd
            public const int frag_Info_txt_FAQs = 2131231421;

            // aapt resource value: 0x7f0802c0
            public const int frag_Info_txt_Imprint = 2131231424;

            // aapt resource value: 0x7f0802ba
            public const int frag_Info_txt_MedicalInfo = 2131231418;

            // aapt resource value: 0x7f0802c2
            public const int frag_Info_txt_Privacy = 2131231426;

            // aapt resource value: 0x7f0802be
            public const int frag_Info_txt_Statistics = 2131231422;

            // aapt resource value: 0x7f0802bb
            public const int frag_Info_txt_SupportedHIs = 2131231419;

            // aapt resource value: 0x7f0802c1
            public const int frag_Info_txt_Terms = 2131231425;

            // aapt resource value: 0x7f0802bc
            public const int frag_Info_txt_UserGuide = 2131231420;

            // aapt resource value: 0x7f080235
            public const int frag_Settings_brand_Border = 2131231285;

            // aapt resource value: 0x7f080240
            public const int frag_Settings_horizontalBorder = 2131231296;

            // aapt resource value: 0x7f08023f
            public const int frag_Settings_spc_Top = 2131231295;

            // aapt resource value: 0x7f080244
            public const int frag_Settings_switch_Cloud = 2131231300;

            // aapt resource value: 0x7f080238
            public const int frag_Settings_switch_Omniture = 2131231288;

            // aapt resource value: 0x7f08023c
            public const int frag_Settings_switch_UseMolds = 2131231292;

            // aapt resource value: 0x7f080237
            public const int frag_Settings_txt_BackupAndRestore = 2131231287;

            // aapt resource value: 0x7f08023b
            public const int frag_Settings_txt_BackupAndRestoreDetail = 2131231291;

            // aapt resource value: 0x7f080234
            public const int frag_Settings_txt_Brand = 2131231284;

            // aapt resource value: 0x7f08023d
            public const int frag_Settings_txt_Country = 2131231293;

            // aapt resource value: 0x7f080242
            public const int frag_Settings_txt_HITailoring = 2131231298;

            // aapt resource value: 0x7f080232
            public const int frag_Settings_txt_Language = 2131231282;

            // aapt resource value: 0x7f080236
            public const int frag_Settings_txt_Omniture = 2131231286;

            // aapt resource value: 0x7f08023a
            public const int frag_Settings_txt_OmnitureDetail = 2131231290;

            // aapt resource value: 0x7f080241
            public const int frag_Settings_txt_RateTheApp = 2131231297;

            // aapt resource value: 0x7f08023e
            public const int frag_Settings_Txt_SupportedDevices = 2131231294;

            // aapt resource value: 0x7f080233
            public const int frag_Settings_txt_UseMolds = 2131231283;

            // aapt resource value: 0x7f080239
            public const int frag_Settings_txt_UseMoldsDetail = 2131231289;

            // aapt resource value: 0x7f080276
            public const int frag_SuportedDevice_linearlayout_Devices = 2131231350;

            // aapt resource value: 0x7f080279
            public const int frag_SuportedDevice_linearlayout_Headphones = 2131231353;

            // aapt resource value: 0x7f080277
            public const int frag_SuportedDevice_listview_SupportedDevices = 2131231351;

            // aapt resource value: 0x7f080278
            public const int frag_SuportedDevice_listview_SupportedHeadphones = 2131231352;

            // aapt resource value: 0x7f08027c
            public const int frag_SuportedDevice_Scrollview_Scroll = 2131231356;

            // aapt resource value: 0x7f080275
            public const int frag_SuportedDevice_txt_footer = 2131231349;

            // aapt resource value: 0x7f080274
            public const int frag_SuportedDevice_txt_headline = 2131231348;

            // aapt resource value: 0x7f08027a
            public const int frag_SuportedDevice_txt_sd_selectDevice = 2131231354;

            // aapt resource value: 0x7f08027b
            public const int frag_SuportedDevice_txt_sd_selectHeadphone = 2131231355;

            // aapt resource value: 0x7f080116
            public const int fragment_container = 2131230998;

            // aapt resource value: 0x7f080029
            public const int frame_container = 2131230761;

            // aapt resource value: 0x7f08002a
            public const int frame_detail = 2131230762;

            // aapt resource value: 0x7f0800cf
            public const int frame_hearingsetup_left = 2131230927;

            // aapt resource value: 0x7f0800ce
            public const int frame_hearingsetup_right = 2131230926;

            // aapt resource value: 0x7f080091
            public const int frame_SelectHearingSystem = 2131230865;

            // aapt resource value: 0x7f0800cd
            public const int frame_selecthearingsystem_left = 2131230925;

            // aapt resource value: 0x7f0800cc
            public const int frame_selecthearingsystem_right = 2131230924;

            // aapt resource value: 0x7f0800d0
            public const int frame_testspeechcomfort = 2131230928;

            // aapt resource value: 0x7f0800a4
            public const int frameMonauralConnectHearingSystem = 2131230884;

            // aapt resource value: 0x7f0800a5
            public const int frameMonauralTestSpeechComfort = 2131230885;

            // aapt resource value: 0x7f080191
            public const int frg_country_EdTxt_search_id = 2131231121;

            // aapt resource value: 0x7f080193
            public const int frg_country_layout = 2131231123;

            // aapt resource value: 0x7f080190
            public const int frg_country_lst_Country_id = 2131231120;

            // aapt resource value: 0x7f08018e
            public const int frg_country_lv_languages_layout_id = 2131231118;

            // aapt resource value: 0x7f080194
            public const int frg_country_search_bar_id = 2131231124;

            // aapt resource value: 0x7f08018f
            public const int frg_country_txt_headline_id = 2131231119;

            // aapt resource value: 0x7f080192
            public const int frg_country_txt_list_empty_id = 2131231122;

            // aapt resource value: 0x7f08010d
            public const int frg_settings_lst_favorite_brand_id = 2131230989;

            // aapt resource value: 0x7f080099
            public const int frme_SelectComfortProfile = 2131230873;

            // aapt resource value: 0x7f080197
            public const int generic_faqs_layout_listView1 = 2131231127;

            // aapt resource value: 0x7f08026e
            public const int gridSoundProfile = 2131231342;

            // aapt resource value: 0x7f0801f2
            public const int hi_schall_name = 2131231218;

            // aapt resource value: 0x7f080207
            public const int hi_usage_listview = 2131231239;

            // aapt resource value: 0x7f0801f5
            public const int hiCanvasView = 2131231221;

            // aapt resource value: 0x7f0801a8
            public const int hiListAndTextLayout = 2131231144;

            // aapt resource value: 0x7f0801a4
            public const int hiListIntroduction = 2131231140;

            // aapt resource value: 0x7f0801a5
            public const int hiListTailoringListView = 2131231141;

            // aapt resource value: 0x7f0801a7
            public const int hiTailoringLayout = 2131231143;

            // aapt resource value: 0x7f080251
            public const int horizontal_line_left1 = 2131231313;

            // aapt resource value: 0x7f080252
            public const int horizontal_line_left2 = 2131231314;

            // aapt resource value: 0x7f08024f
            public const int horizontal_line_right11 = 2131231311;

            // aapt resource value: 0x7f080250
            public const int horizontal_line_right12 = 2131231312;

            // aapt resource value: 0x7f0801c5
            public const int horizontalAboveHiListLine = 2131231173;

            // aapt resource value: 0x7f08024e
            public const int imageview_currentside_left = 2131231310;

            // aapt resource value: 0x7f08024d
            public const int imageview_currentside_right = 2131231309;

            // aapt resource value: 0x7f0801fe
            public const int imageViewArrowLeft = 2131231230;

            // aapt resource value: 0x7f080200
            public const int imageViewArrowRight = 2131231232;

            // aapt resource value: 0x7f0801f4
            public const int imageViewChecked = 2131231220;

            // aapt resource value: 0x7f0801f6
            public const int imageViewHi = 2131231222;

            // aapt resource value: 0x7f0801f7
            public const int imageViewInfo = 2131231223;

            // aapt resource value: 0x7f0801fd
            public const int imageViewTick = 2131231229;

            // aapt resource value: 0x7f080222
            public const int img_btn_decrease = 2131231266;

            // aapt resource value: 0x7f080221
            public const int img_btn_increase = 2131231265;

            // aapt resource value: 0x7f08021b
            public const int img_btn_skip = 2131231259;

            // aapt resource value: 0x7f080258
            public const int img_btn_sound_high = 2131231320;

            // aapt resource value: 0x7f080259
            public const int img_btn_sound_low = 2131231321;

            // aapt resource value: 0x7f080257
            public const int img_btn_volume_high = 2131231319;

            // aapt resource value: 0x7f080256
            public const int img_btn_volume_low = 2131231318;

            // aapt resource value: 0x7f080223
            public const int img_heard_unheard = 2131231267;

            // aapt resource value: 0x7f0800b3
            public const int img_hi_recommended_left = 2131230899;

            // aapt resource value: 0x7f0800ad
            public const int img_hi_recommended_right = 2131230893;

            // aapt resource value: 0x7f0800b5
            public const int img_mold_recommended_left = 2131230901;

            // aapt resource value: 0x7f0800af
            public const int img_mold_recommended_right = 2131230895;

            // aapt resource value: 0x7f080264
            public const int img_sound_profile = 2131231332;

            // aapt resource value: 0x7f0800bd
            public const int img_sound_profile_left = 2131230909;

            // aapt resource value: 0x7f0800b9
            public const int img_sound_profile_right = 2131230905;

            // aapt resource value: 0x7f080097
            public const int img_SoundProfileSelected = 2131230871;

            // aapt resource value: 0x7f0801c6
            public const int img_standalone = 2131231174;

            // aapt resource value: 0x7f080044
            public const int imgAmbNoise = 2131230788;

            // aapt resource value: 0x7f0802b5
            public const int ImgBtn_Audi_Delete = 2131231413;

            // aapt resource value: 0x7f08028f
            public const int ImgBtn_Audi_Next = 2131231375;

            // aapt resource value: 0x7f08028e
            public const int ImgBtn_Audi_Prev = 2131231374;

            // aapt resource value: 0x7f080048
            public const int imgBtnNext = 2131230792;

            // aapt resource value: 0x7f0801ca
            public const int imgBtnNextFrequencyChange = 2131231178;

            // aapt resource value: 0x7f080047
            public const int imgBtnPrev = 2131230791;

            // aapt resource value: 0x7f0801c9
            public const int imgBtnPrevFrequencyChange = 2131231177;

            // aapt resource value: 0x7f080260
            public const int imgBtnSharpDecrease = 2131231328;

            // aapt resource value: 0x7f080261
            public const int imgBtnSharpIncrease = 2131231329;

            // aapt resource value: 0x7f080122
            public const int imgBtnSpeechDecrease = 2131231010;

            // aapt resource value: 0x7f080121
            public const int imgBtnSpeechIncrease = 2131231009;

            // aapt resource value: 0x7f080124
            public const int imgBtnVoiceDecrease = 2131231012;

            // aapt resource value: 0x7f080123
            public const int imgBtnVoiceIncrease = 2131231011;

            // aapt resource value: 0x7f08025e
            public const int imgBtnVolumeDecrease = 2131231326;

            // aapt resource value: 0x7f08025f
            public const int imgBtnVolumeIncrease = 2131231327;

            // aapt resource value: 0x7f0801f0
            public const int imgbutton_delete_button = 2131231216;

            // aapt resource value: 0x7f080188
            public const int imgCutomerClientList = 2131231112;

            // aapt resource value: 0x7f080187
            public const int imgCutomerInfo = 2131231111;

            // aapt resource value: 0x7f080189
            public const int imgCutomerSettings = 2131231113;

            // aapt resource value: 0x7f08019c
            public const int imgDesc = 2131231132;

            // aapt resource value: 0x7f08019d
            public const int imgFitting = 2131231133;

            // aapt resource value: 0x7f080281
            public const int imgHiPairingStartIllustration = 2131231361;

            // aapt resource value: 0x7f080136
            public const int imgIllustration = 2131231030;

            // aapt resource value: 0x7f080133
            public const int imgManualConfiguration = 2131231027;

            // aapt resource value: 0x7f08015e
            public const int imgPureToneInstSkip = 2131231070;

            // aapt resource value: 0x7f080153
            public const int imgSpeechDecreaseLeft = 2131231059;

            // aapt resource value: 0x7f080151
            public const int imgSpeechDecreaseRight = 2131231057;

            // aapt resource value: 0x7f080152
            public const int imgSpeechIncreaseLeft = 2131231058;

            // aapt resource value: 0x7f080150
            public const int imgSpeechIncreaseRight = 2131231056;

            // aapt resource value: 0x7f080089
            public const int imgStorage = 2131230857;

            // aapt resource value: 0x7f08019f
            public const int imgTouchControl = 2131231135;

            // aapt resource value: 0x7f080176
            public const int importantInfoText = 2131231094;

            // aapt resource value: 0x7f080287
            public const int imvHighVolumeAnchor = 2131231367;

            // aapt resource value: 0x7f080286
            public const int imvLowMuteAnchor = 2131231366;

            // aapt resource value: 0x7f08003a
            public const int initialstartup_fragment_container = 2131230778;

            // aapt resource value: 0x7f0801ce
            public const int inputScroller = 2131231182;

            // aapt resource value: 0x7f08022a
            public const int ivImage = 2131231274;

            // aapt resource value: 0x7f080203
            public const int languageLayout = 2131231235;

            // aapt resource value: 0x7f08008a
            public const int layBtnContainer = 2131230858;

            // aapt resource value: 0x7f0802a9
            public const int Layout_Audi_1KHzSlider = 2131231401;

            // aapt resource value: 0x7f0802a7
            public const int Layout_Audi_250HzSlider = 2131231399;

            // aapt resource value: 0x7f0802aa
            public const int Layout_Audi_2KHzSlider = 2131231402;

            // aapt resource value: 0x7f0802ab
            public const int Layout_Audi_4KHzSlider = 2131231403;

            // aapt resource value: 0x7f0802a8
            public const int Layout_Audi_500HzSlider = 2131231400;

            // aapt resource value: 0x7f0802ac
            public const int Layout_Audi_8KHzSlider = 2131231404;

            // aapt resource value: 0x7f08028d
            public const int Layout_Audi_Container = 2131231373;

            // aapt resource value: 0x7f0802b4
            public const int Layout_Audi_Delete = 2131231412;

            // aapt resource value: 0x7f080292
            public const int Layout_Audi_ScrollContainer = 2131231378;

            // aapt resource value: 0x7f0802b3
            public const int Layout_Audi_ValFreq = 2131231411;

            // aapt resource value: 0x7f080290
            public const int Layout_Audi_YAxis = 2131231376;

            // aapt resource value: 0x7f0800aa
            public const int layout_audiogram = 2131230890;

            // aapt resource value: 0x7f0800a9
            public const int layout_audiogram_section = 2131230889;

            // aapt resource value: 0x7f080070
            public const int layout_canvas_container = 2131230832;

            // aapt resource value: 0x7f0802c3
            public const int Layout_CloudOptIn = 2131231427;

            // aapt resource value: 0x7f0802c4
            public const int Layout_CloudOptIn_Msg = 2131231428;

            // aapt resource value: 0x7f080072
            public const int layout_extra_actionbar = 2131230834;

            // aapt resource value: 0x7f0800c3
            public const int layout_fitting_binaural_hearingsystem = 2131230915;

            // aapt resource value: 0x7f0800b1
            public const int layout_hearing_system_left = 2131230897;

            // aapt resource value: 0x7f0800ab
            public const int layout_hearing_system_right = 2131230891;

            // aapt resource value: 0x7f0800fe
            public const int layout_Index = 2131230974;

            // aapt resource value: 0x7f080248
            public const int layout_left = 2131231304;

            // aapt resource value: 0x7f0800b8
            public const int layout_puretone = 2131230904;

            // aapt resource value: 0x7f0800b7
            public const int layout_puretone_section = 2131230903;

            // aapt resource value: 0x7f08020f
            public const int layout_range = 2131231247;

            // aapt resource value: 0x7f080247
            public const int layout_right = 2131231303;

            // aapt resource value: 0x7f0800bf
            public const int layout_sound_profile_left = 2131230911;

            // aapt resource value: 0x7f0800bb
            public const int layout_sound_profile_right = 2131230907;

            // aapt resource value: 0x7f08006d
            public const int layout_val_freq = 2131230829;

            // aapt resource value: 0x7f08006e
            public const int layout_yaxis = 2131230830;

            // aapt resource value: 0x7f080077
            public const int layoutActionBar = 2131230839;

            // aapt resource value: 0x7f08017f
            public const int layoutActionControl = 2131231103;

            // aapt resource value: 0x7f080090
            public const int layoutAudiogram = 2131230864;

            // aapt resource value: 0x7f080026
            public const int layoutCanvasContainer = 2131230758;

            // aapt resource value: 0x7f0801ba
            public const int layoutCustom = 2131231162;

            // aapt resource value: 0x7f080183
            public const int layoutCustomerPhone = 2131231107;

            // aapt resource value: 0x7f0800fc
            public const int layoutDelete = 2131230972;

            // aapt resource value: 0x7f0800e9
            public const int layoutDob = 2131230953;

            // aapt resource value: 0x7f0800ea
            public const int layoutEmail = 2131230954;

            // aapt resource value: 0x7f08013b
            public const int layoutEnterAudiogram = 2131231035;

            // aapt resource value: 0x7f080267
            public const int layoutEqualizer = 2131231335;

            // aapt resource value: 0x7f0800e8
            public const int layoutFirstName = 2131230952;

            // aapt resource value: 0x7f08019b
            public const int layoutHeading2Content = 2131231131;

            // aapt resource value: 0x7f0801af
            public const int layoutHISelection = 2131231151;

            // aapt resource value: 0x7f080134
            public const int layoutImage = 2131231028;

            // aapt resource value: 0x7f080135
            public const int layoutInstruction = 2131231029;

            // aapt resource value: 0x7f0800e7
            public const int layoutLastName = 2131230951;

            // aapt resource value: 0x7f0801aa
            public const int layoutLeft = 2131231146;

            // aapt resource value: 0x7f0801b9
            public const int layoutListHis = 2131231161;

            // aapt resource value: 0x7f080076
            public const int layoutMain = 2131230838;

            // aapt resource value: 0x7f0800eb
            public const int layoutMobile = 2131230955;

            // aapt resource value: 0x7f080146
            public const int layoutNextEar = 2131231046;

            // aapt resource value: 0x7f080046
            public const int layoutPagerIndicator = 2131230790;

            // aapt resource value: 0x7f080096
            public const int layoutPureTone = 2131230870;

            // aapt resource value: 0x7f08013c
            public const int layoutPuretone = 2131231036;

            // aapt resource value: 0x7f08015d
            public const int layoutPureToneInst = 2131231069;

            // aapt resource value: 0x7f080042
            public const int layoutPureToneInstAmbNoise = 2131230786;

            // aapt resource value: 0x7f08012b
            public const int layoutReduceFeedBack = 2131231019;

            // aapt resource value: 0x7f080155
            public const int layoutReduceFeedback = 2131231061;

            // aapt resource value: 0x7f0801ab
            public const int layoutRight = 2131231147;

            // aapt resource value: 0x7f08026a
            public const int layoutSound = 2131231338;

            // aapt resource value: 0x7f08026b
            public const int layoutSoundContent1 = 2131231339;

            // aapt resource value: 0x7f08026c
            public const int layoutSoundContent2 = 2131231340;

            // aapt resource value: 0x7f080265
            public const int layoutSoundProfile = 2131231333;

            // aapt resource value: 0x7f080023
            public const int layoutValFreq = 2131230755;

            // aapt resource value: 0x7f080024
            public const int layoutYAxis = 2131230756;

            // aapt resource value: 0x7f0800c0
            public const int lbl_sound_profile_left = 2131230912;

            // aapt resource value: 0x7f0800bc
            public const int lbl_sound_profile_right = 2131230908;

            // aapt resource value: 0x7f080000
            public const int LeftAudiogram = 2131230720;

            // aapt resource value: 0x7f080101
            public const int linear_layout = 2131230977;

            // aapt resource value: 0x7f080084
            public const int listBackupSelection = 2131230852;

            // aapt resource value: 0x7f0800e0
            public const int listCouplingSelection = 2131230944;

            // aapt resource value: 0x7f080083
            public const int ListHeader = 2131230851;

            // aapt resource value: 0x7f0801ad
            public const int listHISelection = 2131231149;

            // aapt resource value: 0x7f080080
            public const int ListLayout = 2131230848;

            // aapt resource value: 0x7f080272
            public const int listView = 2131231346;

            // aapt resource value: 0x7f0800ff
            public const int listView_customers = 2131230975;

            // aapt resource value: 0x7f0801b8
            public const int listViewHis = 2131231160;

            // aapt resource value: 0x7f080201
            public const int listViewLanguages = 2131231233;

            // aapt resource value: 0x7f0801cb
            public const int ll_yAxis = 2131231179;

            // aapt resource value: 0x7f0801ee
            public const int llayout_val_freq = 2131231214;

            // aapt resource value: 0x7f08004b
            public const int llButtonContainer = 2131230795;

            // aapt resource value: 0x7f0801cd
            public const int llScrollContainer = 2131231181;

            // aapt resource value: 0x7f08008f
            public const int lyt_AudiogramSection = 2131230863;

            // aapt resource value: 0x7f080095
            public const int lyt_Puretoneunavailable = 2131230869;

            // aapt resource value: 0x7f08009f
            public const int LytNextear = 2131230879;

            // aapt resource value: 0x7f080139
            public const int MasterContainer = 2131231033;

            // aapt resource value: 0x7f08020c
            public const int new_customers = 2131231244;

            // aapt resource value: 0x7f080210
            public const int num_of_hi_configured = 2131231248;

            // aapt resource value: 0x7f080117
            public const int number_pickier = 2131230999;

            // aapt resource value: 0x7f0802b6
            public const int NumberPicker = 2131231414;

            // aapt resource value: 0x7f080288
            public const int okAnchor = 2131231368;

            // aapt resource value: 0x7f08017d
            public const int overlay = 2131231101;

            // aapt resource value: 0x7f0800d1
            public const int overlay_hearingsystem = 2131230929;

            // aapt resource value: 0x7f0800d2
            public const int overlay_soundprofile = 2131230930;

            // aapt resource value: 0x7f0800a6
            public const int OverlayHearingSystem = 2131230886;

            // aapt resource value: 0x7f0800a7
            public const int OverlaySoundProfile = 2131230887;

            // aapt resource value: 0x7f08017e
            public const int overlayTextview = 2131231102;

            // aapt resource value: 0x7f080045
            public const int pager = 2131230789;

            // aapt resource value: 0x7f08017a
            public const int password = 2131231098;

            // aapt resource value: 0x7f08017b
            public const int passwordConfirmation = 2131231099;

            // aapt resource value: 0x7f08014f
            public const int progress_overlay = 2131231055;

            // aapt resource value: 0x7f080128
            public const int progressBar = 2131231016;

            // aapt resource value: 0x7f08014e
            public const int progressBar1 = 2131231054;

            // aapt resource value: 0x7f080164
            public const int ProgressOverlay = 2131231076;

            // aapt resource value: 0x7f080129
            public const int progressOverlay = 2131231017;

            // aapt resource value: 0x7f08016a
            public const int ProgressOverlayTest = 2131231082;

            // aapt resource value: 0x7f08021e
            public const int puretone_testing_flipper_freq = 2131231262;

            // aapt resource value: 0x7f08021c
            public const int puretone_testing_grid_canvasview = 2131231260;

            // aapt resource value: 0x7f08021d
            public const int puretone_testing_seekbar = 2131231261;

            // aapt resource value: 0x7f08007d
            public const int radioButtonLeft = 2131230845;

            // aapt resource value: 0x7f08007c
            public const int radioButtonRight = 2131230844;

            // aapt resource value: 0x7f080180
            public const int radioCustomerNewList = 2131231104;

            // aapt resource value: 0x7f08007b
            public const int radioGroupEarSide = 2131230843;

            // aapt resource value: 0x7f080182
            public const int radioList = 2131231106;

            // aapt resource value: 0x7f080181
            public const int radioNew = 2131231105;

            // aapt resource value: 0x7f08005a
            public const int rd_btn_left = 2131230810;

            // aapt resource value: 0x7f080059
            public const int rd_btn_right = 2131230809;

            // aapt resource value: 0x7f080058
            public const int rd_grp_side = 2131230808;

            // aapt resource value: 0x7f080010
            public const int rdBtnLeft = 2131230736;

            // aapt resource value: 0x7f080075
            public const int rdBtnLeftEar = 2131230837;

            // aapt resource value: 0x7f08000f
            public const int rdBtnRight = 2131230735;

            // aapt resource value: 0x7f080074
            public const int rdBtnRightEar = 2131230836;

            // aapt resource value: 0x7f08000e
            public const int rdGrpEarSide = 2131230734;

            // aapt resource value: 0x7f08026d
            public const int rdGrpEarSideOptions = 2131231341;

            // aapt resource value: 0x7f080004
            public const int restore_button = 2131230724;

            // aapt resource value: 0x7f08020d
            public const int returning_customers = 2131231245;

            // aapt resource value: 0x7f080001
            public const int RightAudiogram = 2131230721;

            // aapt resource value: 0x7f0801e4
            public const int rlayout_1KHz_slider = 2131231204;

            // aapt resource value: 0x7f0801e2
            public const int rlayout_250Hz_slider = 2131231202;

            // aapt resource value: 0x7f0801e5
            public const int rlayout_2KHz_slider = 2131231205;

            // aapt resource value: 0x7f0801e6
            public const int rlayout_4KHz_slider = 2131231206;

            // aapt resource value: 0x7f0801e3
            public const int rlayout_500Hz_slider = 2131231203;

            // aapt resource value: 0x7f0801e7
            public const int rlayout_8KHz_slider = 2131231207;

            // aapt resource value: 0x7f0801ef
            public const int rlayout_delete_button = 2131231215;

            // aapt resource value: 0x7f0801c8
            public const int rlContainer = 2131231176;

            // aapt resource value: 0x7f08020e
            public const int row_filter = 2131231246;

            // aapt resource value: 0x7f08011e
            public const int rowSelector = 2131231006;

            // aapt resource value: 0x7f08011c
            public const int rowViewHolder = 2131231004;

            // aapt resource value: 0x7f08022f
            public const int ScreenSizeInterimText = 2131231279;

            // aapt resource value: 0x7f080231
            public const int ScreenSizeLargeBtn = 2131231281;

            // aapt resource value: 0x7f080230
            public const int ScreenSizeSmallBtn = 2131231280;

            // aapt resource value: 0x7f08022e
            public const int ScreenSizeWarningTitle = 2131231278;

            // aapt resource value: 0x7f0802b9
            public const int scroll_info = 2131231417;

            // aapt resource value: 0x7f080243
            public const int scroll_settings = 2131231299;

            // aapt resource value: 0x7f0800a8
            public const int scrollView = 2131230888;

            // aapt resource value: 0x7f08008e
            public const int sCrollViewMonauralFitting = 2131230862;

            // aapt resource value: 0x7f080253
            public const int scrollViewSoundComfort = 2131231315;

            // aapt resource value: 0x7f080149
            public const int seek1khz = 2131231049;

            // aapt resource value: 0x7f08014a
            public const int seek2khz = 2131231050;

            // aapt resource value: 0x7f08014b
            public const int seek4khz = 2131231051;

            // aapt resource value: 0x7f080148
            public const int seek500hz = 2131231048;

            // aapt resource value: 0x7f0801ea
            public const int seek_1KHz = 2131231210;

            // aapt resource value: 0x7f0801e8
            public const int seek_250Hz = 2131231208;

            // aapt resource value: 0x7f0801eb
            public const int seek_2KHz = 2131231211;

            // aapt resource value: 0x7f0801ec
            public const int seek_4KHz = 2131231212;

            // aapt resource value: 0x7f0801e9
            public const int seek_500Hz = 2131231209;

            // aapt resource value: 0x7f0801ed
            public const int seek_8KHz = 2131231213;

            // aapt resource value: 0x7f0802af
            public const int Seek_Audi_1KHz = 2131231407;

            // aapt resource value: 0x7f0802ad
            public const int Seek_Audi_250Hz = 2131231405;

            // aapt resource value: 0x7f0802b0
            public const int Seek_Audi_2KHz = 2131231408;

            // aapt resource value: 0x7f0802b1
            public const int Seek_Audi_4KHz = 2131231409;

            // aapt resource value: 0x7f0802ae
            public const int Seek_Audi_500Hz = 2131231406;

            // aapt resource value: 0x7f0802b2
            public const int Seek_Audi_8KHz = 2131231410;

            // aapt resource value: 0x7f080255
            public const int seekbar_sound = 2131231317;

            // aapt resource value: 0x7f080254
            public const int seekbar_volume = 2131231316;

            // aapt resource value: 0x7f080285
            public const int seekBarVol = 2131231365;

            // aapt resource value: 0x7f08007e
            public const int Seperatordotted = 2131230846;

            // aapt resource value: 0x7f0800d9
            public const int setButton = 2131230937;

            // aapt resource value: 0x7f080038
            public const int settings_language_bottomline_view = 2131230776;

            // aapt resource value: 0x7f080037
            public const int settings_language_topline_view = 2131230775;

            // aapt resource value: 0x7f0801b1
            public const int showAllHiSwitch = 2131231153;

            // aapt resource value: 0x7f0801fa
            public const int soundProfileView = 2131231226;

            // aapt resource value: 0x7f080270
            public const int standalonePureTone_txt_continue = 2131231344;

            // aapt resource value: 0x7f080271
            public const int standalonePureTone_txt_done = 2131231345;

            // aapt resource value: 0x7f0800d3
            public const int submitButton = 2131230931;

            // aapt resource value: 0x7f0801a2
            public const int switch1 = 2131231138;

            // aapt resource value: 0x7f0800f7
            public const int swt = 2131230967;

            // aapt resource value: 0x7f080185
            public const int tabCustomerClientList = 2131231109;

            // aapt resource value: 0x7f080184
            public const int tabCustomerInfo = 2131231108;

            // aapt resource value: 0x7f080186
            public const int tabCustomerSettings = 2131231110;

            // aapt resource value: 0x7f0801b5
            public const int tabLayoutStatistics = 2131231157;

            // aapt resource value: 0x7f080158
            public const int text_message = 2131231064;

            // aapt resource value: 0x7f080157
            public const int text_needCode = 2131231063;

            // aapt resource value: 0x7f08015c
            public const int text_single_sign_on = 2131231068;

            // aapt resource value: 0x7f08003c
            public const int text_subject = 2131230780;

            // aapt resource value: 0x7f08003b
            public const int text_to = 2131230779;

            // aapt resource value: 0x7f080043
            public const int textAmbNoise = 2131230787;

            // aapt resource value: 0x7f080245
            public const int textview_headline1 = 2131231301;

            // aapt resource value: 0x7f080246
            public const int textview_headline2 = 2131231302;

            // aapt resource value: 0x7f08024c
            public const int textview_message_left = 2131231308;

            // aapt resource value: 0x7f08024b
            public const int textview_message_right = 2131231307;

            // aapt resource value: 0x7f08028b
            public const int textview_Msg = 2131231371;

            // aapt resource value: 0x7f08024a
            public const int textview_recommendedSide_left = 2131231306;

            // aapt resource value: 0x7f080249
            public const int textview_recommendedSide_right = 2131231305;

            // aapt resource value: 0x7f080273
            public const int textview_supportedHI_item_title = 2131231347;

            // aapt resource value: 0x7f08028c
            public const int textView_Timer = 2131231372;

            // aapt resource value: 0x7f08028a
            public const int textview_Title = 2131231370;

            // aapt resource value: 0x7f0801f9
            public const int textViewAdministering = 2131231225;

            // aapt resource value: 0x7f0801fb
            public const int textviewCluster = 2131231227;

            // aapt resource value: 0x7f0801ff
            public const int textviewDescription = 2131231231;

            // aapt resource value: 0x7f080280
            public const int textViewFooter = 2131231360;

            // aapt resource value: 0x7f0801f1
            public const int textviewHiName = 2131231217;

            // aapt resource value: 0x7f0801f3
            public const int textviewHINew = 2131231219;

            // aapt resource value: 0x7f08027d
            public const int textViewInstruction1 = 2131231357;

            // aapt resource value: 0x7f08027e
            public const int textViewInstruction2 = 2131231358;

            // aapt resource value: 0x7f08027f
            public const int textViewInstruction3 = 2131231359;

            // aapt resource value: 0x7f08022b
            public const int textViewLeft = 2131231275;

            // aapt resource value: 0x7f080040
            public const int textViewLockMessage = 2131230784;

            // aapt resource value: 0x7f0801fc
            public const int textviewRecommendationText = 2131231228;

            // aapt resource value: 0x7f08022c
            public const int textViewRight = 2131231276;

            // aapt resource value: 0x7f0801f8
            public const int textViewRow = 2131231224;

            // aapt resource value: 0x7f080167
            public const int textViewTestMsg = 2131231079;

            // aapt resource value: 0x7f080078
            public const int textViewTitle = 2131230840;

            // aapt resource value: 0x7f080113
            public const int title = 2131230995;

            // aapt resource value: 0x7f080208
            public const int title_customer = 2131231240;

            // aapt resource value: 0x7f080209
            public const int title_HI = 2131231241;

            // aapt resource value: 0x7f080138
            public const int Toolbar = 2131231032;

            // aapt resource value: 0x7f080028
            public const int toolbar = 2131230760;

            // aapt resource value: 0x7f080005
            public const int toolbar_main = 2131230725;

            // aapt resource value: 0x7f08000c
            public const int toolbarActionIcon = 2131230732;

            // aapt resource value: 0x7f08000d
            public const int toolbarRightSlash = 2131230733;

            // aapt resource value: 0x7f080112
            public const int toolbarView = 2131230994;

            // aapt resource value: 0x7f08002c
            public const int trConsultationContainerDetail = 2131230764;

            // aapt resource value: 0x7f08002b
            public const int trConsultMasterContainer = 2131230763;

            // aapt resource value: 0x7f080154
            public const int tv_reduce_feedback = 2131231060;

            // aapt resource value: 0x7f080053
            public const int tvAcceptTermsAndConditions = 2131230803;

            // aapt resource value: 0x7f080229
            public const int tvBrandName = 2131231273;

            // aapt resource value: 0x7f080104
            public const int tvBtnCancel = 2131230980;

            // aapt resource value: 0x7f080109
            public const int tvBtnOk = 2131230985;

            // aapt resource value: 0x7f080105
            public const int tvBtnSendEmail = 2131230981;

            // aapt resource value: 0x7f0801a3
            public const int tvHiName = 2131231139;

            // aapt resource value: 0x7f08004a
            public const int tvMessage = 2131230794;

            // aapt resource value: 0x7f080283
            public const int tvMsgVol = 2131231363;

            // aapt resource value: 0x7f080108
            public const int tvPasswordTitle = 2131230984;

            // aapt resource value: 0x7f080049
            public const int tvTitle = 2131230793;

            // aapt resource value: 0x7f08022d
            public const int tvValue = 2131231277;

            // aapt resource value: 0x7f080284
            public const int tvVol = 2131231364;

            // aapt resource value: 0x7f080013
            public const int txt1KHzHead = 2131230739;

            // aapt resource value: 0x7f08001f
            public const int txt1KHzTail = 2131230751;

            // aapt resource value: 0x7f080019
            public const int txt1KHzVal = 2131230745;

            // aapt resource value: 0x7f080011
            public const int txt250HzHead = 2131230737;

            // aapt resource value: 0x7f08001d
            public const int txt250HzTail = 2131230749;

            // aapt resource value: 0x7f080017
            public const int txt250HzVal = 2131230743;

            // aapt resource value: 0x7f080014
            public const int txt2KHzHead = 2131230740;

            // aapt resource value: 0x7f080020
            public const int txt2KHzTail = 2131230752;

            // aapt resource value: 0x7f08001a
            public const int txt2KHzVal = 2131230746;

            // aapt resource value: 0x7f080015
            public const int txt4KHzHead = 2131230741;

            // aapt resource value: 0x7f080021
            public const int txt4KHzTail = 2131230753;

            // aapt resource value: 0x7f08001b
            public const int txt4KHzVal = 2131230747;

            // aapt resource value: 0x7f080012
            public const int txt500HzHead = 2131230738;

            // aapt resource value: 0x7f08001e
            public const int txt500HzTail = 2131230750;

            // aapt resource value: 0x7f080018
            public const int txt500HzVal = 2131230744;

            // aapt resource value: 0x7f080016
            public const int txt8KHzHead = 2131230742;

            // aapt resource value: 0x7f080022
            public const int txt8KHzTail = 2131230754;

            // aapt resource value: 0x7f08001c
            public const int txt8KHzVal = 2131230748;

            // aapt resource value: 0x7f0801d2
            public const int txt_1KHz_head = 2131231186;

            // aapt resource value: 0x7f0801de
            public const int txt_1KHz_tail = 2131231198;

            // aapt resource value: 0x7f0801d8
            public const int txt_1KHz_val = 2131231192;

            // aapt resource value: 0x7f0801d0
            public const int txt_250Hz_head = 2131231184;

            // aapt resource value: 0x7f0801dc
            public const int txt_250Hz_tail = 2131231196;

            // aapt resource value: 0x7f0801d6
            public const int txt_250Hz_val = 2131231190;

            // aapt resource value: 0x7f0801d3
            public const int txt_2KHz_head = 2131231187;

            // aapt resource value: 0x7f0801df
            public const int txt_2KHz_tail = 2131231199;

            // aapt resource value: 0x7f0801d9
            public const int txt_2KHz_val = 2131231193;

            // aapt resource value: 0x7f0801d4
            public const int txt_4KHz_head = 2131231188;

            // aapt resource value: 0x7f0801e0
            public const int txt_4KHz_tail = 2131231200;

            // aapt resource value: 0x7f0801da
            public const int txt_4KHz_val = 2131231194;

            // aapt resource value: 0x7f0801d1
            public const int txt_500Hz_head = 2131231185;

            // aapt resource value: 0x7f0801dd
            public const int txt_500Hz_tail = 2131231197;

            // aapt resource value: 0x7f0801d7
            public const int txt_500Hz_val = 2131231191;

            // aapt resource value: 0x7f0801d5
            public const int txt_8KHz_head = 2131231189;

            // aapt resource value: 0x7f0801e1
            public const int txt_8KHz_tail = 2131231201;

            // aapt resource value: 0x7f0801db
            public const int txt_8KHz_val = 2131231195;

            // aapt resource value: 0x7f08009c
            public const int txt_assembleHearingSystem = 2131230876;

            // aapt resource value: 0x7f0800c2
            public const int txt_assemblehearingsystem = 2131230914;

            // aapt resource value: 0x7f080297
            public const int Txt_Audi_1KHzHead = 2131231383;

            // aapt resource value: 0x7f0802a3
            public const int Txt_Audi_1KHzTail = 2131231395;

            // aapt resource value: 0x7f08029d
            public const int Txt_Audi_1KHzVal = 2131231389;

            // aapt resource value: 0x7f080295
            public const int Txt_Audi_250HzHead = 2131231381;

            // aapt resource value: 0x7f0802a1
            public const int Txt_Audi_250HzTail = 2131231393;

            // aapt resource value: 0x7f08029b
            public const int Txt_Audi_250HzVal = 2131231387;

            // aapt resource value: 0x7f080298
            public const int Txt_Audi_2KHzHead = 2131231384;

            // aapt resource value: 0x7f0802a4
            public const int Txt_Audi_2KHzTail = 2131231396;

            // aapt resource value: 0x7f08029e
            public const int Txt_Audi_2KHzVal = 2131231390;

            // aapt resource value: 0x7f080299
            public const int Txt_Audi_4KHzHead = 2131231385;

            // aapt resource value: 0x7f0802a5
            public const int Txt_Audi_4KHzTail = 2131231397;

            // aapt resource value: 0x7f08029f
            public const int Txt_Audi_4KHzVal = 2131231391;

            // aapt resource value: 0x7f080296
            public const int Txt_Audi_500HzHead = 2131231382;

            // aapt resource value: 0x7f0802a2
            public const int Txt_Audi_500HzTail = 2131231394;

            // aapt resource value: 0x7f08029c
            public const int Txt_Audi_500HzVal = 2131231388;

            // aapt resource value: 0x7f08029a
            public const int Txt_Audi_8KHzHead = 2131231386;

            // aapt resource value: 0x7f0802a6
            public const int Txt_Audi_8KHzTail = 2131231398;

            // aapt resource value: 0x7f0802a0
            public const int Txt_Audi_8KHzVal = 2131231392;

            // aapt resource value: 0x7f080291
            public const int Txt_Audi_YAxisUnit = 2131231377;

            // aapt resource value: 0x7f0802c5
            public const int Txt_CloudOptIn_Msg = 2131231429;

            // aapt resource value: 0x7f08009a
            public const int txt_comfortProfile = 2131230874;

            // aapt resource value: 0x7f08009d
            public const int txt_connectHearingSystem = 2131230877;

            // aapt resource value: 0x7f0800c5
            public const int txt_connecthearingsystem_left = 2131230917;

            // aapt resource value: 0x7f0800c4
            public const int txt_connecthearingsystem_right = 2131230916;

            // aapt resource value: 0x7f080100
            public const int txt_emptyview = 2131230976;

            // aapt resource value: 0x7f08009b
            public const int txt_fitCoupling = 2131230875;

            // aapt resource value: 0x7f0800c1
            public const int txt_fitcoupling = 2131230913;

            // aapt resource value: 0x7f08021f
            public const int txt_freq_withbg = 2131231263;

            // aapt resource value: 0x7f080220
            public const int txt_freq_withoutbg = 2131231264;

            // aapt resource value: 0x7f08005d
            public const int txt_frequency1_k_hz_head = 2131230813;

            // aapt resource value: 0x7f080069
            public const int txt_frequency1_k_hz_tail = 2131230825;

            // aapt resource value: 0x7f080063
            public const int txt_frequency1_k_hz_val = 2131230819;

            // aapt resource value: 0x7f08005b
            public const int txt_frequency250_hz_head = 2131230811;

            // aapt resource value: 0x7f080067
            public const int txt_frequency250_hz_tail = 2131230823;

            // aapt resource value: 0x7f080061
            public const int txt_frequency250_hz_val = 2131230817;

            // aapt resource value: 0x7f08005e
            public const int txt_frequency2_k_hz_head = 2131230814;

            // aapt resource value: 0x7f08006a
            public const int txt_frequency2_k_hz_tail = 2131230826;

            // aapt resource value: 0x7f080064
            public const int txt_frequency2_k_hz_val = 2131230820;

            // aapt resource value: 0x7f08005f
            public const int txt_frequency4_k_hz_head = 2131230815;

            // aapt resource value: 0x7f08006b
            public const int txt_frequency4_k_hz_tail = 2131230827;

            // aapt resource value: 0x7f080065
            public const int txt_frequency4_k_hz_val = 2131230821;

            // aapt resource value: 0x7f08005c
            public const int txt_frequency500_hz_head = 2131230812;

            // aapt resource value: 0x7f080068
            public const int txt_frequency500_hz_tail = 2131230824;

            // aapt resource value: 0x7f080062
            public const int txt_frequency500_hz_val = 2131230818;

            // aapt resource value: 0x7f080060
            public const int txt_frequency8_k_hz_head = 2131230816;

            // aapt resource value: 0x7f08006c
            public const int txt_frequency8_k_hz_tail = 2131230828;

            // aapt resource value: 0x7f080066
            public const int txt_frequency8_k_hz_val = 2131230822;

            // aapt resource value: 0x7f08020b
            public const int txt_from = 2131231243;

            // aapt resource value: 0x7f080055
            public const int txt_headertitle = 2131230805;

            // aapt resource value: 0x7f0800b2
            public const int txt_hi_recommended_name_left = 2131230898;

            // aapt resource value: 0x7f0800ac
            public const int txt_hi_recommended_name_right = 2131230892;

            // aapt resource value: 0x7f080092
            public const int txt_hiSelected = 2131230866;

            // aapt resource value: 0x7f080056
            public const int txt_lhb_header = 2131230806;

            // aapt resource value: 0x7f0800b4
            public const int txt_mold_recommended_left = 2131230900;

            // aapt resource value: 0x7f0800ae
            public const int txt_mold_recommended_right = 2131230894;

            // aapt resource value: 0x7f080093
            public const int txt_moldSelected = 2131230867;

            // aapt resource value: 0x7f080057
            public const int txt_rhb_header = 2131230807;

            // aapt resource value: 0x7f0800be
            public const int txt_select_sound_profile_left = 2131230910;

            // aapt resource value: 0x7f0800ba
            public const int txt_select_sound_profile_right = 2131230906;

            // aapt resource value: 0x7f080098
            public const int txt_SelectComfortProfile = 2131230872;

            // aapt resource value: 0x7f080094
            public const int txt_SelectHearingSystem = 2131230868;

            // aapt resource value: 0x7f0800b6
            public const int txt_selecthearingsystem_left = 2131230902;

            // aapt resource value: 0x7f0800b0
            public const int txt_selecthearingsystem_right = 2131230896;

            // aapt resource value: 0x7f0801c7
            public const int txt_standaloneMsg = 2131231175;

            // aapt resource value: 0x7f08009e
            public const int txt_testSpeechComfort = 2131230878;

            // aapt resource value: 0x7f0800c6
            public const int txt_testspeechcomfort = 2131230918;

            // aapt resource value: 0x7f08020a
            public const int txt_to = 2131231242;

            // aapt resource value: 0x7f0801cc
            public const int txt_yAxisUnit = 2131231180;

            // aapt resource value: 0x7f08006f
            public const int txt_yXaxis_unit_val = 2131230831;

            // aapt resource value: 0x7f080006
            public const int txtActionBarTitle = 2131230726;

            // aapt resource value: 0x7f080007
            public const int txtActionBarTitleDetail = 2131230727;

            // aapt resource value: 0x7f080224
            public const int txtAmbNoise = 2131231268;

            // aapt resource value: 0x7f08016b
            public const int txtAppInfoHeading1 = 2131231083;

            // aapt resource value: 0x7f08016c
            public const int txtAppInfoHeading2 = 2131231084;

            // aapt resource value: 0x7f08016d
            public const int txtAppInfoHeading3 = 2131231085;

            // aapt resource value: 0x7f08016e
            public const int txtAppInfoHeading4 = 2131231086;

            // aapt resource value: 0x7f08016f
            public const int txtAppInfoHeading5 = 2131231087;

            // aapt resource value: 0x7f080170
            public const int txtAppInfoHeading6 = 2131231088;

            // aapt resource value: 0x7f08004c
            public const int txtAppInfoMsg = 2131230796;

            // aapt resource value: 0x7f08004f
            public const int txtAppInfoMsg1 = 2131230799;

            // aapt resource value: 0x7f080050
            public const int txtAppInfoMsg2 = 2131230800;

            // aapt resource value: 0x7f080051
            public const int txtAppInfoMsg3 = 2131230801;

            // aapt resource value: 0x7f080171
            public const int txtAppInfoMsg4 = 2131231089;

            // aapt resource value: 0x7f080172
            public const int txtAppInfoMsg5 = 2131231090;

            // aapt resource value: 0x7f080173
            public const int txtAppInfoMsg61 = 2131231091;

            // aapt resource value: 0x7f080174
            public const int txtAppInfoMsg62 = 2131231092;

            // aapt resource value: 0x7f080175
            public const int txtAppInfoMsg63 = 2131231093;

            // aapt resource value: 0x7f08004d
            public const int txtAppReadImpInfo = 2131230797;

            // aapt resource value: 0x7f08004e
            public const int txtAppReadTermsAndConditions = 2131230798;

            // aapt resource value: 0x7f080141
            public const int txtAssembleHearingSystem = 2131231041;

            // aapt resource value: 0x7f080085
            public const int txtBackupSelectionHeadLine = 2131230853;

            // aapt resource value: 0x7f080159
            public const int txtCode1 = 2131231065;

            // aapt resource value: 0x7f08015a
            public const int txtCode2 = 2131231066;

            // aapt resource value: 0x7f08015b
            public const int txtCode3 = 2131231067;

            // aapt resource value: 0x7f080266
            public const int txtComfortProfile = 2131231334;

            // aapt resource value: 0x7f0800f9
            public const int txtComment = 2131230969;

            // aapt resource value: 0x7f080142
            public const int txtConnectHearingSystem = 2131231042;

            // aapt resource value: 0x7f0800e1
            public const int txtCouplingSelectionHeadLine = 2131230945;

            // aapt resource value: 0x7f08018b
            public const int txtCustomerClientList = 2131231115;

            // aapt resource value: 0x7f08018a
            public const int txtCustomerInfo = 2131231114;

            // aapt resource value: 0x7f08018c
            public const int txtCustomerSettings = 2131231116;

            // aapt resource value: 0x7f08011d
            public const int txtData = 2131231005;

            // aapt resource value: 0x7f08019e
            public const int txtDataSheet = 2131231134;

            // aapt resource value: 0x7f080103
            public const int txtDelete = 2131230979;

            // aapt resource value: 0x7f0800ee
            public const int txtDob = 2131230958;

            // aapt resource value: 0x7f0800ef
            public const int txtEmail = 2131230959;

            // aapt resource value: 0x7f08013d
            public const int txtEnterAudiogram = 2131231037;

            // aapt resource value: 0x7f080268
            public const int txtEqualizer = 2131231336;

            // aapt resource value: 0x7f080088
            public const int txtErrorText = 2131230856;

            // aapt resource value: 0x7f0800f6
            public const int txtExisitingAudiogram = 2131230966;

            // aapt resource value: 0x7f0800f8
            public const int txtExisitingAudiogramMsg = 2131230968;

            // aapt resource value: 0x7f0800ed
            public const int txtFirstName = 2131230957;

            // aapt resource value: 0x7f080140
            public const int txtFitCoupling = 2131231040;

            // aapt resource value: 0x7f0801c1
            public const int txtFom = 2131231169;

            // aapt resource value: 0x7f080198
            public const int txtHeading1 = 2131231128;

            // aapt resource value: 0x7f080199
            public const int txtHeading2 = 2131231129;

            // aapt resource value: 0x7f08019a
            public const int txtHeading4 = 2131231130;

            // aapt resource value: 0x7f080202
            public const int txtHeadLine = 2131231234;

            // aapt resource value: 0x7f0801c3
            public const int txtHeadLineCustomer = 2131231171;

            // aapt resource value: 0x7f0801c4
            public const int txtHeadLineHi = 2131231172;

            // aapt resource value: 0x7f0801bf
            public const int txtHiConfigured = 2131231167;

            // aapt resource value: 0x7f0801c0
            public const int txtHiConfiguredCount = 2131231168;

            // aapt resource value: 0x7f0801ae
            public const int txtHISelectionHeadLine = 2131231150;

            // aapt resource value: 0x7f0801b2
            public const int txtImpInfoMsg1 = 2131231154;

            // aapt resource value: 0x7f0801b3
            public const int txtImpInfoMsg2 = 2131231155;

            // aapt resource value: 0x7f0801b4
            public const int txtImpInfoMsg3 = 2131231156;

            // aapt resource value: 0x7f08012f
            public const int txtInstruction1 = 2131231023;

            // aapt resource value: 0x7f080130
            public const int txtInstruction2 = 2131231024;

            // aapt resource value: 0x7f080131
            public const int txtInstruction3 = 2131231025;

            // aapt resource value: 0x7f080132
            public const int txtInstruction4 = 2131231026;

            // aapt resource value: 0x7f080087
            public const int txtLastModifiedDate = 2131230855;

            // aapt resource value: 0x7f0800ec
            public const int txtLastName = 2131230956;

            // aapt resource value: 0x7f0801a9
            public const int txtLayout = 2131231145;

            // aapt resource value: 0x7f080114
            public const int txtLeft = 2131230996;

            // aapt resource value: 0x7f080211
            public const int txtMedicalInfoHeading = 2131231249;

            // aapt resource value: 0x7f080212
            public const int txtMedicalInfoMsg1 = 2131231250;

            // aapt resource value: 0x7f080213
            public const int txtMedicalInfoMsg2 = 2131231251;

            // aapt resource value: 0x7f080214
            public const int txtMedicalInfoMsg3 = 2131231252;

            // aapt resource value: 0x7f080215
            public const int txtMedicalInfoMsg4 = 2131231253;

            // aapt resource value: 0x7f080216
            public const int txtMedicalInfoMsg5 = 2131231254;

            // aapt resource value: 0x7f080217
            public const int txtMedicalInfoMsg6 = 2131231255;

            // aapt resource value: 0x7f080218
            public const int txtMedicalInfoMsg7 = 2131231256;

            // aapt resource value: 0x7f080219
            public const int txtMedicalInfoMsg8 = 2131231257;

            // aapt resource value: 0x7f08021a
            public const int txtMedicalInfoMsg9 = 2131231258;

            // aapt resource value: 0x7f0800f0
            public const int txtMobile = 2131230960;

            // aapt resource value: 0x7f080145
            public const int txtMsg = 2131231045;

            // aapt resource value: 0x7f080102
            public const int txtName = 2131230978;

            // aapt resource value: 0x7f080204
            public const int txtNeedCode = 2131231236;

            // aapt resource value: 0x7f0801bb
            public const int txtNewCustomers = 2131231163;

            // aapt resource value: 0x7f0801bd
            public const int txtNewCustomersCount = 2131231165;

            // aapt resource value: 0x7f080227
            public const int txtPassword = 2131231271;

            // aapt resource value: 0x7f08013f
            public const int txtPureTone = 2131231039;

            // aapt resource value: 0x7f08012c
            public const int txtQuesSec = 2131231020;

            // aapt resource value: 0x7f080127
            public const int txtReduceFeedback = 2131231015;

            // aapt resource value: 0x7f080226
            public const int txtRestoreCheckPassword = 2131231270;

            // aapt resource value: 0x7f080225
            public const int txtRestoreImportant = 2131231269;

            // aapt resource value: 0x7f0801bc
            public const int txtReturnCustomers = 2131231164;

            // aapt resource value: 0x7f0801be
            public const int txtReturnCustomersCount = 2131231166;

            // aapt resource value: 0x7f080115
            public const int txtRight = 2131230997;

            // aapt resource value: 0x7f080143
            public const int txtSelectComfortProfile = 2131231043;

            // aapt resource value: 0x7f08013e
            public const int txtSelectHearingSystem = 2131231038;

            // aapt resource value: 0x7f08025a
            public const int txtSharpL = 2131231322;

            // aapt resource value: 0x7f08025b
            public const int txtSharpR = 2131231323;

            // aapt resource value: 0x7f0801b0
            public const int txtShowAllHiSwitch = 2131231152;

            // aapt resource value: 0x7f08025d
            public const int txtSound = 2131231325;

            // aapt resource value: 0x7f08026f
            public const int txtSoundProfile = 2131231343;

            // aapt resource value: 0x7f0800e6
            public const int txtStatisticsTab = 2131230950;

            // aapt resource value: 0x7f080086
            public const int txtStorageName = 2131230854;

            // aapt resource value: 0x7f080144
            public const int txtTestSpeechComfort = 2131231044;

            // aapt resource value: 0x7f0801c2
            public const int txtTo = 2131231170;

            // aapt resource value: 0x7f08025c
            public const int txtVolume = 2131231324;

            // aapt resource value: 0x7f080025
            public const int txtYAxisUnit = 2131230757;

            // aapt resource value: 0x7f08014c
            public const int viewHorizontalLineAboveApply = 2131231052;

            // aapt resource value: 0x7f080168
            public const int viewHorizontalLineAboveTest = 2131231080;

            // aapt resource value: 0x7f080162
            public const int viewHorizontalLineAboveYes = 2131231074;

            // aapt resource value: 0x7f08014d
            public const int viewHorizontalLineBelowApply = 2131231053;

            // aapt resource value: 0x7f080169
            public const int viewHorizontalLineBelowTest = 2131231081;

            // aapt resource value: 0x7f080163
            public const int viewHorizontalLineBelowYes = 2131231075;

            // aapt resource value: 0x7f080137
            public const int viewPager = 2131231031;

            // aapt resource value: 0x7f080289
            public const int webView1 = 2131231369;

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

            // aapt resource value: 0x7f0c00ae
            public const int action_bar_main_layout = 2131493038;

            // aapt resource value: 0x7f0c001a
            public const int ActionBarLayout = 2131492890;

            // aapt resource value: 0x7f0c001b
            public const int ActionBarWithoutSplitLayout = 2131492891;

            // aapt resource value: 0x7f0c00af
            public const int activity_audiogram_re_entry = 2131493039;

            // aapt resource value: 0x7f0c00b0
            public const int activity_base = 2131493040;

            // aapt resource value: 0x7f0c00b1
            public const int activity_brandselection = 2131493041;

            // aapt resource value: 0x7f0c00b2
            public const int activity_custommolds = 2131493042;

            // aapt resource value: 0x7f0c00b3
            public const int activity_initialstartup = 2131493043;

            // aapt resource value: 0x7f0c00b4
            public const int activity_initialstartup_tab = 2131493044;

            // aapt resource value: 0x7f0c00b5
            public const int activity_legitimation_mail = 2131493045;

            // aapt resource value: 0x7f0c00b6
            public const int activity_lock = 2131493046;

            // aapt resource value: 0x7f0c00b7
            public const int activity_puretoneTest = 2131493047;

            // aapt resource value: 0x7f0c001c
            public const int activity_webview = 2131492892;

            // aapt resource value: 0x7f0c001d
            public const int AlertDialog = 2131492893;

            // aapt resource value: 0x7f0c00b8
            public const int AlertDialogVerticalButtons = 2131493048;

            // aapt resource value: 0x7f0c001e
            public const int AppBaseInitialLayout = 2131492894;

            // aapt resource value: 0x7f0c001f
            public const int AppBaseInitialLayoutWoSplit = 2131492895;

            // aapt resource value: 0x7f0c0020
            public const int AppBaseLayout = 2131492896;

            // aapt resource value: 0x7f0c00b9
            public const int AppInfo = 2131493049;

            // aapt resource value: 0x7f0c0021
            public const int AppInfoScreen = 2131492897;

            // aapt resource value: 0x7f0c00ba
            public const int audiogram_reentry = 2131493050;

            // aapt resource value: 0x7f0c00bb
            public const int AudiogramInput = 2131493051;

            // aapt resource value: 0x7f0c0022
            public const int AudiogramInputContent = 2131492898;

            // aapt resource value: 0x7f0c00bc
            public const int AudiogramInputLayoutTab = 2131493052;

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

            // aapt resource value: 0x7f0c00bd
            public const int BackupRestoreLayout = 2131493053;

            // aapt resource value: 0x7f0c0028
            public const int BackupRestoreListRowLayout = 2131492904;

            // aapt resource value: 0x7f0c0029
            public const int BackupRestoreScreen = 2131492905;

            // aapt resource value: 0x7f0c00be
            public const int BackUpSelectionLayout = 2131493054;

            // aapt resource value: 0x7f0c00bf
            public const int BackupStorageLayout = 2131493055;

            // aapt resource value: 0x7f0c002a
            public const int BackupUserInputScreen = 2131492906;

            // aapt resource value: 0x7f0c00c0
            public const int belmerex_monaural_fitting_entry_screen = 2131493056;

            // aapt resource value: 0x7f0c00c1
            public const int BinauralFitting = 2131493057;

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

            // aapt resource value: 0x7f0c00c2
            public const int coupling_item_row = 2131493058;

            // aapt resource value: 0x7f0c00c3
            public const int CouplingSelectionLayout = 2131493059;

            // aapt resource value: 0x7f0c0034
            public const int CouplingSelectionListRowLayout = 2131492916;

            // aapt resource value: 0x7f0c0035
            public const int CouplingSelectionScreen = 2131492917;

            // aapt resource value: 0x7f0c00c4
            public const int custom_datepicker_dialog = 2131493060;

            // aapt resource value: 0x7f0c00c5
            public const int custom_tab_statistics_screen = 2131493061;

            // aapt resource value: 0x7f0c0036
            public const int CustomDialog = 2131492918;

            // aapt resource value: 0x7f0c00c6
            public const int customer_info_content = 2131493062;

            // aapt resource value: 0x7f0c00c7
            public const int customer_list_layout = 2131493063;

            // aapt resource value: 0x7f0c0037
            public const int CustomerAppInfoScreen = 2131492919;

            // aapt resource value: 0x7f0c0038
            public const int CustomerEditLayout = 2131492920;

            // aapt resource value: 0x7f0c00c8
            public const int CustomerEditScreen = 2131493064;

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

            // aapt resource value: 0x7f0c00c9
            public const int CustomMessageDialog = 2131493065;

            // aapt resource value: 0x7f0c003e
            public const int CustomMoldsScreen = 2131492926;

            // aapt resource value: 0x7f0c003f
            public const int CustomPasswordDialog = 2131492927;

            // aapt resource value: 0x7f0c00ca
            public const int dailog_brand_update = 2131493066;

            // aapt resource value: 0x7f0c00cb
            public const int date_picker_dialog = 2131493067;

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

            // aapt resource value: 0x7f0c00cc
            public const int dialog_audiogram_numberpicker = 2131493068;

            // aapt resource value: 0x7f0c00cd
            public const int dialog_picker = 2131493069;

            // aapt resource value: 0x7f0c00ce
            public const int entry_title_taskfragment_item = 2131493070;

            // aapt resource value: 0x7f0c00cf
            public const int extended_settings = 2131493071;

            // aapt resource value: 0x7f0c0050
            public const int ExtendedSettings = 2131492944;

            // aapt resource value: 0x7f0c0051
            public const int FAQsAnswerScreen = 2131492945;

            // aapt resource value: 0x7f0c00d0
            public const int FAQsListLayout = 2131493072;

            // aapt resource value: 0x7f0c0052
            public const int FAQsRowLayout = 2131492946;

            // aapt resource value: 0x7f0c0053
            public const int FAQsScreen = 2131492947;

            // aapt resource value: 0x7f0c00d1
            public const int filter_row = 2131493073;

            // aapt resource value: 0x7f0c00d2
            public const int fitting_manual_configuration_fragment = 2131493074;

            // aapt resource value: 0x7f0c0054
            public const int FittingInformationFragment = 2131492948;

            // aapt resource value: 0x7f0c00d3
            public const int FittingInformationLayout = 2131493075;

            // aapt resource value: 0x7f0c0055
            public const int FittingInformationScreen = 2131492949;

            // aapt resource value: 0x7f0c00d4
            public const int FittingMainLayout = 2131493076;

            // aapt resource value: 0x7f0c0056
            public const int FittingScreen = 2131492950;

            // aapt resource value: 0x7f0c00d5
            public const int FittingSetupLayout = 2131493077;

            // aapt resource value: 0x7f0c00d6
            public const int FittingSoundComfortFeedback = 2131493078;

            // aapt resource value: 0x7f0c0057
            public const int FlyoutContent = 2131492951;

            // aapt resource value: 0x7f0c0058
            public const int FourBandEqualizerLayout = 2131492952;

            // aapt resource value: 0x7f0c00d7
            public const int FourBandScreen = 2131493079;

            // aapt resource value: 0x7f0c00d8
            public const int fragment_disclaimer = 2131493080;

            // aapt resource value: 0x7f0c00d9
            public const int fragment_legitimation = 2131493081;

            // aapt resource value: 0x7f0c00da
            public const int fragment_pure_tone_inst = 2131493082;

            // aapt resource value: 0x7f0c00db
            public const int fragment_soundcomfort_extended_settings = 2131493083;

            // aapt resource value: 0x7f0c00dc
            public const int fragment_soundcomfort_extended_test = 2131493084;

            // aapt resource value: 0x7f0c00dd
            public const int FragmentAppInfo = 2131493085;

            // aapt resource value: 0x7f0c00de
            public const int fragmentBackupUserInput = 2131493086;

            // aapt resource value: 0x7f0c00df
            public const int FragmentCustomerPhone = 2131493087;

            // aapt resource value: 0x7f0c00e0
            public const int FragmentCustomerTab = 2131493088;

            // aapt resource value: 0x7f0c00e1
            public const int frg_country_initial = 2131493089;

            // aapt resource value: 0x7f0c00e2
            public const int frg_sso_initial = 2131493090;

            // aapt resource value: 0x7f0c00e3
            public const int generic_faqs_answers_layout = 2131493091;

            // aapt resource value: 0x7f0c00e4
            public const int generic_faqs_layout = 2131493092;

            // aapt resource value: 0x7f0c00e5
            public const int HeadphoneRowLayout = 2131493093;

            // aapt resource value: 0x7f0c00e6
            public const int hi_more_info = 2131493094;

            // aapt resource value: 0x7f0c00e7
            public const int hi_pairing_confirmation = 2131493095;

            // aapt resource value: 0x7f0c00e8
            public const int hi_switch_item = 2131493096;

            // aapt resource value: 0x7f0c00e9
            public const int HiListTailoringLayout = 2131493097;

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

            // aapt resource value: 0x7f0c00ea
            public const int HISelectionLayout = 2131493098;

            // aapt resource value: 0x7f0c005f
            public const int HISelectionListRowLayout = 2131492959;

            // aapt resource value: 0x7f0c0060
            public const int HISelectionScreen = 2131492960;

            // aapt resource value: 0x7f0c0061
            public const int ImpInfoScreen = 2131492961;

            // aapt resource value: 0x7f0c00eb
            public const int ImportantInformationPart1 = 2131493099;

            // aapt resource value: 0x7f0c0062
            public const int ImprintScreen = 2131492962;

            // aapt resource value: 0x7f0c010c
            public const int Info = 2131493132;

            // aapt resource value: 0x7f0c00ec
            public const int info_statistics_screen_tab = 2131493100;

            // aapt resource value: 0x7f0c0063
            public const int InfoScreen = 2131492963;

            // aapt resource value: 0x7f0c00ed
            public const int initial_standalone = 2131493101;

            // aapt resource value: 0x7f0c00ee
            public const int inputcontent_audiogram = 2131493102;

            // aapt resource value: 0x7f0c00ef
            public const int itemHISelection = 2131493103;

            // aapt resource value: 0x7f0c00f0
            public const int itemPureToneInstruction = 2131493104;

            // aapt resource value: 0x7f0c00f1
            public const int itemSoundProfile = 2131493105;

            // aapt resource value: 0x7f0c00f2
            public const int LanguageLayout = 2131493106;

            // aapt resource value: 0x7f0c0064
            public const int LanguageRowLayout = 2131492964;

            // aapt resource value: 0x7f0c0065
            public const int LanguageRowLayout_DetailView = 2131492965;

            // aapt resource value: 0x7f0c0066
            public const int LanguageScreen = 2131492966;

            // aapt resource value: 0x7f0c00f3
            public const int LegitimationFeedback = 2131493107;

            // aapt resource value: 0x7f0c0067
            public const int LegitimationFeedbackNegativeScreen = 2131492967;

            // aapt resource value: 0x7f0c00f4
            public const int LegitimationFeedbackPositive = 2131493108;

            // aapt resource value: 0x7f0c0068
            public const int LegitimationFeedbackPositiveScreen = 2131492968;

            // aapt resource value: 0x7f0c0069
            public const int LegitimationMailClientScreen = 2131492969;

            // aapt resource value: 0x7f0c006a
            public const int LegitimationScreen = 2131492970;

            // aapt resource value: 0x7f0c00f5
            public const int listview_detail_for_setting = 2131493109;

            // aapt resource value: 0x7f0c006b
            public const int LockScreen = 2131492971;

            // aapt resource value: 0x7f0c006c
            public const int ManualConfigurationLayout = 2131492972;

            // aapt resource value: 0x7f0c00f6
            public const int MedicalInfoLayout = 2131493110;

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

            // aapt resource value: 0x7f0c00f7
            public const int new_puretone_main = 2131493111;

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

            // aapt resource value: 0x7f0c00f8
            public const int pager_pure_tone_inst = 2131493112;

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

            // aapt resource value: 0x7f0c00f9
            public const int RestoreUserInputLayout = 2131493113;

            // aapt resource value: 0x7f0c008f
            public const int RestoreUserInputScreen = 2131493007;

            // aapt resource value: 0x7f0c0090
            public const int RootLayout = 2131493008;

            // aapt resource value: 0x7f0c00fa
            public const int row_brand_name_list_item = 2131493114;

            // aapt resource value: 0x7f0c00fb
            public const int RowWithLeftRightText = 2131493115;

            // aapt resource value: 0x7f0c00fc
            public const int screen_statistics_hi_used_row = 2131493116;

            // aapt resource value: 0x7f0c00fd
            public const int ScreenSizeWarning = 2131493117;

            // aapt resource value: 0x7f0c0091
            public const int select_dialog_item_material = 2131493009;

            // aapt resource value: 0x7f0c0092
            public const int select_dialog_multichoice_material = 2131493010;

            // aapt resource value: 0x7f0c0093
            public const int select_dialog_singlechoice_material = 2131493011;

            // aapt resource value: 0x7f0c00fe
            public const int Settings = 2131493118;

            // aapt resource value: 0x7f0c0094
            public const int SettingsScreen = 2131493012;

            // aapt resource value: 0x7f0c0095
            public const int ShellContent = 2131493013;

            // aapt resource value: 0x7f0c00ff
            public const int SideSelection = 2131493119;

            // aapt resource value: 0x7f0c0096
            public const int SideSelectionScreen = 2131493014;

            // aapt resource value: 0x7f0c0097
            public const int SingleSignOnScreen = 2131493015;

            // aapt resource value: 0x7f0c0100
            public const int soundcomfort = 2131493120;

            // aapt resource value: 0x7f0c0098
            public const int SoundComfortContent = 2131493016;

            // aapt resource value: 0x7f0c0099
            public const int SoundComfortExtendedSettings = 2131493017;

            // aapt resource value: 0x7f0c009a
            public const int SoundComfortExtendedTest = 2131493018;

            // aapt resource value: 0x7f0c009b
            public const int SoundComfortFeedbackScreen = 2131493019;

            // aapt resource value: 0x7f0c0101
            public const int SoundcomfortLayout = 2131493121;

            // aapt resource value: 0x7f0c009c
            public const int SoundComfortScreen = 2131493020;

            // aapt resource value: 0x7f0c009d
            public const int SoundLevelAlert = 2131493021;

            // aapt resource value: 0x7f0c0102
            public const int SoundProfileSelection = 2131493122;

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

            // aapt resource value: 0x7f0c0103
            public const int StandAlonePureToneFragment = 2131493123;

            // aapt resource value: 0x7f0c00a3
            public const int StatisticsScreenHiListItem = 2131493027;

            // aapt resource value: 0x7f0c00a4
            public const int StatisticsScreenLayout = 2131493028;

            // aapt resource value: 0x7f0c00a5
            public const int StatisticsSpinnerItemLayout = 2131493029;

            // aapt resource value: 0x7f0c00a6
            public const int support_simple_spinner_dropdown_item = 2131493030;

            // aapt resource value: 0x7f0c0104
            public const int supported_hi_fragment = 2131493124;

            // aapt resource value: 0x7f0c0105
            public const int supported_hi_list_item = 2131493125;

            // aapt resource value: 0x7f0c00a7
            public const int SupportedDeviceRowLayout = 2131493031;

            // aapt resource value: 0x7f0c0106
            public const int SupportedDevices = 2131493126;

            // aapt resource value: 0x7f0c00a8
            public const int SupportedDeviceScreen = 2131493032;

            // aapt resource value: 0x7f0c00a9
            public const int SupportedHIRowLayout = 2131493033;

            // aapt resource value: 0x7f0c00aa
            public const int SupportedHIScreen = 2131493034;

            // aapt resource value: 0x7f0c00ab
            public const int Tab_Layout = 2131493035;

            // aapt resource value: 0x7f0c0107
            public const int Test_Layout_HiPairingNotSuccessful = 2131493127;

            // aapt resource value: 0x7f0c0108
            public const int Test_Layout_HiPairingStart = 2131493128;

            // aapt resource value: 0x7f0c0109
            public const int title_taskfragment_arrow_item = 2131493129;

            // aapt resource value: 0x7f0c00ac
            public const int tooltip = 2131493036;

            // aapt resource value: 0x7f0c010a
            public const int VolumeDialog = 2131493130;

            // aapt resource value: 0x7f0c010b
            public const int web_view_layout = 2131493131;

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

        public class Mipmap
        {
            // aapt resource value: 0x7f070000
            public const int graphtick = 2131165184;

            // aapt resource value: 0x7f070001
            public const int imageChecked = 2131165185;

            // aapt resource value: 0x7f070002
            public const int imageIconArrow = 2131165186;

            // aapt resource value: 0x7f070003
            public const int imageIconTick = 2131165187;

            static Mipmap()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Mipmap()
            {
            }
        }

        public class String
        {
            // aapt resource value: 0x7f090000
            public const int ActionBar_Title_SoundComfort = 2131296256;

            // aapt resource value: 0x7f090001
            public const int ActionBarBackText = 2131296257;

            // aapt resource value: 0x7f090002
            public const int ActionBarOkText = 2131296258;

            // aapt resource value: 0x7f090003
            public const int admin = 2131296259;

            // aapt resource value: 0x7f090004
            public const int admin_pin_confirmation_wrong = 2131296260;

            // aapt resource value: 0x7f090005
            public const int admin_pin_invalid = 2131296261;

            // aapt resource value: 0x7f090006
            public const int admin_pin_setup_wrong = 2131296262;

            // aapt resource value: 0x7f090007
            public const int alert_added_audiogram = 2131296263;

            // aapt resource value: 0x7f090008
            public const int alert_added_audiogram_description = 2131296264;

            // aapt resource value: 0x7f090009
            public const int alert_changeHearingInstrument = 2131296265;

            // aapt resource value: 0x7f09000a
            public const int alert_currupted = 2131296266;

            // aapt resource value: 0x7f09000b
            public const int alert_customer_data_corrupted = 2131296267;

            // aapt resource value: 0x7f09000c
            public const int alert_genericCompressionControl = 2131296268;

            // aapt resource value: 0x7f09000d
            public const int alert_genericMaximumOutputControl = 2131296269;

            // aapt resource value: 0x7f09000e
            public const int alert_genericMPO = 2131296270;

            // aapt resource value: 0x7f09000f
            public const int alert_info = 2131296271;

            // aapt resource value: 0x7f090010
            public const int AlertMessageDeleteCustomer = 2131296272;

            // aapt resource value: 0x7f090011
            public const int AlertMsgRequestedOpNotCompletedCheckNWConnection = 2131296273;

            // aapt resource value: 0x7f090012
            public const int all = 2131296274;

            // aapt resource value: 0x7f090013
            public const int AlphaMessageDescription = 2131296275;

            // aapt resource value: 0x7f090014
            public const int AlphaMessageTitle = 2131296276;

            // aapt resource value: 0x7f090015
            public const int audiogram = 2131296277;

            // aapt resource value: 0x7f090016
            public const int audiogram_error_description = 2131296278;

            // aapt resource value: 0x7f0902f1
            public const int AudiogramOptions_Frequency1k = 2131297009;

            // aapt resource value: 0x7f0902f2
            public const int AudiogramOptions_Frequency250 = 2131297010;

            // aapt resource value: 0x7f0902f3
            public const int AudiogramOptions_Frequency2k = 2131297011;

            // aapt resource value: 0x7f0902f4
            public const int AudiogramOptions_Frequency4k = 2131297012;

            // aapt resource value: 0x7f0902f5
            public const int AudiogramOptions_Frequency500 = 2131297013;

            // aapt resource value: 0x7f0902f6
            public const int AudiogramOptions_Frequency8k = 2131297014;

            // aapt resource value: 0x7f0902f7
            public const int AudiogramOptions_UnitHz = 2131297015;

            // aapt resource value: 0x7f0902f8
            public const int AudiogramOptions_UnitKHz = 2131297016;

            // aapt resource value: 0x7f0902f9
            public const int AudiogramOptions_UnitLevel = 2131297017;

            // aapt resource value: 0x7f090017
            public const int Auth_failed = 2131296279;

            // aapt resource value: 0x7f090018
            public const int Back = 2131296280;

            // aapt resource value: 0x7f090019
            public const int BackButtonText = 2131296281;

            // aapt resource value: 0x7f09001a
            public const int Backup_Failure = 2131296282;

            // aapt resource value: 0x7f0902fa
            public const int Backup_Header_Msg = 2131297018;

            // aapt resource value: 0x7f09028b
            public const int Backup_HidePassword = 2131296907;

            // aapt resource value: 0x7f09001b
            public const int Backup_In_Progress = 2131296283;

            // aapt resource value: 0x7f09001c
            public const int backup_not_available = 2131296284;

            // aapt resource value: 0x7f09028c
            public const int Backup_Password_Msg1 = 2131296908;

            // aapt resource value: 0x7f09028d
            public const int Backup_Password_Msg2 = 2131296909;

            // aapt resource value: 0x7f09001d
            public const int backup_restore_permission_required = 2131296285;

            // aapt resource value: 0x7f09001e
            public const int backup_restore_permission_setting_message = 2131296286;

            // aapt resource value: 0x7f09001f
            public const int Backup_Success = 2131296287;

            // aapt resource value: 0x7f090020
            public const int BackupAlreadyExists = 2131296288;

            // aapt resource value: 0x7f090021
            public const int BackupHeadline = 2131296289;

            // aapt resource value: 0x7f090022
            public const int BackUpHeadlineText = 2131296290;

            // aapt resource value: 0x7f09028e
            public const int Backups_Header_Msg = 2131296910;

            // aapt resource value: 0x7f090023
            public const int BasicCustomerBackupRestoreScreenTxtDeleteDialogTitle = 2131296291;

            // aapt resource value: 0x7f090024
            public const int BasicCustomerBackupRestoreScreenTxtRestoreDialogTitle = 2131296292;

            // aapt resource value: 0x7f090025
            public const int BasicCustomTabTitle = 2131296293;

            // aapt resource value: 0x7f090026
            public const int battery_insert_instruction_part_1 = 2131296294;

            // aapt resource value: 0x7f090027
            public const int battery_insert_instruction_part_2 = 2131296295;

            // aapt resource value: 0x7f090028
            public const int battery_open_instruction_part_1 = 2131296296;

            // aapt resource value: 0x7f090029
            public const int battery_open_instruction_part_2 = 2131296297;

            // aapt resource value: 0x7f09002a
            public const int bluetooth_alert_text = 2131296298;

            // aapt resource value: 0x7f09002b
            public const int Bo_Restore_DropBox = 2131296299;

            // aapt resource value: 0x7f09002c
            public const int Bo_Restore_GoogleDrive = 2131296300;

            // aapt resource value: 0x7f09002d
            public const int Bo_Restore_InternalStorage = 2131296301;

            // aapt resource value: 0x7f09002e
            public const int BTE_OPEN = 2131296302;

            // aapt resource value: 0x7f09002f
            public const int BTE_OTO = 2131296303;

            // aapt resource value: 0x7f090030
            public const int btnBackWithRightArrow = 2131296304;

            // aapt resource value: 0x7f090031
            public const int button_title_left_ear = 2131296305;

            // aapt resource value: 0x7f090032
            public const int button_title_right_ear = 2131296306;

            // aapt resource value: 0x7f090033
            public const int ButtonOk = 2131296307;

            // aapt resource value: 0x7f090034
            public const int Cancel = 2131296308;

            // aapt resource value: 0x7f090035
            public const int cancel = 2131296309;

            // aapt resource value: 0x7f090036
            public const int card_disagree = 2131296310;

            // aapt resource value: 0x7f090037
            public const int Checking_Code_Progess = 2131296311;

            // aapt resource value: 0x7f090038
            public const int choose_hi = 2131296312;

            // aapt resource value: 0x7f090039
            public const int CIC = 2131296313;

            // aapt resource value: 0x7f090316
            public const int Clear = 2131297046;

            // aapt resource value: 0x7f09003a
            public const int close = 2131296314;

            // aapt resource value: 0x7f09003b
            public const int close_warning = 2131296315;

            // aapt resource value: 0x7f090285
            public const int CloudOptIn_Msg = 2131296901;

            // aapt resource value: 0x7f09003c
            public const int ComfortFitBodyText = 2131296316;

            // aapt resource value: 0x7f09003d
            public const int Common_BackAction = 2131296317;

            // aapt resource value: 0x7f09003e
            public const int Common_Button_Accept = 2131296318;

            // aapt resource value: 0x7f09003f
            public const int Common_Button_Ok = 2131296319;

            // aapt resource value: 0x7f090040
            public const int common_ok_button_title = 2131296320;

            // aapt resource value: 0x7f090041
            public const int common_plugged_in_headphones_info = 2131296321;

            // aapt resource value: 0x7f090042
            public const int common_plugged_in_headphones_title = 2131296322;

            // aapt resource value: 0x7f090043
            public const int commonCancel = 2131296323;

            // aapt resource value: 0x7f090044
            public const int Confirmed = 2131296324;

            // aapt resource value: 0x7f090045
            public const int Connecting = 2131296325;

            // aapt resource value: 0x7f090046
            public const int consultant_login_menu = 2131296326;

            // aapt resource value: 0x7f090047
            public const int Continue = 2131296327;

            // aapt resource value: 0x7f090048
            public const int correct_input = 2131296328;

            // aapt resource value: 0x7f0901aa
            public const int Country_Albania = 2131296682;

            // aapt resource value: 0x7f0901ac
            public const int Country_Algeria = 2131296684;

            // aapt resource value: 0x7f0901ae
            public const int Country_Argentina = 2131296686;

            // aapt resource value: 0x7f0901b0
            public const int Country_Armenia = 2131296688;

            // aapt resource value: 0x7f0901b2
            public const int Country_Azerbaijan = 2131296690;

            // aapt resource value: 0x7f0901b4
            public const int Country_Bangladesh = 2131296692;

            // aapt resource value: 0x7f0901b6
            public const int Country_Belarus = 2131296694;

            // aapt resource value: 0x7f0901b8
            public const int Country_Belgium = 2131296696;

            // aapt resource value: 0x7f0901ba
            public const int Country_Benin = 2131296698;

            // aapt resource value: 0x7f0901bc
            public const int Country_Bolivia = 2131296700;

            // aapt resource value: 0x7f0901be
            public const int Country_BosniaHerzegovina = 2131296702;

            // aapt resource value: 0x7f0901c0
            public const int Country_Brazil = 2131296704;

            // aapt resource value: 0x7f0901c2
            public const int Country_Bulgaria = 2131296706;

            // aapt resource value: 0x7f0901c4
            public const int Country_Cambodia = 2131296708;

            // aapt resource value: 0x7f0901c6
            public const int Country_Chile = 2131296710;

            // aapt resource value: 0x7f0901c8
            public const int Country_China = 2131296712;

            // aapt resource value: 0x7f0901ca
            public const int Country_CostaRica = 2131296714;

            // aapt resource value: 0x7f0901cc
            public const int Country_Croatia = 2131296716;

            // aapt resource value: 0x7f0901ce
            public const int Country_Cyprus = 2131296718;

            // aapt resource value: 0x7f0901d0
            public const int Country_Ecuador = 2131296720;

            // aapt resource value: 0x7f0901d2
            public const int Country_Egypt = 2131296722;

            // aapt resource value: 0x7f0901d4
            public const int Country_ElSalvador = 2131296724;

            // aapt resource value: 0x7f0901d6
            public const int Country_Estonia = 2131296726;

            // aapt resource value: 0x7f0901d8
            public const int Country_Ethiopia = 2131296728;

            // aapt resource value: 0x7f0901da
            public const int Country_Finland = 2131296730;

            // aapt resource value: 0x7f0901dc
            public const int Country_Greece = 2131296732;

            // aapt resource value: 0x7f0901de
            public const int Country_Guatemala = 2131296734;

            // aapt resource value: 0x7f090252
            public const int Country_Header_Msg = 2131296850;

            // aapt resource value: 0x7f0901e0
            public const int Country_HongKong = 2131296736;

            // aapt resource value: 0x7f0901e2
            public const int Country_India = 2131296738;

            // aapt resource value: 0x7f0901e4
            public const int Country_Indonesia = 2131296740;

            // aapt resource value: 0x7f0901e6
            public const int Country_Iran = 2131296742;

            // aapt resource value: 0x7f0901e8
            public const int Country_Iraq = 2131296744;

            // aapt resource value: 0x7f0901ea
            public const int Country_IvoryCoast = 2131296746;

            // aapt resource value: 0x7f0901ec
            public const int Country_Japan = 2131296748;

            // aapt resource value: 0x7f0901ee
            public const int Country_Kazakhstan = 2131296750;

            // aapt resource value: 0x7f0901f0
            public const int Country_Kenya = 2131296752;

            // aapt resource value: 0x7f0901f2
            public const int Country_Kosovo = 2131296754;

            // aapt resource value: 0x7f0901f4
            public const int Country_Kyrgyzstan = 2131296756;

            // aapt resource value: 0x7f0901f6
            public const int Country_Latvia = 2131296758;

            // aapt resource value: 0x7f0901f8
            public const int Country_Lebanon = 2131296760;

            // aapt resource value: 0x7f0901fa
            public const int Country_Libya = 2131296762;

            // aapt resource value: 0x7f0901fc
            public const int Country_Lithuania = 2131296764;

            // aapt resource value: 0x7f0901fe
            public const int Country_Macedonia = 2131296766;

            // aapt resource value: 0x7f090049
            public const int Country_MainLand = 2131296329;

            // aapt resource value: 0x7f090200
            public const int Country_Malaysia = 2131296768;

            // aapt resource value: 0x7f090202
            public const int Country_Malta = 2131296770;

            // aapt resource value: 0x7f090204
            public const int Country_Mexico = 2131296772;

            // aapt resource value: 0x7f090206
            public const int Country_Moldova = 2131296774;

            // aapt resource value: 0x7f090208
            public const int Country_Myanmar = 2131296776;

            // aapt resource value: 0x7f09020a
            public const int Country_Nigeria = 2131296778;

            // aapt resource value: 0x7f09020c
            public const int Country_Oman = 2131296780;

            // aapt resource value: 0x7f09020e
            public const int Country_Pakistan = 2131296782;

            // aapt resource value: 0x7f090210
            public const int Country_PalestinianTerGaza = 2131296784;

            // aapt resource value: 0x7f090212
            public const int Country_PalestinianTerWestBank = 2131296786;

            // aapt resource value: 0x7f090214
            public const int Country_Peru = 2131296788;

            // aapt resource value: 0x7f090216
            public const int Country_Philippines = 2131296790;

            // aapt resource value: 0x7f090218
            public const int Country_Portugal = 2131296792;

            // aapt resource value: 0x7f09021a
            public const int Country_Romania = 2131296794;

            // aapt resource value: 0x7f09021c
            public const int Country_Russia = 2131296796;

            // aapt resource value: 0x7f09021e
            public const int Country_Senegal = 2131296798;

            // aapt resource value: 0x7f090220
            public const int Country_Serbia = 2131296800;

            // aapt resource value: 0x7f090222
            public const int Country_Singapore = 2131296802;

            // aapt resource value: 0x7f090224
            public const int Country_Slovakia = 2131296804;

            // aapt resource value: 0x7f090226
            public const int Country_SouthAfrica = 2131296806;

            // aapt resource value: 0x7f090228
            public const int Country_SouthKorea = 2131296808;

            // aapt resource value: 0x7f09022a
            public const int Country_SriLanka = 2131296810;

            // aapt resource value: 0x7f09022c
            public const int Country_Sudan = 2131296812;

            // aapt resource value: 0x7f09022e
            public const int Country_Syria = 2131296814;

            // aapt resource value: 0x7f090230
            public const int Country_Taiwan = 2131296816;

            // aapt resource value: 0x7f090232
            public const int Country_Tanzania = 2131296818;

            // aapt resource value: 0x7f090234
            public const int Country_Thailand = 2131296820;

            // aapt resource value: 0x7f09004a
            public const int Country_Title = 2131296330;

            // aapt resource value: 0x7f090236
            public const int Country_Togo = 2131296822;

            // aapt resource value: 0x7f090238
            public const int Country_Tunisia = 2131296824;

            // aapt resource value: 0x7f09023a
            public const int Country_Turkmenistan = 2131296826;

            // aapt resource value: 0x7f09023c
            public const int Country_UAE = 2131296828;

            // aapt resource value: 0x7f09023e
            public const int Country_Ukraine = 2131296830;

            // aapt resource value: 0x7f09004b
            public const int Country_Update_Pop_Text1 = 2131296331;

            // aapt resource value: 0x7f09004c
            public const int Country_Update_Pop_Text2 = 2131296332;

            // aapt resource value: 0x7f090240
            public const int Country_Uruguay = 2131296832;

            // aapt resource value: 0x7f090242
            public const int Country_Vietnam = 2131296834;

            // aapt resource value: 0x7f090244
            public const int Country_YemenRepublicof = 2131296836;

            // aapt resource value: 0x7f090246
            public const int Country_Zzzzz = 2131296838;

            // aapt resource value: 0x7f0902ea
            public const int CouplingSelection_Headline = 2131297002;

            // aapt resource value: 0x7f09004d
            public const int custom_date = 2131296333;

            // aapt resource value: 0x7f09004e
            public const int Customer = 2131296334;

            // aapt resource value: 0x7f090261
            public const int CustomerOptions_Delete = 2131296865;

            // aapt resource value: 0x7f0902fb
            public const int CustomerOptions_List = 2131297019;

            // aapt resource value: 0x7f0902fc
            public const int CustomerOptions_New = 2131297020;

            // aapt resource value: 0x7f090262
            public const int CustomerOptions_New_DOB = 2131296866;

            // aapt resource value: 0x7f090263
            public const int CustomerOptions_New_Email = 2131296867;

            // aapt resource value: 0x7f090264
            public const int CustomerOptions_New_ExistingAudiogram = 2131296868;

            // aapt resource value: 0x7f090265
            public const int CustomerOptions_New_ExistingAudiogramMsg = 2131296869;

            // aapt resource value: 0x7f090266
            public const int CustomerOptions_New_FirstName = 2131296870;

            // aapt resource value: 0x7f090267
            public const int CustomerOptions_New_LastName = 2131296871;

            // aapt resource value: 0x7f090268
            public const int CustomerOptions_New_Mobile = 2131296872;

            // aapt resource value: 0x7f090269
            public const int CustomerOptions_Notes = 2131296873;

            // aapt resource value: 0x7f09004f
            public const int delete_caps = 2131296335;

            // aapt resource value: 0x7f090050
            public const int Delete_Failure = 2131296336;

            // aapt resource value: 0x7f090051
            public const int delete_file = 2131296337;

            // aapt resource value: 0x7f090052
            public const int delete_file_message = 2131296338;

            // aapt resource value: 0x7f090053
            public const int Delete_Success = 2131296339;

            // aapt resource value: 0x7f090054
            public const int deleteCustomerRecord = 2131296340;

            // aapt resource value: 0x7f090055
            public const int dialog_adjustlater = 2131296341;

            // aapt resource value: 0x7f090056
            public const int dialog_alert_no_hi_found_title = 2131296342;

            // aapt resource value: 0x7f090057
            public const int dialog_alert_title_note = 2131296343;

            // aapt resource value: 0x7f090058
            public const int dialog_nowiredheadset = 2131296344;

            // aapt resource value: 0x7f090059
            public const int dialog_paired_bt = 2131296345;

            // aapt resource value: 0x7f09005a
            public const int dialog_save_changes = 2131296346;

            // aapt resource value: 0x7f09005b
            public const int dialog_save_changes_button_title = 2131296347;

            // aapt resource value: 0x7f09005c
            public const int dialog_save_changes_button_title_discard = 2131296348;

            // aapt resource value: 0x7f09005d
            public const int dialog_save_changes_message = 2131296349;

            // aapt resource value: 0x7f09005e
            public const int dialog_takingContructive = 2131296350;

            // aapt resource value: 0x7f09005f
            public const int dialog_withvolume = 2131296351;

            // aapt resource value: 0x7f090060
            public const int dialog_withvolume_change = 2131296352;

            // aapt resource value: 0x7f090061
            public const int DialogMessage_MicrophoneAlert = 2131296353;

            // aapt resource value: 0x7f090062
            public const int DialogTitle_MicrophoneAlert = 2131296354;

            // aapt resource value: 0x7f090063
            public const int disclaimer = 2131296355;

            // aapt resource value: 0x7f090064
            public const int disclaimer_message = 2131296356;

            // aapt resource value: 0x7f090065
            public const int Done = 2131296357;

            // aapt resource value: 0x7f0901ab
            public const int Email_Albania = 2131296683;

            // aapt resource value: 0x7f0901ad
            public const int Email_Algeria = 2131296685;

            // aapt resource value: 0x7f0901af
            public const int Email_Argentina = 2131296687;

            // aapt resource value: 0x7f0901b1
            public const int Email_Armenia = 2131296689;

            // aapt resource value: 0x7f0901b3
            public const int Email_Azerbaijan = 2131296691;

            // aapt resource value: 0x7f0901b5
            public const int Email_Bangladesh = 2131296693;

            // aapt resource value: 0x7f0901b7
            public const int Email_Belarus = 2131296695;

            // aapt resource value: 0x7f0901b9
            public const int Email_Belgium = 2131296697;

            // aapt resource value: 0x7f0901bb
            public const int Email_Benin = 2131296699;

            // aapt resource value: 0x7f0901bd
            public const int Email_Bolivia = 2131296701;

            // aapt resource value: 0x7f0901bf
            public const int Email_BosniaHerzegovina = 2131296703;

            // aapt resource value: 0x7f0901c1
            public const int Email_Brazil = 2131296705;

            // aapt resource value: 0x7f0901c3
            public const int Email_Bulgaria = 2131296707;

            // aapt resource value: 0x7f0901c5
            public const int Email_Cambodia = 2131296709;

            // aapt resource value: 0x7f0901c7
            public const int Email_Chile = 2131296711;

            // aapt resource value: 0x7f0901c9
            public const int Email_China = 2131296713;

            // aapt resource value: 0x7f0901cb
            public const int Email_CostaRica = 2131296715;

            // aapt resource value: 0x7f0901cd
            public const int Email_Croatia = 2131296717;

            // aapt resource value: 0x7f0901cf
            public const int Email_Cyprus = 2131296719;

            // aapt resource value: 0x7f0901d1
            public const int Email_Ecuador = 2131296721;

            // aapt resource value: 0x7f0901d3
            public const int Email_Egypt = 2131296723;

            // aapt resource value: 0x7f0901d5
            public const int Email_ElSalvador = 2131296725;

            // aapt resource value: 0x7f0901d7
            public const int Email_Estonia = 2131296727;

            // aapt resource value: 0x7f0901d9
            public const int Email_Ethiopia = 2131296729;

            // aapt resource value: 0x7f0901db
            public const int Email_Finland = 2131296731;

            // aapt resource value: 0x7f0901dd
            public const int Email_Greece = 2131296733;

            // aapt resource value: 0x7f0901df
            public const int Email_Guatemala = 2131296735;

            // aapt resource value: 0x7f0901e1
            public const int Email_HongKong = 2131296737;

            // aapt resource value: 0x7f0901e3
            public const int Email_India = 2131296739;

            // aapt resource value: 0x7f0901e5
            public const int Email_Indonesia = 2131296741;

            // aapt resource value: 0x7f0901e7
            public const int Email_Iran = 2131296743;

            // aapt resource value: 0x7f0901e9
            public const int Email_Iraq = 2131296745;

            // aapt resource value: 0x7f0901eb
            public const int Email_IvoryCoast = 2131296747;

            // aapt resource value: 0x7f0901ed
            public const int Email_Japan = 2131296749;

            // aapt resource value: 0x7f0901ef
            public const int Email_Kazakhstan = 2131296751;

            // aapt resource value: 0x7f0901f1
            public const int Email_Kenya = 2131296753;

            // aapt resource value: 0x7f0901f3
            public const int Email_Kosovo = 2131296755;

            // aapt resource value: 0x7f0901f5
            public const int Email_Kyrgyzstan = 2131296757;

            // aapt resource value: 0x7f0901f7
            public const int Email_Latvia = 2131296759;

            // aapt resource value: 0x7f0901f9
            public const int Email_Lebanon = 2131296761;

            // aapt resource value: 0x7f0901fb
            public const int Email_Libya = 2131296763;

            // aapt resource value: 0x7f0901fd
            public const int Email_Lithuania = 2131296765;

            // aapt resource value: 0x7f0901ff
            public const int Email_Macedonia = 2131296767;

            // aapt resource value: 0x7f090201
            public const int Email_Malaysia = 2131296769;

            // aapt resource value: 0x7f090203
            public const int Email_Malta = 2131296771;

            // aapt resource value: 0x7f090205
            public const int Email_Mexico = 2131296773;

            // aapt resource value: 0x7f090207
            public const int Email_Moldova = 2131296775;

            // aapt resource value: 0x7f090209
            public const int Email_Myanmar = 2131296777;

            // aapt resource value: 0x7f09020b
            public const int Email_Nigeria = 2131296779;

            // aapt resource value: 0x7f090066
            public const int Email_NoAccount = 2131296358;

            // aapt resource value: 0x7f090067
            public const int Email_NoClient = 2131296359;

            // aapt resource value: 0x7f09020d
            public const int Email_Oman = 2131296781;

            // aapt resource value: 0x7f09020f
            public const int Email_Pakistan = 2131296783;

            // aapt resource value: 0x7f090211
            public const int Email_PalestinianTerGaza = 2131296785;

            // aapt resource value: 0x7f090213
            public const int Email_PalestinianTerWestBank = 2131296787;

            // aapt resource value: 0x7f090215
            public const int Email_Peru = 2131296789;

            // aapt resource value: 0x7f090217
            public const int Email_Philippines = 2131296791;

            // aapt resource value: 0x7f090068
            public const int Email_PleaseSetUpGmail = 2131296360;

            // aapt resource value: 0x7f090219
            public const int Email_Portugal = 2131296793;

            // aapt resource value: 0x7f09021b
            public const int Email_Romania = 2131296795;

            // aapt resource value: 0x7f09021d
            public const int Email_Russia = 2131296797;

            // aapt resource value: 0x7f09021f
            public const int Email_Senegal = 2131296799;

            // aapt resource value: 0x7f090221
            public const int Email_Serbia = 2131296801;

            // aapt resource value: 0x7f090069
            public const int Email_SetUp = 2131296361;

            // aapt resource value: 0x7f090223
            public const int Email_Singapore = 2131296803;

            // aapt resource value: 0x7f090225
            public const int Email_Slovakia = 2131296805;

            // aapt resource value: 0x7f090227
            public const int Email_SouthAfrica = 2131296807;

            // aapt resource value: 0x7f090229
            public const int Email_SouthKorea = 2131296809;

            // aapt resource value: 0x7f09022b
            public const int Email_SriLanka = 2131296811;

            // aapt resource value: 0x7f09022d
            public const int Email_Sudan = 2131296813;

            // aapt resource value: 0x7f09022f
            public const int Email_Syria = 2131296815;

            // aapt resource value: 0x7f090231
            public const int Email_Taiwan = 2131296817;

            // aapt resource value: 0x7f090233
            public const int Email_Tanzania = 2131296819;

            // aapt resource value: 0x7f090235
            public const int Email_Thailand = 2131296821;

            // aapt resource value: 0x7f090237
            public const int Email_Togo = 2131296823;

            // aapt resource value: 0x7f090239
            public const int Email_Tunisia = 2131296825;

            // aapt resource value: 0x7f09023b
            public const int Email_Turkmenistan = 2131296827;

            // aapt resource value: 0x7f09023d
            public const int Email_UAE = 2131296829;

            // aapt resource value: 0x7f09023f
            public const int Email_Ukraine = 2131296831;

            // aapt resource value: 0x7f090241
            public const int Email_Uruguay = 2131296833;

            // aapt resource value: 0x7f090243
            public const int Email_Vietnam = 2131296835;

            // aapt resource value: 0x7f090245
            public const int Email_YemenRepublicof = 2131296837;

            // aapt resource value: 0x7f09006a
            public const int Email_Zzzzz = 2131296362;

            // aapt resource value: 0x7f09006b
            public const int EnterPassword = 2131296363;

            // aapt resource value: 0x7f090317
            public const int EnterPasswordAgain = 2131297047;

            // aapt resource value: 0x7f09006c
            public const int Error = 2131296364;

            // aapt resource value: 0x7f09006d
            public const int Error_Any = 2131296365;

            // aapt resource value: 0x7f09006e
            public const int ErrorMessageBackupLocalIO = 2131296366;

            // aapt resource value: 0x7f09006f
            public const int et_headset_message = 2131296367;

            // aapt resource value: 0x7f090070
            public const int et_headset_title = 2131296368;

            // aapt resource value: 0x7f0902fd
            public const int ExtendedSettings_ReduceFeedback = 2131297021;

            // aapt resource value: 0x7f09028f
            public const int FastS_BriefDescription = 2131296911;

            // aapt resource value: 0x7f09029a
            public const int FastS_Datasheet = 2131296922;

            // aapt resource value: 0x7f090299
            public const int FastS_FittingRange_Heading = 2131296921;

            // aapt resource value: 0x7f090291
            public const int FastS_KeyFeature1 = 2131296913;

            // aapt resource value: 0x7f090292
            public const int FastS_KeyFeature2 = 2131296914;

            // aapt resource value: 0x7f090293
            public const int FastS_KeyFeature3 = 2131296915;

            // aapt resource value: 0x7f090294
            public const int FastS_KeyFeature4 = 2131296916;

            // aapt resource value: 0x7f090295
            public const int FastS_KeyFeature5 = 2131296917;

            // aapt resource value: 0x7f090296
            public const int FastS_KeyFeature6 = 2131296918;

            // aapt resource value: 0x7f090297
            public const int FastS_KeyFeature7 = 2131296919;

            // aapt resource value: 0x7f090298
            public const int FastS_KeyFeature8 = 2131296920;

            // aapt resource value: 0x7f090290
            public const int FastS_KeyFeature_Heading = 2131296912;

            // aapt resource value: 0x7f090071
            public const int FF_Coupling_Default = 2131296369;

            // aapt resource value: 0x7f090072
            public const int FF_Coupling_Occluded = 2131296370;

            // aapt resource value: 0x7f090073
            public const int FF_Coupling_Open = 2131296371;

            // aapt resource value: 0x7f090074
            public const int FF_Coupling_SemiOpen = 2131296372;

            // aapt resource value: 0x7f090075
            public const int FF_PhysicianNeeded = 2131296373;

            // aapt resource value: 0x7f090076
            public const int FF_Venting = 2131296374;

            // aapt resource value: 0x7f090077
            public const int file_already_exists = 2131296375;

            // aapt resource value: 0x7f090078
            public const int File_Not_Found_Country_Text = 2131296376;

            // aapt resource value: 0x7f090079
            public const int File_Not_Found_Language_Text = 2131296377;

            // aapt resource value: 0x7f09007a
            public const int FileNameHint = 2131296378;

            // aapt resource value: 0x7f09007b
            public const int FitCouplingBodyTextConventionalDome = 2131296379;

            // aapt resource value: 0x7f09007c
            public const int FitCouplingBodyTextNoMolds = 2131296380;

            // aapt resource value: 0x7f09007d
            public const int FitCouplingBodyTextOccludingMold = 2131296381;

            // aapt resource value: 0x7f09007e
            public const int FitCouplingBodyTextPermanentDome = 2131296382;

            // aapt resource value: 0x7f09007f
            public const int FitCouplingBodyTextSlimTube = 2131296383;

            // aapt resource value: 0x7f090080
            public const int fitting_guide_continue = 2131296384;

            // aapt resource value: 0x7f090081
            public const int fitting_guide_goback = 2131296385;

            // aapt resource value: 0x7f090082
            public const int FittingConfirmButtonTitle = 2131296386;

            // aapt resource value: 0x7f0902fe
            public const int FittingOptions_AssembleHearingSystem = 2131297022;

            // aapt resource value: 0x7f0902ff
            public const int FittingOptions_ConnectHearingSystem = 2131297023;

            // aapt resource value: 0x7f090300
            public const int FittingOptions_SelectComfortProfile = 2131297024;

            // aapt resource value: 0x7f090301
            public const int FittingOptions_TestSpeechComfort = 2131297025;

            // aapt resource value: 0x7f090083
            public const int FittingSummaryMold = 2131296387;

            // aapt resource value: 0x7f090084
            public const int FittingTitle = 2131296388;

            // aapt resource value: 0x7f090085
            public const int Fslbl_Coupling_Rec = 2131296389;

            // aapt resource value: 0x7f09029b
            public const int FunP_BriefDescription = 2131296923;

            // aapt resource value: 0x7f0902a6
            public const int FunP_Datasheet = 2131296934;

            // aapt resource value: 0x7f0902a5
            public const int FunP_FittingRange_Heading = 2131296933;

            // aapt resource value: 0x7f09029d
            public const int FunP_KeyFeature1 = 2131296925;

            // aapt resource value: 0x7f09029e
            public const int FunP_KeyFeature2 = 2131296926;

            // aapt resource value: 0x7f09029f
            public const int FunP_KeyFeature3 = 2131296927;

            // aapt resource value: 0x7f0902a0
            public const int FunP_KeyFeature4 = 2131296928;

            // aapt resource value: 0x7f0902a1
            public const int FunP_KeyFeature5 = 2131296929;

            // aapt resource value: 0x7f0902a2
            public const int FunP_KeyFeature6 = 2131296930;

            // aapt resource value: 0x7f0902a3
            public const int FunP_KeyFeature7 = 2131296931;

            // aapt resource value: 0x7f0902a4
            public const int FunP_KeyFeature8 = 2131296932;

            // aapt resource value: 0x7f09029c
            public const int FunP_KeyFeature_Heading = 2131296924;

            // aapt resource value: 0x7f090086
            public const int generalBack = 2131296390;

            // aapt resource value: 0x7f090087
            public const int GeneralLanguageHeadline = 2131296391;

            // aapt resource value: 0x7f090088
            public const int GeneralOkBtn = 2131296392;

            // aapt resource value: 0x7f090089
            public const int GeneralRetry = 2131296393;

            // aapt resource value: 0x7f09008a
            public const int generalSave = 2131296394;

            // aapt resource value: 0x7f09008b
            public const int GetAccountsPermissionAndroidMessage = 2131296395;

            // aapt resource value: 0x7f09008c
            public const int GetAccountsPermissionAndroidPrimaryButtonTitle = 2131296396;

            // aapt resource value: 0x7f09008d
            public const int gl_edit = 2131296397;

            // aapt resource value: 0x7f09008e
            public const int global_actionbar_next_button = 2131296398;

            // aapt resource value: 0x7f09008f
            public const int global_actionbar_previous_button = 2131296399;

            // aapt resource value: 0x7f090090
            public const int Global_Back = 2131296400;

            // aapt resource value: 0x7f090091
            public const int global_cancel = 2131296401;

            // aapt resource value: 0x7f090092
            public const int global_end = 2131296402;

            // aapt resource value: 0x7f090093
            public const int Global_Error = 2131296403;

            // aapt resource value: 0x7f090094
            public const int Global_LeftEar = 2131296404;

            // aapt resource value: 0x7f090095
            public const int Global_No_Email_Account_Configuration = 2131296405;

            // aapt resource value: 0x7f090096
            public const int Global_NoMailAppInstalled = 2131296406;

            // aapt resource value: 0x7f090097
            public const int Global_OpenSettings = 2131296407;

            // aapt resource value: 0x7f090098
            public const int Global_RightEar = 2131296408;

            // aapt resource value: 0x7f090099
            public const int Global_Send = 2131296409;

            // aapt resource value: 0x7f09009a
            public const int Global_Settings = 2131296410;

            // aapt resource value: 0x7f09009b
            public const int global_statemachine_brivivia_branding = 2131296411;

            // aapt resource value: 0x7f09009c
            public const int global_statemachine_custom_molds = 2131296412;

            // aapt resource value: 0x7f09009d
            public const int heading_medicalBackgroundInfo = 2131296413;

            // aapt resource value: 0x7f09009e
            public const int headphonedetected_Back_Caption = 2131296414;

            // aapt resource value: 0x7f09009f
            public const int HearingGlasses = 2131296415;

            // aapt resource value: 0x7f0900a0
            public const int HiConnectionTitle = 2131296416;

            // aapt resource value: 0x7f0900a1
            public const int HiConnectivity_Instructions_Line1 = 2131296417;

            // aapt resource value: 0x7f0900a2
            public const int HiConnectivity_Instructions_Line2 = 2131296418;

            // aapt resource value: 0x7f0900a3
            public const int HiNotSuccessful_Instruction_Line1 = 2131296419;

            // aapt resource value: 0x7f0900a4
            public const int HiNotSuccessful_Instruction_Line2 = 2131296420;

            // aapt resource value: 0x7f0900a5
            public const int HiNotSuccessful_Instruction_Line3 = 2131296421;

            // aapt resource value: 0x7f090302
            public const int HIOptions_SelectHearingSystem = 2131297026;

            // aapt resource value: 0x7f090314
            public const int HiPairingConfirmation_Msg = 2131297044;

            // aapt resource value: 0x7f090303
            public const int HiPairingNotSuccessful_Footer = 2131297027;

            // aapt resource value: 0x7f090304
            public const int HiPairingStart_Connect = 2131297028;

            // aapt resource value: 0x7f0900a6
            public const int HiSelection = 2131296422;

            // aapt resource value: 0x7f0902eb
            public const int HISelection_Headline = 2131297003;

            // aapt resource value: 0x7f0902ec
            public const int HISelection_ShowAll = 2131297004;

            // aapt resource value: 0x7f0900a7
            public const int HISelectionOverviewPreSelected = 2131296423;

            // aapt resource value: 0x7f0900a8
            public const int HiTailoring_Body = 2131296424;

            // aapt resource value: 0x7f0900a9
            public const int HiTailoring_Header = 2131296425;

            // aapt resource value: 0x7f0900aa
            public const int idAggressive = 2131296426;

            // aapt resource value: 0x7f0900ab
            public const int idEdit = 2131296427;

            // aapt resource value: 0x7f0900ac
            public const int idHeadsetConnected = 2131296428;

            // aapt resource value: 0x7f0900ad
            public const int idInformation = 2131296429;

            // aapt resource value: 0x7f0900ae
            public const int idOk = 2131296430;

            // aapt resource value: 0x7f0900af
            public const int idTryAgain = 2131296431;

            // aapt resource value: 0x7f0900b0
            public const int idWarming = 2131296432;

            // aapt resource value: 0x7f0900b1
            public const int ImpInfo = 2131296433;

            // aapt resource value: 0x7f09025e
            public const int ImportantInfo_Msg1 = 2131296862;

            // aapt resource value: 0x7f09025f
            public const int ImportantInfo_Msg2 = 2131296863;

            // aapt resource value: 0x7f090260
            public const int ImportantInfo_Msg3 = 2131296864;

            // aapt resource value: 0x7f0900b2
            public const int incorrect_password = 2131296434;

            // aapt resource value: 0x7f0900b3
            public const int incorrect_pin = 2131296435;

            // aapt resource value: 0x7f0900b4
            public const int Info_ImageImport_no_premmision_requested_content = 2131296436;

            // aapt resource value: 0x7f0900b5
            public const int Info_ImageImport_no_premmision_requested_title = 2131296437;

            // aapt resource value: 0x7f09024f
            public const int info_imprint = 2131296847;

            // aapt resource value: 0x7f090251
            public const int info_privacy = 2131296849;

            // aapt resource value: 0x7f090250
            public const int info_terms = 2131296848;

            // aapt resource value: 0x7f09024d
            public const int info_title = 2131296845;

            // aapt resource value: 0x7f09024e
            public const int info_user_guide = 2131296846;

            // aapt resource value: 0x7f0900b6
            public const int InformationalMessage = 2131296438;

            // aapt resource value: 0x7f090253
            public const int InitialStartup_Heading = 2131296851;

            // aapt resource value: 0x7f090254
            public const int InitialStartup_Msg1 = 2131296852;

            // aapt resource value: 0x7f090255
            public const int InitialStartup_Msg2 = 2131296853;

            // aapt resource value: 0x7f090256
            public const int InitialStartup_Msg3 = 2131296854;

            // aapt resource value: 0x7f090257
            public const int InitialStartup_TC = 2131296855;

            // aapt resource value: 0x7f0902a7
            public const int ITC_BriefDescription = 2131296935;

            // aapt resource value: 0x7f0902b2
            public const int ITC_Datasheet = 2131296946;

            // aapt resource value: 0x7f0902b1
            public const int ITC_FittingRange_Heading = 2131296945;

            // aapt resource value: 0x7f0902a9
            public const int ITC_KeyFeature1 = 2131296937;

            // aapt resource value: 0x7f0902aa
            public const int ITC_KeyFeature2 = 2131296938;

            // aapt resource value: 0x7f0902ab
            public const int ITC_KeyFeature3 = 2131296939;

            // aapt resource value: 0x7f0902ac
            public const int ITC_KeyFeature4 = 2131296940;

            // aapt resource value: 0x7f0902ad
            public const int ITC_KeyFeature5 = 2131296941;

            // aapt resource value: 0x7f0902ae
            public const int ITC_KeyFeature6 = 2131296942;

            // aapt resource value: 0x7f0902af
            public const int ITC_KeyFeature7 = 2131296943;

            // aapt resource value: 0x7f0902b0
            public const int ITC_KeyFeature8 = 2131296944;

            // aapt resource value: 0x7f0902a8
            public const int ITC_KeyFeature_Heading = 2131296936;

            // aapt resource value: 0x7f0900b7
            public const int label_AlertMessage_No = 2131296439;

            // aapt resource value: 0x7f0900b8
            public const int label_AlertMessage_Yes = 2131296440;

            // aapt resource value: 0x7f0900b9
            public const int label_Audiogram = 2131296441;

            // aapt resource value: 0x7f0900ba
            public const int label_Back = 2131296442;

            // aapt resource value: 0x7f0900bb
            public const int label_Cancel_Small = 2131296443;

            // aapt resource value: 0x7f0900bc
            public const int Label_Device = 2131296444;

            // aapt resource value: 0x7f0902e3
            public const int label_fitting_feedback_message = 2131296995;

            // aapt resource value: 0x7f0900bd
            public const int label_fitting_feedback_sound_title = 2131296445;

            // aapt resource value: 0x7f0900be
            public const int Label_Headphones = 2131296446;

            // aapt resource value: 0x7f0900bf
            public const int label_left = 2131296447;

            // aapt resource value: 0x7f0900c0
            public const int label_right = 2131296448;

            // aapt resource value: 0x7f0900c1
            public const int label_Save = 2131296449;

            // aapt resource value: 0x7f0902d7
            public const int Language_English_United_States = 2131296983;

            // aapt resource value: 0x7f0902d9
            public const int Language_es = 2131296985;

            // aapt resource value: 0x7f0902e0
            public const int Language_Finnish = 2131296992;

            // aapt resource value: 0x7f0902d8
            public const int Language_fr = 2131296984;

            // aapt resource value: 0x7f0902da
            public const int Language_hi = 2131296986;

            // aapt resource value: 0x7f0902dd
            public const int Language_ja = 2131296989;

            // aapt resource value: 0x7f0902df
            public const int Language_Korean = 2131296991;

            // aapt resource value: 0x7f0902de
            public const int Language_ru = 2131296990;

            // aapt resource value: 0x7f0902e1
            public const int Language_th = 2131296993;

            // aapt resource value: 0x7f0902db
            public const int Language_zh = 2131296987;

            // aapt resource value: 0x7f0902dc
            public const int Language_zh_tw = 2131296988;

            // aapt resource value: 0x7f0900c2
            public const int last_backup = 2131296450;

            // aapt resource value: 0x7f0900c3
            public const int lbl_fit_coupling = 2131296451;

            // aapt resource value: 0x7f0900c4
            public const int lbl_fit_coupling_custom = 2131296452;

            // aapt resource value: 0x7f0900c5
            public const int lbl_fit_coupling_open = 2131296453;

            // aapt resource value: 0x7f0900c6
            public const int lbl_fit_coupling_open_thintube = 2131296454;

            // aapt resource value: 0x7f0900c7
            public const int lbl_fit_coupling_small = 2131296455;

            // aapt resource value: 0x7f0900c8
            public const int lbl_mold_custom = 2131296456;

            // aapt resource value: 0x7f0900c9
            public const int lbl_mold_open = 2131296457;

            // aapt resource value: 0x7f0900ca
            public const int lbl_mold_open_thintube = 2131296458;

            // aapt resource value: 0x7f0900cb
            public const int lbl_mold_small = 2131296459;

            // aapt resource value: 0x7f0900cc
            public const int lbl_no_external_storage_msg = 2131296460;

            // aapt resource value: 0x7f0900cd
            public const int lbl_no_external_storage_title = 2131296461;

            // aapt resource value: 0x7f0900ce
            public const int Left_Empty = 2131296462;

            // aapt resource value: 0x7f0900cf
            public const int leftEar = 2131296463;

            // aapt resource value: 0x7f0900d0
            public const int LeftHeadphoneSwitchMessage = 2131296464;

            // aapt resource value: 0x7f0900d1
            public const int Legitimation_Mail_Content_1 = 2131296465;

            // aapt resource value: 0x7f0900d2
            public const int Legitimation_Mail_Content_2 = 2131296466;

            // aapt resource value: 0x7f0900d3
            public const int Legitimation_Mail_Content_3 = 2131296467;

            // aapt resource value: 0x7f0900d4
            public const int Legitimation_Mail_Content_4 = 2131296468;

            // aapt resource value: 0x7f0900d5
            public const int Legitimation_Mail_Content_5 = 2131296469;

            // aapt resource value: 0x7f090258
            public const int Legitimation_Msg1 = 2131296856;

            // aapt resource value: 0x7f090259
            public const int Legitimation_Msg2 = 2131296857;

            // aapt resource value: 0x7f0900d6
            public const int Legitimation_Online_Verification_Error = 2131296470;

            // aapt resource value: 0x7f0900d7
            public const int Legitimation_Online_Verification_Feedback_Negative = 2131296471;

            // aapt resource value: 0x7f0900d8
            public const int Legitimation_Preview = 2131296472;

            // aapt resource value: 0x7f090305
            public const int Legitimation_SingleSignOn = 2131297029;

            // aapt resource value: 0x7f0900d9
            public const int Legitimation_Title = 2131296473;

            // aapt resource value: 0x7f09025a
            public const int Legitimation_TryAgain = 2131296858;

            // aapt resource value: 0x7f0900da
            public const int Legitimation_Verification_Feedback_Negative = 2131296474;

            // aapt resource value: 0x7f09025b
            public const int MailClient_Subject = 2131296859;

            // aapt resource value: 0x7f09025c
            public const int MailClient_Subject_Text = 2131296860;

            // aapt resource value: 0x7f09025d
            public const int MailClient_To = 2131296861;

            // aapt resource value: 0x7f0902ed
            public const int ManualConfiguration_Instruction1 = 2131297005;

            // aapt resource value: 0x7f0902ee
            public const int ManualConfiguration_Instruction2 = 2131297006;

            // aapt resource value: 0x7f0902ef
            public const int ManualConfiguration_Instruction3 = 2131297007;

            // aapt resource value: 0x7f0902f0
            public const int ManualConfiguration_Instruction4 = 2131297008;

            // aapt resource value: 0x7f09026a
            public const int MedicalInfo_Heading = 2131296874;

            // aapt resource value: 0x7f09026b
            public const int MedicalInfo_Msg1 = 2131296875;

            // aapt resource value: 0x7f09026c
            public const int MedicalInfo_Msg2 = 2131296876;

            // aapt resource value: 0x7f09026d
            public const int MedicalInfo_Msg3 = 2131296877;

            // aapt resource value: 0x7f09026e
            public const int MedicalInfo_Msg4 = 2131296878;

            // aapt resource value: 0x7f09026f
            public const int MedicalInfo_Msg5 = 2131296879;

            // aapt resource value: 0x7f090270
            public const int MedicalInfo_Msg6 = 2131296880;

            // aapt resource value: 0x7f090271
            public const int MedicalInfo_Msg7 = 2131296881;

            // aapt resource value: 0x7f090272
            public const int MedicalInfo_Msg8 = 2131296882;

            // aapt resource value: 0x7f090273
            public const int MedicalInfo_Msg9 = 2131296883;

            // aapt resource value: 0x7f0900db
            public const int medicalinfo_title = 2131296475;

            // aapt resource value: 0x7f0900dc
            public const int MedicalInfoHeadline = 2131296476;

            // aapt resource value: 0x7f0900dd
            public const int message_alert_Audiogram_FAIL = 2131296477;

            // aapt resource value: 0x7f0900de
            public const int message_alert_AudiogramEarSideMismatch_GoLeft = 2131296478;

            // aapt resource value: 0x7f0900df
            public const int message_alert_AudiogramEarSideMismatch_GoRight = 2131296479;

            // aapt resource value: 0x7f0900e0
            public const int message_alert_CancelAudiogram = 2131296480;

            // aapt resource value: 0x7f0900e1
            public const int message_ok = 2131296481;

            // aapt resource value: 0x7f0900e2
            public const int mf_IDS_CUSTOMER_INFO_NO_MATCH = 2131296482;

            // aapt resource value: 0x7f0900e3
            public const int mf_IDS_CUSTOMER_INFO_NO_RECORDS = 2131296483;

            // aapt resource value: 0x7f0900e4
            public const int mf_IDS_FAQ = 2131296484;

            // aapt resource value: 0x7f0900e5
            public const int mf_IDS_FAQ_ANSWER_CHECK_RESPONSE_WIRE_INTERACTION = 2131296485;

            // aapt resource value: 0x7f0900e6
            public const int mf_IDS_FAQ_ANSWER_CRACKLING_DEMOS = 2131296486;

            // aapt resource value: 0x7f0900e7
            public const int mf_IDS_FAQ_ANSWER_CREATE_TABLET_AUDIOMETER = 2131296487;

            // aapt resource value: 0x7f0900e8
            public const int mf_IDS_FAQ_ANSWER_DATA_LOSS_COLLECTING = 2131296488;

            // aapt resource value: 0x7f0900e9
            public const int mf_IDS_FAQ_ANSWER_DATA_NOT_SHOW_THE_FULL_25_25_KHZ = 2131296489;

            // aapt resource value: 0x7f0900ea
            public const int mf_IDS_FAQ_ANSWER_DEVICE_ASSIGNMENT = 2131296490;

            // aapt resource value: 0x7f0900eb
            public const int mf_IDS_FAQ_ANSWER_HEADPHONE_NOT_FIND_IN_THE_LIST = 2131296491;

            // aapt resource value: 0x7f0900ec
            public const int mf_IDS_FAQ_ANSWER_HEADPHONE_NOT_RESPONDING = 2131296492;

            // aapt resource value: 0x7f0900ed
            public const int mf_IDS_FAQ_ANSWER_INEXPLICABLE_ATTENUATION_AT_LOW_FREQUENCIES = 2131296493;

            // aapt resource value: 0x7f0900ee
            public const int mf_IDS_FAQ_ANSWER_MEASURE_OPTIONS = 2131296494;

            // aapt resource value: 0x7f0900ef
            public const int mf_IDS_FAQ_ANSWER_MULTIPLE_ACCEPTED_RESPONSE_DEVICES = 2131296495;

            // aapt resource value: 0x7f0900f0
            public const int mf_IDS_FAQ_ANSWER_NOT_RECEIVE_ANY_DPOAE_MEASURES = 2131296496;

            // aapt resource value: 0x7f0900f1
            public const int mf_IDS_FAQ_ANSWER_NOT_SHOWN_SOME_FREQUENCIES = 2131296497;

            // aapt resource value: 0x7f0900f2
            public const int mf_IDS_FAQ_ANSWER_UNSUCCESSFULLY_ESCAPE_THE_DISTIMULATOR = 2131296498;

            // aapt resource value: 0x7f0900f3
            public const int mf_IDS_FAQ_ANSWER_WHICH_DEVICES_ARE_COMPATIBLE = 2131296499;

            // aapt resource value: 0x7f0900f4
            public const int mf_IDS_FAQ_CHECK_RESPONSE_WIRE_INTERACTION = 2131296500;

            // aapt resource value: 0x7f0900f5
            public const int mf_IDS_FAQ_CRACKLING_DEMOS = 2131296501;

            // aapt resource value: 0x7f0900f6
            public const int mf_IDS_FAQ_CREATE_TABLET_AUDIOMETER = 2131296502;

            // aapt resource value: 0x7f0900f7
            public const int mf_IDS_FAQ_DATA_LOSS_COLLECTING = 2131296503;

            // aapt resource value: 0x7f0900f8
            public const int mf_IDS_FAQ_DATA_NOT_SHOW_THE_FULL_25_25_KHZ = 2131296504;

            // aapt resource value: 0x7f0900f9
            public const int mf_IDS_FAQ_DEVICE_ASSIGNMENT = 2131296505;

            // aapt resource value: 0x7f0900fa
            public const int mf_IDS_FAQ_HEADPHONE_NOT_FIND_IN_THE_LIST = 2131296506;

            // aapt resource value: 0x7f0900fb
            public const int mf_IDS_FAQ_HEADPHONE_NOT_RESPONDING = 2131296507;

            // aapt resource value: 0x7f0900fc
            public const int mf_IDS_FAQ_INEXPLICABLE_ATTENUATION_AT_LOW_FREQUENCIES = 2131296508;

            // aapt resource value: 0x7f0900fd
            public const int mf_IDS_FAQ_MEASURE_OPTIONS = 2131296509;

            // aapt resource value: 0x7f0900fe
            public const int mf_IDS_FAQ_MULTIPLE_ACCEPTED_RESPONSE_DEVICES = 2131296510;

            // aapt resource value: 0x7f0900ff
            public const int mf_IDS_FAQ_NOT_RECEIVE_ANY_DPOAE_MEASURES = 2131296511;

            // aapt resource value: 0x7f090100
            public const int mf_IDS_FAQ_NOT_SHOWN_SOME_FREQUENCIES = 2131296512;

            // aapt resource value: 0x7f090101
            public const int mf_IDS_FAQ_UNSUCCESSFULLY_ESCAPE_THE_DISTIMULATOR = 2131296513;

            // aapt resource value: 0x7f090102
            public const int mf_IDS_FAQ_WHICH_DEVICES_ARE_COMPATIBLE = 2131296514;

            // aapt resource value: 0x7f090286
            public const int MoldsOption_CustomMoldsUsedMsg = 2131296902;

            // aapt resource value: 0x7f090287
            public const int MoldsOption_IsCustomMoldsUsed = 2131296903;

            // aapt resource value: 0x7f090288
            public const int MoldsOption_MoldsAdvantageMsg = 2131296904;

            // aapt resource value: 0x7f090103
            public const int Nav_Connect_one = 2131296515;

            // aapt resource value: 0x7f090104
            public const int NetworkTimeoutMessage = 2131296516;

            // aapt resource value: 0x7f090105
            public const int No = 2131296517;

            // aapt resource value: 0x7f090106
            public const int no_internet_title = 2131296518;

            // aapt resource value: 0x7f090107
            public const int NoInternetError = 2131296519;

            // aapt resource value: 0x7f090108
            public const int NoRecommendationsAlertTitle = 2131296520;

            // aapt resource value: 0x7f090109
            public const int OccludingBodyText = 2131296521;

            // aapt resource value: 0x7f09010a
            public const int ok = 2131296522;

            // aapt resource value: 0x7f09010b
            public const int ok_message = 2131296523;

            // aapt resource value: 0x7f09010c
            public const int okButton = 2131296524;

            // aapt resource value: 0x7f09010d
            public const int Other = 2131296525;

            // aapt resource value: 0x7f0902b3
            public const int P_BriefDescription = 2131296947;

            // aapt resource value: 0x7f0902be
            public const int P_Datasheet = 2131296958;

            // aapt resource value: 0x7f0902bd
            public const int P_FittingRange_Heading = 2131296957;

            // aapt resource value: 0x7f0902b5
            public const int P_KeyFeature1 = 2131296949;

            // aapt resource value: 0x7f0902b6
            public const int P_KeyFeature2 = 2131296950;

            // aapt resource value: 0x7f0902b7
            public const int P_KeyFeature3 = 2131296951;

            // aapt resource value: 0x7f0902b8
            public const int P_KeyFeature4 = 2131296952;

            // aapt resource value: 0x7f0902b9
            public const int P_KeyFeature5 = 2131296953;

            // aapt resource value: 0x7f0902ba
            public const int P_KeyFeature6 = 2131296954;

            // aapt resource value: 0x7f0902bb
            public const int P_KeyFeature7 = 2131296955;

            // aapt resource value: 0x7f0902bc
            public const int P_KeyFeature8 = 2131296956;

            // aapt resource value: 0x7f0902b4
            public const int P_KeyFeature_Heading = 2131296948;

            // aapt resource value: 0x7f09010e
            public const int PASSWORD_PASSCODE_REQUIRED = 2131296526;

            // aapt resource value: 0x7f09010f
            public const int PASSWORD_PASSCODE_REQUIRED_TITLE = 2131296527;

            // aapt resource value: 0x7f090110
            public const int passwordEnter = 2131296528;

            // aapt resource value: 0x7f090111
            public const int PasswordMisMatch = 2131296529;

            // aapt resource value: 0x7f090112
            public const int past_seven_days = 2131296530;

            // aapt resource value: 0x7f090113
            public const int Permission_Error_Title = 2131296531;

            // aapt resource value: 0x7f090114
            public const int Permission_No_Accounts = 2131296532;

            // aapt resource value: 0x7f090115
            public const int Permission_No_Phone_State = 2131296533;

            // aapt resource value: 0x7f090116
            public const int pin_locked_temporarily = 2131296534;

            // aapt resource value: 0x7f090306
            public const int PinLogin_AcceptTerms = 2131297030;

            // aapt resource value: 0x7f090307
            public const int PinLogin_Enter_Pin = 2131297031;

            // aapt resource value: 0x7f090289
            public const int PinLogin_Submit = 2131296905;

            // aapt resource value: 0x7f090315
            public const int PinSetUp_Confirm_Pin = 2131297045;

            // aapt resource value: 0x7f090308
            public const int PinSetUp_Enter_Pin = 2131297032;

            // aapt resource value: 0x7f09028a
            public const int PinSetUp_Set_Pin = 2131296906;

            // aapt resource value: 0x7f090117
            public const int PowerfitTxt = 2131296535;

            // aapt resource value: 0x7f090118
            public const int productname_Pte = 2131296536;

            // aapt resource value: 0x7f090119
            public const int pure_tone = 2131296537;

            // aapt resource value: 0x7f090309
            public const int Puretone_AmbientNoise = 2131297033;

            // aapt resource value: 0x7f09011a
            public const int PureToneInstructionPleaseTap = 2131296538;

            // aapt resource value: 0x7f09011b
            public const int put_in_ear_instruction = 2131296539;

            // aapt resource value: 0x7f09011c
            public const int put_on_instruction = 2131296540;

            // aapt resource value: 0x7f09011d
            public const int put_on_tip_instruction = 2131296541;

            // aapt resource value: 0x7f09011e
            public const int rate_the_app = 2131296542;

            // aapt resource value: 0x7f09011f
            public const int RateApp_Prompt_Button1 = 2131296543;

            // aapt resource value: 0x7f090120
            public const int RateApp_Prompt_Button2 = 2131296544;

            // aapt resource value: 0x7f090121
            public const int RateApp_Prompt_Button3 = 2131296545;

            // aapt resource value: 0x7f090122
            public const int RateApp_Prompt_Header = 2131296546;

            // aapt resource value: 0x7f090123
            public const int RateApp_Prompt_Text = 2131296547;

            // aapt resource value: 0x7f090124
            public const int Recommendation_Error_Argument_Null_Empty = 2131296548;

            // aapt resource value: 0x7f090125
            public const int Recommendation_Error_Audiogram_Customer_Mismatch = 2131296549;

            // aapt resource value: 0x7f090126
            public const int Recommendation_Error_Audiogram_Missing_Frequencies = 2131296550;

            // aapt resource value: 0x7f090127
            public const int Recommendation_Error_Audiogram_Null = 2131296551;

            // aapt resource value: 0x7f090128
            public const int Recommendation_Error_Database_Exception_Occured = 2131296552;

            // aapt resource value: 0x7f090129
            public const int Recommendation_Error_Exception_Occured = 2131296553;

            // aapt resource value: 0x7f09012a
            public const int Recommendation_Error_Invalid_Operation = 2131296554;

            // aapt resource value: 0x7f09012b
            public const int Recommendation_Error_No_Hi_Found = 2131296555;

            // aapt resource value: 0x7f09012c
            public const int Recommendation_Error_No_Prior_Recommendation = 2131296556;

            // aapt resource value: 0x7f09012d
            public const int Recommendation_Error_No_Suitable_Hi_Found = 2131296557;

            // aapt resource value: 0x7f09012e
            public const int Recommendation_Success = 2131296558;

            // aapt resource value: 0x7f09012f
            public const int refer_to_instructions = 2131296559;

            // aapt resource value: 0x7f090130
            public const int resetController_again_for_left = 2131296560;

            // aapt resource value: 0x7f090131
            public const int resetController_again_for_right = 2131296561;

            // aapt resource value: 0x7f090132
            public const int restore = 2131296562;

            // aapt resource value: 0x7f090133
            public const int Restore_Failure = 2131296563;

            // aapt resource value: 0x7f090134
            public const int restore_file_msg = 2131296564;

            // aapt resource value: 0x7f090135
            public const int Restore_In_Progress = 2131296565;

            // aapt resource value: 0x7f0902e2
            public const int Restore_Password_Msg1 = 2131296994;

            // aapt resource value: 0x7f090136
            public const int Restore_Success = 2131296566;

            // aapt resource value: 0x7f090137
            public const int right_empty = 2131296567;

            // aapt resource value: 0x7f090138
            public const int rightEar = 2131296568;

            // aapt resource value: 0x7f090139
            public const int RightLeftHeadphoneSwitchMessage = 2131296569;

            // aapt resource value: 0x7f0902bf
            public const int S_BriefDescription = 2131296959;

            // aapt resource value: 0x7f0902ca
            public const int S_Datasheet = 2131296970;

            // aapt resource value: 0x7f0902c9
            public const int S_FittingRange_Heading = 2131296969;

            // aapt resource value: 0x7f0902c1
            public const int S_KeyFeature1 = 2131296961;

            // aapt resource value: 0x7f0902c2
            public const int S_KeyFeature2 = 2131296962;

            // aapt resource value: 0x7f0902c3
            public const int S_KeyFeature3 = 2131296963;

            // aapt resource value: 0x7f0902c4
            public const int S_KeyFeature4 = 2131296964;

            // aapt resource value: 0x7f0902c5
            public const int S_KeyFeature5 = 2131296965;

            // aapt resource value: 0x7f0902c6
            public const int S_KeyFeature6 = 2131296966;

            // aapt resource value: 0x7f0902c7
            public const int S_KeyFeature7 = 2131296967;

            // aapt resource value: 0x7f0902c8
            public const int S_KeyFeature8 = 2131296968;

            // aapt resource value: 0x7f0902c0
            public const int S_KeyFeature_Heading = 2131296960;

            // aapt resource value: 0x7f090274
            public const int Save = 2131296884;

            // aapt resource value: 0x7f09013a
            public const int save_anyway = 2131296570;

            // aapt resource value: 0x7f09013b
            public const int ScanCodeError = 2131296571;

            // aapt resource value: 0x7f09013c
            public const int screen_customer_audiogram_title = 2131296572;

            // aapt resource value: 0x7f09013d
            public const int ScreenSizeWarningTitle = 2131296573;

            // aapt resource value: 0x7f09013e
            public const int Send = 2131296574;

            // aapt resource value: 0x7f090140
            public const int Settings = 2131296576;

            // aapt resource value: 0x7f09013f
            public const int settings = 2131296575;

            // aapt resource value: 0x7f090275
            public const int Settings_BackupRestore = 2131296885;

            // aapt resource value: 0x7f090276
            public const int Settings_BackupRestore_Msg = 2131296886;

            // aapt resource value: 0x7f090277
            public const int Settings_BrandName = 2131296887;

            // aapt resource value: 0x7f090278
            public const int Settings_HiTailoring = 2131296888;

            // aapt resource value: 0x7f090279
            public const int Settings_Language = 2131296889;

            // aapt resource value: 0x7f09027a
            public const int Settings_Molds = 2131296890;

            // aapt resource value: 0x7f09027b
            public const int Settings_Molds_Detail = 2131296891;

            // aapt resource value: 0x7f09027c
            public const int Settings_SupportedDevices = 2131296892;

            // aapt resource value: 0x7f09027d
            public const int Settings_Usage_StatisticsMessage = 2131296893;

            // aapt resource value: 0x7f09027e
            public const int Settings_Usage_StatisticsTitle = 2131296894;

            // aapt resource value: 0x7f090141
            public const int shortcuts_Tiptest_Text = 2131296577;

            // aapt resource value: 0x7f0902e4
            public const int SideSelection_Headline1 = 2131296996;

            // aapt resource value: 0x7f0902e5
            public const int SideSelection_Headline2 = 2131296997;

            // aapt resource value: 0x7f0902e6
            public const int SideSelection_Left = 2131296998;

            // aapt resource value: 0x7f090142
            public const int SideSelection_MissingAudiogram = 2131296578;

            // aapt resource value: 0x7f0902e7
            public const int SideSelection_Recommended = 2131296999;

            // aapt resource value: 0x7f0902e8
            public const int SideSelection_Right = 2131297000;

            // aapt resource value: 0x7f090143
            public const int SlimTubeBodyText = 2131296579;

            // aapt resource value: 0x7f09030a
            public const int SoundComfort_Duller = 2131297034;

            // aapt resource value: 0x7f09030b
            public const int SoundComfort_Equalizer = 2131297035;

            // aapt resource value: 0x7f09030c
            public const int SoundComfort_EqualizerTest = 2131297036;

            // aapt resource value: 0x7f090144
            public const int soundcomfort_Feet_Text = 2131296580;

            // aapt resource value: 0x7f09030d
            public const int SoundComfort_FourBand_Pre_Msg1 = 2131297037;

            // aapt resource value: 0x7f09030e
            public const int SoundComfort_FourBand_RetryTest = 2131297038;

            // aapt resource value: 0x7f09030f
            public const int SoundComfort_FourBand_StartTest = 2131297039;

            // aapt resource value: 0x7f0902e9
            public const int soundcomfort_Reset = 2131297001;

            // aapt resource value: 0x7f090310
            public const int SoundComfort_Sharper = 2131297040;

            // aapt resource value: 0x7f090311
            public const int SoundComfort_Sound = 2131297041;

            // aapt resource value: 0x7f090312
            public const int SoundComfort_Volume = 2131297042;

            // aapt resource value: 0x7f090145
            public const int SoundProfile = 2131296581;

            // aapt resource value: 0x7f090247
            public const int SoundProfile_P1Desc = 2131296839;

            // aapt resource value: 0x7f090248
            public const int SoundProfile_P2Desc = 2131296840;

            // aapt resource value: 0x7f090249
            public const int SoundProfile_P3Desc = 2131296841;

            // aapt resource value: 0x7f09024a
            public const int SoundProfile_P4Desc = 2131296842;

            // aapt resource value: 0x7f09024b
            public const int SoundProfile_P5Desc = 2131296843;

            // aapt resource value: 0x7f09024c
            public const int SoundProfile_P6Desc = 2131296844;

            // aapt resource value: 0x7f090313
            public const int SoundProfileSelection_Title = 2131297043;

            // aapt resource value: 0x7f0902cb
            public const int SP_BriefDescription = 2131296971;

            // aapt resource value: 0x7f0902d6
            public const int SP_Datasheet = 2131296982;

            // aapt resource value: 0x7f0902d5
            public const int SP_FittingRange_Heading = 2131296981;

            // aapt resource value: 0x7f0902cd
            public const int SP_KeyFeature1 = 2131296973;

            // aapt resource value: 0x7f0902ce
            public const int SP_KeyFeature2 = 2131296974;

            // aapt resource value: 0x7f0902cf
            public const int SP_KeyFeature3 = 2131296975;

            // aapt resource value: 0x7f0902d0
            public const int SP_KeyFeature4 = 2131296976;

            // aapt resource value: 0x7f0902d1
            public const int SP_KeyFeature5 = 2131296977;

            // aapt resource value: 0x7f0902d2
            public const int SP_KeyFeature6 = 2131296978;

            // aapt resource value: 0x7f0902d3
            public const int SP_KeyFeature7 = 2131296979;

            // aapt resource value: 0x7f0902d4
            public const int SP_KeyFeature8 = 2131296980;

            // aapt resource value: 0x7f0902cc
            public const int SP_KeyFeature_Heading = 2131296972;

            // aapt resource value: 0x7f090146
            public const int SPEECH = 2131296582;

            // aapt resource value: 0x7f090147
            public const int speech_comfort_header = 2131296583;

            // aapt resource value: 0x7f090148
            public const int statistics = 2131296584;

            // aapt resource value: 0x7f09027f
            public const int Statistics_Sub_Heading1 = 2131296895;

            // aapt resource value: 0x7f090280
            public const int Statistics_Sub_Heading2 = 2131296896;

            // aapt resource value: 0x7f090149
            public const int Storage_Activity_progress_verify_file = 2131296585;

            // aapt resource value: 0x7f09014a
            public const int str_head_audiogram_new = 2131296586;

            // aapt resource value: 0x7f09014b
            public const int str_right_audiogram_load = 2131296587;

            // aapt resource value: 0x7f09014c
            public const int StrNetworkError = 2131296588;

            // aapt resource value: 0x7f09014d
            public const int Success = 2131296589;

            // aapt resource value: 0x7f09014e
            public const int Supported_HIs_ActionBar_Title = 2131296590;

            // aapt resource value: 0x7f090281
            public const int SupportedDevices_Footer = 2131296897;

            // aapt resource value: 0x7f090282
            public const int SupportedDevices_Header = 2131296898;

            // aapt resource value: 0x7f090283
            public const int SupportedDevices_SelectHeadphone = 2131296899;

            // aapt resource value: 0x7f090284
            public const int SupportedDevices_SelectMobile = 2131296900;

            // aapt resource value: 0x7f09014f
            public const int switchAccessibilityInfo = 2131296591;

            // aapt resource value: 0x7f090150
            public const int System_OK = 2131296592;

            // aapt resource value: 0x7f090151
            public const int text_appInfo = 2131296593;

            // aapt resource value: 0x7f090152
            public const int text_connect_hi_instruction_part_1_step_1 = 2131296594;

            // aapt resource value: 0x7f090153
            public const int text_connect_hi_instruction_part_2_step_1 = 2131296595;

            // aapt resource value: 0x7f090154
            public const int text_connect_hi_instruction_step_0 = 2131296596;

            // aapt resource value: 0x7f090155
            public const int text_connect_hi_instruction_step_2_part_1 = 2131296597;

            // aapt resource value: 0x7f090156
            public const int text_connect_hi_instruction_step_2_part_2 = 2131296598;

            // aapt resource value: 0x7f090157
            public const int text_connect_hi_instruction_step_3_part_1 = 2131296599;

            // aapt resource value: 0x7f090158
            public const int text_connect_hi_instruction_step_3_part_2 = 2131296600;

            // aapt resource value: 0x7f090159
            public const int text_customer = 2131296601;

            // aapt resource value: 0x7f09015a
            public const int text_customerClient = 2131296602;

            // aapt resource value: 0x7f09015b
            public const int text_install_connector_instruction_step_0_open_tip_part1 = 2131296603;

            // aapt resource value: 0x7f09015c
            public const int text_install_connector_instruction_step_0_open_tip_part2 = 2131296604;

            // aapt resource value: 0x7f09015d
            public const int text_install_connector_instruction_step_0_open_tip_part3 = 2131296605;

            // aapt resource value: 0x7f09015e
            public const int text_install_connector_instruction_step_2_open_tip = 2131296606;

            // aapt resource value: 0x7f09015f
            public const int text_install_connector_instruction_step_2_thin_tube = 2131296607;

            // aapt resource value: 0x7f090160
            public const int text_install_connector_instruction_step_2_twincore_part1 = 2131296608;

            // aapt resource value: 0x7f090161
            public const int text_install_connector_instruction_step_2_twincore_part2 = 2131296609;

            // aapt resource value: 0x7f090162
            public const int text_install_connector_instruction_step_3_open_tip = 2131296610;

            // aapt resource value: 0x7f090163
            public const int text_install_connector_instruction_step_4_thin_tube = 2131296611;

            // aapt resource value: 0x7f090164
            public const int text_install_connector_instruction_step_4_twincore = 2131296612;

            // aapt resource value: 0x7f090165
            public const int text_install_connector_instruction_step_5_thin_tube = 2131296613;

            // aapt resource value: 0x7f090166
            public const int text_install_connector_instruction_step_5_twincore = 2131296614;

            // aapt resource value: 0x7f090167
            public const int text_install_connector_instruction_step_6_thin_tube = 2131296615;

            // aapt resource value: 0x7f090168
            public const int text_install_connector_instruction_step_6_twincore = 2131296616;

            // aapt resource value: 0x7f090169
            public const int text_install_connector_instruction_step_7_thin_tube = 2131296617;

            // aapt resource value: 0x7f09016a
            public const int text_install_connector_instruction_step_7_twincore = 2131296618;

            // aapt resource value: 0x7f09016b
            public const int text_install_connector_step_0_thin_tube = 2131296619;

            // aapt resource value: 0x7f09016c
            public const int text_install_connector_step_1_thin_tube = 2131296620;

            // aapt resource value: 0x7f09016d
            public const int text_open_tip_connect_hi_instruction_step_0 = 2131296621;

            // aapt resource value: 0x7f09016e
            public const int text_open_tip_connect_hi_instruction_step_1 = 2131296622;

            // aapt resource value: 0x7f09016f
            public const int text_open_tip_connect_hi_instruction_step_2 = 2131296623;

            // aapt resource value: 0x7f090170
            public const int text_open_tip_connect_hi_instruction_step_3 = 2131296624;

            // aapt resource value: 0x7f090171
            public const int text_open_tip_connect_hi_instruction_step_4_part_1 = 2131296625;

            // aapt resource value: 0x7f090172
            public const int text_open_tip_connect_hi_instruction_step_4_part_2 = 2131296626;

            // aapt resource value: 0x7f090173
            public const int text_open_tip_connect_hi_instruction_step_5_part_1 = 2131296627;

            // aapt resource value: 0x7f090174
            public const int text_open_tip_connect_hi_instruction_step_5_part_2 = 2131296628;

            // aapt resource value: 0x7f090175
            public const int text_open_tip_connect_hi_instruction_step_6_part_1 = 2131296629;

            // aapt resource value: 0x7f090176
            public const int text_open_tip_connect_hi_instruction_step_6_part_2 = 2131296630;

            // aapt resource value: 0x7f090177
            public const int Text_PureToneTest = 2131296631;

            // aapt resource value: 0x7f090178
            public const int Text_PureToneTest_Instruction0 = 2131296632;

            // aapt resource value: 0x7f090179
            public const int Text_PureToneTest_Instruction1 = 2131296633;

            // aapt resource value: 0x7f09017a
            public const int Text_PureToneTest_Instruction2 = 2131296634;

            // aapt resource value: 0x7f09017b
            public const int Text_PureToneTest_Instruction3 = 2131296635;

            // aapt resource value: 0x7f09017c
            public const int Text_PureToneTest_Instruction4 = 2131296636;

            // aapt resource value: 0x7f09017d
            public const int Text_PureToneTest_Instruction5 = 2131296637;

            // aapt resource value: 0x7f09017e
            public const int Text_PureToneTest_Instruction6 = 2131296638;

            // aapt resource value: 0x7f09017f
            public const int Text_PureToneTest_Instruction7 = 2131296639;

            // aapt resource value: 0x7f090180
            public const int Text_PureToneTest_Instruction8 = 2131296640;

            // aapt resource value: 0x7f090181
            public const int Text_PureToneTest_Instruction9 = 2131296641;

            // aapt resource value: 0x7f090182
            public const int Text_PureToneTest_Instruction_NoHeadphone = 2131296642;

            // aapt resource value: 0x7f090183
            public const int Text_PureToneTest_Instruction_Set = 2131296643;

            // aapt resource value: 0x7f090184
            public const int textHeadsetConnected = 2131296644;

            // aapt resource value: 0x7f090185
            public const int textOk = 2131296645;

            // aapt resource value: 0x7f090186
            public const int textRemoveHeadsetAndPlay = 2131296646;

            // aapt resource value: 0x7f090187
            public const int title_language = 2131296647;

            // aapt resource value: 0x7f090188
            public const int ToastMessageErrorCustomerBasic = 2131296648;

            // aapt resource value: 0x7f090189
            public const int today = 2131296649;

            // aapt resource value: 0x7f09018a
            public const int txt_apply = 2131296650;

            // aapt resource value: 0x7f09018b
            public const int txt_back = 2131296651;

            // aapt resource value: 0x7f09018c
            public const int txt_backscreen_popup_no_button = 2131296652;

            // aapt resource value: 0x7f09018d
            public const int txt_backscreen_popup_text = 2131296653;

            // aapt resource value: 0x7f09018e
            public const int txt_backscreen_popup_title = 2131296654;

            // aapt resource value: 0x7f09018f
            public const int txt_backscreen_popup_yes_button = 2131296655;

            // aapt resource value: 0x7f090190
            public const int txt_cancel = 2131296656;

            // aapt resource value: 0x7f090191
            public const int txt_fitting_configuration_complete = 2131296657;

            // aapt resource value: 0x7f090192
            public const int txt_fitting_configuration_msg = 2131296658;

            // aapt resource value: 0x7f090193
            public const int txt_headset_popup_close = 2131296659;

            // aapt resource value: 0x7f090194
            public const int txt_headset_popup_text = 2131296660;

            // aapt resource value: 0x7f090195
            public const int txt_headset_popup_title = 2131296661;

            // aapt resource value: 0x7f090196
            public const int txt_hi_actionbar = 2131296662;

            // aapt resource value: 0x7f090197
            public const int txt_hi_plug_hearing_instrument = 2131296663;

            // aapt resource value: 0x7f090198
            public const int txt_hi_unplug_headphone = 2131296664;

            // aapt resource value: 0x7f090199
            public const int txt_ok = 2131296665;

            // aapt resource value: 0x7f09019a
            public const int txt_settings = 2131296666;

            // aapt resource value: 0x7f09019b
            public const int txt_supported_devices = 2131296667;

            // aapt resource value: 0x7f09019c
            public const int UnplugNormalHeadest_Message = 2131296668;

            // aapt resource value: 0x7f09019d
            public const int UnplugNormalHeadest_Title = 2131296669;

            // aapt resource value: 0x7f09019e
            public const int upload = 2131296670;

            // aapt resource value: 0x7f09019f
            public const int ValidationErrorTitle = 2131296671;

            // aapt resource value: 0x7f0901a0
            public const int volumeHighMessage = 2131296672;

            // aapt resource value: 0x7f0901a1
            public const int volumeLowMessage = 2131296673;

            // aapt resource value: 0x7f0901a2
            public const int warning1_view_title = 2131296674;

            // aapt resource value: 0x7f0901a3
            public const int web_view_alert_title_error = 2131296675;

            // aapt resource value: 0x7f0901a4
            public const int web_view_data_sheet_alert_title = 2131296676;

            // aapt resource value: 0x7f0901a5
            public const int web_view_data_sheet_error_message = 2131296677;

            // aapt resource value: 0x7f0901a6
            public const int web_view_internet_error_message = 2131296678;

            // aapt resource value: 0x7f0901a7
            public const int what_new_back = 2131296679;

            // aapt resource value: 0x7f0901a8
            public const int what_new_done = 2131296680;

            // aapt resource value: 0x7f0901a9
            public const int Yes = 2131296681;

            static String()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private String()
            {
            }
        }

        public class Style
        {
            // aapt resource value: 0x7f0d0008
            public const int ActionBarTheme = 2131558408;

            // aapt resource value: 0x7f0d0000
            public const int Body = 2131558400;

            // aapt resource value: 0x7f0d0001
            public const int ButtonStyleRedText = 2131558401;

            // aapt resource value: 0x7f0d0002
            public const int DialogBoxButtonStyle = 2131558402;

            // aapt resource value: 0x7f0d0003
            public const int H7Primary = 2131558403;

            // aapt resource value: 0x7f0d0004
            public const int HeaderDialogBoxStyle = 2131558404;

            // aapt resource value: 0x7f0d0007
            public const int instruction_text = 2131558407;

            // aapt resource value: 0x7f0d0005
            public const int ListBody = 2131558405;

            // aapt resource value: 0x7f0d0009
            public const int SplashTheme = 2131558409;

            // aapt resource value: 0x7f0d0006
            public const int SubheadLabelTextView = 2131558406;

            static Style()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style()
            {
            }
        }
    }
}
