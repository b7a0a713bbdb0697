// Stands in for Android (Xamarin.Android.Support.Core.UI): Android.Support.V4.View.PagerAdapter, the pages of a ViewPager.
// Android is a host that is not rebuilt.
using Android.OS;
using Android.Views;

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        /// <summary>Makes the page at the position and hangs it into the container; returns what stands for the page.</summary>
        public abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);

        /// <summary>Takes the page at the position out of the container.</summary>
        public abstract void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue);

        /// <summary>Whether the view is the page's view.</summary>
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue);

        public virtual IParcelable SaveState() => null;
    }
}
