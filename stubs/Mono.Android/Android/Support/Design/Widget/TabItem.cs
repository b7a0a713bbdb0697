// Stands in for Android (Mono.Android): Android.Support.Design.Widget.TabItem, a tab named in a TabLayout's layout XML.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.Design.Widget
{
    public class TabItem : View
    {
        public TabItem(Context context) : base(context)
        {
        }

        public TabItem(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Text { get; private set; }

        internal override void ApplyAttributes(AttributeSet attrs)
        {
            base.ApplyAttributes(attrs);
            Text = attrs.Android("text");
        }
    }
}
