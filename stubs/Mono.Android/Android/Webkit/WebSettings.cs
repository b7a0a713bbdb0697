// Stands in for Android (Mono.Android): Android.Webkit.WebSettings, a WebView's settings (kept, nothing renders).
namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public string DefaultTextEncodingName { get; set; }
    }
}
