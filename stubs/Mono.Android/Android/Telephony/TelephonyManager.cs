// Stands in for Android (Mono.Android): Android.Telephony. Android is a host that is not rebuilt: the stand-in
// device has no phone radio, so it has no device id (IMEI), as a tablet without one.
namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        /// <summary>The phone's IMEI; none here.</summary>
        public string DeviceId => null;
    }
}
