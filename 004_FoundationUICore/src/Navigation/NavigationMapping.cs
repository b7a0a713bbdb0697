using System;

namespace FoundationUI.Core.Navigation
{
    /// <summary>
    /// Contains a mapping between a <see cref="TViewModel"/> and a <see cref="TPage"/>.
    /// </summary>
    /// <typeparam name="TViewModel">Type of the view model</typeparam>
    /// <typeparam name="TPage">Type of the view (eg. Page)</typeparam>
    public struct NavigationMapping<TViewModel, TPage>
    {
        /// <summary>
        /// Create a new navigation mapping.
        /// </summary>
        /// <param name="viewModel">View model of the mapping</param>
        /// <param name="page">View of the mapping</param>
        public NavigationMapping(TViewModel viewModel, TPage page) : this()
        {
            // The : this() call lets the struct's auto-property backing fields be definitely
            // assigned before the setters run.
            ViewModel = viewModel;
            Page = page;
        }

        /// <summary>
        /// View model of the mapping
        /// </summary>
        public TViewModel ViewModel { get; private set; }
        /// <summary>
        /// View of the mapping
        /// </summary>
        public TPage Page { get; private set; }

        /// <summary>
        /// Convenience method to create a mapping from a view model type and a page type.
        /// </summary>
        public static NavigationMapping<Type, Type> FromTypes(Type viewModelType, Type pageType)
        {
            // As a struct, two mappings are equal when both ViewModel and Page are equal, which is
            // what HashSet relies on.
            return new NavigationMappingBuilder<Type, Type>().WithViewModel(viewModelType)
                                                             .WithPage(pageType)
                                                             .Build();
        }
    }
}
