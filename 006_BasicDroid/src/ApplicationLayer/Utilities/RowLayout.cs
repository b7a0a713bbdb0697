/*
 * Chooses the list-row layout for an activity: the entry-title row inside a
 * BaseInitialStartupActivity or any subclass of it, otherwise the arrow row.
 */
using Android.App;
using Android.Widget;
using Basic.Droid.UILayer;

namespace Basic.Droid.ApplicationLayer.Utilities
{
    public class RowLayout 
    {
        private readonly Activity _context;
    
        public RowLayout(Activity context) 
        {
            _context = context;
        }
           
        public int GetRowLayout()
        {
            return _context is BaseInitialStartupActivity ? Resource.Layout.entry_title_taskfragment_item :  Resource.Layout.title_taskfragment_arrow_item;
        }
    }
}
