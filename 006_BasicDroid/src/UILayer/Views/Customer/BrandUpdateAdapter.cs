/*
 * Adapts a list of brand-name strings to rows that show the name and mark the selected one with an
 * image. The selection lives in _selected and changes only through UpdateCurrentSelection, which
 * triggers a redraw so GetView re-checks every row. GetView resolves a brand-name converter from
 * the Autofac container to display the Fitting entry.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.UILayer.Screens.InitialStartup;
using Foundation.Core.BusinessLayer;


namespace Basic.Droid.UILayer.Views.Customer
{
    public class BrandUpdateAdapter : ArrayAdapter<string>
    {
        Context _context;
        List<string> _listData;
        string _selected;
        IConfigurationManager _configurationManager;
        IHiBrandNameConverter _hiBrandNameConverter;

        /// <summary>
        /// The same list goes to the base and into _listData, which Count and GetView read.
        /// </summary>
        public BrandUpdateAdapter(Activity context, List<string> listData) : base(context, Resource.Layout.row_brand_name_list_item, listData)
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
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
            }

            View view = convertView ?? Android.Views.LayoutInflater.From(_context).Inflate(Resource.Layout.row_brand_name_list_item, parent, false);

            var tvBrandName = view.FindViewById<TextView>(Resource.Id.tvBrandName);
            var ivImage = view.FindViewById<ImageView>(Resource.Id.ivImage);

            var brandName = _listData.ElementAt(position);

            tvBrandName.Typeface = FontManager.Instance.Body;
            // Only the entry equal to the Fitting enum's name is converted for display. Other
            // names show as stored, and the raw name is still what the selection check below
            // compares.
            tvBrandName.Text = brandName == EnumHiBrand.Fitting.ToString() 
                               ? _hiBrandNameConverter.ConvertEnumToString(EnumHiBrand.Fitting) 
                               : brandName;

            // _selected starts null, so no row is marked until UpdateCurrentSelection runs. Both
            // branches set visibility and description because a recycled convertView keeps the
            // previous row's values.
            if (brandName.Equals(_selected))
            {
                ivImage.Visibility = ViewStates.Visible;
                ivImage.ContentDescription = brandName;
            }
            else
            {
                // Invisible rather than Gone keeps the image's space, so the names stay aligned.
                ivImage.Visibility = ViewStates.Invisible;
                ivImage.ContentDescription = "";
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
