/*
 * Binds the list of brand names to rows with a title and a selection mark. The mark appears only
 * beside the brand that was stored in the configuration when the adapter was built. Rows use the
 * layout from RowLayout and the body font.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DBManager;
using System.Collections.Generic;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Droid.ApplicationLayer.Utilities;
using Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
    public class BrandSelectionListAdapter : ArrayAdapter<string>
    {
        #region Variable declarations

        readonly Activity _context;
        readonly List<string> _listData;
        /// <summary>
        /// Read once in the constructor, so a later change to the stored brand shows only after a
        /// new adapter is created.
        /// </summary>
        readonly EnumHiBrand _selectedBrand;
        IConfigurationManager _configurationManager;
        IHiBrandNameConverter _hiBrandNameConverter;
        #endregion

        #region Helper methods

        void ResolveContainerObjects()
        {
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
            }
        }
        #endregion

        #region Constructor

        public BrandSelectionListAdapter(Activity context, List<string> listData) : base(context, new RowLayout(context).GetRowLayout(), listData)
        {
            // Services are resolved before _selectedBrand is read, since the configuration manager
            // comes from the container.
            ResolveContainerObjects();
            _context = context;
            _listData = listData;
            _selectedBrand = _configurationManager.GetHiBrand();
        }
        #endregion

        #region Protected methods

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
            // Recycled rows are reused as they come. Every property below is set on both branches,
            // so a recycled row never keeps the previous row's mark.
            View view = convertView ?? _context.LayoutInflater.Inflate(new RowLayout(_context).GetRowLayout(), parent, false);

            string brand = _listData[position];

            TextView titleTextView = view.FindViewById<TextView>(Resource.Id.customer_brandselectionrow_brand_textview);
            ImageView selectionImageView = view.FindViewById<ImageView>(Resource.Id.customer_brandselectionrow_selection_imageview);

            titleTextView.Text = brand;

            if (_selectedBrand == _hiBrandNameConverter.ConvertStringToEnum(brand))
            {
                selectionImageView.Visibility = ViewStates.Visible;
                selectionImageView.ContentDescription = brand;
            }
            else
            {
                // Invisible rather than Gone keeps the mark's space, so titles stay aligned across
                // rows; the description is cleared so accessibility services announce nothing for
                // it.
                selectionImageView.Visibility = ViewStates.Invisible;
                selectionImageView.ContentDescription = "";
            }


            titleTextView.Typeface = FontManager.Instance.Body;
            return view;
        }
        #endregion
    }
}
