/*
 * Saves the Clusters list of an HiDataDto through the cluster repository, with one save call per
 * cluster. SaveClusterData first stamps each cluster with the parent's HIName and CouplingType. It
 * then copies each cluster into the data-layer Cluster type and saves it. The incoming clusters
 * are changed in place, so the caller sees those two fields overwritten.
 */
#region

using Basic.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;

#endregion

namespace Basic.Core.BusinessLayer.DBManager
{
    public class ClusterDataManager : IClusterDataManager
    {
        private IClusterDataRepository _clusterDataRepository;

        public ClusterDataManager(IClusterDataRepository clusterDataRepository)
        {
            _clusterDataRepository = clusterDataRepository;
        }

        public void SaveClusterData(HiDataDto hiDataDto)
        {
            // PrepareCluster must run before mapping; without it each saved row would keep
            // whatever HIName and CouplingType the cluster held on its own.
            hiDataDto = PrepareCluster(hiDataDto);
            foreach (var cluster in hiDataDto.Clusters)
            {
                _clusterDataRepository.SaveClusterData(MapCluster(cluster));
            }
        }

        /// <summary>
        /// Field-by-field copy: any field not listed here never reaches the repository.
        /// </summary>
        private DataStructures.Cluster MapCluster(MobileFitting.Core.BusinessLayer.DataStructures.HiData.Cluster cluster)
        {
            return new DataStructures.Cluster
            {
                HIName = cluster.HIName,
                LoMax = cluster.LoMax,
                V500Hz = cluster.V500Hz,
                V1Khz = cluster.V1Khz,
                V2Khz = cluster.V2Khz,
                V4Khz = cluster.V4Khz,
                GMax = cluster.GMax,
                ClusterNumber = cluster.ClusterNumber,
                CouplingType = cluster.CouplingType
            };
        }

        /// <summary>
        /// Returns the same object it was given, so the reassignment in SaveClusterData does not
        /// create a copy.
        /// </summary>
        private HiDataDto PrepareCluster(HiDataDto hiData)
        {
            foreach (var cluster in hiData.Clusters)
            {
                cluster.HIName = hiData.HIName;
                cluster.CouplingType = hiData.CouplingType;
            }
            return hiData;
        }

    }
}
