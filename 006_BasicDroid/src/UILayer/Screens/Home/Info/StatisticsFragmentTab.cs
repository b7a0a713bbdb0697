/*
 * Shows statistics on a tab strip: counts of new customers, modified customers and fitted hearing
 * instruments, plus a per-instrument list. Tabs 0 to 2 query fixed durations. Tab 3 shows a
 * from/to range whose fields are edited only through a date picker dialog. Data comes from a
 * Statistics service resolved from Autofac. Each tab selection or date change runs PopulateData,
 * which writes the counts, shows or hides the list, rebuilds its adapter and sizes it with
 * SetDynamicHeight. Event handlers are registered before SetStyles because SetTabLayout selects
 * tabs, which can already fire the selection handler.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Basic.Core.BusinessLayer;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.UILayer.Views.Customer;
using Autofac;
using Foundation.Core.BusinessLayer.Configuration;
using Android.Support.Design.Widget;
using TabLayout = Android.Support.Design.Widget.TabLayout;

namespace Basic.Droid.UILayer.Screens.Home.Info
{
	public class StatisticsFragmentTab : BaseFragment
	{
		/// <summary>
		/// The en-US short date pattern, used as hint and format when the current culture's pattern
		/// cannot be used.
		/// </summary>
		public static readonly string DefaultDateTimePatternShort =
			CultureInfo.CreateSpecificCulture("en-US").DateTimeFormat.ShortDatePattern;

        #region private data members

        /// <summary>
        /// Per-instrument counts from the last query; passed to the list adapter.
        /// </summary>
        private IDictionary<string, int> _dictionary;

        private EditText _edTxtFrom;
        private EditText _edTxtTo;
        private RelativeLayout _layoutCustom;
        private LinearLayout _layoutListCustomers;
        private LinearLayout _layoutListHis;
        private ListView _listviewHis;
        private Statistics _statistics;
        private TabLayout _tabLayoutStatistics;
        private TextView _txtNewCustomers;
        private TextView _txtReturnCustomers;
        private TextView _txtNewCustomersCount;
        private TextView _txtReturnCustomersCount;
        private TextView _txtHiConfigured;
        private TextView _txtHiConfiguredCount;
        private TextView _txtFom;
        private TextView _txtTo;
        private TextView _txtHeadLineCustomer;
        private TextView _txtHeadLineHi;
        private View _view;
        private View _horizontalAboveHiListLine;
        /// <summary>
        /// The custom range actually queried. Set by SetDefaultDate and by the picker's Done
        /// button; the edit text is never parsed back into these.
        /// </summary>
        private DateTime _fromDateTime, _toDateTime;

        #endregion

        #region public methods

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.info_statistics_screen_tab, container, false);
            Initialize();
            return _view;
        }

        #endregion

        #region private methods

        private void Initialize()
        {
            ResolveContainerObjects();
            FindViewReferences();
            RegisterEventsToView();
            SetStyles();
            HandleActionBar();

            // Usually returns at once: no adapter exists yet unless a tab selection during
            // SetStyles already filled the list.
            SetDynamicHeight(_listviewHis);
        }

        /// <summary>
        /// Makes the list tall enough to show all rows without scrolling by measuring each row and
        /// adding the dividers between them. For example, 3 rows of 40 px with a 2 px divider give
        /// 120 + 2 × 2 = 124 px. The adapter must be a StatisticsHiListAdapter or null, because of
        /// the direct cast.
        /// </summary>
        public void SetDynamicHeight(ListView mListView)
        {
            var listAdapter = (StatisticsHiListAdapter)mListView.Adapter;
            if (listAdapter == null)
                return;

            var totalHeight = 0;
            // Unspecified mode means the list width is only a hint, so rows report their natural
            // height.
            var desiredWidth = View.MeasureSpec.MakeMeasureSpec(mListView.Width, MeasureSpecMode.Unspecified);
            for (int i = 0; i < listAdapter.Count; i++)
            {
                // A null convertView makes the adapter build a fresh row for each position.
                View listItem = listAdapter.GetView(i, null, mListView);
                listItem.Measure(desiredWidth, View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                totalHeight += listItem.MeasuredHeight;
            }
            ViewGroup.LayoutParams params1 = mListView.LayoutParameters;
            params1.Height = totalHeight + (mListView.DividerHeight * (listAdapter.Count - 1));
            mListView.LayoutParameters = params1;
            mListView.RequestLayout();
        }

        public void HandleActionBar()
        {
            ((BaseFragmentActivity)Activity).InitializeActionBar("Statistics", true, false);
        }

        /// <summary>
        /// Populates the data.
        /// </summary>
        /// <param name="duration">The duration.</param>
        /// <param name="isCustom">if set to <c>true</c> [is custom].</param>
        private void PopulateData(EnumDuration duration, bool isCustom = false)
        {

            // These zeros are what the custom branch displays when both date fields are empty.
            var numberOfHisFitted = 0;
            var newCustomers = 0;
            var modifiedCustomers = 0;
            // In custom mode the duration argument is ignored and the stored
            // _fromDateTime/_toDateTime range is queried.
            if (isCustom == false)
            {
                _dictionary = _statistics.NumberOfHIsFittedRespectively(duration);
                numberOfHisFitted = _statistics.NumberOfHIsFittedTotal(duration);
                newCustomers = _statistics.NewCustomers(duration);
                modifiedCustomers = _statistics.ModifiedCustomers(duration);
            }
            else
            {
                // Only both fields empty shows zeros and keeps the current list as it is. With
                // just one field empty, the range still uses the last stored value for that end.
                if (string.IsNullOrEmpty(_edTxtFrom.Text) && string.IsNullOrEmpty(_edTxtTo.Text))
                {
                    _txtNewCustomersCount.Text = newCustomers.ToString();
                    _txtReturnCustomersCount.Text = modifiedCustomers.ToString();
                    _txtHiConfiguredCount.Text = numberOfHisFitted.ToString();
                    return;
                }
                _dictionary = _statistics.NumberOfHIsFittedRespectively(_fromDateTime, _toDateTime);
                numberOfHisFitted = _statistics.NumberOfHIsFittedTotal(_fromDateTime, _toDateTime);
                newCustomers = _statistics.NewCustomers(_fromDateTime, _toDateTime);
                modifiedCustomers = _statistics.ModifiedCustomers(_fromDateTime, _toDateTime);


            }
            _txtNewCustomersCount.Text = newCustomers.ToString();
            _txtReturnCustomersCount.Text = modifiedCustomers.ToString();
            _txtHiConfiguredCount.Text = numberOfHisFitted.ToString();

            // A total of zero hides the list and its divider and returns early, so the previous
            // adapter stays attached but unseen.
            if (numberOfHisFitted != 0)
            {
                _listviewHis.Visibility = ViewStates.Visible;
                _horizontalAboveHiListLine.Visibility = ViewStates.Visible;
            }
            else
            {
                _listviewHis.Visibility = ViewStates.Gone;
                _horizontalAboveHiListLine.Visibility = ViewStates.Gone;
                return;
            }
            // A new adapter is built on each refresh, then the height is recomputed for the new
            // row count.
            _listviewHis.Adapter = new StatisticsHiListAdapter(Activity, _dictionary);
            SetDynamicHeight(_listviewHis);
        }

        private void FindViewReferences()
        {
            _tabLayoutStatistics = _view.FindViewById<TabLayout>(Resource.Id.tabLayoutStatistics);
            _edTxtFrom = _view.FindViewById<EditText>(Resource.Id.edTxtFrom);
            _edTxtTo = _view.FindViewById<EditText>(Resource.Id.edTxtTo);

            _listviewHis = _view.FindViewById<ListView>(Resource.Id.listViewHis);
            _layoutListHis = _view.FindViewById<LinearLayout>(Resource.Id.layoutListHis);
            _layoutCustom = _view.FindViewById<RelativeLayout>(Resource.Id.layoutCustom);

            _txtNewCustomers = _view.FindViewById<TextView>(Resource.Id.txtNewCustomers);
            _txtReturnCustomers = _view.FindViewById<TextView>(Resource.Id.txtReturnCustomers);
            _txtNewCustomersCount = _view.FindViewById<TextView>(Resource.Id.txtNewCustomersCount);
            _txtReturnCustomersCount = _view.FindViewById<TextView>(Resource.Id.txtReturnCustomersCount);
            _txtHiConfigured = _view.FindViewById<TextView>(Resource.Id.txtHiConfigured);
           _txtHiConfiguredCount = _view.FindViewById<TextView>(Resource.Id.txtHiConfiguredCount);
            _txtFom = _view.FindViewById<TextView>(Resource.Id.txtFom);
            _txtTo = _view.FindViewById<TextView>(Resource.Id.txtTo);
            _txtHeadLineCustomer = _view.FindViewById<TextView>(Resource.Id.txtHeadLineCustomer);
            _txtHeadLineHi = _view.FindViewById<TextView>(Resource.Id.txtHeadLineHi);
            _horizontalAboveHiListLine = _view.FindViewById<View>(Resource.Id.horizontalAboveHiListLine);
        }

        private void SetTabLayout()
        {
            for (int i = 0; i < _tabLayoutStatistics.TabCount; i++)
            {
                TabLayout.Tab tab = _tabLayoutStatistics.GetTabAt(i);
                var view =
                    (RelativeLayout)Android.Views.LayoutInflater.From(Activity)
                        .Inflate(Resource.Layout.custom_tab_statistics_screen, _tabLayoutStatistics, false);
                // Position 0 gets the left-edge shape, 1 and 2 the middle shape, and any later
                // position the plain center background.
                view.SetBackgroundResource(Resource.Drawable.center_tab_background);
                switch(i)
                {
                    case 0:
                        view.SetBackgroundResource(Resource.Drawable.left_tab_background);
                        break;
                    case 1:
                        view.SetBackgroundResource(Resource.Drawable.center_tab_background_middle);
                        break;
                    case 2:
                        view.SetBackgroundResource(Resource.Drawable.center_tab_background_middle);
                        break;
                    default:
                        view.SetBackgroundResource(Resource.Drawable.center_tab_background);
                        break;
                }
                ((TextView)(view.FindViewById(Resource.Id.txtStatisticsTab))).SetTextSize(Android.Util.ComplexUnitType.Px, Resources.GetDimension(Resource.Dimension.textsize_small));
                ((TextView)(view.FindViewById(Resource.Id.txtStatisticsTab))).Typeface = FontManager.Instance.Body;
                ((TextView)(view.FindViewById(Resource.Id.txtStatisticsTab))).Text = tab.Text;
                // The custom view must be set before Select, because the selection handlers look
                // up the text view inside it.
                tab.SetCustomView(view);
                // Each Select can raise TabSelected and run PopulateData for that tab.
                tab.Select();
            }
            // Leaves the first tab (Today) selected after the loop.
            _tabLayoutStatistics.GetTabAt(0).Select();
        }


        private void SetStyles()
        {
            // Removing the key listener stops typing in the fields, so dates change only through
            // the picker opened on click.
            _edTxtFrom.KeyListener = null;
            _edTxtTo.KeyListener = null;
            // Runs before SetTabLayout so the range is set before any tab selection queries it.
            SetDefaultDate();
            SetTabLayout();

            _txtNewCustomers.Typeface = FontManager.Instance.Body;
            _txtReturnCustomers.Typeface = FontManager.Instance.Body;
            _txtNewCustomersCount.Typeface = FontManager.Instance.Body;
            _txtReturnCustomersCount.Typeface = FontManager.Instance.Body;
            _txtHiConfigured.Typeface = FontManager.Instance.Body;
            _txtHiConfiguredCount.Typeface = FontManager.Instance.Body;
            _txtFom.Typeface = FontManager.Instance.Body;
            _txtTo.Typeface = FontManager.Instance.Body;
            _txtHeadLineCustomer.Typeface = FontManager.Instance.BodyBold;
            _txtHeadLineHi.Typeface = FontManager.Instance.BodyBold;
        }

        /// <summary>
        /// Sets the range to the last 7 days up to now in UTC and shows both ends in the current
        /// culture's short date pattern. If anything throws, only the hints fall back to the en-US
        /// pattern; the texts and stored range stay as they were.
        /// </summary>
        private void SetDefaultDate()
        {
            try
            {
                _edTxtFrom.Hint = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                _edTxtTo.Hint = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                _edTxtTo.Text = DateTime.UtcNow.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
                _edTxtFrom.Text =DateTime.UtcNow.AddDays(-7).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
                _fromDateTime = DateTime.UtcNow.AddDays(-7);
                _toDateTime =   DateTime.UtcNow;
            }
            catch (Exception)
            {
                _edTxtFrom.Hint = DefaultDateTimePatternShort;
                _edTxtTo.Hint = DefaultDateTimePatternShort;
            }
        }

        private void RegisterEventsToView()
        {
            // The selected tab's text uses the accent colour and the unselected one the primary
            // colour; the tab's position decides what data is loaded.
            _tabLayoutStatistics.TabSelected += (sender, args) =>
            {
                SetStyleCustomTab(args.Tab, Resource.Color.colorAccent_5570FF);
                TabSelected(args.Tab.Position);
            };
            _tabLayoutStatistics.TabUnselected += (sender, args) =>
            {
                SetStyleCustomTab(args.Tab, Resource.Color.colorPrimary_3C494E);
            };

            _edTxtFrom.Click += (object sender, EventArgs e) =>
            {
                ShowDatePicker(_edTxtFrom,true);
            };

            _edTxtTo.Click += (object sender, EventArgs e) =>
            {
               ShowDatePicker(_edTxtTo,false);
            };
        }

        /// <summary>
        /// Re-applies size and font together with the colour; the tab must already have a custom
        /// view, or CustomView is null.
        /// </summary>
        private void SetStyleCustomTab(TabLayout.Tab tab, int id)
        {
            var customView = tab.CustomView;

            var textView = customView.FindViewById<TextView>(Resource.Id.txtStatisticsTab);
            textView.SetTextSize(Android.Util.ComplexUnitType.Px, Resources.GetDimension(Resource.Dimension.textsize_small));
            textView.Typeface = FontManager.Instance.Body;
            textView.SetTextColor(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, id)));
        }

        /// <summary>
        /// Tabs the selected.
        /// </summary>
        /// <param name="position">The position.</param>
        private void TabSelected(int position)
        {
            // Position 0 loads today, 1 the last 27 days and 2 the last year. Position 3 shows the
            // custom fields, resets them to the last 7 days and queries that range. Any other
            // position behaves like 0.
            switch (position)
            {
                case 0:
                    _layoutCustom.Visibility = ViewStates.Gone;
                    PopulateData(EnumDuration.Today);
                    break;
                case 1:
                    _layoutCustom.Visibility = ViewStates.Gone;
                    PopulateData(EnumDuration.Last27Days);
                    break;
                case 2:
                    _layoutCustom.Visibility = ViewStates.Gone;
                    PopulateData(EnumDuration.LastYear);
                    break;
                case 3:
                    _layoutCustom.Visibility = ViewStates.Visible;
                    SetDefaultDate();
                    // The Today value is ignored here because the custom flag is true.
                    PopulateData(EnumDuration.Today, true);
                    break;
                default:
                    _layoutCustom.Visibility = ViewStates.Gone;
                    PopulateData(EnumDuration.Today);
                    break;
            }

        }

        /// <summary>
        /// Shows the date picker.
        /// </summary>
        /// <param name="editText">The edit text.</param>
        /// <param name="isFromDate">if set to <c>true</c> [is from date].</param>
        private void ShowDatePicker(EditText editText, bool isFromDate)
        {
            var dateDialog = new Dialog(Activity);
            dateDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dateDialog.SetContentView(Resource.Layout.date_picker_dialog);

            var dialogWindow = dateDialog.Window;
            var wlp = dialogWindow.Attributes;
            // The dialog window wraps its content; the attributes are read and written back
            // unchanged.
            dialogWindow.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            dialogWindow.Attributes = wlp;

            var datePicker = dateDialog.FindViewById<DatePicker>(Resource.Id.datePicker);
            var btnClear = dateDialog.FindViewById<TextView>(Resource.Id.btnNeutralPicker);
            var btnCancel = dateDialog.FindViewById<TextView>(Resource.Id.btnNegativePicker);
            var btnDone = dateDialog.FindViewById<TextView>(Resource.Id.btnPositivePicker);

            btnClear.Typeface = FontManager.Instance.Body;
            btnCancel.Typeface = FontManager.Instance.Body;
            btnDone.Typeface = FontManager.Instance.Body;
            btnClear.Visibility = ViewStates.Gone;

            // MaxDate takes milliseconds since the Unix epoch, so dates after now cannot be
            // picked.
            datePicker.MaxDate = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;

            if (!string.IsNullOrEmpty(editText.Text))
            {
                // The text is parsed with the current culture first, then with the invariant
                // culture. If both fail, the exception leaves this method and the dialog is not
                // shown.
                try
                {
                    datePicker.DateTime = DateTime.Parse(editText.Text);
                }
                catch (System.Exception)
                {
                    datePicker.DateTime = DateTime.Parse(editText.Text, CultureInfo.InvariantCulture);
                }
            }
            else
            {
                // An empty field opens the picker on January 1 of the year 65 years before this
                // year.
                datePicker.DateTime = new DateTime(DateTime.Today.AddYears(-65).Year, 1, 1);
            }

            btnClear.Click += (object sender, EventArgs e) =>
            {
                editText.Text = "";
                dateDialog.Dismiss();
            };

            btnCancel.Click += (object sender, EventArgs e) =>
            {
                dateDialog.Dismiss();
            };

            btnDone.Click += (object sender, EventArgs e) =>
            {
                try
                {
                    // ToShortDateString formats with the current culture, matching what
                    // SetDefaultDate writes.
                    editText.Text = datePicker.DateTime.ToShortDateString();
                    if (isFromDate)
                    {
                        
                        // The picked date is marked as UTC and the current UTC time of day is
                        // added. For example, a picked day at a current time of 14:30 UTC becomes
                        // that day at 14:30.
                        this._fromDateTime = DateTime.SpecifyKind(datePicker.DateTime, DateTimeKind.Utc)+ DateTime.UtcNow.TimeOfDay;
                    }
                    else
                    {
                        _toDateTime = DateTime.SpecifyKind(datePicker.DateTime, DateTimeKind.Utc) + DateTime.UtcNow.TimeOfDay;
                    }
                }
                catch (Exception)
                {
                    // If formatting fails, the text uses the en-US pattern under the invariant
                    // culture; the stored range is then left unchanged.
                    editText.Text = datePicker.DateTime.ToString(DefaultDateTimePatternShort, CultureInfo.InvariantCulture);
                }
                dateDialog.Dismiss();
                // Requeries the custom range after every Done; the other end keeps its last stored
                // value.
                PopulateData(EnumDuration.Today, true);
            };
            dateDialog.Show();
        }

        /// <summary>
        /// The scope is disposed right after resolving; the Statistics instance stays in a field
        /// and is used after that.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _statistics = scope.Resolve<Basic.Core.BusinessLayer.Statistics>();
            }
        }

        #endregion
    }
}
