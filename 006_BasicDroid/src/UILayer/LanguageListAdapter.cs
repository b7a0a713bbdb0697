/*
 * Lists string items with a check mark on the currently selected one. Each row's label is looked
 * up by reflection on Resource.String, and its background depends on whether the host is a
 * BaseInitialStartupActivity or a BaseCustomerActivity. UpdateCurrentSelection moves the check
 * mark by storing the new item and redrawing. RowLayout chooses the row layout both for the base
 * class and for inflation.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Android.Content;
using Android.Views;
using Android.Widget;
using Android.App;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Android.Graphics;

using Android.Support.V4.Content;
using Android.Util;
using Android.OS;

namespace Basic.Droid.UILayer
{
    public class LanguageListAdapter : ArrayAdapter<string>
    {
        // Private memeber variables...
        readonly Activity _context;
        readonly List<string> _listData;
        string _selected = null;
        string _uri = null;

        public LanguageListAdapter(Activity context, List<string> listData, String selected, string uri) 
            : base(context, (new RowLayout(context)).GetRowLayout(), listData)
        {
            _context = context;
            _listData = listData;
            _selected = selected;
            _uri = uri;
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
            var view = convertView ?? _context.LayoutInflater.Inflate((new RowLayout(_context)).GetRowLayout(), parent, false);

            // Sets the respective values to the TextViews...
            var item = _listData.ElementAt(position);
            TextView txtData = view.FindViewById<TextView>(Resource.Id.txtData);
            var rowSelector = view.FindViewById<ImageView>(Resource.Id.rowSelector);

            var viewHolder = view.FindViewById<RelativeLayout>(Resource.Id.rowViewHolder);

            // Hosts of any other activity type keep the layout's own background.
            if (_context is BaseInitialStartupActivity)
            {
                viewHolder.SetBackgroundColor(new Color(ContextCompat.GetColor(_context, Resource.Color.initialRowBG)));
            }
            else if (_context is BaseCustomerActivity)
            {
                viewHolder.SetBackgroundColor(new Color(ContextCompat.GetColor(_context, Resource.Color.fittingRowBG)));
            }

            Regex rgx = new Regex("[ &/.,]");
            // The resource name is _uri followed by the item with spaces, ampersands, slashes,
            // dots and commas removed; for example, prefix Lang_ with item Bosnia & Herzegovina
            // gives Lang_BosniaHerzegovina.
            string identifier = _uri + rgx.Replace(item, "");
			// When no such string field exists, the row text is not set here.
			if (typeof(Resource.String).GetField(identifier) != null) 
			{
				int id = (int)typeof(Resource.String).GetField(identifier).GetValue (null);
				txtData.Text = _context.Resources.GetString (id);
			}

            // Sets the independent fonts to the TextViews...
            txtData.Typeface = FontManager.Instance.Body;

            if (item.Equals(_selected))
            {
                rowSelector.Visibility = ViewStates.Visible;

                // The item Zzzzz is given the description Rest of World instead of its own text.
                if (item.Equals("Zzzzz"))
                {
                    rowSelector.ContentDescription = "Rest of World";
                }
                else
                {
                    rowSelector.ContentDescription = item;
                }
            }
            else
            {
                rowSelector.Visibility = ViewStates.Invisible;
                // Unselected rows keep their space in the layout but hide the mark and clear its
                // description.
                rowSelector.ContentDescription = "";
            }

            return view;
        }

        internal void UpdateCurrentSelection(string selected)
        {
            // Stores the new selection and asks the list to redraw, so the mark moves to the
            // matching row.
            _selected = selected;
			NotifyDataSetChanged();
        }
    }
}
