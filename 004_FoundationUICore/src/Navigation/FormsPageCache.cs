/*
 * Keeps one page per view model type and hands it back, rebound to the given view model, on later
 * requests. New pages come from the view-for-view-model resolver.
 */
using System;
using System.Collections.Generic;
using FoundationUI.Core.ViewModel;
using Xamarin.Forms;

namespace FoundationUI.Core.Navigation
{
    public class FormsPageCache : IFormsPageCache
    {
        private readonly IResolveViewForViewModelService _resolveViewForViewModelService;
        private readonly IDictionary<Type, Page> _reusablePages = new Dictionary<Type, Page>();

        public FormsPageCache(IResolveViewForViewModelService resolveViewForViewModelService)
        {
            _resolveViewForViewModelService = resolveViewForViewModelService;
        }

        public object GetPageForViewModel(PropertyChangedHandlerBase viewModel)
        {
            Page page;
            // Reuse is keyed by the runtime type, so two instances of one view model class share
            // the same page and the later call rebinds it.
            if (_reusablePages.TryGetValue(viewModel.GetType(), out page))
            {
                page.BindingContext = viewModel;
                return page;
            }

            page = (Page)_resolveViewForViewModelService.CreateForViewModel<Page, PropertyChangedHandlerBase>(viewModel);
            page.BindingContext = viewModel; 
            _reusablePages.Add(viewModel.GetType(), page);

            return page;
        }

        public object GetNavigationPageForViewModel(PropertyChangedHandlerBase viewModel)
        {
            // Each call makes a new NavigationPage around the cached page.
            return new NavigationPage((Page)GetPageForViewModel(viewModel));
        }
    }
}
