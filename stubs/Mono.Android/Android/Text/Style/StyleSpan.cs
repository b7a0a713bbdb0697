// Stands in for Android (Mono.Android): Android.Text.Style.StyleSpan (a bold/italic range of text).
// Android is a host that is not rebuilt.
using Android.Graphics;

namespace Android.Text.Style
{
    public class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; }
    }
}
