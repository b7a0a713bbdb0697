using MobileFitting.Core.BusinessLayer.DataStructures.HiData;

namespace Basic.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// One implementation per HI category, chosen through IClusterFactory.
    /// </summary>
    public interface IClusterDataManager
    {
        /// <summary>
        /// Saves Cluster Data to SQL DB.
        /// </summary>
        /// <param name="hiDataDto">The hi cluster dto.</param>
        void SaveClusterData(HiDataDto hiDataDto);
    }
}
