// Stands in for Xamarin.Forms: a view showing an image; it keeps the image's source (nothing is drawn).
namespace Xamarin.Forms
{
    public class ImageSource
    {
        public string File { get; set; }

        public static implicit operator ImageSource(string file)
        {
            return new ImageSource { File = file };
        }

        public override string ToString()
        {
            return File;
        }
    }

    public class Image : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create("Source", typeof(ImageSource), typeof(Image));

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
    }
}
