// Stands in for Android (Mono.Android): Android.Content.PM.ActivityInfo, an activity of an installed app.
namespace Android.Content.PM
{
    public class ActivityInfo : Java.Lang.Object
    {
        public string Name { get; set; }

        public string PackageName { get; set; }
    }
}
