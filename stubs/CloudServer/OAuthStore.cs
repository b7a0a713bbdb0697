// Stands in for Google's OAuth 2 token service as the app's Drive sign-in (006 GoogleAuthenticator through
// Xamarin.Auth) and 005 GoogleDriveService.RenewToken use it: authorization codes, access and refresh tokens.
// Issued tokens are kept in a file in the data folder, so they last across restarts.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.AspNetCore.Http;

namespace CloudServer
{
    /// <summary>
    /// Issues one-time authorization codes, exchanges them for access and refresh tokens, renews
    /// access tokens and checks them; codes live only in memory, while tokens are saved to the JSON
    /// file whenever an access token is issued.
    /// </summary>
    public class OAuthStore
    {
        private const int AccessTokenSeconds = 3600;
        private static readonly TimeSpan CodeLifetime = TimeSpan.FromMinutes(10);

        private readonly object _lock = new object();
        private readonly string _path;
        private readonly Dictionary<string, Grant> _codes = new Dictionary<string, Grant>();
        private readonly Tokens _tokens;

        public OAuthStore(string path)
        {
            _path = path;
            _tokens = JsonFile.Load<Tokens>(path);
        }

        public string IssueCode(string clientId, string redirectUri, string scope)
        {
            string code = NewSecret();
            lock (_lock)
            {
                // Any client_id, redirect_uri and scope are taken as given, unlike Google, which
                // refuses client ids and redirect URIs not registered for the app.
                _codes[code] = new Grant { ClientId = clientId, RedirectUri = redirectUri, Scope = scope ?? "", Expires = DateTime.UtcNow + CodeLifetime };
            }
            return code;
        }

        /// <summary>
        /// authorization_code grant: a code is good once, before it expires, for the client and redirect it was issued to.
        /// </summary>
        public IResult ExchangeCode(string code, string clientId, string redirectUri)
        {
            if (string.IsNullOrEmpty(code))
            {
                return Error("invalid_request", "code is required.");
            }
            lock (_lock)
            {
                if (!_codes.Remove(code, out var grant) || grant.Expires < DateTime.UtcNow)
                {
                    return Error("invalid_grant", "The authorization code is unknown, used or expired.");
                }
                // A client_id or redirect_uri left out of the exchange skips its check here,
                // unlike Google, which requires both.
                if ((!string.IsNullOrEmpty(clientId) && clientId != grant.ClientId)
                    || (!string.IsNullOrEmpty(redirectUri) && redirectUri != grant.RedirectUri))
                {
                    return Error("invalid_grant", "The code was issued to another client or redirect_uri.");
                }
                string refreshToken = NewSecret();
                _tokens.Refresh[refreshToken] = new Grant { ClientId = grant.ClientId, Scope = grant.Scope };
                return TokenResponse(grant, refreshToken);
            }
        }

        /// <summary>
        /// refresh_token grant: a new access token for a refresh token this server issued.
        /// </summary>
        public IResult Refresh(string refreshToken, string clientId)
        {
            if (string.IsNullOrEmpty(refreshToken))
            {
                return Error("invalid_request", "refresh_token is required.");
            }
            lock (_lock)
            {
                if (!_tokens.Refresh.TryGetValue(refreshToken, out var grant))
                {
                    return Error("invalid_grant", "The refresh token is unknown.");
                }
                if (!string.IsNullOrEmpty(clientId) && clientId != grant.ClientId)
                {
                    return Error("unauthorized_client", "The refresh token was issued to another client.");
                }
                return TokenResponse(grant, null);
            }
        }

        public bool IsValidAccessToken(string token)
        {
            lock (_lock)
            {
                return token != null && _tokens.Access.TryGetValue(token, out var expires) && expires > DateTime.UtcNow;
            }
        }

        public static IResult Error(string error, string description)
        {
            return Results.Json(new { error, error_description = description }, statusCode: StatusCodes.Status400BadRequest);
        }

        // Called under _lock: issues an access token, drops expired ones and saves.
        private IResult TokenResponse(Grant grant, string refreshToken)
        {
            string accessToken = NewSecret();
            var now = DateTime.UtcNow;
            foreach (var old in _tokens.Access.Where(pair => pair.Value < now).Select(pair => pair.Key).ToList())
            {
                _tokens.Access.Remove(old);
            }
            _tokens.Access[accessToken] = now.AddSeconds(AccessTokenSeconds);
            JsonFile.Save(_path, _tokens);
            var body = new Dictionary<string, object>
            {
                ["access_token"] = accessToken,
                ["expires_in"] = AccessTokenSeconds,
                ["scope"] = grant.Scope,
                ["token_type"] = "Bearer"
            };
            if (refreshToken != null)
            {
                body["refresh_token"] = refreshToken;
            }
            return Results.Json(body);
        }

        private static string NewSecret()
        {
            return Convert.ToBase64String(RandomNumberGenerator.GetBytes(24)).Replace('+', '-').Replace('/', '_');
        }

        public class Grant
        {
            public string ClientId { get; set; }
            public string RedirectUri { get; set; }
            public string Scope { get; set; }
            public DateTime Expires { get; set; }
        }

        public class Tokens
        {
            public Dictionary<string, Grant> Refresh { get; set; } = new Dictionary<string, Grant>();
            public Dictionary<string, DateTime> Access { get; set; } = new Dictionary<string, DateTime>();
        }
    }
}
