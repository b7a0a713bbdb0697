namespace BluetoothLE.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// Listening effort of a day, from low (Level1) to high (Level6); stored in Fb4HSummary.
    /// </summary>
    public enum EnumListeningEffortLevel
    {
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
        Level6 = 6
    }
}
