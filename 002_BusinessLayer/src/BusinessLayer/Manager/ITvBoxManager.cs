using BluetoothLE.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.Manager
{
    /// <summary>
    /// Streaming from the TV box bonded to the hearing instruments.
    /// </summary>
    public interface ITvBoxManager
    {
        void StartStreaming();

        void StopStreaming();

        bool IsStreamingActive();

        bool IsTvBoxAvailable();

        BondedDevice GetTvBox();
    }
}
