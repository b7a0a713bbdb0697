/*
 * Shows instruction rows, where each entry is a string array. Element 0 fills the row text and
 * element 1 the administering text. The row count comes from the list held here, and each item's
 * id is simply its position. UpdateCurrentSelection only triggers a rebind, so changes made to the
 * shared list appear after it is called.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;


namespace Basic.Droid.UILayer
{
    public class PureToneInstructionsListAdapter : ArrayAdapter<string[]>
    {
        private readonly Activity _context;
        private readonly List<string[]> _listData;
        
        public PureToneInstructionsListAdapter(Activity context, List<string[]> listData) : base(context, Resource.Layout.itemPureToneInstruction, listData)
        {
            _context = context;
            _listData = listData;
        }
        public override int Count
        {
            get
            {
                return _listData.Count;
            }
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused when one is given. Every field is set again below, so no
            // old content remains.
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.itemPureToneInstruction, parent, false);
            // Every array needs at least two elements, because both index 0 and index 1 are read.
            var data = _listData.ElementAt(position)[0];
            var textDataAdministering = _listData.ElementAt(position)[1];
            var textView = view.FindViewById<TextView>(Resource.Id.textViewRow);
            var textViewAdministering = view.FindViewById<TextView>(Resource.Id.textViewAdministering);
            textView.Text = data;
            textView.Typeface = FontManager.Instance.Body;
            textViewAdministering.Text = textDataAdministering;
            textViewAdministering.Typeface = FontManager.Instance.Body;
            // The administering text turns red only when it equals the localized "please tap"
            // string exactly. Any other text is black.
            textViewAdministering.SetTextColor(textDataAdministering == _context.Resources.GetString(Resource.String.PureToneInstructionPleaseTap) ? Color.Red : new Color(ContextCompat.GetColor(_context, Resource.Color.colorBlack)));

            return view;
        }
        
       internal void UpdateCurrentSelection()
        {
            NotifyDataSetChanged();
        }
    }
}
