// Stands in for Xamarin.Forms: a row of a ListView.
namespace Xamarin.Forms
{
    public abstract class Cell : Element
    {
    }
}
