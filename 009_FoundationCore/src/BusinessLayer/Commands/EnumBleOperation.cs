namespace Foundation.Core.BusinessLayer.Commands
{
    /// <summary>
    /// What a BLE command does with its characteristic.
    /// </summary>
    public enum EnumBleOperation
    {
        None,
        Write,
        Read,
        Notify
    }
}
