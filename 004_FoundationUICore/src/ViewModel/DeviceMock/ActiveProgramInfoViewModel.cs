/*
 * Sets up the mock active program info page: the base gets the command factory service and the
 * page title, and the constructor adds the mock properties with their start values.
 */
using FoundationUI.Core.MVVM;
using FoundationUI.Core.Resources;
using FoundationUI.Core.ViewModels.DeviceMock;

namespace FoundationUI.Core.ViewModel.DeviceMock
{
    /// <summary>
    /// The active program information of the mocked hearing instruments.
    /// </summary>
    public class ActiveProgramInfoViewModel : MockPropertyViewModelBase
    {
        public ActiveProgramInfoViewModel(ICommandFactoryService commandFactoryService)
            : base(commandFactoryService, AppResources.ActiveProgramInfoPage_Title)
        {
            // The start values differ in type: integers, booleans and an unsigned integer for
            // OperationTime.
            AddMockProperty("CurrentProgram", 1);
            AddMockProperty("CurrentVcPosition", 0);
            AddMockProperty("SoundBalance", 0);
            AddMockProperty("StandBy", false);
            AddMockProperty("ReceiverMuted", false);
            AddMockProperty("MicMuted", false);
            AddMockProperty("OperationTime", 0u);
        }
    }
}
