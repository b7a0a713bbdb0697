using System.Collections.ObjectModel;
using FoundationUI.Core.Models;
using FoundationUI.Core.Resources;
using FoundationUI.Core.ViewModel;

namespace FoundationUI.Core.Views.DebugView
{
    /// <summary>
    /// View model of the debug page: the entries registered with the debug view item service.
    /// </summary>
    public class DebugViewModel : PropertyChangedHandlerBase
    {
        private readonly IDebugViewItemService _debugViewItemService;

        public DebugViewModel(IDebugViewItemService debugViewItemService)
        {
            _debugViewItemService = debugViewItemService;
        }

        public string Title
        {
            // This is read from resources on every get and never raises a change notification.
            get { return AppResources.DebugPage_Title; }
        }

        /// <summary>
        /// This returns the service's own collection, so entries registered after the page is shown
        /// still appear.
        /// </summary>
        public ObservableCollection<DebugViewItem> Options
        {
            get { return _debugViewItemService.Options; }
        }
    }
}
