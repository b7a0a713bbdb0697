/*
 * Shows either a bundled PDF data sheet for an HI name or an online user guide in a WebView,
 * chosen by the integer TYPE argument. OnCreateView resolves services, applies the configured
 * language, sets the action bar from the TITLE argument, configures the WebView and calls
 * ShowPage. ShowPage builds the URL, opens a spinner dialog and starts the load. The nested
 * MyWebViewClient has no reference to the fragment, so it uses the static _ctx and _webViewType
 * fields and asks FragmentTransactionManager for the current fragment under UserGuide to close the
 * spinner when a page finishes or fails.
 */
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.App;
using Android.Support.V4.App;
using Android.Widget;
using Autofac;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Manager;

namespace Basic.Droid.UILayer
{

    public class WebViewActivity : BaseFragment, IDialogInterfaceOnCancelListener
    {
        /// <summary>
        /// Base user-guide address; ShowPage appends version, brand, language and device-type query
        /// parameters to it.
        /// </summary>
        private const string AzureUrl= "https://apps-userguide.example/userguideentry.aspx?os=android";
        #region Private Data Member

        private WebView _webView;
        private Dialog _spinerDialog;
        /// <summary>
        /// Static so MyWebViewClient can reach a context; reset on each OnCreateView, so it holds
        /// the latest fragment's activity.
        /// </summary>
        private static Context _ctx;
        private bool _singlePane;
        private ILocalizationManager _localizationManager;
        private ApplicationUtils _applicationUtils;
        private IFoundationConfigurationManager _foundationConfigurationManager;
        #endregion Private Data Members

        /// <summary>
        /// Read from the TYPE argument as an int: None is 0, DataSheet 1, UserGuide 2.
        /// </summary>
        public enum WebContentType
        {
            None,
            DataSheet,
            UserGuide
        }


        /// <summary>
        /// Static so MyWebViewClient can choose the error message for the last content type
        /// requested.
        /// </summary>
        private static WebContentType _webViewType = WebContentType.None;
        
        /// <summary>
        /// Must be set before OnCreateView when TYPE is DataSheet, since ShowPage builds the asset
        /// file name from it.
        /// </summary>
        public string HiName { get; set; }

        private void ResolveContainerObjects()
        {
            using var scope = AutofacContainer.IoCContainer.BeginLifetimeScope();
            _localizationManager = scope.Resolve<ILocalizationManager>();
            _applicationUtils = scope.Resolve<ApplicationUtils>();
            _foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Services must be resolved before the language update and ShowPage use them.
            ResolveContainerObjects();
            _localizationManager.UpdateLanguage(_foundationConfigurationManager.Language, Activity);
            var view = inflater.Inflate(Resource.Layout.web_view_layout, container, false);
            // Refreshed here so the client's callbacks use this fragment's activity.
            _ctx = Activity;
            HandleActionBar();
            _webView = view.FindViewById<WebView>(Resource.Id.webView1);
            _webView.Settings.JavaScriptEnabled = true;
            _webView.CanGoBack();
            // With a WebViewClient installed, links open inside this WebView instead of being
            // handed to another app.
            _webView.SetWebViewClient(new MyWebViewClient());
            var settings = _webView.Settings;
            // UTF-8 applies to pages that do not declare their own encoding.
            settings.DefaultTextEncodingName = "utf-8";
           _localizationManager.UpdateLanguage(_foundationConfigurationManager.Language, Activity);
            ShowPage();
            return view;
        }

        public class MyWebViewClient : WebViewClient
        {
            
            /// <summary>
            /// Closes the spinner when any page finishes loading, if the current fragment is a
            /// WebViewActivity.
            /// </summary>
            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
                var manager = new FragmentTransactionManager(_ctx);
                var fragment = manager.GetCurrentFragment("UserGuide");
                
                if (fragment is WebViewActivity)
                {
                    ((WebViewActivity)fragment).StopBusySpinner();
                }
            }

            /// <summary>
            /// Closes the spinner first, then shows an internet-error alert for the user guide and
            /// a data-sheet alert for any other type.
            /// </summary>
            public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
            {
                var manager = new FragmentTransactionManager(_ctx);
                var fragment = manager.GetCurrentFragment("UserGuide");
                
                if (fragment is WebViewActivity)
                {
                    ((WebViewActivity)fragment).StopBusySpinner();
                }
                
                base.OnReceivedError(view, errorCode, description, failingUrl);

                if (_webViewType == WebContentType.UserGuide)
                {
                    CommonAlertDialog.Show(_ctx, _ctx.Resources.GetString(Resource.String.web_view_internet_error_message),
                        _ctx.Resources.GetString(Resource.String.web_view_alert_title_error));
                }
                else
                {
                    CommonAlertDialog.Show(_ctx, _ctx.Resources.GetString(Resource.String.web_view_data_sheet_error_message),
                        _ctx.Resources.GetString(Resource.String.web_view_data_sheet_alert_title));
                }
            }
        }

        /// <summary>
        /// Dismisses a still-showing spinner so the dialog does not stay up after the fragment
        /// leaves its activity.
        /// </summary>
        public override void OnDetach()
        {
            base.OnDetach();
            if (_spinerDialog != null && _spinerDialog.IsShowing)
            {
                _spinerDialog.Dismiss();
            }
        }


        public void HandleActionBar()
        {
            // Arguments must be present; a missing TITLE gives an empty title.
            var title = Arguments.GetString("TITLE", string.Empty);
            _singlePane = MFApplication.AppInstance.SinglePane;
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(title, Resource.Drawable.back_icon, titleColor: -1);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(title, -1, -1, true);
            }
        }

        private void ShowPage()
        {
            // A missing TYPE reads as 0, which is None, so nothing is loaded.
            var type= (WebContentType) Arguments.GetInt("TYPE");
            _webViewType = type;
            string url;
       
            switch (type)
            {
                case WebContentType.DataSheet:
                    var name = HiName;
                    // Drops whitespace and '@' to form the asset name; for example "Abc Def @1"
                    // becomes "AbcDef1.pdf".
                    var hiNameAlphabetsOnly = new string((from c in name
                        where char.IsWhiteSpace(c) == false && c != '@'
                        select c).ToArray());
                    var pdfName = hiNameAlphabetsOnly + ".pdf";
                    url = "file:///android_asset/HiDataSheet/" + pdfName;
                    break;
                
                case WebContentType.UserGuide:
                    // Sent as the type query parameter so the guide can match the device form.
                    var deviceType = _applicationUtils.IsPhone() ? "phone" : "tablet";  
                    // Brand enum name in lower case.
                    var brand = _foundationConfigurationManager.AppBrand.ToString().ToLowerInvariant();
                    url = AzureUrl + "&ver=" +_applicationUtils.GetAppVersion()  + "&brand=" + brand + "&lang=" +
                                   _localizationManager.GetLanguageCode(_foundationConfigurationManager.Language) +"&type="+deviceType;
                    break;
               
                default:
                    url = string.Empty;
                    break;
            }

            // Only None gives an empty URL; returning here avoids opening a spinner that no load
            // would close.
            if (url == string.Empty)
            {
                return;
            }
         
            // The spinner is shown before LoadUrl so the client callbacks have a dialog to
            // dismiss.
            ShowBusySpinner();
            _webView.LoadUrl(url);
        }
        /// <summary>
        /// Builds a transparent, title-less, undimmed dialog holding a centred grey progress bar;
        /// Back cancels it through OnCancel, touches outside do not.
        /// </summary>
        private void ShowBusySpinner()
        {
            _spinerDialog = new Dialog(Activity);
            _spinerDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            _spinerDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            _spinerDialog.Window.SetDimAmount(0);
            var parentLayout = new RelativeLayout(Activity);
            var progressBar = new ProgressBar(Activity, null, Android.Resource.Attribute.ProgressBarStyle);
            progressBar.IndeterminateDrawable.SetColorFilter(Android.Graphics.Color.Gray, Android.Graphics.PorterDuff.Mode.SrcIn);
            var progressLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            progressLayoutParams.AddRule(LayoutRules.CenterInParent);
            progressBar.LayoutParameters = progressLayoutParams;
            parentLayout.AddView(progressBar);
            _spinerDialog.SetContentView(parentLayout);
            _spinerDialog.SetCancelable(true);
            _spinerDialog.SetCanceledOnTouchOutside(false);
            _spinerDialog.SetOnCancelListener(this);
            _spinerDialog.Show();
		}

        /// <summary>
        /// Does nothing when no spinner was created or it is already closed.
        /// </summary>
        private void StopBusySpinner()
        {
            if (_spinerDialog != null && _spinerDialog.IsShowing)
            {
                _spinerDialog.Dismiss();
            }
        }

        /// <summary>
        /// Called when the user cancels the spinner; only the dialog is closed and the page load
        /// carries on.
        /// </summary>
        public void OnCancel(IDialogInterface dialog)
        {
            if (_spinerDialog != null && _spinerDialog.IsShowing)
            {
                _spinerDialog.Dismiss();
            }
        }

     }
}
