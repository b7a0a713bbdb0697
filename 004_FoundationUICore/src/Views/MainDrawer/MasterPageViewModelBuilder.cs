/*
 * Fluent builder for MasterPageViewModel: the With methods record the items, an initial selection,
 * a selection listener and a command factory, and Build combines them into one view model.
 */
using System;
using System.Collections.Generic;
using FoundationUI.Core.MVVM;

namespace FoundationUI.Core.Views.MainDrawer {
    public class MasterPageViewModelBuilder {
        private IEnumerable<MasterPageItem> _masterPageItems;
        private EventHandler<MasterPageItem> _onSelectedItemChangedListener;
        private MasterPageItem _selectedItem;
        private ICommandFactoryService _commandFactoryService;

        public MasterPageViewModel Build() {
            // SelectedItem is assigned in the initializer before the listener is attached, so this
            // first assignment raises no event to that listener.
            var drawerPageViewModel =
                new MasterPageViewModel(_masterPageItems, _commandFactoryService) {SelectedItem = this._selectedItem};
            // Adding a null listener leaves the event without subscribers.
            drawerPageViewModel.SelectedMasterPageItemChanged += _onSelectedItemChangedListener;
            return drawerPageViewModel;
        }

        public MasterPageViewModelBuilder WithMasterPageItems(IEnumerable<MasterPageItem> masterPageItems) {
            this._masterPageItems = masterPageItems;
            return this;
        }

        public MasterPageViewModelBuilder WithListenerForSelectedItem(
            EventHandler<MasterPageItem> onSelectedItemChangedListener) {
            _onSelectedItemChangedListener = onSelectedItemChangedListener;
            return this;
        }

        public MasterPageViewModelBuilder WithSelectedItem(MasterPageItem selectedItem) {
            _selectedItem = selectedItem;
            return this;
        }

        /// <summary>
        /// Set this before Build, because the view model's constructor uses it to create its
        /// selection command.
        /// </summary>
        public MasterPageViewModelBuilder WithCommandFactoryService(ICommandFactoryService commandFactoryService) {
            _commandFactoryService = commandFactoryService;
            return this;
        }
    }
}
