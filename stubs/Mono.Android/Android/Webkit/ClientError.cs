// Stands in for Android (Mono.Android): Android.Webkit.ClientError, the WebViewClient error codes.
namespace Android.Webkit
{
    public enum ClientError
    {
        Unknown = -1,
        HostLookup = -2,
        Connect = -6,
        Timeout = -8,
        FileNotFound = -14
    }
}
