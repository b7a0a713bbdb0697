/*
 * Shows a prefilled access-code request email (recipient, subject and body) that the user can edit
 * and then hand to an installed mail app. Initialize builds the body from string resources plus
 * the configured country, and picks the recipient from a string resource named after that country.
 * The Send button runs SendEmail, which needs at least one device account and then launches a send
 * intent. A missing account or a missing mail app each shows an alert instead.
 */
using System;
using System.Text.RegularExpressions;
using Android.Accounts;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.UILayer.Views;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Utilities;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Expects a host that is a BaseFragmentActivity and implements IInitialStartupCommunication.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@android:style/Theme.Holo.Light")]
    public class LegitimationMailClientActivity : BaseFragment

    {
        private EditText _edTxtTo;
        private EditText _edTxtSubject;
        private EditText _edTxtMailContent;
        /// <summary>
        /// Set to true only after StartActivity returned without throwing.
        /// </summary>
        private bool _isEmailSent;
        private TextView _txtTo;
        private TextView _txtSubject;
        private IInitialStartupCommunication _dataPass;
        private SupportedCountries _supportedCountires;
        private IConfigurationManager _configurationManager;
        private const string LogTag = "LegitimationMailClientActivity";
        private ILogger _logger;

       
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _supportedCountires = scope.Resolve<SupportedCountries>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _logger = scope.Resolve<ILogger>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Must come first, because _logger is used on the next line.
            ResolveContainerObjects();
            _logger.Log(LogTag, "Access code requested through mail client");

            var view = inflater.Inflate(Resource.Layout.activity_legitimation_mail, container, false);

            HandleActionBar();

            Initialize(view);

            return view;
        }

        /// <summary>
        /// The cast throws InvalidCastException if the host does not implement
        /// IInitialStartupCommunication.
        /// </summary>
        public override void OnAttach(Android.App.Activity activity)
        {
            base.OnAttach(activity);
            _dataPass = (IInitialStartupCommunication)activity;
        }

        private void Initialize(View view)
        {
            FindViewReferences(view);

            StyleViews();

            RegisterEventsToView();

            string country = _configurationManager.GetCountry();

            var countryName = !string.IsNullOrEmpty(country) ? country : string.Empty;

            // The default country, matched without regard to case, is shown as the mainland text
            // in the body.
            if (countryName.Equals(_supportedCountires.DefaultCountry(EnumApplication.Mfef), StringComparison.CurrentCultureIgnoreCase))
            {
                countryName = Resources.GetString(Resource.String.Country_MainLand);
            }
            // Five paragraphs separated by blank lines; the last is followed by a space and the
            // country name.
            _edTxtMailContent.Text = Resources.GetString(Resource.String.Legitimation_Mail_Content_1) + "\n\n" + Resources.GetString(Resource.String.Legitimation_Mail_Content_2) + "\n\n" + Resources.GetString(Resource.String.Legitimation_Mail_Content_3) + "\n\n" + Resources.GetString(Resource.String.Legitimation_Mail_Content_4) + "\n\n" + Resources.GetString(Resource.String.Legitimation_Mail_Content_5) + " " + countryName;

            // Builds the recipient key from the raw configured country, not the mainland text. For
            // example, "New Land" loses its space and becomes "NewLand", giving "Email_NewLand".
            Regex rx = new Regex("[ &/.,]");
            country = rx.Replace(country ?? string.Empty, "");

            // A missing or empty country falls back to the "Email_Zzzzz" resource.
            string resourceKey = string.IsNullOrEmpty(country) ? "Email_Zzzzz" : "Email_" + country;

            int emailResourceId = Resources.GetIdentifier(resourceKey, "string", Activity.PackageName);

            // GetIdentifier returns 0 when no such string exists, and the To field then keeps
            // whatever the layout gave it.
            if (emailResourceId != 0)
            {
                _edTxtTo.Text = Resources.GetString(emailResourceId);
            }
        }

        public void HandleActionBar()
        {
            ((BaseFragmentActivity)Activity).ShowActionBar();
            ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.Legitimation_Preview), -1, -1, Resources.GetString(Resource.String.Global_Back), Resources.GetString(Resource.String.Send), null, false);
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Left)
            {
                _dataPass.OnBackClick();
            }
            else if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Right)
            {
                SendEmail();
            }
        }

        private void FindViewReferences(View view)
        {
            _txtTo = view.FindViewById<TextView>(Resource.Id.text_to);
            _txtSubject = view.FindViewById<TextView>(Resource.Id.text_subject);
            _edTxtTo = view.FindViewById<EditText>(Resource.Id.editText_to);
            _edTxtSubject = view.FindViewById<EditText>(Resource.Id.editText_subject);
            _edTxtMailContent = view.FindViewById<EditText>(Resource.Id.editText_mail_content);
        }

        private void StyleViews()
        {
            _txtTo.Typeface = FontManager.Instance.Body;
            _txtSubject.Typeface = FontManager.Instance.Body;
            _edTxtTo.Typeface = FontManager.Instance.Body;
            _edTxtSubject.Typeface = FontManager.Instance.Body;
            _edTxtMailContent.Typeface = FontManager.Instance.Body;
        }

        private void RegisterEventsToView()
        {
        }

        private string[] GetEmailAddresses()
        {
            char[] delimiterChars = { ' ', ',', ':', ';' };
            var toEmail = _edTxtTo.Text.ToString();

            return toEmail.Split(delimiterChars);
        }

        private void SendEmail()
        {
            // An account of any type counts; with none, the user is sent towards settings instead.
            Account[] emailAccounts = AccountManager.Get(Activity).GetAccounts();

            if (emailAccounts.Length == 0)
            {
                ShowNoAccountsConfiguredAlert();
                return;
            }

            // Intent is filtered by MIME type
            Intent sendIntent = new Intent(Intent.ActionSend);
            // This MIME type narrows the chooser to email apps.
            sendIntent.SetType("message/rfc822");

            sendIntent.PutExtra(Intent.ExtraEmail, GetEmailAddresses());
            sendIntent.PutExtra(Intent.ExtraSubject, _edTxtSubject.Text.ToString());
            sendIntent.PutExtra(Intent.ExtraText, _edTxtMailContent.Text.ToString());
            sendIntent.AddFlags(ActivityFlags.NoHistory | ActivityFlags.MultipleTask | ActivityFlags.NewDocument);

            try
            {
                // Throws ActivityNotFoundException when no installed app handles the intent, which
                // leads to the alert below.
                StartActivity(sendIntent);
                _isEmailSent = true;
            }
            catch (ActivityNotFoundException)
            {
                ShowNoEmailClientInstalledAlert();
            }
        }

        /// <summary>
        /// Its single button closes the alert and opens the system page for adding an account.
        /// </summary>
        private void ShowNoAccountsConfiguredAlert()
        {
            Button[] okBtn = new Button[1];

            var dialog = CommonAlertDialog.ShowAlert(Activity, Resources.GetString(Resource.String.Global_Settings), Resources.GetString(Resource.String.Global_No_Email_Account_Configuration), new string[] {Resources.GetString(Resource.String.Global_OpenSettings) }, okBtn);

            if (okBtn != null && okBtn[0] != null)
            {
                okBtn[0].Click += (object sender, EventArgs args) =>
                {
                    dialog.Dismiss();
                    StartActivity(new Intent(Android.Provider.Settings.ActionAddAccountSettings));
                };
            }
        }

        /// <summary>
        /// Its single button only closes the alert.
        /// </summary>
        private void ShowNoEmailClientInstalledAlert()
        {
            Button[] okBtn = new Button[1];

            var dialog = CommonAlertDialog.ShowAlert(Activity, Resources.GetString(Resource.String.Global_Error), Resources.GetString(Resource.String.Global_NoMailAppInstalled), new string[] { Resources.GetString(Resource.String.Global_OpenSettings) }, okBtn);

            if (okBtn != null)
            {
                if (okBtn[0] != null)
                {
                    okBtn[0].Click += (object sender, EventArgs args) =>
                    {
                        dialog.Dismiss();
                    };
                }
            }

        }
    }
}
