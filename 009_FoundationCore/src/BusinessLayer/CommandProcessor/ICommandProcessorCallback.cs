using Foundation.Core.BusinessLayer.Commands;

namespace Foundation.Core.BusinessLayer.CommandProcessor
{
    /// <summary>
    /// Told how a command was processed.
    /// </summary>
    public interface ICommandProcessorCallback
    {
        void CommandProcessed(CommandProcessingStatus status, ICommand command);
    }
}
