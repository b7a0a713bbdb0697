// Stands in for Android (Mono.Android): Android.Content.PM (package info, permissions, manifest enums).
// Android is a host that is not rebuilt: every permission is granted.
using System;
using Android.App;

namespace Android.Content.PM
{
    public enum Permission
    {
        Granted = 0,
        Denied = -1
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        MetaData = 128,
        Permissions = 4096
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
        public long LongVersionCode => VersionCode;
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// The flags are ignored, and an unknown package name never throws NameNotFoundException as
        /// it does on Android; the version code is taken from the leading number of the version
        /// name (for example "3.2.1" gives 3, and a non-number gives 0).
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var version = AndroidHost.VersionName;
            int.TryParse(version.Split('.')[0], out var code);
            return new PackageInfo { PackageName = packageName, VersionName = version, VersionCode = code };
        }

        public Permission CheckPermission(string permission, string packageName) => Permission.Granted;

        public class NameNotFoundException : Exception
        {
        }

        /// <summary>The activities that take the intent: the app's own ones whose intent filter takes it (there are no other apps here).</summary>
        public System.Collections.Generic.IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var activityType = IntentFilters.ActivityFor(intent);
            var list = new System.Collections.Generic.List<ResolveInfo>();
            if (activityType != null)
            {
                list.Add(new ResolveInfo { ActivityInfo = new ActivityInfo { Name = activityType.FullName, PackageName = AndroidHost.PackageName } });
            }
            return list;
        }
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Behind = 3,
        Sensor = 4,
        Nosensor = 5,
        SensorLandscape = 6,
        SensorPortrait = 7,
        FullSensor = 10,
        Locked = 14
    }

    [Flags]
    public enum ConfigChanges
    {
        Mcc = 1,
        Mnc = 2,
        Locale = 4,
        Touchscreen = 8,
        Keyboard = 16,
        KeyboardHidden = 32,
        Navigation = 64,
        Orientation = 128,
        ScreenLayout = 256,
        UiMode = 512,
        ScreenSize = 1024,
        SmallestScreenSize = 2048,
        Density = 4096,
        LayoutDirection = 8192,
        FontScale = 1073741824
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3
    }
}
