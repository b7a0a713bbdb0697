/*
 * Builds a Recommendation (cluster, mold and best VC position) for a Hi and an audiogram. Hi data
 * in the full-fitting or fast categories goes to RecommandClusterMoldForFF, which takes its
 * cluster from the cluster data repository. Other categories get both mold and cluster from the
 * recommendation core. The mold-used setting from the configuration manager feeds every mold
 * recommendation.
 */
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Core.BusinessLayer.RecommendationEngine
{
    public class RecommendationFacade : IRecommendationFacade
    {
        private readonly Basic.Core.BusinessLayer.DBManager.IConfigurationManager _configurationManager;
        private readonly MobileFitting.Core.BusinessLayer.RecommendationEngine.IRecommendationCore _recommendationCore;
        private readonly IClusterDataRepository _clusterDataRepository;

        public RecommendationFacade(MobileFitting.Core.BusinessLayer.RecommendationEngine.IRecommendationCore recommendationCore,
            Basic.Core.BusinessLayer.DBManager.IConfigurationManager configurationManager,
            IClusterDataRepository clusterDataRepository)
        {
            _recommendationCore = recommendationCore;
            _configurationManager = configurationManager;
            _clusterDataRepository = clusterDataRepository;
        }

        public Recommendation RecommendClusterMoldVc(Audiogram audiogram, HiDataDto recommendedHiData, EnumMold moldType = EnumMold.Undefined)
        {
            // Category is stored as an int, so it is compared against the enum values cast to int;
            // the private path never sets BestVc, so those results keep its default.
            if (recommendedHiData.Category == (int)EnumCategory.FullFitting ||recommendedHiData.Category == (int)EnumCategory.Fast)
            {
                return RecommandClusterMoldForFF(audiogram, recommendedHiData, moldType);
            }
          
            var rec = new Recommendation();

            // The first mold pass only needs the Hi data and the mold-used setting; the cluster is
            // then computed against that mold.
            var mold = _recommendationCore.RecommendedMold(recommendedHiData, _configurationManager.GetIsMoldsUsed());
            Diff diff = _recommendationCore.RecommendedCluster(audiogram, recommendedHiData, mold);

            // The mold is recommended a second time now that the cluster is known, so this call
            // has to follow RecommendedCluster.
            mold = _recommendationCore.RecommendedMold(recommendedHiData, diff.Cluster, mold);

            rec.Cluster = diff.Cluster;
            rec.Mold = mold;
            rec.BestVc = diff.VcPosition;

            return rec;
        }


        /// <summary>
        /// Unlike the other overload, this one never refines the mold using the cluster, and it
        /// uses the caller's coupling type only for SP products.
        /// </summary>
        public Recommendation RecommendClusterMoldVc(EnumMold couplingType, Audiogram audiogram, HiDataDto recommendedHiData)
        {
            if (recommendedHiData.Category == (int)EnumCategory.FullFitting || recommendedHiData.Category == (int)EnumCategory.Fast)
            {
                return RecommandClusterMoldForFF(audiogram, recommendedHiData, couplingType);
            }
          
            var rec = new Recommendation()
            {
                Mold = _recommendationCore.RecommendedMold(recommendedHiData, _configurationManager.GetIsMoldsUsed())
            };

            // SP products compute the cluster against the caller's coupling type, and all others
            // against a freshly recommended mold. The check is an exact, case-sensitive match with
            // the enum name, whereas RecommandClusterMoldForFF trims and upper-cases the text.
            Diff diff = recommendedHiData.ProductGroupText == EnumProductGroup.SP.ToString() ?
                _recommendationCore.RecommendedCluster(audiogram, recommendedHiData, couplingType)
                : _recommendationCore.RecommendedCluster(audiogram, recommendedHiData, _recommendationCore.RecommendedMold(recommendedHiData, _configurationManager.GetIsMoldsUsed()));

            rec.Cluster = diff.Cluster;
            rec.BestVc = diff.VcPosition;

            return rec;
        }

        /// <summary>
        /// The mold never depends on couplingType here, which only decides whether the slim-tip
        /// cluster override below applies.
        /// </summary>
        private Recommendation RecommandClusterMoldForFF(Audiogram audiogram, HiDataDto recommendedHiData, EnumMold couplingType = EnumMold.Undefined)
        {
            Recommendation rec = new Recommendation();

            rec.Mold = _recommendationCore.RecommendedMold(recommendedHiData, _configurationManager.GetIsMoldsUsed());
            // The repository returns a cluster number, which is cast straight to EnumCluster.
            rec.Cluster = (EnumCluster)_clusterDataRepository.GetFunAndFastClusterData(audiogram, recommendedHiData).Cluster;

            //if the mold is slimTip and hi is P then cluster = EnumCluster.P4
            //if the mold is slimTip and hi is SP then cluster >= EnumCluster.P2
            if (_configurationManager.GetIsMoldsUsed() && couplingType == EnumMold.SLIMTIP &&
                recommendedHiData.Category == (int)EnumCategory.FullFitting)
            {
                // Trimming and upper-casing let values such as " p" match. For example, an SP Hi
                // whose repository cluster is P1 is raised to P2, while P3 stays P3.
                if (recommendedHiData.ProductGroupText.Trim().ToUpper() == "P")
                {
                    rec.Cluster = EnumCluster.P4;
                }
                else if (recommendedHiData.ProductGroupText.Trim().ToUpper() == "SP" && rec.Cluster == EnumCluster.P1)
                {
                    rec.Cluster = EnumCluster.P2;
                }

            }

            return rec;
        }
    }
}
