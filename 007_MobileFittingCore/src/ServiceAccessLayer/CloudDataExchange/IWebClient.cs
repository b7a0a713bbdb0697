/*
 * Contract for fetching from and posting data to a Uri with an access token, each call returning a
 * pair of strings.
 */
using System;
using System.Net.Http.Headers;

namespace MobileFitting.Core.ServiceAccessLayer.CloudDataExchange
{
    public interface IWebClient
    {
        Tuple<string, string> FetchData(Uri uri, string accessToken);
        Tuple<string, string> PostData(Uri uri, string data, string accessToken);
    }
}
