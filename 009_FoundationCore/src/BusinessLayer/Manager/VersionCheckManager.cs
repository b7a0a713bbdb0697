/*
 * Builds the version-check address from the configured server, the app name and the app's
 * major.minor.patch version, then fetches it. It maps the answer's Status onto
 * EnumVersionCheckStatus and saves it in the settings together with the title and message. When no
 * address is configured or no answer arrives, the saved status is left as it was.
 * GetSavedVersionStatus only reads that saved value.
 */
using System;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Newtonsoft.Json.Linq;

namespace Foundation.Core.BusinessLayer.Manager
{
    /// <summary>
    /// Asks the server (GET {AppData.VersionCheckUri}/api/version/{app}/{version}) whether this app version may be
    /// used. It answers {"Status": "Ok" | "Outdated" | "Frozen", "Title", "Message"}; the answer is saved and read at
    /// the next start.
    /// </summary>
    public class VersionCheckManager : IVersionCheckManager
    {
        private const string LogTag = "VersionCheckManager";

        private readonly IFoundationConfigurationManager _configurationManager;
        private readonly INetworkDataFetcher _networkDataFetcher;
        private readonly ApplicationUtilsBase _applicationUtils;
        private readonly ILogger _logger;

        public VersionCheckManager(IFoundationConfigurationManager configurationManager, INetworkDataFetcher networkDataFetcher,
            ApplicationUtilsBase applicationUtils, ILogger logger)
        {
            _configurationManager = configurationManager;
            _networkDataFetcher = networkDataFetcher;
            _applicationUtils = applicationUtils;
            _logger = logger;
        }

        public void CheckVersion()
        {
            // With no address configured no check runs, and the status from the last run stays.
            if (string.IsNullOrEmpty(AppData.VersionCheckUri))
            {
                return;
            }

            // TrimEnd avoids a double slash. For example, server "base/" with app TcApps_MyHearing
            // and version 1.2.3 gives "base/api/version/TcApps_MyHearing/1.2.3".
            var uri = new Uri(AppData.VersionCheckUri.TrimEnd('/') + "/api/version/"
                + Uri.EscapeDataString(_configurationManager.AppName.ToString()) + "/"
                + Uri.EscapeDataString(_applicationUtils.GetAppMajorMinorPatchVersion()));
            var answer = _networkDataFetcher.Retrieve(uri);
            if (answer == null)
            {
                _logger.File(LogTag, "No answer from the server; the saved status is kept");
                return;
            }

            // JObject.Parse throws on text that is not a JSON object. Nothing here catches it, so
            // the exception reaches the caller before any setting changes.
            var json = JObject.Parse(answer);
            // The match is exact and case-sensitive, so "Ok", a missing Status or any other value
            // counts as allowed.
            switch ((string)json["Status"])
            {
                case "Frozen":
                    _configurationManager.VersionCheckStatus = EnumVersionCheckStatus.VersionNotAllowedFreeze;
                    break;
                case "Outdated":
                    _configurationManager.VersionCheckStatus = EnumVersionCheckStatus.VersionNotAllowedHardFail;
                    break;
                default:
                    _configurationManager.VersionCheckStatus = EnumVersionCheckStatus.VersionAllowed;
                    break;
            }
            // A missing Title or Message is stored as null, replacing the saved text.
            _configurationManager.MessageTitle = (string)json["Title"];
            _configurationManager.MessageText = (string)json["Message"];
        }

        public EnumVersionCheckStatus GetSavedVersionStatus()
        {
            // Makes no network call. It returns the status saved by the last answered check, or
            // VersionAllowed (0) from a new settings row.
            return _configurationManager.VersionCheckStatus;
        }
    }
}
