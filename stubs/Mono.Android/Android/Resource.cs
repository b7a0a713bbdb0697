// Stands in for Android (Mono.Android): Android.Resource, the platform's own resources (android.R).
// Android is a host that is not rebuilt: framework layouts are a single TextView, framework colors their values.
namespace Android
{
    public sealed class Resource
    {
        /// <summary>
        /// This helper is not part of Android's Resource class: it reads the package byte of an id,
        /// and 0x01 marks the framework, as in Android's own ids (0x01090003 &gt;&gt; 24 is 1).
        /// </summary>
        internal static bool IsFramework(int id) => (id >> 24) == 0x01;

        public sealed class Id
        {
            public const int Text1 = 0x01020014;
            public const int Text2 = 0x01020015;
            public const int Content = 0x01020002;
            public const int Home = 0x0102002c;
            public const int Icon = 0x01020006;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 0x01090003;
            public const int SimpleListItem2 = 0x01090004;
            public const int SimpleListItemSingleChoice = 0x0109000f;
            public const int SimpleSpinnerItem = 0x01090008;
            public const int SimpleSpinnerDropDownItem = 0x01090009;
            public const int SimpleDropDownItem1Line = 0x0109000a;
        }

        public sealed class Color
        {
            public const int Transparent = 0x0106000d;
            public const int White = 0x01060000;
            public const int Black = 0x0106000c;
        }

        public sealed class Attribute
        {
            public const int ProgressBarStyle = 0x01010077;
            public const int ProgressBarStyleLarge = 0x0101007a;
            public const int ProgressBarStyleHorizontal = 0x01010078;
            public const int StatePressed = 0x010100a7;
            public const int StateFocused = 0x0101009c;
            public const int StateSelected = 0x010100a1;
            public const int StateEnabled = 0x0101009e;
            public const int StateChecked = 0x010100a0;
        }

        public sealed class Animation
        {
            public const int FadeIn = 0x010a0000;
            public const int FadeOut = 0x010a0001;
            public const int SlideInLeft = 0x010a0002;
            public const int SlideOutRight = 0x010a0003;
        }

        public sealed class Drawable
        {
            public const int IcMenuCloseClearCancel = 0x01080038;
            public const int IcDialogAlert = 0x01080027;
            public const int IcDialogInfo = 0x0108009b;
        }

        public sealed class Style
        {
            public const int ThemeBlackNoTitleBar = 0x01030009;
            public const int ThemeDeviceDefaultLightDialog = 0x0103012f;
            public const int ThemeHoloLightDialog = 0x0103006f;
        }

        public sealed class String
        {
            public const int Ok = 0x0104000a;
            public const int Cancel = 0x01040000;
        }
    }

    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string Camera = "android.permission.CAMERA";
            public const string GetAccounts = "android.permission.GET_ACCOUNTS";
            public const string Internet = "android.permission.INTERNET";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
            public const string ModifyAudioSettings = "android.permission.MODIFY_AUDIO_SETTINGS";
            public const string Bluetooth = "android.permission.BLUETOOTH";
            public const string BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN";
        }
    }
}
