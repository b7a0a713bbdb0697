using FoundationUI.Core.Logging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FoundationUI.Core.Views
{
    /// <summary>
    /// Class to display all logs in a page.
    /// </summary>
    public partial class LogPage : ContentPage
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public LogPage()
        {
            // Builds the XAML layout. The list's ItemSelected handler sets SelectedItem back to
            // null, so no row stays highlighted and tapping the same row again raises the event
            // again.
            InitializeComponent();
        }

        #region EventHandlers
        /// <summary>
        /// Event handler to clear the list selection after an item was selected.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="selectedItemChangedEventArgs">Event parameters.</param>
        private void LogListOnItemSelected(
            object sender,
            SelectedItemChangedEventArgs
                selectedItemChangedEventArgs)
        {
            ((ListView)sender).SelectedItem = null;
        }
        #endregion
    }
}
