namespace Foundation.Core.BusinessLayer.Commands
{
    /// <summary>
    /// The type byte of a device bonded to the hearing instrument.
    /// </summary>
    public enum EnumBondedDeviceType
    {
        HiBas = 0,
        HiBasNx = 1,
        SmartPhone = 2,
        OBLE = 3,
        Rfu = 4,
        RemoteCtrlReceiver = 5,
        Tablet = 6,
        HiCom = 7,
        Tv = 8
    }
}
