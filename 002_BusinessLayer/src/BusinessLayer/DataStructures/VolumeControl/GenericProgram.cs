namespace BluetoothLE.Core.BusinessLayer.DataStructures.VolumeControl
{
    /// <summary>
    /// The listening situations the generic program is set for (each has its iZoom value).
    /// </summary>
    public enum GenericProgram
    {
        Loud1,
        Music,
        Voice
    }
}
