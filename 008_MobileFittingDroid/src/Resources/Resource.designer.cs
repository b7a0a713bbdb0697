using System.CodeDom.Compiler;

namespace MobileFitting.Droid
{
    public partial class Resource
    {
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
            // aapt resource value: 0x7f030000
            public static int screenSizeLesserThan600dp = 2130903040;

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
            public static int Gray_GradienBottom = 2130968576;

            // aapt resource value: 0x7f040001
            public static int Gray_GradientTop = 2130968577;

            // aapt resource value: 0x7f040002
            public static int LeftEar_Color = 2130968578;

            // aapt resource value: 0x7f040003
            public static int LeftEar_GradientBottom = 2130968579;

            // aapt resource value: 0x7f040004
            public static int LeftEar_GradientTop = 2130968580;

            // aapt resource value: 0x7f040005
            public static int Main_TextColor = 2130968581;

            // aapt resource value: 0x7f040006
            public static int RightEar_Color = 2130968582;

            // aapt resource value: 0x7f040007
            public static int RightEar_GradientBottom = 2130968583;

            // aapt resource value: 0x7f040008
            public static int RightEar_GradientTop = 2130968584;

            static Color()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Color()
            {
            }
        }

        public class Dimen
        {
            // aapt resource value: 0x7f050001
            public static int Audiogram_YAxisUnit = 2131034113;

            // aapt resource value: 0x7f050000
            public static int AudiogramInput_TextSize = 2131034112;

            static Dimen()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Dimen()
            {
            }
        }

        public class Dimension
        {
            // aapt resource value: 0x7f050001
            public static int Audiogram_YAxisUnit = 2131034113;

            // aapt resource value: 0x7f050000
            public static int AudiogramInput_TextSize = 2131034112;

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
            public static int AppTheme_Scrubber_Progress = 2131099648;

            // aapt resource value: 0x7f060001
            public static int Btn_AudiInput_Border = 2131099649;

            // aapt resource value: 0x7f060002
            public static int Icon_Audiogram_Handle_L = 2131099650;

            // aapt resource value: 0x7f060003
            public static int Icon_Audiogram_Handle_R = 2131099651;

            // aapt resource value: 0x7f060004
            public static int Icon_Audiogram_ScrollLeft_L = 2131099652;

            // aapt resource value: 0x7f060005
            public static int Icon_Audiogram_ScrollLeft_L_Disabled = 2131099653;

            // aapt resource value: 0x7f060006
            public static int Icon_Audiogram_ScrollLeft_L_Pressed = 2131099654;

            // aapt resource value: 0x7f060007
            public static int Icon_Audiogram_ScrollLeft_R = 2131099655;

            // aapt resource value: 0x7f060008
            public static int Icon_Audiogram_ScrollLeft_R_Disabled = 2131099656;

            // aapt resource value: 0x7f060009
            public static int Icon_Audiogram_ScrollLeft_R_Pressed = 2131099657;

            // aapt resource value: 0x7f06000a
            public static int Icon_Audiogram_ScrollRight_L = 2131099658;

            // aapt resource value: 0x7f06000b
            public static int Icon_Audiogram_ScrollRight_L_Disabled = 2131099659;

            // aapt resource value: 0x7f06000c
            public static int Icon_Audiogram_ScrollRight_L_Pressed = 2131099660;

            // aapt resource value: 0x7f06000d
            public static int Icon_Audiogram_ScrollRight_R = 2131099661;

            // aapt resource value: 0x7f06000e
            public static int Icon_Audiogram_ScrollRight_R_Disabled = 2131099662;

            // aapt resource value: 0x7f06000f
            public static int Icon_Audiogram_ScrollRight_R_Pressed = 2131099663;

            // aapt resource value: 0x7f060010
            public static int Icon_Tooltip_Delete_L = 2131099664;

            // aapt resource value: 0x7f060011
            public static int Icon_Tooltip_Delete_R = 2131099665;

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
            // aapt resource value: 0x7f07000a
            public static int Audi_CanvasView = 2131165194;

            // aapt resource value: 0x7f070009
            public static int Audi_InputScroller = 2131165193;

            // aapt resource value: 0x7f07002d
            public static int Btn_NumberPicker_Cancel = 2131165229;

            // aapt resource value: 0x7f07002e
            public static int Btn_NumberPicker_Done = 2131165230;

            // aapt resource value: 0x7f07002b
            public static int ImgBtn_Audi_Delete = 2131165227;

            // aapt resource value: 0x7f070005
            public static int ImgBtn_Audi_Next = 2131165189;

            // aapt resource value: 0x7f070004
            public static int ImgBtn_Audi_Prev = 2131165188;

            // aapt resource value: 0x7f07001f
            public static int Layout_Audi_1KHzSlider = 2131165215;

            // aapt resource value: 0x7f07001d
            public static int Layout_Audi_250HzSlider = 2131165213;

            // aapt resource value: 0x7f070020
            public static int Layout_Audi_2KHzSlider = 2131165216;

            // aapt resource value: 0x7f070021
            public static int Layout_Audi_4KHzSlider = 2131165217;

            // aapt resource value: 0x7f07001e
            public static int Layout_Audi_500HzSlider = 2131165214;

            // aapt resource value: 0x7f070022
            public static int Layout_Audi_8KHzSlider = 2131165218;

            // aapt resource value: 0x7f070003
            public static int Layout_Audi_Container = 2131165187;

            // aapt resource value: 0x7f07002a
            public static int Layout_Audi_Delete = 2131165226;

            // aapt resource value: 0x7f070008
            public static int Layout_Audi_ScrollContainer = 2131165192;

            // aapt resource value: 0x7f070029
            public static int Layout_Audi_ValFreq = 2131165225;

            // aapt resource value: 0x7f070006
            public static int Layout_Audi_YAxis = 2131165190;

            // aapt resource value: 0x7f07002c
            public static int NumberPicker = 2131165228;

            // aapt resource value: 0x7f070025
            public static int Seek_Audi_1KHz = 2131165221;

            // aapt resource value: 0x7f070023
            public static int Seek_Audi_250Hz = 2131165219;

            // aapt resource value: 0x7f070026
            public static int Seek_Audi_2KHz = 2131165222;

            // aapt resource value: 0x7f070027
            public static int Seek_Audi_4KHz = 2131165223;

            // aapt resource value: 0x7f070024
            public static int Seek_Audi_500Hz = 2131165220;

            // aapt resource value: 0x7f070028
            public static int Seek_Audi_8KHz = 2131165224;

            // aapt resource value: 0x7f070001
            public static int textview_Msg = 2131165185;

            // aapt resource value: 0x7f070000
            public static int textView_Timer = 2131165184;

            // aapt resource value: 0x7f070002
            public static int textview_Title = 2131165186;

            // aapt resource value: 0x7f07000d
            public static int Txt_Audi_1KHzHead = 2131165197;

            // aapt resource value: 0x7f070019
            public static int Txt_Audi_1KHzTail = 2131165209;

            // aapt resource value: 0x7f070013
            public static int Txt_Audi_1KHzVal = 2131165203;

            // aapt resource value: 0x7f07000b
            public static int Txt_Audi_250HzHead = 2131165195;

            // aapt resource value: 0x7f070017
            public static int Txt_Audi_250HzTail = 2131165207;

            // aapt resource value: 0x7f070011
            public static int Txt_Audi_250HzVal = 2131165201;

            // aapt resource value: 0x7f07000e
            public static int Txt_Audi_2KHzHead = 2131165198;

            // aapt resource value: 0x7f07001a
            public static int Txt_Audi_2KHzTail = 2131165210;

            // aapt resource value: 0x7f070014
            public static int Txt_Audi_2KHzVal = 2131165204;

            // aapt resource value: 0x7f07000f
            public static int Txt_Audi_4KHzHead = 2131165199;

            // aapt resource value: 0x7f07001b
            public static int Txt_Audi_4KHzTail = 2131165211;

            // aapt resource value: 0x7f070015
            public static int Txt_Audi_4KHzVal = 2131165205;

            // aapt resource value: 0x7f07000c
            public static int Txt_Audi_500HzHead = 2131165196;

            // aapt resource value: 0x7f070018
            public static int Txt_Audi_500HzTail = 2131165208;

            // aapt resource value: 0x7f070012
            public static int Txt_Audi_500HzVal = 2131165202;

            // aapt resource value: 0x7f070010
            public static int Txt_Audi_8KHzHead = 2131165200;

            // aapt resource value: 0x7f07001c
            public static int Txt_Audi_8KHzTail = 2131165212;

            // aapt resource value: 0x7f070016
            public static int Txt_Audi_8KHzVal = 2131165206;

            // aapt resource value: 0x7f070007
            public static int Txt_Audi_YAxisUnit = 2131165191;

            static Id()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id()
            {
            }
        }

        public class Layout
        {
            // aapt resource value: 0x7f020000
            public static int AlertDialog = 2130837504;

            // aapt resource value: 0x7f020001
            public static int AudiogramInputContent = 2130837505;

            // aapt resource value: 0x7f020002
            public static int NumberPickerDialog = 2130837506;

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
