/*
 * Binds the drawer page to its view model and marks the first master item as selected.
 */
using System.Linq;
using FoundationUI.Core.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FoundationUI.Core.Views.MainDrawer {
    public partial class MainDrawerPage {
        /// <summary>
        ///  constructor
        /// </summary>
        public MainDrawerPage() {
            this.InitializeComponent();
        }

        public void InitFromViewModel(MainDrawerPageViewModel mainDrawerViewModel) {
            BindingContext = mainDrawerViewModel;
            var masterPageVM = mainDrawerViewModel.MasterPageViewModel;
            // First() throws on an empty item list, so the items must be initialized beforehand.
            var firstMasterPageItem = masterPageVM.MasterPageItems.First();
            masterPageVM.SelectedItem = firstMasterPageItem;
        }
    }
}
