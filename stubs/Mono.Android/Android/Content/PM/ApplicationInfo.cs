// Stands in for Android (Mono.Android): Android.Content.PM.ApplicationInfo, the app's entry in the manifest.
using Android.App;

namespace Android.Content.PM
{
    /// <summary>
    /// LoadLabel ignores its PackageManager argument.
    /// </summary>
    public class ApplicationInfo : Java.Lang.Object
    {
        /// <summary>The app's name as the launcher shows it (the manifest's application label).</summary>
        public string LoadLabel(PackageManager pm) => AndroidHost.ApplicationLabel;
    }
}
