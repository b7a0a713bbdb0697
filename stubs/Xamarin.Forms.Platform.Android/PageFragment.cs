// Stands in for Xamarin.Forms' Android platform: the fragment CreateSupportFragment gives; it holds the page,
// its view is an empty frame (a renderer is not rebuilt, nothing is drawn).
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace Xamarin.Forms.Platform.Android
{
    public class PageFragment : Fragment
    {
        public PageFragment(Page page)
        {
            Page = page;
        }

        /// <summary>The Forms page the fragment shows.</summary>
        public Page Page { get; }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return new FrameLayout(Activity);
        }
    }
}
