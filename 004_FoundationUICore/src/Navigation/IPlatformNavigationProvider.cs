/*
 * Sets the current navigation from an object, a NavigationPage or a page to be wrapped, reads it
 * back, and reports changes through NavigationPageChanged.
 */
using System;
using Xamarin.Forms;

namespace FoundationUI.Core.Navigation
{
    public interface IPlatformNavigationProvider
    {
        void SetCurrentNavigation(object navigationPage);

        void SetCurrentNavigation(NavigationPage navigationPage);

        void SetCurrentNavigation(Page pageToBeWrappedByNavigationPage);

        NavigationPage GetCurrentNavigationPage();

        event EventHandler<Page> NavigationPageChanged;
    }
}
