/*
 * Shows customer and HI counts for a chosen time range, plus a per-item list. OnCreate records the
 * pane mode. OnCreateView calls Initialize, which resolves Statistics from Autofac, binds the
 * views, fills the range spinner, sets the custom range to the last seven days, hooks the date
 * labels, configures the action bar and computes the first figures. Each UpdateValues overload
 * takes either an EnumDuration preset or a from/to pair, fills three counters and rebuilds the
 * list, and PopulateHiList then resizes the list with SetDynamicHeight. A spinner selection or a
 * confirmed date pick runs UpdateValues again, reading the shared _duration, _fromDateTime and
 * _toDateTime fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.UILayer.Views.Customer;
using Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
    public class StatisticsScreenFragment : BaseFragment
    {
        #region Data Types

        /// <summary>
        /// These en-US patterns are the fallback format used in the date picker's catch path.
        /// </summary>
        public static readonly string DefaultDateTimePatternShort = CultureInfo.CreateSpecificCulture("en-US")
            .DateTimeFormat.ShortDatePattern;

        public static readonly string DefaultDateTimePatternLong = CultureInfo.CreateSpecificCulture("en-US")
            .DateTimeFormat.LongDatePattern;

        #endregion

        #region Instance Variables

        ListView _hiList;
        TextView _textCustomers;
        TextView _textHi;
        TextView _txtNewCustomers;
        TextView _txtReturningCustomer;
        TextView _txtNumOfHiConfigured;

        TextView _txtTo;
        TextView _txtFrom;

        Spinner _spinner;

        View _view;

        bool _singlePane;

        LinearLayout _layoutRange;

        Statistics _statistics;
        EnumDuration _duration;

        DateTime _toDateTime;
        DateTime _fromDateTime;

        #endregion

        #region Overriden Methods

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _singlePane = MFApplication.AppInstance.SinglePane;
        }

        public override View OnCreateView(
            LayoutInflater inflater,
            ViewGroup container,
            Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.listview_detail_for_setting, container, false);
            Initialize(_view);
            return _view;
        }
        #endregion

        #region Initialization

        private void Initialize(View view)
        {
            ResolveContainerObjects();
            FindViewByReferences(view);
            StyleViews();

            SetValues();
            RegisterEventsToView();

            HandleActionBar();

            // _duration holds whatever the spinner last set on this instance; on a fresh instance
            // it is the enum's default value.
            if (_duration == EnumDuration.CustomDate)
            {
                UpdateValues(_fromDateTime, _toDateTime);
            }
            else
            {
                UpdateValues(_duration);
            }

            SetDynamicHeight(_hiList);
        }

        private void PopulateHiList(IDictionary<string, int> dictionary)
        {
            _hiList.Adapter = new StatisticsHiListAdapter(Activity, dictionary);
            SetDynamicHeight(_hiList);
        }

        #endregion

        #region Action Bar

        public void HandleActionBar()
        {
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.statistics),
                    Resource.Drawable.btn_back, -1, false, null, false);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.statistics), true,
                    false);
            }
        }

        #endregion

        #region Resolve References

        private void ResolveContainerObjects()
        {
            // The resolved instance is kept in _statistics after the lifetime scope ends.
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _statistics = scope.Resolve<Statistics>();
            }
        }

        #endregion

        #region Set Values by Default

        private void SetValues()
        {
            var adapter = ArrayAdapter.CreateFromResource(
                Activity, Resource.Array.statistics_array, Resource.Layout.filter_row);

            // Every later selection recomputes the figures through SpinnerItemSelected.
            _spinner.ItemSelected += SpinnerItemSelected;
            adapter.SetDropDownViewResource(Resource.Layout.filter_row);
            _spinner.Adapter = adapter;

            // The default custom range runs from seven days before now up to now, in UTC; the
            // labels show only the date part.
            _toDateTime = DateTime.UtcNow;
            _fromDateTime = DateTime.UtcNow.AddDays(-7);;
            _txtTo.Text = _toDateTime.ToShortDateString();
            _txtFrom.Text = _fromDateTime.ToShortDateString();
        }

        private void UpdateValues(EnumDuration duration)
        {
            _txtNewCustomers.Text = _statistics.NewCustomers(duration).ToString();
            _txtReturningCustomer.Text = _statistics.ModifiedCustomers(duration).ToString();
            _txtNumOfHiConfigured.Text = _statistics.NumberOfHIsFittedTotal(duration).ToString();
            PopulateHiList(_statistics.NumberOfHIsFittedRespectively(duration));
        }

        private void UpdateValues(DateTime from, DateTime to)
        {
            _txtNewCustomers.Text = _statistics.NewCustomers(from, to).ToString();
            _txtReturningCustomer.Text = _statistics.ModifiedCustomers(from, to).ToString();
            _txtNumOfHiConfigured.Text = _statistics.NumberOfHIsFittedTotal(from, to).ToString();
            PopulateHiList(_statistics.NumberOfHIsFittedRespectively(from, to));
        }

        #endregion

        #region Event Handling

        private void SpinnerItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            _layoutRange.Visibility = ViewStates.Gone;
            var spinner = (Spinner)sender;
            // The selected item's text is compared with localized strings, so the statistics_array
            // entries must match these resources exactly. An item that matches none only hides the
            // range row and leaves the figures as they were.
            if (spinner.GetItemAtPosition(e.Position).ToString().Equals(Resources.GetString(Resource.String.custom_date)))
            {
                // The custom choice reuses the last picked bounds and leaves _duration at its
                // previous preset.
                UpdateValues(_fromDateTime,_toDateTime);
                _layoutRange.Visibility = ViewStates.Visible;
            }
            else if (spinner.GetItemAtPosition(e.Position).ToString().Equals(Resources.GetString(Resource.String.today)))
            {
                _duration = EnumDuration.Today;
                UpdateValues(_duration);
            }
            else if (spinner.GetItemAtPosition(e.Position).ToString().Equals(Resources.GetString(Resource.String.past_seven_days)))
            {
                _duration = EnumDuration.Last7Days;
                UpdateValues(_duration);
            }
            else if (spinner.GetItemAtPosition(e.Position).ToString().Equals(Resources.GetString(Resource.String.all)))
            {
                _duration = EnumDuration.All;
                UpdateValues(_duration);
            }
        }

        #endregion

        #region Design

        private void FindViewByReferences(
            View view)
        {
            _hiList = view.FindViewById<ListView>(Resource.Id.hi_usage_listview);

            _textCustomers = view.FindViewById<TextView>(Resource.Id.title_customer);
            _textHi = view.FindViewById<TextView>(Resource.Id.title_HI);

            _txtTo = view.FindViewById<TextView>(Resource.Id.txt_to);
            _txtFrom = view.FindViewById<TextView>(Resource.Id.txt_from);

            _txtNewCustomers = view.FindViewById<TextView>(Resource.Id.new_customers);
            _txtReturningCustomer = view.FindViewById<TextView>(Resource.Id.returning_customers);

            _spinner = view.FindViewById<Spinner>(Resource.Id.row_filter);

            _layoutRange = view.FindViewById<LinearLayout>(Resource.Id.layout_range);

            _txtNumOfHiConfigured = view.FindViewById<TextView>(Resource.Id.num_of_hi_configured);
        }

        private void StyleViews()
        {
            _textCustomers.Typeface = FontManager.Instance.BodyBold;
            _textHi.Typeface = FontManager.Instance.BodyBold;
        }

        private void RegisterEventsToView()
        {
            // The To label passes true so its pick updates _toDateTime; the From label uses the
            // default false and updates _fromDateTime.
            _txtTo.Click += (b, c) => ShowDatePicker(_txtTo, true);
            _txtFrom.Click += (b, c) => ShowDatePicker(_txtFrom);
        }

        public void SetDynamicHeight(ListView mListView)
        {
            // The adapter must be a StatisticsHiListAdapter. The method returns early until
            // PopulateHiList has set one.
            var listAdapter = (StatisticsHiListAdapter)mListView.Adapter;
            if (listAdapter == null)
            {
                return;
            }
            var totalHeight = 0;
            // Each row is measured without constraints, and the total is the sum of the row
            // heights plus one divider between each pair of rows.
            var width = View.MeasureSpec.MakeMeasureSpec(mListView.Width, MeasureSpecMode.Unspecified);
            for (var i = 0; i < listAdapter.Count; i++)
            {
                var listItem = listAdapter.GetView(i, null, mListView);
                listItem.Measure(width, View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                totalHeight += listItem.MeasuredHeight;
            }
            ViewGroup.LayoutParams mListParams = mListView.LayoutParameters;
            // For example, three rows of 40px with a 2px divider give 120 + 2 × 2 = 124px.
            mListParams.Height = totalHeight + (mListView.DividerHeight * (listAdapter.Count - 1));
            mListView.LayoutParameters = mListParams;
            // Asks for a new layout pass so the list's new height is applied.
            mListView.RequestLayout();
        }

        private void ShowDatePicker(TextView textView, bool toDateTime = false)
        {
            var dateDialog = new Dialog(Activity);
            dateDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dateDialog.SetContentView(Resource.Layout.dialog_picker);

            var window = dateDialog.Window;
            var attributes = window.Attributes;

            // The dialog window wraps its content rather than filling the screen.
            window.SetLayout(WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);
            window.Attributes = attributes;

            var datePicker = dateDialog.FindViewById<DatePicker>(Resource.Id.date_picker);
            var title = dateDialog.FindViewById<TextView>(Resource.Id.title);
            var cancel = dateDialog.FindViewById<TextView>(Resource.Id.cancel);
            var done = dateDialog.FindViewById<TextView>(Resource.Id.done);
            title.Visibility = ViewStates.Gone;

            title.Typeface = FontManager.Instance.Body;
            cancel.Typeface = FontManager.Instance.Body;
            done.Typeface = FontManager.Instance.Body;

            // MaxDate is counted in milliseconds since the Unix epoch, so no day after the current
            // UTC moment can be picked.
            datePicker.MaxDate = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;

            // A label with text starts the picker at the stored bound. An empty label starts it on
            // January 1 of the year 65 years before today.
            if (!string.IsNullOrEmpty(textView.Text))
            {
                if (toDateTime)
                {
                    datePicker.DateTime = _toDateTime;
                }
                else
                {
                    datePicker.DateTime = _fromDateTime;
                }
            }
            else
            {
                datePicker.DateTime = new DateTime(DateTime.Today.AddYears(-65).Year, 1, 1);
            }

            cancel.Click += (b, c) => dateDialog.Dismiss();
            done.Click += (b, c) =>
            {
                try
                {
                    if (toDateTime)
                    {
                        // The picked day is marked UTC and the current UTC time of day is added;
                        // picking a day at 14:30 UTC gives that day at 14:30.
                        _toDateTime = DateTime.SpecifyKind(datePicker.DateTime, DateTimeKind.Utc) + DateTime.UtcNow.TimeOfDay;
                    }
                    else
                    {
                        _fromDateTime = DateTime.SpecifyKind(datePicker.DateTime, DateTimeKind.Utc) + DateTime.UtcNow.TimeOfDay;
                    }
                    // The label shows the picked date in the current culture's short format. If
                    // that throws, the catch formats it with the en-US short pattern under the
                    // invariant culture.
                    textView.Text = datePicker.DateTime.ToShortDateString();
                }
                catch (Exception)
                {
                    textView.Text = datePicker.DateTime
                        .ToString(DefaultDateTimePatternShort, CultureInfo.InvariantCulture);
                }
                dateDialog.Dismiss();
                // Recomputes the figures from both stored bounds, whichever of the two was just
                // changed.
                UpdateValues(_fromDateTime, _toDateTime);
            };
            dateDialog.Show();
        }

        /// <summary>
        /// Parses with the current culture first and retries with the invariant culture; if the
        /// second parse also fails, the exception is thrown to the caller.
        /// </summary>
        private DateTime ConvertStringToDateTime(string str)
        {
            try
            {
                return DateTime.Parse(str);
            }
            catch (Exception)
            {
                return DateTime.Parse(str, CultureInfo.InvariantCulture);
            }
        }
        #endregion
    }
}
