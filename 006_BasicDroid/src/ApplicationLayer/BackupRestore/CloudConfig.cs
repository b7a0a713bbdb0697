using Android.Content;

namespace Basic.Droid.ApplicationLayer.BackupRestore
{
    /// <summary>
    /// Writable static settings shared across the app, so any assignment is seen by every later
    /// reader. Scope, DropboxOAuth2State and AccessToken start as empty strings, so anything that
    /// reads them before they are assigned gets an empty value. FolderPath begins with a slash
    /// because Dropbox paths are absolute.
    /// </summary>
    public static class DropboxConfig
    {
        /// <summary>
        /// Dropbox OAuth2 authorize Uri
        /// </summary>
        public static string AuthorizeURi { get; set; } = "https://www.dropbox.com/1/oauth2/authorize";

        /// <summary>
        /// Application token name
        /// </summary>
        public static string AppToken { get; set; } = "DropBox";

        /// <summary>
        /// Scope determines the data and permissions you are requesting access to.
        /// </summary>
        public static string Scope { get; set; } = string.Empty;

        /// <summary>
        /// DropboxOAuth2State 
        /// </summary>
        public static string DropboxOAuth2State { get; set; } = string.Empty;

        /// <summary>
        /// Access Token for user 
        /// </summary>
        public static string AccessToken { get; set; } = string.Empty;

        /// <summary>
        /// Application Key as per Dropbox Developer Console 
        /// </summary>
        public static string AppKey { get; set; } = "YOUR_DROPBOX_APP_KEY";

        /// <summary>
        /// Application Secret as per Dropbox Developer Console 
        /// </summary>
        public static string AppSecret { get; set; } = "YOUR_DROPBOX_APP_SECRET";

        /// <summary>
        /// Folder path to store backup file 
        /// </summary>
        public static string FolderPath { get; set; } = "/Backup-Fit2Go";

        /// <summary>
        /// Application Name 
        /// </summary>
        public static string AppName { get; set; } = "Fit2Go";

        /// <summary>
        /// Dropbox redirect Uri. Add on Dropbox Developer console as well
        /// </summary>
        public static string DropboxRedirectUri { get; set; } = "https://mobile-app.example";
    }
}
