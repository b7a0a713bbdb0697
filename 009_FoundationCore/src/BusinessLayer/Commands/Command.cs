using Foundation.Core.BusinessLayer.Configuration;

namespace Foundation.Core.BusinessLayer.Commands
{
    /// <summary>
    /// A command of a given type with one value byte, for one ear side, in the application mode it is sent in.
    /// </summary>
    public class Command : ICommand
    {
        public Command(EnumCommand commandType, byte value, EnumEarSide hiSide, EnumAppMode appMode)
        {
            CommandType = commandType;
            Value = value;
            HiSide = hiSide;
            AppMode = appMode;
        }

        public EnumCommand CommandType { get; }

        public byte Value { get; }

        public EnumEarSide HiSide { get; }

        public EnumAppMode AppMode { get; }
    }
}
