/*
 * Accepts view and view-model type mappings singly or in bulk, and creates a view object for a
 * given view model.
 */
using System;
using System.Collections.Generic;

namespace FoundationUI.Core.Navigation
{
    public interface IResolveViewForViewModelService
    {
        void AddMapping(NavigationMapping<Type, Type> navigationMapping);

        void AddMappings(IEnumerable<NavigationMapping<Type, Type>> mappings);

        object CreateForViewModel<TView, TViewModel>(TViewModel viewModel);
    }
}
