/*
 * Collects a view model and a page through chained With calls, each returning the same builder,
 * then passes both to a new NavigationMapping.
 */
namespace FoundationUI.Core.Navigation
{
    public class NavigationMappingBuilder<TViewModel, TPage>
    {
        private TViewModel _viewModel;
        private TPage _page;

        public NavigationMappingBuilder<TViewModel, TPage> WithViewModel(TViewModel viewModel)
        {
            _viewModel = viewModel;
            return this;
        }

        public NavigationMappingBuilder<TViewModel, TPage> WithPage(TPage page)
        {
            _page = page;
            return this;
        }

        public NavigationMapping<TViewModel, TPage> Build()
        {
            // Each call makes a new mapping from the current values.
            return new NavigationMapping<TViewModel, TPage>(_viewModel, _page);
        }
    }
}
