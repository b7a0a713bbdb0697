/*
 * Shows customers in swipeable rows. Each row's main layout gets a SwipeDeleteTouchListener with
 * this adapter as its callback, and sliding the row left reveals a delete layout. The adapter
 * remembers the single row currently slid open in _toBeDeleteView: OnViewSwiped keeps that field
 * up to date, and OnDeleteClick proceeds only while it is set. Tapping a row tints it and
 * navigates to its customer's fitting page, while tapping the revealed delete layout asks for
 * confirmation and then hands the row and customer to the CustomerListContent.
 */
using System;
using System.Collections.Generic;
using System.Runtime;

using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
	public partial class CustomerListAdapter : ArrayAdapter<Customer>, ISwipeDeleteCallback
	{
		private readonly Activity _context;
		private IList<Customer> _customerList;
		private View _toBeDeleteView;
		private AbsListView _listView;

		private CustomerListContent _customerListContent;
		private ListView _listCust;
        private IConfigurationManager _configurationManager;
        private IFoundationConfigurationManager _foundationConfigurationManager;

		/// <summary>
		/// The lifetime scope is disposed at the end of the using block, but the resolved managers
		/// stay in fields for the adapter's lifetime.
		/// </summary>
		private void ResolveContainerObjects()
		{
			using (ILifetimeScope scope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer.IoCContainer.BeginLifetimeScope())
			{
				_configurationManager = scope.Resolve<IConfigurationManager>();
                _foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager> ();
            }
		}

		public CustomerListAdapter(CustomerListContent customerListContent, AbsListView listView, Activity context, IList<Customer> customerList)
			: base(context, Resource.Layout.CustomerListLayout, customerList)
		{
            ResolveContainerObjects();
            _customerListContent = customerListContent;
			_context = context;
			_customerList = customerList;
			_listView = listView;
		}			

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView;

			view = _context.LayoutInflater.Inflate(Resource.Layout.CustomerListLayout, parent, false);

			CustomerViewHolder customerViewHolder = new CustomerViewHolder();
			customerViewHolder.Customer = GetItem(position);
			customerViewHolder.TxtName = view.FindViewById<TextView>(Resource.Id.txtName);
			customerViewHolder.TxtDob = view.FindViewById<TextView>(Resource.Id.txtDob);
			customerViewHolder.TxtDelete = view.FindViewById<TextView>(Resource.Id.txtDelete);
			customerViewHolder.LayoutMain = view.FindViewById<LinearLayout>(Resource.Id.layoutMain);
			customerViewHolder.LayoutDelete = view.FindViewById<LinearLayout>(Resource.Id.layoutDelete);

			SetUpCustomer(customerViewHolder);

			// Each tag is keyed by the layout's own id and stores the position that indexes
			// _customerList on click and on delete.
			customerViewHolder.LayoutMain.SetTag(customerViewHolder.LayoutMain.Id, position);
			customerViewHolder.LayoutDelete.SetTag(customerViewHolder.LayoutDelete.Id, position);

			customerViewHolder.LayoutMain.SetOnTouchListener(new SwipeDeleteTouchListener(_listView, this, customerViewHolder.LayoutDelete));

			customerViewHolder.LayoutDelete.Click += (object o, EventArgs e) =>
			{
				LinearLayout toDelete = (LinearLayout) o;
				OnDeleteClick(toDelete);
			};

			return view;
		}

		public void OnViewSwiped(View view)
		{
			// Any previously open row is slid back to zero before the new one is recorded.
			if (_toBeDeleteView != null)
			{
				_toBeDeleteView.Animate().TranslationX(0f);
			}

			// Swiping the row that is already recorded clears the record, so a second swipe on the
			// same row closes it; any other row becomes the open one.
			if (_toBeDeleteView != null && _toBeDeleteView.GetTag(_toBeDeleteView.Id) == view.GetTag(_toBeDeleteView.Id))
			{
				_toBeDeleteView = null;
			}
			else
			{
				_toBeDeleteView = view;
			}
		}

		public void OnViewClicked(View view)
		{
			Customer customer = _customerList[(int)view.GetTag(view.Id)];

			// Navigation casts the context to BaseCustomerActivity, so this adapter must be hosted
			// by an activity of that type.
			if (customer != null)
			{
                // New Background for Dorvitia
                if (_foundationConfigurationManager.AppBrand == EnumBrand.Dorvitia)
                {
                    view.SetBackgroundColor(new Color(ContextCompat.GetColor(_context, Resource.Color.brand_dorvitia_congigureListBG)));
                }
                else
                {
                    view.SetBackgroundColor(new Color(ContextCompat.GetColor(_context, Resource.Color.congigureListBG)));
                }
                ((BaseCustomerActivity)_context).NavigateToFittingPage(customer);                
			}
		}

		private void OnDeleteClick(LinearLayout toDelete)
		{
			if (toDelete == null)
			{
				return;
			}

			Customer customer = _customerList[(int)toDelete.GetTag(toDelete.Id)];

			// Delete does nothing unless a row is currently slid open.
			if (customer == null || _toBeDeleteView == null)
			{
				return;
			}

			// ShowAlert receives this array for the dialog's buttons; index 0 is handled as Cancel
			// and index 1 as Done, matching the order of the labels.
			Button[] buttonsArray = new Button[2];

			var dialog = CommonAlertDialog.ShowAlert(
				_context, "",
				_context.Resources.GetString(Resource.String.deleteCustomerRecord),
				new[] { _context.Resources.GetString(Resource.String.commonCancel), _context.Resources.GetString(Resource.String.Done), },
				buttonsArray);

			if (buttonsArray != null)
			{
				if (buttonsArray[0] != null)
				{
					buttonsArray[0].Click += (sender, args) =>
					{
						// Cancel slides the open row back and forgets it.
						_toBeDeleteView.Animate().TranslationX(0f);
						_toBeDeleteView = null;
						dialog.Dismiss();
					};
				}

				if (buttonsArray[1] != null)
				{
					buttonsArray[1].Click += (sender, args) =>
					{
						// On API 15 and older the customer is deleted at once, because
						// ViewPropertyAnimator.WithEndAction needs API 16. On newer versions the
						// row first fades out and slides left by its width over 250 ms, and the
						// delete runs in the end action.
						if (Build.VERSION.SdkInt <= BuildVersionCodes.IceCreamSandwichMr1)
						{
							_customerListContent.OnCustomerDelete(_toBeDeleteView, customer);
							_toBeDeleteView = null;
						}
						else
						{
							((View)_toBeDeleteView.Parent).Animate().SetDuration(250).Alpha(0f)
								.TranslationX(-_toBeDeleteView.Width).WithEndAction(new Java.Lang.Runnable(() =>
								{
									_customerListContent.OnCustomerDelete(_toBeDeleteView, customer);
									_toBeDeleteView = null;
								}));
						}

						dialog.Dismiss();
					};
				}
			}
		}

		public class CustomerViewHolder
		{
			public Customer Customer { get; set; }
			public TextView TxtName { get; set; }
			public TextView TxtDob { get; set; }
			public LinearLayout LayoutMain { get; set; }
			public LinearLayout LayoutDelete { get; set; }
			public TextView TxtDelete { get; set; }
		}

		/// <summary>
		/// Declares the callback that receives a row view and its customer for deletion.
		/// </summary>
		public interface ICustomerDelete
		{
			void OnCustomerDelete(View view, Customer customer);
		}
	}
}
