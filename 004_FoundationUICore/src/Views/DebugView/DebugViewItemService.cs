/*
 * Keeps one shared list of debug entries. Registering appends, so duplicates stay and order
 * follows registration, and bound lists update through the ObservableCollection.
 */
using System.Collections.ObjectModel;
using FoundationUI.Core.Models;

namespace FoundationUI.Core.Views.DebugView
{
    /// <summary>
    /// Holds the entries the debug page offers.
    /// </summary>
    public class DebugViewItemService : IDebugViewItemService
    {
        public ObservableCollection<DebugViewItem> Options { get; } = new ObservableCollection<DebugViewItem>();

        public void RegisterDebugViewItem(DebugViewItem itemToRegister)
        {
            Options.Add(itemToRegister);
        }
    }
}
