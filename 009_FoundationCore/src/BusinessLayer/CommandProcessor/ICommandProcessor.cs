using Foundation.Core.BusinessLayer.Commands;

namespace Foundation.Core.BusinessLayer.CommandProcessor
{
    /// <summary>
    /// Takes the application's commands and hands them to the link that carries them to the hearing instruments.
    /// </summary>
    public interface ICommandProcessor
    {
        void Process(Command command);
    }
}
