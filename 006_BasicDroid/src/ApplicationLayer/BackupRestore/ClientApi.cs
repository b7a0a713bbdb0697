using Dropbox.Api;

namespace Basic.Droid.ApplicationLayer.BackupRestore
{
    public class ClientApi
    {
        /// <summary>
        /// Dropbox api user client object to store any request that is require to access user kind of permission 
        /// </summary>
        public static DropboxClient DropboxClient
        {
            // Static and shared by all callers; it stays null until something assigns it.
            get; set;
        }
    }
}
