namespace BluetoothLE.Core.BusinessLayer.DataFetchingService
{
    /// <summary>
    /// The files read from the hearing instrument in frames.
    /// </summary>
    public enum EnumFileType
    {
        ConfigFile,
        Fb4H
    }
}
