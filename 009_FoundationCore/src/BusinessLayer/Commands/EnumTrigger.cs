namespace Foundation.Core.BusinessLayer.Commands
{
    /// <summary>
    /// Trigger flag of a command's second byte.
    /// </summary>
    public enum EnumTrigger : byte
    {
        DoNotTrigger = 0x00,
        Trigger = 0x80
    }
}
