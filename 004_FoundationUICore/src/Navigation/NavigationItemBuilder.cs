/*
 * Collects a view model and navigation args through chained With calls and builds a
 * NavigationItem; anything not set stays at its default, so the args are null.
 */
namespace FoundationUI.Core.Navigation
{
    public class NavigationItemBuilder<TViewModel>
    {
        private TViewModel _viewModel;
        private BaseNavigationArgs _navigationArg;

        public NavigationItemBuilder<TViewModel> WithViewModel(TViewModel viewModel)
        {
            _viewModel = viewModel;
            return this;
        }

        public NavigationItemBuilder<TViewModel> WithNavigationArg(BaseNavigationArgs navigationArg)
        {
            _navigationArg = navigationArg;
            return this;
        }

        public NavigationItem<TViewModel> Build()
        {
            // The constructor takes the view model, and the initializer then sets NavigationArg.
            return new NavigationItem<TViewModel>(_viewModel) { NavigationArg = _navigationArg };
        }
    }
}
