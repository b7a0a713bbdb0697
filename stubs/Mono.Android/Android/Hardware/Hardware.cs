// Stands in for Android (Mono.Android): Android.Hardware. Android is a host that is not rebuilt. The app imports the
// namespace (Passcode) and calls none of it; this type is here so that the namespace exists.
namespace Android.Hardware
{
    public class SensorManager : Java.Lang.Object
    {
    }
}
