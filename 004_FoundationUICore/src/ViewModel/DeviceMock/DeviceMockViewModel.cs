/*
 * Builds the device mock entry page as a list of three items, one per mock property page (general
 * info, active program info, configuration). Each item takes its title from that page's Title, and
 * opening it navigates to that page's view model.
 */
using System.Collections.ObjectModel;
using FoundationUI.Core.Models;
using FoundationUI.Core.Navigation;
using FoundationUI.Core.Resources;

namespace FoundationUI.Core.ViewModel.DeviceMock
{
    /// <summary>
    /// Entry page of the device mock (shown by the DebugPage): one item a mock property page.
    /// </summary>
    public class DeviceMockViewModel : PropertyChangedHandlerBase
    {
        public DeviceMockViewModel(INavigationService<PropertyChangedHandlerBase> navigationService,
            GeneralInfoViewModel generalInfoViewModel,
            ActiveProgramInfoViewModel activeProgramInfoViewModel,
            ConfigurationViewModel configurationViewModel)
        {
            Options = new ObservableCollection<DebugViewItem>();
            foreach (var viewModel in new ViewModels.DeviceMock.MockPropertyViewModelBase[]
                { generalInfoViewModel, activeProgramInfoViewModel, configurationViewModel })
            {
                // The lambda captures the foreach variable, which C# 5 and later give a fresh copy
                // per iteration, so each item opens its own view model rather than the last one.
                Options.Add(new DebugViewItem { Title = viewModel.Title, Open = () => navigationService.Navigate(viewModel) });
            }
        }

        public string Title
        {
            // Read from resources on each get, so no backing field or change notification is
            // needed.
            get { return AppResources.MockPage_Title; }
        }

        public ObservableCollection<DebugViewItem> Options { get; private set; }
    }
}
