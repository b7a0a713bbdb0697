namespace BluetoothLE.Core.BusinessLayer.Fb4H
{
    /// <summary>
    /// Result of updating the Fb4H calculation with new data.
    /// </summary>
    public enum EnumFb4HCalculationStatus
    {
        Success,
        Failure
    }
}
