using FoundationUI.Core.ViewModel;

// ReSharper disable ExplicitCallerInfoArgument

namespace FoundationUI.Core.Views.MainDrawer {
    /// <summary>
    /// Contains the data to be available in the MasterPage (HamburgerDrawerPage).
    /// All these items are shown in the MasterListView.
    /// </summary>
    public class MasterPageItem : PropertyChangedHandlerBase {
        private string _automationId;
        private string _iconSource;
        private bool _isSelected;

        /// <summary>
        /// Returns the title of the item.
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Returns the associated ViewModel for the given item.
        /// </summary>
        public PropertyChangedHandlerBase ViewModel { get; set; }

        /// <summary>
        /// Returns the automation ID of the item.
        /// </summary>
        public string AutomationId
        {
            get { return _automationId; }
            set { SetValue(ref _automationId, value); }
        }

        /// <summary>
        /// Gets or sets the source for the icon.
        /// </summary>
        public string IconSource
        {
            get { return _iconSource; }
            set { SetValue(ref _iconSource, value); }
        }

        /// <summary>
        /// Returns if this item is selected or not.
        /// </summary>
        public bool IsSelected {
            get { return _isSelected; }
            set {
                // The icon is swapped only when SetValue reports a change, so assigning the
                // current value leaves IconSource alone.
                if (SetValue(ref _isSelected, value)) {
                    HandleSelectedChanged();
                }
            }
        }

        private void HandleSelectedChanged() {
            // A null SelectedIconSource blanks the icon while the item is selected. Changing
            // either icon source later shows only at the next selection change.
            IconSource = IsSelected ? SelectedIconSource : UnselectedIconSource;
        }

        /// <summary>
        /// Gets or sets the icon source for the unselected state.
        /// </summary>
        public string UnselectedIconSource { get; set; }

        /// <summary>
        /// Gets or sets the icon source for the selected state.
        /// </summary>
        public string SelectedIconSource { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="viewModel">ViewModel for this MasterPageItem.</param>
        /// <param name="imageSource">The icon path or link.</param>
        /// <param name="selectedImageSource">The icon path or link when the item is selected.</param>
        /// <param name="itemTitle">The title of the item.</param>
        public MasterPageItem(PropertyChangedHandlerBase viewModel, string imageSource, string selectedImageSource, string itemTitle)
        {
            // Title and ViewModel raise no change notification, so set them before the item is
            // bound.
            ViewModel = viewModel;
            // IsSelected starts false and its setter has not run, so the unselected image is
            // assigned directly.
            IconSource = imageSource;
            UnselectedIconSource = imageSource;
            SelectedIconSource = selectedImageSource;
            Title = itemTitle;
        }
    }
}
