/*
 * Declares the storage contract for cluster records and FunAndFast cluster records. Each save
 * returns an int.
 */
using Basic.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;
using Cluster = Basic.Core.BusinessLayer.DataStructures.Cluster;
using FunAndFastCluster = Basic.Core.BusinessLayer.DataStructures.FunAndFastCluster;

namespace Basic.Core.DataAccessLayer
{
    public interface IClusterDataRepository
    {
        int SaveClusterData(Cluster record);
        int SaveFunAndFastClusterData(FunAndFastCluster record);
        /// <summary>
        /// Looks up the FunAndFast cluster from an audiogram together with HI data, not from an id.
        /// </summary>
        FunAndFastCluster GetFunAndFastClusterData(Audiogram audiogram, HiDataDto hiDataDto);
    }
}
