// Stands in for Xamarin.Forms' Android platform: Page.CreateSupportFragment, a support fragment showing a Forms page.
using Android.Content;
using Android.Support.V4.App;

namespace Xamarin.Forms.Platform.Android
{
    public static class PageExtensions
    {
        public static Fragment CreateSupportFragment(this ContentPage view, Context context)
        {
            return new PageFragment(view);
        }
    }
}
