// Stands in for Android (Mono.Android): Android.Views.ViewConfiguration, the device's touch distances.
using Android.Content;

namespace Android.Views
{
    public class ViewConfiguration : Java.Lang.Object
    {
        private ViewConfiguration()
        {
        }

        public static ViewConfiguration Get(Context context) => new ViewConfiguration();

        /// <summary>How far a finger moves before it is a scroll or swipe (8 dp at density 2).</summary>
        public int ScaledTouchSlop => 16;
    }
}
