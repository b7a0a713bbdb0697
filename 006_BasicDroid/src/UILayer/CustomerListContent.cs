/*
 * Builds and drives a customer list screen. It loads customers from the data manager into a
 * ListView and filters them as the user types in a search box. An A–Z button column jumps to the
 * first customer for a letter, and deleting a customer slides the remaining rows into place.
 * GetContentView must run first: it stores the Activity and resolves dependencies, then Initialize
 * finds the views before wiring events. Every rebuild follows the same steps: rebuild
 * _alphaIndexer from the rows shown, create a new adapter or null, then toggle the empty text and
 * the letter column to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Content;
using Basic.Core.BusinessLayer.DataStructures;
using Android.Widget;
using Autofac;
using Foundation.Core.BusinessLayer.Configuration;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Core.BusinessLayer.DBManager;
using Java.Lang;
using Android.Text;
using Android.Support.V4.Content;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Core.BusinessLayer.Analytics;
using Foundation.Core.BusinessLayer.Logger;

namespace Basic.Droid.UILayer
{
	/// <summary>
	/// Implements IOnPreDrawListener so it can register itself for the one draw pass after a
	/// deletion, and the adapter's delete callback so row delete actions come back to
	/// OnCustomerDelete.
	/// </summary>
	public class CustomerListContent:Java.Lang.Object,ViewTreeObserver.IOnPreDrawListener,CustomerListAdapter.ICustomerDelete
	{
		/// <summary>
		/// Maps a lowercase first letter to the position of the first row starting with it;
		/// PrepareAlphaIndexer sets it to null when the shown list is empty, so readers must check
		/// for null.
		/// </summary>
		private Dictionary<string, int> _alphaIndexer = new Dictionary<string, int>();
		private Activity _context;
		private IList<Customer> _customerList;
		private EditText _edTxtSearch;
		private LinearLayout _layoutIndex;
		private ListView _listCust;
		private TextView _txtEmptyView;
		private CustomerListAdapter _customerListAdapter;
		private global::Android.Views.ViewTreeObserver _observer;
		/// <summary>
		/// List position of the row being deleted; OnPreDraw skips children with a lower index and
		/// then resets it to -1.
		/// </summary>
		private int _deleteposition;

		private ApplicationUtils _applicationUtils;

		/// <summary>
		/// Item id to the Top pixel offset each visible row had before a deletion, filled by
		/// AnimateRemoval and cleared by OnPreDraw.
		/// </summary>
		private Dictionary<long, int> _mItemIdTopMap = new Dictionary<long, int>();
		private ICustomerDataManager _customerDataManager;
        private ILogger _logger;

        private void ResolveContainerObjects()
        {
            //Use the default scope to resolve objects
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _logger = scope.Resolve<ILogger>();
            }
        }

        /// <summary>
        /// Inflates with a null parent so the caller decides where the view goes, and resolves
        /// dependencies before Initialize because AddIndexToList and PopulateList use the logger,
        /// utilities and data manager.
        /// </summary>
        public View GetContentView(Activity context)
		{
			_context = context;
			LayoutInflater _layoutInflater = (LayoutInflater)_context.GetSystemService(Android.Content.Context.LayoutInflaterService);
			View _layout = _layoutInflater.Inflate(Resource.Layout.customer_list_layout, null);

            ResolveContainerObjects();

			Initialize(_layout);
			return _layout;
		}

        private const string LogTag = "CustomerListContent";

        /// <summary>
        /// Views must be found before events, styling and the index are set up, since each of those
        /// steps dereferences the view fields.
        /// </summary>
        void Initialize(View view)
		{
			FindViewReferences(view);
			RegisterEventsToView();
			StyleViews();
            AddIndexToList();
            PopulateList();
		}

		void StyleViews()
		{
            _txtEmptyView.Typeface = FontManager.Instance.Body;
			_edTxtSearch.Typeface = FontManager.Instance.Body;
		}

		void FindViewReferences(View view)
		{
			_edTxtSearch = view.FindViewById<EditText>(Resource.Id.edTxt_search);
			_layoutIndex = view.FindViewById<LinearLayout>(Resource.Id.layout_Index);
			_listCust = view.FindViewById<ListView>(Resource.Id.listView_customers);
			_txtEmptyView = view.FindViewById<TextView>(Resource.Id.txt_emptyview);
		}

		void RegisterEventsToView()
		{
			// On every edit, toggles the clear icon and reruns the filter over _customerList with
			// the current text, or with an empty string if Editable is null.
			_edTxtSearch.AfterTextChanged += (sender, args) =>
			   {
				   string strSearch = string.Empty;
				   if (args.Editable != null)
				   {
					   strSearch = args.Editable.ToString();
				   }
				   if (string.IsNullOrEmpty(strSearch))
				   {
					   _edTxtSearch.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
					   _edTxtSearch.SetPadding(10, 10, 10, 10);
				   }
				   else
				   {
					   // The clear icon is added only when the text reaches exactly one character,
					   // so it is set once as typing begins and left alone for longer text.
					   if (strSearch.Length == 1)
					   {
						   _edTxtSearch.SetCompoundDrawablesWithIntrinsicBounds(null, null, _context.Resources.GetDrawable(global::Android.Resource.Drawable.IcMenuCloseClearCancel), null);
						   _edTxtSearch.SetPadding(10, 0, 10, 0);
					   }
				   }
				   SearchInCustomerList(strSearch);
			   };

			// On a touch release, a RawX within the right-hand drawable's width, measured back
			// from the field's Right edge, counts as a tap on the clear icon and empties the text,
			// which fires AfterTextChanged with an empty string.
			_edTxtSearch.Touch += (sender, e) =>
			{
				if (e.Event.Action == MotionEventActions.Up)
				{
					var drawables = _edTxtSearch.GetCompoundDrawables();
					// Index 2 of the compound drawables array is the right-hand one, in the order
					// left, top, right, bottom.
					var rightDrawable = drawables != null ? drawables[2] : null;
					if (rightDrawable != null)
					{
						var bounds = rightDrawable.Bounds;
						if (e.Event.RawX >= (_edTxtSearch.Right - bounds.Width()))
						{
							_edTxtSearch.Text = string.Empty;
							e.Handled = true;
						}
					}
				}
				e.Handled = false;
			};

			// Any scroll state change hides the soft keyboard opened for the search box.
			_listCust.ScrollStateChanged += delegate (object o, AbsListView.ScrollStateChangedEventArgs e) {
				InputMethodManager keyboard = (InputMethodManager)_context.GetSystemService(Context.InputMethodService);
				keyboard.HideSoftInputFromWindow(_edTxtSearch.WindowToken, HideSoftInputFlags.None);
			};

		}

		/// <summary>
		/// Rebuilds the adapter for searchString. Empty text shows all of _customerList. Otherwise
		/// a row matches if its lowercased last or first name contains the lowercased text, or its
		/// birth date as text contains it, so "sm" matches "Smith" and "Desmond".
		/// </summary>
		private void SearchInCustomerList(string searchString)
		{
			if (string.IsNullOrEmpty(searchString))
			{
				PrepareAlphaIndexer(_customerList);
				if (_customerList != null && _customerList.Count > 0)
				{
					_customerListAdapter = new CustomerListAdapter(this, _listCust, _context, _customerList);
					_txtEmptyView.Visibility = ViewStates.Gone;
					_layoutIndex.Visibility = ViewStates.Visible;
				}
				else
				{
					_customerListAdapter = null;
					_txtEmptyView.Text = _context.Resources.GetString(Resource.String.mf_IDS_CUSTOMER_INFO_NO_RECORDS);
					_txtEmptyView.Visibility = ViewStates.Visible;
					_layoutIndex.Visibility = ViewStates.Gone;
				}
			}
			else
			{
				if (_customerList != null && _customerList.Count > 0)
				{
					_edTxtSearch.SetTypeface(FontManager.Instance.Body, global::Android.Graphics.TypefaceStyle.Normal);
					searchString = searchString.ToLower();
					IEnumerable<Customer> searchedCollection;
					try
					{
						// ToList runs the filter at once, so an exception from ToShortDateString
						// surfaces inside this try and the catch retries with the fixed
						// invariant-culture date pattern.
						searchedCollection = _customerList.Where(
						u => ((!string.IsNullOrEmpty(u.LastName) && u.LastName.ToLower().Contains(searchString) || (
							(!string.IsNullOrEmpty(u.FirstName)) && u.FirstName.ToLower().Contains(searchString)))
							|| u.DateOfBirth.ToShortDateString().Contains(searchString))).ToList();
					}
					catch(System.Exception)
					{
						searchedCollection = _customerList.Where(
						u => ((!string.IsNullOrEmpty(u.LastName) && u.LastName.ToLower().Contains(searchString) || (
							(!string.IsNullOrEmpty(u.FirstName)) && u.FirstName.ToLower().Contains(searchString)))
							|| u.DateOfBirth.ToString(CustomerInfoContent.DefaultDateTimePatternShort, System.Globalization.CultureInfo.InvariantCulture).Contains(searchString)));
					}

					// A match count above zero gets its own adapter and letter index; zero matches
					// show the no-match text and hide the letter column.
					if (searchedCollection != null && searchedCollection.Count() > 0)
					{
						List<Customer> searchedList = searchedCollection.ToList();
						PrepareAlphaIndexer(searchedList);
						_customerListAdapter = new CustomerListAdapter(this, _listCust, _context, searchedList);
						_txtEmptyView.Visibility = ViewStates.Gone;
						_layoutIndex.Visibility= ViewStates.Visible;
					}
					else
					{
						_customerListAdapter = null;
						_txtEmptyView.Text = _context.Resources.GetString(Resource.String.mf_IDS_CUSTOMER_INFO_NO_MATCH);
						_txtEmptyView.Visibility = ViewStates.Visible;
						_layoutIndex.Visibility = ViewStates.Gone;
					}

				}
				else
					_txtEmptyView.Text = _context.Resources.GetString(Resource.String.mf_IDS_CUSTOMER_INFO_NO_MATCH);
			}
			// Assigning a null adapter empties the ListView.
			_listCust.Adapter = _customerListAdapter;
		}

		/// <summary>
		/// Adds 26 buttons, A to Z, each with zero height and weight 1 so they share the column
		/// height evenly, width from alphaindex_size, and text size converted from pixels to sp.
		/// </summary>
		private void AddIndexToList()
        {
            _logger.Log(LogTag, "Add alphabetical index to list start");			

			var _lp = new LinearLayout.LayoutParams(_context.Resources.GetDimensionPixelSize(Resource.Dimension.alphaindex_size), 0, 1);
			for (char alphabet = 'A'; alphabet <= 'Z'; alphabet++)
			{
				var btn = new Button(_context);
				btn.LayoutParameters = _lp;
				btn.SetPadding(0, 0, 0, 0);
				btn.Gravity = GravityFlags.Center;
				btn.TextSize = _applicationUtils.PixelsToSp(_context, _context.Resources.GetDimension(Resource.Dimension.font_size_body));
				btn.Typeface = FontManager.Instance.BodyBold;
				btn.SetTextColor(ContextCompat.GetColorStateList(_context, Resource.Color.alphabetlist_color));
				btn.SetBackgroundDrawable(null);
				btn.Text = alphabet.ToString();
				btn.Click += ButtonIndexClick;
				_layoutIndex.AddView(btn);
			}
			// Raises the letter column above its siblings in drawing order.
			_layoutIndex.BringToFront();
            _logger.Log(LogTag, "Add alphabetical index to list end");
        }

		/// <summary>
		/// Looks up the lowercased button letter in _alphaIndexer and scrolls the list to that row;
		/// a letter with no customer, or a null or empty indexer, does nothing. With rows Adams,
		/// Allen, Baker, tapping B selects position 2.
		/// </summary>
		private void ButtonIndexClick(object sender, EventArgs e)
		{
			TextView b = sender as TextView;

			if (string.IsNullOrEmpty(b.Text) || _alphaIndexer == null
				|| _alphaIndexer.Keys == null || _alphaIndexer.Keys.Count() <= 0
				|| !_alphaIndexer.ContainsKey(b.Text.ToLower()))
				return;

			int position = _alphaIndexer[b.Text.ToLower()];
			_listCust.SetSelection(position);
		}

		/// <summary>
		/// Reloads customers from the data manager, treating any exception during the load as no
		/// customers. Clearing the search box first means the list shown starts unfiltered.
		/// </summary>
		public void PopulateList()
		{
            _logger.Log(LogTag, "Populate customer list");
            try
			{
				_edTxtSearch.Text = string.Empty;
				_customerList = _customerDataManager.GetCustomers();
			}
			catch (System.Exception)
			{
				_customerList = null;
			}
			PrepareAlphaIndexer(_customerList);

			if (_customerList != null && _customerList.Count > 0)
			{
				_customerListAdapter = new CustomerListAdapter(this, _listCust , _context, _customerList);
				_txtEmptyView.Visibility = ViewStates.Gone;
				_layoutIndex.Visibility = ViewStates.Visible;
			}
			else
			{
				_customerListAdapter = null;
				_txtEmptyView.Text = _context.Resources.GetString(Resource.String.mf_IDS_CUSTOMER_INFO_NO_RECORDS);
				_txtEmptyView.Visibility = ViewStates.Visible;
				_layoutIndex.Visibility = ViewStates.Gone;
			}
			// Only the adapter assignment is posted to the UI thread; the visibility changes above
			// run on the calling thread.
			_context.RunOnUiThread(() =>
			{
				_listCust.Adapter = _customerListAdapter;
			});

            _logger.Log(LogTag, "Populate customer list end");
        }

		/// <summary>
		/// Prepare Dictionary which holds alphabet as key and position of 1st word in that list for that alphabet
		/// </summary>
		private void PrepareAlphaIndexer(IList<Customer> sortedList)
		{
            _logger.Log(LogTag, "Prepare Dictionary for Alphabetical Index start");
            // Null or empty input leaves _alphaIndexer null rather than empty.
            if (sortedList == null || sortedList.Count <= 0)
			{
				_alphaIndexer = null;
				return;
			}

			if (_alphaIndexer != null)
				_alphaIndexer.Clear();

			// Keys keep the first index seen, so the result follows list order; nothing is sorted
			// here. The letter comes from LastName, else FirstName, and a customer with neither
			// maps the empty-string key. Example: Adams, allen, Baker gives a→0, b→2.
			for (int i = 0; i < sortedList.Count; i++)
			{
				Customer customer = sortedList.ElementAt(i);
				string firstLetter = string.Empty;
				if (!string.IsNullOrEmpty(customer.LastName))
				{
					firstLetter = customer.LastName.Substring(0, 1);
				}
				else if (!string.IsNullOrEmpty(customer.FirstName))
				{
					firstLetter = customer.FirstName.Substring(0, 1);
				}

				// Recreates the dictionary after an earlier call set it to null.
				if (_alphaIndexer == null)
					_alphaIndexer = new Dictionary<string, int>();

				if (_alphaIndexer.Keys == null || _alphaIndexer.Keys.Count() <= 0
					|| !_alphaIndexer.ContainsKey(firstLetter.ToLower()))
					_alphaIndexer[firstLetter.ToLower()] = i;
			}
            _logger.Log(LogTag, "Prepare Dictionary for Alphabetical Index end");
        }

        /// <summary>
        /// Deletes from storage and records the deletion with an MD5 hash of the customer id. It
        /// then removes the row from the adapter and from _customerList. The row position is
        /// captured before Remove so the animation knows where the gap is.
        /// </summary>
        internal void RefreshListOnDelete(View view, Customer customer)
		{
			int result = _customerDataManager.DeleteCustomer(customer.CustomerId);

			// Track Client Deletion
			AppCenterTracker.TrackClientDeletion(customer, ApplicationUtils.MD5Hash(customer.CustomerId));

			//Animate list item removal
			if (_customerListAdapter != null)
			{
				_deleteposition = _listCust.GetPositionForView(view);
				_customerListAdapter.Remove(customer);
				AnimateRemoval(view, customer);
			}

			// The index is rebuilt from the remaining customers so letter jumps stay aligned with
			// row positions.
			if (_customerList != null)
			{
				_customerList.Remove(customer);
				PrepareAlphaIndexer(_customerList);
			}

			// When the last customer is gone the adapter is dropped and the no-records text is
			// shown.
			if (_customerList != null && _customerList.Count > 0)
			{
				_customerListAdapter.NotifyDataSetChanged();
				_txtEmptyView.Visibility = ViewStates.Gone;
			}
			else
			{
				_customerListAdapter = null;
				_txtEmptyView.Text = _context.Resources.GetString(Resource.String.mf_IDS_CUSTOMER_INFO_NO_RECORDS);
				_txtEmptyView.Visibility = ViewStates.Visible;
				_listCust.Adapter = _customerListAdapter;

			}
		}

		/// <summary>
		/// Snapshots the Top of every visible row except the removed one, keyed by adapter item id,
		/// then waits for the next draw pass. Dictionary.Add throws on a repeated id, so the map
		/// must be empty here; OnPreDraw clears it.
		/// </summary>
		private void AnimateRemoval(View viewToRemove, Customer customer)
		{
			int firstVisiblePosition = _listCust.FirstVisiblePosition;
			for (int i = 0; i < _listCust.ChildCount; i++)
			{
				View child = _listCust.GetChildAt(i);
				if (child != viewToRemove)
				{
					int position = firstVisiblePosition + i;
					long itemId = _customerListAdapter.GetItemId(position);
					_mItemIdTopMap.Add(itemId, child.Top);
				}
			}
			_observer = _listCust.ViewTreeObserver;
			_observer.AddOnPreDrawListener(this);
		}

		/// <summary>
		/// Runs once after the list re-lays out; the listener removes itself first. Each visible
		/// child at or past the deleted index, whose id was recorded and whose Top is unchanged, is
		/// offset by row height plus divider and animated to 0 over 200 ms. With a 100 px row and 2
		/// px divider, a child at index 3 starts 102 px lower and slides up. Returning true lets
		/// the frame draw.
		/// </summary>
		public bool OnPreDraw()
		{
			_observer.RemoveOnPreDrawListener(this);
			int firstVisiblePosition = _listCust.FirstVisiblePosition;
			for (int i = 0; i < _listCust.ChildCount; i++)
			{
				if (i < _deleteposition)
				{
					continue;
				}
				View child = _listCust.GetChildAt(i);
				int position = firstVisiblePosition + i;

				long itemId = _customerListAdapter.GetItemId(position);
				int startTop;
				if (!_mItemIdTopMap.TryGetValue(itemId, out startTop))
					continue;
				int top = child.Top;
				if (startTop == top)
				{
					int delta = child.Height + _listCust.DividerHeight;
					int newStartTop = top + (i > 0 ? delta : -delta);
					int delta2 = newStartTop - top;
                    child.TranslationY = _deleteposition == 0 && i == 0 ? -delta2 : delta2;
					child.Animate().SetDuration(200).TranslationY(0);
				}
			}
			// Resets state so the next deletion starts with an empty map.
			_mItemIdTopMap.Clear();
			_deleteposition = -1;
			return true;
		}

		public void OnCustomerDelete(View view, Customer customer)
		{
			RefreshListOnDelete(view, customer);
		}

		/// <summary>
		/// Hiding uses Invisible, which keeps the column's space in the layout; showing is skipped
		/// when no adapter is set.
		/// </summary>
		public void ShowHideIndexerLayout(bool show)
		{
			if (show)
			{
				if (_listCust.Adapter != null)
				{
					_layoutIndex.Visibility = ViewStates.Visible;
				}
			}
			else {
				_layoutIndex.Visibility = ViewStates.Invisible;
			}
		}

		/// <summary>
		/// Reloads everything through PopulateList, which also clears any search text.
		/// </summary>
		public void UpdateListAdapter()
		{
			PopulateList();
		}
    }
}
