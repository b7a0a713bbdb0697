// Stands in for Xamarin.Forms: the page a NavigationPage pushed or popped.
using System;

namespace Xamarin.Forms
{
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page)
        {
            Page = page;
        }

        public Page Page { get; private set; }
    }
}
