/*
 * Callbacks a navigable object receives when navigated to and from, each carrying navigation
 * arguments.
 */
namespace FoundationUI.Core.Navigation
{
    public interface INavigateable
    {
        void NavigatedTo(BaseNavigationArgs arg);
        void NavigateFrom(BaseNavigationArgs arg);
    }
}
