namespace BluetoothLE.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// Program name labels of the configuration file with a special treatment.
    /// </summary>
    public enum TreatmentProgram
    {
        GenericProgram = 0
    }
}
