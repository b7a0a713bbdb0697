// Stands in for Xamarin.Forms: a view whose content would scroll.
namespace Xamarin.Forms
{
    public class ScrollView : View
    {
        private View _content;

        public View Content
        {
            get { return _content; }
            set
            {
                SetLogicalChild(ref _content, value);
            }
        }
    }
}
