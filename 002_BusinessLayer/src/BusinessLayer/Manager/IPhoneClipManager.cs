namespace BluetoothLE.Core.BusinessLayer.Manager
{
    /// <summary>
    /// The phone clip bonded to the hearing instruments.
    /// </summary>
    public interface IPhoneClipManager
    {
        bool IsPhoneClipAvailable();
    }
}
