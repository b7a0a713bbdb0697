// Stand-in for Xamarin.Auth's Account: a signed-in user and what the sign-in gave (tokens, expiry).
using System.Collections.Generic;

namespace Xamarin.Auth
{
    public class Account
    {
        public Account(string username, IDictionary<string, string> properties)
        {
            Username = username;
            Properties = new Dictionary<string, string>(properties);
        }

        public string Username { get; }

        public Dictionary<string, string> Properties { get; }
    }
}
