/*
 * Declares a facade that turns an audiogram and chosen HI data into a Recommendation covering
 * cluster, mold and Vc.
 */
using Basic.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;
using Recommendation = Basic.Core.BusinessLayer.DataStructures.Recommendation;

namespace Basic.Core.BusinessLayer.RecommendationEngine
{
    public interface IRecommendationFacade
    {
        Recommendation RecommendClusterMoldVc(Audiogram audiogram, HiDataDto recommendedHiData, EnumMold moldType = EnumMold.OpenVent);

        /// <summary>
        /// Takes the same inputs with the coupling type first and required, whereas the overload
        /// above defaults it to OpenVent.
        /// </summary>
        Recommendation RecommendClusterMoldVc(EnumMold couplingType, Audiogram audiogram, HiDataDto recommendedHiData);
    }
}
