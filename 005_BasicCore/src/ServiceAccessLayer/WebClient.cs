using System;
using System.Net.Http;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;

namespace Basic.Core.ServiceAccessLayer
{
    /// <summary>
    /// The cloud's HTTP transport: GET and POST through MobileFitting's web client, with the cloud access token kept in
    /// the configuration; the result is (data, error) as there.
    /// </summary>
    public class WebClient : IWebClient
    {
        #region Fields

        private readonly MobileFitting.Core.ServiceAccessLayer.CloudDataExchange.IWebClient _webClient;
        private readonly IConfigurationManager _configurationManager;

        #endregion

        #region Constructor

        public WebClient(MobileFitting.Core.ServiceAccessLayer.CloudDataExchange.IWebClient webClient, IConfigurationManager configurationManager)
        {
            _webClient = webClient;
            _configurationManager = configurationManager;
        }

        #endregion

        #region Public Methods

        public Tuple<string, string> DownloadString(Uri uri)
        {
            return _webClient.FetchData(uri, _configurationManager.GetAccessToken());
        }

        public Tuple<string, string> UploadString(Uri uri, string data)
        {
            return _webClient.PostData(uri, data, _configurationManager.GetAccessToken());
        }

        /// <summary>
        /// True when the cloud server answers at all (any HTTP status).
        /// </summary>
        public bool IsConnectedToInternet()
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                {
                    client.Send(new HttpRequestMessage(HttpMethod.Head, MFAppConfiguration.ConfigDictionary["CloudSyncBaseUri"])).Dispose();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
