// Stands in for Android (Xamarin.Android.Support.Fragment): FragmentStatePagerAdapter, pages that are fragments.
// Android is a host that is not rebuilt: a page's fragment is added to the manager with the pager as its container.
using Android.Views;

namespace Android.Support.V4.App
{
    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager _fragmentManager;

        protected FragmentStatePagerAdapter(FragmentManager fm)
        {
            _fragmentManager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            _fragmentManager.BeginTransaction().Add(container.Id, fragment).Commit();
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            _fragmentManager.BeginTransaction().Remove((Fragment)objectValue).Commit();
        }

        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue) =>
            ((Fragment)objectValue).View == view;
    }
}
