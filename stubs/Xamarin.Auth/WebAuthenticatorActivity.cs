// Stand-in for Xamarin.Auth's sign-in screen (the web view, or the browser's custom tab for the native UI). Nothing is
// shown and no one signs in: the page's answer is taken as it comes (see OAuth2Authenticator.LoadSignInPage). The
// embedded page hands its redirect to the authenticator; the browser hands it to the app, as Android does, by an
// intent for the activity whose intent filter takes the redirect URI (the app then calls OnPageLoading). As on a device,
// the sign-in ends after the app's code that opened the screen has returned.
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace Xamarin.Auth
{
    [Activity(Label = "Web Authenticator")]
    public class WebAuthenticatorActivity : Activity
    {
        internal const string StateKey = "StateKey";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Task.Run(() =>
            {
                lock (AndroidHost.UiLock)
                {
                    SignIn();
                }
            });
        }

        private void SignIn()
        {
            var authenticator = OAuth2Authenticator.Find(Intent.GetStringExtra(StateKey));
            var redirect = authenticator?.LoadSignInPage();
            Finish();
            if (redirect != null)
            {
                if (authenticator.IsUsingNativeUI)
                {
                    StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(redirect)));
                }
                else
                {
                    authenticator.OnPageLoading(new System.Uri(redirect));
                }
            }
            authenticator?.OnBrowsingCompleted();
        }
    }
}
