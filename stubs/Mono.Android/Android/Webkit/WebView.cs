// Stands in for Android (Mono.Android): Android.Webkit. Android is a host that is not rebuilt. The backup handlers
// import the namespace and call none of it; the web view is here so that the namespace exists (a renderer is not
// rebuilt: it shows nothing). The page is the host's: the view keeps the URL it was asked to load and tells its
// client the page has finished.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : View
    {
        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        private WebViewClient _client;

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        public bool CanGoBack() => false;

        public void SetWebViewClient(WebViewClient client) => _client = client;

        public void LoadUrl(string url)
        {
            Url = url;
            _client?.OnPageFinished(this, url);
        }
    }
}
