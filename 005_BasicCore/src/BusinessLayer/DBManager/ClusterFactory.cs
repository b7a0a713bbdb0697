/*
 * Maps each HiCategory to the cluster data manager that saves its clusters, with every manager
 * sharing the one repository passed in.
 */
#region

using System.Collections.Generic;
using Basic.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;

#endregion

namespace Basic.Core.BusinessLayer.DBManager
{
    public class ClusterFactory : IClusterFactory
    {
        public ClusterFactory(IClusterDataRepository clusterDataRepository)
        {
            // HearingAidCategory and FunAndFastCategory each get their own
            // FunAndFastClusterDataManager and so save FFClusters; only HiEvernessCategory saves
            // Clusters.
            ClusterDictionary = new Dictionary<HiCategory, IClusterDataManager>
            {
                { HiCategory.HiEvernessCategory, new ClusterDataManager(clusterDataRepository) },
                { HiCategory.HearingAidCategory, new FunAndFastClusterDataManager(clusterDataRepository) },
                { HiCategory.FunAndFastCategory, new FunAndFastClusterDataManager(clusterDataRepository) }
            };

        }

        public IClusterDataManager GetClusterFactoryInstance(HiCategory category)
        {
            // A category missing from the dictionary throws KeyNotFoundException, and the public
            // setter lets the map be replaced after construction.
            return ClusterDictionary[category];
        }

        public IDictionary<HiCategory, IClusterDataManager> ClusterDictionary { get; set; }
    }
}
