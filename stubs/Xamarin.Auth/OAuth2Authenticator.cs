// Stand-in for Xamarin.Auth's OAuth2Authenticator (Android). Sign-in is not rebuilt: the sign-in page the UI would
// show is run by WebAuthenticatorActivity without a user. The code flow (a token URL given) asks the authorize URL,
// takes the code from its redirect and exchanges it at the token URL: the replacement server issues the token.
// The implicit flow (no token URL: Dropbox, whose server isn't replaced) is completed with a token made here, which
// the Dropbox stand-in takes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Android.Content;

namespace Xamarin.Auth
{
    /// <summary>Gives the user name of a signed-in account from what the sign-in gave.</summary>
    public delegate Task<string> GetUsernameAsyncFunc(IDictionary<string, string> accountProperties);

    public class OAuth2Authenticator
    {
        private static readonly Dictionary<string, OAuth2Authenticator> Started = new Dictionary<string, OAuth2Authenticator>();
        private readonly string _clientId;
        private readonly string _clientSecret;
        private readonly string _scope;
        private readonly Uri _authorizeUrl;
        private readonly Uri _redirectUrl;
        private readonly Uri _accessTokenUrl;
        private readonly GetUsernameAsyncFunc _getUsernameAsync;
        private readonly string _requestState = Guid.NewGuid().ToString("N");

        /// <summary>The implicit flow: the token comes back in the redirect.</summary>
        public OAuth2Authenticator(string clientId, string scope, Uri authorizeUrl, Uri redirectUrl,
            GetUsernameAsyncFunc getUsernameAsync = null, bool isUsingNativeUI = false)
            : this(clientId, null, scope, authorizeUrl, redirectUrl, null, getUsernameAsync, isUsingNativeUI)
        {
        }

        /// <summary>The code flow: a code comes back in the redirect and is exchanged at the token URL.</summary>
        public OAuth2Authenticator(string clientId, string clientSecret, string scope, Uri authorizeUrl, Uri redirectUrl,
            Uri accessTokenUrl, GetUsernameAsyncFunc getUsernameAsync = null, bool isUsingNativeUI = false)
        {
            _clientId = clientId;
            _clientSecret = clientSecret;
            _scope = scope;
            _authorizeUrl = authorizeUrl;
            _redirectUrl = redirectUrl;
            _accessTokenUrl = accessTokenUrl;
            _getUsernameAsync = getUsernameAsync;
            IsUsingNativeUI = isUsingNativeUI;
        }

        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;

        public event EventHandler<AuthenticatorErrorEventArgs> Error;

        public event EventHandler BrowsingCompleted;

        /// <summary>True when the sign-in page opens in the browser (a custom tab) and comes back to the app through its redirect.</summary>
        public bool IsUsingNativeUI { get; }

        /// <summary>The intent that shows the sign-in page.</summary>
        public Intent GetUI(Context context)
        {
            lock (Started)
            {
                Started[_requestState] = this;
            }
            var intent = new Intent(context, typeof(WebAuthenticatorActivity));
            intent.PutExtra(WebAuthenticatorActivity.StateKey, _requestState);
            return intent;
        }

        /// <summary>The sign-in page's URL: the authorize URL with the request's parameters.</summary>
        public Uri GetInitialUrl()
        {
            var query = "client_id=" + Uri.EscapeDataString(_clientId)
                + "&redirect_uri=" + Uri.EscapeDataString(_redirectUrl.OriginalString)
                + "&response_type=" + (_accessTokenUrl == null ? "token" : "code")
                + "&scope=" + Uri.EscapeDataString(_scope ?? string.Empty)
                + "&state=" + _requestState;
            return new Uri(_authorizeUrl.OriginalString + (_authorizeUrl.Query.Length > 0 ? "&" : "?") + query);
        }

        /// <summary>A page loads: when it is the redirect, the sign-in is completed from what it carries.</summary>
        public void OnPageLoading(Uri url)
        {
            var text = url.OriginalString;
            if (!WithoutParameters(text).Equals(WithoutParameters(_redirectUrl.OriginalString), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            var parameters = Parameters(text);
            if (parameters.TryGetValue("error", out var error))
            {
                OnError(parameters.TryGetValue("error_description", out var description) ? description : error);
            }
            else if (parameters.TryGetValue("state", out var state) && state != _requestState)
            {
                OnError("Invalid state from server. Possible forgery!");
            }
            else if (_accessTokenUrl != null && parameters.TryGetValue("code", out var code))
            {
                RequestAccessToken(code);
            }
            else if (_accessTokenUrl == null && parameters.ContainsKey("access_token"))
            {
                OnSucceeded(parameters);
            }
            else
            {
                OnError("Expected " + (_accessTokenUrl != null ? "code" : "access_token") + " in the redirect.");
            }
        }

        /// <summary>
        /// What the sign-in page sends back (the redirect URL), or null after an error. Code flow: the authorize URL's
        /// answer, a redirect. Implicit flow: the redirect with a token made here.
        /// </summary>
        internal string LoadSignInPage()
        {
            if (_accessTokenUrl == null)
            {
                return WithoutParameters(_redirectUrl.OriginalString) + "#access_token=" + Guid.NewGuid().ToString("N")
                    + "&token_type=bearer&state=" + _requestState;
            }
            try
            {
                using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
                {
                    var response = client.GetAsync(GetInitialUrl()).GetAwaiter().GetResult();
                    if (response.Headers.Location != null)
                    {
                        return response.Headers.Location.OriginalString;
                    }
                    OnError("The sign-in page answered " + (int)response.StatusCode + " without a redirect.");
                }
            }
            catch (HttpRequestException e)
            {
                OnError(e.Message);
            }
            return null;
        }

        internal static OAuth2Authenticator Find(string requestState)
        {
            lock (Started)
            {
                return Started.TryGetValue(requestState ?? string.Empty, out var authenticator) ? authenticator : null;
            }
        }

        internal void OnBrowsingCompleted()
        {
            lock (Started)
            {
                Started.Remove(_requestState);
            }
            BrowsingCompleted?.Invoke(this, EventArgs.Empty);
        }

        private void RequestAccessToken(string code)
        {
            var form = new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "code", code },
                { "redirect_uri", _redirectUrl.OriginalString },
                { "client_id", _clientId }
            };
            if (!string.IsNullOrEmpty(_clientSecret))
            {
                form["client_secret"] = _clientSecret;
            }
            Dictionary<string, string> answer;
            try
            {
                using (var client = new HttpClient())
                {
                    var response = client.PostAsync(_accessTokenUrl, new FormUrlEncodedContent(form)).GetAwaiter().GetResult();
                    answer = JsonDocument.Parse(response.Content.ReadAsStringAsync().GetAwaiter().GetResult()).RootElement
                        .EnumerateObject()
                        .ToDictionary(p => p.Name, p => p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText());
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is JsonException || e is InvalidOperationException)
            {
                OnError(e.Message);
                return;
            }
            if (answer.TryGetValue("error", out var error))
            {
                OnError(answer.TryGetValue("error_description", out var description) ? description : error);
                return;
            }
            OnSucceeded(answer);
        }

        private void OnSucceeded(IDictionary<string, string> properties)
        {
            var username = _getUsernameAsync != null ? _getUsernameAsync(properties).GetAwaiter().GetResult() : string.Empty;
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(new Account(username, properties)));
        }

        private void OnError(string message)
        {
            Error?.Invoke(this, new AuthenticatorErrorEventArgs(message));
        }

        private static string WithoutParameters(string url)
        {
            return url.Split('?', '#')[0].TrimEnd('/');
        }

        private static Dictionary<string, string> Parameters(string url)
        {
            var parameters = new Dictionary<string, string>();
            var start = url.IndexOfAny(new[] { '?', '#' });
            if (start < 0)
            {
                return parameters;
            }
            foreach (var pair in url.Substring(start + 1).Split('&', '#', '?').Where(p => p.Length > 0))
            {
                var equals = pair.IndexOf('=');
                var name = Uri.UnescapeDataString(equals < 0 ? pair : pair.Substring(0, equals));
                parameters[name] = equals < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(equals + 1).Replace('+', ' '));
            }
            return parameters;
        }
    }
}
