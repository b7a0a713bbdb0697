using System.Threading.Tasks;

namespace BluetoothLE.Core.BusinessLayer.Fb4H
{
    /// <summary>
    /// Fetches new Fb4H data from the hearing instrument and updates the day's summary.
    /// </summary>
    public interface IFb4HManager
    {
        Task StartFb4HOperations();
    }
}
