/*
 * Declares navigation features and modes plus a view-model-centred navigation contract offering
 * normal and modal pushes, async back steps, and an event raised when the current view model
 * changes.
 */
using System.Threading.Tasks;
using FoundationUI.Core.Patterns;
using Xamarin.Forms;

namespace FoundationUI.Core.Navigation
{
    public enum NavigationFeature
    {
        None,
        Navigator
    }

    public enum NavigationMode
    {
        None,
        Normal,
        Modal
    }

    public interface INavigationService<TViewModel>
    {
        object PageToNavigated { get; set; }

        void AddToNavigationStack(TViewModel viewModel);

        void Navigate(TViewModel viewModel);

        void Navigate(TViewModel viewModel, BaseNavigationArgs navigationArg);

        void NavigateModal(TViewModel viewModel);

        void NavigateModal(TViewModel viewModel, BaseNavigationArgs navigateArg);

        Task BackAsync();

        Task BackAsync(BaseNavigationArgs navigateArgs);

        Task BackModal();

        Task BackModal(BaseNavigationArgs navigateArgs);

        /// <summary>
        /// The result is wrapped in Maybe, so callers must handle the case where there is no
        /// current view model.
        /// </summary>
        Maybe<TViewModel> GetCurrentViewModelMaybe();

        event System.EventHandler<TViewModel> OnCurrentViewModelChanged;

        Maybe<NavigationMode> GetNavigationModeUsedToNavigateToCurrentViewModel();
    }
}
