/*
 * Looks up a page, or a page wrapped for navigation, for a given view model, and returns it as
 * object.
 */
using FoundationUI.Core.ViewModel;
using Xamarin.Forms;

namespace FoundationUI.Core.Navigation
{
    public interface IFormsPageCache
    {
        object GetPageForViewModel(PropertyChangedHandlerBase viewModel);

        object GetNavigationPageForViewModel(PropertyChangedHandlerBase viewModel);
    }
}
