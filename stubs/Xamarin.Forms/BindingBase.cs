// Stands in for Xamarin.Forms: the base of bindings.
namespace Xamarin.Forms
{
    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }

        public string StringFormat { get; set; }
    }
}
