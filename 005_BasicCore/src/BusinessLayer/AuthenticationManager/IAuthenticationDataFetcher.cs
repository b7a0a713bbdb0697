/*
 * Declares one contract: Fetch takes a Uri and returns a string.
 */
using System;

namespace Basic.Core.BusinessLayer.AuthenticationManager
{
    public interface IAuthenticationDataFetcher
    {
        string Fetch(Uri uri);
    }
}
