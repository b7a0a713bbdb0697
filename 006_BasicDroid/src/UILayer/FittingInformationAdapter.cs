/*
 * Feeds a view pager a fixed number of FittingInformationFragment pages, each built fresh with its
 * page index and four ints copied from the bundle given at construction.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Java.Lang;

namespace Basic.Droid.UILayer
{
    public class FittingInformationAdapter : FragmentStatePagerAdapter
    {
        private readonly int _pageCount;
        private Bundle _arguments;

        public FittingInformationAdapter(FragmentManager fm, int pageCount, Bundle arguments) : base(fm)
        { 
            _pageCount = pageCount;
            _arguments = arguments;
        }

        public override int Count
        {
            get { return _pageCount; }
        }

        /// <summary>
        /// Called by the pager whenever it needs a page; Bundle.GetInt yields 0 for any of the four
        /// keys missing from _arguments.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            var fragment = new FittingInformationFragment();
            var bundle = new Bundle();
            bundle.PutInt("position", position);
            bundle.PutInt("InstructionType", _arguments.GetInt("InstructionType"));
            bundle.PutInt("FittingType", _arguments.GetInt("FittingType"));
            bundle.PutInt("EarSide", _arguments.GetInt("EarSide"));
            bundle.PutInt("MoldType", _arguments.GetInt("MoldType"));
            
            fragment.Arguments = bundle;
            return fragment;
        }

        /// <summary>
        /// The empty body skips the base adapter's own destroy handling for pages leaving the
        /// pager's window.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Object objectValue)
        {
        }

        /// <summary>
        /// Returning null means no page state is saved for the pager to restore.
        /// </summary>
        public override IParcelable SaveState()
        {
            return null;
        }
    }
}
