// Stands in for Xamarin.Forms: the navigation of a NavigationPage, a stack of pages and a stack of modal pages.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }

        IReadOnlyList<Page> ModalStack { get; }

        Task PushAsync(Page page);

        Task<Page> PopAsync();

        Task PushModalAsync(Page page);

        Task<Page> PopModalAsync();
    }
}
