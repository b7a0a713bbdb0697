/*
 * Feeds a fixed number of instruction pages to a pager. Each page is a new
 * PureToneInstructionsFragment carrying its page index plus values copied from the bundle given at
 * construction. The fragment instantiated for position 0 is kept and returned by
 * GetPureToneInstructionsFragment. DestroyItem is empty and SaveState returns null, so the base
 * class's page removal and state saving do not run.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;

namespace Basic.Droid.UILayer
{
    public class PureToneInstructionsAdapter : FragmentStatePagerAdapter
    {
        private readonly int _pageCount;
        private Bundle _arguments;
        private Android.Support.V4.App.Fragment _currentFragment;
        public PureToneInstructionsAdapter(Android.Support.V4.App.FragmentManager fm, int pageCount, Bundle arguments) : base(fm)
        {
            _pageCount = pageCount;
            _arguments = arguments;
        }
        public override int Count
        {
            get
            {
                return _pageCount;
            }
        }
        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            // A new fragment and bundle are built for each position, so pages never share one
            // arguments object.
            var fragment = new PureToneInstructionsFragment();
            var bundle = new Bundle();
            bundle.PutInt("position", position);
            // Missing keys fall back to 0, an empty string or false, so every page receives all
            // five values.
            bundle.PutInt("EarSide", _arguments.GetInt("EarSide", 0));
            bundle.PutString("HiName", _arguments.GetString("HiName") ?? "");
            bundle.PutInt("MoldType", _arguments.GetInt("MoldType", 0));
            bundle.PutBoolean("ShowInst", _arguments.GetBoolean("ShowInst", false));

            fragment.Arguments = bundle;
            return fragment;
        }
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = (Android.Support.V4.App.Fragment)base.InstantiateItem(container, position);
            // Only the page at position 0 is recorded. The field stays null until that page has
            // been instantiated.
            if (position == 0)
                _currentFragment = fragment;
            return fragment;
        }
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
        }
        public override IParcelable SaveState()
        {
            return null;
        }

        public Android.Support.V4.App.Fragment GetPureToneInstructionsFragment()
        {
            return _currentFragment;
        }
    }

}
