// Stands in for Android (Mono.Android): Android.Content.PM.ResolveInfo, an activity that takes an intent.
namespace Android.Content.PM
{
    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; set; }
    }
}
