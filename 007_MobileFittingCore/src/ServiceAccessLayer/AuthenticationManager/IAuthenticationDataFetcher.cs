/*
 * Contract that fetches a string for a given Uri.
 */
using System;

namespace MobileFitting.Core.ServiceAccessLayer.AuthenticationManager
{
    public interface IAuthenticationDataFetcher
    {
        string Fetch(Uri uri);
    }
}
