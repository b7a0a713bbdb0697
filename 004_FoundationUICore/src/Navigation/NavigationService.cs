/*
 * Keeps its own stack of NavigationItems alongside the platform's page stack and tells view models
 * when they are navigated to or from. Navigate and NavigateModal resolve a page for the view
 * model, apply the navigation args, bind the page and push it through NavigationOnPlatform, then
 * record an item and call NavigatedTo. BackAsync removes items itself when no platform event
 * provider was given; otherwise OnPlatformNavigationPopped does it when a pop is reported, and
 * BackModal always removes first. Normal navigations made while a modal item is on top are parked
 * in a second stack and pushed back once the modal is left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FoundationUI.Core.Patterns;

namespace FoundationUI.Core.Navigation
{
    public class NavigationService<TViewModel, TPage> : INavigationService<TViewModel>
    {
        private readonly IPlatformNavigationEventProvider _platformNavigationEventProvider;
        private readonly IResolveViewForViewModelService _resolveViewForViewModelService;
        /// <summary>
        /// Contains those navigation items which were navigated to 
        /// while modal navigation transition occured.
        /// </summary>
        /// <remarks>
        /// This is a problem since modal navigation is an asynchronus
        /// procedure. Thus view model instances which should be navigated to
        /// would be placed in NavigationStack overriding modal navigation steps.
        ///     To combat this, new navigation items will be pushed onto _elementsNavigatedToWhileModalElementOnTop
        /// where they can later be pulled back into NavigationStack when modal navigation is done.
        /// </remarks>
        private readonly Stack<NavigationItem<TViewModel>> _elementsNavigatedToWhileModalElementOnTop = new Stack<NavigationItem<TViewModel>>();

        /// <summary>
        /// platformNavigationEventProvider may be null; BackAsync then makes the navigated-from
        /// call and removes the stack item itself.
        /// </summary>
        public NavigationService(IPlatformNavigation<TPage, TViewModel> navigationOnPlatform, IPlatformNavigationEventProvider platformNavigationEventProvider, IResolveViewForViewModelService resolveViewForViewModelService)
        {
            _resolveViewForViewModelService = resolveViewForViewModelService;
            _platformNavigationEventProvider = platformNavigationEventProvider;
            NavigationStack = new Stack<NavigationItem<TViewModel>>();
            NavigationOnPlatform = navigationOnPlatform;

            InitPlatformNavigationEventProvider();
        }


        /// <summary>
        /// Contains the page which was last navigated to
        /// </summary>
        public object PageToNavigated { get; set; }

        public IPlatformNavigation<TPage, TViewModel> NavigationOnPlatform { get; set; }

        /// <summary>
        /// Holds the NavigationItems of the navigation stack.
        /// The current ViewModel is on top of the stack and can be removed from it by calling BackAsync().
        /// </summary>
        public Stack<NavigationItem<TViewModel>> NavigationStack { get; private set; }

        /// <summary>
        /// Raised with the top view model after Navigate and after each back method, unless the
        /// stack is empty.
        /// </summary>
        public event EventHandler<TViewModel> OnCurrentViewModelChanged;

        /// <summary>
        /// Without a provider there is nothing to subscribe to, and BackAsync tracks pops instead.
        /// </summary>
        private void InitPlatformNavigationEventProvider()
        {
            if (_platformNavigationEventProvider == null)
            {
                return;
            }

            _platformNavigationEventProvider.NavigationPushed += OnPlatformNavigationPushed;
            _platformNavigationEventProvider.NavigationPopped += OnPlatformNavigationPopped;
        }

        private void OnPlatformNavigationPushed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when the platform reports a pop. The top view model gets NavigateFrom while it is
        /// still on the stack, then its item is removed, which may restore a parked item. The item
        /// now on top gets NavigatedTo only if its arg or its payload is null.
        /// </summary>
        public void OnPlatformNavigationPopped(object sender, EventArgs e)
        {
            HandleOnNavigatedFrom();

            HandleRemoveCurrentNavigationItemAsItIsNavigatedFrom();

            var maybeNavigationItem = GetCurrentNavigationStackItemMaybe();
            if (!maybeNavigationItem)
            {
                return;
            }

            var navigationItem = maybeNavigationItem.Object;
            // Items whose payload is still set get no notice; Navigate clears the payload of the
            // top item, so items pushed directly by Navigate qualify.
            if (navigationItem.NavigationArg == null || navigationItem.NavigationArg.Payload == null)
            {
                NotifNewItemOnTopOfStackAboutNavigateTo();
            }
        }

        /// <summary>
        /// Example: the stack holds A (normal) and M (modal), with B parked. Popping M leaves A,
        /// whose mode is Normal, so B is pushed back and the stack becomes A, B. Had the new top
        /// been another modal item, B would stay parked. At most one parked item returns per pop,
        /// and a top item with no arg counts as non-modal.
        /// </summary>
        private void HandleRemoveCurrentNavigationItemAsItIsNavigatedFrom()
        {
            RemoveLastNavigationItemFromNavigationStack();

            var anyItemsToBePlacedBackIntoStack = _elementsNavigatedToWhileModalElementOnTop.Any();
            var maybeCurrentNavigationStackItem = GetCurrentNavigationStackItemMaybe();
            var shouldNotPlaceItemBackIntoStack = maybeCurrentNavigationStackItem.IsValid
                && maybeCurrentNavigationStackItem.Object.NavigationArg != null
                && maybeCurrentNavigationStackItem.Object.NavigationArg.IsNavigationModeModal();
            if (anyItemsToBePlacedBackIntoStack && !shouldNotPlaceItemBackIntoStack)
            {
                var elementToBePlacedBackIntoStack = _elementsNavigatedToWhileModalElementOnTop.Pop();
                NavigationStack.Push(elementToBePlacedBackIntoStack);
            }
        }

        /// <summary>
        /// The platform-driven notice passes a fresh default arg with IsInvokedByPlatform set,
        /// never the item's stored arg.
        /// </summary>
        private void NotifNewItemOnTopOfStackAboutNavigateTo()
        {
            if (!NavigationStack.Any())
            {
                return;
            }

            var maybeNavigationStackItem = GetCurrentNavigationStackItemMaybe();
            if (!maybeNavigationStackItem)
            {
                return;
            }

            var viewModel = maybeNavigationStackItem.Object.ViewModel;
            var navigationArgs = MakeSureNavigationArgIsValid(null);
            navigationArgs.IsInvokedByPlatform = true;

            HandleOnNavigateTo(viewModel, navigationArgs);
        }

        /// <summary>
        /// Uses the caller's arg as given, so a null arg means no toolbar item and no wrapping.
        /// </summary>
        private void HandleNavigateOnPlatform(TViewModel viewModel, BaseNavigationArgs navigationArgs)
        {
            var pageToNavigateTo = (TPage)_resolveViewForViewModelService.CreateForViewModel<TPage, TViewModel>(viewModel);
            pageToNavigateTo = (TPage)ProcessNavigationArgs(navigationArgs, pageToNavigateTo);

            // Only normal navigation records the page here; NavigateModal leaves the previous
            // value.
            PageToNavigated = pageToNavigateTo;
            NavigateOnPlatform(pageToNavigateTo, viewModel);
        }

        /// <summary>
        /// The toolbar item is added to the bare page before any wrapping, so it belongs to the
        /// inner page rather than to the NavigationPage. NavigationFeature.Navigator replaces the
        /// page with the NavigationPage from WrapPageInNavigationRoot, and None keeps the page.
        /// </summary>
        private object ProcessNavigationArgs(BaseNavigationArgs navigationArgs, object pageToNavigateTo)
        {
            if (navigationArgs == null)
            {
                return pageToNavigateTo;
            }

            NavigationOnPlatform.ProcessToolbarItemForPage(navigationArgs.ToolbarItem, (TPage)pageToNavigateTo);

            switch (navigationArgs.NavigationFeature)
            {
                case NavigationFeature.None:
                    break;
                case NavigationFeature.Navigator:
                    pageToNavigateTo = NavigationOnPlatform.WrapPageInNavigationRoot((TPage)pageToNavigateTo);
                    break;
            }
            return pageToNavigateTo;
        }

        /// <summary>
        /// View models that don't implement INavigateable get no call.
        /// </summary>
        private static void HandleOnNavigateTo(TViewModel viewModel, BaseNavigationArgs navigateArg)
        {
            var viewModelNavigateable = viewModel as INavigateable;
            viewModelNavigateable?.NavigatedTo(navigateArg);
        }

        /// <summary>
        /// Clears the payload of whatever item is on top after the push, which lets
        /// OnPlatformNavigationPopped notify that item when a later pop uncovers it.
        /// </summary>
        private void ResetNavigationArgAfterNavigateableViewModelProcessedIt()
        {
            var maybeNavigationItem = GetCurrentNavigationStackItemMaybe();
            if (!maybeNavigationItem)
            {
                return;
            }

            var navigationArg = maybeNavigationItem.Object.NavigationArg;
            if (navigationArg == null)
            {
                return;
            }

            navigationArg.Payload = null;
        }

        public void Navigate(TViewModel viewModel)
        {
            Navigate(viewModel, null);
        }

        /// <summary>
        /// The order matters: the platform push happens before the item is recorded, and the arg is
        /// only defaulted afterwards, so the page is built from the caller's raw arg. The mode is
        /// forced to Normal whatever the caller set. If a modal item is on top, the new item is
        /// parked, so the top item, and with it the reported view model and the cleared payload, is
        /// still the modal one.
        /// </summary>
        public void Navigate(TViewModel viewModel, BaseNavigationArgs navigationArg)
        {
            HandleNavigateOnPlatform(viewModel, navigationArg);

            navigationArg = MakeSureNavigationArgIsValid(navigationArg);
            navigationArg.NavigationMode = NavigationMode.Normal;
            HandleNavigationItemFromViewModel(viewModel, navigationArg);

            HandleOnNavigateTo(viewModel, navigationArg);
            ResetNavigationArgAfterNavigateableViewModelProcessedIt();
            NotifyCurrentViewModelChanged();
        }

        /// <summary>
        /// A null arg becomes a default one built by BaseNavigationArgsBuilder. A non-null arg is
        /// returned as the same object, so setting the mode afterwards changes the caller's
        /// instance.
        /// </summary>
        private static BaseNavigationArgs MakeSureNavigationArgIsValid(BaseNavigationArgs navigationArg)
        {
            if (navigationArg == null)
            {
                navigationArg = new BaseNavigationArgsBuilder().BuildBase();
            }
            return navigationArg;
        }

        /// <summary>
        /// Translates a view model and navigation arg into a NavigationItem.
        /// This must be done by the library since the library user will only define
        /// a view model and not which other view models should be resolved when 
        /// BackAsync() is executed.
        /// </summary>
        /// <param name="viewModel">View model which will be navigated to</param>
        /// <param name="navigationArg">View model specific logic</param>
        private void HandleNavigationItemFromViewModel(TViewModel viewModel, BaseNavigationArgs navigationArg)
        {
            var navigationItem = new NavigationItemBuilder<TViewModel>()
                                    .WithViewModel(viewModel)
                                    .WithNavigationArg(navigationArg)
                                    .Build();

            AddToNavigationStack(navigationItem);
        }

        /// <summary>
        /// The item has no NavigationArg, so AddToNavigationStack always puts it on the main stack,
        /// even above a modal item.
        /// </summary>
        public void AddToNavigationStack(TViewModel viewModel)
        {
            var navigationItem = new NavigationItemBuilder<TViewModel>()
                                    .WithViewModel(viewModel)
            .Build();

            AddToNavigationStack(navigationItem);
        }

        /// <summary>
        /// An item is parked only when the current top was reached modally and the new item has an
        /// arg with a non-modal mode; modal items and items without an arg always go on the main
        /// stack. Example: with M (modal) on top, pushing B (normal) parks B, while pushing M2
        /// (modal) stacks M2 on M.
        /// </summary>
        public void AddToNavigationStack(NavigationItem<TViewModel> navigationItem)
        {
            var maybeNavigationMode = GetNavigationModeUsedToNavigateToCurrentViewModel();
            var isCurrentViewModelNavigatedModal = maybeNavigationMode.Object == NavigationMode.Modal;
            var isViewModelToBeNavigatedNormal = navigationItem.NavigationArg != null && !navigationItem.NavigationArg.IsNavigationModeModal();
            if (maybeNavigationMode.IsValid && isCurrentViewModelNavigatedModal && isViewModelToBeNavigatedNormal)
            {
                _elementsNavigatedToWhileModalElementOnTop.Push(navigationItem);
            }
            else
            {
                NavigationStack.Push(navigationItem);
            }
        }

        public void NavigateModal(TViewModel viewModel)
        {
            NavigateModal(viewModel, null);
        }

        /// <summary>
        /// Unlike Navigate, this neither clears the item's payload nor raises the change event. The
        /// mode is set to Modal, so the item is never parked.
        /// </summary>
        public void NavigateModal(TViewModel viewModel, BaseNavigationArgs navigateArg)
        {
            HandleNavigateModal(viewModel, navigateArg);

            navigateArg = MakeSureNavigationArgIsValid(navigateArg);
            navigateArg.NavigationMode = NavigationMode.Modal;
            HandleNavigationItemFromViewModel(viewModel, navigateArg);

            HandleOnNavigateTo(viewModel, navigateArg);
        }

        private void HandleNavigateModal(TViewModel viewModel, BaseNavigationArgs navigateArgs)
        {
            var pageToNavigateTo = (TPage)_resolveViewForViewModelService.CreateForViewModel<TPage, TViewModel>(viewModel);
            pageToNavigateTo = (TPage)ProcessNavigationArgs(navigateArgs, pageToNavigateTo);

            NavigateOnPlatform(pageToNavigateTo, viewModel, modal: true);
        }

        /// <summary>
        /// The binding context is set before the push. The returned platform tasks are not awaited,
        /// so this returns before the platform transition has finished.
        /// </summary>
        public virtual void NavigateOnPlatform(TPage page, TViewModel vm, bool modal = false)
        {
            NavigationOnPlatform.ProcessBindingContext(page, vm);
            if (modal)
            {
                NavigationOnPlatform.NavigateModalAsync(page);
            }
            else
            {
                NavigationOnPlatform.NavigateAsync(page);
            }
        }

        /// <summary>
        /// Without a provider, NavigateFrom runs before the platform pop and the item is removed
        /// after it; with one, both happen in OnPlatformNavigationPopped when the pop is reported.
        /// </summary>
        public virtual async Task BackAsync()
        {
            if (_platformNavigationEventProvider == null)
            {
                HandleOnNavigatedFrom();
            }
            await NavigationOnPlatform.Back();
            if (_platformNavigationEventProvider == null)
            {
                HandleRemoveCurrentNavigationItemAsItIsNavigatedFrom();
            }

            NotifyCurrentViewModelChanged();
        }

        private void NotifyCurrentViewModelChanged()
        {
            var maybeCurrentViewModel = GetCurrentViewModelMaybe();
            if (!maybeCurrentViewModel)
            {
                return;
            }

            OnNotifyCurrentViewModelChanged(maybeCurrentViewModel.Object);
        }

        /// <summary>
        /// After going back, the new top view model gets NavigatedTo with the caller's args, which
        /// may be null, and the change event is raised a second time.
        /// </summary>
        public virtual async Task BackAsync(BaseNavigationArgs args)
        {
            await BackAsync();
            HandleNavigateToAfterNavigatingBack(args);
            NotifyCurrentViewModelChanged();
        }

        private void HandleNavigateToAfterNavigatingBack(BaseNavigationArgs args)
        {
            var maybeNavigationItem = GetCurrentNavigationStackItemMaybe();
            if (!maybeNavigationItem)
            {
                return;
            }
            HandleOnNavigateTo(maybeNavigationItem.Object.ViewModel, args);
        }

        /// <summary>
        /// An empty stack yields an invalid Maybe; otherwise the top item is wrapped without being
        /// popped.
        /// </summary>
        private Maybe<NavigationItem<TViewModel>> GetCurrentNavigationStackItemMaybe()
        {
            if (!NavigationStack.Any())
            {
                return new MaybeBuilder<NavigationItem<TViewModel>>().Build();
            }

            return new MaybeBuilder<NavigationItem<TViewModel>>().WithIsValid(true)
                                                                  .WithWrappedObject(NavigationStack.Peek())
                                                                  .Build();
        }

        public Maybe<TViewModel> GetCurrentViewModelMaybe()
        {
            if (!NavigationStack.Any())
            {
                return new MaybeBuilder<TViewModel>().Build();
            }

            var navigationItem = NavigationStack.Peek();

            return new MaybeBuilder<TViewModel>().WithIsValid(true)
                                                 .WithWrappedObject(navigationItem.ViewModel)
                                                 .Build();
        }

        /// <summary>
        /// The result is invalid when the stack is empty or the top item has no arg, as with items
        /// added through AddToNavigationStack(TViewModel).
        /// </summary>
        public Maybe<NavigationMode> GetNavigationModeUsedToNavigateToCurrentViewModel()
        {
            var maybeNavigationStackItem = GetCurrentNavigationStackItemMaybe();
            if (!maybeNavigationStackItem)
            {
                return new MaybeBuilder<NavigationMode>().Build();
            }

            var navigationArg = maybeNavigationStackItem.Object.NavigationArg;
            if (navigationArg == null)
            {
                return new MaybeBuilder<NavigationMode>().Build();
            }

            var navigationMode = navigationArg.NavigationMode;

            return new MaybeBuilder<NavigationMode>().WithIsValid(true)
                                                     .WithWrappedObject(navigationMode)
                                                     .Build();
        }

        private void HandleOnNavigatedFrom()
        {
            if (!NavigationStack.Any())
            {
                return;
            }

            // Stack<T> enumerates from the most recently pushed item, so First() is the top item,
            // the view model being left; it receives a null arg.
            var navigatedFromViewModel = NavigationStack.First().ViewModel as INavigateable;
            navigatedFromViewModel?.NavigateFrom(null);
        }

        private void OnNotifyCurrentViewModelChanged(TViewModel viewModel)
        {
            OnCurrentViewModelChanged?.Invoke(this, viewModel);
        }

        private void RemoveLastNavigationItemFromNavigationStack()
        {
            if (!NavigationStack.Any())
            {
                return;
            }

            NavigationStack.Pop();
        }

        /// <summary>
        /// Unlike BackAsync, the item is removed from this stack before the platform pop, whether
        /// or not a provider exists, and no NavigateFrom call is made.
        /// </summary>
        public virtual async Task BackModal()
        {
            HandleRemoveCurrentNavigationItemAsItIsNavigatedFrom();
            await NavigationOnPlatform.BackModal();

            NotifyCurrentViewModelChanged();
        }

        /// <summary>
        /// Works like BackAsync(args) but for a modal page: NavigatedTo gets the caller's args,
        /// then the change event is raised a second time.
        /// </summary>
        public virtual async Task BackModal(BaseNavigationArgs args)
        {
            await BackModal();
            HandleNavigateToAfterNavigatingBack(args);
            NotifyCurrentViewModelChanged();
        }
    }
}
