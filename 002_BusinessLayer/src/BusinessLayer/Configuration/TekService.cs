namespace BluetoothLE.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// The active program info characteristic of the Taltalin HI service from firmware 6 on.
    /// </summary>
    public static class TekService
    {
        public const string ActiveProgramInfoCharacteristicUuid = TaltalinHiService.ActiveProgramInfoV6;
    }
}
