/*
 * Saves the FFClusters list of an HiDataDto through SaveFunAndFastClusterData, with one call per
 * cluster. It follows the same steps as the plain cluster manager but works on a different list
 * and type. Each cluster first gets the parent's HIName and CouplingType. It is then copied into
 * the data-layer FunAndFastCluster, carrying its CellId, Cluster value and the V500Hz and V2K
 * minimum and maximum bounds.
 */
#region

using Basic.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;

#endregion

namespace Basic.Core.BusinessLayer.DBManager
{
    public class FunAndFastClusterDataManager : IClusterDataManager
    {
        private IClusterDataRepository _clusterDataRepository;

        public FunAndFastClusterDataManager(IClusterDataRepository clusterDataRepository)
        {
            _clusterDataRepository = clusterDataRepository;
        }

        public void SaveClusterData(HiDataDto hiDataDto)
        {
            // Changes FFClusters in place; the returned object is the same instance that was
            // passed in.
            hiDataDto = PrepareCluster(hiDataDto);
            foreach (var cluster in hiDataDto.FFClusters)
            {
                _clusterDataRepository.SaveFunAndFastClusterData(MapFunAndFastCluster(cluster));
            }
        }

        private HiDataDto PrepareCluster(HiDataDto hiData)
        {
            // Parent values overwrite any HIName or CouplingType already set on a cluster.
            foreach (var cluster in hiData.FFClusters)
            {
                cluster.HIName = hiData.HIName;
                cluster.CouplingType = hiData.CouplingType;
            }
            return hiData;
        }

        /// <summary>
        /// Only the listed fields are passed on to the repository.
        /// </summary>
        private DataStructures.FunAndFastCluster MapFunAndFastCluster(MobileFitting.Core.BusinessLayer.DataStructures.HiData.FunAndFastCluster cluster)
        {
            return new DataStructures.FunAndFastCluster
            {
                CellId = cluster.CellId,
                HIName = cluster.HIName,
                CouplingType = cluster.CouplingType,
                V500HzMin = cluster.V500HzMin,
                V500HzMax = cluster.V500HzMax,
                V2KMin = cluster.V2KMin,
                V2KMax = cluster.V2KMax,
                Cluster = cluster.Cluster
            };
        }
    }
}
