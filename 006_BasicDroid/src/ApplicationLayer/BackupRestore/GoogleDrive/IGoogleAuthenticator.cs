using Android.App;

namespace Basic.Droid.ApplicationLayer.BackupRestore.GoogleDrive
{
    public interface IGoogleAuthenticator
    {
        /// <summary>
        /// Signatures match the Xamarin.Auth authenticator Completed and Error event handlers.
        /// </summary>
        void OnAuthenticationCompleted(object sender, Xamarin.Auth.AuthenticatorCompletedEventArgs e);
        void OnAuthenticationFailed(object sender, Xamarin.Auth.AuthenticatorErrorEventArgs e);

        /// <summary>
        /// Signs the in to drive.
        /// </summary>
        /// <param name="context">The context.</param>
        void SignInToDrive(Activity context);

        /// <summary>
        /// Occurs when [authentication completed].
        /// </summary>
        event System.Action<string, string, string> AuthenticationCompleted;
        /// <summary>
        /// Occurs when [authentication failed].
        /// </summary>
        event System.Action AuthenticationFailed;
    }
}
