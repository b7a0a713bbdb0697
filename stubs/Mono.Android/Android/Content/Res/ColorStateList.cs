// Stands in for Android (Mono.Android): Android.Content.Res.ColorStateList, a colour resource (one colour here:
// the states a view is in are not drawn).
using Android.Graphics;

namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(Color defaultColor)
        {
            DefaultColor = defaultColor;
        }

        public Color DefaultColor { get; }
    }
}
