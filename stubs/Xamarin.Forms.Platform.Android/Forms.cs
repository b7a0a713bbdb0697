// Stands in for Xamarin.Forms' Android platform: Xamarin.Forms.Forms, which readies Forms in an Android activity.
using Android.Content;
using Android.OS;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>Whether Init has run.</summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>The activity Forms was readied in.</summary>
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            IsInitialized = true;
        }
    }
}
