/*
 * Adapts Xamarin.Forms navigation to IPlatformNavigation: it keeps the current NavigationPage and
 * its INavigation, and pushes or pops pages on that INavigation. SetCurrentNavigation has to run
 * first; it hands the NavigationPage to the event wrapper, stores it and raises
 * NavigationPageChanged. The other navigation members work on the stored INavigation, and
 * NavigateAsync logs and returns a completed task when it is not set yet. Problems are written to
 * the logger's file output rather than thrown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Foundation.Core.BusinessLayer.Logger;
using FoundationUI.Core.Patterns;
using FoundationUI.Core.ViewModel;
using Xamarin.Forms;

namespace FoundationUI.Core.Navigation
{
    public class FormsNavigationWrapper : IPlatformNavigation<Page, PropertyChangedHandlerBase>, IPlatformNavigationProvider
    {
        private const string LogTag = "FormsNavigationService";

        private NavigationPage _navigationPage;
        private INavigation _navigation;
        private readonly IFormsNavigationEventWrapper _formsNavigationEventWrapper;
        private readonly ILogger _logger;

        /// <summary>
        /// Holds INavigation which is active before modal navigation occurs.
        /// </summary>
        private INavigation _previousNavigationToBeRestoredAfterModalNavigation;


        public event EventHandler<Page> NavigationPageChanged;


        public FormsNavigationWrapper(IFormsNavigationEventWrapper formsNavigationEventWrapper, ILogger logger)
        {
            _formsNavigationEventWrapper = formsNavigationEventWrapper;
            _logger = logger;
        }

        /// <summary>
        /// Wraps the page in a styled NavigationPage and makes that the current navigation; the
        /// cast holds because the static wrapper always creates a NavigationPage.
        /// </summary>
        public void SetCurrentNavigation(Page pageToBeWrappedByNavigationPage)
        {
            var wrappedNavigationPage = WrapPageInNavigationRoot(pageToBeWrappedByNavigationPage);
            SetCurrentNavigation((NavigationPage)wrappedNavigationPage);
        }

        public NavigationPage GetCurrentNavigationPage()
        {
            return _navigationPage;
        }

        public object WrapPageInNavigationRoot(Page pageToBeWrappedByNavigationPage)
        {
            return WrapPageInNavigationRoot_Static(pageToBeWrappedByNavigationPage);
        }

        /// <summary>
        /// This can be called without an instance; the bar gets a white background and black text.
        /// </summary>
        public static object WrapPageInNavigationRoot_Static(Page pageToBeWrappedByNavigationPage)
        {
            return new NavigationPage(pageToBeWrappedByNavigationPage)
            {
                BarBackgroundColor = Color.White,
                BarTextColor = Color.Black
            };
        }

        /// <summary>
        /// A null toolbarArgs adds nothing; otherwise one item is added with no icon, default order
        /// and priority 0.
        /// </summary>
        public void ProcessToolbarItemForPage(ToolbarArgs toolbarArgs, Page page)
        {
            if (toolbarArgs == null)
            {
                return;
            }

            page.ToolbarItems.Add(new ToolbarItem(toolbarArgs.Title, string.Empty, toolbarArgs.Activated, ToolbarItemOrder.Default, 0));
        }

        /// <summary>
        /// Anything that isn't a NavigationPage becomes null through the as cast, and the overload
        /// below then logs it and ignores it.
        /// </summary>
        public void SetCurrentNavigation(object navigationPage)
        {
            SetCurrentNavigation(navigationPage as NavigationPage);
        }

        public void SetCurrentNavigation(NavigationPage navigationPage)
        {
            if (navigationPage == null)
            {
                _logger.File(LogTag, "[Error] Navigation page is not valid");
                return;
            }

            // The event wrapper is set up before the fields change and before listeners are
            // notified.
            _formsNavigationEventWrapper.SetupFromNavigationPage(navigationPage);

            _navigationPage = navigationPage;
            _navigation = navigationPage.Navigation;

            OnNavigationPageChanged(_navigationPage);
        }

        public Task NavigateAsync(Page page)
        {
            if (_navigation == null)
            {
                _logger.File(LogTag, "[Error] Cannot navigate, navigation object not set (yet)");
                // Returning a completed task lets callers await the call even when nothing was
                // pushed.
                return Task.FromResult(0);
            }

            return _navigation.PushAsync(page);
        }

        public Task NavigateModalAsync(Page page)
        {
            return _navigation.PushModalAsync(page);
        }

        public void ProcessBindingContext(Page page, PropertyChangedHandlerBase viewModel)
        {
            page.BindingContext = viewModel;
        }

        public Task Back()
        {
            // An empty stack logs a warning and returns a completed task instead of popping.
            if (!_navigation.NavigationStack.Any())
            {
                _logger.File(LogTag, "[Warning] Cannot navigate back");
                return Task.Delay(0);
            }

            return _navigation.PopAsync();
        }

        public Task BackModal()
        {
            if (!_navigation.ModalStack.Any())
            {
                _logger.File(LogTag, "[Warning] Cannot navigate back modal");
                return Task.Delay(0);
            }

            return _navigation.PopModalAsync();
        }

        /// <summary>
        /// Xamarin.Forms lists NavigationStack from root to top, so Last() is the visible page; an
        /// empty stack gives an invalid Maybe.
        /// </summary>
        public Maybe<Page> CurrentPageOnNavigationStack()
        {
            var navigationStack = _navigation.NavigationStack;
            if (!navigationStack.Any())
            {
                return Maybe<Page>.CreateNonValid();
            }

            return new MaybeBuilder<Page>().WithWrappedObject(navigationStack.Last())
                                           .WithIsValid(true)
                                           .Build();
        }

        private void OnNavigationPageChanged(Page navigationPage)
        {
            NavigationPageChanged?.Invoke(this, navigationPage);
        }
    }
}
