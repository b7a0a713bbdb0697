// Stand-in for Dropbox.Api's DropboxClientConfig: the client settings the app sets (no request goes out).
using System.Net.Http;

namespace Dropbox.Api
{
    public class DropboxClientConfig
    {
        public DropboxClientConfig(string userAgent)
        {
            UserAgent = userAgent;
        }

        public string UserAgent { get; }

        public HttpClient HttpClient { get; set; }
    }
}
