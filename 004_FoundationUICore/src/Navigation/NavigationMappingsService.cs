/*
 * Seeds the view-for-view-model resolver with the framework's own view model to page mappings as
 * soon as it is constructed, and passes further mappings from callers on to the same resolver. It
 * holds no mappings itself, and all lookups happen in the resolver.
 */
using System;
using System.Collections.Generic;
using FoundationUI.Core.Views.DebugView;
using FoundationUI.Core.ViewModel.DeviceMock;
using FoundationUI.Core.Views;
using FoundationUI.Core.Views.DeviceMock;

namespace FoundationUI.Core.Navigation
{
    internal class NavigationMappingsService : INavigationMappingsService
    {
        private readonly IResolveViewForViewModelService _resolveViewForViewModelService;

        public NavigationMappingsService(IResolveViewForViewModelService resolveViewForViewModelService)
        {
            _resolveViewForViewModelService = resolveViewForViewModelService;
            InitializeNavigationMappings();
        }

        /// <summary>
        /// Initializes the navigation mappings for the framework's own view models.
        /// </summary>
        private void InitializeNavigationMappings()
        {
            // DeviceMockViewModel reuses DebugPage and three mock view models share
            // DisplayMockPropertyPage. One page type can back several view models, but the
            // resolver uses the first mapping it enumerates for a view model type.
            var navigationMappings = new HashSet<NavigationMapping<Type, Type>>
            {
                NavigationMapping<Type, Type>.FromTypes(typeof(DebugViewModel), typeof(DebugPage)),
                NavigationMapping<Type, Type>.FromTypes(typeof(ViewModel.LogViewModel), typeof(LogPage)),
                NavigationMapping<Type, Type>.FromTypes(typeof(DeviceMockViewModel), typeof(DebugPage)),
                NavigationMapping<Type, Type>.FromTypes(typeof(GeneralInfoViewModel), typeof(DisplayMockPropertyPage)),
                NavigationMapping<Type, Type>.FromTypes(typeof(ActiveProgramInfoViewModel), typeof(DisplayMockPropertyPage)),
                NavigationMapping<Type, Type>.FromTypes(typeof(ConfigurationViewModel), typeof(DisplayMockPropertyPage)),
            };

            _resolveViewForViewModelService.AddMappings(navigationMappings);
        }

        public void RegisterMappings(IEnumerable<NavigationMapping<Type, Type>> mappingsToRegister)
        {
            _resolveViewForViewModelService.AddMappings(mappingsToRegister);
        }

        /// <summary>
        /// Adding a second mapping for a view model type that is already mapped does not replace
        /// the first; both stay in the resolver's set.
        /// </summary>
        public void RegisterMapping(NavigationMapping<Type, Type> mappingToRegister)
        {
            _resolveViewForViewModelService.AddMapping(mappingToRegister);
        }
    }
}
