namespace BluetoothLE.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// Characteristics of the Taltalin HI service as firmware 5 names them (active program info, OBLE volume, Fb4H).
    /// </summary>
    public static class OtcService
    {
        public const string ActiveProgramInfoCharacteristicUuid = TaltalinHiService.ActiveProgramInfoV5;

        public const string OblevVolumeCharacteristicUuid = TaltalinHiService.ObleVolume;

        public const string Fb4PosturesCharacteristicUuid = TaltalinHiService.Fb4HData;
    }
}
