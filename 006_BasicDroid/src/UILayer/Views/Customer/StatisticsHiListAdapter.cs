/*
 * Shows a name-to-count dictionary as rows of title and value, one row per entry. Rows follow the
 * dictionary's enumeration order, read by position with ElementAt on every GetView call.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;

namespace Basic.Droid.UILayer.Views.Customer
{
    public class StatisticsHiListAdapter : ArrayAdapter<string>
    {
        Activity _context;
        IDictionary<string, int> _dictionaryOfHi;

        /// <summary>
        /// The base gets no item list, so Count is overridden to report the dictionary size;
        /// without that the list would show as empty.
        /// </summary>
        public StatisticsHiListAdapter(Activity context, IDictionary<string, int> dictionaryOfHi) 
            : base(context, Resource.Layout.screen_statistics_hi_used_row)
        {
            _context = context;
            _dictionaryOfHi = dictionaryOfHi;
        }

        public override int Count
        {
            get { return _dictionaryOfHi.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.screen_statistics_hi_used_row, parent, false);
            var tvTitle = view.FindViewById<TextView>(Resource.Id.tvTitle);
            var tvValue = view.FindViewById<TextView>(Resource.Id.tvValue);
            // ElementAt walks the enumeration from the start on each call, so row n costs n steps.
            // A position keeps mapping to the same entry only while the dictionary is unchanged.
            var keyValuePair = _dictionaryOfHi.ElementAt(position); 
 
            tvTitle.Typeface = FontManager.Instance.Body;
            tvValue.Typeface = FontManager.Instance.Body;
            tvTitle.Text = keyValuePair.Key;
            tvValue.Text = keyValuePair.Value.ToString();

            return view;
        }
    }
}
