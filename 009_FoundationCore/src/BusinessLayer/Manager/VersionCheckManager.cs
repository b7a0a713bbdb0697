using System;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Newtonsoft.Json.Linq;

namespace Foundation.Core.BusinessLayer.Manager
{
    /// <summary>
    /// Asks the server whether this app version may be used. The server answers with JSON
    /// {"Status": "VersionAllowed" | "VersionNotAllowedFreeze" | "VersionNotAllowedHardFail", "MessageTitle", "MessageText"};
    /// the answer is saved and shown at the next start.
    /// </summary>
    public class VersionCheckManager : IVersionCheckManager
    {
        private const string LogTag = "VersionCheckManager";

        private readonly IFoundationConfigurationManager _configurationManager;
        private readonly INetworkDataFetcher _networkDataFetcher;
        private readonly ILogger _logger;

        public VersionCheckManager(IFoundationConfigurationManager configurationManager, INetworkDataFetcher networkDataFetcher, ILogger logger)
        {
            _configurationManager = configurationManager;
            _networkDataFetcher = networkDataFetcher;
            _logger = logger;
        }

        public void CheckVersion()
        {
            if (string.IsNullOrEmpty(AppData.VersionCheckUri))
            {
                return;
            }

            var answer = _networkDataFetcher.Retrieve(new Uri(AppData.VersionCheckUri));
            if (answer == null)
            {
                _logger.File(LogTag, "No answer from the server; the saved status is kept");
                return;
            }

            var json = JObject.Parse(answer);
            _configurationManager.VersionCheckStatus = (EnumVersionCheckStatus)Enum.Parse(typeof(EnumVersionCheckStatus), (string)json["Status"]);
            _configurationManager.MessageTitle = (string)json["MessageTitle"];
            _configurationManager.MessageText = (string)json["MessageText"];
        }

        public EnumVersionCheckStatus GetSavedVersionStatus()
        {
            return _configurationManager.VersionCheckStatus;
        }
    }
}
