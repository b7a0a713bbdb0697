#pragma warning disable 1591

namespace Basic.Droid {
    
    public partial class Resource {
        
        public partial class Id {
            
            // aapt resource value: 0x7f0902b6
            public const int action0 = 2131296950;
            
            // aapt resource value: 0x7f0902c8
            public const int actions = 2131296968;
            
            // aapt resource value: 0x7f0902b7
            public const int action_bar = 2131296951;
            
            // aapt resource value: 0x7f0902b8
            public const int action_bar_activity_content = 2131296952;
            
            // aapt resource value: 0x7f0902b9
            public const int action_bar_container = 2131296953;
            
            // aapt resource value: 0x7f0902ba
            public const int action_bar_root = 2131296954;
            
            // aapt resource value: 0x7f0902bb
            public const int action_bar_spinner = 2131296955;
            
            // aapt resource value: 0x7f0902bc
            public const int action_bar_subtitle = 2131296956;
            
            // aapt resource value: 0x7f0902bd
            public const int action_bar_title = 2131296957;
            
            // aapt resource value: 0x7f0902be
            public const int action_container = 2131296958;
            
            // aapt resource value: 0x7f0902bf
            public const int action_context_bar = 2131296959;
            
            // aapt resource value: 0x7f0902c0
            public const int action_divider = 2131296960;
            
            // aapt resource value: 0x7f0902c1
            public const int action_image = 2131296961;
            
            // aapt resource value: 0x7f0902c2
            public const int action_menu_divider = 2131296962;
            
            // aapt resource value: 0x7f0902c3
            public const int action_menu_presenter = 2131296963;
            
            // aapt resource value: 0x7f0902c4
            public const int action_mode_bar = 2131296964;
            
            // aapt resource value: 0x7f0902c5
            public const int action_mode_bar_stub = 2131296965;
            
            // aapt resource value: 0x7f0902c6
            public const int action_mode_close_button = 2131296966;
            
            // aapt resource value: 0x7f0902c7
            public const int action_text = 2131296967;
            
            // aapt resource value: 0x7f090001
            public const int ActiveStep_Binaural_ConnectHearingSystemLeft = 2131296257;
            
            // aapt resource value: 0x7f090002
            public const int ActiveStep_Binaural_ConnectHearingSystemRight = 2131296258;
            
            // aapt resource value: 0x7f090003
            public const int ActiveStep_Binaural_HearingSystemLeft = 2131296259;
            
            // aapt resource value: 0x7f090004
            public const int ActiveStep_Binaural_HearingSystemRight = 2131296260;
            
            // aapt resource value: 0x7f090005
            public const int ActiveStep_Fitting_EnterAudiogram = 2131296261;
            
            // aapt resource value: 0x7f090006
            public const int ActiveStep_Fitting_PureTone = 2131296262;
            
            // aapt resource value: 0x7f090007
            public const int ActiveStep_Monaural_ConnectHearingSystem = 2131296263;
            
            // aapt resource value: 0x7f090008
            public const int ActiveStep_Monaural_SelectHearingSystem = 2131296264;
            
            // aapt resource value: 0x7f090009
            public const int ActiveStep_Monaural_TestSpeechComfort = 2131296265;
            
            // aapt resource value: 0x7f0902c9
            public const int activity_chooser_view_content = 2131296969;
            
            // aapt resource value: 0x7f0902ca
            public const int add = 2131296970;
            
            // aapt resource value: 0x7f0902cb
            public const int adjust_height = 2131296971;
            
            // aapt resource value: 0x7f0902cc
            public const int adjust_width = 2131296972;
            
            // aapt resource value: 0x7f0902cd
            public const int alertTitle = 2131296973;
            
            // aapt resource value: 0x7f0902ce
            public const int all = 2131296974;
            
            // aapt resource value: 0x7f090000
            public const int ALT = 2131296256;
            
            // aapt resource value: 0x7f0902cf
            public const int always = 2131296975;
            
            // aapt resource value: 0x7f0902d0
            public const int appBar = 2131296976;
            
            // aapt resource value: 0x7f0902d1
            public const int async = 2131296977;
            
            // aapt resource value: 0x7f09000d
            public const int AudiogramGrid_LeftEar = 2131296269;
            
            // aapt resource value: 0x7f09000e
            public const int AudiogramGrid_RightEar = 2131296270;
            
            // aapt resource value: 0x7f09000a
            public const int AudiReentry_CanvasView = 2131296266;
            
            // aapt resource value: 0x7f09000b
            public const int Audi_CanvasView = 2131296267;
            
            // aapt resource value: 0x7f09000c
            public const int Audi_InputScroller = 2131296268;
            
            // aapt resource value: 0x7f0902d2
            public const int auto = 2131296978;
            
            // aapt resource value: 0x7f09000f
            public const int BaseToolbar = 2131296271;
            
            // aapt resource value: 0x7f0902d3
            public const int beginning = 2131296979;
            
            // aapt resource value: 0x7f0902d4
            public const int blocking = 2131296980;
            
            // aapt resource value: 0x7f0902d5
            public const int bottom = 2131296981;
            
            // aapt resource value: 0x7f0902d6
            public const int bottomtab_navarea = 2131296982;
            
            // aapt resource value: 0x7f0902d7
            public const int bottomtab_tabbar = 2131296983;
            
            // aapt resource value: 0x7f090010
            public const int BrandUpdate_Layout_Buttons = 2131296272;
            
            // aapt resource value: 0x7f090011
            public const int BrandUpdate_Layout_List = 2131296273;
            
            // aapt resource value: 0x7f090012
            public const int BrandUpdate_Txt_HeadLine = 2131296274;
            
            // aapt resource value: 0x7f090013
            public const int Btn_ActionBar_DetailLeft = 2131296275;
            
            // aapt resource value: 0x7f090014
            public const int Btn_ActionBar_DetailRight = 2131296276;
            
            // aapt resource value: 0x7f090015
            public const int Btn_ActionBar_Left = 2131296277;
            
            // aapt resource value: 0x7f090016
            public const int Btn_ActionBar_Right = 2131296278;
            
            // aapt resource value: 0x7f090017
            public const int Btn_AppInfo_Accept = 2131296279;
            
            // aapt resource value: 0x7f09001a
            public const int Btn_Backup = 2131296282;
            
            // aapt resource value: 0x7f090018
            public const int Btn_BU_Cancel = 2131296280;
            
            // aapt resource value: 0x7f090019
            public const int Btn_BU_Save = 2131296281;
            
            // aapt resource value: 0x7f09001b
            public const int Btn_CloudOptIn_No = 2131296283;
            
            // aapt resource value: 0x7f09001c
            public const int Btn_CloudOptIn_Yes = 2131296284;
            
            // aapt resource value: 0x7f09001d
            public const int Btn_Cust_Continue = 2131296285;
            
            // aapt resource value: 0x7f09001e
            public const int Btn_Cust_Delete = 2131296286;
            
            // aapt resource value: 0x7f09001f
            public const int Btn_CustomMolds_Continue = 2131296287;
            
            // aapt resource value: 0x7f090020
            public const int Btn_DatePicker_Cancel = 2131296288;
            
            // aapt resource value: 0x7f090021
            public const int Btn_DatePicker_Clear = 2131296289;
            
            // aapt resource value: 0x7f090022
            public const int Btn_DatePicker_Done = 2131296290;
            
            // aapt resource value: 0x7f090023
            public const int Btn_Delete = 2131296291;
            
            // aapt resource value: 0x7f090024
            public const int Btn_ExtendedSettings_Apply = 2131296292;
            
            // aapt resource value: 0x7f090025
            public const int Btn_FourBand_Apply = 2131296293;
            
            // aapt resource value: 0x7f090026
            public const int Btn_HiListTailoring_Continue = 2131296294;
            
            // aapt resource value: 0x7f090027
            public const int Btn_HiPairing_Connect = 2131296295;
            
            // aapt resource value: 0x7f090028
            public const int Btn_HiPairing_No = 2131296296;
            
            // aapt resource value: 0x7f090029
            public const int Btn_HiPairing_Retry = 2131296297;
            
            // aapt resource value: 0x7f09002a
            public const int Btn_HiPairing_Yes = 2131296298;
            
            // aapt resource value: 0x7f09002b
            public const int Btn_Legitimation_Continue = 2131296299;
            
            // aapt resource value: 0x7f09002c
            public const int Btn_Legitimation_TryAgain = 2131296300;
            
            // aapt resource value: 0x7f09002d
            public const int Btn_NumberPicker_Cancel = 2131296301;
            
            // aapt resource value: 0x7f09002e
            public const int Btn_NumberPicker_Done = 2131296302;
            
            // aapt resource value: 0x7f09002f
            public const int Btn_PinSetup_Setup = 2131296303;
            
            // aapt resource value: 0x7f090030
            public const int Btn_Restore = 2131296304;
            
            // aapt resource value: 0x7f090031
            public const int Btn_SoundComfort_Close = 2131296305;
            
            // aapt resource value: 0x7f090032
            public const int Btn_SoundComfort_EqualizerSettings = 2131296306;
            
            // aapt resource value: 0x7f090033
            public const int Btn_SoundComfort_NextEar = 2131296307;
            
            // aapt resource value: 0x7f090034
            public const int Btn_SoundComfort_No = 2131296308;
            
            // aapt resource value: 0x7f090035
            public const int Btn_SoundComfort_Reset = 2131296309;
            
            // aapt resource value: 0x7f090036
            public const int Btn_SoundComfort_Retry = 2131296310;
            
            // aapt resource value: 0x7f090037
            public const int Btn_SoundComfort_Test = 2131296311;
            
            // aapt resource value: 0x7f090038
            public const int Btn_SoundComfort_Testok = 2131296312;
            
            // aapt resource value: 0x7f090039
            public const int Btn_SoundComfort_Yes = 2131296313;
            
            // aapt resource value: 0x7f09003a
            public const int Btn_Volume_Ok = 2131296314;
            
            // aapt resource value: 0x7f0902d8
            public const int buttonPanel = 2131296984;
            
            // aapt resource value: 0x7f0902d9
            public const int button_CloseApp = 2131296985;
            
            // aapt resource value: 0x7f09003b
            public const int Button_ConsultantLogin_Submit = 2131296315;
            
            // aapt resource value: 0x7f09003c
            public const int Button_HiListTailoring_Layout = 2131296316;
            
            // aapt resource value: 0x7f09003d
            public const int Button_NavigationBack = 2131296317;
            
            // aapt resource value: 0x7f09003e
            public const int Button_Ok = 2131296318;
            
            // aapt resource value: 0x7f0902da
            public const int cancel_action = 2131296986;
            
            // aapt resource value: 0x7f0902db
            public const int center = 2131296987;
            
            // aapt resource value: 0x7f0902dc
            public const int center_horizontal = 2131296988;
            
            // aapt resource value: 0x7f0902dd
            public const int center_vertical = 2131296989;
            
            // aapt resource value: 0x7f0902de
            public const int checkbox = 2131296990;
            
            // aapt resource value: 0x7f090040
            public const int CheckBox_AcceptTAndC = 2131296320;
            
            // aapt resource value: 0x7f090041
            public const int CheckBox_ConsultantLogin_AcceptTermsAndCondition = 2131296321;
            
            // aapt resource value: 0x7f090042
            public const int CheckBox_HidePassword = 2131296322;
            
            // aapt resource value: 0x7f0902df
            public const int chronometer = 2131296991;
            
            // aapt resource value: 0x7f090043
            public const int ClientInfo_TableLayout = 2131296323;
            
            // aapt resource value: 0x7f0902e0
            public const int clip_horizontal = 2131296992;
            
            // aapt resource value: 0x7f0902e1
            public const int clip_vertical = 2131296993;
            
            // aapt resource value: 0x7f0902e2
            public const int collapseActionView = 2131296994;
            
            // aapt resource value: 0x7f0902e3
            public const int container = 2131296995;
            
            // aapt resource value: 0x7f0902e4
            public const int contentPanel = 2131296996;
            
            // aapt resource value: 0x7f0902e5
            public const int coordinator = 2131296997;
            
            // aapt resource value: 0x7f09003f
            public const int CTRL = 2131296319;
            
            // aapt resource value: 0x7f0902e6
            public const int custom = 2131296998;
            
            // aapt resource value: 0x7f090044
            public const int CustomerAppInfo_Msg6_1 = 2131296324;
            
            // aapt resource value: 0x7f090045
            public const int CustomerAppInfo_Msg6_2 = 2131296325;
            
            // aapt resource value: 0x7f090046
            public const int CustomerAppInfo_Msg6_3 = 2131296326;
            
            // aapt resource value: 0x7f0902e7
            public const int customPanel = 2131296999;
            
            // aapt resource value: 0x7f0902e8
            public const int dark = 2131297000;
            
            // aapt resource value: 0x7f090047
            public const int DatePicker = 2131296327;
            
            // aapt resource value: 0x7f0902e9
            public const int decor_content_parent = 2131297001;
            
            // aapt resource value: 0x7f0902ea
            public const int default_activity_button = 2131297002;
            
            // aapt resource value: 0x7f0902eb
            public const int design_bottom_sheet = 2131297003;
            
            // aapt resource value: 0x7f0902ec
            public const int design_menu_item_action_area = 2131297004;
            
            // aapt resource value: 0x7f0902ed
            public const int design_menu_item_action_area_stub = 2131297005;
            
            // aapt resource value: 0x7f0902ee
            public const int design_menu_item_text = 2131297006;
            
            // aapt resource value: 0x7f0902ef
            public const int design_navigation_view = 2131297007;
            
            // aapt resource value: 0x7f0902f0
            public const int disableHome = 2131297008;
            
            // aapt resource value: 0x7f090058
            public const int EditText_ConsultantLogin_Pin = 2131296344;
            
            // aapt resource value: 0x7f090059
            public const int EditText_Password = 2131296345;
            
            // aapt resource value: 0x7f09005a
            public const int EditText_PinSetup_ConfirmPin = 2131296346;
            
            // aapt resource value: 0x7f09005b
            public const int EditText_PinSetup_EnterPin = 2131296347;
            
            // aapt resource value: 0x7f0902f1
            public const int edit_query = 2131297009;
            
            // aapt resource value: 0x7f09004b
            public const int EdTxt_Cust_Comment = 2131296331;
            
            // aapt resource value: 0x7f09004c
            public const int EdTxt_Cust_Dob = 2131296332;
            
            // aapt resource value: 0x7f09004d
            public const int EdTxt_Cust_Email = 2131296333;
            
            // aapt resource value: 0x7f09004e
            public const int EdTxt_Cust_FirstName = 2131296334;
            
            // aapt resource value: 0x7f09004f
            public const int EdTxt_Cust_LastName = 2131296335;
            
            // aapt resource value: 0x7f090050
            public const int EdTxt_Cust_Phone = 2131296336;
            
            // aapt resource value: 0x7f090051
            public const int EdTxt_Cust_Search = 2131296337;
            
            // aapt resource value: 0x7f090052
            public const int EdTxt_Lang_Search = 2131296338;
            
            // aapt resource value: 0x7f090053
            public const int EdTxt_Legitimation_MailContent = 2131296339;
            
            // aapt resource value: 0x7f090054
            public const int EdTxt_Legitimation_Subject = 2131296340;
            
            // aapt resource value: 0x7f090055
            public const int EdTxt_Legitimation_To = 2131296341;
            
            // aapt resource value: 0x7f090056
            public const int EdTxt_Statistics_Cal_From = 2131296342;
            
            // aapt resource value: 0x7f090057
            public const int EdTxt_Statistics_Cal_To = 2131296343;
            
            // aapt resource value: 0x7f0902f2
            public const int end = 2131297010;
            
            // aapt resource value: 0x7f0902f3
            public const int end_padder = 2131297011;
            
            // aapt resource value: 0x7f0902f4
            public const int enterAlways = 2131297012;
            
            // aapt resource value: 0x7f0902f5
            public const int enterAlwaysCollapsed = 2131297013;
            
            // aapt resource value: 0x7f09005c
            public const int Equalizer_CanvasView = 2131296348;
            
            // aapt resource value: 0x7f090048
            public const int EText_Confirm_Password = 2131296328;
            
            // aapt resource value: 0x7f090049
            public const int EText_Password = 2131296329;
            
            // aapt resource value: 0x7f09004a
            public const int ETxt_Filename = 2131296330;
            
            // aapt resource value: 0x7f0902f6
            public const int exitUntilCollapsed = 2131297014;
            
            // aapt resource value: 0x7f0902f8
            public const int expanded_menu = 2131297016;
            
            // aapt resource value: 0x7f0902f7
            public const int expand_activities_button = 2131297015;
            
            // aapt resource value: 0x7f0902f9
            public const int fill = 2131297017;
            
            // aapt resource value: 0x7f0902fa
            public const int fill_horizontal = 2131297018;
            
            // aapt resource value: 0x7f0902fb
            public const int fill_vertical = 2131297019;
            
            // aapt resource value: 0x7f0902fc
            public const int @fixed = 2131297020;
            
            // aapt resource value: 0x7f09005e
            public const int Flipper_PureToneTest_Freq = 2131296350;
            
            // aapt resource value: 0x7f0902fd
            public const int flyoutcontent_appbar = 2131297021;
            
            // aapt resource value: 0x7f0902fe
            public const int flyoutcontent_recycler = 2131297022;
            
            // aapt resource value: 0x7f0902ff
            public const int forever = 2131297023;
            
            // aapt resource value: 0x7f09005f
            public const int FourBand_CanvasView = 2131296351;
            
            // aapt resource value: 0x7f090060
            public const int Frame_Binaural_ConnectHearingSystemLeft = 2131296352;
            
            // aapt resource value: 0x7f090061
            public const int Frame_Binaural_ConnectHearingSystemRight = 2131296353;
            
            // aapt resource value: 0x7f090062
            public const int Frame_Binaural_SelectHearingSystemLeft = 2131296354;
            
            // aapt resource value: 0x7f090063
            public const int Frame_Binaural_SelectHearingSystemRight = 2131296355;
            
            // aapt resource value: 0x7f090064
            public const int Frame_Binaural_TestSpeechComfort = 2131296356;
            
            // aapt resource value: 0x7f090065
            public const int Frame_Monaural_ConnectHearingSystem = 2131296357;
            
            // aapt resource value: 0x7f090066
            public const int Frame_Monaural_TestSpeechComfort = 2131296358;
            
            // aapt resource value: 0x7f09005d
            public const int FUNCTION = 2131296349;
            
            // aapt resource value: 0x7f090300
            public const int ghost_view = 2131297024;
            
            // aapt resource value: 0x7f090067
            public const int Grid_ClusterSelection = 2131296359;
            
            // aapt resource value: 0x7f090068
            public const int HI_CanvasView = 2131296360;
            
            // aapt resource value: 0x7f090301
            public const int home = 2131297025;
            
            // aapt resource value: 0x7f090302
            public const int homeAsUp = 2131297026;
            
            // aapt resource value: 0x7f090069
            public const int HorizontalBorder_SideSelection_1 = 2131296361;
            
            // aapt resource value: 0x7f09006a
            public const int HorizontalBorder_SideSelection_2 = 2131296362;
            
            // aapt resource value: 0x7f09006b
            public const int HorizontalBorder_SideSelection_3 = 2131296363;
            
            // aapt resource value: 0x7f09006c
            public const int HorizontalBorder_SideSelection_4 = 2131296364;
            
            // aapt resource value: 0x7f09006d
            public const int HorizontalLine1_ExtendedSettings = 2131296365;
            
            // aapt resource value: 0x7f09006e
            public const int HorizontalLine2_ExtendedSettings = 2131296366;
            
            // aapt resource value: 0x7f09006f
            public const int HorizontalLine3_ExtendedSettings = 2131296367;
            
            // aapt resource value: 0x7f090070
            public const int HorizontalLine4_ExtendedSettings = 2131296368;
            
            // aapt resource value: 0x7f090071
            public const int Horizontal_Border_Info = 2131296369;
            
            // aapt resource value: 0x7f090072
            public const int Horizontal_Border_Settings = 2131296370;
            
            // aapt resource value: 0x7f090073
            public const int Horizontal_Line_CustomerTab = 2131296371;
            
            // aapt resource value: 0x7f090303
            public const int icon = 2131297027;
            
            // aapt resource value: 0x7f090304
            public const int icon_group = 2131297028;
            
            // aapt resource value: 0x7f090305
            public const int icon_only = 2131297029;
            
            // aapt resource value: 0x7f090306
            public const int ifRoom = 2131297030;
            
            // aapt resource value: 0x7f090307
            public const int image = 2131297031;
            
            // aapt resource value: 0x7f090074
            public const int ImgBtn_Audi_Delete = 2131296372;
            
            // aapt resource value: 0x7f090075
            public const int ImgBtn_Audi_Next = 2131296373;
            
            // aapt resource value: 0x7f090076
            public const int ImgBtn_Audi_Prev = 2131296374;
            
            // aapt resource value: 0x7f090077
            public const int ImgBtn_ExtendedSettings_SpeechDecrease = 2131296375;
            
            // aapt resource value: 0x7f090078
            public const int ImgBtn_ExtendedSettings_SpeechIncrease = 2131296376;
            
            // aapt resource value: 0x7f090079
            public const int ImgBtn_ExtendedSettings_VoiceDecrease = 2131296377;
            
            // aapt resource value: 0x7f09007a
            public const int ImgBtn_ExtendedSettings_VoiceIncrease = 2131296378;
            
            // aapt resource value: 0x7f09007b
            public const int ImgBtn_FittingInfo_Next = 2131296379;
            
            // aapt resource value: 0x7f09007c
            public const int ImgBtn_FittingInfo_Prev = 2131296380;
            
            // aapt resource value: 0x7f09007d
            public const int ImgBtn_FourBand_Speech_Decrease = 2131296381;
            
            // aapt resource value: 0x7f09007e
            public const int ImgBtn_FourBand_Speech_Increase = 2131296382;
            
            // aapt resource value: 0x7f09007f
            public const int ImgBtn_FourBand_Voice_Decrease = 2131296383;
            
            // aapt resource value: 0x7f090080
            public const int ImgBtn_FourBand_Voice_Increase = 2131296384;
            
            // aapt resource value: 0x7f090081
            public const int ImgBtn_PureToneInst_Next = 2131296385;
            
            // aapt resource value: 0x7f090082
            public const int ImgBtn_PureToneInst_Prev = 2131296386;
            
            // aapt resource value: 0x7f090083
            public const int ImgBtn_PureToneTest_Decrease = 2131296387;
            
            // aapt resource value: 0x7f090084
            public const int ImgBtn_PureToneTest_HeardUnHeard = 2131296388;
            
            // aapt resource value: 0x7f090085
            public const int ImgBtn_PureToneTest_Increase = 2131296389;
            
            // aapt resource value: 0x7f090086
            public const int ImgBtn_PureToneTest_Next = 2131296390;
            
            // aapt resource value: 0x7f090087
            public const int ImgBtn_PureToneTest_Prev = 2131296391;
            
            // aapt resource value: 0x7f090088
            public const int ImgBtn_SoundComfort_SharpDecrease = 2131296392;
            
            // aapt resource value: 0x7f090089
            public const int ImgBtn_SoundComfort_SharpIncrease = 2131296393;
            
            // aapt resource value: 0x7f09008a
            public const int ImgBtn_SoundComfort_SoundHigh = 2131296394;
            
            // aapt resource value: 0x7f09008b
            public const int ImgBtn_SoundComfort_SoundLow = 2131296395;
            
            // aapt resource value: 0x7f09008c
            public const int ImgBtn_SoundComfort_VolumeDecrease = 2131296396;
            
            // aapt resource value: 0x7f09008d
            public const int ImgBtn_SoundComfort_VolumeHigh = 2131296397;
            
            // aapt resource value: 0x7f09008e
            public const int ImgBtn_SoundComfort_VolumeIncrease = 2131296398;
            
            // aapt resource value: 0x7f09008f
            public const int ImgBtn_SoundComfort_VolumeLow = 2131296399;
            
            // aapt resource value: 0x7f090090
            public const int ImgBtn_VolumeL = 2131296400;
            
            // aapt resource value: 0x7f090091
            public const int ImgBtn_VolumeR = 2131296401;
            
            // aapt resource value: 0x7f090092
            public const int Img_BackupIcon = 2131296402;
            
            // aapt resource value: 0x7f090093
            public const int Img_Binaural_HISelectedLeft = 2131296403;
            
            // aapt resource value: 0x7f090094
            public const int Img_Binaural_HISelectedRight = 2131296404;
            
            // aapt resource value: 0x7f090095
            public const int Img_Binaural_MoldSelectedLeft = 2131296405;
            
            // aapt resource value: 0x7f090096
            public const int Img_Binaural_MoldSelectedRight = 2131296406;
            
            // aapt resource value: 0x7f090097
            public const int Img_Binaural_SoundProfileLeft = 2131296407;
            
            // aapt resource value: 0x7f090098
            public const int Img_Binaural_SoundProfileRight = 2131296408;
            
            // aapt resource value: 0x7f090099
            public const int Img_Cluster = 2131296409;
            
            // aapt resource value: 0x7f09009a
            public const int Img_ClusterCurrent = 2131296410;
            
            // aapt resource value: 0x7f09009b
            public const int Img_ClusterInvalid = 2131296411;
            
            // aapt resource value: 0x7f09009c
            public const int Img_Coupling = 2131296412;
            
            // aapt resource value: 0x7f09009d
            public const int Img_CouplingCurrent = 2131296413;
            
            // aapt resource value: 0x7f09009e
            public const int Img_Cutomer_ClientList = 2131296414;
            
            // aapt resource value: 0x7f09009f
            public const int Img_Cutomer_Info = 2131296415;
            
            // aapt resource value: 0x7f0900a0
            public const int Img_Cutomer_Settings = 2131296416;
            
            // aapt resource value: 0x7f0900a1
            public const int Img_FittingInfo_Illustration = 2131296417;
            
            // aapt resource value: 0x7f0900a2
            public const int Img_HI = 2131296418;
            
            // aapt resource value: 0x7f0900a3
            public const int Img_HICurrent = 2131296419;
            
            // aapt resource value: 0x7f0900a4
            public const int Img_HIMoreInfo_Desc = 2131296420;
            
            // aapt resource value: 0x7f0900a5
            public const int Img_HIMoreInfo_Fitting = 2131296421;
            
            // aapt resource value: 0x7f0900a6
            public const int Img_HiPairingStart_Illustration = 2131296422;
            
            // aapt resource value: 0x7f0900a7
            public const int Img_Language_Checkmark = 2131296423;
            
            // aapt resource value: 0x7f0900a8
            public const int Img_Language_Checkmark_BS = 2131296424;
            
            // aapt resource value: 0x7f0900a9
            public const int Img_ManualConfiguration = 2131296425;
            
            // aapt resource value: 0x7f0900aa
            public const int Img_Monaural_SoundProfile = 2131296426;
            
            // aapt resource value: 0x7f0900ab
            public const int Img_PureToneInst_AmbNoise = 2131296427;
            
            // aapt resource value: 0x7f0900ac
            public const int Img_PureToneInst_Illustration = 2131296428;
            
            // aapt resource value: 0x7f0900ad
            public const int Img_PureToneInst_Skip = 2131296429;
            
            // aapt resource value: 0x7f0900ae
            public const int Img_PureToneTest_Skip = 2131296430;
            
            // aapt resource value: 0x7f0900af
            public const int Img_SideSelection_CurrentSideL = 2131296431;
            
            // aapt resource value: 0x7f0900b0
            public const int Img_SideSelection_CurrentSideR = 2131296432;
            
            // aapt resource value: 0x7f0900b1
            public const int Img_SoundComfort_SoundProfile = 2131296433;
            
            // aapt resource value: 0x7f0900b2
            public const int Img_Standalone_Illustration = 2131296434;
            
            // aapt resource value: 0x7f0900b3
            public const int Img_TouchControl = 2131296435;
            
            // aapt resource value: 0x7f090308
            public const int indeterminateBar = 2131297032;
            
            // aapt resource value: 0x7f090309
            public const int info = 2131297033;
            
            // aapt resource value: 0x7f09030a
            public const int italic = 2131297034;
            
            // aapt resource value: 0x7f09030b
            public const int item_touch_helper_previous_elevation = 2131297035;
            
            // aapt resource value: 0x7f09030c
            public const int largeLabel = 2131297036;
            
            // aapt resource value: 0x7f0900b4
            public const int Layout_ActionBar_Detail = 2131296436;
            
            // aapt resource value: 0x7f0900b5
            public const int Layout_AudiReentry_CanvasContainer = 2131296437;
            
            // aapt resource value: 0x7f0900b6
            public const int Layout_AudiReentry_HeadFreq = 2131296438;
            
            // aapt resource value: 0x7f0900b7
            public const int Layout_AudiReentry_Main = 2131296439;
            
            // aapt resource value: 0x7f0900b8
            public const int Layout_AudiReentry_TailFreq = 2131296440;
            
            // aapt resource value: 0x7f0900b9
            public const int Layout_AudiReentry_ValFreq = 2131296441;
            
            // aapt resource value: 0x7f0900ba
            public const int Layout_AudiReentry_YAxis = 2131296442;
            
            // aapt resource value: 0x7f0900bb
            public const int Layout_AudiRentry_ActionBar = 2131296443;
            
            // aapt resource value: 0x7f0900bc
            public const int Layout_Audi_1KHzSlider = 2131296444;
            
            // aapt resource value: 0x7f0900bd
            public const int Layout_Audi_250HzSlider = 2131296445;
            
            // aapt resource value: 0x7f0900be
            public const int Layout_Audi_2KHzSlider = 2131296446;
            
            // aapt resource value: 0x7f0900bf
            public const int Layout_Audi_4KHzSlider = 2131296447;
            
            // aapt resource value: 0x7f0900c0
            public const int Layout_Audi_500HzSlider = 2131296448;
            
            // aapt resource value: 0x7f0900c1
            public const int Layout_Audi_8KHzSlider = 2131296449;
            
            // aapt resource value: 0x7f0900c2
            public const int Layout_Audi_ActionBar = 2131296450;
            
            // aapt resource value: 0x7f0900c3
            public const int Layout_Audi_CanvasContainer = 2131296451;
            
            // aapt resource value: 0x7f0900c4
            public const int Layout_Audi_Container = 2131296452;
            
            // aapt resource value: 0x7f0900c5
            public const int Layout_Audi_Delete = 2131296453;
            
            // aapt resource value: 0x7f0900c6
            public const int Layout_Audi_HeadFreq = 2131296454;
            
            // aapt resource value: 0x7f0900c7
            public const int Layout_Audi_Main = 2131296455;
            
            // aapt resource value: 0x7f0900c8
            public const int Layout_Audi_Next = 2131296456;
            
            // aapt resource value: 0x7f0900c9
            public const int Layout_Audi_Prev = 2131296457;
            
            // aapt resource value: 0x7f0900ca
            public const int Layout_Audi_ScrollContainer = 2131296458;
            
            // aapt resource value: 0x7f0900cb
            public const int Layout_Audi_TailFreq = 2131296459;
            
            // aapt resource value: 0x7f0900cc
            public const int Layout_Audi_ValFreq = 2131296460;
            
            // aapt resource value: 0x7f0900cd
            public const int Layout_Audi_YAxis = 2131296461;
            
            // aapt resource value: 0x7f0900ce
            public const int Layout_Backups = 2131296462;
            
            // aapt resource value: 0x7f0900cf
            public const int Layout_Binaural_Audiogram = 2131296463;
            
            // aapt resource value: 0x7f0900d0
            public const int Layout_Binaural_AudiogramSection = 2131296464;
            
            // aapt resource value: 0x7f0900d1
            public const int Layout_Binaural_HearingSystem = 2131296465;
            
            // aapt resource value: 0x7f0900d2
            public const int Layout_Binaural_HearingSystemLeft = 2131296466;
            
            // aapt resource value: 0x7f0900d3
            public const int Layout_Binaural_HearingSystemRight = 2131296467;
            
            // aapt resource value: 0x7f0900d4
            public const int Layout_Binaural_PureTone = 2131296468;
            
            // aapt resource value: 0x7f0900d5
            public const int Layout_Binaural_PuretoneSection = 2131296469;
            
            // aapt resource value: 0x7f0900d6
            public const int Layout_Binaural_SoundProfileLeft = 2131296470;
            
            // aapt resource value: 0x7f0900d7
            public const int Layout_Binaural_SoundProfileRight = 2131296471;
            
            // aapt resource value: 0x7f0900d8
            public const int Layout_CloudOptIn = 2131296472;
            
            // aapt resource value: 0x7f0900d9
            public const int Layout_CloudOptIn_Msg = 2131296473;
            
            // aapt resource value: 0x7f0900da
            public const int Layout_CommonAlert_Buttons = 2131296474;
            
            // aapt resource value: 0x7f0900db
            public const int Layout_CommonAlert_Main = 2131296475;
            
            // aapt resource value: 0x7f0900dc
            public const int Layout_ConsultantLogin_PinCode = 2131296476;
            
            // aapt resource value: 0x7f0900dd
            public const int Layout_Country = 2131296477;
            
            // aapt resource value: 0x7f0900e4
            public const int Layout_CustomerEdit_Container = 2131296484;
            
            // aapt resource value: 0x7f0900e5
            public const int Layout_CustomerInfo_AudiogramExists = 2131296485;
            
            // aapt resource value: 0x7f0900e6
            public const int Layout_CustomerInfo_Continue = 2131296486;
            
            // aapt resource value: 0x7f0900e7
            public const int Layout_CustomerInfo_Delete = 2131296487;
            
            // aapt resource value: 0x7f0900e8
            public const int Layout_CustomerInfo_New = 2131296488;
            
            // aapt resource value: 0x7f0900e9
            public const int Layout_CustomerInfo_Notes = 2131296489;
            
            // aapt resource value: 0x7f0900e3
            public const int Layout_CustomMolds_Switch = 2131296483;
            
            // aapt resource value: 0x7f0900de
            public const int Layout_Cust_ActionControl = 2131296478;
            
            // aapt resource value: 0x7f0900df
            public const int Layout_Cust_Continue = 2131296479;
            
            // aapt resource value: 0x7f0900e0
            public const int Layout_Cust_Delete = 2131296480;
            
            // aapt resource value: 0x7f0900e1
            public const int Layout_Cust_Index = 2131296481;
            
            // aapt resource value: 0x7f0900e2
            public const int Layout_Cust_Main = 2131296482;
            
            // aapt resource value: 0x7f0900ea
            public const int Layout_Detail = 2131296490;
            
            // aapt resource value: 0x7f0900eb
            public const int Layout_Dob = 2131296491;
            
            // aapt resource value: 0x7f0900ec
            public const int Layout_Email = 2131296492;
            
            // aapt resource value: 0x7f0900ed
            public const int Layout_ExtendedSettings = 2131296493;
            
            // aapt resource value: 0x7f0900ee
            public const int Layout_ExtendedSettings_Equalizer = 2131296494;
            
            // aapt resource value: 0x7f0900ef
            public const int Layout_ExtendedSettings_Speech = 2131296495;
            
            // aapt resource value: 0x7f0900f0
            public const int Layout_ExtendedSettings_Txt = 2131296496;
            
            // aapt resource value: 0x7f0900f1
            public const int Layout_ExtendedSettings_Voice = 2131296497;
            
            // aapt resource value: 0x7f0900f2
            public const int Layout_FirstName = 2131296498;
            
            // aapt resource value: 0x7f0900f3
            public const int Layout_FittingInfo = 2131296499;
            
            // aapt resource value: 0x7f0900f4
            public const int Layout_FittingInfo_Image = 2131296500;
            
            // aapt resource value: 0x7f0900f5
            public const int Layout_FittingInfo_Instruction = 2131296501;
            
            // aapt resource value: 0x7f0900f6
            public const int Layout_FittingInfo_PagerIndicator = 2131296502;
            
            // aapt resource value: 0x7f0900f7
            public const int Layout_Fitting_EnterAudiogram = 2131296503;
            
            // aapt resource value: 0x7f0900f8
            public const int Layout_Fitting_Puretone = 2131296504;
            
            // aapt resource value: 0x7f0900f9
            public const int Layout_FourBand_1KHzSlider = 2131296505;
            
            // aapt resource value: 0x7f0900fa
            public const int Layout_FourBand_2KHzSlider = 2131296506;
            
            // aapt resource value: 0x7f0900fb
            public const int Layout_FourBand_4kHzSlider = 2131296507;
            
            // aapt resource value: 0x7f0900fc
            public const int Layout_FourBand_500HzSlider = 2131296508;
            
            // aapt resource value: 0x7f0900fd
            public const int Layout_FourBand_Apply = 2131296509;
            
            // aapt resource value: 0x7f0900fe
            public const int Layout_FourBand_Buttons = 2131296510;
            
            // aapt resource value: 0x7f0900ff
            public const int Layout_FourBand_Canvas = 2131296511;
            
            // aapt resource value: 0x7f090100
            public const int Layout_FourBand_Freq = 2131296512;
            
            // aapt resource value: 0x7f090101
            public const int Layout_FourBand_Freq_1 = 2131296513;
            
            // aapt resource value: 0x7f090102
            public const int Layout_FourBand_OwnVoice = 2131296514;
            
            // aapt resource value: 0x7f090103
            public const int Layout_FourBand_ReduceFeedback = 2131296515;
            
            // aapt resource value: 0x7f090104
            public const int Layout_FourBand_Speech = 2131296516;
            
            // aapt resource value: 0x7f090105
            public const int Layout_FourBand_YAxis = 2131296517;
            
            // aapt resource value: 0x7f090106
            public const int Layout_HIMoreInfo_Heading2Content = 2131296518;
            
            // aapt resource value: 0x7f090108
            public const int Layout_HiPairing = 2131296520;
            
            // aapt resource value: 0x7f090109
            public const int Layout_HiPairingStart = 2131296521;
            
            // aapt resource value: 0x7f09010a
            public const int Layout_HiPairing_Msg = 2131296522;
            
            // aapt resource value: 0x7f090107
            public const int Layout_HISelection = 2131296519;
            
            // aapt resource value: 0x7f09010b
            public const int Layout_HiTailoringList = 2131296523;
            
            // aapt resource value: 0x7f09010c
            public const int Layout_HiTailoringList_ListAndText = 2131296524;
            
            // aapt resource value: 0x7f09010d
            public const int Layout_Imprint = 2131296525;
            
            // aapt resource value: 0x7f09010e
            public const int Layout_InitialStartup = 2131296526;
            
            // aapt resource value: 0x7f09010f
            public const int Layout_Language = 2131296527;
            
            // aapt resource value: 0x7f090110
            public const int Layout_Language_Row = 2131296528;
            
            // aapt resource value: 0x7f090111
            public const int Layout_LastName = 2131296529;
            
            // aapt resource value: 0x7f090112
            public const int Layout_LeftSpace = 2131296530;
            
            // aapt resource value: 0x7f090113
            public const int Layout_Legitimation = 2131296531;
            
            // aapt resource value: 0x7f090114
            public const int Layout_Legitimation_Msg = 2131296532;
            
            // aapt resource value: 0x7f090115
            public const int Layout_List = 2131296533;
            
            // aapt resource value: 0x7f090116
            public const int Layout_ListCustomers = 2131296534;
            
            // aapt resource value: 0x7f090117
            public const int Layout_ListDevices = 2131296535;
            
            // aapt resource value: 0x7f090118
            public const int Layout_ListHeadphones = 2131296536;
            
            // aapt resource value: 0x7f090119
            public const int Layout_ListHis = 2131296537;
            
            // aapt resource value: 0x7f09011a
            public const int Layout_Master = 2131296538;
            
            // aapt resource value: 0x7f09011b
            public const int Layout_Monaural_Audiogram = 2131296539;
            
            // aapt resource value: 0x7f09011c
            public const int Layout_Monaural_AudiogramSection = 2131296540;
            
            // aapt resource value: 0x7f09011d
            public const int Layout_Monaural_HearingSystem = 2131296541;
            
            // aapt resource value: 0x7f09011e
            public const int Layout_Monaural_NextEar = 2131296542;
            
            // aapt resource value: 0x7f09011f
            public const int Layout_Monaural_PureTone = 2131296543;
            
            // aapt resource value: 0x7f090120
            public const int Layout_Monaural_PuretoneSection = 2131296544;
            
            // aapt resource value: 0x7f090121
            public const int Layout_Monaural_SoundProfile = 2131296545;
            
            // aapt resource value: 0x7f090122
            public const int Layout_Phone = 2131296546;
            
            // aapt resource value: 0x7f090123
            public const int Layout_PinSetup_PinInput = 2131296547;
            
            // aapt resource value: 0x7f090124
            public const int Layout_PureToneInst = 2131296548;
            
            // aapt resource value: 0x7f090125
            public const int Layout_PureToneInst_AmbNoise = 2131296549;
            
            // aapt resource value: 0x7f090126
            public const int Layout_PureToneInst_Instruction = 2131296550;
            
            // aapt resource value: 0x7f090127
            public const int Layout_PureToneInst_PagerIndicator = 2131296551;
            
            // aapt resource value: 0x7f090128
            public const int Layout_PureToneTest = 2131296552;
            
            // aapt resource value: 0x7f090129
            public const int Layout_PureToneTest_PagerIndicator = 2131296553;
            
            // aapt resource value: 0x7f09012a
            public const int Layout_PureToneTest_Slider = 2131296554;
            
            // aapt resource value: 0x7f09012b
            public const int Layout_RightSpace = 2131296555;
            
            // aapt resource value: 0x7f09012c
            public const int Layout_SideSelection_Left = 2131296556;
            
            // aapt resource value: 0x7f09012d
            public const int Layout_SideSelection_Right = 2131296557;
            
            // aapt resource value: 0x7f09012e
            public const int Layout_SoundComfort_ActionBar = 2131296558;
            
            // aapt resource value: 0x7f09012f
            public const int Layout_SoundComfort_Close = 2131296559;
            
            // aapt resource value: 0x7f090130
            public const int Layout_SoundComfort_Confirmation = 2131296560;
            
            // aapt resource value: 0x7f090131
            public const int Layout_SoundComfort_ConfirmationMsg = 2131296561;
            
            // aapt resource value: 0x7f090132
            public const int Layout_SoundComfort_Equalizer = 2131296562;
            
            // aapt resource value: 0x7f090133
            public const int Layout_SoundComfort_EqualizerMain = 2131296563;
            
            // aapt resource value: 0x7f090134
            public const int Layout_SoundComfort_Main = 2131296564;
            
            // aapt resource value: 0x7f090135
            public const int Layout_SoundComfort_Msg = 2131296565;
            
            // aapt resource value: 0x7f090136
            public const int Layout_SoundComfort_NextEar = 2131296566;
            
            // aapt resource value: 0x7f090137
            public const int Layout_SoundComfort_Sound = 2131296567;
            
            // aapt resource value: 0x7f090138
            public const int Layout_SoundComfort_SoundProfile = 2131296568;
            
            // aapt resource value: 0x7f090139
            public const int Layout_SoundComfort_Sound_1 = 2131296569;
            
            // aapt resource value: 0x7f09013a
            public const int Layout_SoundComfort_Sound_2 = 2131296570;
            
            // aapt resource value: 0x7f09013b
            public const int Layout_SoundComfort_Test = 2131296571;
            
            // aapt resource value: 0x7f09013c
            public const int Layout_SoundComfort_TestMsg = 2131296572;
            
            // aapt resource value: 0x7f09013d
            public const int Layout_SoundComfort_Volume = 2131296573;
            
            // aapt resource value: 0x7f09013e
            public const int Layout_SoundProfile = 2131296574;
            
            // aapt resource value: 0x7f090140
            public const int Layout_Standalone_Instruction = 2131296576;
            
            // aapt resource value: 0x7f09013f
            public const int Layout_StandAlone_Puretone = 2131296575;
            
            // aapt resource value: 0x7f090141
            public const int Layout_Statistics_Datepicker = 2131296577;
            
            // aapt resource value: 0x7f090142
            public const int Layout_Statistics_Range = 2131296578;
            
            // aapt resource value: 0x7f09030d
            public const int left = 2131297037;
            
            // aapt resource value: 0x7f09030e
            public const int light = 2131297038;
            
            // aapt resource value: 0x7f09030f
            public const int line1 = 2131297039;
            
            // aapt resource value: 0x7f090310
            public const int line3 = 2131297040;
            
            // aapt resource value: 0x7f090145
            public const int Linear_Toolbar_Base = 2131296581;
            
            // aapt resource value: 0x7f090144
            public const int Line_Horizontal_AboveHeadphoneList = 2131296580;
            
            // aapt resource value: 0x7f090143
            public const int Line_Horizontal_AboveHIList = 2131296579;
            
            // aapt resource value: 0x7f090311
            public const int listMode = 2131297041;
            
            // aapt resource value: 0x7f090146
            public const int ListRow_Horizontal = 2131296582;
            
            // aapt resource value: 0x7f090147
            public const int List_BackupSelection = 2131296583;
            
            // aapt resource value: 0x7f090148
            public const int List_Backup_Files = 2131296584;
            
            // aapt resource value: 0x7f090149
            public const int List_BrandUpdate = 2131296585;
            
            // aapt resource value: 0x7f09014a
            public const int List_CouplingSelection = 2131296586;
            
            // aapt resource value: 0x7f09014b
            public const int List_Cust = 2131296587;
            
            // aapt resource value: 0x7f090312
            public const int list_FAQs_ListView = 2131297042;
            
            // aapt resource value: 0x7f09014d
            public const int List_HiListTailoring_HiList = 2131296589;
            
            // aapt resource value: 0x7f09014c
            public const int List_HISelection = 2131296588;
            
            // aapt resource value: 0x7f090314
            public const int list_item = 2131297044;
            
            // aapt resource value: 0x7f09014e
            public const int List_Language_Languages = 2131296590;
            
            // aapt resource value: 0x7f09014f
            public const int List_Statistics_His = 2131296591;
            
            // aapt resource value: 0x7f090150
            public const int List_Statistics_ListOfHi = 2131296592;
            
            // aapt resource value: 0x7f090151
            public const int List_SupportedDevice_Devices = 2131296593;
            
            // aapt resource value: 0x7f090152
            public const int List_SupportedDevice_Headphones = 2131296594;
            
            // aapt resource value: 0x7f090313
            public const int list_Supported_His = 2131297043;
            
            // aapt resource value: 0x7f090315
            public const int main_appbar = 2131297045;
            
            // aapt resource value: 0x7f090316
            public const int main_scrollview = 2131297046;
            
            // aapt resource value: 0x7f090317
            public const int main_tablayout = 2131297047;
            
            // aapt resource value: 0x7f090318
            public const int main_toolbar = 2131297048;
            
            // aapt resource value: 0x7f090319
            public const int masked = 2131297049;
            
            // aapt resource value: 0x7f09031a
            public const int media_actions = 2131297050;
            
            // aapt resource value: 0x7f09031b
            public const int message = 2131297051;
            
            // aapt resource value: 0x7f090153
            public const int META = 2131296595;
            
            // aapt resource value: 0x7f09031c
            public const int middle = 2131297052;
            
            // aapt resource value: 0x7f09031d
            public const int mini = 2131297053;
            
            // aapt resource value: 0x7f09031e
            public const int mr_art = 2131297054;
            
            // aapt resource value: 0x7f09031f
            public const int mr_chooser_list = 2131297055;
            
            // aapt resource value: 0x7f090320
            public const int mr_chooser_route_desc = 2131297056;
            
            // aapt resource value: 0x7f090321
            public const int mr_chooser_route_icon = 2131297057;
            
            // aapt resource value: 0x7f090322
            public const int mr_chooser_route_name = 2131297058;
            
            // aapt resource value: 0x7f090323
            public const int mr_chooser_title = 2131297059;
            
            // aapt resource value: 0x7f090324
            public const int mr_close = 2131297060;
            
            // aapt resource value: 0x7f090325
            public const int mr_control_divider = 2131297061;
            
            // aapt resource value: 0x7f090326
            public const int mr_control_playback_ctrl = 2131297062;
            
            // aapt resource value: 0x7f090327
            public const int mr_control_subtitle = 2131297063;
            
            // aapt resource value: 0x7f090328
            public const int mr_control_title = 2131297064;
            
            // aapt resource value: 0x7f090329
            public const int mr_control_title_container = 2131297065;
            
            // aapt resource value: 0x7f09032a
            public const int mr_custom_control = 2131297066;
            
            // aapt resource value: 0x7f09032b
            public const int mr_default_control = 2131297067;
            
            // aapt resource value: 0x7f09032c
            public const int mr_dialog_area = 2131297068;
            
            // aapt resource value: 0x7f09032d
            public const int mr_expandable_area = 2131297069;
            
            // aapt resource value: 0x7f09032e
            public const int mr_group_expand_collapse = 2131297070;
            
            // aapt resource value: 0x7f09032f
            public const int mr_media_main_control = 2131297071;
            
            // aapt resource value: 0x7f090330
            public const int mr_name = 2131297072;
            
            // aapt resource value: 0x7f090331
            public const int mr_playback_control = 2131297073;
            
            // aapt resource value: 0x7f090332
            public const int mr_title_bar = 2131297074;
            
            // aapt resource value: 0x7f090333
            public const int mr_volume_control = 2131297075;
            
            // aapt resource value: 0x7f090334
            public const int mr_volume_group_list = 2131297076;
            
            // aapt resource value: 0x7f090335
            public const int mr_volume_item_icon = 2131297077;
            
            // aapt resource value: 0x7f090336
            public const int mr_volume_slider = 2131297078;
            
            // aapt resource value: 0x7f090337
            public const int multiply = 2131297079;
            
            // aapt resource value: 0x7f090338
            public const int navigation_header_container = 2131297080;
            
            // aapt resource value: 0x7f090339
            public const int never = 2131297081;
            
            // aapt resource value: 0x7f09033a
            public const int none = 2131297082;
            
            // aapt resource value: 0x7f09033b
            public const int normal = 2131297083;
            
            // aapt resource value: 0x7f09033c
            public const int notification_background = 2131297084;
            
            // aapt resource value: 0x7f09033d
            public const int notification_main_column = 2131297085;
            
            // aapt resource value: 0x7f09033e
            public const int notification_main_column_container = 2131297086;
            
            // aapt resource value: 0x7f090154
            public const int NumberPicker = 2131296596;
            
            // aapt resource value: 0x7f090155
            public const int Overlay_Binaural_HearingSystem = 2131296597;
            
            // aapt resource value: 0x7f090156
            public const int Overlay_Binaural_Soundprofile = 2131296598;
            
            // aapt resource value: 0x7f090157
            public const int Overlay_BusySpinner = 2131296599;
            
            // aapt resource value: 0x7f090158
            public const int Overlay_Monaural_HearingSystem = 2131296600;
            
            // aapt resource value: 0x7f090159
            public const int Overlay_Monaural_SoundProfile = 2131296601;
            
            // aapt resource value: 0x7f09015a
            public const int Pager_Customer = 2131296602;
            
            // aapt resource value: 0x7f09015b
            public const int Pager_FittingInfo = 2131296603;
            
            // aapt resource value: 0x7f09015c
            public const int Pager_PureToneInst = 2131296604;
            
            // aapt resource value: 0x7f09015d
            public const int Pager_PureToneTest = 2131296605;
            
            // aapt resource value: 0x7f09033f
            public const int parallax = 2131297087;
            
            // aapt resource value: 0x7f090340
            public const int parentPanel = 2131297088;
            
            // aapt resource value: 0x7f090341
            public const int parent_matrix = 2131297089;
            
            // aapt resource value: 0x7f09015e
            public const int Pbar_Overlay_Spinner = 2131296606;
            
            // aapt resource value: 0x7f090342
            public const int pin = 2131297090;
            
            // aapt resource value: 0x7f090343
            public const int progressBarOverlay = 2131297091;
            
            // aapt resource value: 0x7f090344
            public const int progressBarOverlayFourBandEqualizer = 2131297092;
            
            // aapt resource value: 0x7f09015f
            public const int ProgressBar_Overlay_Sound_Comfort_Ext_Settings = 2131296607;
            
            // aapt resource value: 0x7f090160
            public const int Progress_Bar_Extended_Test = 2131296608;
            
            // aapt resource value: 0x7f090345
            public const int progress_circular = 2131297093;
            
            // aapt resource value: 0x7f090346
            public const int progress_horizontal = 2131297094;
            
            // aapt resource value: 0x7f090161
            public const int PureToneTest_CanvasView = 2131296609;
            
            // aapt resource value: 0x7f090347
            public const int radio = 2131297095;
            
            // aapt resource value: 0x7f090162
            public const int RdBtn_AudiReentry_Left = 2131296610;
            
            // aapt resource value: 0x7f090163
            public const int RdBtn_AudiReentry_Right = 2131296611;
            
            // aapt resource value: 0x7f090164
            public const int RdBtn_Audi_Left = 2131296612;
            
            // aapt resource value: 0x7f090165
            public const int RdBtn_Audi_Right = 2131296613;
            
            // aapt resource value: 0x7f090166
            public const int RdBtn_Cust_List = 2131296614;
            
            // aapt resource value: 0x7f090167
            public const int RdBtn_Cust_New = 2131296615;
            
            // aapt resource value: 0x7f090168
            public const int RdBtn_SoundComfort_Left = 2131296616;
            
            // aapt resource value: 0x7f090169
            public const int RdBtn_SoundComfort_Right = 2131296617;
            
            // aapt resource value: 0x7f09016a
            public const int RdGrp_AudiReentry_EarSide = 2131296618;
            
            // aapt resource value: 0x7f09016b
            public const int RdGrp_Audi_EarSide = 2131296619;
            
            // aapt resource value: 0x7f09016c
            public const int RdGrp_Cust_NewList = 2131296620;
            
            // aapt resource value: 0x7f09016d
            public const int RdGrp_SoundComfort_EarSide = 2131296621;
            
            // aapt resource value: 0x7f090348
            public const int relativeLayout1 = 2131297096;
            
            // aapt resource value: 0x7f090349
            public const int right = 2131297097;
            
            // aapt resource value: 0x7f09034a
            public const int right_icon = 2131297098;
            
            // aapt resource value: 0x7f09034b
            public const int right_side = 2131297099;
            
            // aapt resource value: 0x7f09034c
            public const int save_image_matrix = 2131297100;
            
            // aapt resource value: 0x7f09034d
            public const int save_non_transition_alpha = 2131297101;
            
            // aapt resource value: 0x7f09034e
            public const int save_scale_type = 2131297102;
            
            // aapt resource value: 0x7f09034f
            public const int screen = 2131297103;
            
            // aapt resource value: 0x7f090350
            public const int scroll = 2131297104;
            
            // aapt resource value: 0x7f090354
            public const int scrollable = 2131297108;
            
            // aapt resource value: 0x7f090351
            public const int scrollIndicatorDown = 2131297105;
            
            // aapt resource value: 0x7f090352
            public const int scrollIndicatorUp = 2131297106;
            
            // aapt resource value: 0x7f090353
            public const int scrollView = 2131297107;
            
            // aapt resource value: 0x7f090170
            public const int ScrollView_Binaural = 2131296624;
            
            // aapt resource value: 0x7f090171
            public const int ScrollView_Cust = 2131296625;
            
            // aapt resource value: 0x7f090172
            public const int ScrollView_Monaural = 2131296626;
            
            // aapt resource value: 0x7f090173
            public const int ScrollView_Settings = 2131296627;
            
            // aapt resource value: 0x7f090174
            public const int ScrollView_SoundComfort = 2131296628;
            
            // aapt resource value: 0x7f090175
            public const int ScrollView_SupportedList = 2131296629;
            
            // aapt resource value: 0x7f090355
            public const int search_badge = 2131297109;
            
            // aapt resource value: 0x7f090356
            public const int search_bar = 2131297110;
            
            // aapt resource value: 0x7f090176
            public const int Search_Bar_Country = 2131296630;
            
            // aapt resource value: 0x7f090357
            public const int search_button = 2131297111;
            
            // aapt resource value: 0x7f090358
            public const int search_close_btn = 2131297112;
            
            // aapt resource value: 0x7f090359
            public const int search_edit_frame = 2131297113;
            
            // aapt resource value: 0x7f09035a
            public const int search_go_btn = 2131297114;
            
            // aapt resource value: 0x7f09035b
            public const int search_mag_icon = 2131297115;
            
            // aapt resource value: 0x7f09035c
            public const int search_plate = 2131297116;
            
            // aapt resource value: 0x7f09035d
            public const int search_src_text = 2131297117;
            
            // aapt resource value: 0x7f09035e
            public const int search_voice_btn = 2131297118;
            
            // aapt resource value: 0x7f090181
            public const int Seekbar_PureToneTest = 2131296641;
            
            // aapt resource value: 0x7f090182
            public const int Seekbar_SoundComfort_Sharp = 2131296642;
            
            // aapt resource value: 0x7f090183
            public const int Seekbar_SoundComfort_Volume = 2131296643;
            
            // aapt resource value: 0x7f090184
            public const int Seekbar_Volume = 2131296644;
            
            // aapt resource value: 0x7f090177
            public const int Seek_Audi_1KHz = 2131296631;
            
            // aapt resource value: 0x7f090178
            public const int Seek_Audi_250Hz = 2131296632;
            
            // aapt resource value: 0x7f090179
            public const int Seek_Audi_2KHz = 2131296633;
            
            // aapt resource value: 0x7f09017a
            public const int Seek_Audi_4KHz = 2131296634;
            
            // aapt resource value: 0x7f09017b
            public const int Seek_Audi_500Hz = 2131296635;
            
            // aapt resource value: 0x7f09017c
            public const int Seek_Audi_8KHz = 2131296636;
            
            // aapt resource value: 0x7f09017d
            public const int Seek_FourBand_1KHz = 2131296637;
            
            // aapt resource value: 0x7f09017e
            public const int Seek_FourBand_2KHz = 2131296638;
            
            // aapt resource value: 0x7f09017f
            public const int Seek_FourBand_4KHz = 2131296639;
            
            // aapt resource value: 0x7f090180
            public const int Seek_FourBand_500Hz = 2131296640;
            
            // aapt resource value: 0x7f09035f
            public const int select_dialog_listview = 2131297119;
            
            // aapt resource value: 0x7f090185
            public const int Separator_Audi = 2131296645;
            
            // aapt resource value: 0x7f090360
            public const int shellcontent_appbar = 2131297120;
            
            // aapt resource value: 0x7f090361
            public const int shellcontent_scrollview = 2131297121;
            
            // aapt resource value: 0x7f090362
            public const int shellcontent_toolbar = 2131297122;
            
            // aapt resource value: 0x7f09016e
            public const int SHIFT = 2131296622;
            
            // aapt resource value: 0x7f090363
            public const int shortcut = 2131297123;
            
            // aapt resource value: 0x7f090364
            public const int showCustom = 2131297124;
            
            // aapt resource value: 0x7f090365
            public const int showHome = 2131297125;
            
            // aapt resource value: 0x7f090366
            public const int showTitle = 2131297126;
            
            // aapt resource value: 0x7f090367
            public const int smallLabel = 2131297127;
            
            // aapt resource value: 0x7f090368
            public const int snackbar_action = 2131297128;
            
            // aapt resource value: 0x7f090369
            public const int snackbar_text = 2131297129;
            
            // aapt resource value: 0x7f09036a
            public const int snap = 2131297130;
            
            // aapt resource value: 0x7f09036b
            public const int spacer = 2131297131;
            
            // aapt resource value: 0x7f09036c
            public const int split_action_bar = 2131297132;
            
            // aapt resource value: 0x7f09036d
            public const int src_atop = 2131297133;
            
            // aapt resource value: 0x7f09036e
            public const int src_in = 2131297134;
            
            // aapt resource value: 0x7f09036f
            public const int src_over = 2131297135;
            
            // aapt resource value: 0x7f090370
            public const int standard = 2131297136;
            
            // aapt resource value: 0x7f090371
            public const int start = 2131297137;
            
            // aapt resource value: 0x7f090372
            public const int statistics_tablayout = 2131297138;
            
            // aapt resource value: 0x7f090373
            public const int status_bar_latest_event_content = 2131297139;
            
            // aapt resource value: 0x7f090374
            public const int submenuarrow = 2131297140;
            
            // aapt resource value: 0x7f090375
            public const int submit_area = 2131297141;
            
            // aapt resource value: 0x7f090187
            public const int Switch_CustomMolds_UseMolds = 2131296647;
            
            // aapt resource value: 0x7f090186
            public const int Switch_Cust_ExisitingAudiogram = 2131296646;
            
            // aapt resource value: 0x7f090188
            public const int Switch_HiTailoring_EnableHi = 2131296648;
            
            // aapt resource value: 0x7f090189
            public const int Switch_Settings_CloudOpt = 2131296649;
            
            // aapt resource value: 0x7f09018a
            public const int Switch_Settings_Omniture = 2131296650;
            
            // aapt resource value: 0x7f09018b
            public const int Switch_Settings_UseMolds = 2131296651;
            
            // aapt resource value: 0x7f09018c
            public const int Switch_ShowAll = 2131296652;
            
            // aapt resource value: 0x7f09016f
            public const int SYM = 2131296623;
            
            // aapt resource value: 0x7f090376
            public const int tabLayout = 2131297142;
            
            // aapt resource value: 0x7f090190
            public const int TableLayout_NewCustomer = 2131296656;
            
            // aapt resource value: 0x7f090377
            public const int tabMode = 2131297143;
            
            // aapt resource value: 0x7f09018d
            public const int Tab_Cutomer_ClientList = 2131296653;
            
            // aapt resource value: 0x7f09018e
            public const int Tab_Cutomer_Info = 2131296654;
            
            // aapt resource value: 0x7f09018f
            public const int Tab_Cutomer_Settings = 2131296655;
            
            // aapt resource value: 0x7f090378
            public const int tab_title = 2131297144;
            
            // aapt resource value: 0x7f090379
            public const int tag_transition_group = 2131297145;
            
            // aapt resource value: 0x7f09037a
            public const int text = 2131297146;
            
            // aapt resource value: 0x7f09037b
            public const int text2 = 2131297147;
            
            // aapt resource value: 0x7f090381
            public const int textinput_counter = 2131297153;
            
            // aapt resource value: 0x7f090382
            public const int textinput_error = 2131297154;
            
            // aapt resource value: 0x7f09037c
            public const int textSpacerNoButtons = 2131297148;
            
            // aapt resource value: 0x7f09037d
            public const int textSpacerNoTitle = 2131297149;
            
            // aapt resource value: 0x7f090191
            public const int TextView_Caution = 2131296657;
            
            // aapt resource value: 0x7f090192
            public const int TextView_CheckBoxMessage = 2131296658;
            
            // aapt resource value: 0x7f090193
            public const int TextView_ConsultantLogin_AcceptPrivacyPolicy = 2131296659;
            
            // aapt resource value: 0x7f090194
            public const int TextView_DialogMessage = 2131296660;
            
            // aapt resource value: 0x7f090195
            public const int TextView_DialogTitle = 2131296661;
            
            // aapt resource value: 0x7f09037e
            public const int textView_LockMessage = 2131297150;
            
            // aapt resource value: 0x7f090383
            public const int textview_Msg = 2131297155;
            
            // aapt resource value: 0x7f090196
            public const int TextView_Statistics_From = 2131296662;
            
            // aapt resource value: 0x7f090197
            public const int TextView_Statistics_To = 2131296663;
            
            // aapt resource value: 0x7f090198
            public const int TextView_TAndCMessage = 2131296664;
            
            // aapt resource value: 0x7f09037f
            public const int textView_Timer = 2131297151;
            
            // aapt resource value: 0x7f090384
            public const int textview_Title = 2131297156;
            
            // aapt resource value: 0x7f090199
            public const int Text_ConsultantLogin_Error = 2131296665;
            
            // aapt resource value: 0x7f09019a
            public const int Text_ConsultantLogin_Headline = 2131296666;
            
            // aapt resource value: 0x7f09019b
            public const int Text_Forgot_Pin = 2131296667;
            
            // aapt resource value: 0x7f090380
            public const int text_input_password_toggle = 2131297152;
            
            // aapt resource value: 0x7f09019c
            public const int Text_Overlay_Title = 2131296668;
            
            // aapt resource value: 0x7f09019d
            public const int Text_PinSetup_Headline = 2131296669;
            
            // aapt resource value: 0x7f09019e
            public const int Text_PinSetup_SubHeadline = 2131296670;
            
            // aapt resource value: 0x7f09019f
            public const int Text_Statistics_Customer_Headline = 2131296671;
            
            // aapt resource value: 0x7f0901a0
            public const int Text_Statistics_HI_Headline = 2131296672;
            
            // aapt resource value: 0x7f0901a1
            public const int Text_Statistics_Picker = 2131296673;
            
            // aapt resource value: 0x7f090385
            public const int time = 2131297157;
            
            // aapt resource value: 0x7f090386
            public const int title = 2131297158;
            
            // aapt resource value: 0x7f090387
            public const int titleDividerNoCustom = 2131297159;
            
            // aapt resource value: 0x7f090388
            public const int title_template = 2131297160;
            
            // aapt resource value: 0x7f090389
            public const int toolbar1 = 2131297161;
            
            // aapt resource value: 0x7f09038a
            public const int top = 2131297162;
            
            // aapt resource value: 0x7f09038b
            public const int topPanel = 2131297163;
            
            // aapt resource value: 0x7f0901a2
            public const int Top_Space_Info = 2131296674;
            
            // aapt resource value: 0x7f0901a3
            public const int Top_Space_Settings = 2131296675;
            
            // aapt resource value: 0x7f09038c
            public const int touch_outside = 2131297164;
            
            // aapt resource value: 0x7f09038d
            public const int transition_current_scene = 2131297165;
            
            // aapt resource value: 0x7f09038e
            public const int transition_layout_save = 2131297166;
            
            // aapt resource value: 0x7f09038f
            public const int transition_position = 2131297167;
            
            // aapt resource value: 0x7f090390
            public const int transition_scene_layoutid_cache = 2131297168;
            
            // aapt resource value: 0x7f090391
            public const int transition_transform = 2131297169;
            
            // aapt resource value: 0x7f0901a4
            public const int Txt_ActionBar_DetailTitle = 2131296676;
            
            // aapt resource value: 0x7f0901a5
            public const int Txt_ActionBar_Title = 2131296677;
            
            // aapt resource value: 0x7f0901a6
            public const int Txt_AppInfo_Msg = 2131296678;
            
            // aapt resource value: 0x7f0901a7
            public const int Txt_AppInfo_Msg1 = 2131296679;
            
            // aapt resource value: 0x7f0901a8
            public const int Txt_AppInfo_Msg2 = 2131296680;
            
            // aapt resource value: 0x7f0901a9
            public const int Txt_AppInfo_Msg3 = 2131296681;
            
            // aapt resource value: 0x7f0901aa
            public const int Txt_AppInfo_ReadImpInfo = 2131296682;
            
            // aapt resource value: 0x7f0901ab
            public const int Txt_AppInfo_ReadTermsAndConditions = 2131296683;
            
            // aapt resource value: 0x7f0901ac
            public const int Txt_AudiReentry_1KHzHead = 2131296684;
            
            // aapt resource value: 0x7f0901ad
            public const int Txt_AudiReentry_1KHzTail = 2131296685;
            
            // aapt resource value: 0x7f0901ae
            public const int Txt_AudiReentry_1KHzVal = 2131296686;
            
            // aapt resource value: 0x7f0901af
            public const int Txt_AudiReentry_250HzHead = 2131296687;
            
            // aapt resource value: 0x7f0901b0
            public const int Txt_AudiReentry_250HzTail = 2131296688;
            
            // aapt resource value: 0x7f0901b1
            public const int Txt_AudiReentry_250HzVal = 2131296689;
            
            // aapt resource value: 0x7f0901b2
            public const int Txt_AudiReentry_2KHzHead = 2131296690;
            
            // aapt resource value: 0x7f0901b3
            public const int Txt_AudiReentry_2KHzTail = 2131296691;
            
            // aapt resource value: 0x7f0901b4
            public const int Txt_AudiReentry_2KHzVal = 2131296692;
            
            // aapt resource value: 0x7f0901b5
            public const int Txt_AudiReentry_4KHzHead = 2131296693;
            
            // aapt resource value: 0x7f0901b6
            public const int Txt_AudiReentry_4KHzTail = 2131296694;
            
            // aapt resource value: 0x7f0901b7
            public const int Txt_AudiReentry_4KHzVal = 2131296695;
            
            // aapt resource value: 0x7f0901b8
            public const int Txt_AudiReentry_500HzHead = 2131296696;
            
            // aapt resource value: 0x7f0901b9
            public const int Txt_AudiReentry_500HzTail = 2131296697;
            
            // aapt resource value: 0x7f0901ba
            public const int Txt_AudiReentry_500HzVal = 2131296698;
            
            // aapt resource value: 0x7f0901bb
            public const int Txt_AudiReentry_8KHzHead = 2131296699;
            
            // aapt resource value: 0x7f0901bc
            public const int Txt_AudiReentry_8KHzTail = 2131296700;
            
            // aapt resource value: 0x7f0901bd
            public const int Txt_AudiReentry_8KHzVal = 2131296701;
            
            // aapt resource value: 0x7f0901be
            public const int Txt_AudiReentry_YAxisUnit = 2131296702;
            
            // aapt resource value: 0x7f0901bf
            public const int Txt_Audi_1KHzHead = 2131296703;
            
            // aapt resource value: 0x7f0901c0
            public const int Txt_Audi_1KHzTail = 2131296704;
            
            // aapt resource value: 0x7f0901c1
            public const int Txt_Audi_1KHzVal = 2131296705;
            
            // aapt resource value: 0x7f0901c2
            public const int Txt_Audi_250HzHead = 2131296706;
            
            // aapt resource value: 0x7f0901c3
            public const int Txt_Audi_250HzTail = 2131296707;
            
            // aapt resource value: 0x7f0901c4
            public const int Txt_Audi_250HzVal = 2131296708;
            
            // aapt resource value: 0x7f0901c5
            public const int Txt_Audi_2KHzHead = 2131296709;
            
            // aapt resource value: 0x7f0901c6
            public const int Txt_Audi_2KHzTail = 2131296710;
            
            // aapt resource value: 0x7f0901c7
            public const int Txt_Audi_2KHzVal = 2131296711;
            
            // aapt resource value: 0x7f0901c8
            public const int Txt_Audi_4KHzHead = 2131296712;
            
            // aapt resource value: 0x7f0901c9
            public const int Txt_Audi_4KHzTail = 2131296713;
            
            // aapt resource value: 0x7f0901ca
            public const int Txt_Audi_4KHzVal = 2131296714;
            
            // aapt resource value: 0x7f0901cb
            public const int Txt_Audi_500HzHead = 2131296715;
            
            // aapt resource value: 0x7f0901cc
            public const int Txt_Audi_500HzTail = 2131296716;
            
            // aapt resource value: 0x7f0901cd
            public const int Txt_Audi_500HzVal = 2131296717;
            
            // aapt resource value: 0x7f0901ce
            public const int Txt_Audi_8KHzHead = 2131296718;
            
            // aapt resource value: 0x7f0901cf
            public const int Txt_Audi_8KHzTail = 2131296719;
            
            // aapt resource value: 0x7f0901d0
            public const int Txt_Audi_8KHzVal = 2131296720;
            
            // aapt resource value: 0x7f0901d1
            public const int Txt_Audi_YAxisUnit = 2131296721;
            
            // aapt resource value: 0x7f0901d2
            public const int Txt_BackupName = 2131296722;
            
            // aapt resource value: 0x7f0901d3
            public const int Txt_BackupSelection_HeadLine = 2131296723;
            
            // aapt resource value: 0x7f0901d4
            public const int Txt_Backup_Date = 2131296724;
            
            // aapt resource value: 0x7f0901d5
            public const int Txt_Backup_EmptyView = 2131296725;
            
            // aapt resource value: 0x7f0901d6
            public const int Txt_Backup_Name = 2131296726;
            
            // aapt resource value: 0x7f0901d7
            public const int Txt_Binaural_AssembleHearingSystem = 2131296727;
            
            // aapt resource value: 0x7f0901d8
            public const int Txt_Binaural_ConnectHearingSystemLeft = 2131296728;
            
            // aapt resource value: 0x7f0901d9
            public const int Txt_Binaural_ConnectHearingSystemRight = 2131296729;
            
            // aapt resource value: 0x7f0901da
            public const int Txt_Binaural_FitCoupling = 2131296730;
            
            // aapt resource value: 0x7f0901db
            public const int Txt_Binaural_HISelectedLeft = 2131296731;
            
            // aapt resource value: 0x7f0901dc
            public const int Txt_Binaural_HISelectedRight = 2131296732;
            
            // aapt resource value: 0x7f0901dd
            public const int Txt_Binaural_MoldSelectedLeft = 2131296733;
            
            // aapt resource value: 0x7f0901de
            public const int Txt_Binaural_MoldSelectedRight = 2131296734;
            
            // aapt resource value: 0x7f0901df
            public const int Txt_Binaural_SelectHearingSystemLeft = 2131296735;
            
            // aapt resource value: 0x7f0901e0
            public const int Txt_Binaural_SelectHearingSystemRight = 2131296736;
            
            // aapt resource value: 0x7f0901e1
            public const int Txt_Binaural_SelectSoundProfileLeft = 2131296737;
            
            // aapt resource value: 0x7f0901e2
            public const int Txt_Binaural_SelectSoundProfileRight = 2131296738;
            
            // aapt resource value: 0x7f0901e3
            public const int Txt_Binaural_SoundProfileLeft = 2131296739;
            
            // aapt resource value: 0x7f0901e4
            public const int Txt_Binaural_SoundProfileRight = 2131296740;
            
            // aapt resource value: 0x7f0901e5
            public const int Txt_Binaural_TestSpeechComfort = 2131296741;
            
            // aapt resource value: 0x7f0901e6
            public const int Txt_BrandName_Data = 2131296742;
            
            // aapt resource value: 0x7f0901e8
            public const int Txt_Caution = 2131296744;
            
            // aapt resource value: 0x7f0901e9
            public const int Txt_CheckBoxMessage = 2131296745;
            
            // aapt resource value: 0x7f0901ea
            public const int Txt_CloudOptIn_Msg = 2131296746;
            
            // aapt resource value: 0x7f0901eb
            public const int Txt_ClusterDesc = 2131296747;
            
            // aapt resource value: 0x7f0901ec
            public const int Txt_ClusterName = 2131296748;
            
            // aapt resource value: 0x7f0901ed
            public const int Txt_ClusterRecommended = 2131296749;
            
            // aapt resource value: 0x7f0901e7
            public const int Txt_CMessage = 2131296743;
            
            // aapt resource value: 0x7f0901ee
            public const int Txt_CommonAlert_Msg = 2131296750;
            
            // aapt resource value: 0x7f0901ef
            public const int Txt_CommonAlert_Title = 2131296751;
            
            // aapt resource value: 0x7f0901f0
            public const int Txt_CouplingName = 2131296752;
            
            // aapt resource value: 0x7f0901f1
            public const int Txt_CouplingRecommended = 2131296753;
            
            // aapt resource value: 0x7f0901f2
            public const int Txt_CouplingSelection_HeadLine = 2131296754;
            
            // aapt resource value: 0x7f0901f3
            public const int Txt_Coupling_Msg = 2131296755;
            
            // aapt resource value: 0x7f090202
            public const int Txt_CustomerAppInfo_Heading1 = 2131296770;
            
            // aapt resource value: 0x7f090203
            public const int Txt_CustomerAppInfo_Heading2 = 2131296771;
            
            // aapt resource value: 0x7f090204
            public const int Txt_CustomerAppInfo_Heading3 = 2131296772;
            
            // aapt resource value: 0x7f090205
            public const int Txt_CustomerAppInfo_Heading4 = 2131296773;
            
            // aapt resource value: 0x7f090206
            public const int Txt_CustomerAppInfo_Heading5 = 2131296774;
            
            // aapt resource value: 0x7f090207
            public const int Txt_CustomerAppInfo_Heading6 = 2131296775;
            
            // aapt resource value: 0x7f090208
            public const int Txt_CustomerAppInfo_Msg1 = 2131296776;
            
            // aapt resource value: 0x7f090209
            public const int Txt_CustomerAppInfo_Msg2 = 2131296777;
            
            // aapt resource value: 0x7f09020a
            public const int Txt_CustomerAppInfo_Msg3 = 2131296778;
            
            // aapt resource value: 0x7f09020b
            public const int Txt_CustomerAppInfo_Msg4 = 2131296779;
            
            // aapt resource value: 0x7f09020c
            public const int Txt_CustomerAppInfo_Msg5 = 2131296780;
            
            // aapt resource value: 0x7f0901ff
            public const int Txt_CustomMolds_AdvantageMsg = 2131296767;
            
            // aapt resource value: 0x7f090200
            public const int Txt_CustomMolds_IsUsed = 2131296768;
            
            // aapt resource value: 0x7f090201
            public const int Txt_CustomMolds_UsedMsg = 2131296769;
            
            // aapt resource value: 0x7f0901f4
            public const int Txt_Cust_Comment = 2131296756;
            
            // aapt resource value: 0x7f0901f5
            public const int Txt_Cust_Delete = 2131296757;
            
            // aapt resource value: 0x7f0901f6
            public const int Txt_Cust_Dob = 2131296758;
            
            // aapt resource value: 0x7f0901f7
            public const int Txt_Cust_Email = 2131296759;
            
            // aapt resource value: 0x7f0901f8
            public const int Txt_Cust_EmptyView = 2131296760;
            
            // aapt resource value: 0x7f0901f9
            public const int Txt_Cust_ExisitingAudiogram = 2131296761;
            
            // aapt resource value: 0x7f0901fa
            public const int Txt_Cust_ExisitingAudiogramMsg = 2131296762;
            
            // aapt resource value: 0x7f0901fb
            public const int Txt_Cust_FirstName = 2131296763;
            
            // aapt resource value: 0x7f0901fc
            public const int Txt_Cust_LastName = 2131296764;
            
            // aapt resource value: 0x7f0901fd
            public const int Txt_Cust_Name = 2131296765;
            
            // aapt resource value: 0x7f0901fe
            public const int Txt_Cust_Phone = 2131296766;
            
            // aapt resource value: 0x7f09020d
            public const int Txt_Cutomer_ClientList = 2131296781;
            
            // aapt resource value: 0x7f09020e
            public const int Txt_Cutomer_Info = 2131296782;
            
            // aapt resource value: 0x7f09020f
            public const int Txt_Cutomer_Settings = 2131296783;
            
            // aapt resource value: 0x7f090210
            public const int Txt_Error = 2131296784;
            
            // aapt resource value: 0x7f090211
            public const int Txt_ExtendedSettings_ReduceFeedback = 2131296785;
            
            // aapt resource value: 0x7f090212
            public const int Txt_ExtendedSettings_Speech = 2131296786;
            
            // aapt resource value: 0x7f090213
            public const int Txt_ExtendedSettings_Voice = 2131296787;
            
            // aapt resource value: 0x7f090392
            public const int txt_FAQsAnswer_answer = 2131297170;
            
            // aapt resource value: 0x7f090393
            public const int txt_FAQsAnswer_question = 2131297171;
            
            // aapt resource value: 0x7f090394
            public const int txt_FAQs_TextView = 2131297172;
            
            // aapt resource value: 0x7f090214
            public const int Txt_Fitting_AssembleHearingSystem = 2131296788;
            
            // aapt resource value: 0x7f090215
            public const int Txt_Fitting_ConnectHearingSystem = 2131296789;
            
            // aapt resource value: 0x7f090216
            public const int Txt_Fitting_EnterAudiogram = 2131296790;
            
            // aapt resource value: 0x7f090217
            public const int Txt_Fitting_FitCoupling = 2131296791;
            
            // aapt resource value: 0x7f090218
            public const int Txt_Fitting_PureTone = 2131296792;
            
            // aapt resource value: 0x7f090219
            public const int Txt_Fitting_SelectComfortProfile = 2131296793;
            
            // aapt resource value: 0x7f09021a
            public const int Txt_Fitting_SelectHearingSystem = 2131296794;
            
            // aapt resource value: 0x7f09021b
            public const int Txt_Fitting_TestSpeechComfort = 2131296795;
            
            // aapt resource value: 0x7f09021c
            public const int Txt_Footer = 2131296796;
            
            // aapt resource value: 0x7f09021d
            public const int Txt_FourBand_1KHzFreq = 2131296797;
            
            // aapt resource value: 0x7f09021e
            public const int Txt_FourBand_1KHzFreq_1 = 2131296798;
            
            // aapt resource value: 0x7f09021f
            public const int Txt_FourBand_2KHzFreq = 2131296799;
            
            // aapt resource value: 0x7f090220
            public const int Txt_FourBand_2KHzFreq_1 = 2131296800;
            
            // aapt resource value: 0x7f090221
            public const int Txt_FourBand_4KHzFreq = 2131296801;
            
            // aapt resource value: 0x7f090222
            public const int Txt_FourBand_4KHzFreq_1 = 2131296802;
            
            // aapt resource value: 0x7f090223
            public const int Txt_FourBand_500HzFreq = 2131296803;
            
            // aapt resource value: 0x7f090224
            public const int Txt_FourBand_500HzFreq_1 = 2131296804;
            
            // aapt resource value: 0x7f090225
            public const int Txt_FourBand_ReduceFeedback = 2131296805;
            
            // aapt resource value: 0x7f090226
            public const int Txt_FourBand_Speech = 2131296806;
            
            // aapt resource value: 0x7f090227
            public const int Txt_FourBand_Voice = 2131296807;
            
            // aapt resource value: 0x7f090228
            public const int Txt_HIMore = 2131296808;
            
            // aapt resource value: 0x7f090229
            public const int Txt_HIMoreInfo_DataSheet = 2131296809;
            
            // aapt resource value: 0x7f09022a
            public const int Txt_HIMoreInfo_Heading1 = 2131296810;
            
            // aapt resource value: 0x7f09022b
            public const int Txt_HIMoreInfo_Heading2 = 2131296811;
            
            // aapt resource value: 0x7f09022c
            public const int Txt_HIMoreInfo_Heading4 = 2131296812;
            
            // aapt resource value: 0x7f09022d
            public const int Txt_HIName = 2131296813;
            
            // aapt resource value: 0x7f09022e
            public const int Txt_HIRecommended = 2131296814;
            
            // aapt resource value: 0x7f09022f
            public const int Txt_HISelection_HeadLine = 2131296815;
            
            // aapt resource value: 0x7f090230
            public const int Txt_HISelection_ShowAll = 2131296816;
            
            // aapt resource value: 0x7f090231
            public const int Txt_HeadLine = 2131296817;
            
            // aapt resource value: 0x7f090232
            public const int Txt_HeadLine_Customers = 2131296818;
            
            // aapt resource value: 0x7f090233
            public const int Txt_HeadLine_Devices = 2131296819;
            
            // aapt resource value: 0x7f090234
            public const int Txt_HeadLine_Headphones = 2131296820;
            
            // aapt resource value: 0x7f090235
            public const int Txt_HeadLine_His = 2131296821;
            
            // aapt resource value: 0x7f090236
            public const int Txt_HiListTailoring_Msg = 2131296822;
            
            // aapt resource value: 0x7f090237
            public const int Txt_HiListTailoring_TxtLayout = 2131296823;
            
            // aapt resource value: 0x7f090238
            public const int Txt_HiPairingNotSuccessful_Footer = 2131296824;
            
            // aapt resource value: 0x7f090239
            public const int Txt_HiPairingNotSuccessful_Instruction1 = 2131296825;
            
            // aapt resource value: 0x7f09023a
            public const int Txt_HiPairingNotSuccessful_Instruction2 = 2131296826;
            
            // aapt resource value: 0x7f09023b
            public const int Txt_HiPairingNotSuccessful_Instruction3 = 2131296827;
            
            // aapt resource value: 0x7f09023c
            public const int Txt_HiPairingStart_Instruction1 = 2131296828;
            
            // aapt resource value: 0x7f09023d
            public const int Txt_HiPairingStart_Instruction2 = 2131296829;
            
            // aapt resource value: 0x7f09023e
            public const int Txt_HiPairing_Msg = 2131296830;
            
            // aapt resource value: 0x7f09023f
            public const int Txt_HiTailoringRow_HiName = 2131296831;
            
            // aapt resource value: 0x7f090395
            public const int txt_HIs_TextView = 2131297173;
            
            // aapt resource value: 0x7f090240
            public const int Txt_ImpInfo_Msg1 = 2131296832;
            
            // aapt resource value: 0x7f090241
            public const int Txt_ImpInfo_Msg2 = 2131296833;
            
            // aapt resource value: 0x7f090242
            public const int Txt_ImpInfo_Msg3 = 2131296834;
            
            // aapt resource value: 0x7f090243
            public const int Txt_Info_Heading = 2131296835;
            
            // aapt resource value: 0x7f090244
            public const int Txt_Info_Msg = 2131296836;
            
            // aapt resource value: 0x7f090245
            public const int Txt_Info_Msg1 = 2131296837;
            
            // aapt resource value: 0x7f090246
            public const int Txt_Info_Msg2 = 2131296838;
            
            // aapt resource value: 0x7f090247
            public const int Txt_Info_Msg3 = 2131296839;
            
            // aapt resource value: 0x7f090248
            public const int Txt_Info_Msg4 = 2131296840;
            
            // aapt resource value: 0x7f090249
            public const int Txt_Info_Msg5 = 2131296841;
            
            // aapt resource value: 0x7f09024a
            public const int Txt_Info_Msg6 = 2131296842;
            
            // aapt resource value: 0x7f09024b
            public const int Txt_Info_Msg7 = 2131296843;
            
            // aapt resource value: 0x7f09024c
            public const int Txt_Info_Msg8 = 2131296844;
            
            // aapt resource value: 0x7f09024d
            public const int Txt_Info_Msg9 = 2131296845;
            
            // aapt resource value: 0x7f09024e
            public const int Txt_Info_Statistics = 2131296846;
            
            // aapt resource value: 0x7f09024f
            public const int Txt_Lang_EmptyView = 2131296847;
            
            // aapt resource value: 0x7f090250
            public const int Txt_Language_Data = 2131296848;
            
            // aapt resource value: 0x7f090251
            public const int Txt_LastBackup = 2131296849;
            
            // aapt resource value: 0x7f090252
            public const int Txt_Legitimation_Code1 = 2131296850;
            
            // aapt resource value: 0x7f090253
            public const int Txt_Legitimation_Code2 = 2131296851;
            
            // aapt resource value: 0x7f090254
            public const int Txt_Legitimation_Code3 = 2131296852;
            
            // aapt resource value: 0x7f090255
            public const int Txt_Legitimation_Msg = 2131296853;
            
            // aapt resource value: 0x7f090256
            public const int Txt_Legitimation_NeedCode = 2131296854;
            
            // aapt resource value: 0x7f090257
            public const int Txt_Legitimation_SingleSignOn = 2131296855;
            
            // aapt resource value: 0x7f090258
            public const int Txt_Legitimation_Subject = 2131296856;
            
            // aapt resource value: 0x7f090259
            public const int Txt_Legitimation_To = 2131296857;
            
            // aapt resource value: 0x7f09025a
            public const int Txt_ManualConfiguration_Instruction1 = 2131296858;
            
            // aapt resource value: 0x7f09025b
            public const int Txt_ManualConfiguration_Instruction2 = 2131296859;
            
            // aapt resource value: 0x7f09025c
            public const int Txt_ManualConfiguration_Instruction3 = 2131296860;
            
            // aapt resource value: 0x7f09025d
            public const int Txt_ManualConfiguration_Instruction4 = 2131296861;
            
            // aapt resource value: 0x7f09025e
            public const int Txt_MedicalInfo_Heading = 2131296862;
            
            // aapt resource value: 0x7f09025f
            public const int Txt_MedicalInfo_Msg1 = 2131296863;
            
            // aapt resource value: 0x7f090260
            public const int Txt_MedicalInfo_Msg2 = 2131296864;
            
            // aapt resource value: 0x7f090261
            public const int Txt_MedicalInfo_Msg3 = 2131296865;
            
            // aapt resource value: 0x7f090262
            public const int Txt_MedicalInfo_Msg4 = 2131296866;
            
            // aapt resource value: 0x7f090263
            public const int Txt_MedicalInfo_Msg5 = 2131296867;
            
            // aapt resource value: 0x7f090264
            public const int Txt_MedicalInfo_Msg6 = 2131296868;
            
            // aapt resource value: 0x7f090265
            public const int Txt_MedicalInfo_Msg7 = 2131296869;
            
            // aapt resource value: 0x7f090266
            public const int Txt_MedicalInfo_Msg8 = 2131296870;
            
            // aapt resource value: 0x7f090267
            public const int Txt_MedicalInfo_Msg9 = 2131296871;
            
            // aapt resource value: 0x7f090268
            public const int Txt_Message = 2131296872;
            
            // aapt resource value: 0x7f090269
            public const int Txt_Monaural_AssembleHearingSystem = 2131296873;
            
            // aapt resource value: 0x7f09026a
            public const int Txt_Monaural_ComfortProfile = 2131296874;
            
            // aapt resource value: 0x7f09026b
            public const int Txt_Monaural_ConnectHearingSystem = 2131296875;
            
            // aapt resource value: 0x7f09026c
            public const int Txt_Monaural_FitCoupling = 2131296876;
            
            // aapt resource value: 0x7f09026d
            public const int Txt_Monaural_HISelected = 2131296877;
            
            // aapt resource value: 0x7f09026e
            public const int Txt_Monaural_MoldSelected = 2131296878;
            
            // aapt resource value: 0x7f09026f
            public const int Txt_Monaural_NextEar = 2131296879;
            
            // aapt resource value: 0x7f090270
            public const int Txt_Monaural_SelectComfortProfile = 2131296880;
            
            // aapt resource value: 0x7f090271
            public const int Txt_Monaural_SelectHearingSystem = 2131296881;
            
            // aapt resource value: 0x7f090272
            public const int Txt_Monaural_TestSpeechComfort = 2131296882;
            
            // aapt resource value: 0x7f090273
            public const int Txt_PinSetup_ErrorMsg = 2131296883;
            
            // aapt resource value: 0x7f090276
            public const int Txt_PureToneInst_AmbNoise = 2131296886;
            
            // aapt resource value: 0x7f090274
            public const int Txt_PureToneIns_RowData = 2131296884;
            
            // aapt resource value: 0x7f090275
            public const int Txt_PureToneIns_RowHeader = 2131296885;
            
            // aapt resource value: 0x7f090277
            public const int Txt_PureToneTest_FreqWithBg = 2131296887;
            
            // aapt resource value: 0x7f090278
            public const int Txt_PureToneTest_FreqWithoutBg = 2131296888;
            
            // aapt resource value: 0x7f090279
            public const int Txt_Settings_Country = 2131296889;
            
            // aapt resource value: 0x7f09027a
            public const int Txt_Settings_Detail = 2131296890;
            
            // aapt resource value: 0x7f09027b
            public const int Txt_Settings_Detail2 = 2131296891;
            
            // aapt resource value: 0x7f09027c
            public const int Txt_Settings_Detail3 = 2131296892;
            
            // aapt resource value: 0x7f09027d
            public const int Txt_Settings_HITailoring = 2131296893;
            
            // aapt resource value: 0x7f09027e
            public const int Txt_Settings_Msg1 = 2131296894;
            
            // aapt resource value: 0x7f09027f
            public const int Txt_Settings_Msg2 = 2131296895;
            
            // aapt resource value: 0x7f090280
            public const int Txt_Settings_Msg3 = 2131296896;
            
            // aapt resource value: 0x7f090281
            public const int Txt_Settings_Msg3Border = 2131296897;
            
            // aapt resource value: 0x7f090282
            public const int Txt_Settings_Msg4 = 2131296898;
            
            // aapt resource value: 0x7f090283
            public const int Txt_Settings_Msg5 = 2131296899;
            
            // aapt resource value: 0x7f090284
            public const int Txt_Settings_Msg6 = 2131296900;
            
            // aapt resource value: 0x7f090285
            public const int Txt_Settings_Msg7 = 2131296901;
            
            // aapt resource value: 0x7f090286
            public const int Txt_SideSelection_HeadLine1 = 2131296902;
            
            // aapt resource value: 0x7f090287
            public const int Txt_SideSelection_HeadLine2 = 2131296903;
            
            // aapt resource value: 0x7f090288
            public const int Txt_SideSelection_MsgL = 2131296904;
            
            // aapt resource value: 0x7f090289
            public const int Txt_SideSelection_MsgR = 2131296905;
            
            // aapt resource value: 0x7f09028a
            public const int Txt_SideSelection_RecommendedSideL = 2131296906;
            
            // aapt resource value: 0x7f09028b
            public const int Txt_SideSelection_RecommendedSideR = 2131296907;
            
            // aapt resource value: 0x7f09028c
            public const int Txt_SoundComfort_ConfirmationMsg = 2131296908;
            
            // aapt resource value: 0x7f09028d
            public const int Txt_SoundComfort_ConfirmationMsg2 = 2131296909;
            
            // aapt resource value: 0x7f09028e
            public const int Txt_SoundComfort_HeadLine = 2131296910;
            
            // aapt resource value: 0x7f09028f
            public const int Txt_SoundComfort_Msg = 2131296911;
            
            // aapt resource value: 0x7f090290
            public const int Txt_SoundComfort_Sharp = 2131296912;
            
            // aapt resource value: 0x7f090291
            public const int Txt_SoundComfort_SharpL = 2131296913;
            
            // aapt resource value: 0x7f090292
            public const int Txt_SoundComfort_SharpR = 2131296914;
            
            // aapt resource value: 0x7f090293
            public const int Txt_SoundComfort_SoundProfile = 2131296915;
            
            // aapt resource value: 0x7f090294
            public const int Txt_SoundComfort_TestMsg = 2131296916;
            
            // aapt resource value: 0x7f090295
            public const int Txt_SoundComfort_Volume = 2131296917;
            
            // aapt resource value: 0x7f090296
            public const int Txt_SoundProfile = 2131296918;
            
            // aapt resource value: 0x7f090297
            public const int Txt_StandAlone_Continue = 2131296919;
            
            // aapt resource value: 0x7f090298
            public const int Txt_StandAlone_Done = 2131296920;
            
            // aapt resource value: 0x7f090299
            public const int Txt_Statistics_Customers = 2131296921;
            
            // aapt resource value: 0x7f09029a
            public const int Txt_Statistics_CustomersCount = 2131296922;
            
            // aapt resource value: 0x7f09029b
            public const int Txt_Statistics_From_Picker = 2131296923;
            
            // aapt resource value: 0x7f09029c
            public const int Txt_Statistics_HisConfigured = 2131296924;
            
            // aapt resource value: 0x7f09029d
            public const int Txt_Statistics_HisConfiguredCount = 2131296925;
            
            // aapt resource value: 0x7f09029e
            public const int Txt_Statistics_List_HiName = 2131296926;
            
            // aapt resource value: 0x7f09029f
            public const int Txt_Statistics_List_NumberOfHi = 2131296927;
            
            // aapt resource value: 0x7f0902a0
            public const int Txt_Statistics_NumberOfCustomer = 2131296928;
            
            // aapt resource value: 0x7f0902a1
            public const int Txt_Statistics_NumberOfHiConfigured = 2131296929;
            
            // aapt resource value: 0x7f0902a2
            public const int Txt_Statistics_NumberOfReturningCustomer = 2131296930;
            
            // aapt resource value: 0x7f0902a3
            public const int Txt_Statistics_ReturningCustomers = 2131296931;
            
            // aapt resource value: 0x7f0902a4
            public const int Txt_Statistics_ReturningCustomersCount = 2131296932;
            
            // aapt resource value: 0x7f0902a5
            public const int Txt_Statistics_Spinner_Item = 2131296933;
            
            // aapt resource value: 0x7f0902a6
            public const int Txt_Statistics_To_Picker = 2131296934;
            
            // aapt resource value: 0x7f0902a7
            public const int Txt_SupportedDevice_Data = 2131296935;
            
            // aapt resource value: 0x7f0902a8
            public const int Txt_VolumeMsg = 2131296936;
            
            // aapt resource value: 0x7f0902a9
            public const int Txt_VolumeTitle = 2131296937;
            
            // aapt resource value: 0x7f090396
            public const int uniform = 2131297174;
            
            // aapt resource value: 0x7f090397
            public const int up = 2131297175;
            
            // aapt resource value: 0x7f090398
            public const int useLogo = 2131297176;
            
            // aapt resource value: 0x7f0902aa
            public const int View_CustomMolds_HorizontalLine1 = 2131296938;
            
            // aapt resource value: 0x7f0902ab
            public const int View_CustomMolds_HorizontalLine2 = 2131296939;
            
            // aapt resource value: 0x7f0902ac
            public const int View_HorizontalLine_AboveApply = 2131296940;
            
            // aapt resource value: 0x7f0902ad
            public const int View_HorizontalLine_AboveTest = 2131296941;
            
            // aapt resource value: 0x7f0902ae
            public const int View_HorizontalLine_AboveYes = 2131296942;
            
            // aapt resource value: 0x7f0902af
            public const int View_HorizontalLine_BelowActionBarDetail = 2131296943;
            
            // aapt resource value: 0x7f0902b0
            public const int View_HorizontalLine_BelowActionBarMaster = 2131296944;
            
            // aapt resource value: 0x7f0902b1
            public const int View_HorizontalLine_BelowApply = 2131296945;
            
            // aapt resource value: 0x7f0902b2
            public const int View_HorizontalLine_BelowTest = 2131296946;
            
            // aapt resource value: 0x7f0902b3
            public const int View_HorizontalLine_BelowYes = 2131296947;
            
            // aapt resource value: 0x7f090399
            public const int view_offset_helper = 2131297177;
            
            // aapt resource value: 0x7f09039a
            public const int visible = 2131297178;
            
            // aapt resource value: 0x7f09039b
            public const int volume_item_container = 2131297179;
            
            // aapt resource value: 0x7f09039c
            public const int webview = 2131297180;
            
            // aapt resource value: 0x7f0902b5
            public const int Webview_Reuse = 2131296949;
            
            // aapt resource value: 0x7f0902b4
            public const int WebView_SSOLayout = 2131296948;
            
            // aapt resource value: 0x7f09039d
            public const int wide = 2131297181;
            
            // aapt resource value: 0x7f09039e
            public const int withText = 2131297182;
            
            // aapt resource value: 0x7f09039f
            public const int wrap_content = 2131297183;
        }
    }
}
#pragma warning restore 1591
