using MobileFitting.Core.BusinessLayer.DataStructures;
using System.Collections.Generic;
using Basic.Core.BusinessLayer.DataStructures;

namespace Basic.Core.DataAccessLayer
{
    public interface IHiDataRepository
    {
        /// <summary>
        /// Get the HI Data.
        /// </summary>
        /// <returns></returns>
        IList<HiData> GetHiData();

        /// <summary>
        /// Inserts or updates the record.
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        int SaveHiData(HiData record);

        /// <summary>
        /// Removes every HiData row and leaves frequency and cluster rows untouched.
        /// </summary>
        int DeleteAllHiData();

        int UpdateHiData(IEnumerable<HiData> hiData);

        /// <summary>
        /// Both HIName and CouplingType must match exactly.
        /// </summary>
        IList<Frequency> GetFrequencyData(string hiName, string couplingType);

        /// <summary>
        /// Get frequency data.
        /// </summary>
        /// <returns></returns>
        IList<Frequency> GetFrequencyData();

        int SaveFrequencyData(Frequency record);

        int DeleteAllFrequencyData();

        int UpdateFreqData(IEnumerable<Frequency> frequencies);

        IList<Cluster> GetClusterData(string hiName, string couplingType);

        /// <summary>
        /// Get cluster data.
        /// </summary>
        /// <returns></returns>
        IList<Cluster> GetClusterData();

        int DeleteAllClusterData();

        int UpdateClusterData(IEnumerable<Cluster> clusters);
    }
}
