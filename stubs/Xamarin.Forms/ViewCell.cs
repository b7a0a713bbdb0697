// Stands in for Xamarin.Forms: a ListView row showing a view.
namespace Xamarin.Forms
{
    public class ViewCell : Cell
    {
        private View _view;

        public View View
        {
            get { return _view; }
            set
            {
                SetLogicalChild(ref _view, value);
            }
        }
    }
}
