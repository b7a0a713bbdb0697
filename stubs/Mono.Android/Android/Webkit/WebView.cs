// Stands in for Android (Mono.Android): Android.Webkit. Android is a host that is not rebuilt. The backup handlers
// import the namespace and call none of it; the web view is here so that the namespace exists (a renderer is not
// rebuilt: it shows nothing).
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
    }
}
