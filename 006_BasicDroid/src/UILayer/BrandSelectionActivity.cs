/*
 * Lets the user pick a brand from a list, either during first-run setup or from the customer
 * settings, and applies each pick at once to the stored configuration and the application-wide
 * brand. OnAttach records which host the fragment sits in, and that host decides the action bar
 * buttons, the header background and what Back and Next do. The brand in force when the view is
 * created is kept so that Back in settings can undo any picks; Next during setup advances to the
 * custom molds screen. The list shown is the data manager's brands minus those the configured
 * country does not support.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using MobileFitting.Core.BusinessLayer.Utilities;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Basic.Droid.UILayer
{
    [Activity(Label = "BrandSelectionActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@android:style/Theme.Holo.Light")]
    public class BrandSelectionActivity : BaseFragment
    {
        #region Variable declarations

        /// <summary>
        /// This is the same list instance handed to the adapter, so a click position indexes the
        /// row that was shown.
        /// </summary>
        List<string> brands;
        ListView listBrands;
        TextView _txtHeadLine;

        /// <summary>
        /// OnAttach sets only the field for the current host type; the other stays null.
        /// </summary>
        IInitialStartupCommunication _dataPassInitialStartup;
        ISettingsFragmentCommunication _dataPassSettings;
        LinearLayout _listLayout;
        bool _singlePane;
        LinearLayout _layoutLanguage;
        Activity _context;

        IHiDataManager _hiDataManager;

        IConfigurationManager _configurationManager;

        IHiBrandNameConverter _hiBrandNameConverter;

        IFoundationConfigurationManager _foundationConfigurationManager;

        /// <summary>
        /// Holds the brand stored when the view was created, which is restored when Back is pressed
        /// from settings.
        /// </summary>
        EnumHiBrand _previousBrand;

        SupportedCountries _supportedCountires;
        #endregion

        #region Helper methods

        void ResolveContainerObjects()
        {
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _hiDataManager = scope.Resolve<IHiDataManager>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
                _foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager>();
                _supportedCountires = scope.Resolve<SupportedCountries>();
            }
        }

        #endregion

        #region Fragment life cycle methods

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.activity_brandselection, container, false);
            // Services are resolved before Initialize because PopulateBrands reads the
            // configuration. HandleActionBar runs after Initialize because it reads the
            // _singlePane value set there.
            ResolveContainerObjects();
            Initialize(view);
            HandleActionBar();
            _previousBrand = _configurationManager.GetHiBrand();
            return view;
        }
        
        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            _context = activity;
            // The host type picks which communication interface the activity is cast to; a host of
            // neither type leaves both fields unset.
            if (Activity is BaseInitialStartupActivity)
            {
                _dataPassInitialStartup = (IInitialStartupCommunication)activity;
            }
            else if (Activity is BaseCustomerActivity)
            {
                _dataPassSettings = (ISettingsFragmentCommunication)activity;
            }
        }

        void Initialize(View view)
        {
            FindViewReferences(view);

            StyleViews();

            RegisterEventsToView();

            PopulateBrands();

            _singlePane = MFApplication.AppInstance.SinglePane;

            if (!_singlePane)
            {
                UiManipulationsForTab();
            }

            if (Activity is BaseInitialStartupActivity)
            {
                _layoutLanguage.SetBackgroundResource(Resource.Drawable.initialstartup_top_part_tab_phone);
            }
            else if (Activity is BaseCustomerActivity)
            {
                _layoutLanguage.SetBackgroundResource(Resource.Drawable.settings_top_part_tab_phone);
            }
        }
        
        public void HandleActionBar()
        {
            ((BaseFragmentActivity)Activity).ShowActionBar();
            
            if (Activity is BaseInitialStartupActivity)
            {
                // At the ImportantInformation setup state the left label is null, so no Previous
                // button appears; every other setup state gets both Previous and Next.
                if (_configurationManager.GetSetupState() == EnumSetup.ImportantInformation)
                {
                    ((BaseFragmentActivity)Activity).InitializeActionBar(Resources.GetString(Resource.String.global_statemachine_brivivia_branding), -1, -1, null, GetString(Resource.String.global_actionbar_next_button), null, false);
                }
                else
                {
                    ((BaseFragmentActivity)Activity).InitializeActionBar(Resources.GetString(Resource.String.global_statemachine_brivivia_branding), -1, -1, GetString(Resource.String.global_actionbar_previous_button), GetString(Resource.String.global_actionbar_next_button), null, false);
                }
            }
            else if (Activity is BaseCustomerActivity)
            {
                // On tablets the settings variant uses the short InitializeActionBar overload; on
                // phones it shows Previous and Next as the setup flow does.
                if (!_singlePane)
                {
                    ((BaseFragmentActivity)Activity).InitializeActionBar(Resources.GetString(Resource.String.global_statemachine_brivivia_branding), true, false);
                }
                else
                {
                    ((BaseFragmentActivity)Activity).InitializeActionBar(Resources.GetString(Resource.String.global_statemachine_brivivia_branding), -1, -1, GetString(Resource.String.global_actionbar_previous_button), GetString(Resource.String.global_actionbar_next_button), null, false);

                }
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:

                    if (Activity is BaseInitialStartupActivity)
                    {
                        _dataPassInitialStartup.OnBackClick();
                    }
                    else if (Activity is BaseCustomerActivity)
                    {
                        // Back from settings undoes any picks made on this screen by restoring
                        // both the stored brand and the application brand before leaving.
                        _configurationManager.SetHiBrand(_previousBrand);
                        SetApplicationbrand(_previousBrand);
                        _dataPassSettings.OnBackClick();
                    }
                    break;
                case BaseFragmentActivity.ActionBarButtonClicks.Right:
                    EnumSetup setupState = _configurationManager.GetSetupState();
                    if (Activity is BaseCustomerActivity)
                    {
                        // In settings, Next just closes the screen, since each pick was already
                        // saved when it was clicked.
                        _dataPassSettings.OnBackClick();
                    }

                    // Relies on EnumSetup's declaration order. Only a setup state declared before
                    // CustomMolds is advanced, so revisiting this screen later does not move the
                    // stored state backwards.
                    if ((int)setupState < (int)EnumSetup.CustomMolds)
                    {
                        _configurationManager.SetSetupState(EnumSetup.CustomMolds);
                        _dataPassInitialStartup.GoToNextInitialScreen(EnumInitialStartup.CustomMolds);
                    }

                    break;
            }
        }

        #endregion

        #region UI manipulation

        void PopulateBrands()
        {
            IList<string> hiBrands = _hiDataManager.GetHiBrands();
            // With a null or empty result no adapter is set and brands stays null.
            if (hiBrands != null && hiBrands.Count > 0)
            {
                brands = hiBrands.ToList<string>();

                // Removes a country-restricted brand entry unless the configured country equals
                // this literal; List.Remove does nothing when the name is absent.
                if (!_configurationManager.GetCountry().Equals("Taiwan"))
                    brands.Remove("Zalvovio");

                // A second entry is kept only when the configured country is in the
                // supported-country list for it.
                if (!_supportedCountires.GetVibeSupportedContries().Contains(_configurationManager.GetCountry()))
                    brands.Remove("Vibe");

                listBrands.Adapter = new BrandSelectionListAdapter(Activity, brands);
            }
        }

        void FindViewReferences(View view)
        {
            _listLayout = view.FindViewById<LinearLayout>(Resource.Id.customer_brandselection_listlayout);
            listBrands = view.FindViewById<ListView>(Resource.Id.customer_brandselection_brandlist_listview);
            _txtHeadLine = view.FindViewById<TextView>(Resource.Id.customer_brandselection_headline_textview);
            _layoutLanguage = view.FindViewById<LinearLayout>(Resource.Id.customer_brandselection_languagelayout);
        }

        void StyleViews()
        {
            _txtHeadLine.Visibility = ViewStates.Gone;
        }

        void UiManipulationsForTab()
        {
            // On tablets, horizontal margins from the shared margin dimension are added around the
            // list container.
            LinearLayout.LayoutParams listLayoutParams = (LinearLayout.LayoutParams)_listLayout.LayoutParameters;
            int margin = (int)Resources.GetDimension(Resource.Dimension.margin);
            listLayoutParams.SetMargins(margin, 0, margin, 0);
            _listLayout.LayoutParameters = listLayoutParams;

            // _context was set in OnAttach, which runs before OnCreateView, so it is available
            // here.
            if (_context is BaseInitialStartupActivity)
            {
                listBrands.SetBackgroundResource(Resource.Drawable.initialstartup_country_listview_tab);
            }
            else
            {
                listBrands.SetBackgroundResource(Resource.Drawable.initialstartup_country_listview_tab_blue);
            }
        }

        void RegisterEventsToView()
        {
            listBrands.ItemClick += (sender, e) =>
            {
                string clickedBrand = brands[e.Position];
                // Each click saves the brand in the configuration and switches the application
                // brand at once, without waiting for Next.
                _configurationManager.SetHiBrand(_hiBrandNameConverter.ConvertStringToEnum(clickedBrand));
                SetApplicationbrand(_hiBrandNameConverter.ConvertStringToEnum(clickedBrand));
                // The adapter reads the selected brand only in its constructor, so a new adapter
                // is needed to move the selection mark to the clicked row.
                listBrands.Adapter = new BrandSelectionListAdapter(Activity, brands);
            };
        }

        #endregion

        /// <summary>
        /// One specific Hi brand maps to its own application brand, and every other value maps to
        /// the default application brand. Both the static AppData value and the foundation
        /// configuration are set, so the two stay in step.
        /// </summary>
        void SetApplicationbrand(EnumHiBrand brand)
        {
            if (brand == EnumHiBrand.Zalvovio)
            {
                AppData.ApplicationBrand = EnumBrand.ValsavanByTordelix;
                _foundationConfigurationManager.AppBrand = EnumBrand.ValsavanByTordelix;
            }
            else
            {
                AppData.ApplicationBrand = EnumBrand.Brivivia;
                _foundationConfigurationManager.AppBrand = EnumBrand.Brivivia;
            }
        }
    }
}
