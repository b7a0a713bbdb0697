// Stands in for Xamarin.Forms: the direction in which a binding carries values.
namespace Xamarin.Forms
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay
    }
}
