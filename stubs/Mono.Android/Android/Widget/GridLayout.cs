// Stands in for Android (Mono.Android): Android.Widget.GridLayout. Android is a host that is not rebuilt:
// children are kept in order, nothing is measured.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class GridLayout : ViewGroup
    {
        public GridLayout(Context context) : base(context)
        {
        }

        public GridLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
