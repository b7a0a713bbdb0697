/*
 * Shows the standalone fitting screen, choosing an illustration from which ears the customer has
 * audiograms for. OnAttach captures the host activity as IFittingCommunication; OnCreateView
 * inflates the layout, resolves ICustomerDataManager from the Autofac container, then runs
 * Initialize, which finds and styles the views before loading the audiograms. The customer comes
 * from the activity intent's "CustomerId" extra.
 */
using Android.Views;
using Android.Widget;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid;
using Basic.Droid.ApplicationLayer.Managers;
using MobileFitting.Core.BusinessLayer.Configuration;
using System;
using Autofac;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer.Screens.Fitting
{
    public class StandaloneInitialFragment : BaseFragment
    {
        private ICustomerDataManager _customerDataManager;
        private string _customerId;
        private IFittingCommunication _dataPass;
        /// <summary>
        /// Index 0 holds the left ear, index 1 the right ear.
        /// </summary>
        private Audiogram[] _audiogram = new Audiogram[2];
        private ImageView _imgStandalone;
        private TextView _txtStandaloneMsg;

        /// <summary>
        /// Resolves the data manager inside a lifetime scope that is disposed immediately after, so
        /// only the resolved instance is kept.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var _graphScope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = _graphScope.Resolve<ICustomerDataManager>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.initial_standalone, container, false);
            // Must run before Initialize, which uses _customerDataManager to load the audiograms.
            ResolveContainerObjects();
            Initialize(view);
            HandleActionBar();
            return view;
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            // Throws InvalidCastException if the host activity does not implement
            // IFittingCommunication.
            _dataPass = (IFittingCommunication)Activity;
        }

        public void HandleActionBar()
        {
            ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.Nav_Connect_one), true, false);
        }

        /// <summary>
        /// Views are found and styled before the audiograms are loaded because the image choice
        /// writes to _imgStandalone. A missing extra becomes an empty customer id.
        /// </summary>
        private void Initialize(View view)
        {
            FindViewReferences(view);
            StyleViews();
            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            try
            {
                _audiogram[0] = _customerDataManager.GetAudiogram(_customerId, EnumEarSide.Left);
                _audiogram[1] = _customerDataManager.GetAudiogram(_customerId, EnumEarSide.Right);
                // Both ears shows the both-ears image, only right shows the right-ear image, and
                // anything else, including no audiogram at all, shows the left-ear image.
                if (_audiogram[0] != null && _audiogram[1] != null) _imgStandalone.SetImageResource(Resource.Drawable.standalone_bothears_sep);
                else if (_audiogram[1] != null) _imgStandalone.SetImageResource(Resource.Drawable.standalone_rightear_sep);
                else _imgStandalone.SetImageResource(Resource.Drawable.standalone_leftear_sep);

            }
            catch (Exception)
            {
            }
        }

        void FindViewReferences(View view)
        {
            _imgStandalone = view.FindViewById<ImageView>(Resource.Id.img_standalone);
            _txtStandaloneMsg = view.FindViewById<TextView>(Resource.Id.txt_standaloneMsg);
        }

        void StyleViews()
        {
            // Needs FindViewReferences to have run first, otherwise _txtStandaloneMsg is still
            // null.
            _txtStandaloneMsg.Typeface = FontManager.Instance.Body;
        }
    }
}
