// Stands in for Xamarin.Forms: where text would sit in its view.
namespace Xamarin.Forms
{
    public enum TextAlignment
    {
        Start,
        Center,
        End
    }
}
