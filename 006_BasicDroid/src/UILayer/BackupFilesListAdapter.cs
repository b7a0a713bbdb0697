/*
 * Shows a list of BackupInfo entries as rows with the file name on the left and its modified date
 * on the right, both in the body font. The row count and item ids come straight from the list
 * passed in, and each id equals its position.
 */
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.BackupRestore;
using Foundation.Core.BusinessLayer.Configuration;
using Android.Content.PM;


namespace Basic.Droid.UILayer
{
	public class BackupFilesListAdapter: ArrayAdapter <BackupInfo>
	{
		// Private memeber variables...
		readonly Activity _context;
		readonly List<BackupInfo> _listData;
		string _selected = null;
		string _uri = null;

		public BackupFilesListAdapter(Activity context, List<BackupInfo> listData ) 
			: base(context, Resource.Layout.RowWithLeftRightText, listData)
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
			// A recycled row is reused as it is, and a new row is inflated only when none is
			// supplied; in both cases the texts are overwritten below.
			var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.RowWithLeftRightText, parent, false);

			// Sets the respective values to the TextViews...
			var item = _listData.ElementAt (position);
			TextView textLeft = view.FindViewById<TextView> (Resource.Id.textViewLeft);
			TextView textRight = view.FindViewById<TextView> (Resource.Id.textViewRight);
			textLeft.Text = item.FileName;
			textRight.Text = item.ModifiedDate;

			// Sets the independent fonts to the TextViews...
			textLeft.Typeface = FontManager.Instance.Body;
			textRight.Typeface = FontManager.Instance.Body;

			return view;
		}
	}
}
