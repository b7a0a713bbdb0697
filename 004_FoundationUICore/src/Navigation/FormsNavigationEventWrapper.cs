/*
 * Forwards the Pushed and Popped events of whichever NavigationPage was set up last to the
 * NavigationPushed and NavigationPopped handlers, with the original sender and arguments.
 */
using System;
using Xamarin.Forms;

namespace FoundationUI.Core.Navigation
{
    /// <summary>
    /// Passes the Pushed and Popped events of the current Forms NavigationPage on.
    /// </summary>
    public class FormsNavigationEventWrapper : IFormsNavigationEventWrapper
    {
        private NavigationPage _navigationPage;

        public EventHandler NavigationPushed { get; set; }

        public EventHandler NavigationPopped { get; set; }

        public void SetupFromNavigationPage(NavigationPage navigationPage)
        {
            // The previous page is unsubscribed first, so a replaced page stops forwarding and
            // setting up the same page again does not forward each event twice.
            if (_navigationPage != null)
            {
                _navigationPage.Pushed -= OnPushed;
                _navigationPage.Popped -= OnPopped;
            }

            _navigationPage = navigationPage;
            // The page must not be null, or this line throws.
            _navigationPage.Pushed += OnPushed;
            _navigationPage.Popped += OnPopped;
        }

        private void OnPushed(object sender, NavigationEventArgs e)
        {
            // Nothing happens while no handler is set.
            NavigationPushed?.Invoke(sender, e);
        }

        private void OnPopped(object sender, NavigationEventArgs e)
        {
            NavigationPopped?.Invoke(sender, e);
        }
    }
}
