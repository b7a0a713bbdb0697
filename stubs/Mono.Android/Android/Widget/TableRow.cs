// Stands in for Android (Mono.Android): Android.Widget.TableRow, a horizontal row of a table layout.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context)
        {
        }

        public TableRow(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
