using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using FoundationUI.Core.MVVM;
using FoundationUI.Core.ViewModel;

namespace FoundationUI.Core.Views.MainDrawer {
    /// <summary>
    /// ViewModel for the MasterPage of a MasterDetailPage. 
    /// </summary>
    public class MasterPageViewModel : PropertyChangedHandlerBase {
        private const string DefaultDrawerImage = "ic_nav_drawer_main.png";

        private readonly ICommandFactoryService _commandFactoryService;

        private IEnumerable<MasterPageItem> _masterPageItems;
        private string _burgerLogoImage;
        private bool _burgerLogoImageIsVisible;
        private MasterPageItem _selectedItem;
        private ICommand _masterPageItemSelectedCommand;
        /// <summary>
        /// List of all AvailableMasterPageItems in the HamburgerDrawerPage.
        /// </summary>
        public IEnumerable<MasterPageItem> MasterPageItems {
            get { return _masterPageItems; }
            set { SetValue(ref _masterPageItems, value); }
        }

        /// <summary>
        /// Returns the URL/path to the logo in the HamburgerDrawer.
        /// </summary>
        public string BurgerLogoImage {
            get {
                return _burgerLogoImage;
            }
            set { SetValue(ref _burgerLogoImage, value); }
        }

        /// <summary>
        /// Determines, if the Logo in the BurgerHeader is visible or not.
        /// </summary>
        public bool BurgerLogoImageIsVisible {
            get {
                return _burgerLogoImageIsVisible;
            }
            set { SetValue(ref _burgerLogoImageIsVisible, value); }
        }

        /// <summary>
        /// Event to be invoked when the SelectedItem is changed.
        /// </summary>
        public event System.EventHandler<MasterPageItem> SelectedMasterPageItemChanged;

        /// <summary>
        /// Currently selected MasterPageItem.
        /// </summary>
        public MasterPageItem SelectedItem
        {
            get { return _selectedItem; }
            set {
                // The event is raised after SetValue on every assignment, including null or an
                // unchanged item, so listeners must tolerate repeats.
                SetValue(ref _selectedItem, value);
                // Skipped when there are no subscribers.
                if (SelectedMasterPageItemChanged != null) {
                    SelectedMasterPageItemChanged(this, value);
                }
            }
        }

        /// <summary>
        /// Command to be execute if a MasterPageItem is selected.
        /// </summary>
        public ICommand MasterPageItemSelectedCommand
        {
            get {
                return _masterPageItemSelectedCommand;
            }
            set { SetValue(ref _masterPageItemSelectedCommand, value); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="masterPageItems">List of MasterPageItems to be shown in MasterPage.</param>
        /// <param name="commandFactoryService">Service to create Commands based on Actions and Funcs.</param>
        public MasterPageViewModel(IEnumerable<MasterPageItem> masterPageItems, ICommandFactoryService commandFactoryService) {
            _commandFactoryService = commandFactoryService;
            MasterPageItems = masterPageItems;
            InitMasterPageItemSelectedCommand();
            InitMasterPageBranding();
        }

        private async void InitMasterPageBranding() {
        }

        private void InitMasterPageItemSelectedCommand() {
            // The command parameter is an item title. A non-string parameter or a null item list
            // leaves the selection untouched.
            System.Action<object> selectItemByTitle = itemTitleAsObject => {
                var itemTitle = itemTitleAsObject as string;
                if (itemTitle == null) {
                    return;
                }
                // Read once, so the null check and the search use the same list.
                var items = MasterPageItems;
                if (items == null) {
                    return;
                }
                // Titles are compared with Equals, and the first match wins. If nothing matches,
                // SelectedItem becomes null and the event is still raised with null.
                var item =
                    System.Linq.Enumerable.FirstOrDefault(items, item2 => Equals(item2.Title, itemTitle));
                SelectedItem = item;
            };
            MasterPageItemSelectedCommand = _commandFactoryService.Create(selectItemByTitle);
        }
    }
}
