// Stands in for Android (Mono.Android): Android.Text.Style.ForegroundColorSpan (a coloured range of text).
// Android is a host that is not rebuilt.
using Android.Graphics;

namespace Android.Text.Style
{
    public class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color)
        {
            ForegroundColor = color;
        }

        public Color ForegroundColor { get; }
    }
}
