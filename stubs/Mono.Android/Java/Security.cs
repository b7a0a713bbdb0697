// Stands in for Android (Mono.Android): Java.Security. Android is a host that is not rebuilt. The app imports the
// namespace (ApplicationUtils) and hashes with .NET's own classes; this type is here so that the namespace exists.
namespace Java.Security
{
    public class GeneralSecurityException : Java.Lang.Exception
    {
    }
}
