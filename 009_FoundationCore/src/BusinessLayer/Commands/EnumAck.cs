namespace Foundation.Core.BusinessLayer.Commands
{
    /// <summary>
    /// Acknowledge flag of a command's second byte.
    /// </summary>
    public enum EnumAck : byte
    {
        AckRequired = 0x00,
        NoAckRequired = 0x40
    }
}
