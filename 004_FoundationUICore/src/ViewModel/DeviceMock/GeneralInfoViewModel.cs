/*
 * Fills the general info mock page with the mocked instrument's identity and battery values:
 * strings for the names and versions, and bytes for the battery levels.
 */
using FoundationUI.Core.MVVM;
using FoundationUI.Core.Resources;
using FoundationUI.Core.ViewModels.DeviceMock;

namespace FoundationUI.Core.ViewModel.DeviceMock
{
    /// <summary>
    /// General information of the mocked hearing instruments.
    /// </summary>
    public class GeneralInfoViewModel : MockPropertyViewModelBase
    {
        public GeneralInfoViewModel(ICommandFactoryService commandFactoryService)
            : base(commandFactoryService, AppResources.GeneralHIInfoPage_Title)
        {
            // Being a bool, this takes only "True" or "False" text (any case); other text makes
            // the page show the previous value again.
            AddMockProperty("IsMockEnabled", false);
            AddMockProperty("ManufacturerName", "Taltalin");
            AddMockProperty("FirmwareVersion", "6.2");
            AddMockProperty("HardwareVersion", "1.1");
            AddMockProperty("SoftwareVersion", "42.0");
            AddMockProperty("DeviceNameLeft", "ZENON_LEFT");
            AddMockProperty("DeviceNameRight", "ZENON_RIGHT");
            // Battery levels are bytes, so an edit is taken only in the range 0 to 255.
            AddMockProperty("BatteryLeft", (byte)100);
            AddMockProperty("BatteryRight", (byte)100);
        }
    }
}
