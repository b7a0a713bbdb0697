/*
 * Contract for the recommendation engine: which ear or better ear to fit, and which instruments,
 * mold and cluster suit an audiogram. The bootstrapper binds it to a Basic, Kiosk or Optics
 * implementation depending on the app.
 */
using System.Collections.Generic;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.Audiogram;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;

namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
    public interface IRecommendationCore
    {
        EnumEarSide RecommendedEarSide(IList<Audiogram> audiograms, IList<HiDataDto> hiList = null);
        EnumEarSide RecommendedBetterEarSide(IList<Audiogram> audiograms, IList<HiDataDto> hiList = null);
        IList<string> RecommendedHi(Audiogram audiogram, IList<HiDataDto> hiList);
        EnumMold RecommendedMold(HiDataDto hiData, bool isMoldUsed);
        EnumMold RecommendedMold(HiDataDto hiData, EnumCluster cluster, EnumMold mold);
        Diff RecommendedCluster(Audiogram audiogram, HiDataDto hiData, EnumMold mold);
    }
}
