/*
 * Wraps Xamarin.Auth OAuth2 sign-in for Google Drive and reports the result as token strings. The
 * constructor builds a second OAuth2Authenticator, with a token endpoint, in the static Auth
 * field. That object, not the base class, shows the sign-in UI and raises Completed or Error. Each
 * handler turns the result into AuthenticationCompleted (access token, refresh token, expires_in)
 * or AuthenticationFailed, then unsubscribes itself so it fires once.
 */
using Basic.Droid.ApplicationLayer.BackupRestore.GoogleDrive;
using System;
using Android.App;
using Android.Content;
using Xamarin.Auth;
using OAuthConstants = Basic.Core.BusinessLayer.GoogleDrive.GoogleDriveConfig;

namespace Basic.Droid.ApplicationLayer.Managers.GoogleDrive
{
    public class GoogleAuthenticator : OAuth2Authenticator, IGoogleAuthenticator
    {
        /// <summary>
        /// Static and replaced by every construction, so SignInToDrive always uses the most
        /// recently built authenticator.
        /// </summary>
        public static OAuth2Authenticator Auth;

        public event Action<string, string, string> AuthenticationCompleted;

        public event Action AuthenticationFailed;

        public GoogleAuthenticator(string clientId, string scope, Uri authorizeUrl, Uri redirectUrl, GetUsernameAsyncFunc getUsernameAsync = null, bool isUsingNativeUi = false) : base(clientId, scope, authorizeUrl, redirectUrl, getUsernameAsync, isUsingNativeUi)
        {
            // Uses an empty client secret and no username callback, and the final true selects the
            // native browser UI.
            Auth = new OAuth2Authenticator(clientId,
                string.Empty,
                scope,
                authorizeUrl,
                redirectUrl,
                new Uri(OAuthConstants.AccessTokenUri),
                null,
                true);

            Auth.Completed += OnAuthenticationCompleted;
            Auth.Error += OnAuthenticationFailed;
        }

        public void OnAuthenticationCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            if (e.IsAuthenticated)
            {
                // Expects the account properties to contain all three keys. The arguments are
                // passed in the order OnConnected reads them.
                AuthenticationCompleted?.Invoke(e.Account.Properties["access_token"], e.Account.Properties["refresh_token"], e.Account.Properties["expires_in"]);
            }
            else
            {
                AuthenticationFailed?.Invoke();
            }
            Auth.Completed -= OnAuthenticationCompleted;
        }

        public void OnAuthenticationFailed(object sender, AuthenticatorErrorEventArgs e)
        {
            AuthenticationFailed?.Invoke();
            Auth.Error -= OnAuthenticationFailed;
        }

        /// <summary>
        /// The UI intent is built from MFApplication.ActivityContext but started from the given
        /// activity. The custom tab hides its title and action button.
        /// </summary>
        public void SignInToDrive(Activity context)
        {
            var authen = Auth.GetUI(MFApplication.ActivityContext);
            CustomTabsConfiguration.IsShowTitleUsed = false;
            CustomTabsConfiguration.IsActionButtonUsed = false;
            context.StartActivity(authen);
        }
    }
}
