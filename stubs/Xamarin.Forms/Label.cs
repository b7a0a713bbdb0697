// Stands in for Xamarin.Forms: a view showing text.
namespace Xamarin.Forms
{
    public class Label : View
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(Label));

        /// <summary>
        /// Defaults to default(Color), all components zero, where Xamarin.Forms uses Color.Default.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create("TextColor", typeof(Color), typeof(Label));

        public static readonly BindableProperty VerticalTextAlignmentProperty =
            BindableProperty.Create("VerticalTextAlignment", typeof(TextAlignment), typeof(Label));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public TextAlignment VerticalTextAlignment
        {
            get { return (TextAlignment)GetValue(VerticalTextAlignmentProperty); }
            set { SetValue(VerticalTextAlignmentProperty, value); }
        }
    }
}
