/*
 * Stores view model to page type mappings and creates a new page instance for a view model by
 * finding its mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FoundationUI.Core.Navigation
{
    public class ResolveViewForViewModelService : IResolveViewForViewModelService
    {
        public HashSet<NavigationMapping<Type, Type>> Mappings { get; private set; }

        public ResolveViewForViewModelService()
        {
            Mappings = new HashSet<NavigationMapping<Type, Type>>();
        }

        public void AddMapping(NavigationMapping<Type, Type> navigationMapping)
        {
            Mappings.Add(navigationMapping);
        }

        public void AddMappings(IEnumerable<NavigationMapping<Type, Type>> mappings)
        {
            if (mappings == null)
            {
                return;
            }

            foreach (var navigationMapping in mappings)
            {
                AddMapping(navigationMapping);
            }
        }

        public object CreateForViewModel<TView, TViewModel>(TViewModel viewModel)
        {
            // Matches only the exact runtime type, not base types. With no match, FirstOrDefault
            // returns a default mapping whose Page is null, so default(TView) is returned.
            var mapping = Mappings.FirstOrDefault(mapping_ => viewModel.GetType() == mapping_.ViewModel);
            var pageType = mapping.Page;
            // Activator needs a public parameterless constructor on the page type.
            return pageType == null ? default(TView) : (TView)Activator.CreateInstance(pageType);
        }
    }
}
