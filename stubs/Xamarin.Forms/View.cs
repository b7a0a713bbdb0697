// Stands in for Xamarin.Forms: a view placed on a page; it keeps where it would be laid out.
namespace Xamarin.Forms
{
    public class View : VisualElement
    {
        public static readonly BindableProperty HorizontalOptionsProperty =
            BindableProperty.Create("HorizontalOptions", typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

        public static readonly BindableProperty VerticalOptionsProperty =
            BindableProperty.Create("VerticalOptions", typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

        public LayoutOptions HorizontalOptions
        {
            get { return (LayoutOptions)GetValue(HorizontalOptionsProperty); }
            set { SetValue(HorizontalOptionsProperty, value); }
        }

        public LayoutOptions VerticalOptions
        {
            get { return (LayoutOptions)GetValue(VerticalOptionsProperty); }
            set { SetValue(VerticalOptionsProperty, value); }
        }
    }
}
