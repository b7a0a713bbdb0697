/*
 * Receives the browser redirect that ends single sign-on, matched by the intent filter for the
 * app's scheme and callback host. It marks the SSO browser step as finished and records the
 * SingleSignOnFinished setup state. It then reopens whichever activity started the flow and closes
 * itself.
 */
using Android.App;
using Android.Content;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
    [Activity(Label = "CallbackInterceptorActivity")]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "com.brivivia.fitting", DataHost = "oidc_callback")]
    public class CallbackInterceptorActivity : Activity
    {
        #region Variable declartion

        IConfigurationManager _configurationManager;
        #endregion

        #region Helper methods

        void ResolveContainerObjects()
        {
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
                _configurationManager = scope.Resolve<IConfigurationManager>();
        }
        #endregion

        #region Activity life cycle methods

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ResolveContainerObjects();

            MFApplication.AppInstance.SsoChromeCustomTabFinished = true;
            MFApplication.AppInstance.SsoChromeCustomTabStared = false;
            // Finish only schedules the close; the following lines still run in this call.
            Finish();
            _configurationManager.SetSetupState(EnumSetup.SingleSignOnFinished);
            // Any start point other than the initial startup activity returns to the customer
            // activity.
            StartActivity(MFApplication.AppInstance.SsoStartPoint == ApplicationLayer.Cloud.SsoStartActivityEnum.BaseInitialStartupActivity ? typeof(BaseInitialStartupActivity) : typeof(BaseCustomerActivity));
        }
        #endregion
    }
}
