/*
 * Shows and edits one customer as a fragment inside a host activity. When the view is created, it
 * resolves the customer data manager from the Autofac container and sets up the host's action bar.
 * It then loads the customer named by the intent extra "CustomerId" and places a
 * CustomerInfoContent view in the layout. Action bar clicks either go back through the host's
 * IFittingCommunication or pass to the content's continue handler, and FinishEdit reports the edit
 * outcome to the host. OnAttach sets _dataPass and OnCreateView creates _customerInfoContent, so
 * clicks, FinishEdit and OnResume rely on both having run.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Basic.Core.BusinessLayer.DataStructures;
using Autofac;
using Basic.Droid.ApplicationLayer;
using Foundation.Core.BusinessLayer;
using Basic.Core.BusinessLayer.DBManager;

namespace Basic.Droid.UILayer
{
    [Activity(Label = "CustomerEditActivity", ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait, Theme = "@android:style/Theme.Holo.Light")]
    public class CustomerEditActivity : BaseFragment
    {
        LinearLayout _mainLayout;
        View _customerInfoContentView;
        CustomerInfoContent _customerInfoContent;
        Customer _customer;

        private bool _singlePane;
        private IFittingCommunication _dataPass;
        private ICustomerDataManager _customerDataManager;

        /// <summary>
        /// The manager is kept in a field after the scope is disposed, and CreateInfoInstances
        /// needs it to be set first.
        /// </summary>
        void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the framework adds the returned view to the container
            // itself.
            var view = inflater.Inflate(Resource.Layout.CustomerEditScreen, container, false);
            // Resolving must come before Initialize, since loading the customer uses
            // _customerDataManager.
            ResolveContainerObjects();
            HandleActionBar();
            Initialize(view);
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Re-evaluates the continue state every time the fragment returns to the foreground.
            _customerInfoContent.EnableOrDisableContinue();
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The host activity must implement IFittingCommunication, or this cast throws
            // InvalidCastException.
            _dataPass = (IFittingCommunication)Activity;
        }

        public void HandleActionBar()
        {
            // Two-pane mode uses the "Customer" title with the fourth flag true, and single-pane
            // mode uses the tab title with it false.
            _singlePane = MFApplication.AppInstance.SinglePane;

            if (!_singlePane)
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.Customer),GetString(Resource.String.Back),GetString(Resource.String.Continue),true,false);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.BasicCustomTabTitle), GetString(Resource.String.Back), GetString(Resource.String.Continue), false, false);
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Left and LeftDetail re-enable the right action and go back, Right and RightDetail
            // hand off to the content, and any other value is ignored.
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                case BaseFragmentActivity.ActionBarButtonClicks.LeftDetail:
                    ((BaseFragmentActivity)Activity).EnableOrDisableRightAction(true);
                    _dataPass.OnBackClick();
                    break;
                case BaseFragmentActivity.ActionBarButtonClicks.Right:
                case BaseFragmentActivity.ActionBarButtonClicks.RightDetail:
                    _customerInfoContent.OnContinueClicked();
                    break;
            }
        }

        void Initialize(View view)
        {
            FindViewReferences(view);
            CreateInfoInstances();
        }

        void FindViewReferences(View view)
        {
            _mainLayout = view.FindViewById<LinearLayout>(Resource.Id.linear_layout);
        }

        private void CreateInfoInstances()
        {
            // A missing extra becomes an empty string, so GetCustomer never receives null here.
            string customerID = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            _customer = _customerDataManager.GetCustomer(customerID);

            // The content is built only if the type name resolves; otherwise _customerInfoContent
            // stays null and the layout stays empty.
            if (Type.GetType("Basic.Droid.UILayer.CustomerInfoContent") != null)
            {
                // With a null assembly name, the calling assembly is searched, and the returned
                // ObjectHandle must be unwrapped to get the object.
                var instance = Activator.CreateInstance(null, "Basic.Droid.UILayer.CustomerInfoContent");
                _customerInfoContent = (CustomerInfoContent)instance.Unwrap();
                _customerInfoContentView = _customerInfoContent.GetContentView(Activity, _customer, false);
                _mainLayout.AddView(_customerInfoContentView);
            }
        }

        public void FinishEdit(Result result, string customerName)
        {
            // Ok stores the name in the activity intent and notifies the host with CustomerEdit,
            // Canceled sends back, and other results do nothing.
            switch (result)
            {
                case (Result.Ok):

                    Activity.Intent.PutExtra("CustomerName", customerName);
                    Bundle locdata = new Bundle();
                    locdata.PutString("CustomerName", customerName);
                    _dataPass.OnFittingResult(EnumFittingOverviewClick.CustomerEdit, "", null);
                    break;

                case (Result.Canceled):

                    _dataPass.OnBackClick();
                    // In single-pane mode the host receives a second back call.
                    if (_singlePane)
                    {
                        _dataPass.OnBackClick();
                    }
                    break;
            }
        }

        internal Customer GetCustomer()
        {
            return _customer;
        }

        public bool IsSinglePane()
        {
            return _singlePane;
        }

        public void SetButtonSizeForTab(TextView textView)
        {
            ApplicationLayer.Utilities.SetViewStyle setViewStyle = new ApplicationLayer.Utilities.SetViewStyle(Activity);
            setViewStyle.SetButtonWidth(textView);
        }

        public override void OnPause()
        {
            base.OnPause();
            // Keeps the soft keyboard hidden when the screen pauses, and the host must also be a
            // BaseFittingActivity for the next cast.
            Activity.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            ((BaseFittingActivity)Activity).EnableOrDisableRightAction(true);
        }

    }
}
