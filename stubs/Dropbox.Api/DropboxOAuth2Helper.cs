// Stand-in for Dropbox.Api's DropboxOAuth2Helper: builds the authorize URL of Dropbox's OAuth 2 sign-in.
// Sign-in is not rebuilt: the Xamarin.Auth stand-in completes it (see there).
using System;

namespace Dropbox.Api
{
    public enum OAuthResponseType
    {
        Token,
        Code
    }

    public static class DropboxOAuth2Helper
    {
        private const string AuthorizeUri = "https://www.dropbox.com/oauth2/authorize";

        public static Uri GetAuthorizeUri(OAuthResponseType oauthResponseType, string clientId, Uri redirectUri, string state = null)
        {
            var query = "response_type=" + (oauthResponseType == OAuthResponseType.Token ? "token" : "code")
                + "&client_id=" + Uri.EscapeDataString(clientId)
                + "&redirect_uri=" + Uri.EscapeDataString(redirectUri.ToString());
            if (!string.IsNullOrEmpty(state))
            {
                query += "&state=" + Uri.EscapeDataString(state);
            }
            return new Uri(AuthorizeUri + "?" + query);
        }
    }
}
