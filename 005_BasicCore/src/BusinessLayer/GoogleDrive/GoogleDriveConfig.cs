/*
 * Exposes the OAuth2 scope, endpoint URIs and two client id and redirect URI pairs as static
 * read-only strings, each read once from the embedded configuration dictionary when the class is
 * first used.
 */
using System.Collections.Generic;
using Basic.Core.BusinessLayer.Configuration;

namespace Basic.Core.BusinessLayer.GoogleDrive
{
    public static class GoogleDriveConfig
    {
        /// <summary>
        /// Static field initializers run in textual order, so this field must precede the fields
        /// that index it. A missing key makes type initialization fail with a
        /// TypeInitializationException.
        /// </summary>
        private static readonly IDictionary<string, string> _mfConfig = MFAppConfiguration.ConfigDictionary;

        /// <summary>
        /// Oauth2 Constants
        /// </summary>
        public static readonly string Scope = _mfConfig["GDriveScopeUri"];

        public static readonly string AuthorizeUri = _mfConfig["GDriveAuthorizeUri"];
        public static readonly string AccessTokenUri = _mfConfig["GDriveAccessTokenUri"];

        public static readonly string MFClientId = _mfConfig["GDriveSiemensClientId"];
        public static readonly string MFRedirectUri = _mfConfig["GDriveSiemensRedirectUri"];

        public static readonly string Fit2GoClientId = _mfConfig["GDriveConnexxClientId"];
        public static readonly string Fit2GoRedirectUri = _mfConfig["GDriveConnexxRedirectUri"];
    }
}
