// Stands in for Xamarin.Forms: a page with a drawer (Master) beside the page shown (Detail).
namespace Xamarin.Forms
{
    public class MasterDetailPage : Page
    {
        public static readonly BindableProperty IsPresentedProperty =
            BindableProperty.Create("IsPresented", typeof(bool), typeof(MasterDetailPage));

        private Page _master;
        private Page _detail;

        public Page Master
        {
            get { return _master; }
            set
            {
                SetLogicalChild(ref _master, value);
                OnPropertyChanged();
            }
        }

        public Page Detail
        {
            get { return _detail; }
            set
            {
                SetLogicalChild(ref _detail, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True while the drawer is open.
        /// </summary>
        public bool IsPresented
        {
            get { return (bool)GetValue(IsPresentedProperty); }
            set { SetValue(IsPresentedProperty, value); }
        }
    }
}
