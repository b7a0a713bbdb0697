namespace BluetoothLE.Core.BusinessLayer.Manager
{
    /// <summary>
    /// The tinnitus noiser (Nele) of the hearing instruments, and whether they stream from MFi.
    /// </summary>
    public interface INeleManager
    {
        void ActivateNele();

        void DeactivateNele();

        bool IsNeleAvailable();

        bool IsNeleActivated();

        bool IsMfiStreaming();
    }
}
