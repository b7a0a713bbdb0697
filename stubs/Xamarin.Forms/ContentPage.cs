// Stands in for Xamarin.Forms: a page showing one view.
namespace Xamarin.Forms
{
    public class ContentPage : Page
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
