/*
 * Supplies the three pages of the customer tab pager: position 0 is an InfoFragment, 1 is a
 * CustomerPhone whose arguments ask for the list, and 2 is a SettingsFragment. InstantiateItem
 * keeps whichever fragment the pager actually uses for each position, which can be an existing one
 * rather than one GetItem just built. GetCustomerTabFragment then hands callers that live page.
 * DestroyItem and SaveState are overridden so the base class neither removes pages nor saves
 * adapter state.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Java.Lang;
using Fragment = Android.Support.V4.App.Fragment;

namespace Basic.Droid.UILayer
{
    public class CustomerPageAdapter : FragmentStatePagerAdapter
    {
        private Fragment _infoFragment;
        private Fragment _clientFragment;
        private Fragment _settingsFragment;

        public CustomerPageAdapter(FragmentManager fm) : base(fm)
        {
        }

        public override int Count
        {
            get
            {
                // Fixed page count; GetItem and GetCustomerTabFragment handle exactly positions 0
                // to 2.
                return 3;
            }
        }

        public override Fragment GetItem(int position)
        {
            // Any position outside 0 to 2 leaves this null, and null is returned.
            Fragment fragment = null;

            switch (position)
            {
                case 0:
                    {
                        fragment = new InfoFragment();
                        break;
                    }
                case 1:
                    {
                        var bundle = new Bundle();
                        // CustomerPhone reads this "List" flag in dual-pane mode to build only its
                        // customer list view.
                        bundle.PutBoolean("List", true);
                        fragment = new CustomerPhone();
                        fragment.Arguments = bundle;
                        break;
                    }
                case 2:
                    {
                        fragment = new SettingsFragment();
                        break;
                    }
            }

            return fragment;
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // The base call either returns an existing fragment for the position or builds one
            // through GetItem, so caching its result keeps the reference that is actually
            // attached.
            var fragment = (Fragment)base.InstantiateItem(container, position);

            if (position == 0)
            {
                _infoFragment = fragment;
            }
            else if (position == 1)
            {
                _clientFragment = fragment;
            }
            else if (position == 2)
            {
                _settingsFragment = fragment;
            }

            return fragment;
        }

        /// <summary>
        /// The base implementation is not called, so the page's fragment is neither removed nor has
        /// its state saved here.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
        }


        public override IParcelable SaveState()
        {
            // Returning null means the adapter adds no saved state of its own to the pager.
            return null;
        }

        /// <summary>
        /// Returns the cached fragment for a tab, or null if that position has not been
        /// instantiated yet. Any position other than 0 to 2 falls back to the client fragment.
        /// </summary>
        public Fragment GetCustomerTabFragment(int pos)
        {
            switch (pos)
            {
                case 0:
                    return _infoFragment;
                case 1:
                    return _clientFragment;
                case 2:
                    return _settingsFragment;
                default:
                    return _clientFragment;
            }
        }
    }
}
