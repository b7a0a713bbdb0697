/*
 * Reports whether the device has a screen lock: either the lock_pattern_autolock secure setting
 * equals 1, or KeyguardManager reports a secure keyguard (PIN, password or pattern).
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Hardware;

namespace Basic.Droid.ApplicationLayer.Utilities
{
    public class Passcode 
    {        
        public bool DoesDeviceHaveSecuritySetup(Context context) 
        {
            // The || short-circuits, so the keyguard check runs only when the pattern setting is
            // not 1.
            return IsPatternSet(context) || IsPassOrPinSet(context);
        }

        private static bool IsPatternSet(Context context) 
        {
            ContentResolver cr = context.ContentResolver;
            try 
            {
                // GetInt without a default value throws SettingNotFoundException when the setting
                // is absent; the catch turns that into false.
                int lockPatternEnable = Settings.Secure.GetInt(cr, "lock_pattern_autolock");
                return lockPatternEnable == 1 /* 1-Yes */;
            } 
            catch (Settings.SettingNotFoundException)
            {
                // Does not have pattern
                return false;
            }
        }
     
        private static bool IsPassOrPinSet(Context context)
        {
            KeyguardManager km = (KeyguardManager)context.GetSystemService(Context.KeyguardService);
            return km.IsKeyguardSecure;
        }
    }
}
