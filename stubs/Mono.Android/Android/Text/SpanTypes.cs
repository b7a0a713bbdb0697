// Stands in for Android (Mono.Android): Android.Text.SpanTypes (how a span grows when text is inserted at its ends).
// Android is a host that is not rebuilt.
namespace Android.Text
{
    public enum SpanTypes
    {
        ExclusiveExclusive = 33
    }
}
