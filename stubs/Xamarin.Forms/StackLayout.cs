// Stands in for Xamarin.Forms: child views one below the other.
namespace Xamarin.Forms
{
    public class StackLayout : Layout<View>
    {
    }
}
