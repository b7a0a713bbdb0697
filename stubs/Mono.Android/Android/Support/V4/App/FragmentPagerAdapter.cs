// Stands in for Android (Xamarin.Android.Support.Fragment): FragmentPagerAdapter, pages that are fragments kept
// in the manager under the tag "android:switcher:<pager id>:<position>". Android is a host that is not rebuilt:
// a page the pager leaves is detached (kept, with its state), and attached again when the pager comes back to it.
using Android.Views;

namespace Android.Support.V4.App
{
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager _fragmentManager;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            _fragmentManager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var name = "android:switcher:" + container.Id + ":" + position;
            var fragment = _fragmentManager.FindFragmentByTag(name);
            if (fragment != null)
            {
                _fragmentManager.BeginTransaction().Attach(fragment).Commit();
            }
            else
            {
                fragment = GetItem(position);
                _fragmentManager.BeginTransaction().Add(container.Id, fragment, name).Commit();
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            _fragmentManager.BeginTransaction().Detach((Fragment)objectValue).Commit();
        }

        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue) =>
            ((Fragment)objectValue).View == view;
    }
}
