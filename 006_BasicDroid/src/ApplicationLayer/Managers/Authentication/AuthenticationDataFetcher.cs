/*
 * Downloads the body at a URI as a string with WebClient, blocking the caller, and returns null on
 * any failure such as a network or HTTP error.
 */
using Basic.Core.BusinessLayer.AuthenticationManager;
using System;
using System.Net;

namespace Basic.Droid.ApplicationLayer.Managers.Authentication
{
    public class AuthenticationDataFetcher : IAuthenticationDataFetcher
    {
        public string Fetch(Uri uri)
        {
            try
            {
                using (var webClient = new WebClient())
                {
                    var result = webClient.DownloadString(uri);
                    return result;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
