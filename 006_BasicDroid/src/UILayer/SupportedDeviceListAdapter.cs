/*
 * Lists supported headphone names, with a check mark on the row that equals the selected name.
 * Each label comes from a string resource named after the item when one exists; otherwise the raw
 * item text is shown. UpdateCurrentSelection stores a new selection and redraws the rows.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;
using Android.App;
using Basic.Droid.ApplicationLayer.Managers;

using Android.Support.V4.Content;

namespace Basic.Droid.UILayer
{
    public class SupportedDeviceListAdapter : ArrayAdapter<string>
    {
        // Private memeber variables...
        readonly Activity _context;
        readonly List<string> _listData;
        string _selected = null;
    
        public SupportedDeviceListAdapter(Activity context, List<string> listData, string selected) 
            : base(context, Resource.Layout.HeadphoneRowLayout, listData)
        {
            _context = context;
            _listData = listData;
            _selected = selected;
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
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.HeadphoneRowLayout, parent, false);

            // Sets the respective values to the TextViews...
            TextView txtData = view.FindViewById<TextView>(Resource.Id.txtData);
            var rowSelector = view.FindViewById<ImageView>(Resource.Id.rowSelector);

            var item = _listData.ElementAt(position);
            // Spaces become underscores behind a Headphone_ prefix, so an item named Model X 2
            // looks up Headphone_Model_X_2.
            string key = "Headphone_" + item.Replace(" ", "_");

            // Check if resource exists...
            int stringIdentifier = _context.Resources.GetIdentifier(key, "string", _context.PackageName);
            // GetIdentifier returns 0 when no such string exists, and then the item itself is
            // displayed.
            txtData.Text = (stringIdentifier == 0) ? item : _context.Resources.GetString(stringIdentifier);

            // Sets the independent fonts to the TextViews...
            txtData.Typeface = FontManager.Instance.Body;

            if (item.Equals(_selected))
            {
                // The selected row exposes its item as the mark's content description; other rows
                // hide the mark without giving up its space and clear the description.
                rowSelector.Visibility = ViewStates.Visible;
                rowSelector.ContentDescription = item;

            }
            else
            {
                rowSelector.Visibility = ViewStates.Invisible;
                rowSelector.ContentDescription = "";
            }

            return view;
        }
            
        internal void UpdateCurrentSelection(string selected)
        {
            _selected = selected;
            NotifyDataSetChanged();
        }
    }
}
