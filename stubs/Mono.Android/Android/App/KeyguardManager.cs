// Stands in for Android (Mono.Android): Android.App.KeyguardManager, the lock screen. Android is a host that is not
// rebuilt: the stand-in device has no screen lock set.
namespace Android.App
{
    public class KeyguardManager : Java.Lang.Object
    {
        /// <summary>A PIN, pattern or password locks the device; none here.</summary>
        public bool IsKeyguardSecure => false;
    }
}
