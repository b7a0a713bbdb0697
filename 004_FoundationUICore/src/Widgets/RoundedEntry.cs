/*
 * Entry subclass with no added behavior; its constructor does nothing.
 */
using Xamarin.Forms;

namespace FoundationUI.Core.Widgets
{
    public class RoundedEntry : Xamarin.Forms.Entry
    {
        public RoundedEntry()
        {
        }
    }
}
