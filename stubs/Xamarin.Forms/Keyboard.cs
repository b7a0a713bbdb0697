// Stands in for Xamarin.Forms: the kind of soft keyboard an entry asks for.
namespace Xamarin.Forms
{
    public class Keyboard
    {
        public static readonly Keyboard Default = new Keyboard("Default");
        public static readonly Keyboard Numeric = new Keyboard("Numeric");

        private readonly string _name;

        private Keyboard(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
