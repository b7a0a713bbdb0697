namespace Foundation.Core.BusinessLayer.Commands
{
    /// <summary>
    /// The command types of <see cref="Command"/>.
    /// </summary>
    public enum EnumCommand
    {
        ConfigReadWrite,
        AudiogramReadWrite
    }
}
