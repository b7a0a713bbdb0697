/*
 * Fluent builder for MasterPageItem: each With method stores one value and returns the builder so
 * calls can be chained, and Build passes the values to the constructor.
 */
using FoundationUI.Core.ViewModel;

namespace FoundationUI.Core.Views.MainDrawer {
    public class MasterPageItemBuilder
    {
        private PropertyChangedHandlerBase _viewModel;
        private string _imageSource;
        private string _selectedItemImageSource;
        private string _itemTitle;
        private string _automationId;

        public MasterPageItem Build() {
            // Values never set stay null; the image source becomes both the initial and the
            // unselected icon, and AutomationId is assigned after construction.
            return new MasterPageItem(_viewModel, _imageSource, _selectedItemImageSource, _itemTitle) {
                AutomationId = _automationId
            };
        }

        public MasterPageItemBuilder WithAutomationId(string automationId) {
            _automationId = automationId;
            return this;
        }

        public MasterPageItemBuilder WithViewModel(PropertyChangedHandlerBase viewModel) {
            _viewModel = viewModel;
            return this;
        }
        public MasterPageItemBuilder WithImageSource(string imageSource) {
            _imageSource = imageSource;
            return this;
        }

        /// <summary>
        /// This icon is shown only once the item becomes selected.
        /// </summary>
        public MasterPageItemBuilder WithSelectedImageSource(string selectedItemImageSource) {
            _selectedItemImageSource = selectedItemImageSource;
            return this;
        }

        public MasterPageItemBuilder WithTitle(string itemTitle) {
            _itemTitle = itemTitle;
            return this;
        }
    }
}
