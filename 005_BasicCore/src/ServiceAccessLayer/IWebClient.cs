/*
 * Declares string download and upload by Uri, each returning a pair of strings, plus an internet
 * connectivity check.
 */
using System;

namespace Basic.Core.ServiceAccessLayer
{
    public interface IWebClient
    {
        Tuple<String, String> DownloadString(Uri uri);
        Tuple<String, String> UploadString(Uri uri, String data);
        bool IsConnectedToInternet();
    }
}
