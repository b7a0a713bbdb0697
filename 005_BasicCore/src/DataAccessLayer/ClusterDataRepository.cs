/*
 * Saves cluster and FunAndFastCluster records, and looks up a FunAndFastCluster for an audiogram
 * plus hearing-instrument data. Each call goes straight to the shared BasicDatabase.Instance.
 */
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataLayer;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;
using Cluster = Basic.Core.BusinessLayer.DataStructures.Cluster;
using FunAndFastCluster = Basic.Core.BusinessLayer.DataStructures.FunAndFastCluster;

namespace Basic.Core.DataAccessLayer
{
    /// <summary>
    /// The class has no access modifier, so it is internal and only reachable from inside this
    /// assembly, normally through IClusterDataRepository.
    /// </summary>
    class ClusterDataRepository: IClusterDataRepository
    {
        public  int SaveClusterData(Cluster record)
        {
            return BasicDatabase.Instance.SaveClusterData(record);
        }

        public int SaveFunAndFastClusterData(FunAndFastCluster record)
        {
            return BasicDatabase.Instance.SaveFunAndFastClusterData(record);
        }

        public FunAndFastCluster GetFunAndFastClusterData(Audiogram audiogram, HiDataDto hiDataDto)
        {
            return BasicDatabase.Instance.GetFunAndFastClusterData(audiogram, hiDataDto);
        }

    }
}
