using System.Collections.Generic;
using System.Linq;
using FoundationUI.Core.MVVM;
using FoundationUI.Core.Navigation;
using FoundationUI.Core.ViewModel;
using Xamarin.Forms;

namespace FoundationUI.Core.Views.MainDrawer {
    /// <summary>
    ///     ViewModel to manage MasterPage and DetailPage
    /// </summary>
    public class MainDrawerPageViewModel : PropertyChangedHandlerBase {
        private readonly ICommandFactoryService _commandFactoryService;
        private readonly INavigationService<PropertyChangedHandlerBase> _navigationService;
        private readonly IPlatformNavigationProvider _platformNavigationProvider;
        private readonly IFormsPageCache _formsPageCache;

        /// <summary>
        /// ViewModel with information to BurgerHeader Control (all drawerItems and the selected one and if drawer is visible or not).
        /// </summary>
        private MasterPageViewModel _masterPageViewModel;
        private object _detailPage;
        private bool _showMasterPage;
        private string _title;

        /// <summary>
        /// Returns the MasterPage which is shown in the left side of the MDP.
        /// Offers the title and icon of all available MasterPageItems.
        /// </summary>
        public MasterPageViewModel MasterPageViewModel
        {
            get { return _masterPageViewModel; }
            set { SetValue(ref _masterPageViewModel, value); }
        }
        public object DetailPage {
            get { return _detailPage; }
            set { SetValue(ref _detailPage, value); }
        }
        /// <summary>
        /// Shows or hides MasterPage(DrawerPage) of the current MDP.
        /// </summary>
        public bool ShowMasterPage {
            get { return _showMasterPage; }
            set { SetValue(ref _showMasterPage, value); }
        }
        /// <summary>
        /// Title of the currently selected Drawer Item.
        /// </summary>
        public string Title {
            get { return _title; }
            set { SetValue(ref _title, value); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationService">NavigationService needed to get the BasePageModel</param>
        /// <param name="commandFactoryService">Service to create Commands based on Actions and Funcs.</param>
        /// <param name="platformNavigationProvider">Provider that receives the currently shown navigation page.</param>
        /// <param name="formsPageCache">Cache that provides the navigation page for a ViewModel.</param>
        public MainDrawerPageViewModel(
            INavigationService<PropertyChangedHandlerBase> navigationService,
            ICommandFactoryService commandFactoryService,
            IPlatformNavigationProvider platformNavigationProvider,
            IFormsPageCache formsPageCache) {

            _platformNavigationProvider = platformNavigationProvider;
            _formsPageCache = formsPageCache;
            _commandFactoryService = commandFactoryService;
            _navigationService = navigationService;
        }

        /// <summary>
        /// Init all MaterPageItems.
        /// </summary>
        /// <param name="masterPageItems">All available drawerItems. Two types are possible:
        ///  1.) "Official" drawerItems, which are mandatory provided and must be a ViewModel. (Home, Cart, Search, etc.).
        ///  2.) Other additional PageItems, which are added in a global DrawerPageItems list, were it is possible to define additional items (Like Settings, HelpAndFeedback, Imprint).
        ///      So several Apps can benefit of that items.
        ///  Both lists are defined as DrawerPageViewModel in DI.
        /// </param>
        public void InitMasterPageItems(IEnumerable<MasterPageItem> masterPageItems) {
            // First throws InvalidOperationException on an empty sequence, so at least one item is
            // required. That first item becomes the initial selection.
            MasterPageViewModel = new MasterPageViewModelBuilder()
                .WithMasterPageItems(masterPageItems)
                .WithSelectedItem(System.Linq.Enumerable.First(masterPageItems))
                .WithListenerForSelectedItem(OnSelectedItemChanged)
                .WithCommandFactoryService(_commandFactoryService)
                .Build();

            MasterPageViewModel.SelectedMasterPageItemChanged += OnSelectedItemChanged;

            // NavigatedTo runs only after the detail page and the current navigation have been
            // set.
            var currentPageItem = MasterPageViewModel.SelectedItem;
            SetDetailPage(currentPageItem);
            // This does nothing if the item is already IsSelected, so an item that arrives
            // selected gets no Title and no NavigatedTo here.
            SelectMasterPageItem(currentPageItem);
            InitSelectedItem();
        }
        /// <summary>
        /// An item already flagged IsSelected is preferred, otherwise the first item. The match is
        /// by Title, so with duplicate titles the first item carrying that title wins.
        /// </summary>
        private void InitSelectedItem() {
            var masterPageItems = MasterPageViewModel.MasterPageItems;
            var selectedItem = System.Linq.Enumerable.FirstOrDefault(masterPageItems, item => item.IsSelected);
            if (selectedItem == null) {
                MasterPageViewModel.SelectedItem = System.Linq.Enumerable.FirstOrDefault(MasterPageViewModel.MasterPageItems);
            }
            else {
                MasterPageViewModel.SelectedItem = System.Linq.Enumerable.FirstOrDefault(
                    MasterPageViewModel.MasterPageItems,
                    item => Equals(item.Title, selectedItem.Title));
            }
        }

        /// <summary>
        /// The event argument is ignored and SelectedItem is read instead. The order is: close the
        /// drawer, send NavigateFrom to the old selection, then show and select the new item.
        /// </summary>
        private void OnSelectedItemChanged(object sender, MasterPageItem e) {
            HideMasterPage();
            var pageItems = this.MasterPageViewModel.MasterPageItems;
            var selectedPageItem = MasterPageViewModel.SelectedItem;
            ResetSelectionStateOfPreviousSelectedItems(pageItems, selectedPageItem);
            SetDetailPage(selectedPageItem);
            SelectMasterPageItem(selectedPageItem);
        }

        /// <summary>
        /// selectedPageItem must not be null, because its ViewModel is looked up in the page cache.
        /// </summary>
        private void SetDetailPage(MasterPageItem selectedPageItem) {
            // Update the navigation stack.
            var destinationPage = _formsPageCache.GetNavigationPageForViewModel(selectedPageItem.ViewModel);
            DetailPage = destinationPage;
            // The provider receives the same page that is bound as DetailPage, so the two stay in
            // step.
            _platformNavigationProvider.SetCurrentNavigation(destinationPage);
        }

        private void HideMasterPage() {
            ShowMasterPage = false;
        }

        private void SelectMasterPageItem(MasterPageItem pageToBeSelected) {
            // Don't do this twice.
            // >>> This is kind of a bad idea, because it can happen, that some changes happen in NavigatedTo methods while re-rendering.
            if (pageToBeSelected == null || pageToBeSelected.IsSelected) {
                return;
            }
            // The item is marked selected before anyone is notified, so a re-entrant call for the
            // same item returns at the check above.
            pageToBeSelected.IsSelected = true;
            Title = pageToBeSelected.Title;
            // notify VM, that it was selected, if it implements INavigatable
            var navigateableViewModel = pageToBeSelected.ViewModel as INavigateable;
            if (navigateableViewModel != null) {
                // Only INavigateable view models get NavigatedTo(null) and are pushed onto the
                // navigation stack; other items are only shown.
                navigateableViewModel.NavigatedTo(null);
                _navigationService.AddToNavigationStack(pageToBeSelected.ViewModel);
            }
        }

        /// <summary>
        /// A null list is a no-op. Every selected item other than the new one gets
        /// NavigateFrom(null) before its flag is cleared, so a repeated call finds nothing to
        /// leave.
        /// </summary>
        private static void ResetSelectionStateOfPreviousSelectedItems(IEnumerable<MasterPageItem> masterPageItems, MasterPageItem pageItemToSelect) {
            if (masterPageItems == null) {
                return;
            }
            // reset selection state of previous selected items
            var itemsToDeselect = System.Linq.Enumerable.Where(masterPageItems, item => !Equals(item, pageItemToSelect))
                .Where(item => item.IsSelected);
            foreach (var item in itemsToDeselect) {
                var notifiedPageItem = item.ViewModel as INavigateable;
                if (notifiedPageItem != null) {
                    notifiedPageItem.NavigateFrom(null);
                }
                item.IsSelected = false;
            }
        }
    }
}
