/*
 * ArrayAdapter that renders each string as a row holding one text view in the app's body typeface.
 * Count and item ids come straight from the list and the row position.
 */
using System.Collections.Generic;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;
using Android.App;
using Android.Views;

namespace Basic.Droid.UILayer
{

    public class SupportedHIListAdapter : ArrayAdapter<string>
    {
        private readonly Activity _context;
        private readonly List<string> _listData;

        public SupportedHIListAdapter(Activity context, List<string> listData)
            : base(context, Resource.Layout.supported_hi_list_item, listData)
        {
            _context = context;
            _listData = listData;
        }


        public override int Count
        {
            get { return _listData.Count; }
        }
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused when offered, so the text and typeface are set again on
            // every call.
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.supported_hi_list_item, parent, false);
            var item = _listData[position];
            var textView = view.FindViewById<TextView>(Resource.Id.textview_supportedHI_item_title);
            textView.Text = item;
            textView.Typeface = FontManager.Instance.Body;
            return view;
        }
     }
}
