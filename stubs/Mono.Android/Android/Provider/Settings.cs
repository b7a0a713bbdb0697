// Stands in for Android (Mono.Android): Android.Provider.Settings, the system settings. Android is a host that is
// not rebuilt: the device has no secure setting stored, and the settings screens are other apps (intents).
using Android.Content;

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionAddAccountSettings = "android.settings.ADD_ACCOUNT_SETTINGS";
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";

        public static class Secure
        {
            /// <summary>A secure setting as a number; none is stored here, so each is not found, as on a fresh device.</summary>
            public static int GetInt(ContentResolver resolver, string name)
            {
                throw new SettingNotFoundException(name);
            }
        }

        public class SettingNotFoundException : Java.Lang.Exception
        {
            public SettingNotFoundException(string name) : base(name)
            {
            }
        }

        public static class System
        {
            /// <summary>The system settings (the volumes among them).</summary>
            public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://settings/system");
        }
    }
}
