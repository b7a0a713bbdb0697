/*
 * Fills the configuration mock page with five properties, each typed by its initial value: three
 * bytes starting at 0 and two booleans starting true.
 */
using FoundationUI.Core.MVVM;
using FoundationUI.Core.Resources;
using FoundationUI.Core.ViewModels.DeviceMock;

namespace FoundationUI.Core.ViewModel.DeviceMock
{
    /// <summary>
    /// The configuration of the mocked hearing instruments.
    /// </summary>
    public class ConfigurationViewModel : MockPropertyViewModelBase
    {
        public ConfigurationViewModel(ICommandFactoryService commandFactoryService)
            : base(commandFactoryService, AppResources.ConfigurationPage_Title)
        {
            // The byte cast matters because the base class records value.GetType() as the type, so
            // an edit such as "300" overflows byte and is rejected.
            AddMockProperty("PowerOnDelay", (byte)0);
            AddMockProperty("LowBatteryBeepInterval", (byte)0);
            AddMockProperty("SystemSoundLoudness", (byte)0);
            AddMockProperty("SystemSoundLowBatEnabled", true);
            AddMockProperty("SystemSoundPowerOnOfEnabled", true);
        }
    }
}
