namespace BluetoothLE.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// The bonding service and its bonded-device info characteristic.
    /// </summary>
    public static class CubisService
    {
        public const string SERVICE_UUID = Services.TaltalinBonding;

        public const string MultipleBondedInfoCharacteristicUuid = "34DFC7CB-5252-430B-BA6D-DF2FE87914E7";
    }
}
