/*
 * Exposes debug view items as an observable collection that bound views can track, plus a method
 * to register new items.
 */
using System.Collections.ObjectModel;
using FoundationUI.Core.Models;

namespace FoundationUI.Core.Views.DebugView
{
    public interface IDebugViewItemService
    {
        ObservableCollection<DebugViewItem> Options { get; }

        void RegisterDebugViewItem(DebugViewItem itemToRegister);
    }
}
