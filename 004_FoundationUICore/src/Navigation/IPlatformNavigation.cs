/*
 * Platform-level navigation contract, generic over page and view model types, covering async
 * normal and modal push and pop, binding-context setup, toolbar items and wrapping a page as a
 * navigation root.
 */
using System.Threading.Tasks;
using FoundationUI.Core.Navigation;
using FoundationUI.Core.Patterns;
using Xamarin.Forms;


namespace FoundationUI.Core.Navigation
{
    public interface IPlatformNavigation<TPage, TViewModel>
    {
        Task NavigateAsync(TPage page);

        Task NavigateModalAsync(TPage page);

        void ProcessBindingContext(TPage page, TViewModel viewModel);

        Task Back();

        Task BackModal();

        Maybe<TPage> CurrentPageOnNavigationStack();

        object WrapPageInNavigationRoot(TPage pageToBeWrappedByNavigationPage);    

        void ProcessToolbarItemForPage(ToolbarArgs toolbarArgs, TPage page);
    }    
}
