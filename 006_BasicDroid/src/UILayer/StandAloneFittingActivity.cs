/*
 * Shows a customer's stored right and left audiograms as a pure-tone graph, with Continue and Done
 * actions. OnCreateView resolves the customer data manager, and Initialize reads the customer id
 * and pane mode, binds the views and draws the graph. HandleActionBar then titles the bar with the
 * customer name, and it runs after Initialize because it reads _singlePane. Continue marks the
 * customer's recommendation status as RespFitting, saves it and reports PuretoneStandAlone to the
 * host. Done and the left bar button finish the activity, and the right bar button asks the host
 * for customer editing.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Support.V4.App;
using Android.App;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using System.Threading.Tasks;
using Autofac;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Despite the name this is a fragment. Its host must be a BaseFragmentActivity and an
    /// IFittingCommunication, or the casts here throw.
    /// </summary>
    public class StandAloneFittingActivity : BaseFragment
    {
        private ICustomerDataManager _customerDataManager;
        private string _customerId;
        private IFittingCommunication _dataPass;
        private LinearLayout _layoutPureTone;
        private ILogger _logger;
        private bool _singlePane;
        private TextView _txtContinue;
        private TextView _txtDone;


		private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.StandAlonePureToneFragment, container, false);
            ResolveContainerObjects();
            Initialize(view);
            // Placed after Initialize so that _singlePane is already set when the icons are
            // chosen.
            HandleActionBar();
            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            _dataPass = (IFittingCommunication)Activity;
        }

        public void HandleActionBar()
        {
            var title = Activity.Intent.GetStringExtra("CustomerName");
            ((BaseFragmentActivity)Activity).ShowActionBar();
            // Single pane uses a back icon and two pane a close icon; both put Edit on the right.
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(title, Resource.Drawable.back, Resource.String.idEdit, "", "", null, false);
            }
            else {
                ((BaseFragmentActivity)Activity).InitializeActionBar(title, Resource.Drawable.closeSmall, Resource.String.idEdit, "", "", null, false);

            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                // Left closes the whole hosting activity, not just this fragment.
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                    Activity.Finish();
                    break;

                case BaseFragmentActivity.ActionBarButtonClicks.Right:

                    _dataPass.OnFittingClick(EnumFittingOverviewClick.CustomerEdit, false);
                    break;
            }
        }

        private void Initialize(View view)
        {
            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            _singlePane = MFApplication.AppInstance.SinglePane;
            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();               
            SetPureToneGraph();
        }


        private void FindViewReferences(View view)
        {
            _layoutPureTone = view.FindViewById<LinearLayout>(Resource.Id.layoutPureTone);
            _txtContinue = view.FindViewById<TextView>(Resource.Id.standalonePureTone_txt_continue);
            _txtDone = view.FindViewById<TextView>(Resource.Id.standalonePureTone_txt_done);
        }

        private void StyleViews()
        {
            _txtContinue.Typeface = FontManager.Instance.Body;
            _txtDone.Typeface = FontManager.Instance.Body;
        }

        private void RegisterEventsToView()
        {

            _txtContinue.Click += (sender, args) =>
            {
                // If no customer is stored under the id, the tap does nothing and the host is not
                // notified.
                Customer customer = _customerDataManager.GetCustomer(_customerId);
                if (customer != null)
                {
                    customer.RecommendationStatus = EnumRecommendation.RespFitting;
                    _customerDataManager.SaveCustomer(customer);
                    _dataPass.OnFittingResult(EnumFittingOverviewClick.PuretoneStandAlone, "");
                }
            };

            _txtDone.Click += (sender, args) =>
            {
                Activity.Finish();
            };
        }


        private void SetPureToneGraph()
        {
            // Clears earlier content first so that repeated calls do not stack graphs.
            _layoutPureTone.RemoveAllViews();
            // Any exception in this block is swallowed. A failure while loading or drawing
            // therefore also skips the two-pane StandaloneInitial notification below.
            try
            {
                // Index 0 holds the right ear and index 1 the left ear. Names stay empty and molds
                // stay default because only audiograms are shown.
                Audiogram[] audiograms = new Audiogram[2];
                string[] hiNames = new string[] { "", "" };
                EnumMold[] molds = new EnumMold[2];
                audiograms[0] = _customerDataManager.GetAudiogram(_customerId, EnumEarSide.Right);
                audiograms[1] = _customerDataManager.GetAudiogram(_customerId, EnumEarSide.Left);
                // The graph view is created by type name and is skipped when that type cannot be
                // resolved, which leaves the layout empty.
                if (Type.GetType("Basic.Droid.UILayer.PureToneGraphContent") != null)
                {
                    var tone = Activator.CreateInstance(null, "Basic.Droid.UILayer.PureToneGraphContent");
                    if (tone != null)
                    {
                        PureToneGraphContent content = (PureToneGraphContent)tone.Unwrap();
                        var graphView = content.GetContentView(Activity, audiograms, hiNames, molds, default(EnumRecommendation), 0);
                        _layoutPureTone.AddView(graphView);
                    }
                }
                // Only in two-pane mode is the host told that the standalone screen has been
                // shown.
                if (_singlePane == false)
                {
                    _dataPass.OnFittingClick(EnumFittingOverviewClick.StandaloneInitial, false);
                }

            }
            catch (Exception)
            {

            }

        }

    }
}
