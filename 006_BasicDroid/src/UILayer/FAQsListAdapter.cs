/*
 * Lists FAQ entries by showing only each question, in the body font, reusing a row when Android
 * offers one. The count, the indexer and the ids all read the list given to the constructor, and
 * each id equals its position.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;
using Android.App;
using Basic.Droid.ApplicationLayer.Managers;

namespace Basic.Droid.UILayer
{
    class FAQsListAdapter : BaseAdapter<FaQsRowData>
    {
        private readonly Activity context;
        private readonly List<FaQsRowData> FAQs;

        public FAQsListAdapter(Activity _context, List<FaQsRowData> _FAQs)
        {
            context = _context;
            FAQs = _FAQs;
        }

        public override int Count
        {
            get { return FAQs.Count; }
        }

        public override FaQsRowData this[int index]
        {
            get { return FAQs[index]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.FAQsListLayout, parent, false);
            }
                
            // The list indexer throws for a position outside the list.
            FaQsRowData faqsData = this[position];

            var txtQues = view.FindViewById<TextView>(Resource.Id.txtQuesSec);

            txtQues.Text = faqsData.Question;
			txtQues.Typeface = FontManager.Instance.Body;

            return view;
        }
    }
}
