/*
 * Supplies the pages of the pure tone test pager. Each position gets a test fragment that carries
 * its position, the stored value for its frequency, the ear side and the instruction flag. When
 * the "ShowInst" argument is set, the last page is an instructions fragment instead.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;

using Basic.Core.BusinessLayer.DataStructures;


namespace Basic.Droid.UILayer
{
    public class PureToneTestAdapter : FragmentPagerAdapter
    {
        private readonly Audiogram _audiogram;
        public override int Count
        {
            get { return _pageCount; }
        }
        private readonly int _pageCount;
        private FragmentManager SupportFragmentManager;
        private Context _context;
        private Bundle _arguments;

        /// <summary>
        /// arguments must not be null, because GetItem reads it on every call.
        /// </summary>
        public PureToneTestAdapter(Context context, FragmentManager supportFragmentManager, int pageCount, Audiogram audiogram, Bundle arguments) : base(supportFragmentManager)
        {
            _context = context;
            SupportFragmentManager = supportFragmentManager;
            _pageCount = pageCount;
            _audiogram = audiogram;
            _arguments = arguments;
        }

        /// <summary>
        /// Example: pageCount 5 with ShowInst true gives test pages at positions 0 to 3 and the
        /// instructions page at 4, tagged with position 5.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            var bundle = new Bundle();
            bool showInstructions = _arguments.GetBoolean("ShowInst", false);
            if(showInstructions && position == _pageCount - 1)
            {
                var instructionsFragment = new PureToneInstructionsFragment();
                bundle.PutInt("position", 5);
                instructionsFragment.Arguments = bundle;
                return instructionsFragment;
            }

            var tabFragment = new PureToneTestFragment();
            bundle.PutInt("position", position);
            // Positions 0 to 3 map to 500 Hz, 1 kHz, 2 kHz and 4 kHz. Other positions, or a null
            // audiogram, put no "progress" key.
            if(_audiogram != null)
            {
                switch (position)
                {
                    case 0:
                        bundle.PutInt("progress", _audiogram.Frequency500Hz);
                        break;
                    case 1:
                        bundle.PutInt("progress", _audiogram.Frequency1KHz);
                        break;
                    case 2:
                        bundle.PutInt("progress", _audiogram.Frequency2KHz);
                        break;
                    case 3:
                        bundle.PutInt("progress", _audiogram.Frequency4KHz);
                        break;
                }
            }
 
            // The ear side falls back to 0 when the arguments lack it.
            bundle.PutInt("EarSide", _arguments.GetInt("EarSide", 0));
            bundle.PutBoolean("ShowInst", showInstructions);
            tabFragment.Arguments = bundle;
            return tabFragment;
        }
    }
}
