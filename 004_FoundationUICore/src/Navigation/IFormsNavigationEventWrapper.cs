/*
 * Navigation event provider that can be set up from a Xamarin.Forms NavigationPage.
 */
using Xamarin.Forms;

namespace FoundationUI.Core.Navigation
{
    public interface IFormsNavigationEventWrapper
        : IPlatformNavigationEventProvider
    {
        void SetupFromNavigationPage(NavigationPage navigationPage);
    }
}
