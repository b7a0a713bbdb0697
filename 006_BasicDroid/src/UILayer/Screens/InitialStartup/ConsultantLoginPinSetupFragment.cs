/*
 * Lets the user choose the employee PIN during initial startup. The fragment is created in the
 * same order as the login screen: layout, single-pane flag, action bar, then services, views,
 * styling and events. The setup button validates in three stages: digits only, then
 * PinSetupPatternCheck, then an exact match with the confirmation field. Each failing stage shows
 * its own error. On success it stores the PIN as an int and advances the setup state. The
 * fromCloudOptIn argument decides whether the next screen is ConsultantLogin or Brand. The button
 * becomes enabled once the confirmation field reaches six characters.
 */
using System;
using System.Text.RegularExpressions;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Utilities;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.PinSetup;

namespace Basic.Droid.UILayer.Screens.InitialStartup
{
    public class ConsultantLoginPinSetupFragment : BaseFragment
    {
        private Button _btnSetup;
        private EditText _enterPin;
        private EditText _confirmPin;
        private TextView _errorTxt;
        private bool _singlePane;
        private IInitialStartupCommunication _dataPass;
        private IConfigurationManager _configurationManager;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ConsultantLoginPinSetupLayout, container, false);
            _singlePane = MFApplication.AppInstance.SinglePane;
            HandleActionBar();
            Initialize(view);
            return view;
        }
        private void Initialize(View view)
        {
            ResolveContainerObjects();
            FindViewByReferences(view);
            StyleViews();
            RegisterEventsToView();
        }
        private void ResolveContainerObjects()
        {
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
            }
        }
        private void FindViewByReferences(View view)
        {
            _btnSetup = view.FindViewById<Button>(Resource.Id.setButton);
            _enterPin = view.FindViewById<EditText>(Resource.Id.enterPinEditText);
            _confirmPin = view.FindViewById<EditText>(Resource.Id.confirmPinEditText);
            _errorTxt = view.FindViewById<TextView>(Resource.Id.errorTextView);
        }
        private void StyleViews()
        {
            if (!_singlePane) //Condition false for Tablets
            {
                UiManipulationForTab();
            }
        }
        private void UiManipulationForTab()
        {
            SetViewStyle setViewStyle = new SetViewStyle(Activity);
            setViewStyle.SetButtonWidth(_btnSetup);
            setViewStyle.SetButtonWidth(_confirmPin);
            setViewStyle.SetButtonWidth(_enterPin);
        }
        private void RegisterEventsToView()
        {
            // Created once and captured by the click handler rather than rebuilt on every tap.
            Regex regex = new Regex("^[0-9]*$");
            _btnSetup.Click += delegate
            {
                if (regex.IsMatch(_enterPin.Text))
                {
                    // The rules for acceptable digit patterns are kept in PinSetupPatternCheck.
                    if (PinSetupPatternCheck.IsValidPinPattern(_enterPin.Text))
                    {
                        // The match is by string, so "012345" and "12345" are treated as different
                        // entries here.
                        if (_enterPin.Text.Equals(_confirmPin.Text))
                        {
                            // Stored as an int, so leading zeros are dropped: "012345" becomes
                            // 12345. The login screen also parses its input with Int32.Parse, so
                            // the numbers still compare equal.
                            _configurationManager.EmployeePin = Int32.Parse(_enterPin.Text);
                            // Throws InvalidCastException if the host activity does not implement
                            // IInitialStartupCommunication.
                            _dataPass = (IInitialStartupCommunication)Activity;
                            // Missing arguments or a missing key both fall to the no-cloud branch.
                            if (Arguments != null && Arguments.GetBoolean("fromCloudOptIn", false))
                            {
                                _configurationManager.SetSetupState(EnumSetup.FinalisedCloud);
                                _dataPass.GoToNextInitialScreen(EnumInitialStartup.ConsultantLogin);
                            }
                            else
                            {
                                // Two setup states are written in sequence before moving on to
                                // brand selection.
                                _configurationManager.SetSetupState(EnumSetup.FinalisedNoCloud);
                                _configurationManager.SetSetupState(EnumSetup.LocaleDone);
                                _dataPass.GoToNextInitialScreen(EnumInitialStartup.Brand);
                            }
                            
                        }
                        else
                        {
                            ShowErrorMessage(Resources.GetString(Resource.String.admin_pin_confirmation_wrong));
                            // Only the confirmation is cleared; the first entry is kept so the
                            // user can retype just the second field.
                            _confirmPin.Text = "";
                        }
                    }
                    else
                    {
                        ShowErrorMessage(Resources.GetString(Resource.String.admin_pin_setup_wrong));
                    }
                }
                else
                {
                    ShowErrorMessage(Resources.GetString(Resource.String.admin_pin_invalid));
                }
            };
            _enterPin.AfterTextChanged += EditTextEnterPinAction;
            _confirmPin.AfterTextChanged += EditTextEnterPinAction;
        }
        private void EditTextEnterPinAction(object sender, AfterTextChangedEventArgs e)
        {
            // One handler serves both fields and tells them apart by view Id.
            if (((EditText)sender).Id == Resource.Id.enterPinEditText)
            {
                // Six characters in the first field only hide the keyboard; the button is driven
                // by the confirmation field.
                if (_enterPin.Text.Length == 6)
                {
                    ApplicationUtils.HideSoftKeyboard(Activity);
                }
            }
            else if (((EditText)sender).Id == Resource.Id.confirmPinEditText)
            {
                if (_confirmPin.Text.Length == 6)
                {
                    ApplicationUtils.HideSoftKeyboard(Activity);
                    _btnSetup.Enabled = true;
                }
            }
        }
        /// <summary>
        /// The title comes from the consultant_login_menu string; the host must be a
        /// BaseFragmentActivity.
        /// </summary>
        public void HandleActionBar()
        {
            BaseFragmentActivity baseFragmentActivity = (BaseFragmentActivity)Activity;
            baseFragmentActivity.ShowActionBar();
            baseFragmentActivity.InitializeActionBar(Resources.GetString(Resource.String.consultant_login_menu), -1, -1, false);
        }
        /// <summary>
        /// Once shown, the error stays visible with the latest message; nothing here hides it.
        /// </summary>
        private void ShowErrorMessage(string error)
        {
            _errorTxt.Visibility = ViewStates.Visible;
            _errorTxt.Text = error;
        }
    }
}
