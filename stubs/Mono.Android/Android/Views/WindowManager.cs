// Stands in for Android (Mono.Android): the window manager an activity gives (Activity.WindowManager).
using Android.Util;

namespace Android.Views
{
    internal class WindowManager : Java.Lang.Object, IWindowManager
    {
        internal WindowManager(DisplayMetrics metrics)
        {
            DefaultDisplay = new Display(metrics);
        }

        public Display DefaultDisplay { get; }
    }
}
