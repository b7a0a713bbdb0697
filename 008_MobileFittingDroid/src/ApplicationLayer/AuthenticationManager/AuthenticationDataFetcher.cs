/*
 * Downloads the text at a URI for authentication with a new WebClient on each call; any exception
 * is swallowed and reported to the caller as null.
 */
using System;
using System.Net;
using MobileFitting.Core.ServiceAccessLayer.AuthenticationManager;

namespace MobileFitting.Droid.ApplicationLayer.AuthenticationManager
{
    class AuthenticationDataFetcher : IAuthenticationDataFetcher
    {
        public string Fetch(Uri uri)
        {
            try
            {
                WebClient webClient = new WebClient();
                return webClient.DownloadString(uri);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
