/*
 * Checks the employee PIN before letting the user into the customer screens. OnCreateView inflates
 * the layout, reads the single-pane flag and sets the action-bar title. Initialize then resolves
 * services, finds views, applies tablet styling and wires events, in that order. Submit is enabled
 * only while the PIN field holds exactly six characters and the privacy box is ticked. A
 * digits-only PIN equal to the stored EmployeePin clears the waiting time, starts
 * BaseCustomerActivity and finishes the host. Any other input shows an error and a lock dialog
 * whose delay comes from a failed-attempt counter and the stored waiting time.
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
using MobileFitting.Droid;

namespace Basic.Droid.UILayer.Screens.InitialStartup
{
    public class ConsultantLoginFragment : BaseFragment
    {
        /// <summary>
        /// When false, StyleViews applies SetViewStyle widths to the PIN field and submit button.
        /// </summary>
        private bool _singlePane;
        private Button _submitButton;
        private EditText _pinEditText;
        private IConfigurationManager _configurationManager;
        private CheckBox _acceptAndContinueCheckBox;
        private TextView _errorTextView;
        private TextView _acceptPrivacyTextView;
        /// <summary>
        /// Starts at zero for each fragment instance and counts failed submits; only the derived
        /// delay is written to configuration.
        /// </summary>
        private int _wrongPasswordCounter;
        private PinSetupErrorDialog _pinSetupErrorDialog;
        private TextView _forgotPinTextView;
        private IInitialStartupCommunication _dataPass;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ConsultantLoginLayout, container, false);
            _singlePane = MFApplication.AppInstance.SinglePane;
            HandleActionBar();
            Initialize(view);
            return view;
        }
        private void HandleActionBar()
        {
            // Throws InvalidCastException if the host activity is not a BaseFragmentActivity.
            BaseFragmentActivity baseFragmentActivity = (BaseFragmentActivity)Activity;
            baseFragmentActivity.ShowActionBar();
            baseFragmentActivity.InitializeActionBar(Resources.GetString(Resource.String.admin), -1, -1, false);
        }
        private void Initialize(View view)
        {
            // Services must be resolved and views found before styling and event wiring touch
            // them.
            ResolveContainerObjects();
            FindViewByReferences(view);
            StyleViews();
            SetValues();
            RegisterEventsToView();
        }
        private void ResolveContainerObjects()
        {
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _pinSetupErrorDialog = scope.Resolve<PinSetupErrorDialog>();
            }
        }
        private void SetValues()
        {
        }
        private void FindViewByReferences(View view)
        {
            _submitButton = view.FindViewById<Button>(Resource.Id.submitButton);
            _pinEditText = view.FindViewById<EditText>(Resource.Id.enterPinEditText);
            _acceptAndContinueCheckBox = view.FindViewById<CheckBox>(Resource.Id.acceptPrivacyCheckbox);
            _errorTextView = view.FindViewById<TextView>(Resource.Id.errorTextView);
            _acceptPrivacyTextView = view.FindViewById<TextView>(Resource.Id.acceptTextView);
            _forgotPinTextView = view.FindViewById<TextView>(Resource.Id.forgotPinTextView);
        }
        private void RegisterEventsToView()
        {
            _submitButton.Click += delegate
            {
                // Accepts only ASCII digits. Because submit is enabled only at length six,
                // Int32.Parse sees at most "999999", which fits an int.
                Regex regex = new Regex("^[0-9]*$");
                if (regex.IsMatch(_pinEditText.Text))
                {
                    // The comparison is numeric, so "012345" parses to 12345 and matches a stored
                    // PIN of 12345.
                    if (Int32.Parse(_pinEditText.Text) == _configurationManager.EmployeePin)
                    {
                        // A correct PIN resets the stored waiting time to zero.
                        _configurationManager.SetWaitingTime(0);
                        Activity.StartActivity(typeof(BaseCustomerActivity));
                        // Finishing the host means Back from the customer screen does not return
                        // to this login.
                        Activity.Finish();
                    }
                    else
                    {
                        ShowError(Resources.GetString(Resource.String.incorrect_password));
                        // A wrong PIN and a non-digit entry (below) both count toward the lock
                        // delay.
                        WrongPasswordDelayPopup();
                    }
                }
                else
                {
                    ShowError(Resources.GetString(Resource.String.admin_pin_invalid));
                    WrongPasswordDelayPopup();
                }
            };
            // Ticking or unticking the box re-evaluates the submit button, just as text changes
            // do.
            _acceptAndContinueCheckBox.CheckedChange += delegate (object sender, CompoundButton.CheckedChangeEventArgs e)
            {
                EnableDisableSubmitButton();
            };
            _pinEditText.AfterTextChanged += EditTextEnterPinAction;
            // The forgot-PIN link is hidden, though it still takes up layout space.
            _forgotPinTextView.Visibility = ViewStates.Invisible;
            _forgotPinTextView.Click += delegate
            {
            };
        }
        private void ShowError(string error)
        {
            _errorTextView.Visibility = ViewStates.Visible;
            _errorTextView.Text = error;
        }
        private void EditTextEnterPinAction(object sender, global::Android.Text.AfterTextChangedEventArgs e)
        {
            EnableDisableSubmitButton();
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
            setViewStyle.SetButtonWidth(_pinEditText);
            setViewStyle.SetButtonWidth(_submitButton);
        }
        private void EnableDisableSubmitButton()
        {
            // Length counts characters: "12345" with the box ticked stays disabled, while "123456"
            // with the box ticked enables submit and hides the keyboard.
            if (_pinEditText.Text.Length == 6 && _acceptAndContinueCheckBox.Checked)
            {
                ApplicationUtils.HideSoftKeyboard(Activity);
                _submitButton.Enabled = true;
            }
            else
            {
                _submitButton.Enabled = false;
            }
        }
        private void WrongPasswordDelayPopup()
        {
            // Incremented first, so the first failure passes 1 to GetDelay.
            _wrongPasswordCounter++;
            // The stored waiting time is cast to int before it is combined with the attempt count.
            int delay = PinSetupErrorTimer.GetDelay(_wrongPasswordCounter, (int)_configurationManager.GetWaitingTime());
            // The new delay is persisted; only a correct PIN resets it to zero.
            _configurationManager.SetWaitingTime(delay);
            _pinSetupErrorDialog.ShowDelayTimer(Activity, Resources.GetString(Resource.String.incorrect_pin), Resources.GetString(Resource.String.pin_locked_temporarily), delay);
        }
    }
}
