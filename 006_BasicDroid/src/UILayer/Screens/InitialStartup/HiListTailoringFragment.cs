/*
 * Shows the tailored Hi names for the configured brand, each with an enabled flag, and lets the
 * user switch them on or off. The same fragment serves two hosts. It is used in the
 * initial-startup flow when the FromInitial argument is true, and in the customer or settings flow
 * otherwise. OnAttach reads that argument and casts the activity to the matching communication
 * interface, so the action bar, styling and navigation can branch on _fromInitial. The adapter
 * receives the flag dictionary and this fragment. The public callbacks update that dictionary and
 * the Continue or Save state. When changes are persisted depends on the host: Continue in startup,
 * the right action-bar button on single pane, and every switch change on a non-single-pane
 * customer screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views.InitialStartup;
using Foundation.Core.BusinessLayer.Configuration;
using static Android.Support.V4.Content.ContextCompat;

namespace Basic.Droid.UILayer.Screens.InitialStartup
{
    public class HiListTailoringFragment : BaseFragment
    {
        private TextView _textView;
        private ListView _listView;
        private Button _btnContinue;

        /// <summary>
        /// Stays false when there are no arguments, which selects the settings path.
        /// </summary>
        private bool _fromInitial;

        private IInitialStartupCommunication _initialDataPass;
        private ISettingsFragmentCommunication _settingsDataPass;
        /// <summary>
        /// Set from the application in OnCreateView, before HandleActionBar and Initialize read it.
        /// </summary>
        public bool SinglePane { get; set; }

        View _layoutLeft;
        View _layoutRight;
        LinearLayout _hiTailoringLayout;
        LinearLayout _txtLayout;
        LinearLayout _hiListAndTextLayout;
        LinearLayout _continueButtonLayout;

        private HiListTailoringAdapter _hiListTailoringAdapter;
        /// <summary>
        /// Maps each Hi name to its enabled flag; SaveHiTailoringData persists this dictionary's
        /// current contents.
        /// </summary>
        private Dictionary<string, bool> _hiIListEnabledState;
        private IConfigurationManager _configurationManager;
        private IHiDataManager _hiDataManager;
        private IHiBrandNameConverter _hiBrandNameConverter;
        private ApplicationUtils _applicationUtils;
        private void ResolveContainerObjects()
        {
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _hiDataManager = scope.Resolve<IHiDataManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
            }
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.HiListTailoringLayout, container, false);

            SinglePane = MFApplication.AppInstance.SinglePane;

            // Services are resolved before Initialize, because PopulateHiList and the click
            // handler use them.
            ResolveContainerObjects();
            HandleActionBar();
            Initialize(view);
            return view;
        }
        /// <summary>
        /// OnAttach runs before OnCreateView, so _fromInitial and the communication target are set
        /// before any view code reads them.
        /// </summary>
        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);

            if (Arguments != null)
            {
                _fromInitial = Arguments.GetBoolean("FromInitial", false);
            }

            // Only one of the two communication fields is assigned; the other stays null. Either
            // cast throws if the host does not implement the interface.
            if (_fromInitial)
            {
                _initialDataPass = (IInitialStartupCommunication)Activity;
            }
            else
            {
                _settingsDataPass = (ISettingsFragmentCommunication)Activity;
            }
        }
        public void HandleActionBar()
        {
            BaseFragmentActivity baseFragmentActivity = (BaseFragmentActivity)Activity;
            baseFragmentActivity.ShowActionBar();

            // Three variants: the startup flow gets a plain title, single-pane settings gets Back
            // and Save labels, and any other host gets the last flag set to true.
            if (_fromInitial)
            {
                baseFragmentActivity.InitializeActionBar(GetString(Resource.String.choose_hi), -1, -1, false);
            }
            else if (SinglePane)
            {
                baseFragmentActivity.InitializeActionBar(GetString(Resource.String.choose_hi), GetString(Resource.String.generalBack), GetString(Resource.String.generalSave), false, false);
            }
            else
            {
                baseFragmentActivity.InitializeActionBar(GetString(Resource.String.choose_hi), -1, -1, true);
            }
        }
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                    // Back is routed to whichever communication interface OnAttach assigned.
                    if (!_fromInitial)
                    {
                        _settingsDataPass.OnBackClick();
                    }
                    else
                    {
                        _initialDataPass.OnBackClick();
                    }
                    break;
                case BaseFragmentActivity.ActionBarButtonClicks.Right:
                    // The flags are saved before navigating back, so the choices persist when the
                    // screen closes.
                    SaveHiTailoringData();
                    _settingsDataPass.OnBackClick();
                    break;
            }
        }
        private void Initialize(View view)
        {
            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();
            PopulateHiList();

            // The background depends on the host type. A non-single-pane customer host also hides
            // the side panels and stretches the list area to fill the screen.
            if (Activity is BaseInitialStartupActivity)
            {
                _hiTailoringLayout.SetBackgroundResource(Resource.Color.white);
            }
            else if (Activity is BaseCustomerActivity)
            {
                _hiTailoringLayout.SetBackgroundResource(Resource.Color.mf_app_background);
                if (!SinglePane)
                {
                    _layoutLeft.Visibility = ViewStates.Gone;
                    _layoutRight.Visibility = ViewStates.Gone;

                    LinearLayout.LayoutParams _txtLayoutParams = (LinearLayout.LayoutParams)_hiListAndTextLayout.LayoutParameters;
                    _txtLayoutParams.Height = ViewGroup.LayoutParams.MatchParent;
                    _txtLayoutParams.Width = ViewGroup.LayoutParams.MatchParent;
                    _hiListAndTextLayout.LayoutParameters = _txtLayoutParams;

                    RelativeLayout.LayoutParams _layoutParams = (RelativeLayout.LayoutParams)_listView.LayoutParameters;
                    // GetDimension returns pixels as a float; the cast truncates it before it is
                    // used as the left and right list margins.
                    int marginRight = (int)Resources.GetDimension(Resource.Dimension.ViewTabPadding);
                    _layoutParams.SetMargins(marginRight, 0, marginRight, 0);
                    _listView.LayoutParameters = _layoutParams;
                }
            }
        }
        private void FindViewReferences(View view)
        {
            _textView = view.FindViewById<TextView>(Resource.Id.hiListIntroduction);
            _listView = view.FindViewById<ListView>(Resource.Id.hiListTailoringListView);
            _btnContinue = view.FindViewById<Button>(Resource.Id.btnContinueHiList);
            _hiTailoringLayout = view.FindViewById<LinearLayout>(Resource.Id.hiTailoringLayout);
            _hiListAndTextLayout = view.FindViewById<LinearLayout>(Resource.Id.hiListAndTextLayout);

            _txtLayout = view.FindViewById<LinearLayout>(Resource.Id.txtLayout);
            _layoutLeft = view.FindViewById<View>(Resource.Id.layoutLeft);
            _layoutRight = view.FindViewById<View>(Resource.Id.layoutRight);

            _continueButtonLayout = view.FindViewById<LinearLayout>(Resource.Id.btnContinueHiListLayout);
        }
        private void StyleViews()
        {
            _btnContinue.Typeface = FontManager.Instance.Body;
            _textView.Typeface = FontManager.Instance.Body;

            if (!SinglePane) //Condition false for Tablets
            {
                UiManipulationForTab();
            }

            // Continue is shown only in the startup flow; the settings flow saves through the
            // action bar or on each switch change.
            if (!_fromInitial)
            {
                _continueButtonLayout.Visibility = ViewStates.Gone;
            }
        }
        private void RegisterEventsToView()
        {
            _btnContinue.Click += delegate
            {
                // The setup state is marked on every tap; saving and moving to the Customer screen
                // happen only in the startup flow.
                _configurationManager.SetSetupState(EnumSetup.SelectHIDone);
                if (_fromInitial)
                {
                    SaveHiTailoringData();
                    _initialDataPass.GoToNextInitialScreen(EnumInitialStartup.Customer);
                }
            };
        }
        private void PopulateHiList()
        {
            // The configured brand enum is converted to its string name, which selects the
            // tailored name list.
            _hiIListEnabledState = _hiDataManager.GetTailoredHiNames(_hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand()));
            _hiListTailoringAdapter = new HiListTailoringAdapter(Activity, _hiIListEnabledState, this);
            _listView.Adapter = _hiListTailoringAdapter;
        }
        public void SaveHiTailoringData()
        {
            _hiDataManager.SaveHiData(_hiIListEnabledState);
        }
        public void CheckAllHiDisabledState(Android.Widget.Switch lastSwitch)
        {
            int itemCount = 0;

            // Counts the entries switched off. For example, with four rows all off, 4 equals
            // _listView.Count and the all-disabled branch runs.
            itemCount = _hiIListEnabledState.Where(x => x.Value == false).Count();

            // When every entry is off, moving on is blocked: Continue is disabled, or the
            // customer's right action is disabled. On a non-single-pane customer host, a dialog is
            // shown for the switch just changed instead.
            if (itemCount == _listView.Count)
            {
                if (Activity is BaseInitialStartupActivity && SinglePane)
                {
                    _btnContinue.Enabled = false;
                }
                else if (Activity is BaseCustomerActivity && SinglePane)
                {
                    (Activity as BaseCustomerActivity).EnableOrDisableRightAction(false);
                }
                else if (Activity is BaseInitialStartupActivity && !SinglePane)
                {
                    _btnContinue.Enabled = false;
                }
                else if (Activity is BaseCustomerActivity && !SinglePane)
                {
                    _applicationUtils.HiTailoringDialog(Activity, lastSwitch);
                }
            }
            else
            {
                // Once at least one entry is on again, Continue or the right action is re-enabled.
                // The non-single-pane customer case has no button to restore.
                if (Activity is BaseInitialStartupActivity && SinglePane)
                {
                    _btnContinue.Enabled = true;
                }
                else if (Activity is BaseCustomerActivity && SinglePane)
                {
                    (Activity as BaseCustomerActivity).EnableOrDisableRightAction(true);
                }
                else if (Activity is BaseInitialStartupActivity && !SinglePane)
                {
                    _btnContinue.Enabled = true;
                }
            }
        }
        public void SaveHiTailoringDataOnSwitchChange(string hiName, bool value)
        {
            // The indexer overwrites an existing name and adds any name not yet present.
            _hiIListEnabledState[hiName] = value;

            // Only this host combination persists immediately; the others persist through Continue
            // or the right action-bar button.
            if (!SinglePane && Activity is BaseCustomerActivity)
            {
                _hiDataManager.SaveHiData(_hiIListEnabledState);
            }
        }
        private void UiManipulationForTab()
        {
            SetViewStyle setViewStyle = new SetViewStyle(Activity);
            setViewStyle.SetButtonWidth(_btnContinue);

            // GetDrawable is ContextCompat's, brought in by the static using.
            _listView.Divider = GetDrawable(Context, Resource.Drawable.border_line);
            _listView.DividerHeight = (int)Resources.GetDimension(Resource.Dimension.DividerHeight);
        }

    }
}
