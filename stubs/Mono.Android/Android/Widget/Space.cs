// Stands in for Android (Mono.Android): Android.Widget.Space, an empty view that only takes room.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class Space : View
    {
        public Space(Context context) : base(context)
        {
        }

        public Space(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
