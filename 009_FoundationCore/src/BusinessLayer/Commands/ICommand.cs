using Foundation.Core.BusinessLayer.Configuration;

namespace Foundation.Core.BusinessLayer.Commands
{
    /// <summary>
    /// A command for the hearing instruments, sent to the ear side it names.
    /// </summary>
    public interface ICommand
    {
        EnumEarSide HiSide { get; }
    }
}
