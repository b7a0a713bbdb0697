// Stand-in for Dropbox.Api's DropboxClient. Dropbox's servers can't be had here: the account's files are kept in a
// local folder (DropboxFolder.Root). The access token is not checked against a server: any token the sign-in gave
// (the Xamarin.Auth stand-in makes one) is taken; the app without a token (empty) is refused as Dropbox refuses it.
using System;
using Dropbox.Api.Files;

namespace Dropbox.Api
{
    public class DropboxClient : IDisposable
    {
        public DropboxClient(string oauth2AccessToken, DropboxClientConfig config)
        {
            Files = new FilesUserRoutes(oauth2AccessToken);
        }

        /// <summary>The file routes (upload, download, list, delete).</summary>
        public FilesUserRoutes Files { get; }

        public void Dispose()
        {
        }
    }
}
